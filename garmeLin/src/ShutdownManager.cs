using System;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using garmeLin.Forms;


namespace garmeLin
{
    /// <summary>
    /// Drives the power-loss sequence: an optional wait, an optional program run, an optional
    /// supply switch-off command, then shutdown, hibernate or sleep. All state is static, so there
    /// is one sequence per process.
    /// </summary>
    public static class ShutdownManager
    {
        /// <summary>
        /// Состояние процесса закрытия ОС
        /// </summary>
        public enum state
        {
            /// <summary>
            /// _state only leaves none inside ShutdownThread; every other path sets it back to none
            /// to abort a running sequence.
            /// </summary>
            none = 0,
            prewaiting = 1,
            fileexecution = 2,
            shutdowning = 3
        }

        /// <summary>
        /// States of onStateChange by name
        /// </summary>
        public static class Commands
        {
            public const int Timer = 1;
        }

        #region Static Fields
        private static volatile state _state;                 // состояние процесса
        public static bool shutdown_aftertime;           // закрывать ОС после
        public static bool shutdown_lowlevel;            // закрывать при разряде
        public static int shutdown_time;                 // время 
        public static bool shutdown_ups;                 // выключать ИБП
        public static int shutdown_ups_time;             // выключать ИБП через
        public static string shutdown_filename;          // запускать программу
        public static int shutdown_file_timeout;         // через
        public static int shutdown_warning;              // предупреждение за
        public static int shutdown_warning_repeat;       // повторять предупреждение через
        public static int shutdown_battery_voltage;      // при напряжении на батареях меньше
        public static int shutdown_type;                 // что сделать с ОС (0 - выключить, 1 - Hibernate, 2- Sleep)

        //events---------------------------------------
        public delegate void dOnWarning(int time_left);
        /// <summary>
        /// Вывод на форму
        /// </summary>
        public static dOnWarning onWarning;                          // вызывается при срабатывании таймера выдачи предупреждения, time_left по времени 
        public delegate void dOnUpdateMessages();
        /// <summary>
        /// Обновление списка сообщений
        /// </summary>
        public static dOnUpdateMessages onUpdateMessages;            // вызывается при добавлении очередного сообщения 
        public delegate void dOnShutdownCancel();
        /// <summary>
        /// Повторное включение питания (без разряда батареи), закрытие мессаг боксов
        /// </summary>
        public static dOnShutdownCancel  onShutdownCancel;           //вызывается при отмене закрытия
        public static dOnShutdownCancel  onShutdownStop;             //вызывается при завершении
        public delegate void dOnWarningBattery();
        /// <summary>
        /// Досрочное закрытие из-за разряда батареи, закрытие мессаг боксов
        /// </summary>
        public static dOnWarningBattery onWarningBattery;
        public delegate void dOnStateChange();
        /// <summary>
        /// Смена состояния процесса закрытия
        /// </summary>
        public static dOnStateChange whenStateChange;
        #endregion 

        #region Thread Fields
        private static Thread warningThread;              // поток вывода предупреждения
        private static Thread shutdownThread;             // поток закрытия ОС

        /// <summary>
        /// _modeState only rises from 0 to 1 to 2 inside onStateChange. A repeated event of the
        /// same or lower level is ignored until something resets it to 0.
        /// </summary>
        private static int _modeState;                    // текущее состояние (0 - не закрываем ОС, 1 - в зависимости от времени, 2 - по уровню батарей)
        
        /// <summary>
        /// Находится ли устройство в режиме инвертора
        /// </summary>
        private static bool _isInInverterMode;
        /// <summary>
        /// WaitingStart
        /// </summary>
        private static volatile bool _isWaitingStart;     // выполняется ли отсрочка старта таймер (true - ожидается 5 секунд)
        private static bool _isDCMainInputOld;
        #endregion

        #region static consrtuctor
        static ShutdownManager()
        {
        }
        #endregion

