/*
 * Pairs device coordinates, kept as a string, with the device name.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class SettingsAlarmsActionsDeviceCoordinatesAndNameDto
    {
        public string DeviceCoordinates { get; set; }
        public string DeviceName { get; set; }
    }
}
