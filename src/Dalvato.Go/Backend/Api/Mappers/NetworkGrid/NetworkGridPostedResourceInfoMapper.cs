/*
 * Converts a posted resource into its backend info object by copying eight fields one to one. It
 * calls no other mapper, and the posted device mapper uses it for each resource of a device.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridPostedResourceInfoMapper : BaseMapper<NetworkGridPostedResourceDto, NetworkGridPostedResourceInfo, MapperSettings>
    {
        protected override NetworkGridPostedResourceInfo OnMap(NetworkGridPostedResourceDto input, NetworkGridPostedResourceInfo initialDto, MapperSettings settings, List<MapperSettings> settingsList)
        {
            // Returns a new object on every call, so two results never share an instance.
            return new NetworkGridPostedResourceInfo()
            {
                Id = input.Id,
                Color = input.Color,
                Delay = input.Delay,
                Name = input.Name,
                Selected = input.Selected,
                ShortName = input.ShortName,
                UserDefinedAlarmThresholdHigh = input.UserDefinedAlarmThresholdHigh,
                UserDefinedAlarmThresholdLow = input.UserDefinedAlarmThresholdLow
            };
        }
    }
}
