/*
 * Pairs session coordinates with a command identifier string; both properties are settable and
 * start null.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class DeviceParametersCommandRequestDto
    {
        public DeviceParametersSessionCoordinatesDto SessionCoordinates { get; set; }
        public string CommandId { get; set; }
    }
}
