/*
 * Holds a compact, flat view of a site. Interfaces, devices and resources each sit in their own
 * list, and the extension methods recover the members of one device or interface by comparing
 * coordinate strings. Short JSON names on CompactResourceDto keep each resource's output small. An
 * interface's nested device list and loop data are left out of the JSON when they are null.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Network
{
	public class CompactDeviceDto
	{
		public string Name { get; set; }
		public string ModelName { get; set; }
		public string UserDefinedLongName { get; set; }
		public DeviceIdDto DeviceId { get; set; }
		public DeviceCoordinatesDto Coordinates { get; set; }
		public bool IsNoLink { get; set; }
		public List<CompactResourceDto> Resources { get; set; }
		public bool AreOperationUnsafe { get; set; }
	}

	/// <summary>
	/// When Devices or Physical is null it is omitted from the JSON, so an interface can be sent
	/// without its devices or loop data.
	/// </summary>
	public class CompactInterfaceDto
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string HardwareType { get; set; }
		public InterfaceCoordinatesDto Coordinates { get; set; }
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public List<CompactDeviceDto> Devices { get; set; }
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public PhysicalCompactInterfaceDto Physical { get; set; }
	}

	/// <summary>
	/// Loop timing is kept both as raw text and as display text, next to an integer loop count.
	/// </summary>
	public class PhysicalCompactInterfaceDto
	{
		public string EstimatedLoopTime { get; set; }
		public string EstimatedLoopTimeFormatted { get; set; }
		public int LoopCount { get; set; }
	}

	/// <summary>
	/// Several properties get short JSON names: Coordinates is written as "Coords", Category as
	/// "Cat" and ResourceType as "Type". ValueFormatted is written as "Value" and dropped when
	/// null.
	/// </summary>
	public class CompactResourceDto
	{
		public decimal Index { get; set; }

		[JsonProperty("LongAliasName")]
		public string Name_LongAliasThenLongName { get; set; }
		[JsonProperty("ShortAlias")]
		public string Name_ShortAlias { get; set; }

		[JsonProperty("Coords")]
		public ResourceCoordinatesDto Coordinates { get; set; }
		[JsonProperty("Type")]
		public int ResourceType { get; set; }
		[JsonProperty("Cat")]
		public int Category { get; set; }
		[JsonProperty("UdColor")]
		public string UserDefinedColor { get; set; }
		[JsonProperty(PropertyName = "Value", NullValueHandling = NullValueHandling.Ignore)]
		public string ValueFormatted { get; set; }
	}

	/// <summary>
	/// Keeps its three lists side by side rather than nested; the extension methods below rebuild
	/// the interface-to-device and device-to-resource links.
	/// </summary>
	public class SiteProjectionDto
	{
		public List<CompactInterfaceDto> Interfaces { get; set; }
		public List<CompactDeviceDto> Devices { get; set; }
		public List<CompactResourceDto> Resources { get; set; }
	}

	public static class SiteProjectionExtension
	{
		/// <summary>
		/// Returns, as a new list, every resource whose device coordinate string equals that of the
		/// given device. If none match, the list is empty. It throws if Resources, any resource's
		/// Coordinates, or the argument is null.
		/// </summary>
		public static List<CompactResourceDto> ResourceCodomain(this SiteProjectionDto projection, DeviceCoordinatesDto deviceCoordinates)
		{
			return projection.Resources.Where(x => x.Coordinates.DeviceCoordinatesString == deviceCoordinates.DeviceCoordinatesString).ToList();
		}

		/// <summary>
		/// Applies the same filter at interface level. Because it compares the interface coordinate
		/// string, it collects the resources of all devices on that interface.
		/// </summary>
		public static List<CompactResourceDto> ResourceCodomain(this SiteProjectionDto projection, InterfaceCoordinatesDto interfaceCoordinates)
		{
			return projection.Resources.Where(x => x.Coordinates.InterfaceCoordinatesString == interfaceCoordinates.InterfaceCoordinatesString).ToList();
		}

		/// <summary>
		/// Returns the devices whose coordinates carry the given interface coordinate string.
		/// ToList evaluates the filter at once, so adding to Devices later does not change the
		/// result.
		/// </summary>
		public static List<CompactDeviceDto> DeviceCodomain(this SiteProjectionDto projection, InterfaceCoordinatesDto interfaceCoordinates)
		{
			return projection.Devices.Where(x => x.Coordinates.InterfaceCoordinatesString == interfaceCoordinates.InterfaceCoordinatesString).ToList();
		}
	}
}
