/*
 * Carries a request to run one command, identified by device, command and action string ids.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class ActionCommandInvocationDto
    {
        public string Exec { get; set; }
        public string DeviceId { get; set; }
        public string CommandId { get; set; }
        public string ActionId { get; set; }
    }
}
