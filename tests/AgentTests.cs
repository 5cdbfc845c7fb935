/*
 * Unit tests for the agent's static Global parser and state, its SQLite helper and its
 * ShutdownManager, all against the one test database that Shared.Init prepares. The Global and
 * ShutdownManager tests set static fields, subscribe callbacks and feed device replies in order,
 * then check the derived state and the logged messages. Each test puts back what it changed
 * (handlers, mode, battery voltage, the DC flag) so later tests start from the same state, and
 * tests run one at a time, as Shared's assembly attribute requires.
 */
using System.Linq;
using System.Threading;
using garmeLin;
using Xunit;

namespace Tests
{
    public class GlobalTests
    {
        [Fact]
        public void ParsesFillTheStateAndLoadStatesFollowThem()
        {
            // Clears both loaded flags first, so isInfoLoaded below starts false whatever an
            // earlier test parsed.
            Global.resetLoadStatus();
            int batteryEvents = 0;
            Global.dOnChange counter = () => batteryEvents++;
            // Counts battery-voltage change events; the handler is removed in finally so it does
            // not stay on the static event.
            Global.whenBatteryVoltageChanged += counter;
            try
            {
                // In a well-formed Q1 reply the input voltage comes back with a comma separator
                // and a unit, output power loses its leading zero, and the last status digit 1
                // sets BeeperState to 1.
                Assert.True(Global.parseQ1("(231.5 230.0 219.0 025 50.1 43.2 30.5 10000001\r"));
                Assert.Equal("231,5 В", Global.curInfo.inputVoltage);
                Assert.Equal("25 %", Global.curInfo.outputPower);
                Assert.Equal(43.2, Global.curInfo.batteryVoltage);
                Assert.Equal(1, Global.BeeperState);
                // The first reading changes the battery voltage, so the event fires once.
                Assert.Equal(1, batteryEvents);
                Assert.True(Global.parseQ1("(231.5 230.0 219.0 025 50.1 43.2 30.5 10000000\r"));
                // Same battery voltage again gives no new event, while the beeper digit, now 0,
                // still changes BeeperState.
                Assert.Equal(1, batteryEvents);
                Assert.Equal(0, Global.BeeperState);
                // A truncated reply is refused and leaves the previous readings as they were.
                Assert.False(Global.parseQ1("(231.5 230.0 bad"));
                Assert.Equal("231,5 В", Global.curInfo.inputVoltage);
            }
            finally
            {
                Global.whenBatteryVoltageChanged -= counter;
            }

            Assert.True(Global.parseF("#220.0 005 048.0 50.0\r"));
            Assert.True(Global.parseStatus("50.0;2.3;500;400;35.0"));
            // Nominal and status replies alone do not mark the info loaded; the model reply below
            // completes it.
            Assert.False(Global.isInfoLoaded());
            Assert.True(Global.parseModel("UPStel 2000-48RS;000123;1.02"));
            Assert.True(Global.isInfoLoaded());
            Assert.NotNull(Global.curInfo.modelImage);
            Assert.Equal(48.0, Global.curParameters.RatingInputVoltage);
            Assert.Equal("2,3 А", Global.curInfo.outputCurrent);

            // A reply with too few fields is refused; the full one has 19.
            Assert.False(Global.parseSNOM("1;2;3"));
            Assert.True(Global.parseSNOM("160;170;260;270;460;470;560;420;450;580;1;1;2;0;3;4;0;0;5"));
            Assert.True(Global.curParameters.isDCInputIsMain);
            Assert.True(Global.curParameters.DCNormal_1 && !Global.curParameters.DCNormal_2 && Global.curParameters.DCNormal_3);
            // 450 is the ninth field of the reply.
            Assert.Equal(450, Global.curParameters.DCVoltageLowAlarm);
            Assert.True(Global.parseRS485("1;0;3;0"));
            // RS485 settings alone leave the parameters unloaded until the time reply also
            // arrives.
            Assert.False(Global.isParamsLoaded());
            Assert.True(Global.parseTime("5;0;0"));
            Assert.True(Global.isParamsLoaded());

            Global.resetLoadStatus();
            Assert.False(Global.isParamsLoaded() || Global.isInfoLoaded());
            // Global is static and shared with the other test classes, so the DC-input flag this
            // SNOM reply set is put back.
            Global.curParameters.isDCInputIsMain = false;
        }

