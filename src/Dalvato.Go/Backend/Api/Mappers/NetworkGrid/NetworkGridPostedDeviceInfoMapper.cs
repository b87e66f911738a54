/*
 * Converts a posted device from the web layer into its backend info object. It copies six fields
 * and passes each posted resource through the resource mapper with the same settingsList.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridPostedDeviceInfoMapper : BaseMapper<NetworkGridPostedDeviceDto, NetworkGridPostedDeviceInfo, MapperSettings>
    {
        /// <summary>
        /// Assigned only by the constructor and may be null, which the check below allows for.
        /// </summary>
        NetworkGridPostedResourceInfoMapper _resourceMapper;

        public NetworkGridPostedDeviceInfoMapper(NetworkGridPostedResourceInfoMapper resourceMapper)
        {
            _resourceMapper = resourceMapper;
        }

        protected override NetworkGridPostedDeviceInfo OnMap(NetworkGridPostedDeviceDto input, NetworkGridPostedDeviceInfo initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            var dto = new NetworkGridPostedDeviceInfo
            {
                Id = input.Id,
                FieldBus = input.FieldBus,
                Name = input.Name,
                plcPeriod = input.plcPeriod,
                Selected = input.Selected,
                ShortName = input.ShortName
            };

            // If PostedResources is null or no resource mapper was supplied, the result keeps
            // whatever PostedResources the new info object starts with.
            if (input.PostedResources != null && _resourceMapper != null)
                foreach (var resource in input.PostedResources)
                    dto.PostedResources.Add(_resourceMapper.Map(resource, settingsList));

            return dto;
        }
    }
}
