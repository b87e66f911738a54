using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// Signature of the method used by <see cref="HistoricalDataRequest"/> to revert a sequence of 
    /// coalescence. See <see cref="HistoricalDataRequestOptions.HistoricalResourceDifferential"/> for details.
    /// </summary>
    /// <param name="resource">The resource for which the method is used.</param>
    /// <param name="a">Value at the current coalescence.</param>
    /// <param name="b">Value at the previous coalescence.</param>
    public delegate HistoricalResourceValue HistoricalResourceDifferential(IGeneralResource resource, HistoricalResourceValue a, HistoricalResourceValue b);
}