        [Fact]
        public void CommandAnswerGoesOnceToItsHandler()
        {
            string answer = null;
            Global.sendCommand("RESET", a => answer = a);
            // sendCommand registers a handler by command name; an answer for another name is
            // refused and not delivered.
            Assert.False(Global.parseCommandAnswer("POWERON", "1A06"));
            Assert.True(Global.parseCommandAnswer("RESET", "1A10"));
            Assert.Equal("1A10", answer);
            // The handler is used once: a repeated answer finds nothing waiting.
            Assert.False(Global.parseCommandAnswer("RESET", "1A10"));
        }
    }

    public class SqliteHelperTests
    {
        public SqliteHelperTests()
        {
            Shared.Init();
        }

        [Fact]
        public void LogAndCountersAreClearedSeparatelyAndCountServiceEvents()
        {
            // The database lives for the whole run, so the log table and the counters are emptied
            // first.
            sqliteHelper.cleanTable("messages");
            sqliteHelper.cleanCount();
            // An event written through the service's adapter shows up in the agent's log and
            // counters alike.
            Ups_Service.SQLiteAdapter.InsertEvent("ALARM:Перегрузка");
            sqliteHelper.addMessage("ALARM:Перегрузка");
            sqliteHelper.addMessage("WARNING:Автономный режим");
            sqliteHelper.addMessage("MSG:Соединение установлено");
            Assert.Equal(new[] { "ALARM:Перегрузка", "ALARM:Перегрузка", "WARNING:Автономный режим", "MSG:Соединение установлено" },
                sqliteHelper.getMessages().Select(m => m.msg));
            Assert.Equal(2, sqliteHelper.getCountMessagesByName("ALARM:Перегрузка"));
            Assert.Equal(0, sqliteHelper.getCountMessagesByName("ALARM:Перегрев"));
            // Prefix counts: two ALARM entries plus one WARNING make 3; the MSG entry counts under
            // neither.
            Assert.Equal(3, sqliteHelper.getCountMessagesByNameStarts("ALARM:") + sqliteHelper.getCountMessagesByNameStarts("WARNING:"));

            sqliteHelper.cleanTable("messages");
            Assert.Empty(sqliteHelper.getMessages());
            // Emptying the log table leaves the per-name counters at 2.
            Assert.Equal(2, sqliteHelper.getCountMessagesByName("ALARM:Перегрузка"));

            long before = System.DateTime.Now.ToFileTime();
            sqliteHelper.addMessage("ALARM:Перегрузка");
            sqliteHelper.cleanCount();
            Assert.Equal(0, sqliteHelper.getCountMessagesByName("ALARM:Перегрузка"));
            Assert.Single(sqliteHelper.getMessages());
            // getMinDate uses the same file-time units as DateTime.ToFileTime, and the one message
            // left was written after before was taken.
            Assert.True(sqliteHelper.getMinDate() >= before);
        }

        [Fact]
        public void SavedSettingsComeBackAfterReconnect()
        {
            sqliteHelper.updateConfig("allow_alarm", "true");
            sqliteHelper.saveConfig();
            sqliteHelper.updateConfig("allow_alarm", "false");
            sqliteHelper.Connect();
            // Connect reloads from the database, so the saved value wins over the unsaved change,
            // and a key never saved reads as an empty string.
            Assert.Equal("true", sqliteHelper.getConfig("allow_alarm"));
            Assert.Equal("", sqliteHelper.getConfig("never_saved"));
        }
    }

    public class ShutdownManagerTests
    {
        public ShutdownManagerTests()
        {
            Shared.Init();
        }