        /// <summary>
        /// Call this once. Each call subscribes the two handlers again, so a second call makes them
        /// run twice per event.
        /// </summary>
        public static void Init()
        {
            shutdown_aftertime = sqliteHelper.getConfig("shutdown_aftertime") == "1";
            // TryParse leaves 0 when the key is missing or not a number, and 0 is treated as
            // unset. A stored 0 therefore always comes back as the default.
            int.TryParse(sqliteHelper.getConfig("shutdown_time"), out shutdown_time);
            if (shutdown_time == 0)
                shutdown_time = 30*60;
            shutdown_lowlevel = sqliteHelper.getConfig("shutdown_lowlevel") == "1";
            // TryParse overwrites this preset even when it fails, so the check below is what
            // actually supplies 440.
            shutdown_battery_voltage = 440;
            int.TryParse(sqliteHelper.getConfig("shutdown_battery_voltage"), out shutdown_battery_voltage);
            if (shutdown_battery_voltage == 0)
                shutdown_battery_voltage = 440;
            shutdown_ups = sqliteHelper.getConfig("shutdown_ups") == "1";
            int.TryParse(sqliteHelper.getConfig("shutdown_ups_time"), out shutdown_ups_time);
            if (shutdown_ups_time == 0)
                shutdown_ups_time = 20;
            shutdown_filename = sqliteHelper.getConfig("shutdown_filename");
            int.TryParse(sqliteHelper.getConfig("shutdown_file_timeout"), out shutdown_file_timeout);
            if (shutdown_file_timeout == 0)
                shutdown_file_timeout = 1;
            int.TryParse(sqliteHelper.getConfig("shutdown_warning"), out shutdown_warning);
            if (shutdown_warning == 0)
                shutdown_warning = 60;
            int.TryParse(sqliteHelper.getConfig("shutdown_warning_repeat"), out shutdown_warning_repeat);
            if (shutdown_warning_repeat == 0)
                shutdown_warning_repeat = 30;
            // A missing or invalid value gives 0, which myShutdownPC treats as a full shutdown.
            int.TryParse(sqliteHelper.getConfig("shutdown_type"), out shutdown_type);
            Global.whenBatteryVoltageChanged += onBatteryVoltageChange;
            Global.whenSNOMReceive += onSNOMReceive;
        }

        public static void SaveConfig()
        {
            sqliteHelper.updateConfig("shutdown_aftertime", shutdown_aftertime ? "1" : "0");
            sqliteHelper.updateConfig("shutdown_time", shutdown_time.ToString());
            sqliteHelper.updateConfig("shutdown_lowlevel", shutdown_lowlevel ? "1" : "0");
            sqliteHelper.updateConfig("shutdown_battery_voltage", shutdown_battery_voltage.ToString());
            sqliteHelper.updateConfig("shutdown_ups", shutdown_ups ? "1" : "0");
            sqliteHelper.updateConfig("shutdown_ups_time", shutdown_ups_time.ToString());
            sqliteHelper.updateConfig("shutdown_filename", shutdown_filename);
            sqliteHelper.updateConfig("shutdown_file_timeout", shutdown_file_timeout.ToString());
            sqliteHelper.updateConfig("shutdown_warning", shutdown_warning.ToString());
            sqliteHelper.updateConfig("shutdown_warning_repeat", shutdown_warning_repeat.ToString());
            sqliteHelper.updateConfig("shutdown_type", shutdown_type.ToString());

            sqliteHelper.saveConfig();
        }

        /// <summary>
        /// shutdown_time is in seconds and shutdown_file_timeout is in minutes. With defaults and a
        /// program set, 1800 + 1*60 = 1860 s. This must match the sleeps in ShutdownThread, or the
        /// warnings drift from the real shutdown.
        /// </summary>
        public static int getTotalShutdownTime_s()
        {
            if (shutdown_filename == "")
                return shutdown_time;

            return shutdown_file_timeout*60 + shutdown_time;
        }

       

