namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Resource types enumeration
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// Sequential codes. Alarm is 4, the same value as ParametersConstants.ALARM_RESOURCE_TYPE.
        /// </summary>
        None = 0,
        AnalogInput = 1,
        DigitalInput = 2,
        Status = 3,
        Alarm = 4,
        AnalogOutput = 5,
        DigitalOutput = 6
    }

    /// <summary>
    /// Resource types enumeration as flags
    /// </summary>
    [System.Flags]
    public enum ResourceTypeFlag
    {
        /// <summary>
        /// Unlike the enum above, None here is 1, a real bit. Each flag is 2 raised to its
        /// ResourceType code: Alarm is 2^4, which is 16.
        /// </summary>
        None = 1,
        AnalogInput = 2,
        DigitalInput = 4,
        Status = 8,
        Alarm = 16,
        AnalogOutput = 32,
        DigitalOutput = 64
    }
}
