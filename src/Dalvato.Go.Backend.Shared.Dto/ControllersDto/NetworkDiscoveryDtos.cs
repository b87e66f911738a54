/*
 * Payloads for network discovery: per family, a discovery state for each low address, and the
 * scanned site.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
	public class NetworkDiscoveryDiscoveryFamilyDto
	{
		/// <summary>
		/// The states take the integers 0 to 4 in declaration order; for example, DeviceFound is 2.
		/// Json.NET writes them as these numbers by default.
		/// </summary>
		public enum DiscoveryStateEnum
		{
			None,
			ToBeScanned,
			DeviceFound,
			ResourcesFound,
			Missed
		}

		public int Family { get; set; }
		public bool IsEmpty { get; set; }
		/// <summary>
		/// One entry for each low address, pairing the integer address with its discovery state.
		/// </summary>
		public List<IdNameDto<int, DiscoveryStateEnum>> StatesByLowAddress { get; set; }
	}

	public class NetworkDiscoveryScanResultDto
	{
		public NetworkGridSiteDto Site { get; set; }
	}
}
