/*
 * Maps a posted network DTO to NetworkGridPostedNetworkInfo. It copies the scalar fields and turns
 * each family/address key-value entry into a Pair. Each posted device is mapped through the
 * injected device mapper using the same settings list.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Presentation.Web.NetworkGrid;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridPostedNetworkInfoMapper : 
        BaseMapper<NetworkGridPostedNetworkDto, NetworkGridPostedNetworkInfo, MapperSettings>
    {
        private NetworkGridPostedDeviceInfoMapper _deviceMapper;

        public NetworkGridPostedNetworkInfoMapper(NetworkGridPostedDeviceInfoMapper deviceMapper)
        {
            _deviceMapper = deviceMapper;
        }

        protected override NetworkGridPostedNetworkInfo OnMap(NetworkGridPostedNetworkDto input, NetworkGridPostedNetworkInfo initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            var netDto = new NetworkGridPostedNetworkInfo
            {
                Id = input.Id,
                EndAddress   = input.EndAddress,
                EndFamily    = input.EndFamily,
                FieldBus     = (FieldBusCommunicationSettings)input.FieldBus,
                Selected     = input.Selected,
                StartAddress = input.StartAddress,
                StartFamily  = input.StartFamily,
            };

            // A null FamilyAddressPairs or PostedDevices adds no entries and throws nothing.
            if (input.FamilyAddressPairs != null)
            {
                foreach (var idp in input.FamilyAddressPairs)
                {
                    netDto.FamilyAddressPairs.Add(new Pair<short, short>(idp.Key, idp.Value));
                }
            }

            // Devices are skipped, not treated as an error, when no device mapper was given. Each
            // device mapper call gets the whole settings list so it can find its own settings.
            if (input.PostedDevices != null && _deviceMapper!=null)
            {
                foreach (var device in input.PostedDevices)
                    netDto.PostedDevices.Add(this._deviceMapper.Map(device,settingsList));
            }

            return netDto;
        }
    }
}
