using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;

namespace Dalvato.Go.Backend.Shared.Dto.NetworkGrid
{
    /// <summary>
    /// The network grid of a site as the Web API sends it: networks, their devices and the
    /// devices' resources, with enums as their numbers.
    /// </summary>
    public class NetworkGridSiteDto
    {
        public List<NetworkGridNetworkDto> Networks { get; set; } = new List<NetworkGridNetworkDto>();
    }

    public class NetworkGridNetworkDto
    {
        public string Id { get; set; }
        public string HierarchicalId { get; set; }
        public string Address { get; set; }
        public string ComName { get; set; }
        public string DeviceType { get; set; }
        public int HardwareType { get; set; }
        public string HardwareTypeTranslation { get; set; }
        public int InterfacePort { get; set; }
        public ushort ModbusTcpPort { get; set; }
        public bool PreCheck { get; set; }
        public string Protocol { get; set; }
        public string ProtocolTranslation { get; set; }
        public int ScanAdapterProfile { get; set; }
        public string ScanAdapterProfileTranslation { get; set; }
        public int PhysicalNetworkStatus { get; set; }
        public ushort UdpPort { get; set; }
        public ushort UdpPortTransparent { get; set; }
        public int AvailableScanRangeMaxFamily { get; set; }
        public int AvailableScanRangeMaxLowAddress { get; set; }
        public int AvailableScanRangeMinFamily { get; set; }
        public int AvailableScanRangeMinLowAddress { get; set; }
        public Dictionary<int, string> FieldBusDictionary { get; set; }
        public List<NetworkGridDeviceDto> Devices { get; set; }
    }

    public class NetworkGridDeviceDto
    {
        public string Id { get; set; }
        public string HierarchicalId { get; set; }
        public string NetworkAddress { get; set; }
        public string PhysicalName { get; set; }
        public string LogicalName { get; set; }
        public string CalculatedName { get; set; }
        public string PhysicalShortName { get; set; }
        public string LogicalShortName { get; set; }
        public string CalculatedShortName { get; set; }
        public bool IsOnLine { get; set; }
        public bool Enabled { get; set; }
        public int AdapterProfile { get; set; }
        public string AdapterProfileTranslation { get; set; }
        public Dictionary<int, string> FieldBusDictionary { get; set; }
        public int DeviceState { get; set; }
        public int DeviceStateAfterOfflineScan { get; set; }
        public bool? IsPartiallyCompatible { get; set; }
        public string IdentificationInfo { get; set; }
        public bool? CommandResult { get; set; }
        public string CommandExecutionMessage { get; set; }
        public bool HasParameters { get; set; }
        public bool HasCommands { get; set; }
        public bool HasRvd { get; set; }
        public bool IsNoLink { get; set; }
        public int AlarmsStatus { get; set; }
        public bool PreCheck { get; set; }
        public string InstancePoli { get; set; }
        public string InstancePort { get; set; }
        public int? InstanceCyclePeriodInSeconds { get; set; }
        public DeviceCoordinatesDto Coordinates { get; set; }
        public List<NetworkGridResourceDto> Resources { get; set; }
    }

    public class NetworkGridResourceDto
    {
        public string Id { get; set; }
        public string HierarchicalId { get; set; }
        public DateTime AlarmActiveSince { get; set; }
        public int AlarmDelay { get; set; }
        public string AlarmElapsedTime { get; set; }
        public int AlarmInternalState { get; set; }
        public int? AlarmInstanceId { get; set; }
        public string CalculatedName { get; set; }
        public string CalculatedShortName { get; set; }
        public bool Enabled { get; set; }
        public bool IsOnLine { get; set; }
        public string LogicalName { get; set; }
        public string LogicalShortName { get; set; }
        public string PhysicalName { get; set; }
        public string PhysicalShortName { get; set; }
        public bool PreCheck { get; set; }
        public string ResourceCode { get; set; }
        public int ResourceType { get; set; }
        public string Color { get; set; }
        public bool? ResourceMatchedAfterOfflineScan { get; set; }
        public bool IsUserDefinedAlarmThresholdResource { get; set; }
        public decimal? UserDefinedAlarmThresholdLow { get; set; }
        public decimal? UserDefinedAlarmThresholdHigh { get; set; }
        public ResourceCoordinatesDto Coordinates { get; set; }
    }

    /// <summary>
    /// What the client posts back from the grid: the selected networks, devices and resources
    /// with the values edited in it.
    /// </summary>
    public class NetworkGridPostedSiteDto
    {
        public List<NetworkGridPostedNetworkDto> PostedNetworks { get; set; } = new List<NetworkGridPostedNetworkDto>();
    }

    public class NetworkGridPostedNetworkDto
    {
        public string Id { get; set; }
        public bool Selected { get; set; }
        public int FieldBus { get; set; }
        public short StartFamily { get; set; }
        public short EndFamily { get; set; }
        public short StartAddress { get; set; }
        public short EndAddress { get; set; }
        public List<KeyValuePair<short, short>> FamilyAddressPairs { get; set; } = new List<KeyValuePair<short, short>>();
        public List<NetworkGridPostedDeviceDto> PostedDevices { get; set; } = new List<NetworkGridPostedDeviceDto>();
    }

    public class NetworkGridPostedDeviceDto
    {
        public string Id { get; set; }
        public bool Selected { get; set; }
        public int FieldBus { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string plcPeriod { get; set; }
        public List<NetworkGridPostedResourceDto> PostedResources { get; set; } = new List<NetworkGridPostedResourceDto>();
    }

    public class NetworkGridPostedResourceDto
    {
        public string Id { get; set; }
        public bool Selected { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public int Delay { get; set; }
        public string Color { get; set; }
        public decimal? UserDefinedAlarmThresholdLow { get; set; }
        public decimal? UserDefinedAlarmThresholdHigh { get; set; }
    }

    /// <summary>
    /// The commands and on-demand actions offered for the devices selected in the grid.
    /// </summary>
    public class NetworkFilterCommandsDto
    {
        public bool IsCommandListFiltered { get; set; }
        public List<IdNameDto<string, string>> CommandIdAndNames { get; set; }
        public List<IdNameDto<int, string>> OnDemandActionIdAndNames { get; set; }
        public List<CompactDeviceDto> SelectedDevices { get; set; }
    }
}
