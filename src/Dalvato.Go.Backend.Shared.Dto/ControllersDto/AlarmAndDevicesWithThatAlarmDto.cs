using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// One alarm together with the devices that have it assigned.
    /// </summary>
    public class AlarmAndDevicesWithThatAlarmDto
    {
        /// <summary>
        /// Device Custom name + coordinates (a; a000; Device)
        /// </summary>
        public List<string> Devices { get; set; }
        public string AlarmId { get; set; }
        public string AlarmName { get; set; }
    }
}
