using System;
using System.Collections.Generic;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// Folds the historical values of a resource over an interval into one number (null when
    /// there is nothing to fold), given the value at its beginning and the timed values within.
    /// </summary>
    public delegate decimal? HistoricalResourceAggregation(IGeneralResource resource, TimeInterval interval, HistoricalResourceValue beginning, List<Pair<DateTime, HistoricalResourceValue>> values);
}
