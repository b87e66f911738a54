using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// The elements of a hierarchy seen through the general interfaces.
    /// </summary>
    public interface IGeneralLogicalSpace
    {
        ReadOnlyList<DeviceCoordinates> DeviceCoordinates { get; }
        ReadOnlyList<IGeneralDevice> Devices { get; }
        ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates { get; }
        ReadOnlyList<IGeneralNetwork> Interfaces { get; }
        SiteProjection OnLine { get; }
        ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates { get; }
        ReadOnlyList<IGeneralResource> Resources { get; }

        IGeneralNetwork this[InterfaceCoordinates interfaceCoordinates] { get; }
        IGeneralDevice this[DeviceCoordinates deviceCoordinates] { get; }
        IGeneralResource this[ResourceCoordinates resourceCoordinates] { get; }

        ReadOnlyList<IGeneralDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates);
        ReadOnlyList<IGeneralResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates);
        ReadOnlyList<IGeneralResource> ResourceCodomain(DeviceCoordinates deviceCoordinates);
    }
}
