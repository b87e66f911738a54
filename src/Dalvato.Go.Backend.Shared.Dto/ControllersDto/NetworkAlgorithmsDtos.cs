/*
 * Payloads for the algorithms page: the site view sent on load, and on save the posted site plus a
 * separate list of devices.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
	public class NetworkAlgorithmsDto
	{
		public NetworkGridSiteDto Site { get; set; }
	}

	public class NetworkAlgorithmsSaveDto
	{
		public NetworkGridPostedSiteDto Site { get; set; }
		public List<NetworkGridDeviceDto> NotModifiedDevicesOnTheOnlyOneAlgorithmNetwork { get; set; }
	}
}
