using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// Signature of the method used by <see cref="HistoricalDataRequest"/> to combine a sequence of 
    /// coalescence in order to restore the exact timeline. See <see cref="HistoricalDataRequestOptions.HistoricalResourceAggregation"/> for details.
    /// </summary>
    /// <param name="resource">The resource for which the method is used.</param>
    /// <param name="values">List of value - timestamp pairs sorted chronologically from older to most recent.</param>
    public delegate HistoricalResourceValue HistoricalResourceOperation(IGeneralResource resource, List<Pair<DateTime, HistoricalResourceValue>> values);
}
