/*
 * Payloads for the energy page. On load it sends a site projection, the selected resources and a
 * period setting as text; on save it sends back the selected resources and the registration
 * interval as text.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
	public class NetworkEnergyDto
	{
		public SiteProjectionDto SiteProjection { get; set; }
		public List<ResourceCoordinatesDto> SelectedResources { get; set; }
		public string GenericSettingsHistoricalEnergySavingPeriod { get; set; }
	}

	public class NetworkEnergySaveDto
	{
		public List<ResourceCoordinatesDto> SelectedResources { get; set; }
		public string RegistrationIntervalText { get; set; }
	}
}
