/*
 * Legacy resource kinds as sequential values, unlike the bit-flag ResourceTypeFlag.
 */
namespace Dalvato.Go.Constants.Enums.Legacy
{
    public enum ResourceType
    {
        None = 0,
        AnalogInput = 1,
        DigitalInput = 2,
        Status = 3,
        Alarm = 4,
        AnalogOutput = 5,
        DigitalOutput = 6
    }
}
