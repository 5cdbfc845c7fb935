/*
 * Holds the agent's shared state and turns the service's text messages into it. sendCommand
 * forwards a command through ServiceAdapter and can register a one-time handler keyed by the
 * command text; parseCommandAnswer later removes that handler and calls it. The parse methods fill
 * curInfo (readings as display strings) and curParameters (UPS settings), and each sets its own
 * loaded flag. isInfoLoaded and isParamsLoaded report when their groups are complete,
 * resetLoadStatus clears all seven flags, and some parses raise a change delegate after storing
 * their data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using garmeLin.Properties;

namespace garmeLin
{
    /// <summary>
    /// Readings shown on the monitor page; the texts are ready to show, batteryVoltage is in volts.
    /// </summary>
    public struct upsInfo
    {
        public string serialNumber;
        public string softwareVersion;
        public string inputVoltage;
        public string inputFreq;
        public double batteryVoltage;
        public string outputVoltage;
        public string outputFreq;
        public string outputPower;
        public string outputCurrent;
        public string outputFullPower;
        public string outputActivePower;
        public string innerTemperature;
        public string radiatorTemperature;
        public Image modelImage;
        public string ups_status;
    }

    /// <summary>
    /// The agent's state. Each parse reads what the service sends under its tag (Ups_Service.Parser's
    /// formats; Q1 and F are the UPS's own answers) and returns false, changing nothing, when the
    /// text does not fit.
    /// </summary>
    public static class Global
    {
        public static appConfig Config;
        public static upsParameters curParameters;
        public static upsInfo curInfo;
        // 0 - нет связи, 1 - ожидание данных, 2 - данные получены
        public static volatile uint connect = 0;
        // 2 - параметры ИБП загружены
        public static volatile int paramUpdated = 0;
        /// <summary>
        /// Used as the title of the agent's message boxes.
        /// </summary>
        public static string dlgName = "Power Agent PS 1.0";
        public static string serviceName = Ups_Service.Service1.Name;
        /// <summary>
        /// The program's folder with any trailing slash or backslash removed.
        /// </summary>
        public static string _appPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        public static volatile bool askOnClose = true;
        /// <summary>
        /// Stays -1 until the first Q1 reply; after that it is 1 or 0, taken from the reply's
        /// flags.
        /// </summary>
        public static int BeeperState = -1;

        public delegate void dOnChange();
        public static dOnChange whenUpdateMainForm;
        public static dOnChange whenBatteryVoltageChanged;
        public static dOnChange whenSNOMReceive;

        public delegate void dOnCommandAnswer(string answer);
        /// <summary>
        /// Keyed by the exact command text. Sending the same text again before the answer arrives
        /// replaces the earlier handler.
        /// </summary>
        static readonly Dictionary<string, dOnCommandAnswer> _waitingAnswers = new Dictionary<string, dOnCommandAnswer>();

        static volatile bool _q1Loaded, _fLoaded, _statusLoaded, _modelLoaded, _snomLoaded, _rs485Loaded, _timeLoaded;

        // sends a command to the service; onAnswer, if given, gets the answer that comes back under the command's text
        public static void sendCommand(string cmd, dOnCommandAnswer onAnswer)
        {
            // The handler is recorded before the send, so an answer that comes back at once still
            // finds it.
            if (onAnswer != null)
            {
                lock (_waitingAnswers)
                {
                    _waitingAnswers[cmd] = onAnswer;
                }
            }
            // Send drops the command without notice when the pipe is not connected, and the
            // handler is left waiting.
            ServiceAdapter.Send(ServiceAdapter.Commands.Cmd, cmd);
        }

        // true when the message answers a command sent with a handler, which then has it
        public static bool parseCommandAnswer(string tag, string msg)
        {
            dOnCommandAnswer onAnswer;
            lock (_waitingAnswers)
            {
                // The tag must match the sent command text exactly.
                if (!_waitingAnswers.TryGetValue(tag, out onAnswer))
                    return false;
                // The handler is removed under the lock, so it runs at most once. It is called
                // after the lock is released, so a slow handler does not hold up sendCommand on
                // other threads.
                _waitingAnswers.Remove(tag);
            }
            onAnswer(msg);
            return true;
        }

        public static bool isParamsLoaded()
        {
            return _snomLoaded && _rs485Loaded && _timeLoaded;
        }

        public static bool isInfoLoaded()
        {
            return _q1Loaded && _fLoaded && _statusLoaded && _modelLoaded;
        }

        public static void resetLoadStatus()
        {
            _q1Loaded = _fLoaded = _statusLoaded = _modelLoaded = _snomLoaded = _rs485Loaded = _timeLoaded = false;
        }

        static bool parseNumbers(string msg, char separator, int count, out double[] values)
        {
            // Trims '(', '#', CR, LF and spaces from both ends and splits on the separator,
            // dropping empty pieces. Numbers are parsed in invariant culture, with '.' as the
            // decimal point, and extra words are ignored. For example, "(230.0 0 229.9" with count
            // 3 gives 230.0, 0 and 229.9.
            string[] words = msg.Trim('(', '#', '\r', '\n', ' ').Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            values = new double[count];
            // On false, values may be partly filled; every caller then returns without using it.
            if (words.Length < count)
                return false;
            for (int i = 0; i < count; i++)
            {
                if (!double.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                    return false;
            }
            return true;
        }

        // "230,0 В": one decimal, a comma, then the unit
        static string format(double value, string unit, string pattern = "0.0")
        {
            // The pattern "0" drops the decimals, so a load of 45.6 gives "46 %".
            return value.ToString(pattern, CultureInfo.InvariantCulture).Replace('.', ',') + " " + unit;
        }

        // (input voltage, input fault voltage, output voltage, load %, input frequency, battery voltage, temperature, flags
        public static bool parseQ1(string msg)
        {
            double[] v;
            // All seven leading numbers must parse before any field changes.
            if (!parseNumbers(msg, ' ', 7, out v))
                return false;
            // The text is split again because the eighth word is a flag string, not a number. It
            // needs at least 8 characters, and its eighth character (index 7) gives the beeper
            // state.
            string[] words = msg.Trim('(', '\r', '\n', ' ').Split(' ');
            if (words.Length < 8 || words[7].Length < 8)
                return false;
            curInfo.inputVoltage = format(v[0], "В");
            curInfo.outputVoltage = format(v[2], "В");
            curInfo.outputPower = format(v[3], "%", "0");
            curInfo.inputFreq = format(v[4], "Гц");
            curInfo.innerTemperature = format(v[6], "°С");
            BeeperState = words[7][7] == '1' ? 1 : 0;
            _q1Loaded = true;
            // The delegate fires only on a real change. batteryVoltage starts at 0, so the first
            // nonzero reading fires it, after _q1Loaded is already set.
            if (curInfo.batteryVoltage != v[5])
            {
                curInfo.batteryVoltage = v[5];
                if (whenBatteryVoltageChanged != null)
                    whenBatteryVoltageChanged();
            }
            return true;
        }

        // #rating voltage, rating current, battery voltage, frequency
        public static bool parseF(string msg)
        {
            double[] v;
            if (!parseNumbers(msg, ' ', 4, out v))
                return false;
            // Output voltage is truncated, so 229.9 becomes 229, while frequency is rounded, so
            // 49.9 becomes 50.
            curParameters.RatingOutputVoltage = (int)v[0];
            curParameters.RatingOutputCurrent = v[1];
            curParameters.RatingInputVoltage = v[2];
            curParameters.RatingOutputFrequency = (int)Math.Round(v[3]);
            _fLoaded = true;
            return true;
        }

        // output frequency;current;full power;active power;radiator temperature
        public static bool parseStatus(string msg)
        {
            double[] v;
            // Needs five ';'-separated numbers; each is shown with one decimal.
            if (!parseNumbers(msg, ';', 5, out v))
                return false;
            curInfo.outputFreq = format(v[0], "Гц");
            curInfo.outputCurrent = format(v[1], "А");
            curInfo.outputFullPower = format(v[2], "ВА");
            curInfo.outputActivePower = format(v[3], "Вт");
            curInfo.radiatorTemperature = format(v[4], "°С");
            _statusLoaded = true;
            return true;
        }

        // the values of Ups_Service.Parser.NominalRegisters, in their order
        public static bool parseSNOM(string msg)
        {
            double[] v;
            // All 19 values must parse; the fields are then set in register order.
            if (!parseNumbers(msg, ';', 19, out v))
                return false;
            curParameters.ACInputVoltageLowProtection = (int)v[0];
            curParameters.ACInputVoltageLowRecovery = (int)v[1];
            curParameters.ACInputVoltageHighRecovery = (int)v[2];
            curParameters.ACInputVoltageHighProtection = (int)v[3];
            curParameters.DCVoltageLowProtectionRecovery = (int)v[4];
            curParameters.DCVoltageLowAlarmRecovery = (int)v[5];
            curParameters.DCVoltageHighRecovery = (int)v[6];
            curParameters.DCVoltageLowProtection = (int)v[7];
            curParameters.DCVoltageLowAlarm = (int)v[8];
            curParameters.DCVoltageHighProtection = (int)v[9];
            // Input priority counts as DC only when the value is exactly 1.
            curParameters.isDCInputIsMain = v[10] == 1;
            curParameters.DC_ShortCircut = (int)v[11];
            curParameters.DC_Overtemperature = (int)v[12];
            curParameters.DC_VoltageHigh = (int)v[13];
            curParameters.DC_Overload = (int)v[14];
            curParameters.DC_InverterFault = (int)v[15];
            curParameters.DC_DCVoltage = (int)v[16];
            curParameters.DC_ACInputError = (int)v[17];
            // The normally-closed contacts arrive as one bit mask: 5 (binary 0101) sets DCNormal_1
            // and DCNormal_3.
            int normal = (int)v[18];
            curParameters.DCNormal_1 = (normal & 1) != 0;
            curParameters.DCNormal_2 = (normal & 2) != 0;
            curParameters.DCNormal_3 = (normal & 4) != 0;
            curParameters.DCNormal_4 = (normal & 8) != 0;
            _snomLoaded = true;
            // Raised after _snomLoaded is set, so a handler sees both the values and the flag.
            if (whenSNOMReceive != null)
                whenSNOMReceive();
            return true;
        }

        // address;parity;baud rate;type
        public static bool parseRS485(string msg)
        {
            double[] v;
            // Each of the four values is truncated to int.
            if (!parseNumbers(msg, ';', 4, out v))
                return false;
            curParameters.RSAddress = (int)v[0];
            curParameters.RSOddEvenCheck = (int)v[1];
            curParameters.RSBaundRate = (int)v[2];
            curParameters.RSType = (int)v[3];
            _rs485Loaded = true;
            return true;
        }

        // restart;sleep;wake-up. The main form has no call of its own after it, so it is told here.
        public static bool parseTime(string msg)
        {
            double[] v;
            if (!parseNumbers(msg, ';', 3, out v))
                return false;
            curParameters.time_restart = (int)v[0];
            curParameters.time_sleep = (int)v[1];
            curParameters.time_wakeup = (int)v[2];
            _timeLoaded = true;
            if (whenUpdateMainForm != null)
                whenUpdateMainForm();
            return true;
        }

        // name;serial number;software version. The picture is the model image named like the
        // model, with '_' for spaces and dashes ("UPStel 1000-48RS": UPStel_1000_48RS).
        public static bool parseModel(string msg)
        {
            // The text is split without trimming and no numbers are checked, so any three fields
            // pass; extra fields are ignored.
            string[] words = msg.Split(';');
            if (words.Length < 3)
                return false;
            curInfo.serialNumber = words[1];
            curInfo.softwareVersion = words[2];
            // GetObject gives null for a missing name, and the as-cast gives null for a non-image,
            // so a model without a picture leaves modelImage null.
            curInfo.modelImage = Resources.ResourceManager.GetObject(words[0].Replace(' ', '_').Replace('-', '_'), Resources.Culture) as Image;
            _modelLoaded = true;
            return true;
        }
    }
}
