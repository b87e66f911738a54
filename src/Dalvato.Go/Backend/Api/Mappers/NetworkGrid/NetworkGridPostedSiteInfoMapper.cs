/*
 * Converts a posted site into its backend info object, which is filled only with networks. Each
 * posted network is converted by the network mapper with the same settingsList.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridPostedSiteInfoMapper : BaseMapper<NetworkGridPostedSiteDto, NetworkGridPostedSiteInfo, MapperSettings>
    {
        public NetworkGridPostedNetworkInfoMapper _networkMapper;

        public NetworkGridPostedSiteInfoMapper(NetworkGridPostedNetworkInfoMapper networkMapper)
        {
            _networkMapper = networkMapper;
        }

        protected override NetworkGridPostedSiteInfo OnMap(NetworkGridPostedSiteDto input, NetworkGridPostedSiteInfo initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            var dto = new NetworkGridPostedSiteInfo();

            // When there are no posted networks or no network mapper, the result's PostedNetworks
            // stays as the new object creates it.
            if (input.PostedNetworks != null && _networkMapper != null)
                foreach (var dev in input.PostedNetworks)
                    dto.PostedNetworks.Add(_networkMapper.Map(dev, settingsList));

            return dto;
        }
    }
}
