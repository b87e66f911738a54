namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Filter on instance state used by historical alarm queries.
    /// </summary>
    public enum HistoricalAlarmQueryType
    {
        /// <summary>
        /// Nessun filtraggio
        /// </summary>
        None = 0,

        /// <summary>
        /// Scarica solo le istanze di allarme attive
        /// </summary>
        ActiveOnly,

        /// <summary>
        /// Scarica sia quelle attive che quelle chiuse
        /// </summary>
        All,

        /// <summary>
        /// Only the alarm instances that were not suppressed (the historical alarm export's query
        /// when the profile does not show the suppressed ones too).
        /// </summary>
        External
    }
}
