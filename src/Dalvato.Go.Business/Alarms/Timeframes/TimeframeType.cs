namespace Dalvato.Go.Business.Alarms.Timeframes
{
    /// <summary>
    /// Kind of a timeframe; stored by its numeric value.
    /// </summary>
    public enum TimeframeType : short
    {
        Undefined = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Always = 4,
        /// <summary>No timeframe (the settings page's choice to have none).</summary>
        Disabled = 5
    }
}
