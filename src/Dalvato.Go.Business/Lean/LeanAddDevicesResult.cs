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

        /// <summary>
        /// A device the driver for whose model could not be found.
        /// </summary>
        public bool IsDriverMissing { get; set; }

        /// <summary>
        /// Records a device that could not be added: its coordinates with the problem, as a
        /// non-blocking problem, with the further non-blocking and blocking problems given.
        /// </summary>
        public void AddProblem(DeviceCoordinates coordinates, string problem, IEnumerable<string> nonBlockingProblems = null, IEnumerable<string> blockingProblems = null)
        {
            CoordinatesWithErrors.Add((coordinates, problem));
            NonBlockingProblems.Add(problem);
            if (nonBlockingProblems != null)
                NonBlockingProblems.AddRange(nonBlockingProblems);
            if (blockingProblems != null)
                BlockingProblems.AddRange(blockingProblems);
        }
    }
}
