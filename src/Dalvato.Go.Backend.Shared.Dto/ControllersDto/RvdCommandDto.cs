/*
 * Carries an Rvd command made of a web folder, device coordinates as a string, and an event name
 * and code.
 */
namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class RvdCommandDto
    {
        public string RvdWebFolder { get; set; }
        public string DeviceCoordinatesString { get; set; }
        public string EventName { get; set; }
        public int EventCode { get; set; }
    }
}
