using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// Gives the connections for the media a router needs, one per medium (as
    /// ConnectionFactory.GetConnection does).
    /// </summary>
    public delegate IConnection[] DefaultConnectionsGetter(MediumCompatibility[] compatibilities);
}
