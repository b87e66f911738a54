/*
 * A start or stop command with an optional AcquisitionRestartMinutes value that stays null when
 * none is given.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
	public class ToolsStartStopCommandDto
	{
		public bool IsStartCommand { get; set; }
		public int? AcquisitionRestartMinutes { get; set; }
	}
}
