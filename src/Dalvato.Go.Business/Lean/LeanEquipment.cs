/*
 * Holds one equipment's configuration as a keyed set of devices and a list of network definitions,
 * and answers lookups and "what would happen" forecasts over them without changing them. Devices
 * live in a concurrent dictionary keyed by device coordinates, and a sorted list of them is cached
 * until an add or remove clears it. Most mutations and the cached list are guarded by the single
 * `_synch` lock. The forecast methods read the current devices through `GetDevices` and fill
 * result objects, so callers can inspect replacements, license overflow and errors before applying
 * anything.
 */
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Common.Serialization;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// The snapshot of configuration of an equipment, from a general point of view. More than a data model, actually.
    /// </summary>
    [DataContract]
    public sealed class LeanEquipment: IDeepCloneable<LeanEquipment>, ISurrogateId
    {
        public LeanEquipment()
        {
            // Stamped in UTC at construction, so two equipments built at different moments are
            // unequal even with the same id and devices.
            CreationTime = DateTime.UtcNow;
        }

        [DataMember(Name = "creationTime", Order = 1)]
        public DateTime? CreationTime { get; set; }

        [DataMember(Name = "id", Order = 0)]
        public int Id { get; set; }

        public object IdSurrogate
        {
            get => Id;
            // Unboxing cast: a value that is not a boxed int throws InvalidCastException.
            set => Id = (int) value;
        }
        
        public static bool operator !=(LeanEquipment x, LeanEquipment y)
        {
            return !(x == y);
        }

        public static bool operator ==(LeanEquipment x, LeanEquipment y)
        {
            // When x is null, the result is just whether y is null too; otherwise it defers to the
            // instance Equals.
            return x?.Equals(y) ?? Equals(y, null);
        }

        public void AddDevice(LeanDevice device)
        {
            lock (_synch)
            {
                // TryAdd keeps the device already at those coordinates, so a duplicate is silently
                // ignored rather than replacing it.
                DeviceDictionary.TryAdd(device.Coordinates, device);
                InvalidateReadOnlyList();
            }
        }

        public void AddDevices(IList<LeanDevice> devices)
        {
            lock (_synch) 
            {
                foreach (var d in devices)
                {
                    DeviceDictionary.TryAdd(d.Coordinates, d);
                }

                // The sorted cache is cleared once after the whole batch rather than per device.
                InvalidateReadOnlyList();
            }
        }

        public void AddNetwork(LeanNetworkDefinition network)
        {
            lock (_synch)
            {
                // A network whose coordinates are already present is ignored, so each coordinate
                // holds at most one network.
                if (Networks.Any(n => n.Coordinates == network.Coordinates))
                {
                    return;
                }

                Networks.Add(network);
            }
        }

        /// <summary>
        /// True when no physical network with settings concords with the given settings, ignoring
        /// networks whose coordinates are in `except`; e.g. a physical network at 2 that concords
        /// makes it false unless 2 is passed in `except`. Null entries in `except` are skipped.
        /// </summary>
        public bool AreSettingsCompatible(InterfaceSettings settings, params InterfaceCoordinates[] except)
        {
            return Networks.All(p => 
                except.Any(x => x != null && p.Coordinates.Equals(x)) ||
                p.IsPhysical == false ||
                p.Settings == null ||
                !p.Settings.ConcordsWith(settings));
        }

        public object Clone()
        {
            return DeepClone();
        }

        public LeanEquipment DeepClone()
        {
            // The memberwise copy still shares the device dictionary and the cached list with
            // this instance; the networks list is copied and the devices are replaced below.
            if (!(MemberwiseClone() is LeanEquipment clone))
            {
                return null;
            }

            // A new list holds the same network definition objects; only the list itself is
            // separate from this instance.
            lock (_synch)
            {
                clone._networks = _networks == null ? null : new List<LeanNetworkDefinition>(_networks);
            }

            if (_deviceDictionary == null)
            {
                return clone;
            }

            lock (_synch)
            {
                // Assigning through DeviceSetter gives the clone its own dictionary filled with
                // deep copies, in sorted order.
                clone.DeviceSetter = GetDevices().Select(d => d.DeepClone()).ToList();
            }

            return clone;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LeanEquipment);
        }

        public bool Equals(LeanEquipment other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (GetType() != other.GetType())
            {
                return false;
            }

            if (!Equals(Id, other.Id))
            {
                return false;
            }

            if (!Equals(CreationTime, other.CreationTime))
            {
                return false;
            }

            // Networks are not part of equality; only id, creation time and the device sets are
            // compared.
            if (!(DeviceDictionary.HasTheSameElementsOf(other.DeviceDictionary)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the lowest interface number from 1 upward not used by any network; e.g. networks
        /// at 1, 2 and 4 yield 3.
        /// </summary>
        public InterfaceCoordinates FirstAvailableInterfaceCoordinates()
        {
            var n = 1;
            var candidateAddress = new InterfaceCoordinates(1);
            while (Networks.Select(nn => nn.Coordinates).Contains(candidateAddress))
            {
                candidateAddress = new InterfaceCoordinates(++n);
            }

            return candidateAddress;
        }

        /// <summary>
        /// Pure forecast: nothing is added. A device whose coordinates already exist is reported as
        /// a non-blocking problem and listed as a replacement, otherwise as an addition.
        /// </summary>
        public LeanAddDevicesResult ForecastAddDevices(List<LeanDevice> devices)
        {
            var result = new LeanAddDevicesResult();
            foreach (var device in devices)
            {
                var c = device.Coordinates;
                var dd = GetDevices().Any(d => d.Coordinates == c);
                if (dd)
                {
                    var problem = $"Device at coordinates '{c}' already exists.";
                    result.NonBlockingProblems.Add(problem);
                }

                if (dd)
                {
                    result.ReplacedDevices.Add(device);
                }
                else
                {
                    result.AddedDevices.Add(device);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds new devices from a template for each requested id and sorts them into added,
        /// replaced or over-license groups without touching the equipment.
        /// </summary>
        public LeanAddDevicesResult ForecastAddDevices(CreateAndAddDevicesArguments arguments)
        {
            var result = new LeanAddDevicesResult();
            var maximumLicensedDevices = LicensePermissions.Instance.GetPermission(LeanOutcomeSimplePermission.CreatedDevices)
                .EvaluateOn(LicenseWrapper.LicenseOnly);
            
            // Only real devices count towards the license: virtual devices and those on the
            // algorithms or system interfaces are excluded.
            var deviceCount = GetDevices().Count(d => d.IsVirtual == false && 
                                                  d.Coordinates.InterfaceCoordinates != InterfaceCoordinates.AlgorithmsInterfaceCoordinates &&
                                                  d.Coordinates.InterfaceCoordinates != InterfaceCoordinates.SystemInterfaceCoordinates);

            foreach (var deviceId in arguments.DeviceIds)
            {
                // The device's coordinates are formed by combining the interface coordinates with
                // the device id.
                var c = arguments.InterfaceCoordinates + deviceId;

                var dd = GetDevices().Any(d => d.Coordinates == c);

                if (dd)
                {
                    var problem = $"Device at coordinates '{c}' already exists.";
                    result.NonBlockingProblems.Add(problem);
                }

                var device = new LeanDevice
                {
                    Coordinates = c,
                    Template = arguments.SourceTemplate.DeepClone(),
                    OriginalTemplateId = arguments.SourceTemplate.Id
                };

                // Each device gets its own template copy with a fresh id, while OriginalTemplateId
                // keeps the link to the source template.
                device.Template.Id = Guid.NewGuid();
                
                // The overriding communication is copied in only when it differs from the
                // template's own.
                if (arguments.OverriddenCommunication != null && 
                    !object.Equals(device.Template.Communication, arguments.OverriddenCommunication))
                {
                    device.Template.Communication = arguments.OverriddenCommunication.DeepClone();
                }

                // Replacements do not raise the licensed count, since they take the place of an
                // existing device.
                if (dd)
                {
                    result.ReplacedDevices.Add(device);
                }
                else
                {
                    ++deviceCount;
                    // E.g. a limit of 10 with 9 counted: the first new device makes 10 and is
                    // added, the next makes 11 and goes to ExtraLicenseDevices with an error.
                    if (deviceCount > maximumLicensedDevices)
                    {
                        var problem = $"Device at '{c}' cannot be added: your have license for {maximumLicensedDevices} devices.";
                        result.CoordinatesWithErrors.Add((device.Coordinates, problem));
                        result.NonBlockingProblems.Add(problem);
                        result.ExtraLicenseDevices.Add(device);
                        continue;
                    }

                    result.AddedDevices.Add(device);
                }
            }

            return result;
        }

        public LeanRemoveDevicesResult ForecastRemoveDevices(IEnumerable<DeviceCoordinates> coordinatesSet)
        {
            var result = new LeanRemoveDevicesResult();
            // Materialised once so the input is enumerated a single time; a coordinate listed
            // twice adds its device to RemovedDevices twice.
            foreach (var coordinates in coordinatesSet.ToList())
            {
                // The system device is always refused, even though it exists.
                if (coordinates == DeviceCoordinates.SystemDeviceCoordinates)
                {
                    var problem = "Supervisor device cannot be removed.";
                    result.NonBlockingProblems.Add(problem);
                    result.CoordinatesWithErrors.Add((coordinates, problem));
                }
                else if (GetDevices().All(d => d.Coordinates != coordinates))
                {
                    var problem = $"No device with '{coordinates}' present in the equipment.";
                    result.CoordinatesWithErrors.Add((coordinates, problem));
                    result.NonBlockingProblems.Add(problem);
                }
                else
                {
                    // Forecast only: the device is listed but stays in the dictionary.
                    result.RemovedDevices.AddRange(GetDevices().Where(d => d.Coordinates == coordinates));
                }
            }

            return result;
        }

        public List<DeviceCoordinates> GetAllCoordinates()
        {
            return DeviceDictionary.Keys.ToList();
        }

        public Wallet<string> GetAllResourceCustomTags()
        {
            return GetAllResourceCustomTagsOfDevices(DeviceDictionary.Values.ToList());
        }

        public Wallet<string> GetAllResourceCustomTagsOfDevices(List<LeanDevice> devices)
        {
            // Devices with no template and resources with no custom tags are skipped.
            lock (_synch)
            {
                var tags = new Wallet<string>();
                foreach (var d in devices)
                {
                    var template = d?.Template;
                    if(template == null)
                    {
                        continue;
                    }

                    var rr = template.GetResources();
                    foreach (var r in rr)
                    {
                        if(r.CustomTags == null)
                        {
                            continue;
                        }

                        tags.AddRange(r.CustomTags);
                    }
                }

                return tags;
            }
        }

        /// <summary>
        /// Sorted by coordinates and cached; later calls reuse the same list until an add or remove
        /// clears the cache.
        /// </summary>
        public IReadOnlyList<LeanDevice> GetDevices()
        {
            lock (_synch)
            {
                return (_sortedDevices ?? (_sortedDevices = DeviceDictionary.Values.OrderBy(d => d.Coordinates).ToList())).AsReadOnly();
            }
        }

        public override int GetHashCode()
        {
            // A constant hash puts every instance in one bucket, which stays consistent with
            // Equals even though the compared fields can change.
            return 0;
        }

        public IReadOnlyList<LeanNetworkDefinition> GetNetworks()
        {
            lock (_synch)
            {
                return Networks.AsReadOnly();
            }
        }

        /// <summary>
        /// Lazy: the filter runs while the caller enumerates; each point's coordinates combine the
        /// device's coordinates with the resource id.
        /// </summary>
        public IEnumerable<LeanResourcePoint> GetResourcePoints(Predicate<LeanResourceDescriptor> condition)
        {
            return GetDevices()
                .SelectMany(d => d.Template.GetResources(), (d, r) => new { d, r })
                .Where(a => condition(a.r))
                .Select(a => new LeanResourcePoint
                {
                    Coordinates = a.d.Coordinates + a.r.Id,
                    Descriptor = a.r
                });
        }

        /// <summary>
        /// Flags every device and each of its resources as changed, so all of them are treated as
        /// modified, and calls Stain on each device's editing state.
        /// </summary>
        public void PrepareAll()
        {
            lock (_synch)
            {
                foreach (var d in DeviceDictionary.Values)
                {
                    foreach (var rm in d.Template.GetResources().Select(r => r.Mutation))
                    {
                        rm.AcquisitionProfileChanged = true;
                        rm.AlarmProfileChanged = true;
                    }

                    d.Mutation.AcquisitionProfileChanged = true;
                    d.EditingState.Stain();
                }
            }
        }

        public void RemoveDevice(DeviceCoordinates coordinates)
        {
            lock (_synch)
            {
                // The cache is cleared only if something was actually removed.
                if (DeviceDictionary.TryRemove(coordinates, out _))
                {
                    InvalidateReadOnlyList();
                }
            }
        }

        public void RemoveNetwork(InterfaceCoordinates coordinates)
        {
            lock (_synch)
            {
                // Removes every network at those coordinates, and does nothing if there is none.
                Networks.RemoveAll(n => n.Coordinates == coordinates);
            }
        }

        public override string ToString()
        {
            // E.g. "42 (3 devices)" followed by the short date and time when CreationTime is set.
            return $"{Id} ({DeviceDictionary.Count} devices)" + (CreationTime.HasValue ? " " + CreationTime.Value.ToShortDateString() + " " + CreationTime.Value.ToShortTimeString() : "");
        }

        /// <summary>
        /// The network identified by the coordinates.
        /// It can be <see langword="null"/> if no network can be identified at the specified coordinates.
        /// </summary>
        /// <param name="interfaceCoordinates">The coordinates of the network to retrieve.</param>
        /// <returns>The network, if found or <see langword="null"/> if no network is present at the specified coordinates.</returns>
        public LeanNetworkDefinition this[InterfaceCoordinates interfaceCoordinates]
        {
            get
            {
                // A null key returns null instead of being compared against the networks.
                return interfaceCoordinates == null
                    ? null
                    : Networks.FirstOrDefault(n => n.Coordinates == interfaceCoordinates);
            }
        }

        /// <summary>
        /// The device identified by the coordinates.
        /// It can be <see langword="null"/> if no device can be identified at the specified coordinates.
        /// </summary>
        /// <param name="deviceCoordinates">The coordinates of the device to retrieve.</param>
        /// <returns>The device, if found or <see langword="null"/> if no device is present at the specified coordinates.</returns>
        public LeanDevice this[DeviceCoordinates deviceCoordinates] => DeviceDictionary.TryGetValue(deviceCoordinates, out var device)
            ? device
            : null;

        /// <summary>
        /// The resource identified by the coordinates.
        /// It can be <see langword="null"/> if no resource can be identified at the specified coordinates.
        /// </summary>
        /// <param name="resourceCoordinates">The coordinates of the resource to retrieve.</param>
        /// <returns>The resource, if found or <see langword="null"/> if no resource is present at the specified coordinates.</returns>
        public LeanResourceDescriptor this[ResourceCoordinates resourceCoordinates]
        {
            get
            {
                // Finds the device first, then the resource in its template; a missing device
                // yields null rather than an exception.
                return resourceCoordinates == null
                    ? null
                    : this[resourceCoordinates.DeviceCoordinates]?.Template[resourceCoordinates.ResourceId];
            }
        }

        /// <summary>
        /// Serialization entry point for the devices. Replace makes Json.NET build a new list and
        /// call the setter, since the getter returns a throwaway copy.
        /// </summary>
        [DataMember(Name = "devices")]
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        internal List<LeanDevice> DeviceSetter
        {
            get => DeviceDictionary.Values.ToList();
            set => SetDevices(value);
        }

        [DataMember(Name = "networks")]
        private List<LeanNetworkDefinition> _networks;

        /// <summary>
        /// Created lazily by DeviceDictionary or replaced wholesale by SetDevices.
        /// </summary>
        private ConcurrentDictionary<DeviceCoordinates, LeanDevice> _deviceDictionary;
        /// <summary>
        /// Cached sorted view built by GetDevices; null means it must be rebuilt.
        /// </summary>
        private List<LeanDevice> _sortedDevices;
        private readonly object _synch = new object();

        /// <summary>
        /// Creates the dictionary under the lock on first access, so callers never see null.
        /// </summary>
        private ConcurrentDictionary<DeviceCoordinates, LeanDevice> DeviceDictionary
        {
            get
            {
                lock (_synch)
                {
                    return _deviceDictionary ??
                           (_deviceDictionary = new ConcurrentDictionary<DeviceCoordinates, LeanDevice>());
                }
            }
        }

        private List<LeanNetworkDefinition> Networks
        {
            // Created on first access; unlike DeviceDictionary this getter does not take the lock.
            get => _networks ?? (_networks = new List<LeanNetworkDefinition>());
            set => _networks = value;
        }

        private void InvalidateReadOnlyList()
        {
            lock (_synch)
            {
                _sortedDevices = null;
            }
        }

        private void SetDevices(IEnumerable<LeanDevice> devices)
        {
            lock (_synch)
            {
                // Always starts from a fresh dictionary, so a null input leaves the equipment with
                // no devices; among duplicate coordinates the first device wins.
                _deviceDictionary = new ConcurrentDictionary<DeviceCoordinates, LeanDevice>();
                if (devices == null)
                {
                    return;
                }
                
                foreach (var d in devices)
                {
                    _deviceDictionary.TryAdd(d.Coordinates, d);
                }
            }
        }
    }
}
