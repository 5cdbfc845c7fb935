/*
 * Builds a settings dialog at run time and writes its values back. The constructor fills the two
 * designer group boxes with label-and-box rows: 26 UPS parameter rows taken from
 * Global.curParameters, then the ShutdownManager settings and the three Global.Config permissions.
 * apply checks every numeric field, sends only the UPS values that differ from curParameters as
 * one SET command through Global.sendCommand, then stores the shutdown settings and permissions
 * and logs an event. The Apply button calls apply alone; OK also closes the form, but only when
 * apply succeeded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ups_Service;

namespace garmeLin.Forms
{
    /// <summary>
    /// Настройки: параметры ИБП (регистры, которые читает Ups_Service.Parser), завершение работы ОС
    /// (ShutdownManager) и разрешения (Global.Config).
    /// </summary>
    public partial class frmUPSConfig : Form
    {
        /// <summary>
        /// Called at the end of a successful apply, after the settings event is stored; when null,
        /// nothing is called.
        /// </summary>
        public ShutdownManager.dOnUpdateMessages onUpdateMessages;
        // новые параметры отправлены в ИБП
        public bool setData = false;

        // the UPS parameters in the order of upsRegisters
        static readonly string[] upsLabels = {
            "Вход AC: нижний порог защиты, В", "Вход AC: нижний порог возврата, В",
            "Вход AC: верхний порог возврата, В", "Вход AC: верхний порог защиты, В",
            "DC: возврат после защиты, 0,1 В", "DC: возврат после сигнала о низком, 0,1 В",
            "DC: возврат после высокого, 0,1 В", "DC: защита по низкому, 0,1 В",
            "DC: сигнал о низком, 0,1 В", "DC: защита по высокому, 0,1 В",
            "Приоритет входа (0 - сеть, 1 - DC)",
            "Сухой контакт: короткое замыкание", "Сухой контакт: перегрев", "Сухой контакт: высокое напряжение",
            "Сухой контакт: перегрузка", "Сухой контакт: неисправность инвертора", "Сухой контакт: напряжение DC",
            "Сухой контакт: ошибка входа AC", "НЗ сухие контакты (биты 1-4)",
            "RS485: адрес", "RS485: контроль четности", "RS485: скорость", "RS485: тип",
            "Время перезапуска", "Время сна", "Время пробуждения" };
        /// <summary>
        /// Index i here, in upsLabels, in upsBoxes and in currentValues names the same parameter,
        /// so all four must keep one order and one length; apply uses this array to pick the
        /// register that a changed box i is written to.
        /// </summary>
        static readonly int[] upsRegisters = Parser.NominalRegisters.Concat(Parser.RS485Registers).Concat(Parser.TimeRegisters).ToArray();

        /// <summary>
        /// One box per upsLabels entry, created in the constructor; apply reads them back by the
        /// same index.
        /// </summary>
        internal readonly TextBox[] upsBoxes;
        readonly CheckBox checkAfterTime, checkLowLevel, checkUps, checkAllowShutdown, checkAllowAlarm, checkAllowBypass;
        internal readonly TextBox boxTime;
        readonly TextBox boxBatteryVoltage, boxUpsTime, boxFileName, boxFileTimeout, boxWarning, boxWarningRepeat, boxType;

        public frmUPSConfig()
        {
            // Must run first, because the rows are added to the group boxes it creates.
            InitializeComponent();
            // Read once to fill the boxes. apply reads the values again, so an untouched box is
            // still sent if curParameters changed while the dialog was open.
            int[] values = currentValues();
            upsBoxes = new TextBox[upsLabels.Length];
            for (int i = 0; i < upsLabels.Length; i++)
                upsBoxes[i] = addText(groupBoxUps, i, upsLabels[i], values[i].ToString());

            // Rows 0 to 10 hold the shutdown settings. The row++ before the permissions leaves row
            // 11 empty, so the permissions take rows 12 to 14; the last is at y = 18 + 14 * 24 =
            // 354, inside the 400-pixel group.
            int row = 0;
            checkAfterTime = addCheck(groupBoxShutdown, row++, "Закрывать ОС при работе от батареи", ShutdownManager.shutdown_aftertime);
            boxTime = addText(groupBoxShutdown, row++, "через, с", ShutdownManager.shutdown_time.ToString());
            checkLowLevel = addCheck(groupBoxShutdown, row++, "Закрывать ОС при разряде батареи", ShutdownManager.shutdown_lowlevel);
            boxBatteryVoltage = addText(groupBoxShutdown, row++, "напряжение батареи ниже, 0,1 В", ShutdownManager.shutdown_battery_voltage.ToString());
            checkUps = addCheck(groupBoxShutdown, row++, "Выключать ИБП", ShutdownManager.shutdown_ups);
            boxUpsTime = addText(groupBoxShutdown, row++, "через, мин", ShutdownManager.shutdown_ups_time.ToString());
            boxFileName = addText(groupBoxShutdown, row++, "Запускать программу", ShutdownManager.shutdown_filename);
            boxFileTimeout = addText(groupBoxShutdown, row++, "ждать после запуска, мин", ShutdownManager.shutdown_file_timeout.ToString());
            boxWarning = addText(groupBoxShutdown, row++, "Предупреждать за, с", ShutdownManager.shutdown_warning.ToString());
            boxWarningRepeat = addText(groupBoxShutdown, row++, "Повторять через, с", ShutdownManager.shutdown_warning_repeat.ToString());
            boxType = addText(groupBoxShutdown, row++, "0 - выключить, 1 - Hibernate, 2 - Sleep", ShutdownManager.shutdown_type.ToString());
            row++;
            // A permission is ticked only when its stored text is exactly "true"; apply writes
            // back "true" or "false".
            checkAllowShutdown = addCheck(groupBoxShutdown, row++, "Разрешить удаленное выключение", Global.Config.allow_shutdown == "true");
            checkAllowAlarm = addCheck(groupBoxShutdown, row++, "Звуковой сигнал при аварии", Global.Config.allow_alarm == "true");
            checkAllowBypass = addCheck(groupBoxShutdown, row++, "Разрешить режим обводной цепи", Global.Config.allow_bypass == "true");
        }

        /// <summary>
        /// Returns curParameters as ints in upsLabels order. Input priority becomes 0 or 1, and the
        /// four normally-closed flags pack into one number: flags 1 and 3 set give 1 | 4 = 5, which
        /// parseSNOM unpacks the same way.
        /// </summary>
        static int[] currentValues()
        {
            upsParameters p = Global.curParameters;
            return new[] {
                p.ACInputVoltageLowProtection, p.ACInputVoltageLowRecovery, p.ACInputVoltageHighRecovery, p.ACInputVoltageHighProtection,
                p.DCVoltageLowProtectionRecovery, p.DCVoltageLowAlarmRecovery, p.DCVoltageHighRecovery, p.DCVoltageLowProtection,
                p.DCVoltageLowAlarm, p.DCVoltageHighProtection, p.isDCInputIsMain ? 1 : 0,
                p.DC_ShortCircut, p.DC_Overtemperature, p.DC_VoltageHigh, p.DC_Overload, p.DC_InverterFault, p.DC_DCVoltage, p.DC_ACInputError,
                (p.DCNormal_1 ? 1 : 0) | (p.DCNormal_2 ? 2 : 0) | (p.DCNormal_3 ? 4 : 0) | (p.DCNormal_4 ? 8 : 0),
                p.RSAddress, p.RSOddEvenCheck, p.RSBaundRate, p.RSType, p.time_restart, p.time_sleep, p.time_wakeup };
        }

        /// <summary>
        /// Row r puts the label at y = 20 + 24r and the box 2 pixels higher. The 26 UPS rows end at
        /// row 25, at y = 620, inside the 650-pixel group box.
        /// </summary>
        static TextBox addText(GroupBox group, int row, string label, string value)
        {
            group.Controls.Add(new Label { Text = label, Location = new Point(8, 20 + row * 24), Size = new Size(250, 20) });
            TextBox box = new TextBox { Text = value, Location = new Point(262, 18 + row * 24), Size = new Size(70, 20) };
            group.Controls.Add(box);
            return box;
        }

        static CheckBox addCheck(GroupBox group, int row, string label, bool value)
        {
            // Uses the same row spacing as addText, but as one wide control with no separate
            // label.
            CheckBox check = new CheckBox { Text = label, Checked = value, Location = new Point(8, 18 + row * 24), Size = new Size(320, 20) };
            group.Controls.Add(check);
            return check;
        }

        // false, with a message, when the field is not a whole number of zero or more
        bool readNumber(TextBox box, out int value)
        {
            // Spaces around the number are allowed; text that is not an int, or a negative value,
            // is refused.
            if (int.TryParse(box.Text.Trim(), out value) && value >= 0)
                return true;
            MessageBox.Show("Введите целое неотрицательное число", Global.dlgName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Focus moves to the refused box so the user lands on the field to correct.
            box.Focus();
            return false;
        }

        /// <summary>
        /// Sends the changed UPS parameters as one command of SET requests, then saves the shutdown
        /// settings and the permissions. Nothing is sent or saved while a field is refused.
        /// </summary>
        internal bool apply()
        {
            // The UPS boxes are checked first, and the first refusal stops apply before anything
            // is sent or saved.
            int[] values = new int[upsBoxes.Length];
            for (int i = 0; i < upsBoxes.Length; i++)
            {
                if (!readNumber(upsBoxes[i], out values[i]))
                    return false;
            }
            int time, batteryVoltage, upsTime, fileTimeout, warning, warningRepeat, type;
            // Because || short-circuits, only the first bad field shows a message. boxFileName is
            // free text and is not checked.
            if (!readNumber(boxTime, out time) || !readNumber(boxBatteryVoltage, out batteryVoltage) ||
                !readNumber(boxUpsTime, out upsTime) || !readNumber(boxFileTimeout, out fileTimeout) ||
                !readNumber(boxWarning, out warning) || !readNumber(boxWarningRepeat, out warningRepeat) ||
                !readNumber(boxType, out type))
                return false;

            // Values are compared with curParameters as it is now, not as it was when the dialog
            // opened.
            int[] current = currentValues();
            List<string> commands = new List<string>();
            for (int i = 0; i < values.Length; i++)
            {
                // Only changed values become requests. For example, if box i holds 2 and the
                // current value is 1, this adds "SET r 2" with r = upsRegisters[i].
                if (values[i] != current[i])
                    commands.Add(string.Format("SET {0} {1}", upsRegisters[i], values[i]));
            }
            if (commands.Count > 0)
            {
                // All requests go out as one text joined by ':', such as "SET a 1:SET b 2". No
                // handler is passed, so no answer is awaited, and curParameters is not updated
                // here.
                Global.sendCommand(string.Join(":", commands), null);
                // Once set, this stays true for the life of the dialog, even if later applies send
                // nothing.
                setData = true;
            }

            // The shutdown settings are stored even when no UPS value changed; SaveConfig runs
            // only after every field is assigned.
            ShutdownManager.shutdown_aftertime = checkAfterTime.Checked;
            ShutdownManager.shutdown_time = time;
            ShutdownManager.shutdown_lowlevel = checkLowLevel.Checked;
            ShutdownManager.shutdown_battery_voltage = batteryVoltage;
            ShutdownManager.shutdown_ups = checkUps.Checked;
            ShutdownManager.shutdown_ups_time = upsTime;
            ShutdownManager.shutdown_filename = boxFileName.Text.Trim();
            ShutdownManager.shutdown_file_timeout = fileTimeout;
            ShutdownManager.shutdown_warning = warning;
            ShutdownManager.shutdown_warning_repeat = warningRepeat;
            ShutdownManager.shutdown_type = type;
            ShutdownManager.SaveConfig();

            // The permissions go into the settings cache first; saveConfig then writes the whole
            // cache.
            Global.Config.allow_shutdown = checkAllowShutdown.Checked ? "true" : "false";
            Global.Config.allow_alarm = checkAllowAlarm.Checked ? "true" : "false";
            Global.Config.allow_bypass = checkAllowBypass.Checked ? "true" : "false";
            sqliteHelper.updateConfig("allow_shutdown", Global.Config.allow_shutdown);
            sqliteHelper.updateConfig("allow_alarm", Global.Config.allow_alarm);
            sqliteHelper.updateConfig("allow_bypass", Global.Config.allow_bypass);
            sqliteHelper.saveConfig();

            // An event is logged on every successful apply, whether or not anything changed.
            sqliteHelper.addMessage("MSG:Настройки изменены");
            if (onUpdateMessages != null)
                onUpdateMessages();
            return true;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The result is ignored: a refused field has already shown its message, and the dialog
            // stays open.
            apply();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (apply())
                Close();
        }
    }
}
