/*
 * Converts a site into its backend shape by passing each of its networks to the network mapper. A
 * null input yields a site with no networks added instead of an error.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridSiteDtoMapper : BaseMapper<NetworkGridSiteDTO, NetworkGridSiteDto, NetworkGridSiteDtoMapperSettings>
    {
        private NetworkGridNetworkDtoMapper _networkMapper;

        public NetworkGridSiteDtoMapper(NetworkGridNetworkDtoMapper networkGridMapper)
        {
            _networkMapper = networkGridMapper;
        }

        protected override NetworkGridSiteDto OnMap(
            NetworkGridSiteDTO input,
            NetworkGridSiteDto initialDto,
            NetworkGridSiteDtoMapperSettings settings,
            List<MapperSettings> settingsList)
        {
            var dto = new NetworkGridSiteDto();

            if (input != null)
            {
                // The same settingsList is forwarded, and the network mapper resolves its culture
                // from it.
                foreach (var network in input.Networks)
                    dto.Networks.Add(_networkMapper.Map(network, settingsList));
            }

            return dto;
        }
    }
}
