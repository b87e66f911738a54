/*
 * Builds the web network grid from the supervisor's network hierarchy, and converts between grid
 * ids and coordinate objects. The GetSite overloads and GetSiteAlarms choose a hierarchy and
 * NetworkGridSettings. The private TransformAndTranslate overloads then walk down from site to
 * networks, devices and resources, stop at the requested GridLevel, and keep only items that the
 * settings' filter set lets through. When the hierarchy is a CompactSite, a DiscoveryComparison is
 * passed down the levels; it supplies statuses and decides which discovered items appear.
 * Otherwise the hierarchy's own members are listed. Ids sent to the web have ':' replaced by '_',
 * and the Convert and GetSelected methods turn posted ids back into coordinates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Discovery;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.NetworkGrid {
    /// <summary>
    /// Handler for network grid functionality.
    /// </summary>
    public static partial class NetworkGridProvider {
        
        #region Public Constants

        /// <summary>
        /// Takes the place of WebCoordinatesSeparatorChar inside every grid id built here; the
        /// Convert methods swap it back before parsing.
        /// </summary>
        public const char ReplacementChar = '_';
        
        /// <summary>
        /// The separator as it appears in coordinate strings; every occurrence is replaced by
        /// ReplacementChar when an id is written for the grid.
        /// </summary>
        public const char WebCoordinatesSeparatorChar = ':';		

        #endregion
        
        #region Public Methods

        /// <summary>
        /// The id goes straight to ResourceCoordinates.Parse rather than through
        /// ConvertToResourceCoordinates, so it must use the separator form, not the grid form with
        /// underscores. Only a resource whose current value is an AlarmStateResourceValue is
        /// confirmed; any other value leads to no action.
        /// </summary>
        public static void ConfirmAlarm(string alarmId) {
            var alarm = TheSupervisor.Instance.GetCurrentHierarchy()[ResourceCoordinates.Parse(alarmId)].CurrentValue as AlarmStateResourceValue;
            if (alarm != null)
                alarm.Confirm(TheSupervisor.Instance.AlarmComputer);
        }		
        
        public static DeviceCoordinates ConvertToDeviceCoordinates(string postedDeviceInfoId) {

            // Every ReplacementChar becomes the separator before parsing, e.g. "1_2.3_4" becomes
            // "1:2.3:4"; the TryParse result is returned unchanged.
            return DeviceCoordinates.TryParse(postedDeviceInfoId.Replace(ReplacementChar, WebCoordinatesSeparatorChar));
        }

        /// <summary>
        /// Both the device part and the resource id have their separators replaced; a dot is
        /// placed before the resource id.
        /// </summary>
        public static string ConvertToGridResourceCoordinates(ResourceCoordinates coordinates) {

            // Joins the converted device part and resource id with a dot, giving the dotted form
            // that ConvertToResourceCoordinates splits again.
            return coordinates.DeviceCoordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar) + "." + coordinates.ResourceId.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar);
        }

        /// <summary>
        /// Same underscore swap as ConvertToDeviceCoordinates, but parsed as interface coordinates.
        /// </summary>
        public static InterfaceCoordinates ConvertToInterfaceCoordinates(string postedNetworkInfoId) {
            
            return InterfaceCoordinates.TryParse(postedNetworkInfoId.Replace(ReplacementChar, WebCoordinatesSeparatorChar));
        }

        /// <summary>
        /// Any id that does not yield both valid device coordinates and a valid ResourceId gives
        /// null instead of throwing.
        /// </summary>
        public static ResourceCoordinates ConvertToResourceCoordinates(string postedResourceInfoId) {
            
            // resourceId format: id_id.id_id.resId
            var eMonoResourceCoordinates = postedResourceInfoId.Split(new[] { '.' }, 3); 

            // The split is capped at three parts, so any further dots stay inside the resource id
            // part; fewer than three parts means there is no resource id.
            if (eMonoResourceCoordinates.Length < 3)
                return null;

            // get DeviceCoordinates
            var deviceCoordinates = ConvertToDeviceCoordinates(eMonoResourceCoordinates[0] + "." + eMonoResourceCoordinates[1]);
            // The first two parts are rejoined with their dot and go through the full underscore
            // swap; if that device part fails to parse, the result is null.
            if (deviceCoordinates == null)
                return null;
            
            // the resourceId is converted 'back' by removing the underscores, so we are able to deal with a Positional address or an Id address.
            // The resource Id contains underscores on positions 8 and 18 and cannot be used for ResourceId.Parse(...)

            // position check for underscore at position 8
            if (eMonoResourceCoordinates[2].Length >= 9 && 
                eMonoResourceCoordinates[2][8] == ReplacementChar)
            {
                // Only the underscore at index 8 is turned back into the separator; other
                // underscores in the resource id stay, unlike the device part, where all are
                // replaced. A resource id of nine or more characters with '_' at index 8 is
                // rebuilt from its first eight characters, the separator and the rest after index
                // 8.
                eMonoResourceCoordinates[2] = StringHelper.Left(eMonoResourceCoordinates[2], 8) + WebCoordinatesSeparatorChar + StringHelper.ChopLeft(eMonoResourceCoordinates[2], 9);
            }
            // position check for underscore at position 18
            if (eMonoResourceCoordinates[2].Length >= 18 &&
                eMonoResourceCoordinates[2][17] == ReplacementChar)
            {
                // special check for virtual resources which have an underscore right in the RES part 
                if (eMonoResourceCoordinates[2].StartsWith("ALM99901") || eMonoResourceCoordinates[2].StartsWith("ALM99902"))
                {
                    // Index 17 is turned back into the separator only for ids starting with one of
                    // the two listed prefixes; for any other id, an underscore there is left as is
                    // for ResourceId.TryParse.
                    eMonoResourceCoordinates[2] = StringHelper.Left(eMonoResourceCoordinates[2], 17) + WebCoordinatesSeparatorChar + StringHelper.ChopLeft(eMonoResourceCoordinates[2], 18);
                }
            }

            // this can either be a positional format (RES0001) or an id (FED0000005) format
            ResourceId resourceId = ResourceId.TryParse(eMonoResourceCoordinates[2]);
            // A resource id that still fails to parse after these repairs makes the whole
            // conversion return null.
            if (resourceId == null) // trust the TryParse result we get...
                return null;
            
            // The + operator combines the device coordinates and resource id into the returned
            // ResourceCoordinates.
            return deviceCoordinates + resourceId;
        }

        /// <summary>
        /// Network selection is not checked: selected devices are gathered from every posted
        /// network, in posted order.
        /// </summary>
        public static IEnumerable<DeviceCoordinates> GetSelectedDeviceCoordinates(NetworkGridPostedSiteInfo postedSiteInfo) {
            
            var coordinatesList = new List<DeviceCoordinates>();
            foreach (var network in postedSiteInfo.PostedNetworks) {
                coordinatesList.AddRange(network.PostedDevices.Where(device => device.Selected).Select(device => ConvertToDeviceCoordinates(device.Id)));
            }

            return coordinatesList;
        }

        /// <summary>
        /// Only resources whose device is also selected are gathered, so a selected resource under
        /// an unselected device is skipped. Resource ids that fail conversion add null entries,
        /// because ConvertToResourceCoordinates returns null for them.
        /// </summary>
        public static List<ResourceCoordinates> GetSelectedResourceCoordinates(NetworkGridPostedSiteInfo postedSiteInfo) {
            var coordinatesList = new List<ResourceCoordinates>();
            foreach (var device in postedSiteInfo.PostedNetworks.SelectMany(n => n.PostedDevices.Where(d => d.Selected))) {
                coordinatesList.AddRange(device.PostedResources.Where(r => r.Selected).Select(r => ConvertToResourceCoordinates(r.Id)));
            }

            return coordinatesList;
        }

        /// <summary>
        /// synchronized chooses GetCurrentHierarchySynchronized over GetCurrentHierarchy; the
        /// settings are passed on to the site-level TransformAndTranslate.
        /// </summary>
        public static NetworkGridSiteDTO GetSite(CultureInfo culture, NetworkGridSettings settings, GridLevel toLevel, bool synchronized = false) {
            var hierarchy = synchronized ? TheSupervisor.Instance.GetCurrentHierarchySynchronized() : TheSupervisor.Instance.GetCurrentHierarchy();
            var translatedDto = TransformAndTranslate(hierarchy, settings, toLevel, culture);

            return translatedDto;
        }

        public static NetworkGridSiteDTO GetSite(CultureInfo culture, bool onlineOnly, GridLevel toLevel) {
            
            // onlineOnly selects the ONLINE filters for devices and resources; otherwise the One
            // filters are used.
            var deviceFilter = onlineOnly ? DeviceFilter.ONLINE : DeviceFilter.One;
            var resourceFilter = onlineOnly ? ResourceFilter.ONLINE : ResourceFilter.One;
            // Settings built here are never aggregated historical, so statuses come from the
            // discovery comparison whenever one exists.
            var settings = new NetworkGridSettings(false, deviceFilter, resourceFilter);

            var dto = GetSite(culture, settings, toLevel);
            
            return dto;
        }

        /// <summary>
        /// Lets the caller supply any hierarchy; if it is not a CompactSite, no discovery
        /// comparison is made and statuses fall back to defaults.
        /// </summary>
        public static NetworkGridSiteDTO GetSite(CultureInfo culture, IGeneralHierarchy hierarchy, NetworkGridSettings settings, GridLevel toLevel) {
            var translatedDto = TransformAndTranslate(hierarchy, settings, toLevel, culture);
            
            return translatedDto;
        }

        /// <summary>
        /// Always builds down to resources (GridLevel.Three), so the alarm-state filter can apply
        /// and alarm data is filled in.
        /// </summary>
        public static NetworkGridSiteDTO GetSiteAlarms(CultureInfo culture, params AlarmInternalState[] validAlarmStates) {

            var onlineOnly = ResourceFilter.ONLINE;
            var resourceStateFilter = ResourceFilter.ByAlarmInternalState(validAlarmStates);

            // The & combines both filters, so a resource must be online and in one of the given
            // alarm states.
            var filter = onlineOnly & resourceStateFilter;
            // Setting HideEmptyItems after construction goes through its setter and turns on
            // ExcludeEmptyItems on the filter set the constructor already created.
            var settings = new NetworkGridSettings(false, filter) { HideEmptyItems = true };
            var hierarchy = TheSupervisor.Instance.GetCurrentHierarchy();

            var translatedDto = TransformAndTranslate(hierarchy, settings, GridLevel.Three, culture);

            return translatedDto;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Site level: the returned DTO holds one network DTO for each network that passes the
        /// filter, in hierarchy order.
        /// </summary>
        private static NetworkGridSiteDTO TransformAndTranslate(IGeneralHierarchy hierarchy, NetworkGridSettings settings, GridLevel toLevel, CultureInfo cultureCode) {
            DiscoveryComparison discoComparison = null;
            // Only a CompactSite gets a DiscoveryComparison; for other hierarchies the comparison
            // stays null, so the lower levels report default statuses and list members directly.
            var site = hierarchy as CompactSite;
            if (site != null) { // support hierarchies that are not a site ...
                discoComparison = new DiscoveryComparison(site, null);
            }
            
            // Start building the Dto, level 0 (site)
            var dto = new NetworkGridSiteDTO();
            // The filter set must be attuned to this hierarchy before Evaluate, because its result
            // is indexed by this hierarchy's coordinates. The assignment stays on the settings
            // object after the call.
            settings.FilterSet.AttunedSite = hierarchy;
            var filterResult = settings.FilterSet.Evaluate();
            foreach (var network in hierarchy.Networks) {
                if (filterResult[network.Coordinates]) {
                    // showOldAndNew is always false from here, so when a comparison exists, only
                    // New, Changed or DiscoConflict devices and resources are shown.
                    dto.Networks.Add(TransformAndTranslate(discoComparison, network, false, settings, toLevel, cultureCode));
                }
            }

            // Return result
            return dto;
        }
        
        private static NetworkGridNetworkDto TransformAndTranslate(DiscoveryComparison comparison, IGeneralNetwork network, bool showOldAndNew, NetworkGridSettings gridSettings, GridLevel toLevel, CultureInfo cultureCode) {
            // Build level 1 (network)
            var networkDto = new NetworkGridNetworkDto();
            var networkSettings = network.Settings;
            // The address comes from a LAN adapter's UDP IP, otherwise from a Modbus TCP endpoint;
            // other interface types and missing settings give an empty string.
            networkDto.Address = (networkSettings?.InterfaceType as LANAdapterInterface)?.UDPSettings.IpAddress.ToString() ?? (networkSettings?.InterfaceType as ModbusTcpIpInterface)?.EndPoint.Address.ToString() ?? string.Empty;
            networkDto.ComName = (networkSettings?.InterfaceType as SMInterface)?.ComName ?? string.Empty;
            networkDto.DeviceType = DeviceFormatter.InterfaceHardwareType(network).Inject();
            networkDto.HardwareType = networkSettings?.InterfaceType?.HardwareType ?? default(NetworkInterfaceHardwareType);
            networkDto.Id = network.Coordinates.Id.ToString(CultureInfo.InvariantCulture).Replace(WebCoordinatesSeparatorChar, ReplacementChar);
            networkDto.InterfacePort = (networkSettings?.InterfaceType as SMInterface)?.ComNumber ?? 0;
            // A network without settings is mapped as though its protocol were Discovered.
            networkDto.Protocol = Translation.MAP_PROTOCOL[networkSettings?.NetworkProtocol ?? NetworkProtocol.Discovered].ToString(CultureInfo.InvariantCulture);
            networkDto.ScanAdapterProfile = network.FieldBusSettings ?? default(FieldBusCommunicationSettings);
            // Without a comparison, or with aggregated historical settings, the status is reported
            // as Defect.
            networkDto.Status = comparison != null && !gridSettings.AggreagtedHistorical ? LegacyTranslator.GetPhysicalNetworkStatus(comparison[network.Coordinates], network) : PhysicalNetworkStatus.Defect;
            networkDto.UdpPort = (networkSettings?.InterfaceType as LANAdapterInterface)?.UDPSettings.TelevisPort ?? 0;
            networkDto.UdpPortTransparent = (networkSettings?.InterfaceType as LANAdapterInterface)?.UDPSettings.TransparentPort ?? 0;
            var modbusInterface = networkSettings?.InterfaceType as ModbusTcpIpInterface;
            // Convert.ToUInt16 narrows the endpoint's int port; non-Modbus networks get 0.
            networkDto.ModbusTcpPort = modbusInterface != null ? Convert.ToUInt16(modbusInterface.EndPoint.Port) : (ushort)0;
            // Networks without settings get DeviceId.EmptyRange instead of the protocol's default
            // range.
            networkDto.AvailableScanRange = networkSettings != null ? DeviceId.GetDefaultRange(networkSettings.NetworkProtocol) : DeviceId.EmptyRange;

            // Finished for our min network level (0)
            if (toLevel == GridLevel.One)
                return networkDto;
            
            // Start building level 2 (Device)
            var filterResult = gridSettings.FilterSet.Evaluate();
            if (comparison != null) { // discovery information shared through network versions ...
                    // Devices are taken from the merged site's codomain for this network, so both
                    // original and detected devices are considered.
                    foreach (var compactDevice in comparison.MergedSite.DeviceCodomain(network.Coordinates)) {
                    var compactDeviceStatus = comparison[compactDevice.Coordinates];
                    // With showOldAndNew false, only New, Changed and DiscoConflict devices pass;
                    // true admits every status.
                    if (showOldAndNew || compactDeviceStatus == ComparisonStatus.New || compactDeviceStatus == ComparisonStatus.Changed || compactDeviceStatus == ComparisonStatus.DiscoConflict) {
                        // Data for a NotDetected device is read from the original site, and for
                        // any other status from the detected site; a null result is skipped on the
                        // next line.
                        var compactDeviceData = compactDeviceStatus == ComparisonStatus.NotDetected ? comparison.OriginalSite[compactDevice.Coordinates] : comparison.DetectedSite[compactDevice.Coordinates];
                        if (compactDeviceData != null && filterResult[compactDeviceData.Coordinates]) {
                            var deviceDto = TransformAndTranslate(comparison, compactDeviceData, showOldAndNew, gridSettings, toLevel, cultureCode);
                            // This back-reference is what NetworkGridResourceDTO.HierarchicalId
                            // reads through Device.Network.
                            deviceDto.Network = networkDto;
                            networkDto.Devices.Add(deviceDto);
                        }
                    }   
                }
            } else { // otherwise we simply iterate instead
                    // Without a comparison, every device of the network that passes the filter is
                    // listed, in the network's own order.
                    foreach (var compactDevice in network.Devices) {
                    if (filterResult[compactDevice.Coordinates]) {
                        var deviceDto = TransformAndTranslate(comparison, compactDevice, showOldAndNew, gridSettings, toLevel, cultureCode);
                        deviceDto.Network = networkDto;
                        networkDto.Devices.Add(deviceDto);
                    }	
                }
            }

            // Return result
            return networkDto;
        }
        
        private static NetworkGridDeviceDTO TransformAndTranslate(DiscoveryComparison comparison, IGeneralDevice device, bool showOldAndNew, NetworkGridSettings gridSettings, GridLevel toLevel, CultureInfo cultureCode) {
            // Build level 2 (Device)
            var deviceDto = new NetworkGridDeviceDTO();
            var physicalDevice = device as PhysicalDevice;
            deviceDto.Coordinates = device.Coordinates;
            // A real state needs a comparison, non-aggregated settings and a PhysicalDevice; in
            // every other case the state is Unknown.
            deviceDto.DeviceState = comparison != null && !gridSettings.AggreagtedHistorical && physicalDevice != null ? LegacyTranslator.GetDeviceState(comparison[device.Coordinates], physicalDevice) : DeviceState.Unknown;
            deviceDto.Id = device.Coordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar);
            // Aggregated historical settings mark every device online, whatever its live state.
            deviceDto.IsOnLine = device.IsOnline || gridSettings.AggreagtedHistorical != false;
            deviceDto.PhysicalShortName = device.ModelName;
            deviceDto.LogicalShortName = device.ShortAlias;
            // The alias is used when set; a null or empty alias falls back to the model name here
            // and to the long name for CalculatedName.
            deviceDto.CalculatedShortName = !string.IsNullOrEmpty(device.ShortAlias) ? device.ShortAlias : device.ModelName;
            deviceDto.PhysicalName = device.LongName;
            deviceDto.LogicalName = device.LongAlias;
            deviceDto.CalculatedName = !string.IsNullOrEmpty(device.LongAlias) ? device.LongAlias : device.LongName;
            deviceDto.NetworkAddress = device.Coordinates.DeviceId.ToString(); 
            deviceDto.AlarmsStatus = device.AlarmCount.Status;
            // True when the device exposes at least one command descriptor.
            deviceDto.HasCommands = device.GetCommandDescriptors().Any();
            deviceDto.HasParameters = device.HasParameters;
            deviceDto.HasRvd = device.HasRvd;
            deviceDto.IsNoLink = device.IsNoLink;
            // Only physical devices take their network's fieldbus settings; other devices, and a
            // null setting, get the default.
            deviceDto.AdapterProfile = (physicalDevice != null ? device.Network.FieldBusSettings : null) ?? default(FieldBusCommunicationSettings);
            if (physicalDevice != null) {
                deviceDto.IdentificationInfo = physicalDevice.IdentificationInformation.CompactInformation();
            }
            // Both instance fields start empty, so non-algorithm devices never hold null here.
            deviceDto.InstancePoli = string.Empty;
            deviceDto.InstancePort = string.Empty;

            // HACK: Algorithm device legacy overrides
            if (device.Network.Coordinates.Id == (int)InterfaceCoordinates.AlgorithmsInterfaceCoordinates) {
                if (physicalDevice != null) {
                    deviceDto.InstancePoli = physicalDevice.IdentificationInformation.ModelNumber.ToString();
                }
                // The port comes from the AlgorithmManager, looked up by device id and formatted
                // invariantly.
                deviceDto.InstancePort = TheSupervisor.Instance.Lean.AlgorithmManager.GetPort(device.Coordinates.DeviceId).ToString(CultureInfo.InvariantCulture);
                deviceDto.AdapterProfile = FieldBusCommunicationSettings.Algorithms;
                // For algorithm devices, StopRunning is shown as GetFingerprint; both states
                // disable the device's resources through NetworkGridResourceDTO.Enabled.
                if (deviceDto.DeviceState == DeviceState.StopRunning) {
                    deviceDto.DeviceState = DeviceState.GetFingerprint;
                }
                deviceDto.PreCheck = false;
                var plcPeriod = TheSupervisor.Instance.Lean.AlgorithmManager.GetPlcPeriod(device.Coordinates.DeviceId);
                // The PLC period is rounded to whole seconds, e.g. 90.4 s gives "90"; with no
                // period the field is null.
                deviceDto.InstanceCyclePeriod = plcPeriod.HasValue ? Convert.ToInt32(plcPeriod.Value.TotalSeconds).ToString(CultureInfo.InvariantCulture) : null;
            }

            // Finished for our min device level (1)
            if (toLevel != GridLevel.Three)
                return deviceDto;
            
            // Start building level 3 (Resource)
            var filterResult = gridSettings.FilterSet.Evaluate();
            // Resources come from the merged site, sorted by device, then type, then index, and
            // pass the same status, site and filter checks as the devices above.
            if (comparison != null) {
                foreach (var compactResource in ResourceFormatter.Sorted(comparison.MergedSite.ResourceCodomain(device.Coordinates), ResourceSorting.ByDeviceThenTypeThenIndex)) {
                    var compactResourceStatus = comparison[compactResource.Coordinates];
                    if (showOldAndNew || compactResourceStatus == ComparisonStatus.New || compactResourceStatus == ComparisonStatus.Changed || compactResourceStatus == ComparisonStatus.DiscoConflict) {
                        var compactResourceData = compactResourceStatus == ComparisonStatus.NotDetected ? comparison.OriginalSite[compactResource.Coordinates] : comparison.DetectedSite[compactResource.Coordinates];
                        if (compactResourceData != null && filterResult[compactResourceData.Coordinates]) {
                            var resourceDto = TransformAndTranslate(compactResourceData, gridSettings, cultureCode);
                            resourceDto.Device = deviceDto;
                            deviceDto.Resources.Add(resourceDto);
                        }
                    }
                }
            } else {
                // Without a comparison, resources keep the device's own order and only the filter
                // applies.
                foreach (var compactResource in device.Resources) {
                    if (filterResult[compactResource.Coordinates]) {
                        var resourceDto = TransformAndTranslate(compactResource, gridSettings, cultureCode);
                        resourceDto.Device = deviceDto;
                        deviceDto.Resources.Add(resourceDto);
                    }
                }
            }
            return deviceDto;
        }

        /// <summary>
        /// Resource level. IsOnLine is forced true under aggregated historical settings, as for
        /// devices. AlarmDelay is the computed delay in whole minutes rounded by Convert.ToInt32,
        /// e.g. 150 s gives 2.5 minutes, which rounds to 2; without a computed delay it is 0. The
        /// six names come from ResourceFormatter, each with its own NamingPriority.
        /// </summary>
        private static NetworkGridResourceDTO TransformAndTranslate(IGeneralResource resource, NetworkGridSettings gridSettings, CultureInfo culture) {
            // Build level 3 (Resource)
            var resourceDto = new NetworkGridResourceDTO {
				Coordinates = resource.Coordinates,
                AlarmDelay = resource.ComputedAlarmDelay != null ? Convert.ToInt32(resource.ComputedAlarmDelay.Value.TotalMinutes) : 0,
                Color = resource.Color,
                Id = resource.Coordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar),
                IsOnLine = resource.IsOnline || gridSettings.AggreagtedHistorical != false,
                PhysicalName = ResourceFormatter.Name(culture, resource, NamingPriority.LongName),
                LogicalName = ResourceFormatter.Name(culture, resource, NamingPriority.LongAlias),
                CalculatedName = ResourceFormatter.Name(culture, resource, NamingPriority.LongAliasThenLongName),
                PhysicalShortName = ResourceFormatter.Name(culture, resource, NamingPriority.ShortName),
                LogicalShortName = ResourceFormatter.Name(culture, resource, NamingPriority.ShortAlias),
                CalculatedShortName = ResourceFormatter.Name(culture, resource, NamingPriority.ShortAliasThenShortName),
                ResourceCode = resource.Id.ToString(),
                ResourceType = resource.ResourceType
            };
            // Set alarm delay threshold information ...
			var logicalResource = resource as LogicalResource;
			// Only a LogicalResource sets the threshold-resource flag; other resources leave it
			// false.
			if (logicalResource != null) {
				resourceDto.IsUserDefinedAlarmThresholdResource = logicalResource.IsUserDefinedAlarmThresholdResource;
			}
            // Set user defined alarm thresholds information (implemented for 4CE flavor) ...
            var compactResource = resource as CompactResource;
            // Only a CompactResource supplies user-defined low and high thresholds; other
            // resources leave both null.
            if (compactResource != null) {
                resourceDto.UserDefinedAlarmThresholdLow = compactResource.UserDefined.LowThreshold;
                resourceDto.UserDefinedAlarmThresholdHigh = compactResource.UserDefined.HighThreshold;
            }
            // Finished for our minimal resource level (3)
            var dataAlarm = resource.CurrentValue as AlarmStateResourceValue;
            // Resources whose current value is not an alarm state return here, with AlarmState,
            // AlarmActiveSince and AlarmElapsedTime left at their defaults.
            if (dataAlarm == null)
                return resourceDto;
            resourceDto.AlarmState = dataAlarm.Last;
            if (AlarmHelper.IsActive(dataAlarm.Last)) {
                // An active alarm without AwakeSince is dated with the local time now and gets no
                // elapsed text; otherwise the elapsed span is now minus AwakeSince, e.g. 90
                // minutes awake gives a 1:30:00 span to the formatter.
                resourceDto.AlarmActiveSince = dataAlarm.AwakeSince ?? DateTime.Now;
                resourceDto.AlarmElapsedTime = dataAlarm.AwakeSince != null
                    ? AlarmFormatter.TranslateAlarmElapsedTime(culture, DateTime.Now - dataAlarm.AwakeSince.Value)
                    : string.Empty;
            } else {
                // Inactive alarms get DateTime.MinValue and empty elapsed text.
                resourceDto.AlarmActiveSince = DateTime.MinValue;
                resourceDto.AlarmElapsedTime = string.Empty;
            }

            return resourceDto;
        }

        #endregion
    }
}
