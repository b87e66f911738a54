/*
 * Collects the outcome of one auto-discovery batch: devices identified with their mask and poly
 * numbers, devices to retry with their communication details, and devices to remove; Nothing is
 * true when all three lists are empty.
 */
using System.Collections.Generic;

using Dalvato.Go.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Supervisor.AutoDiscovery
{
    public class AutoDiscoveryBatchResult
    {
        public bool Nothing => Identified.Count + Remove.Count + ToRetry.Count == 0;
        public List<(DeviceCoordinates, int mask, int poly)> Identified { get; } = new List<(DeviceCoordinates, int, int)>();
        public List<(DeviceCoordinates, CommunicationInformation)> ToRetry { get; } = new List<(DeviceCoordinates, CommunicationInformation)>();
        public List<DeviceCoordinates> Remove { get; } = new List<DeviceCoordinates>();
    }
}
