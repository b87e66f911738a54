using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// What adding devices does (or would do): the devices added, those replacing a device at the
    /// same coordinates, and those the licence leaves out.
    /// </summary>
    public class LeanAddDevicesResult : LeanResult
    {
        /// <summary>
        /// Adding counts as successful only when at least one device is added or replaced.
        /// </summary>
        public override bool Success => base.Success && AllAffectedDevices.Any();

        public List<LeanDevice> AddedDevices { get; } = new List<LeanDevice>();

        public List<LeanDevice> ReplacedDevices { get; } = new List<LeanDevice>();

        public List<LeanDevice> ExtraLicenseDevices { get; } = new List<LeanDevice>();

        public IEnumerable<LeanDevice> AllAffectedDevices => AddedDevices.Concat(ReplacedDevices);

        public List<(DeviceCoordinates coords, string problem)> CoordinatesWithErrors { get; } =
            new List<(DeviceCoordinates coords, string problem)>();
    }
}
