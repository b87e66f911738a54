/*
 * Keeps one shared runtime-info object per device and per network interface, in two concurrent
 * dictionaries keyed by their coordinates. Callers reach entries through GetOrCreate or the
 * indexers, which add a fresh entry the first time a key is read. Set replaces whatever is stored
 * for a key, and the listing methods return snapshot lists of the live entries.
 */
using System.Collections.Concurrent;
using Dalvato.Go.BusinessObjects.Ids;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Lean
{
    public sealed class NetworkAndDevicesRuntimeRegister
    {
        private readonly ConcurrentDictionary<InterfaceCoordinates, LeanNetworkInterfaceRuntimeInfo> _networkRegister
            = new ConcurrentDictionary<InterfaceCoordinates, LeanNetworkInterfaceRuntimeInfo>();

        private readonly ConcurrentDictionary<DeviceCoordinates, LeanDeviceRuntimeInfo> _deviceRegister
            = new ConcurrentDictionary<DeviceCoordinates, LeanDeviceRuntimeInfo>();

        public LeanDeviceRuntimeInfo GetOrCreate(DeviceCoordinates coordinates)
        {
            // GetOrAdd keeps a single entry per coordinates, so racing callers all receive the
            // registered instance.
            return _deviceRegister.GetOrAdd(coordinates, key => new LeanDeviceRuntimeInfo(key));
        }

        public LeanNetworkInterfaceRuntimeInfo GetOrCreate(InterfaceCoordinates coordinates)
        {
            // Unlike the device overload, the new interface info is built without its key, so it
            // carries no coordinates of its own.
            return _networkRegister.GetOrAdd(coordinates, key => new LeanNetworkInterfaceRuntimeInfo());
        }

        public IEnumerable<LeanDeviceRuntimeInfo> GetDevicesRuntimeInfo()
        {
            // ToList copies the values into a new list so callers can enumerate while other
            // threads add or remove entries; the items are still the registered instances, so
            // changes to them are seen by every holder.
            return _deviceRegister.Values.ToList();
        }

        public IEnumerable<LeanNetworkInterfaceRuntimeInfo> GetNetworksRuntimeInfo()
        {
            return _networkRegister.Values.ToList();
        }

        public void Remove(DeviceCoordinates coordinates)
        {
            // Removing absent coordinates does nothing; a later read through GetOrCreate or the
            // indexer recreates a blank entry.
            _deviceRegister.TryRemove(coordinates, out _);
        }

        public LeanDeviceRuntimeInfo Set(DeviceCoordinates coordinates, LeanDeviceRuntimeInfo value)
        {
            // The update delegate ignores oldValue, so the given value always replaces the stored
            // one and is returned.
            return _deviceRegister.AddOrUpdate(coordinates, value, (key, oldValue) => value);
        }

        public LeanNetworkInterfaceRuntimeInfo Set(InterfaceCoordinates coordinates, LeanNetworkInterfaceRuntimeInfo value)
        {
            return _networkRegister.AddOrUpdate(coordinates, value, (key, oldValue) => value);
        }

        public LeanDeviceRuntimeInfo this[DeviceCoordinates coordinates]
        {
            // Reading a missing key adds an entry as a side effect.
            get => GetOrCreate(coordinates);
            set => Set(coordinates, value);
        }

        public LeanNetworkInterfaceRuntimeInfo this[InterfaceCoordinates coordinates]
        {
            get => GetOrCreate(coordinates);
            set => Set(coordinates, value);
        }

        /// <summary>
        /// Unlike GetOrCreate, this lookup never adds; a missing key yields null.
        /// </summary>
        private LeanDeviceRuntimeInfo Get(DeviceCoordinates coordinates)
        {
            if (!_deviceRegister.TryGetValue(coordinates, out LeanDeviceRuntimeInfo result))
            {
                return null;
            }
            return result;
        }
        private LeanNetworkInterfaceRuntimeInfo Get(InterfaceCoordinates coordinates)
        {
            if (!_networkRegister.TryGetValue(coordinates, out LeanNetworkInterfaceRuntimeInfo result))
            {
                return null;
            }
            return result;
        }
    }
}