        //событие из-за режима или начала закрытия по времени (mode 0- не ставили,1- начало закрытия по времени, 2 - сразу в режиме разряда)
        public static void onStateChange(int newState)
        {

            // Only resets get through while the DC input is primary, so a sequence that is already
            // running can still be cancelled.
            if (Global.curParameters.isDCInputIsMain && newState != 0)
                return; //DC_Input - основной источник, по любым режимам не срабатывать

            //mode = 0 - сброс, mode=1- Battery,mode=2 - режим разряда батарей
            if (newState == Commands.Timer && shutdown_aftertime && _modeState == 0) // закрывать ОС после
            {

                _modeState = 1; //включить режим 
                sqliteHelper.addMessage("WARNING:Запущен отсчёт времени до закрытия ОС");
                if (onUpdateMessages != null)
                    onUpdateMessages();//обновить список сообщений

                //запуск начала закрытия по времени
                if (shutdownThread != null)
                    shutdownThread.Abort();
                // ShutdownThread(0) includes the shutdown_time wait. The warning thread gets the
                // full total so its countdown also covers the program timeout.
                shutdownThread = new Thread(new ParameterizedThreadStart(ShutdownThread));
                shutdownThread.Start(0); 

                //запуск потока вывода сообщения
                if (warningThread != null)
                    warningThread.Abort();
                warningThread = new Thread(new ParameterizedThreadStart(WarningThread));
                warningThread.Start(getTotalShutdownTime_s()); 
            }

            if (newState == 2 && shutdown_lowlevel && _modeState < 2) //закрывать при разрядке 
            //настройка на закрытие по разряду,включить по времени или по разряду
            {
                // The running timed sequence must be aborted first. ShutdownThread returns at once
                // unless _state is none, so setState(none) below is also required before the new
                // thread starts.
                if (_modeState > 1 || _state != state.none) //был режим закрытия
                    Stop();
                _modeState = 2;//переход в режим разряда
                setState(state.none);
                sqliteHelper.addMessage("WARNING:Досрочное закрытие ОС из-за разряда батареи");
                if (onUpdateMessages != null) 
                    onUpdateMessages();

                shutdownThread = new Thread(new ParameterizedThreadStart(ShutdownThread));
                shutdownThread.Start(1); //сразу к закрытию, без ожидания
                if (onWarningBattery != null)
                    onWarningBattery(); 

                
            }

            //--возврат питания
            if (newState == 0 && _state != state.none && _modeState > 0) //переход с блэктаута или с батареи (во время закрытия)
            {
                _modeState = 0;

                // Cancel is sent only once the sequence has reached shutdowning, the stage after
                // which the switch-off command may have gone out.
                if (_state == state.shutdowning)
                    Global.sendCommand("C", null);//отменяем выключение инвертора командой
                

                if (onShutdownCancel != null)
                    onShutdownCancel(); //вызывается при отмене закрытия моссагбоксов
                // State goes to none before Stop, so a sequence thread that wakes before it is
                // aborted sees the change and returns.
                setState(state.none);
                sqliteHelper.addMessage("MSG:Отмена процедуры завершения работы ОС");
                Stop();
            } 
        }

