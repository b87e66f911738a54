using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvato.Go.Alarms;
using Dalvato.Go.Business;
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
	/// <summary>
	/// The offline members of 015's NetworkGridProvider, moved here from its NetworkGridProvider.cs (left out: 002's copy is
	/// the one built, and holds none of them): the offline site's networks, devices and resources as grid rows, the
	/// posted offline descriptions and resources, the offline interface and resource names. The offline network pages call them.
	/// The enum members they name stand under the current names (the live grid's: naming priorities as 002's copy gives
	/// them, an offline interface's LAN adapter profiles as EnglishDictionaryConstants lists them).
	/// </summary>
	public static partial class NetworkGridProvider
	{
		/// <summary>
		/// Helper method that returns a dictionary of descriptions for devices in a posted site info. 
		/// </summary>
		public static Dictionary<DeviceCoordinates, string> GetDeviceDescriptionsFlattened(NetworkGridPostedSiteInfo postedInfo)
		{
			Dictionary<DeviceCoordinates, string> deviceDescriptions = new Dictionary<DeviceCoordinates, string>();
			foreach (NetworkGridPostedNetworkInfo networkInfo in postedInfo.PostedNetworks)
			{
				foreach (NetworkGridPostedDeviceInfo deviceInfo in networkInfo.PostedDevices)
				{
					DeviceCoordinates deviceCoords = ConvertToDeviceCoordinates(deviceInfo.Id);
					string deviceDescription = deviceInfo.Name; // Reminder: in this case the user clicks on a device therefore the device name should be updated
					// Add throws on duplicate device coordinates or on null from an id that fails
					// to parse, unlike the resource helper, which skips duplicates.
					deviceDescriptions.Add(deviceCoords, deviceDescription);
				}
			}
			return deviceDescriptions;
		}

		/// <summary>
		/// Helper method that returns a dictionary of flattened offline resources in a posted site info.
		/// This dictionary is used to verify if descriptions for the summary bar are changed after SAVE operation.
		/// </summary>
		public static Dictionary<ResourceCoordinates, OfflineResource.UserDefined> GetOfflineResourceFlattened(NetworkGridPostedSiteInfo postedInfo)
		{
			Dictionary<ResourceCoordinates, OfflineResource.UserDefined> offlineResourcesPosted = new Dictionary<ResourceCoordinates, OfflineResource.UserDefined>();
			foreach (NetworkGridPostedNetworkInfo networkInfo in postedInfo.PostedNetworks)
			{
				foreach (NetworkGridPostedDeviceInfo deviceInfo in networkInfo.PostedDevices)
				{
					foreach (NetworkGridPostedResourceInfo resourceInfo in deviceInfo.PostedResources)
					{
						ResourceCoordinates resCoords = ConvertToResourceCoordinates(resourceInfo.Id);

						// The single posted name fills both the short and long user names, and the
						// Selected flag becomes IsOnline.
						OfflineResource.UserDefined offResUsrDef = new OfflineResource.UserDefined()
							{
								ShortName = resourceInfo.Name,
								LongName = resourceInfo.Name,
								AlarmDelay = resourceInfo.Delay,
								Color = resourceInfo.Color,
								IsOnline = resourceInfo.Selected,
								UserDefinedAlarmThresholdLow = resourceInfo.UserDefinedAlarmThresholdLow,
								UserDefinedAlarmThresholdHigh = resourceInfo.UserDefinedAlarmThresholdHigh
							};

						// The first posted entry wins when the same coordinates appear twice;
						// later duplicates are ignored.
						if (!offlineResourcesPosted.ContainsKey(resCoords))
						{
							offlineResourcesPosted.Add(resCoords, offResUsrDef);
						}
					}
				}
			}
			return offlineResourcesPosted;
		}

		public static NetworkGridSiteDTO TransformAndTranslateForOffline(OfflineSite offlineSite, CultureInfo cultureCode, GridLevel toLevel)
		{
			NetworkGridSiteDTO site = new NetworkGridSiteDTO();

			// Enumerates each interface.
			foreach (OfflineInterface offlineInterface in offlineSite.Interfaces)
			{
				site.Networks.Add(TransformAndTranslateForOffline(offlineInterface: offlineInterface, toLevel: toLevel, cultureCode: cultureCode));
			}
			return site;
		}

		private static NetworkGridNetworkDto TransformAndTranslateForOffline(OfflineInterface offlineInterface, GridLevel toLevel, CultureInfo cultureCode)
		{
			NetworkGridNetworkDto networkInfo = new NetworkGridNetworkDto();

			// Offline interfaces are stored flat and are inflated to full settings here before
			// their type is inspected.
			InterfaceSettings interfaceSettings = OfflineInterface.Inflate(offlineInterface);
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

			networkInfo.ComName = interfaceSettings.InterfaceType is SMInterface ? ((SerialInterface)(SMInterface)interfaceSettings.InterfaceType).ComName : string.Empty;
			// In this occurrence both string and compact interface mode was set to false.
			networkInfo.DeviceType = DeviceFormatterInterfaceHardwareTypeForOffline(offlineInterface, interfaceSettings, cultureCode.ToString(), false);
			networkInfo.HardwareType = interfaceSettings.InterfaceType != null ? interfaceSettings.InterfaceType.HardwareType : 0;
			networkInfo.Id = offlineInterface.OfflineInterfaceId.ToString();
			networkInfo.InterfacePort = interfaceSettings.InterfaceType is SMInterface ? ((SerialInterface)(SMInterface)interfaceSettings.InterfaceType).ComNumber : (ushort)0;
			// The protocol map is indexed directly, so a protocol missing from the map throws
			// rather than giving a default.
			networkInfo.Protocol = Translation.MAP_PROTOCOL[interfaceSettings.NetworkProtocol].ToString(CultureInfo.InvariantCulture);
			// Need to support Re-Scan for LAN Adapter Offline to discover devices properly. Hangs on wrong Adapter Settings in LAN Adapter mode.
			networkInfo.ScanAdapterProfile = offlineInterface.ScanAdapterProfile;
			networkInfo.Status = PhysicalNetworkStatus.Available;
			networkInfo.UdpPort = interfaceSettings.InterfaceType is LANAdapterInterface ? ((LANAdapterInterface)(interfaceSettings.InterfaceType)).UDPSettings.TelevisPort : (ushort)0;
			networkInfo.UdpPortTransparent = interfaceSettings.InterfaceType is LANAdapterInterface ? ((LANAdapterInterface)(interfaceSettings.InterfaceType)).UDPSettings.TransparentPort : (ushort)0;
			networkInfo.ModbusTcpPort = interfaceSettings.InterfaceType is ModbusTcpIpInterface ? Convert.ToUInt16(((ModbusTcpIpInterface)(interfaceSettings.InterfaceType)).EndPoint.Port) : (ushort)0;
			networkInfo.AvailableScanRange = DeviceId.GetDefaultRange(interfaceSettings.NetworkProtocol);

			// Enumerates each device.
			foreach (OfflineDevice offDevice in offlineInterface.Devices)
			{
				NetworkGridDeviceDTO deviceInfo = TransformAndTranslateForOffline(offlineDevice: offDevice, toLevel: toLevel, cultureCode: cultureCode);
				// Grid: Hiding the device doesn't remove resources from the Grid.
				// In this occurrence, device info netInfo was missing
				deviceInfo.Network = networkInfo;
				networkInfo.Devices.Add(deviceInfo);
			}
			return networkInfo;
		}

		private static NetworkGridDeviceDTO TransformAndTranslateForOffline(OfflineDevice offlineDevice, GridLevel toLevel, CultureInfo cultureCode)
		{
			NetworkGridDeviceDTO deviceInfo = new NetworkGridDeviceDTO();
			deviceInfo.Coordinates = offlineDevice.Coordinates;
			deviceInfo.DeviceState = DeviceState.Unchanged;

			// Compute the 'DeviceStateAfterOfflineScan' field.
			if (!offlineDevice.NotFoundInLastOfflineScan)
			{
				int resourcesCount = offlineDevice.Resources.Count();
				int resourcesMatchedInLastOfflineScanCount = offlineDevice.Resources.Where(x => x.MarkedOnlineByUserButNotFoundInLastOfflineScan).Count();
				// A device with no resources has both counts at zero, so it falls into
				// AllResourcesMatching rather than NoMatchingResources. Example: 3 resources with
				// 1 flagged gives SomeResourcesMatching.
				if (resourcesMatchedInLastOfflineScanCount == 0 && resourcesCount > 0)
					deviceInfo.DeviceStateAfterOfflineScan = DeviceStateAfterOfflineScan.DeviceFoundAndNoneOfEnabledResourcesMatched;
				else if (resourcesMatchedInLastOfflineScanCount == resourcesCount)
					deviceInfo.DeviceStateAfterOfflineScan = DeviceStateAfterOfflineScan.DeviceFoundAndAllOfEnabledResourcesMatched;
				else
					deviceInfo.DeviceStateAfterOfflineScan = DeviceStateAfterOfflineScan.DeviceFoundAndSomeOfEnabledResourceMatched;
			}
			else
			{
				deviceInfo.DeviceStateAfterOfflineScan = DeviceStateAfterOfflineScan.DeviceNotFound;
			}

			// Ids sent to the web grid replace ':' with '_'. The Convert methods reverse this, so
			// both sides must use the same two characters.
			deviceInfo.Id = offlineDevice.Coordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar);
			deviceInfo.IsOnLine = offlineDevice.IsOnline;
			deviceInfo.PhysicalShortName = offlineDevice.ModelName;
			deviceInfo.LogicalShortName = offlineDevice.UserDefinedShortName;
			deviceInfo.CalculatedShortName = !string.IsNullOrEmpty(offlineDevice.UserDefinedShortName) ? offlineDevice.UserDefinedShortName : offlineDevice.ModelName;
			deviceInfo.PhysicalName = offlineDevice.LongName;
			deviceInfo.LogicalName = offlineDevice.UserDefinedLongName;
			deviceInfo.CalculatedName = !string.IsNullOrEmpty(offlineDevice.UserDefinedLongName) ? offlineDevice.UserDefinedLongName : offlineDevice.LongName;
			deviceInfo.NetworkAddress = offlineDevice.Coordinates.DeviceId.ToString();
			deviceInfo.AlarmsStatus = AlarmsStatus.NotComputable;
			// Grid boundaries in 3rd level
			deviceInfo.HasParameters = false;
			deviceInfo.HasCommands = false;
			deviceInfo.HasRvd = false;
			deviceInfo.IsNoLink = false;
			if (toLevel == GridLevel.Three)
			{
				// Offline resources are added only at level three and are sorted by address,
				// matching the live grid order.
				// (ResourceFormatter sorts general resources only: the offline ones are sorted by their coordinates.)
				List<OfflineResource> sortedResources = offlineDevice.Resources.OrderBy(resource => resource.Coordinates).ToList();
				foreach (OfflineResource resource in sortedResources)
				{
					NetworkGridResourceDTO resourceInfo = TransformAndTranslateForOffline(resource, culture: cultureCode);
					resourceInfo.Device = deviceInfo;
					deviceInfo.Resources.Add(resourceInfo);
				}
			}
			return deviceInfo;
		}

		private static NetworkGridResourceDTO TransformAndTranslateForOffline(OfflineResource offlineResource, CultureInfo culture)
		{
			NetworkGridResourceDTO resourceInfo = new NetworkGridResourceDTO();

			resourceInfo.Coordinates = offlineResource.Coordinates;
			resourceInfo.AlarmDelay = offlineResource.UserDefinedValues.AlarmDelay;
			resourceInfo.Color = offlineResource.UserDefinedValues.Color;
			resourceInfo.IsUserDefinedAlarmThresholdResource = offlineResource.IsUserDefinedAlarm;
			resourceInfo.UserDefinedAlarmThresholdLow = offlineResource.UserDefinedValues.UserDefinedAlarmThresholdLow;
			resourceInfo.UserDefinedAlarmThresholdHigh = offlineResource.UserDefinedValues.UserDefinedAlarmThresholdHigh;
			resourceInfo.Id = offlineResource.Coordinates.ToString().Replace(WebCoordinatesSeparatorChar, ReplacementChar);
			resourceInfo.IsOnLine = offlineResource.UserDefinedValues.IsOnline;
			resourceInfo.PhysicalName = ResourceFormatterNameForOffline(culture, offlineResource, NamingPriority.LongName);
			resourceInfo.LogicalName = ResourceFormatterNameForOffline(culture, offlineResource, NamingPriority.LongAlias);
			resourceInfo.CalculatedName = ResourceFormatterNameForOffline(culture, offlineResource, NamingPriority.LongAliasThenLongName);
			resourceInfo.PhysicalShortName = ResourceFormatterNameForOffline(culture, offlineResource, NamingPriority.ShortName);
			resourceInfo.LogicalShortName = ResourceFormatterNameForOffline(culture, offlineResource, NamingPriority.ShortAlias);
			resourceInfo.CalculatedShortName = ResourceFormatterNameForOffline(culture, offlineResource, NamingPriority.ShortAliasThenShortName);
			resourceInfo.ResourceCode = offlineResource.Coordinates.ResourceId.ToString();
			resourceInfo.ResourceType = offlineResource.ResourceType;
			// A resource the user has not marked online is never reported as matched, whatever the
			// scan found.
			if (offlineResource.UserDefinedValues.IsOnline)
			{
				resourceInfo.ResourceMatchedAfterOfflineScan = !offlineResource.MarkedOnlineByUserButNotFoundInLastOfflineScan;
			}
			else
			{
				resourceInfo.ResourceMatchedAfterOfflineScan = false;
			}

			return resourceInfo;
		}

		public static string DeviceFormatterInterfaceHardwareTypeForOffline(OfflineInterface offlineInterface, InterfaceSettings settings, string cultureCode, bool includeAddress = false)
		{
			bool channelSM = settings.InterfaceType is SMInterface;
			bool channelOnCOM = settings.InterfaceType is NativeInterface;
			FieldBusCommunicationSettings adapterProfile = offlineInterface.ScanAdapterProfile;
			bool adapterWiFi = (adapterProfile == FieldBusCommunicationSettings.LanAdapterWiFi);
			bool adapterLAN = settings.InterfaceType is LANAdapterInterface;
			bool channelOnPC = settings.InterfaceType is PCInterface;

			if (channelSM)
			{
				string smartModuleName = DictionaryConstants.SMART_MODULE_INTERFACE[cultureCode];
				if (includeAddress)
					return smartModuleName + " " + offlineInterface.ComName;
				else
					return smartModuleName;
			}

			else if (settings.InterfaceType is ModbusTcpIpInterface)
			{
				string formattedString = DictionaryConstants.MODBUS_TCP_INTERFACE[cultureCode];
				if (includeAddress)
				{
					return formattedString + " " + string.Format(@"{0}.{1}.{2}.{3}", offlineInterface.ModbusTcpIpAddress1, offlineInterface.ModbusTcpIpAddress2, offlineInterface.ModbusTcpIpAddress3, offlineInterface.ModbusTcpIpAddress4);
				}
				else
				{
					return formattedString;
				}
			}
			else
			{
				if (adapterLAN)
				{
					string adapterLANName = "";
					if (adapterProfile == FieldBusCommunicationSettings.LanAdapter || adapterProfile == FieldBusCommunicationSettings.LanAdapterWithRadio)
					{
						adapterLANName = DictionaryConstants.LAN_ADAPTER[cultureCode];
					}
					if (adapterWiFi)
						adapterLANName = "LAN Adapter WiFi";
					if (includeAddress)
					{
						string networkAddress = string.Format(@"{0}.{1}.{2}.{3}", offlineInterface.UdpSettingsIpAddress1, offlineInterface.UdpSettingsIpAddress2, offlineInterface.UdpSettingsIpAddress3, offlineInterface.UdpSettingsIpAddress4);
						return adapterLANName + " " + networkAddress;
					}
					else
					{
						return adapterLANName;
					}
				}
				else if (channelOnCOM)
					return "COM";
				else if (channelOnPC)
					return "PC Interface";
				else
					return "Undefined";
			}
		}

		/// <summary>
		/// Calculated names fall back from the user's short name, to the long name, to a translated
		/// or raw resource id, depending on the priority. Logical priorities return the user value
		/// even when it is null or empty.
		/// </summary>
		public static string ResourceFormatterNameForOffline(CultureInfo culture, OfflineResource offlineResource, NamingPriority priority)
		{
			bool userDefinedShortName = !string.IsNullOrEmpty(offlineResource.UserDefinedValues.ShortName);
			bool userDefinedLongName = !string.IsNullOrEmpty(offlineResource.UserDefinedValues.LongName);

			string userDefShortName = offlineResource.UserDefinedValues.ShortName;
			string userDefLongName = offlineResource.UserDefinedValues.LongName;

			string shortName = Translation.ResourceId(culture, offlineResource.Coordinates.ResourceId);
			string devId = offlineResource.Coordinates.ResourceId.ToString();

			switch (priority)
			{
				case NamingPriority.LongName:
					return shortName;

				case NamingPriority.ShortName:
					return devId;

				case NamingPriority.LongAlias:
					return userDefLongName;

				case NamingPriority.ShortAlias:
					return userDefShortName;

				case NamingPriority.ShortAliasThenAliasThenShortName:
					return userDefinedShortName ? userDefShortName : userDefinedLongName ? userDefLongName : devId;

				case NamingPriority.ShortAliasThenAliasThenLongName:
					return userDefinedShortName ? userDefShortName : userDefinedLongName ? userDefLongName : shortName;

				case NamingPriority.ShortAliasThenShortName:
					return userDefinedShortName ? userDefShortName : devId;

				case NamingPriority.LongAliasThenLongName:
					return userDefinedLongName ? userDefLongName : shortName;

				default:
					// Any priority not listed here throws, so new NamingPriority values must be
					// added to this switch.
					throw new ArgumentOutOfRangeException("priority");
			}
		}
	}
}
