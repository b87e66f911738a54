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
        AEC6614SystemOnChip64bit
    }
}
