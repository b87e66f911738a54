using System.Collections.Generic;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Discovery
{
    /// <summary>
    /// Compares a detected site (the new hierarchy) with an original one (the old hierarchy) and gives the
    /// <see cref="ComparisonStatus"/> of each interface, device and resource. Without an original site every
    /// detected item is New.
    /// </summary>
    public sealed class DiscoveryComparison
    {
        private readonly Dictionary<InterfaceCoordinates, ComparisonStatus> _interfaces = new Dictionary<InterfaceCoordinates, ComparisonStatus>();
        private readonly Dictionary<DeviceCoordinates, ComparisonStatus> _devices = new Dictionary<DeviceCoordinates, ComparisonStatus>();
        private readonly Dictionary<ResourceCoordinates, ComparisonStatus> _resources = new Dictionary<ResourceCoordinates, ComparisonStatus>();

        public DiscoveryComparison(CompactSite detectedSite, CompactSite originalSite)
        {
            DetectedSite = detectedSite;
            OriginalSite = originalSite;
            if (originalSite == null)
            {
                MergedSite = detectedSite;
            }
            else
            {
                // Detected items first; the original's items missing from the detection are added.
                MergedSite = detectedSite.DeepClone();
                MergedSite.BeginEdit();
                MergedSite.ExtendWith(originalSite, true, false);
                MergedSite.EndEdit();
            }

            foreach (CompactInterface @interface in MergedSite.Interfaces)
                _interfaces[@interface.Coordinates] = Compare(detectedSite[@interface.Coordinates], originalSite?[@interface.Coordinates], (d, o) => true);
            foreach (CompactDevice device in MergedSite.Devices)
                _devices[device.Coordinates] = Compare(detectedSite[device.Coordinates], originalSite?[device.Coordinates], (d, o) => d.ModelName == o.ModelName);
            foreach (CompactResource resource in MergedSite.Resources)
                _resources[resource.Coordinates] = Compare(detectedSite[resource.Coordinates], originalSite?[resource.Coordinates], (d, o) => d.ResourceType == o.ResourceType);
        }

        public CompactSite DetectedSite { get; }

        public CompactSite OriginalSite { get; }

        /// <summary>
        /// The detected site together with the original site's items that were not detected.
        /// </summary>
        public CompactSite MergedSite { get; }

        public ComparisonStatus this[InterfaceCoordinates coordinates] => coordinates != null && _interfaces.TryGetValue(coordinates, out ComparisonStatus status) ? status : ComparisonStatus.None;

        public ComparisonStatus this[DeviceCoordinates coordinates] => coordinates != null && _devices.TryGetValue(coordinates, out ComparisonStatus status) ? status : ComparisonStatus.None;

        public ComparisonStatus this[ResourceCoordinates coordinates] => coordinates != null && _resources.TryGetValue(coordinates, out ComparisonStatus status) ? status : ComparisonStatus.None;

        private static ComparisonStatus Compare<T>(T detected, T original, System.Func<T, T, bool> unchanged) where T : class
        {
            if (detected == null)
                return original == null ? ComparisonStatus.None : ComparisonStatus.NotDetected;
            if (original == null)
                return ComparisonStatus.New;
            return unchanged(detected, original) ? ComparisonStatus.Unchanged : ComparisonStatus.Changed;
        }
    }
}
