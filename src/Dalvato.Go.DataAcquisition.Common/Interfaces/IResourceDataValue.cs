using System;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// A readable value tied to a resource on a device, which raises ResourceValueChanged when
    /// updated.
    /// </summary>
    public interface IResourceDataValue : IReadableDataValue, IEquatable<IReadableDataValue>
    {
        /// <summary>
        /// Resource coordinates: the name of the resource followed by the index of the menu. Are compatible with the resource's IDs used in XML printouts.
        /// </summary>
        ResourceCoordinates ResourceCoordinates { get; }

        /// <summary>
        /// The resource given its offset in the device.
        /// </summary>
        IDaResource IDaResource { get; }

        /// <summary>
        /// The device the resources are associated with.
        /// </summary>
        IDaDevice IDaDevice { get; }

        /// <summary>
        /// Occurs when the current value has been updated.
        /// </summary>
        event EventHandler<ResourceDataValueChangedEventArgs> ResourceValueChanged;
    }
}
