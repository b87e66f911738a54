/*
 * Payloads for the commands page. CommandsDto carries the filter commands and the site through the
 * two interfaces it implements. CommandExecutionRequestDto names one command id and a list of
 * device ids.
 */
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
	public class CommandsDto : INetworkFilterCommandsDto, INetworkGridSiteDto
	{
		public NetworkFilterCommandsDto NetworkFilterCommands { get; set; }
		public NetworkGridSiteDto Site { get; set; }
	}

	public class CommandExecutionRequestDto
	{
		public string CommandId { get; set; }
		public List<string> DeviceIds { get; set; }
	}
}
