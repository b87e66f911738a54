/*
 * Pairs session coordinates with a parameter-instance list; neither is initialized, so both stay
 * null until assigned.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Parameters;
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class DeviceParametersReadDto
    {
        public DeviceParametersSessionCoordinatesDto SessionCoordinates { get; set; }
        public List<DeviceParameterAbstractInstanceDto> Parameters { get; set; }
    }
}
