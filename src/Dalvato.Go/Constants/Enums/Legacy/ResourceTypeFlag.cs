/*
 * Legacy resource kinds as bit flags; None is 1, so zero matches no member.
 */
using System;

namespace Dalvato.Go.Constants.Enums.Legacy
{
    [Flags]
    public enum ResourceTypeFlag
    {
        None = 1,
        AnalogInput = 2,
        DigitalInput = 4,
        Status = 8,
        Alarm = 16,
        AnalogOutput = 32,
        DigitalOutput = 64
    }
}
