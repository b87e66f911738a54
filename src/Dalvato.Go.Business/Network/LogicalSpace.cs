using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// A logical space that keeps one value for each interface, device and resource it knows, by
    /// coordinates. Values are added or replaced with <see cref="Add(InterfaceCoordinates, TInterface)"/>
    /// and its overloads, or through the indexers; an unknown element reads as the default value.
    /// The lists are cached, and rebuilt when an edit ends.
    /// </summary>
    public abstract class LogicalSpace<TInterface, TDevice, TResource> : ILogicalSpace<TInterface, TDevice, TResource>, IEditable
    {
        protected readonly Dictionary<InterfaceCoordinates, TInterface> _interfaceDictionary = new Dictionary<InterfaceCoordinates, TInterface>();
        protected readonly Dictionary<DeviceCoordinates, TDevice> _deviceDictionary = new Dictionary<DeviceCoordinates, TDevice>();
        protected readonly Dictionary<ResourceCoordinates, TResource> _resourceDictionary = new Dictionary<ResourceCoordinates, TResource>();

        private ReadOnlyList<InterfaceCoordinates> _interfaceCoordinates;
        private ReadOnlyList<DeviceCoordinates> _deviceCoordinates;
        private ReadOnlySortedList<ResourceCoordinates> _resourceCoordinates;

        public virtual TInterface this[InterfaceCoordinates interfaceCoordinates]
        {
            get => _interfaceDictionary.TryGetValue(interfaceCoordinates, out var value) ? value : default(TInterface);
            set => Add(interfaceCoordinates, value);
        }

        public virtual TDevice this[DeviceCoordinates deviceCoordinates]
        {
            get => _deviceDictionary.TryGetValue(deviceCoordinates, out var value) ? value : default(TDevice);
            set => Add(deviceCoordinates, value);
        }

        public virtual TResource this[ResourceCoordinates resourceCoordinates]
        {
            get => _resourceDictionary.TryGetValue(resourceCoordinates, out var value) ? value : default(TResource);
            set => Add(resourceCoordinates, value);
        }

        public ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates => _interfaceCoordinates ?? (_interfaceCoordinates = new ReadOnlyList<InterfaceCoordinates>(_interfaceDictionary.Keys));

        public ReadOnlyList<DeviceCoordinates> DeviceCoordinates => _deviceCoordinates ?? (_deviceCoordinates = new ReadOnlyList<DeviceCoordinates>(_deviceDictionary.Keys));

        public ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates => _resourceCoordinates ?? (_resourceCoordinates = new ReadOnlySortedList<ResourceCoordinates>(_resourceDictionary.Keys));

        public ReadOnlyList<TInterface> Interfaces => new ReadOnlyList<TInterface>(_interfaceDictionary.Values);

        public ReadOnlyList<TDevice> Devices => new ReadOnlyList<TDevice>(_deviceDictionary.Values);

        public ReadOnlyList<TResource> Resources => new ReadOnlyList<TResource>(_resourceDictionary.Values);

        public bool IsEditing { get; private set; }

        public void Add(InterfaceCoordinates coordinates, TInterface value)
        {
            _interfaceDictionary[coordinates] = value;
            Changed();
        }

        public void Add(DeviceCoordinates coordinates, TDevice value)
        {
            _deviceDictionary[coordinates] = value;
            Changed();
        }

        public void Add(ResourceCoordinates coordinates, TResource value)
        {
            _resourceDictionary[coordinates] = value;
            Changed();
        }

        public ReadOnlyList<TDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates)
            => new ReadOnlyList<TDevice>(_deviceDictionary.Where(p => p.Key.InterfaceCoordinates.Equals(interfaceCoordinates)).Select(p => p.Value));

        public ReadOnlyList<TDevice> DeviceCodomain(IEnumerable<DeviceCoordinates> deviceCoordinates)
            => new ReadOnlyList<TDevice>(deviceCoordinates.Distinct().Where(_deviceDictionary.ContainsKey).Select(c => _deviceDictionary[c]));

        public ReadOnlyList<TResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates)
            => new ReadOnlyList<TResource>(_resourceDictionary.Where(p => p.Key.InterfaceCoordinates.Equals(interfaceCoordinates)).Select(p => p.Value));

        public ReadOnlyList<TResource> ResourceCodomain(DeviceCoordinates deviceCoordinates)
            => new ReadOnlyList<TResource>(_resourceDictionary.Where(p => p.Key.DeviceCoordinates.Equals(deviceCoordinates)).Select(p => p.Value));

        public ReadOnlyList<TResource> ResourceCodomain(IEnumerable<ResourceCoordinates> resourceCoordinates)
            => new ReadOnlyList<TResource>(resourceCoordinates.Distinct().Where(_resourceDictionary.ContainsKey).Select(c => _resourceDictionary[c]));

        /// <summary>
        /// Opens an edit; gives whether one was already open.
        /// </summary>
        public bool BeginEdit()
        {
            var wasEditing = IsEditing;
            IsEditing = true;
            return wasEditing;
        }

        public void EndEdit()
        {
            IsEditing = false;
            Invalidate();
        }

        private void Changed()
        {
            if (!IsEditing)
                Invalidate();
        }

        private void Invalidate()
        {
            _interfaceCoordinates = null;
            _deviceCoordinates = null;
            _resourceCoordinates = null;
        }
    }
}
