using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// The interfaces, devices and resources of a site, by coordinates.
    /// </summary>
    public interface ILogicalSpace<TInterface, TDevice, TResource>
    {
        ReadOnlyList<DeviceCoordinates> DeviceCoordinates { get; }
        ReadOnlyList<TDevice> Devices { get; }
        ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates { get; }
        ReadOnlyList<TInterface> Interfaces { get; }
        ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates { get; }
        ReadOnlyList<TResource> Resources { get; }

        TInterface this[InterfaceCoordinates interfaceCoordinates] { get; }
        TDevice this[DeviceCoordinates deviceCoordinates] { get; }
        TResource this[ResourceCoordinates resourceCoordinates] { get; }

        ReadOnlyList<TDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates);
        ReadOnlyList<TDevice> DeviceCodomain(IEnumerable<DeviceCoordinates> deviceCoordinates);
        ReadOnlyList<TResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates);
        ReadOnlyList<TResource> ResourceCodomain(DeviceCoordinates deviceCoordinates);
        ReadOnlyList<TResource> ResourceCodomain(IEnumerable<ResourceCoordinates> resourceCoordinates);
    }

    /// <summary>
    /// A logical space that can be extended with the elements of another one.
    /// </summary>
    public interface IEditableLogicalSpace<TInterface, TDevice, TResource> : ILogicalSpace<TInterface, TDevice, TResource>
    {
        void ExtendWith(ILogicalSpace<TInterface, TDevice, TResource> extender);
        void ExtendWith(ILogicalSpace<TInterface, TDevice, TResource> extender, bool includeLogical, bool inheritUserDefinedProperties);
    }
}