        private static void ShutdownThread(object mode_)
        {
            try
            {
                int mode = (int)mode_;
                // A second thread started while a sequence is running exits here and leaves the
                // first one in charge.
                if (_state != state.none)//end with other process
                    return;

                if (mode == 0)
                {
                    //только если 0, если 1 - сразу переходим в режим shutdowning
                    setState(state.prewaiting);
                    // The millisecond product must fit in int, so shutdown_time has to stay below
                    // 2147483 s.
                    Thread.Sleep(shutdown_time*1000); //ждем шатдаун тайм (сек переводим в милисек)
                    // Any cancel or restart changes _state during the sleep. Re-checking it after
                    // each wait is what stops the sequence.
                    if (_state != state.prewaiting)
                        return; //закрытие прервано
                }

                //файл если существует
                if (shutdown_filename != "")
                {
                    if (myProsessStart())
                        sqliteHelper.addMessage("MSG:Запущен исполняемый файл при закрытии ОС");//вывод сообщения после запуска
                    else
                        sqliteHelper.addMessage("WARNING:Не удалось запустить исполняемый файл при закрытии ОС");
                    if (onUpdateMessages != null) 
                        onUpdateMessages();

                    setState(state.fileexecution);
                    Thread.Sleep((shutdown_file_timeout*60)*1000); //после запуска через время (мин переводим в сек - *60, мс - *1000)
                    if (_state != state.fileexecution)
                        return;
                }

                //закрытие PC
                //выключить ИБП
                setState(state.shutdowning);
                if (shutdown_ups)
                {
                    sqliteHelper.addMessage("WARNING:Отправлена команда выключения инвертора через заданное время");
                    if (onUpdateMessages != null)
                        onUpdateMessages();

                    string command;
                    // Examples: 5 gives "S.5R0000", 20 gives "S02R0000" and 150 gives "S15R0000".
                    // The last two branches divide by 10, so the last digit is dropped.
                    if (shutdown_ups_time < 10)
                        command = string.Format("S.{0}R0000", shutdown_ups_time);
                    else if (shutdown_ups_time < 100)
                        command = string.Format("S0{0}R0000", shutdown_ups_time/10);
                    else
                        command = string.Format("S{0}R0000", shutdown_ups_time/10);
                    
                    Global.sendCommand(command, null); //выключить питание через shutdown_ups_time
                }
                sqliteHelper.addMessage("MSG:Работа ОС завершена");
                if (onUpdateMessages != null)
                    onUpdateMessages();

                //закрытие потоков если это не он сам
                if (warningThread != null)
                    warningThread.Abort();
                warningThread = null;

                if (onShutdownStop != null)
                    onShutdownStop(); //вызывается при завершении message box
                // This reset comes before myShutdownPC because after hibernate or sleep execution
                // resumes here, and the manager must then be idle.
                _modeState = 0;
                setState(state.none);
                myShutdownPC();
                
                // This is restored only after myShutdownPC returns. For a full shutdown it stays
                // false while Windows closes the program.
                Global.askOnClose = true;
                shutdownThread = null;
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Log.debugInfo("Ошибка в потоке завершения работы:" + ex.Message);
                shutdownThread = null;
            }

        }
        
        private static void WarningThread(object totaltime_s)
        {
            try
            {
                int total_shutdown_time = (int)totaltime_s; //время секунд завершения работы
                // Worked example with total 1860, warning 60 and repeat 30: sleep 1800 s, warn at
                // 60, warn again at 30, then time_left reaches 0 and the thread ends.
                int firsttimepause = (total_shutdown_time - shutdown_warning);  
                int time_left = total_shutdown_time;
                // When the total is no longer than the warning time, the first warning comes
                // almost at once and shows the full total.
                if (firsttimepause <= 0) //осталось времени меньше, чем время предупреждения
                {
                    Thread.Sleep(100);
                    firsttimepause = 0;
                }
                else
                {
                    Thread.Sleep(firsttimepause*1000); //Уснуть до первого предупреждения
                }
                if (_state == state.none) //прервано завершение
                    return;
                time_left -= firsttimepause; //осталось до завершения (при аварии завершение должно начаться)
                if (time_left <= 0)
                    return;
                //вывести предупреждение если есть таймер
                if (onWarning != null)
                    onWarning(time_left);
                
                Thread.Sleep(shutdown_warning_repeat*1000); //Уснуть до следующего предупреждения
                while (_state != state.none)
                {
                    time_left -= shutdown_warning_repeat;//осталось до завершения (при аварии завершение должно начаться)
                    if (time_left <= 0)
                        return;
                    if (onWarning != null)
                        onWarning(time_left);
                    Thread.Sleep(shutdown_warning_repeat*1000); //Уснуть до следующего предупреждения
                }
                warningThread = null;
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Log.debugInfo("Ошибка в потоке вывода предупреждений о завершении:" + ex.Message);
                warningThread = null;
            }
        }


