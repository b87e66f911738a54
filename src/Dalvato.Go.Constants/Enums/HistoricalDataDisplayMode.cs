namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumerations specifying what kind of visualization should be used for historical data
    /// </summary>
    public enum HistoricalDataDisplayMode
    {
        /// <summary>
        /// None is 0, so a zero value that was never set means no display.
        /// </summary>
        None = 0,
        Table = 1,
        Chart = 2
    }
}
