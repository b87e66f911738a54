namespace Dalvato.Go.Business.Hardware
{
    /// <summary>
    /// Enumeration of supported kinds of watchdogs.
    /// </summary>
    public enum WDKind
    {
        /// <summary>
        /// Kinds of watchdog hardware. Their names are used as they stand.
        /// </summary>
        FES5120,
        AEC6614SystemOnChip,
        AEC6614SystemOnChip64bit,
        // The board makers whose watchdogs count in a fixed unit (Advantech in minutes, IEI and
        // AAEON in seconds), and the seconds-counting FES5120 under the name the action gives it.
        Advantech,
        IEI,
        AAEON,
        Seconds = FES5120
    }
}
