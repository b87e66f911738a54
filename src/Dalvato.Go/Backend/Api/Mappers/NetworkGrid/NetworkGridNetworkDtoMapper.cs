/*
 * Converts one network of the grid into its backend shape. It resolves the culture once from
 * settings and settingsList and uses it for the hardware type and protocol texts. Each device goes
 * through the device mapper. The field-bus dictionary is chosen from an interface type that comes
 * from DeviceType or, when that is null, from the scan adapter profile.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using System.Collections.Generic;
using Dalvato.Go.Common;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Business;

namespace Dalvato.Go.Backend.Api.Mappers.NetworkGrid
{
    public class NetworkGridNetworkDtoMapper : BaseMapper<Presentation.Web.NetworkGrid.NetworkGridNetworkDto, Backend.Shared.Dto.NetworkGrid.NetworkGridNetworkDto, LocalizedMapperSettings>
    {
        private NetworkGridDeviceDtoMapper _deviceMapper;

        public NetworkGridNetworkDtoMapper(NetworkGridDeviceDtoMapper deviceMapper)
        {
            _deviceMapper = deviceMapper;
        }

        protected override Backend.Shared.Dto.NetworkGrid.NetworkGridNetworkDto OnMap(
            Presentation.Web.NetworkGrid.NetworkGridNetworkDto input, 
            Backend.Shared.Dto.NetworkGrid.NetworkGridNetworkDto initialDto, 
            LocalizedMapperSettings settings, 
            List<MapperSettings> settingsList)
        {
            // Computed before any mapping so that the two translations below share one culture.
            var culture = settings.GetCulture(settingsList);
            var dto = new Backend.Shared.Dto.NetworkGrid.NetworkGridNetworkDto();
            dto.Address = input.Address;
            dto.ComName = input.ComName;
            dto.DeviceType = input.DeviceType;
            dto.HardwareType = (int)input.HardwareType;
            dto.HardwareTypeTranslation = Translation.HardwareType(culture, input.HardwareType);
            dto.HierarchicalId = input.HierarchicalId;
            dto.Id = input.Id;
            dto.InterfacePort = input.InterfacePort;
            dto.ModbusTcpPort = input.ModbusTcpPort;
            dto.PreCheck = input.PreCheck;
            dto.Protocol = input.Protocol;
            // Protocol is held as text and must be a whole number, because int.Parse throws on
            // null or non-numeric values; "2" is translated as protocol 2.
            dto.ProtocolTranslation = Translation.NetworkProtocol(culture, int.Parse(input.Protocol));
            dto.ScanAdapterProfile = (int)input.ScanAdapterProfile;
            dto.ScanAdapterProfileTranslation = EnglishDictionaryConstants.FieldBusCommunicationDictionary[(int)input.ScanAdapterProfile];
            dto.PhysicalNetworkStatus = (int)input.Status;
            dto.UdpPort = input.UdpPort;
            dto.UdpPortTransparent = input.UdpPortTransparent;
            // When the scan range or its Max or Min bound is missing, the max bounds fall back to
            // 14 and the min bounds to 0.
            dto.AvailableScanRangeMaxFamily = (int)(input.AvailableScanRange?.Max?.Family ?? 14);
            dto.AvailableScanRangeMaxLowAddress = (int)(input.AvailableScanRange?.Max?.LowAddress ?? 14);
            dto.AvailableScanRangeMinFamily = (int)(input.AvailableScanRange?.Min?.Family ?? 0);
            dto.AvailableScanRangeMinLowAddress = (int)(input.AvailableScanRange?.Min?.LowAddress ?? 0);

            // Unlike the device mapper, this code treats an empty list like null: when there are
            // no devices, Devices is not assigned.
            if (input.Devices != null && input.Devices.Count > 0)
            {
                dto.Devices = new List<Backend.Shared.Dto.NetworkGrid.NetworkGridDeviceDto>();
                foreach (var deviceObj in input.Devices)
                    dto.Devices.Add(_deviceMapper.Map(deviceObj, settingsList));
            }

            dto.FieldBusDictionary = new Dictionary<int, string>();
            // A non-null DeviceType is used as it is. Otherwise the LanAdapter and LanAdapterWiFi
            // profiles map to their adapter names, and every other profile keeps the default key
            // set here.
            string interfaceType = "TelevisGo";
            if (input.DeviceType == null)
            {
                if (input.ScanAdapterProfile == FieldBusCommunicationSettings.LanAdapter)
                    interfaceType = "LAN Adapter";
                else if (input.ScanAdapterProfile == FieldBusCommunicationSettings.LanAdapterWiFi)
                    interfaceType = "LAN Adapter WiFi";
            }
            else
                interfaceType = input.DeviceType;

            dto.FieldBusDictionary = EnglishDictionaryConstants.FieldBusCommunicationDictionaryByInterfaceType(interfaceType);

            return dto;
        }        
    }
}
