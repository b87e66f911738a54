namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// Names a device parameters session: the session id and the device's coordinates text.
    /// </summary>
    public class DeviceParametersSessionCoordinatesDto
    {
        public string DeviceParameterSessionId { get; set; }
        public string DeviceCoordinates { get; set; }
    }
}
