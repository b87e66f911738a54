/*
 * Bit flags for a value's state; each member is a separate bit, so they combine.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;

    [Flags]
    public enum ValueStatus : int
    {
        /// <summary>
        /// Zero means no bits are set; test it with ==, since HasFlag of zero is always true.
        /// </summary>
        NotInitialized = 0,
        Initialized = 0x01 << 0,
        ErrorConditionOn = 0x02 << 0,
        ErrorConditionMissing = 0x04 << 0,
        Undecided = 0x08 << 0
    }
}