        static bool logged(string msg)
        {
            return sqliteHelper.getMessages().Any(m => m.msg == msg);
        }

        [Fact]
        public void TimedSequenceWarnsSwitchesTheUpsOffAndFinishes()
        {
            // A battery voltage that does not start the low-battery path, which the next test
            // reaches with 43.0.
            Global.curInfo.batteryVoltage = 54;
            ShutdownManager.shutdown_aftertime = true;
            // A two-second countdown; the wait for completion below allows ten.
            ShutdownManager.shutdown_time = 2;
            ShutdownManager.shutdown_filename = "";
            ShutdownManager.shutdown_warning = 1;
            ShutdownManager.shutdown_ups = true;
            ShutdownManager.shutdown_type = 3;
            int warnings = 0;
            ShutdownManager.onWarning = left => warnings++;
            sqliteHelper.cleanTable("messages");

            // Mode 'I' starts the countdown; 'Y' at the end puts the mode back for later tests.
            ShutdownManager.onUPSModeChange('I');
            // the service's priority report during the start delay settles it at once
            Assert.True(Global.parseSNOM("160;170;260;270;460;470;560;420;450;580;0;1;2;0;3;4;0;0;0"));
            Assert.True(logged("WARNING:Запущен отсчёт времени до закрытия ОС"));
            Assert.True(Shared.WaitFor(() => logged("MSG:Работа ОС завершена"), 10));
            Assert.True(logged("WARNING:Отправлена команда выключения инвертора через заданное время"));
            Assert.Equal(1, warnings);
            Assert.Equal(ShutdownManager.state.none, ShutdownManager.getState());
            ShutdownManager.onUPSModeChange('Y');
        }

        [Fact]
        public void LowBatteryShutsDownAtOnceAndMainsCancelsIt()
        {
            Global.curInfo.batteryVoltage = 54;
            ShutdownManager.shutdown_aftertime = true;
            ShutdownManager.shutdown_lowlevel = true;
            ShutdownManager.shutdown_battery_voltage = 440;
            // A 60-second countdown, so within this test only the low-battery path can finish the
            // shutdown.
            ShutdownManager.shutdown_time = 60;
            ShutdownManager.shutdown_filename = "";
            ShutdownManager.shutdown_type = 3;
            sqliteHelper.cleanTable("messages");
            bool batteryWarning = false;
            ShutdownManager.onWarningBattery = () => batteryWarning = true;

            ShutdownManager.onUPSModeChange('I');
            Global.parseSNOM("160;170;260;270;460;470;560;420;450;580;0;1;2;0;3;4;0;0;0");
            // Waits for the countdown's prewaiting state before the mains return cancels it.
            Assert.True(Shared.WaitFor(() => ShutdownManager.getState() == ShutdownManager.state.prewaiting, 2));
            ShutdownManager.onUPSModeChange('Y');
            Assert.True(logged("MSG:Отмена процедуры завершения работы ОС"));
            Assert.Equal(ShutdownManager.state.none, ShutdownManager.getState());

            ShutdownManager.onUPSModeChange('I');
            // a reading of 0 is no reading, not a flat battery
            Assert.True(Global.parseQ1("(000.0 000.0 220.0 025 00.0 00.0 30.0 10000001"));
            Assert.False(batteryWarning);
            // 43.0 V is below the threshold, so the battery warning fires and the shutdown
            // finishes without waiting out 60 seconds.
            Assert.True(Global.parseQ1("(000.0 000.0 220.0 025 00.0 43.0 30.0 10000001"));
            Assert.True(batteryWarning);
            Assert.True(logged("WARNING:Досрочное закрытие ОС из-за разряда батареи"));
            Assert.True(Shared.WaitFor(() => logged("MSG:Работа ОС завершена"), 5));
            ShutdownManager.onUPSModeChange('Y');
            Global.curInfo.batteryVoltage = 54;
        }
    }
}
