/*
 * Holds a site's networks in a list that starts empty and can only be filled in place.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridSiteDTO
    {
        public NetworkGridSiteDTO() {
            Networks = new List<NetworkGridNetworkDto>();
        }

        public IList<NetworkGridNetworkDto> Networks { get; private set; }
    }
}
