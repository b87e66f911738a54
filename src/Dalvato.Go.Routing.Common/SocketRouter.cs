/*
 * Restricts a SpecializedRouter to native Ethernet by fixing the compatibility that
 * Router.RequiredMediumCompatibility hands to connection retrievers for valid addresses.
 */
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Routing.Common
    {
    /// <summary>
    /// Routers that only use Ethernet connections.
    /// </summary>
    public abstract class SocketRouter<T> : SpecializedRouter<T> where T : RouterData
        {
        #region Constructor
        public SocketRouter(T routerData)
            : base(routerData)
            {
            }
        #endregion

        #region Properties
        public override MediumCompatibility[] ConnectionCompatibility
            {
            // Each access builds a new one-element array, so a caller that edits the result does
            // not change what later calls return.
            get { return new[] { MediumCompatibility.NativeEthernet }; }
            }
        #endregion
        }
    }
