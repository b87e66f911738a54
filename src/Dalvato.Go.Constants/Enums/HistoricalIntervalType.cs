namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Historical resources temporal extraction interval type enumeration
    /// </summary>
    public enum HistoricalIntervalType
    {
        /// <summary>
        /// Values are ordinal codes, not hour counts: Last6Hours is 4, not 6.
        /// </summary>
        None = 0,
        LastHour = 1,
        Last2Hours = 2,
        Last3Hours = 3,
        Last6Hours = 4,
        Last12Hours = 5,
        LastDay = 6,
        Last2Days = 7,
        LastWeek = 8,
        // The whole history, from the base date on (the alarm history profile's default).
        ALL = 9,
        // The business profiles' kinds: an absolute interval, the one a request proposes from its
        // synchronous records, and the profile's own before any choice (030).
        Absolute = 10,
        SynchronousBased = 11,
        FirstOpening = 12
    }
}
