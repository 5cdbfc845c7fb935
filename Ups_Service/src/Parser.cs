using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Ups_Service
{
    /// <summary>
    /// Turns the device's register blocks into the texts sent to the agent, and its mode, warnings,
    /// faults and journal into MODE/WARNING/ALARM (and OFF) events, each stored by SQLiteAdapter.
    ///
    /// Registers are byte addresses; a value is two bytes big-endian unless it is one of the
    /// one-byte registers that MainThread.onCmdSet writes as one byte. The settings block is read
    /// as 219 bytes at 4096:
    ///   4096 model name (16 ASCII)   4112 serial number (6 ASCII)   4118 software version x100
    ///   NominalRegisters (SNOM), RS485Registers (RS485) and TimeRegisters (TIME) below
    /// The status block is read as 38 bytes at 4198 (offsets from 4198):
    ///   0 mode letter (Messages.getMode)   4 output frequency x10   6 output current x10
    ///   8 full power VA   10 active power W   12 radiator temperature x10
    ///   16 output on (register 4214, written by POWERON/POWEROFF)
    ///   18..26 warning bits: bit i of byte 18 + i/8 is Messages.getWarning(i), i below 70
    ///   28..29 fault bits (StatusFaults)
    /// The journal (control 4350 "QECT") answers a record count, then per record seven bytes:
    /// year-2000, month, day, hour, minute, second, fault code (Messages.getFault, in hex).
    /// </summary>
    static class Parser
    {
        public const int SettingsStart = 4096;
        public const int StatusLength = 38;

        public static readonly int[] OneByteRegisters = {
            4120, 4121, 4138, 4145, 4146, 4147, 4161, 4168, 4169, 4170, 4171, 4172, 4173, 4174 };

        // SNOM, in the order of the answer: AC input voltage low protection, low recovery, high
        // recovery, high protection; DC voltage low protection recovery, low alarm recovery, high
        // recovery, low protection, low alarm, high protection; input priority (1: DC input is
        // main); dry contact of short circuit, overtemperature, voltage high, overload, inverter
        // fault, DC voltage, AC input error; dry contacts 1..4 normally closed (bits 0..3)
        public static readonly int[] NominalRegisters = {
            4122, 4124, 4126, 4128, 4130, 4132, 4134, 4136, 4139, 4141, 4120,
            4168, 4169, 4170, 4171, 4172, 4173, 4174, 4121 };
        // RS485: address, parity, baud rate, type
        public static readonly int[] RS485Registers = { 4145, 4146, 4147, 4138 };
        // TIME: restart, sleep, wake-up
        public static readonly int[] TimeRegisters = { 4161, 4162, 4164 };

        // the status register's own fault bits, bit 0 first
        public static readonly string[] StatusFaults = {
            "Напряжение сети не в норме", "Частота напряжения сети не в норме", "Высокие искажения напряжения сети",
            "Низкое напряжение батареи", "Высокое напряжение батареи", "Перегрузка", "Короткое замыкание",
            "Перегрев", "Перегрев радиатора", "Неисправность инвертора" };

        // device mode letters as the agent's RAWMODE letters: I on inverter from the battery,
        // S standby, F fault, Y on mains (line, bypass, economy, converter, test)
        static readonly Dictionary<char, char> RawModes = new Dictionary<char, char> {
            { 'B', 'I' }, { 'S', 'S' }, { 'D', 'S' }, { 'F', 'F' },
            { 'P', 'Y' }, { 'Y', 'Y' }, { 'L', 'Y' }, { 'E', 'Y' }, { 'C', 'Y' }, { 'T', 'Y' } };

        static char _mode = '-';
        static char _sentMode = '-';
        static bool[] _warnings = null;
        static int _faultBits = -1;
        static List<string> _journal = null;

        public static void Init(bool loadMessageFiles)
        {
            onDisconnect();
            if (!loadMessageFiles)
                return;
            // texts put beside the program replace the built-in ones
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (File.Exists(Path.Combine(dir, "warnings.txt")))
                Messages.replaceWarningsFromFile(Path.Combine(dir, "warnings.txt"));
            if (File.Exists(Path.Combine(dir, "faults.txt")))
                Messages.replaceFaultsFromFile(Path.Combine(dir, "faults.txt"));
        }

        // forgets the device's state, so the next reads report it anew
        public static void onDisconnect()
        {
            _mode = _sentMode = '-';
            _warnings = null;
            _faultBits = -1;
            _journal = null;
        }

        static int register(byte[] block, int start, int reg)
        {
            int offset = reg - start;
            if (OneByteRegisters.Contains(reg))
                return block[offset];
            return block[offset] * 256 + block[offset + 1];
        }

        static string registers(byte[] block, int[] regs)
        {
            if (block == null || block.Length < 219)
                return null;
            return string.Join(";", regs.Select(r => register(block, SettingsStart, r).ToString()));
        }

        public static string ParserNominalVals(byte[] block)
        {
            return registers(block, NominalRegisters);
        }

        public static string formRS485(byte[] block)
        {
            return registers(block, RS485Registers);
        }

        public static string formTime(byte[] block)
        {
            return registers(block, TimeRegisters);
        }

        // name;serial number;software version
        public static string ParseModel(byte[] block)
        {
            if (block == null || block.Length < 219)
                return null;
            string name = Encoding.ASCII.GetString(block, 0, 16).Trim('\0', ' ');
            string serial = Encoding.ASCII.GetString(block, 16, 6).Trim('\0', ' ');
            int version = register(block, SettingsStart, 4118);
            return string.Format("{0};{1};{2}.{3:00}", name, serial, version / 100, version % 100);
        }

        static void raise(string msg)
        {
            if (string.IsNullOrEmpty(msg))
                return;
            ServiceAdapter.addMessage(msg);
            SQLiteAdapter.InsertEvent(msg);
        }

        static string tenths(byte[] b, int offset)
        {
            return ((b[offset] * 256 + b[offset + 1]) / 10.0).ToString("0.0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Raises the warnings and faults that changed since the last status and keeps the mode for
        /// sendNewMode. Returns output frequency;current;full power;active power;radiator
        /// temperature.
        /// </summary>
        public static string parseStatusRegister(byte[] b)
        {
            if (b == null || b.Length < StatusLength)
                return null;
            _mode = (char)b[0];

            bool[] warnings = new bool[70];
            for (int i = 0; i < warnings.Length; i++)
                warnings[i] = (b[18 + i / 8] & (1 << (i % 8))) != 0;
            for (int i = 0; i < warnings.Length; i++)
            {
                if (warnings[i] && (_warnings == null || !_warnings[i]))
                    raise(Messages.getWarning(i));
                else if (!warnings[i] && _warnings != null && _warnings[i])
                    raise(Messages.getWarning(i + 70));
            }
            _warnings = warnings;

            int faultBits = b[28] * 256 + b[29];
            for (int i = 0; i < StatusFaults.Length; i++)
            {
                bool on = (faultBits & (1 << i)) != 0;
                bool was = _faultBits >= 0 && (_faultBits & (1 << i)) != 0;
                if (on && !was)
                    raise("ALARM:" + StatusFaults[i]);
                else if (!on && was)
                    raise("ALARM OFF:" + StatusFaults[i]);
            }
            _faultBits = faultBits;

            return string.Join(";", tenths(b, 4), tenths(b, 6), b[8] * 256 + b[9], b[10] * 256 + b[11], tenths(b, 12));
        }

        // sends the mode text and the RAWMODE letter when the mode changed
        public static void sendNewMode()
        {
            if (_mode == _sentMode)
                return;
            _sentMode = _mode;
            raise(Messages.getMode(_mode));
            ServiceAdapter.addMessage("RAWMODE:" + getCurrentModeChar());
        }

        public static char getCurrentModeChar()
        {
            char raw;
            return RawModes.TryGetValue(_mode, out raw) ? raw : '-';
        }

        // records read for the first time after a connect are only kept; later ones raise their fault
        public static void parseJournal(CmdAnswer ca)
        {
            byte[] b = ca.bAnswer;
            if (b == null || b.Length < 1)
                return;
            List<string> journal = new List<string>();
            for (int n = 0; n < b[0] && 1 + n * 7 + 7 <= b.Length; n++)
            {
                int o = 1 + n * 7;
                string code = b[o + 6].ToString("x");
                journal.Add(string.Format("{0:00}.{1:00}.{2} {3:00}.{4:00}.{5:00} {6}",
                    b[o + 2], b[o + 1], 2000 + b[o], b[o + 3], b[o + 4], b[o + 5], code));
                if (_journal != null && n >= _journal.Count)
                    raise(Messages.getFault(code));
            }
            _journal = journal;
        }

        // the journal as last read: "dd.MM.yyyy HH.mm.ss code" records separated by ';'
        public static string exportJournal()
        {
            return _journal == null ? "" : string.Join(";", _journal);
        }

        public static string HexToString(byte[] bytes)
        {
            return bytes == null ? "" : BitConverter.ToString(bytes).Replace("-", "");
        }

        public static byte[] StringToHex(string hex)
        {
            if (hex.Length % 2 != 0)
                throw new FormatException("odd number of hex digits: " + hex);
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }
    }
}
