using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.NetworkGrid {
    /// <summary>
    /// Data transfer object for web presentation of a site.
    /// </summary>
    public sealed class NetworkGridSiteDTO {
        #region Public Instance Fields
        
        /// <summary>
        /// Always non-null and starts empty; filled network by network during the transform.
        /// </summary>
        public IList<NetworkGridNetworkDto> Networks { get; private set; } 

        #endregion

        #region Constructor

        public NetworkGridSiteDTO() {
            Networks = new List<NetworkGridNetworkDto>();
        }
        #endregion
    }
}
