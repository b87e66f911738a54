namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// How a historical data request narrows what it returns.
    /// </summary>
    public enum HistoricalDataRequestRefinementType
    {
        None,
        Differential,
        Operation
    }
}
