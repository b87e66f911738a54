/*
 * Pairs a set of medium compatibilities with an auto-reset event, created unsignalled, and a
 * settable array of connections. ToString lists the compatibilities, or falls back to the default
 * type name when none are set.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.Helpers;
using System.Threading;

namespace Dalvato.Go.Business.Connections
{
    public class ConnectionFactoryRequest
    {
        public ConnectionFactoryRequest(MediumCompatibility[] compatibilities)
        {
            Compatibilities = compatibilities;
            Semaphore = new AutoResetEvent(false);
        }

        public override string ToString()
        {
            return Compatibilities == null ? base.ToString() : Compatibilities.Listing();
        }

        public AutoResetEvent Semaphore { get; private set; }
        public MediumCompatibility[] Compatibilities { get; private set; }
        public IConnection[] Connections { get; set; }
    }
}
