/*
 * Records the outcome of a device removal forecast: the devices that would be removed and the
 * coordinates refused with reasons.
 */
using Dalvato.Go.BusinessObjects.Ids;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Lean
{
    public class LeanRemoveDevicesResult : LeanResult
    {
        /// <summary>
        /// Succeeds only if the base result succeeds and at least one device is removed.
        /// </summary>
        public override bool Success => base.Success && RemovedDevices.Count > 0;

        // successfully removed devices
        public List<LeanDevice> RemovedDevices { get; } = new List<LeanDevice>();

        // cannot be removed
        public List<(DeviceCoordinates coords, string problem)> CoordinatesWithErrors { get; } =
            new List<(DeviceCoordinates coords, string problem)>();
    }
}
