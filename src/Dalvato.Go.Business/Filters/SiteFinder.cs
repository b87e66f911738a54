using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Filters
{
    /// <summary>
    /// Signature for the method that retrieves an enumerator of <see cref="CompactSite"/> based on the time range value provided by a <see cref="TimeInterval"/> instance.
    /// </summary>
    /// <param name="interval">The <see cref="TimeInterval"/> defining the date/time range to coalescence sites.</param>
    /// <returns><see cref="IEnumerable{CompactSite}"/> to be used by a coalescence filter method.</returns>
    public delegate IEnumerable<CompactSite> SiteFinder(TimeInterval interval);
}
