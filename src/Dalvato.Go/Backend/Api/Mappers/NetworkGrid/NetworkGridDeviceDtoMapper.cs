/*
 * Converts one network-grid device from the presentation layer into the backend API shape. It
 * copies the scalar fields, turns enums into ints, and hands coordinates to the coordinates mapper
 * and each resource to the resource mapper. The network mapper calls Map on this class once per
 * device, so the resources of every device are converted here with the same settingsList that
 * reached the network.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Common;
using Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridDeviceDtoMapper : BaseMapper<NetworkGridDeviceDTO, NetworkGridDeviceDto, LocalizedMapperSettings>
    {
        /// <summary>
        /// Set once by the constructor and used to convert each entry of device.Resources.
        /// </summary>
        private NetworkGridResourceDtoMapper _resourceMapper;
        private readonly DeviceCoordinatesMapper _deviceCoordinatesMapper;

        public NetworkGridDeviceDtoMapper(NetworkGridResourceDtoMapper resourceMapper, DeviceCoordinatesMapper deviceCoordinatesMapper)
        {
            _resourceMapper = resourceMapper;
            _deviceCoordinatesMapper = deviceCoordinatesMapper;
        }

        protected override NetworkGridDeviceDto OnMap(NetworkGridDeviceDTO device, NetworkGridDeviceDto initialDto, LocalizedMapperSettings settings, List<MapperSettings> settingsList)
        {
            var dto = new NetworkGridDeviceDto();
            dto.NetworkAddress = device.NetworkAddress;
            dto.PhysicalName = device.PhysicalName;
            dto.LogicalName = device.LogicalName;
            dto.CalculatedName = device.CalculatedName;
            dto.PhysicalShortName = device.PhysicalShortName;
            dto.LogicalShortName = device.LogicalShortName;
            dto.CalculatedShortName = device.CalculatedShortName;
            dto.IsOnLine = device.IsOnLine;
            dto.Id = device.Id;
            dto.AdapterProfile = (int)device.AdapterProfile;
            dto.DeviceState = (int)device.DeviceState;
            dto.DeviceStateAfterOfflineScan = (int)device.DeviceStateAfterOfflineScan;
            dto.IsPartiallyCompatible = device.IsPartiallyCompatible;
            dto.IdentificationInfo = device.IdentificationInfo;
            dto.CommandResult = device.CommandResult;
            dto.CommandExecutionMessage = device.CommandExecutionMessage;
            dto.Enabled = device.Enabled;
            dto.HasParameters = device.HasParameters;
            dto.HasCommands = device.HasCommands;
            dto.HasRvd = device.HasRvd;
            dto.HierarchicalId = device.HierarchicalId;
            dto.IsNoLink = device.IsNoLink;
            dto.AlarmsStatus = (int)device.AlarmsStatus;
            dto.PreCheck = device.PreCheck;
            dto.InstancePoli = device.InstancePoli;
            dto.InstancePort = device.InstancePort;
            // Parses the cycle period text: "30" gives 30, while null, empty or non-numeric text
            // such as "abc" gives null instead of throwing.
            dto.InstanceCyclePeriodInSeconds = int.TryParse(device.InstanceCyclePeriod, out int cyclePeriodInSeconds) ? cyclePeriodInSeconds : (int?)null;
            dto.Coordinates = _deviceCoordinatesMapper.MapToDto(device.Coordinates);

            // When Resources is null, this code does not assign the dto's Resources, so it keeps
            // its initial value; an empty source list yields an empty list.
            if (device.Resources != null)
            {
                dto.Resources = new List<NetworkGridResourceDto>();
                foreach (var resourceObj in device.Resources)
                    dto.Resources.Add(_resourceMapper.Map(resourceObj, settingsList));
            }

            // Both lookups use the English dictionaries whatever the settings culture says. The
            // profile's int value is the key for the translation, and the FieldBusDictionary is
            // chosen by the DeviceType of the owning network.
            dto.AdapterProfileTranslation = EnglishDictionaryConstants.FieldBusCommunicationDictionary[(int)device.AdapterProfile];
            dto.FieldBusDictionary = EnglishDictionaryConstants.FieldBusCommunicationDictionaryByInterfaceType(device.Network.DeviceType);
            return dto;
        }
    }
}
