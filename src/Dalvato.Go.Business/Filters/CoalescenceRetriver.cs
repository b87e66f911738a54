using Dalvato.Go.Business.Data.Historical;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Filters
{
    /// <summary>
    /// Signature for the method that retrieves the coalescences from any implementor of a chainable historical
    /// data request interface.
    /// </summary>
    /// <param name="historicalDataRequest">The request object pointing to the relevant historical data.</param>
    /// <returns><see cref="IEnumerable{IHistoricalCoalescence}"/> to be consumed by the next filter correctly populated.</returns>
    public delegate IEnumerable<IHistoricalCoalescence> CoalescenceRetriever(IHistoricalDataRequest historicalDataRequest);
}