        /// <summary>
        /// Failure to start is reported only through the return value.
        /// </summary>
        private static bool myProsessStart()
        {
            System.Diagnostics.ProcessStartInfo processInfo;

            // Create (prepare to start) a new process identified by its program file name
            processInfo = new System.Diagnostics.ProcessStartInfo();
            processInfo.FileName = shutdown_filename;
             

            try
            {
                System.Diagnostics.Process.Start(processInfo);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private static void myShutdownPC()
        {
            // Any shutdown_type other than 0, 1 or 2 leaves the computer running.
            if (shutdown_type == 0)
            {
                Global.askOnClose = false; //отключить вопрос при закрытии
                ExitWindows.Shutdown(
                    ExitWindows.ShutdownMethod.ShutDown | ExitWindows.ShutdownMethod.Force,
                    ExitWindows.ShutdownReason.FlagPlanned); //выключить без вопросов
            }
            else if (shutdown_type == 1) //hibernate
            {
                // Both true arguments force the transition and disable wake events.
                Application.SetSuspendState(PowerState.Hibernate, true, true);
            }
            else if (shutdown_type == 2) //Sleep
            {
                Application.SetSuspendState(PowerState.Suspend, true, true);
            }

        }

        //остановить все закрытие пользователем и вывести сообщение в список сообщений
        public static void  UserCancel()
        {
            setState(state.none);
            Stop();
            sqliteHelper.addMessage("WARNING:Закрытие ОС отменено пользователем");
            if (onUpdateMessages != null)
                onUpdateMessages();
        }

        /// <summary>
        /// Продолжить закрытие, если устройство работает в режиме инвертора
        /// </summary>
        public static void UserContinue()
        {
            // This repeats the choice made in _runShutdown, so after a user cancel the sequence
            // can be restarted while the supply is still on battery.
            if (_isInInverterMode) //по разряду батареи
            {
                if (Global.curInfo.batteryVoltage > 0 && Global.curInfo.batteryVoltage*10 <= shutdown_battery_voltage)
                    onStateChange(2); //напряжение ниже порога - закрытие по разряду батареи
                else
                    onStateChange(Commands.Timer); //блэктаут переходим на таймер
            }
        }

        /// <summary>
        /// Safe to call when nothing is running. It also resets _modeState, so the next power-loss
        /// event starts a new sequence.
        /// </summary>
        public static void Stop()
        {
            Global.askOnClose = true;
            if (shutdownThread != null)
                shutdownThread.Abort();
            if (warningThread != null)
                warningThread.Abort();
            shutdownThread = null;
            warningThread = null;
            _modeState = 0;
            if (onShutdownStop != null)
                onShutdownStop(); //вызывается при завершении message box
        }

        /// <summary>
        /// Запустить закрытие в режиме инвертора: по разряду батареи, если напряжение ниже порога, иначе по времени
        /// </summary>
        private static void _runShutdown()
        {
            
            _isWaitingStart = false;
            //прервать поток ожидания старта
            if (!_isInInverterMode)
                return;

            // A reading of 0 is not taken as low here, so a missing reading falls back to the
            // timed shutdown.
            if (Global.curInfo.batteryVoltage > 0 && Global.curInfo.batteryVoltage * 10 <= shutdown_battery_voltage)
                onStateChange(2); //напряжение ниже порога - закрытие по разряду батареи
            else
                onStateChange(Commands.Timer);//запустить поток закрытия
        }
        
        /// <summary>
        /// Отсрочка старта закрытия на 5 секунд
        /// </summary>
        private static void _prepareToStart()
        {
            if (_isWaitingStart)
                return; //уже в процессе отсчета
            if (Global.curParameters.isDCInputIsMain)
            {
                return; //DC_Source - primary, do not wait
            }
            // Set before the task starts, so a second inverter report during the wait does not
            // start a second countdown.
            _isWaitingStart = true; //ожидание 5 секунд, может быть прервано
            Task.Factory.StartNew(() =>
            {
                // 50 steps of 100 ms give the 5 s delay. Clearing _isWaitingStart ends the wait
                // early, but _runShutdown still runs and decides from the current mode.
                for (int i = 50; i > 0 && _isWaitingStart; i--)
                    Thread.Sleep(100);
                _runShutdown();

            }); //просто отсчитать, если что то поменялось во время отсчета - то только отменится закрытие через stop()
        }

        public static void onUPSModeChange(char mode)
        {
            try
            {
                if (mode == 'I')
                {
                    _isInInverterMode = true;
                    _prepareToStart();
                }
                else if (mode == 'Y') //вернулись с батарейки
                {
                    onStateChange(0); //останавливаем потоки шатдауна
                    _isInInverterMode = false;
                }
                else
                    _isInInverterMode = false;
            }
            catch (Exception exc)
            {
                Log.debugError(exc, "onUPSModeChange");
            }
        }

        public static void onBatteryVoltageChange()
        {
            //меняется напряжение на батарее
            if (!_isInInverterMode) //не в режиме инвертора - не закрываемся
                return;
            // As in _runShutdown, a reading of 0 is not taken as low.
            if (Global.curInfo.batteryVoltage > 0 && Global.curInfo.batteryVoltage * 10 <= shutdown_battery_voltage) //напряжение ниже порога
                onStateChange(2); //закрытие по разряду батареи
        }

        /// <summary>
        /// Current State of shutdown manager
        /// </summary>
        /// <returns></returns>
        public static state getState()
        {
            return _state;
        }
        /// <summary>
        /// Set Shutdown manager state with whenStateChange event 
        /// </summary>
        /// <param name="state_">New State</param>
        private static void setState(state state_)
        {
            _state = state_;
            // Handler exceptions are swallowed so a faulty subscriber cannot stop the sequence
            // thread that changes the state.
            try
            {
                if (whenStateChange != null)
                    whenStateChange();
            }
            catch { }
        }

        #region приоритет входов
        private static void onSNOMReceive()
        {
            // A priority report during the 5 s wait settles it at once. If DC is primary the wait
            // is cancelled; otherwise the shutdown starts immediately.
            if (_isWaitingStart)
                onInputPriorityReceived();
            //Only when dcimput is main and it isnt' mode0
            if ((Global.curParameters.isDCInputIsMain != _isDCMainInputOld) &&
                ((_modeState > 0) || _isInInverterMode)) //Check SNOM
            {
                // The old value is recorded only while a sequence or inverter mode is active. A
                // change made while idle is therefore reported at the next active report.
                _isDCMainInputOld = Global.curParameters.isDCInputIsMain;
                onInputPriorityChanged();
            }

        }

        private static void onInputPriorityReceived()
        {
            if (Global.curParameters.isDCInputIsMain)
            {
                _isWaitingStart = false;

                return; //DC_Source - primary, stop waiting
            }
            // The waiting task also calls _runShutdown when it ends. The _modeState checks in
            // onStateChange keep that second call from starting another sequence.
            _runShutdown();
        }

        public static void onInputPriorityChanged()
        {
            Boolean isDCPrimnow = Global.curParameters.isDCInputIsMain; //DC_Source - primary
            if ((_modeState > 0) & isDCPrimnow) //return to primary
                UserCancel();
            if (_isInInverterMode && !isDCPrimnow)
            {

                Task.Factory.StartNew(() =>
                {
                    // Waits 1 s after the DC input stops being primary before deciding again.
                    Thread.Sleep(1000);
                    _runShutdown();
                });
            }

        }
        #endregion
    }
}
