/*
 * Adapts a CompactSite to IGeneralLogicalSpace by forwarding every member to the wrapped site.
 * Coordinate lists, OnLine and the indexers return the site's values directly. Entity lists and
 * codomain queries wrap the site's results in a new ReadOnlyList typed to the general interfaces.
 */
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Network
{
    public class CompactSiteAsLogicalSpace : IGeneralLogicalSpace
    {
        /// <summary>
        /// The only state, set once by the constructor and read by every member, so the adapter
        /// reflects the site's current contents.
        /// </summary>
        private readonly CompactSite _site;

        public ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates => _site.InterfaceCoordinates;
        public ReadOnlyList<DeviceCoordinates> DeviceCoordinates => _site.DeviceCoordinates;
        public ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates => _site.ResourceCoordinates;
        /// <summary>
        /// Each read builds a new ReadOnlyList, so repeated reads return distinct wrapper
        /// instances.
        /// </summary>
        public ReadOnlyList<IGeneralResource> Resources => new ReadOnlyList<IGeneralResource>(_site.Resources);
        public ReadOnlyList<IGeneralNetwork> Interfaces  => new ReadOnlyList<IGeneralNetwork>(_site.Interfaces);
        public ReadOnlyList<IGeneralDevice> Devices => new ReadOnlyList<IGeneralDevice>(_site.Devices);
        public SiteProjection OnLine => _site.OnLine;

        public IGeneralNetwork this[InterfaceCoordinates interfaceCoordinates] => _site[interfaceCoordinates];
        public IGeneralDevice this[DeviceCoordinates deviceCoordinates] => _site[deviceCoordinates];
        public IGeneralResource this[ResourceCoordinates resourceCoordinates] => _site[resourceCoordinates];

        /// <summary>
        /// Each codomain overload passes its argument unchanged to the matching CompactSite method
        /// and wraps the result like the lists above.
        /// </summary>
        public ReadOnlyList<IGeneralDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates) => new ReadOnlyList<IGeneralDevice>(_site.DeviceCodomain(interfaceCoordinates));
        public ReadOnlyList<IGeneralDevice> DeviceCodomain(IEnumerable<DeviceCoordinates> deviceCoordinates) => new ReadOnlyList<IGeneralDevice>(_site.DeviceCodomain(deviceCoordinates));
        public ReadOnlyList<IGeneralResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates) => new ReadOnlyList<IGeneralResource>(_site.ResourceCodomain(interfaceCoordinates));
        public ReadOnlyList<IGeneralResource> ResourceCodomain(DeviceCoordinates deviceCoordinates) => new ReadOnlyList<IGeneralResource>(_site.ResourceCodomain(deviceCoordinates));
        public ReadOnlyList<IGeneralResource> ResourceCodomain(IEnumerable<ResourceCoordinates> resourceCoordinates) => new ReadOnlyList<IGeneralResource>(_site.ResourceCodomain(resourceCoordinates));

        public CompactSiteAsLogicalSpace(CompactSite site)
        {
            _site = site;
        }
    }
}
