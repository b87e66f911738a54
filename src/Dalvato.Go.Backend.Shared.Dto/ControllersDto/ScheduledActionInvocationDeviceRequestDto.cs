/*
 * Names an interface and an argument by string id for a scheduled action.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class ScheduledActionInvocationDeviceRequestDto
    {
        public string InterfaceId { get; set; }
        public string ArgumentId { get; set; }
    }
}
