/*
 * Holds one snapshot of an acquisition hierarchy as three flat lookups keyed by coordinates:
 * networks, devices and resources. It is filled in an editing session: BeginEditing, then
 * AddNetwork for each network, then EndEdit, which walks each network's devices and each device's
 * resources to fill the other two lookups. Several derived views (command list, sorted resource
 * keys, synchronous set) are built on first read and cached. EndEdit drops those caches so the
 * next read rebuilds them from the new contents.
 */
namespace Dalvato.Go.Business.Network.Lean
{
    using Dalvato.Go.Business.Commands;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Exceptions;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Dictionary;
    using Dalvato.Go.Trace;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class LeanHierarchy : IGeneralHierarchy, IGeneralLogicalSpace
    {
        /// <summary>
        /// Merged command list, built on the first read of Commands and reset to null by EndEdit.
        /// </summary>
        private List<DeviceCommandDescriptor> _commands;

        private ClosedDictionary<DeviceCoordinates, IGeneralDevice> DeviceDictionary { get; } = new ClosedDictionary<DeviceCoordinates, IGeneralDevice>();

        /// <summary>
        /// Set by BeginEditing and cleared by EndEdit; AddNetwork throws unless it is set.
        /// </summary>
        private bool _isEditing;

        private ClosedDictionary<InterfaceCoordinates, IGeneralNetwork> NetworkDictionary { get; } = new ClosedDictionary<InterfaceCoordinates, IGeneralNetwork>();

        /// <summary>
        /// Guards the build-and-cache step of Commands.
        /// </summary>
        private readonly object _sync = new object();

        private ClosedDictionary<ResourceCoordinates, IGeneralResource> ResourceDictionary { get; } = new ClosedDictionary<ResourceCoordinates, IGeneralResource>();

        /// <summary>
        /// Sorted copy of the resource keys, built on first read of ResourceCoordinates and reset
        /// by EndEdit.
        /// </summary>
        private ReadOnlySortedList<ResourceCoordinates> _sortedResources;

        /// <summary>
        /// Resources that are acquired and logged, built on first read of SynchronousSet and reset
        /// by EndEdit.
        /// </summary>
        private Set<ResourceCoordinates> _synchronousSet;

        public LeanHierarchy(int surrogateId)
        {
            this.SurrogateId = surrogateId;
        }

        public AlarmCount AlarmCount
        {
            // Starts from a default AlarmCount and adds each device's count with the + operator,
            // so an empty hierarchy yields the default value.
            get { return DeviceDictionary.Values.Aggregate(default(AlarmCount), (current, device) => current + device.AlarmCount); }
        }

        public IEnumerable<DeviceCommandDescriptor> Commands
        {
            get
            {
                lock (this._sync)
                {
                    // A cached list is returned as is until EndEdit sets the field back to null.
                    if (this._commands != null)
                    {
                        return this._commands;
                    }

                    List<DeviceCommandDescriptor> descriptors = new List<DeviceCommandDescriptor>();
                    foreach (IGeneralDevice device in this.DeviceDictionary.Values)
                    {
                        descriptors.AddRange(device.GetCommandDescriptors());
                    }

                    this._commands = new List<DeviceCommandDescriptor>();

                    // Descriptors from different devices that CommandExemplarRetriever treats as
                    // equal collapse to one, so the result has one entry per distinct command
                    // rather than one per device.
                    this._commands.AddRange(descriptors.Distinct<DeviceCommandDescriptor>(CommandExemplarRetriever.Instance));

                    return this._commands;
                }
            }
        }

        public DataAcquisitionStatus DataAcquisitionStatus
        {
            get
            {
                // With no interfaces the engine is reported as not running, before any
                // per-interface status is checked.
                if (this.Interfaces.Count == 0)
                {
                    return DataAcquisitionStatus.DAENGINE_NOT_RUNNING;
                }

                // The checks run in a fixed priority order, and the first status that any
                // interface has wins. For example, one interface in CONFIGURATION_NOT_COMPLETE and
                // one in WORK_CHANGE_COMPLETED give CONFIGURATION_NOT_COMPLETE, while any UPDATED
                // interface gives UPDATED.
                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.UPDATED))
                {
                    return DataAcquisitionStatus.UPDATED;
                }

                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.CONFIGURATION_NOT_COMPLETE))
                {
                    return DataAcquisitionStatus.CONFIGURATION_NOT_COMPLETE;
                }

                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.NEW_CONFIGURATION_LOADING))
                {
                    return DataAcquisitionStatus.NEW_CONFIGURATION_LOADING;
                }

                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.WORK_CHANGE_COMPLETED))
                {
                    return DataAcquisitionStatus.WORK_CHANGE_COMPLETED;
                }

                // Reached only when no interface has one of the four listed statuses. The
                // localized message is traced as an error and UPDATED is returned as the fallback.
                string message = DictionaryFacade.WithEntry(BusinessObjects.Settings.GenericSettings.GenericSettings.SystemLanguage, DictionaryConstants.INCONSISTENT_DATA_ACQUISITION_STATUS_COMPUTATION, null);
                Tracer.Trace(TraceLevel.ERROR, this, "DataAcquisitionStatus", null, message);
                return DataAcquisitionStatus.UPDATED;
            }
        }

        public ReadOnlyList<DeviceCoordinates> DeviceCoordinates
        {
            get { return this.DeviceDictionary.Keys; }
        }

        public ReadOnlyList<IGeneralDevice> Devices
        {
            get { return this.DeviceDictionary.Values; }
        }

        public ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates
        {
            get { return this.NetworkDictionary.Keys; }
        }

        public ReadOnlyList<IGeneralNetwork> Interfaces
        {
            get { return this.NetworkDictionary.Values; }
        }

        public bool IsCurrent
        {
            get; set;
        }

        public IGeneralLogicalSpace LogicalSpace
        {
            get { return this; }
        }

        public SiteProjection OnLine
        {
            get { return SiteProjection.Compute(this); }
        }

        public ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates
        {
            // The sorted copy is built once from the resource keys and reused until EndEdit clears
            // it.
            get { return this._sortedResources ?? (this._sortedResources = new ReadOnlySortedList<ResourceCoordinates>(this.ResourceDictionary.Keys)); }
        }

        public ReadOnlyList<IGeneralResource> Resources
        {
            get { return this.ResourceDictionary.Values; }
        }

        public int SurrogateId { get; }

        public Set<ResourceCoordinates> SynchronousSet
        {
            get
            {
                // Cast requires every resource to be a LeanHierarchyResource, otherwise
                // enumeration throws InvalidCastException. A resource is included only if it is
                // acquired and logged either historically or quickly.
                return this._synchronousSet ?? (this._synchronousSet = new Set<ResourceCoordinates>(from r in this.Resources.Cast<LeanHierarchyResource>()
                                                                                                    where r.Descriptor.Acquired && (r.Descriptor.LoggedHistorical || r.Descriptor.LoggedQuick)
                                                                                                    select r.Coordinates));
            }
        }

        public DateTime ValidEndTime
        {
            get { return DateTimeHelper.Never; }
        }

        public DateTime ValidStartTime
        {
            // Evaluated on each read, so the hierarchy is always valid from the current UTC time,
            // with no end.
            get { return DateTime.UtcNow; }
        }

        public IGeneralNetwork this[InterfaceCoordinates interfaceCoordinates]
        {
            get
            {
                // Unknown coordinates yield null rather than an exception, as in the other two
                // indexers and GetResource.
                if (!this.NetworkDictionary.TryGetValue(interfaceCoordinates, out IGeneralNetwork acquisitionInterface))
                {
                    return null;
                }
                else
                {
                    return acquisitionInterface;
                }
            }
        }

        public IGeneralDevice this[DeviceCoordinates deviceCoordinates]
        {
            get
            {
                if (!this.DeviceDictionary.TryGetValue(deviceCoordinates, out IGeneralDevice device))
                {
                    return null;
                }
                else
                {
                    return device;
                }
            }
        }

        public IGeneralResource this[ResourceCoordinates resourceCoordinates]
        {
            get
            {
                if (!this.ResourceDictionary.TryGetValue(resourceCoordinates, out IGeneralResource resource))
                {
                    return null;
                }
                else
                {
                    return resource;
                }
            }
        }

        IEnumerable<IGeneralNetwork> IGeneralHierarchy.Networks
        {
            get { return this.NetworkDictionary.Values; }
        }

        public void AddNetwork(IGeneralNetwork network)
        {
            if (!this._isEditing)
            {
                throw new InvalidOperationException("LeanHierarchy is not in editing mode.");
            }

            // Only the network itself is stored here; its devices and resources enter the other
            // lookups when EndEdit runs.
            this.NetworkDictionary.TryAdd(network.Coordinates, network);
        }

        public LeanHierarchy BeginEditing()
        {
            // All three dictionaries are opened for editing together, because EndEdit writes to
            // each of them.
            this.NetworkDictionary.BeginEditing();
            this.DeviceDictionary.BeginEditing();
            this.ResourceDictionary.BeginEditing();
            this._isEditing = true;

            return this;
        }

        public ReadOnlyList<IGeneralDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates)
        {
            // Filters the device keys to those under the given interface. DeviceAt cannot miss
            // because every key comes from the same dictionary.
            return (from dc in this.DeviceCoordinates
                    where dc.InterfaceCoordinates == interfaceCoordinates
                    select this.DeviceAt(dc)).ToReadOnlyList<IGeneralDevice>();
        }

        public LeanHierarchy EndEdit()
        {
            this.NetworkDictionary.EndEdit();
            // Networks are closed first, then their devices and resources are collected. Entries
            // are added with TryAdd, so a coordinate already in the dictionary goes through
            // TryAdd's handling rather than replacing an entry through an indexer.
            foreach (IGeneralNetwork network in this.NetworkDictionary.Values)
            {
                foreach (IGeneralDevice device in network.Devices)
                {
                    this.DeviceDictionary.TryAdd(device.Coordinates, device);

                    foreach (IGeneralResource resource in device.Resources)
                    {
                        this.ResourceDictionary.TryAdd(resource.Coordinates, resource);
                    }
                }
            }

            this.DeviceDictionary.EndEdit();
            this.ResourceDictionary.EndEdit();

            // Clears the three caches so that the next reads reflect the edited contents.
            this._commands = null;
            this._sortedResources = null;
            this._synchronousSet = null;

            this._isEditing = false;
            return this;
        }

        public IEnumerable<IGeneralResource> Exemplars(Predicate<IGeneralResource> filter)
        {
            // A null filter keeps every resource. Distinct keeps the first resource of each group
            // that ResourceExemplarComparer treats as equal, in Resources order.
            return (from resource in this.Resources
                    where (filter == null) || filter(resource)
                    select resource).Distinct(ResourceExemplarComparer.Instance);
        }

        public LeanHierarchy GetDetachedCopy()
        {
            // The copy keeps the same SurrogateId and is filled in its own editing session.
            LeanHierarchy detachedCopy = new LeanHierarchy(this.SurrogateId).BeginEditing();
            // Only LeanHierarchyNetwork instances are copied; networks of other types are left
            // out. Each copy is given the new hierarchy, and EndEdit then rebuilds the copy's
            // device and resource lookups from the copied networks.
            foreach (LeanHierarchyNetwork networkClone in this.Interfaces.OfType<LeanHierarchyNetwork>())
            {
                detachedCopy.AddNetwork(networkClone.GetDetachedCopy(detachedCopy));
            }

            return detachedCopy.EndEdit();
        }

        public IGeneralResource GetResource(ResourceCoordinates coordinates)
        {
            if (!this.ResourceDictionary.TryGetValue(coordinates, out IGeneralResource resource))
            {
                return (null);
            }

            return (resource);
        }

        public ReadOnlyList<IGeneralResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates)
        {
            // Walks the sorted resource keys, so the result comes in sorted coordinate order.
            // ResourceAt cannot miss because each key comes from the same dictionary.
            return (from rc in this.ResourceCoordinates
                    where rc.InterfaceCoordinates == interfaceCoordinates
                    select this.ResourceAt(rc)).ToReadOnlyList<IGeneralResource>();
        }

        public ReadOnlyList<IGeneralResource> ResourceCodomain(DeviceCoordinates deviceCoordinates)
        {
            // Same as the interface overload, but matches on the device part of each resource
            // coordinate.
            return (from rc in this.ResourceCoordinates
                    where rc.DeviceCoordinates == deviceCoordinates
                    select this.ResourceAt(rc)).ToReadOnlyList<IGeneralResource>();
        }

        public override string ToString()
        {
            // Shows the network count, online/total devices and online/total resources. For
            // example, 3 networks, 2 of 5 devices online and 10 of 40 resources online give "I:3
            // D:2/5 R:10/40".
            return string.Format(
                "I:{0} D:{1}/{2} R:{3}/{4}",
                this.NetworkDictionary.Count,
                this.DeviceDictionary.Count(d => d.Value.IsOnline), this.DeviceDictionary.Count,
                this.ResourceDictionary.Count(r => r.Value.IsOnline), this.ResourceDictionary.Count);
        }

        private IGeneralDevice DeviceAt(DeviceCoordinates dc)
        {
            // Indexes the dictionary directly; the callers pass only keys taken from this
            // dictionary.
            return this.DeviceDictionary[dc];
        }

        private IGeneralResource ResourceAt(ResourceCoordinates rc)
        {
            return this.ResourceDictionary[rc];
        }
    }
}
