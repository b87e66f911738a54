using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvato.Go.Alarms;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Discovery;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;

using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
	#region Declarations

	public static class NetworkGridProvider
	{
		/// <summary>
		/// These two characters must stay in step with the Convert methods, which swap them back
		/// when parsing posted ids.
		/// </summary>
		public const char ReplacementChar = '_';
		public const Char WebCoordinatesSeparatorChar = ':';

		#endregion

		#region Public Methods

		/// <summary>
		/// Computes an alarm confirmation.
		/// </summary>
		public static void ConfirmAlarm(string alarmId)
		{
			// The id must be in the supervisor's resource coordinates format; the indexer result
			// is used without a null check.
			CompactResource resource = TheSupervisor.Instance.CurrentSite[ResourceCoordinates.Parse(alarmId)];

			AlarmStateResourceValue auxiliaryValue = resource.CurrentValue as AlarmStateResourceValue;
			// Only resources currently holding an alarm state value are confirmed; anything else
			// is ignored.
			auxiliaryValue?.Confirm();
		}

		/// <summary>
		/// Converts a posted info id into devices coordinates.
		/// </summary>
		public static DeviceCoordinates ConvertToDeviceCoordinates(string postedDeviceInfoId) => DeviceCoordinates.TryParse(postedDeviceInfoId.Replace(ReplacementChar, WebCoordinatesSeparatorChar));

		/// <summary>
		/// Converts resource coords to the format needed by the grid.
		/// </summary>
		public static string ConvertToGridResourceCoordinates(ResourceCoordinates coordinates) => coordinates.DeviceCoordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar) + "." + coordinates.ResourceId?.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar);

		/// <summary>
		/// Converts a posted info id into interface coordinates.
		/// </summary>
		public static InterfaceCoordinates ConvertToInterfaceCoordinates(string postedNetworkInfoId) => InterfaceCoordinates.TryParse(postedNetworkInfoId.Replace(ReplacementChar, WebCoordinatesSeparatorChar));

		/// <summary>
		/// Converts a posted info id into resource coordinates.
		/// </summary>
		public static ResourceCoordinates ConvertToResourceCoordinates(string postedResourceInfoId)
		{
			// IP.IP.NDDD_RRRRRRRR_RRR
			// Split in IP, IP, and the rest.
			string[] postedInfoIdParts = postedResourceInfoId.Split(new[] {'.'}, 3);
			// Fewer than two dots means the id cannot hold both device and resource coordinates,
			// so null is returned rather than throwing.
			if (postedInfoIdParts.Length < 3)
				return null;

			DeviceCoordinates deviceCoordinates = ConvertToDeviceCoordinates(postedInfoIdParts[0] + "." + postedInfoIdParts[1]);
			if (deviceCoordinates == null)
				return null;

			// Replace underscores with colons.
			if (postedInfoIdParts[2].Length >= 9 && postedInfoIdParts[2][8] == ReplacementChar)
				postedInfoIdParts[2] = postedInfoIdParts[2].Left(8) + WebCoordinatesSeparatorChar + postedInfoIdParts[2].ChopLeft(9);

			// Reminder: There are two cases of IdType ShortRelatedToFullMode:  0x99901 and 0x99902 (sub id to 3 bytes)
			if (postedInfoIdParts[2].Length >= 18 && postedInfoIdParts[2][17] == ReplacementChar &&
			    (postedInfoIdParts[2].StartsWith("ALM99901") || postedInfoIdParts[2].StartsWith("ALM99902")))
				postedInfoIdParts[2] = postedInfoIdParts[2].Left(17) + WebCoordinatesSeparatorChar + postedInfoIdParts[2].ChopLeft(18);

			ResourceId resourceId = ResourceId.TryParse(postedInfoIdParts[2]);
			// Null is returned when either half fails to parse; callers must check for it before
			// indexing the site.
			return resourceId != null ? deviceCoordinates + resourceId : null;
		}

		/// <summary>
		/// Returns the selected devices of a posted info.
		/// </summary>
		public static IEnumerable<DeviceCoordinates> GetSelectedDeviceCoordinates(NetworkGridPostedSiteInfo postedSiteInfo)
		{
			List<DeviceCoordinates> coordinates = new List<DeviceCoordinates>();
			foreach (NetworkGridPostedNetworkInfo networkInfo in postedSiteInfo.PostedNetworks)
				coordinates.AddRange(networkInfo.PostedDevices.Where(device => device.Selected).Select(device => ConvertToDeviceCoordinates(device.Id)));
			return coordinates;
		}

		/// <summary>
		/// Returns the selected resources of a posted info.
		/// </summary>
		public static List<ResourceCoordinates> GetSelectedResourceCoordinates(NetworkGridPostedSiteInfo postedSiteInfo)
		{
			List<ResourceCoordinates> coordinates = new List<ResourceCoordinates>();
			// Resources count as selected only when their device is also selected.
			foreach (NetworkGridPostedDeviceInfo deviceInfo in postedSiteInfo.PostedNetworks.SelectMany(n => n.PostedDevices.Where(d => d.Selected)))
				coordinates.AddRange(deviceInfo.PostedResources.Where(r => r.Selected).Select(r => ConvertToResourceCoordinates(r.Id)));
			return coordinates;
		}

		/// <summary>
		/// Obtains the current site transformed for grid use.
		/// </summary>
		public static NetworkGridSiteDTO GetSite(CultureInfo culture, NetworkGridSettings settings, GridLevel toLevel) => TransformAndTranslate(site: TheSupervisor.Instance.CurrentSite, settings: settings, toLevel: toLevel, cultureCode: culture);

		/// <summary>
		/// Obtains the current site transformed for grid use, with a simplified NetworkGridSettings.
		/// </summary>
		public static NetworkGridSiteDTO GetSite(CultureInfo culture, bool onlineOnly, GridLevel toLevel)
		{
			// Prepare configurationFilter for online only discovery
			DeviceFilter deviceFilter = (onlineOnly ? DeviceFilter.ONLINE : DeviceFilter.One);
			ResourceFilter resourceFilter = (onlineOnly ? ResourceFilter.ONLINE : ResourceFilter.One);
			NetworkGridSettings settings = new NetworkGridSettings(false, deviceFilter, resourceFilter);
			return GetSite(culture, settings, toLevel);
		}

		public static NetworkGridSiteDTO GetSite(CultureInfo culture, CompactSite site, NetworkGridSettings settings, GridLevel toLevel) => TransformAndTranslate(site, settings, toLevel: toLevel, cultureCode: culture);

		public static NetworkGridSiteDTO GetSiteAlarms(CultureInfo culture, params AlarmInternalState[] validAlarmStates)
		{
			// Only online resources in one of the given alarm states are kept, and empty
			// interfaces and devices are hidden so the result lists only alarms.
			ResourceFilter resourceFilter = ResourceFilter.ONLINE & ResourceFilter.ByAlarmInternalState(validAlarmStates);
			NetworkGridSettings toUse = new NetworkGridSettings(false, resourceFilter)
			{
				HideEmptyItems = true
			};
			return TransformAndTranslate(TheSupervisor.Instance.CurrentSite, toUse, GridLevel.Three, cultureCode: culture);
		}

		/// <summary>
		/// Saves the current site into the last discoverer.
		/// </summary>
		public static void SaveOfflineScannedSite(NetworkGridSiteDTO offlineScannedSite)
		{
			#region Set data to be saved only for Algorithms 
			SiteDiscoverer discoverer = TheSupervisor.Instance.LastDiscoverer;
			
			// For initialization all algorithms device are included with the valid status
			foreach (CompactDevice device in TheSupervisor.Instance.CurrentSite.Interfaces.Where(x => x.Id == (int)GenericSettings.AlgorithmsInterfaceIdentifier)
																										.SelectMany(x => x.Devices))
			{
				discoverer.DeviceInclude(device.Coordinates, true);
			}

			foreach (NetworkGridDeviceDTO device in offlineScannedSite.Networks.SelectMany(networkInfo => networkInfo.Devices))
				discoverer.DeviceInclude(ConvertToDeviceCoordinates(device.Id), true);
			#endregion
			// Devices never included before Save are left to the discoverer's defaults.
			discoverer.Save(true);
		}

		/// <summary>
		/// Saves the current site into the last discoverer.
		/// </summary>
		public static void SaveScannedSite(NetworkGridPostedSiteInfo postedInfo)
		{
			SiteDiscoverer discoverer = TheSupervisor.Instance.LastDiscoverer;
			foreach (NetworkGridPostedDeviceInfo device in postedInfo.PostedNetworks.SelectMany(networkInfo => networkInfo.PostedDevices))
				discoverer.DeviceInclude(ConvertToDeviceCoordinates(device.Id), device.Selected);
			discoverer.Save(true);
		}

		public static void SaveSite(NetworkGridPostedSiteInfo postedInfo, LogicalDataChange logicalDataChange)
		{
			// Name changes are written straight to the current site and then saved as user data.
			// All other changes go through an editable copy that is committed at the end.
			if (logicalDataChange == LogicalDataChange.Names)
			{
				foreach (NetworkGridPostedNetworkInfo networkInfo in postedInfo.PostedNetworks)
					UpdateInterface(TheSupervisor.Instance.CurrentSite, logicalDataChange, networkInfo);

				// Save user defined information for site.
				TheSupervisor.Instance.UpdateUserDefinedSiteInformation(site: null);
			}
			else
			{
			
				// FIX - 4671 - Grid - When the flagged device is changed, then the physical short and long names of resources are changed after the save.
				CompactSite editableCopyOfSite = TheSupervisor.Instance.SiteEditingBegin();
				foreach (NetworkGridPostedNetworkInfo networkInfo in postedInfo.PostedNetworks)
					UpdateInterface(site: editableCopyOfSite, dataChange: logicalDataChange, interfaceInfo: networkInfo);

				// Commit editable copy site.
				TheSupervisor.Instance.SiteEditingEnd(editableCopyOfSite);
			}
		}

		public static void SaveSite(NetworkGridPostedSiteInfo postedInfo)
		{
			// Editing begins on a copy; every change is applied to it and only takes effect when
			// SiteEditingEnd commits it.
			CompactSite clone = TheSupervisor.Instance.SiteEditingBegin();
			foreach (NetworkGridPostedNetworkInfo networkInfo in postedInfo.PostedNetworks)
				UpdateInterface(clone, LogicalDataChange.All, networkInfo);
			TheSupervisor.Instance.SiteEditingEnd(clone);
		}

		/// <summary>
		/// Scan site using the posted network grid information.
		/// </summary>
		public static NetworkGridSiteDTO ScanSite(NetworkGridPostedSiteInfo scanInfo, CultureInfo cultureCode)
		{
			// Configure a new discovery.
			List<InterfaceCoordinates> invisibleInterfaces = new List<InterfaceCoordinates>();
			SiteDiscoverer discoverer = TheSupervisor.Instance.NewDiscoverer;
			// The discoverer must be started before interfaces are included and ranges set; the
			// later calls configure this discovery run.
			discoverer.Start(true);
			foreach (CompactInterface @interface in TheSupervisor.Instance.CurrentSite.Interfaces)
			{
				InterfaceCoordinates interfaceCoords = @interface.Coordinates;
				if (!(@interface is PhysicalInterface pif))
					continue;

				// Interfaces are matched by numeric id, so each posted network id must parse to
				// interface coordinates. An id that fails to parse makes the cast in this
				// predicate fail rather than being skipped.
				NetworkGridPostedNetworkInfo interfaceInfo = scanInfo.PostedNetworks.FirstOrDefault(i => (int)ConvertToInterfaceCoordinates(i.Id) == @interface.Id);
				if (interfaceInfo != null)
				{
					// Writes the posted fieldbus settings straight onto the live site interface
					// before scanning, so the change persists even if the scan is later aborted.
					pif.FieldbusSettings = interfaceInfo.FieldBus;
					discoverer.InterfaceInclude(interfaceCoords, interfaceInfo.Selected);
					discoverer.SetScanRange(interfaceCoords, interfaceInfo.FamilyAddressPairs);
				}
				else
				{
					// Interfaces the client did not post are still scanned, but with an empty
					// range, so none of their devices are probed. They are recorded so their
					// results are left out of the returned site.
					discoverer.InterfaceInclude(interfaceCoords, true);
					discoverer.SetScanRange(interfaceCoords, DeviceId.EmptyRange); // Start with an empty range, and avoid sending this to the UI.
					invisibleInterfaces.Add(interfaceCoords);
				}
			}

			// Do not actually write in global site since it is volatile anyway.
			discoverer.Scan(true);

			// Look out for cancelled scans.
			// Handled by the discovering control (dialog).
			if (discoverer.IsAborting)
			{
				Tracer.Trace(TraceLevel.Warning, typeof(NetworkGridProvider),
					"ScanSite(NetworkGridPostesSiteInfo, CultureInfo)", new object[]
				{
					scanInfo,
					cultureCode
				}, "Site discoverer has been aborted. Returning a NULL site configuration.");
				return null;
			}

			// Ensure that a comparison is available.
			// It considers that a comparison is always available at the end of a discovering, except in case of a canceled scan (cancel from the dialog or computer asleep).
			if (discoverer.Comparison == null)
			{
				Tracer.Trace(TraceLevel.Error, "Error while computing a comparison at the end of a network discovery. Discoverer aborted?");
				return new NetworkGridSiteDTO();
			}

			// Reset settings.
			NetworkGridSettings settings = new NetworkGridSettings(false, !InterfaceFilter.Logical, !InterfaceFilter.Algorithms);
			// The filter must be attuned to the merged site, not the current one, so that devices
			// found only by the scan can pass it.
			settings.FilterSet.AttunedSite = discoverer.Comparison.MergedSite;

			// Prepare force overwrite for scanned site info.
			NetworkGridSiteDTO info = new NetworkGridSiteDTO();
			// Networks are filled only on success; any other final state returns an empty site,
			// not partial results.
			if (discoverer.CurrentState == DiscoveryState.Success)
			{
				// The showOldAndNew flag is true here, so deleted and every other comparison
				// status are shown, letting the user see what the scan changed.
				IEnumerable<NetworkGridNetworkDto> networks = discoverer.Comparison.DetectedSite.Interfaces.Where(compactInterface => !invisibleInterfaces.Contains(compactInterface.Coordinates))
					.Select(compactInterface => TransformAndTranslate(comparison: discoverer.Comparison,
						@interface: compactInterface,
						showOldAndNew: true,
						gridSettings: settings,
						toLevel: GridLevel.Three,
						cultureCode: cultureCode));
				foreach (NetworkGridNetworkDto network in networks)
					info.Networks.Add(network);
			}
			return info;
		}

		#endregion

		#region Private Methods

		private static NetworkGridSiteDTO TransformAndTranslate(CompactSite site, NetworkGridSettings settings, GridLevel toLevel, CultureInfo cultureCode)
		{
			// A discovery comparison is in charge of correct statuses over transitions between different sites.
			DiscoveryComparison discoveryComparison = new DiscoveryComparison(site);

			NetworkGridSiteDTO siteInfo = new NetworkGridSiteDTO();

			// Enumerates each interface.
			settings.FilterSet.AttunedSite = site;
			ConfigurationFilterResult filteredSite = settings.FilterSet.Evaluate();
			foreach (CompactInterface compactInterface in site.Interfaces)
			{
				// Interfaces rejected by the filter are skipped with all their devices.
				if (filteredSite[compactInterface.Coordinates] == false)
					continue;
				siteInfo.Networks.Add(TransformAndTranslate(comparison: discoveryComparison, @interface: compactInterface,
					showOldAndNew: false, gridSettings: settings, toLevel: toLevel, cultureCode: cultureCode));
			}
			return siteInfo;
		}

		private static NetworkGridNetworkDto TransformAndTranslate(
			// Inputs context.
			DiscoveryComparison comparison, CompactInterface @interface, bool showOldAndNew,
			// Global inputs.
			NetworkGridSettings gridSettings, GridLevel toLevel, CultureInfo cultureCode)
		{
			NetworkGridNetworkDto networkInfo = new NetworkGridNetworkDto();

			// An eventual persisted interface.
			PhysicalInterface persisted = @interface as PhysicalInterface;
			InterfaceSettings interfaceSettings = persisted?.Settings ?? new InterfaceSettings();

			// Burst up information about the interface itself.
			if (interfaceSettings.InterfaceType is LANAdapterInterface)
			{
				networkInfo.Address = ((LANAdapterInterface)(interfaceSettings.InterfaceType)).UDPSettings.IpAddress.ToString();
			}
			else if (interfaceSettings.InterfaceType is ModbusTcpIpInterface)
			{
				networkInfo.Address = ((ModbusTcpIpInterface)(interfaceSettings.InterfaceType)).EndPoint.Address.ToString();
			}
			else
			{
				networkInfo.Address = string.Empty;
			}

			networkInfo.ComName = interfaceSettings.InterfaceType is SMInterface smInterface ? smInterface.ComName : string.Empty;
			networkInfo.DeviceType = DeviceFormatter.InterfaceHardwareType(@interface).Inject();
			networkInfo.HardwareType = interfaceSettings.InterfaceType?.HardwareType ?? NetworkInterfaceHardwareType.Auto;
			networkInfo.Id = @interface.Id.ToString(CultureInfo.InvariantCulture).Replace(WebCoordinatesSeparatorChar, ReplacementChar);
			networkInfo.InterfacePort = interfaceSettings.InterfaceType is SMInterface serialInterface ? serialInterface.ComNumber : (ushort)0;
			networkInfo.Protocol = Translation.MAP_PROTOCOL[interfaceSettings.NetworkProtocol].ToString(CultureInfo.InvariantCulture);
			networkInfo.ScanAdapterProfile = persisted?.FieldbusSettings ?? 0;
			// An interface without persisted settings, or one in aggregated historical mode,
			// always shows as Active.
			networkInfo.Status  = comparison != null && !gridSettings.AggreagtedHistorical && persisted != null ? LegacyTranslator.GetPhysicalNetworkStatus(comparison[@interface.Coordinates], persisted) : PhysicalNetworkStatus.Active;
			networkInfo.UdpPort = interfaceSettings.InterfaceType is LANAdapterInterface lanAdapterInterface ? lanAdapterInterface.UDPSettings.TelevisPort : (ushort)0;
			networkInfo.UdpPortTransparent = interfaceSettings.InterfaceType is LANAdapterInterface lanAdapterInterface1 ? lanAdapterInterface1.UDPSettings.TransparentPort : (ushort)0;
			networkInfo.ModbusTcpPort = interfaceSettings.InterfaceType is ModbusTcpIpInterface modbusTcpIpInterface ? Convert.ToUInt16(modbusTcpIpInterface.EndPoint.Port) : (ushort)0;
			networkInfo.AvailableScanRange = DeviceId.GetDefaultRange(interfaceSettings.NetworkProtocol);

			// Useless without comparison, return here.
			if (comparison == null || toLevel == GridLevel.One)
				return networkInfo;

			// Enumerates each device.
			ConfigurationFilterResult filteredSite = gridSettings.FilterSet.Evaluate();
			foreach (CompactDevice device in comparison.MergedSite.DeviceCodomain(@interface.Coordinates))
			{
				// Al ritrovamento di device nuovi che fisicamente non corrispondevano ad
				// istanze della centralina risultavano comunque "VALID" nonostante non ci fossero valori
				// nel dataset.
				// Reminder: il campo 'IsOnline' del CompactDevice è impostato a 'true' anche per i device
				// trovati fisicamente online durante l'ultima scansione (che quindi vanno poi salvati).
				ComparisonStatus comparisonStatus = comparison[device.Coordinates];
				// Outside scan results, only new, valid and aggregated entries are shown; deleted
				// or other statuses are hidden from the normal grid.
				if (!showOldAndNew &&
				    comparisonStatus != ComparisonStatus.New &&
				    comparisonStatus != ComparisonStatus.Valid &&
				    comparisonStatus != ComparisonStatus.Aggregated)
					continue;

				// Deleted devices no longer exist in the detected site, so their data is taken
				// from the original site. Every other status reads the detected site.
				CompactDevice compactDevice = comparisonStatus == ComparisonStatus.Deleted ? comparison.OriginalSite[device.Coordinates] : comparison.DetectedSite[device.Coordinates];
				if (compactDevice == null || !filteredSite[compactDevice.Coordinates])
					continue;

				NetworkGridDeviceDTO deviceInfo = TransformAndTranslate(comparison: comparison, device: compactDevice, showOldAndNew: showOldAndNew,
					gridSettings: gridSettings, toLevel: toLevel, cultureCode: cultureCode);
				deviceInfo.Network = networkInfo;
				networkInfo.Devices.Add(deviceInfo);
			}
			return networkInfo;
		}

		private static NetworkGridDeviceDTO TransformAndTranslate(
			// Inputs context.
			DiscoveryComparison comparison, CompactDevice device, bool showOldAndNew,
			// Global inputs.
			NetworkGridSettings gridSettings, GridLevel toLevel, CultureInfo cultureCode)
		{
			NetworkGridDeviceDTO deviceInfo = new NetworkGridDeviceDTO();

			// An eventual persisted device.
			PhysicalDevice persisted = device as PhysicalDevice;

			// Burst up information about the device itself.
			deviceInfo.Coordinates = device.Coordinates;
			// Same rule for devices: they are reported Active when there is no comparison, in
			// historical aggregation, or when the device is not physical.
			deviceInfo.DeviceState = comparison != null && !gridSettings.AggreagtedHistorical && persisted != null ? LegacyTranslator.GetDeviceState(comparison[device.Coordinates], persisted) : DeviceState.Active;
			deviceInfo.Id = device.Coordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar);
			// In aggregated historical mode every device shows as online regardless of its live
			// state.
			deviceInfo.IsOnLine = device.IsOnline || gridSettings.AggreagtedHistorical;
			deviceInfo.PhysicalShortName = device.ModelName;
			deviceInfo.LogicalShortName = device.UserDefined.ShortName;
			deviceInfo.CalculatedShortName = !string.IsNullOrEmpty(device.UserDefined.ShortName) ? device.UserDefined.ShortName : device.ModelName;
			deviceInfo.PhysicalName = device.LongName;
			deviceInfo.LogicalName = device.UserDefined.LongName;
			deviceInfo.CalculatedName = !string.IsNullOrEmpty(device.UserDefined.LongName) ? device.UserDefined.LongName : device.LongName;
			deviceInfo.NetworkAddress = device.Id.ToString();
			deviceInfo.AlarmsStatus = device.AlarmCount.Status;
			deviceInfo.HasCommands = device.CommandDescriptors.Count > 0;
			deviceInfo.HasParameters = device.HasParameters;
			deviceInfo.HasRvd = device.HasRvd;
			deviceInfo.IsNoLink = device.IsNoLink;
			// Non-physical devices get profile 0 here. Algorithm devices overwrite it below with
			// the algorithms profile.
			deviceInfo.AdapterProfile = persisted?.Policy.MostSimilarSettings ?? 0;

			if (persisted != null)
				deviceInfo.IdentificationInfo = persisted.IdentificationInformation.CompactInformation();

			// InstancePoli and InstancePort
			deviceInfo.InstancePoli = string.Empty;
			deviceInfo.InstancePort = string.Empty;

			// This code is implementing a fix on istances appearing as type= "FieldBusCommunicationSettings.ModbusTcpIp" and from that adding the FiledBusCommunicationSettings.Algoritms
			if (device.Interface.Id  == (int)GenericSettings.AlgorithmsInterfaceIdentifier)
			{
				// This bug fix is useful to avoid exception when an algorithms device has a numeric casting problem
				if (persisted != null)
				{
					deviceInfo.InstancePoli = persisted.IdentificationInformation.ModelNumber.ToString();
				}

				deviceInfo.InstancePort = AlgorithmManager.GetPort(device.Id).ToString(CultureInfo.InvariantCulture);
				deviceInfo.AdapterProfile = FieldBusCommunicationSettings.Algorithms;
				if (deviceInfo.DeviceState == DeviceState.PrecheckMandatory)
					deviceInfo.DeviceState = DeviceState.Normal;
				deviceInfo.PreCheck = false;

				// Read the cyclePeriod parameter
				deviceInfo.InstanceCyclePeriod = AlgorithmManager.GetPlcPeriodFromTxtFile(device.Id);
			}

			// Useless without comparison, return here.
			if (comparison == null || toLevel != GridLevel.Three)
				return deviceInfo;

			// Enumerates each resource.
			ConfigurationFilterResult filteredSite = gridSettings.FilterSet.Evaluate();
			ReadOnlyList<CompactResource> sortedResources = ResourceFormatter.Sorted(comparison.MergedSite.ResourceCodomain(device.Coordinates), ResourceSorting.ByAddress);
			foreach (CompactResource resource in sortedResources)
			{
				// Al ritrovamento di risorse nuove che fisicamente non corrispondevano ad
				// istanze della centralina risultavano comunque "VALID" nonostante non ci fossero valori
				// nel dataset.
				// Reminder: il campo 'IsOnline' del CompactResource è impostato a 'true' anche per le risorse
				// trovate fisicamente online durante l'ultima scansione (che quindi vanno poi salvate).
				ComparisonStatus comparisonStatus = comparison[resource.Coordinates];
				if (!showOldAndNew &&
				    comparisonStatus != ComparisonStatus.New &&
				    comparisonStatus != ComparisonStatus.Valid &&
				    comparisonStatus != ComparisonStatus.Aggregated)
					continue;

				// Same rule as for devices: deleted resources come from the original site, the
				// rest from the detected site.
				CompactResource compactResource = comparisonStatus == ComparisonStatus.Deleted ? comparison.OriginalSite[resource.Coordinates] : comparison.DetectedSite[resource.Coordinates];
				if (compactResource == null || !filteredSite[compactResource.Coordinates])
					continue;

				NetworkGridResourceDTO resourceInfo = TransformAndTranslate(compactResource, gridSettings, culture: cultureCode);
				resourceInfo.Device = deviceInfo;
				deviceInfo.Resources.Add(resourceInfo);
			}
			return deviceInfo;
		}

		private static NetworkGridResourceDTO TransformAndTranslate(CompactResource resource, NetworkGridSettings gridSettings, CultureInfo culture)
		{
			// Burst up information about the resource itself.
			NetworkGridResourceDTO resourceInfo = new NetworkGridResourceDTO
			{
				// Note: From studies ({62908f55-4cec-4a53-a6de-6758fb02ee92}), and for speed conciderations, we are now trying to construct NetworkGridResourceDTO
				// members using object initialization (some columns were previously incorrectly initialized... as a side effect) 
				Coordinates = resource.Coordinates,
				AlarmDelay = resource.UserDefined.AlarmDelay,
				Color = resource.UserDefined.Color,
				Id = resource.Coordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar),
				IsOnLine = resource.IsOnline || gridSettings.AggreagtedHistorical,
				PhysicalName = ResourceFormatter.Name(culture, resource, NamingPriority.PhysicalDeviceName),
				LogicalName = ResourceFormatter.Name(culture, resource, NamingPriority.LogicalLongName),
				CalculatedName = ResourceFormatter.Name(culture, resource, NamingPriority.CalculatedLongName),
				PhysicalShortName = ResourceFormatter.Name(culture, resource, NamingPriority.PhysicalDeviceAddress),
				LogicalShortName = ResourceFormatter.Name(culture, resource, NamingPriority.LogicalShortName),
				CalculatedShortName = ResourceFormatter.Name(culture, resource, NamingPriority.CalculatedShortName),
				ResourceCode = resource.Id.ToString(),
				ResourceType = resource.ResourceType
			};

			if (resource is LogicalResource logicalResource)
				resourceInfo.IsUserDefinedAlarmThresholdResource = logicalResource.IsUserDefinedAlarmThresholdResource;

			resourceInfo.UserDefinedAlarmThresholdLow = resource.UserDefined.LowThreshold;
			resourceInfo.UserDefinedAlarmThresholdHigh = resource.UserDefined.HighThreshold;

			// AlarmActiveSince & AlarmElapsedTime is set to DateTime.MinValue & String.Empty on alarm inactive state.
			if (!(resource.CurrentValue is AlarmStateResourceValue alarmValue))
				return resourceInfo;

			resourceInfo.AlarmState = alarmValue.Last;
			// An active alarm shows when it woke and the time elapsed since then, measured from
			// local time. An inactive one gets MinValue and an empty string, so the client can
			// tell them apart.
			if (AlarmHelper.IsActive(alarmValue.Last))
			{
				resourceInfo.AlarmActiveSince = alarmValue.AwakeSince;
				resourceInfo.AlarmElapsedTime = AlarmFormatter.TranslateAlarmElapsedTime(culture, DateTime.Now - alarmValue.AwakeSince);
			}
			else
			{
				resourceInfo.AlarmActiveSince = DateTime.MinValue;
				resourceInfo.AlarmElapsedTime = string.Empty;
			}
			return resourceInfo;
		}

		private static void UpdateDevice(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, LogicalDataChange dataChange, NetworkGridPostedDeviceInfo deviceInfo)
		{
			DeviceCoordinates devCoords = ConvertToDeviceCoordinates(deviceInfo.Id);
			// Ids that fail to parse or point to no device are skipped quietly, so one bad entry
			// does not stop the save.
			if (devCoords == null)
				return;

			CompactDevice compactDevice = site[devCoords];
			if (compactDevice == null)
				return;

			// Changed names.
			if (dataChange == LogicalDataChange.Names || dataChange == LogicalDataChange.All)
			{
				compactDevice.UserDefined.LongName = deviceInfo.Name;
				compactDevice.UserDefined.ShortName = deviceInfo.ShortName;
			}

			// Changed check values.
			if (dataChange == LogicalDataChange.Checked || dataChange == LogicalDataChange.All)
				compactDevice.IsOnline = deviceInfo.Selected;

			// Enumerates each resource.
			foreach (NetworkGridPostedResourceInfo resourceInfo in deviceInfo.PostedResources)
				UpdateResource(site, dataChange, resourceInfo);
		}

		private static void UpdateInterface(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, LogicalDataChange dataChange, NetworkGridPostedNetworkInfo interfaceInfo)
		{
			CompactInterface iface = site[ConvertToInterfaceCoordinates(interfaceInfo.Id)];
			if (iface == null)
				return;

			// Changed scan ranges.
			if (dataChange == LogicalDataChange.ScanRange && iface is PhysicalInterface physicalInterface)
				physicalInterface.FieldbusSettings = interfaceInfo.FieldBus;

			// Enumerates each device.
			foreach (NetworkGridPostedDeviceInfo deviceInfo in interfaceInfo.PostedDevices)
				UpdateDevice(site, dataChange: dataChange, deviceInfo: deviceInfo);
		}

		private static void UpdateResource(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, LogicalDataChange dataChange, NetworkGridPostedResourceInfo resourceInfo)
		{
			ResourceCoordinates resCoords = ConvertToResourceCoordinates(resourceInfo.Id);
			// The cast makes this a reference check against null, so an id that fails to parse is
			// skipped.
			if ((ElementCoordinates)resCoords == null)
				return;

			CompactResource compactResource = site[resCoords];
			if (compactResource == null)
				return;

			// Changed names / alarm delay value / low high user defined value.
			if (dataChange == LogicalDataChange.Names || dataChange == LogicalDataChange.All)
			{
				compactResource.UserDefined.LongName = resourceInfo.Name;
				compactResource.UserDefined.ShortName = resourceInfo.ShortName;
				compactResource.UserDefined.AlarmDelay = resourceInfo.Delay;
				compactResource.UserDefined.Color = resourceInfo.Color;
				compactResource.UserDefined.HighThreshold = resourceInfo.UserDefinedAlarmThresholdHigh;
				compactResource.UserDefined.LowThreshold = resourceInfo.UserDefinedAlarmThresholdLow;
			}

			// Changed check values.
			if (dataChange == LogicalDataChange.Checked || dataChange == LogicalDataChange.All)
				compactResource.IsOnline = resourceInfo.Selected;
		}

		#endregion
	}
}
