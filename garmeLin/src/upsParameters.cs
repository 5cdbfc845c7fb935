/*
 * Holds a UPS parameter set as a value type of public fields with no methods or checks, so
 * assigning it copies every field.
 */
namespace garmeLin
{
    /// <summary>
    /// UPS的各种参数信息
    /// </summary>
    public struct upsParameters
    {
        /// <summary>
        /// Four AC input limits; nothing here keeps low below high.
        /// </summary>
        public int ACInputVoltageLowProtection        ;
        public int ACInputVoltageLowRecovery        ;
        public int ACInputVoltageHighRecovery        ;
        public int ACInputVoltageHighProtection        ;
        /// <summary>
        /// DC recovery fields come before their matching trip fields, in the same order.
        /// </summary>
        public int DCVoltageLowProtectionRecovery    ;
        public int DCVoltageLowAlarmRecovery    ;
        public int DCVoltageHighRecovery        ;
        public int DCVoltageLowProtection        ;
        public int DCVoltageLowAlarm        ;
        public int DCVoltageHighProtection        ;
        public int RatingOutputFrequency                ;
        public int RatingOutputVoltage                ;
        /// <summary>
        /// Input voltage and output current are doubles; the other ratings are ints.
        /// </summary>
        public double RatingInputVoltage                ;
        public double RatingOutputCurrent                ;
        public bool  isDCInputIsMain                  ;
        public int DC_ShortCircut             ;
        public int DC_Overtemperature             ;
        public int DC_VoltageHigh             ;
        public int DC_Overload             ;
        public int DC_InverterFault            ;
        public int DC_DCVoltage            ;
        public int DC_ACInputError           ;
        /// <summary>
        /// Serial-link settings are raw ints with no encoding defined here.
        /// </summary>
        public int RSAddress                ;
        public int RSOddEvenCheck             ;
        public int RSBaundRate              ;
        public int RSType               ;
        /// <summary>
        /// Four separate flags, addressed by name rather than by index.
        /// </summary>
        public bool DCNormal_1 ;
        public bool DCNormal_2 ;
        public bool DCNormal_3 ;
        public bool DCNormal_4 ;
        /// <summary>
        /// Timing values carry no unit here.
        /// </summary>
        public int time_restart ;
        public int time_sleep ;
        public int time_wakeup ;
    }
}
