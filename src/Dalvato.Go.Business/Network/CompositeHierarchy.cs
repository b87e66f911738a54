namespace Dalvato.Go.Business.Network
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Commands;
    using Common.Helpers;
    using Common.DataTypes;
    using BusinessObjects;
    using BusinessObjects.Ids;
    using Common;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Dictionary;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Trace;

    /// <summary>
    /// Hierachy allowing to compound physical and logical consistent levels, for sharing with other processes.<br/>
    /// An object of this type, for logical sharing, must hold a subset of objects within a site configuration.<br/>
    /// As updates are performed by the DataAcquisition engine using network->device->resource hierarchy
    /// this object is a composition of several 'slices' via the <see cref="AddHierarchy"/> method.
    /// </summary>
    public class CompositeHierarchy : IGeneralHierarchy, IGeneralLogicalSpace, ILogicalSpace<IGeneralNetwork, IGeneralDevice, IGeneralResource>
    {
        private readonly ConcurrentDictionary<InterfaceCoordinates, CompositeNetwork> _compositeNetworks =
            new ConcurrentDictionary<InterfaceCoordinates, CompositeNetwork>();

        private readonly IGeneralHierarchy _core;
        private readonly object _sync = new object();
        private List<DeviceCommandDescriptor> _commands;
        private Set<ResourceCoordinates> _synchronousSet;

        /// <summary>
        /// The core is added first, so on coordinate clashes its networks, devices and resources
        /// take precedence over any hierarchy added later.
        /// </summary>
        private CompositeHierarchy(IGeneralHierarchy core, int surrogateId)
        {
            this.SurrogateId = surrogateId;
            this._core = core;
            this.AddHierarchy(core);
        }

        /// <summary>
        /// Composes a composed hierarchy from two subhierarchies.
        /// </summary>
        /// <param name="baseHierarchy">The base hierarchy to which the extra one will be added.</param>
        /// <param name="extraHierarchy">Thr extra hierarchy to be added to the 'baseHierarchy'.</param>
        /// <returns>A hierarchy that is the combination of the two specified hierarchies.</returns>
        public static CompositeHierarchy Compose(IGeneralHierarchy baseHierarchy, IGeneralHierarchy extraHierarchy)
        {
            // The surrogate id is always 0 for composed hierarchies.
            CompositeHierarchy ch = new CompositeHierarchy(baseHierarchy, 0);
            ch.AddHierarchy(extraHierarchy);
            return ch;
        }

        public AlarmCount AlarmCount
        {
            // Sums the per-device counts; no devices gives the default, all-zero count.
            get { return this.Devices.Aggregate(default(AlarmCount), (current, device) => current + device.AlarmCount); }
        }

        public IEnumerable<DeviceCommandDescriptor> Commands
        {
            get
            {
                // The lock makes the list be built only once, even when several threads read
                // Commands at the same time.
                lock (this._sync)
                {
                    // Once built, the list is never rebuilt, so devices added later do not
                    // contribute commands.
                    if (this._commands != null)
                    {
                        return this._commands;
                    }

                    // No commands yet; create the array and fill it with the commands of each device
                    var commands = new List<DeviceCommandDescriptor>();

                    foreach (var dev in this.Devices)
                    {
                        commands.AddRange(dev.GetCommandDescriptors());
                    }

                    // Keep only one descriptor instance per kind 
                    this._commands = new List<DeviceCommandDescriptor>();
                    // Descriptors are deduplicated by Id, keeping the first one found in device
                    // order.
                    this._commands.AddRange(commands.Distinct(CommandExemplarRetriever.Instance));
                }

                return this._commands;
            }
        }

        /// <summary>
        /// <para>Computes the current computed acquisition status of the site.</para>
        /// <para>Rationale is that a site may have several network interfaces: the computation is performed as follows:</para>
        /// <para>- As soon as one of the interfaces is faulty, the whole site is failing.</para>
        /// <para>- If none is faulty and any is degraded, the site is degraded.</para>
        /// <para>- If none is faulty nor degraded and none is off, the site is on.</para>
        /// <para>- If all interfaces are off, the site is off.</para>
        /// </summary>
        public DataAcquisitionStatus DataAcquisitionStatus
        {
            get
            {
                // A hierarchy with no interfaces counts as failed instead of off.
                if (this.Interfaces.Count == 0)
                {
                    return DataAcquisitionStatus.Failed;
                }

                // The checks run in order of severity, so one faulty interface outweighs any
                // number of active ones.
                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Faulty))
                {
                    return DataAcquisitionStatus.Faulty;
                }

                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Slow))
                {
                    return DataAcquisitionStatus.Slow;
                }

                // A single active interface is enough for Active, even if others are off.
                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Active))
                {
                    return DataAcquisitionStatus.Active;
                }

                if (this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Off))
                {
                    return DataAcquisitionStatus.Off;
                }

                // Reached only when no interface has any of the checked statuses; the case is
                // traced at debug level and reported as Faulty.
                string message = DictionaryFacade.WithEntry(
                    GenericSettings.SystemLanguage,
                    DictionaryConstants.INCONSISTENT_DATA_ACQUISITION_STATUS_COMPUTATION);
                Tracer.Trace(TraceLevel.Debug, this, "DataAcquisitionStatus", null, message);
                return DataAcquisitionStatus.Faulty;
            }
        }

        public ReadOnlyList<DeviceCoordinates> DeviceCoordinates
        {
            get
            {
                return
                    new ReadOnlyList<DeviceCoordinates>(GeneralHierarchyHelper.Devices(this).Select(d => d.Coordinates));
            }
        }

        public ReadOnlyList<IGeneralDevice> Devices
        {
            get { return GeneralHierarchyHelper.Devices(this).ToReadOnlyList(); }
        }

        public ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates
        {
            get { return new ReadOnlyList<InterfaceCoordinates>(this._compositeNetworks.Keys); }
        }

        public ReadOnlyList<IGeneralNetwork> Interfaces
        {
            get { return new ReadOnlyList<IGeneralNetwork>(this.Networks); }
        }

        public bool IsCurrent
        {
            get { return this._core.IsCurrent; }
        }

        public IGeneralLogicalSpace LogicalSpace
        {
            get { return this; }
        }

        public IEnumerable<IGeneralNetwork> Networks
        {
            get { return this._compositeNetworks.Values; }
        }

        public SiteProjection OnLine
        {
            get { return SiteProjection.Compute(this); }
        }

        public ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates
        {
            get
            {
                return new ReadOnlySortedList<ResourceCoordinates>(
                    GeneralHierarchyHelper.Resources(this).Select(r => r.Coordinates));
            }
        }

        public ReadOnlyList<IGeneralResource> Resources
        {
            get { return GeneralHierarchyHelper.Resources(this).ToReadOnlyList(); }
        }

        public int SurrogateId { get; }

        public Set<ResourceCoordinates> SynchronousSet
        {
            get
            {
                // Computed on first read and then cached without a lock, so resources added
                // afterwards are missing from it and two threads may each build the set.
                return this._synchronousSet ?? (this._synchronousSet = new Set<ResourceCoordinates>(
                           from r in GeneralHierarchyHelper.Resources(this)
                           where r.ResourceType.IsAnalog()
                           select r.Coordinates));
            }
        }

        public DateTime ValidEndTime
        {
            get { return this._core.ValidEndTime; }
        }

        public DateTime ValidStartTime
        {
            get { return this._core.ValidStartTime; }
        }

        public CompositeDevice AddDevice(IGeneralDevice device)
        {
            // The network is resolved or created first, so a device whose network is new brings
            // that network into the hierarchy.
            return this.AddNetwork(device.Network).AddDevice(device);
        }

        /// <summary>
        /// Adds another hierarchy's content to this network.
        /// Items belonging to the extra hierarchy but also to this one will be ignored;
        /// Items not belonging to this hierarchy will be added.
        /// </summary>
        /// <param name="extra">An extra hierarchy whose content is to be added to this one.</param>
        public void AddHierarchy(IGeneralHierarchy extra)
        {
            // Resources are added first, and each one creates its device and network as needed;
            // the later device and network passes then fill in anything that has no resources.
            foreach (var resource in GeneralHierarchyHelper.Resources(extra))
            {
                this.AddResource(resource);
            }

            foreach (var device in GeneralHierarchyHelper.Devices(extra))
            {
                this.AddDevice(device);
            }

            foreach (var network in extra.Networks)
            {
                this.AddNetwork(network);
            }
        }

        /// <summary>
        /// This method creates and adds a composite interface to this composite hierarchy if a network
        /// with the same coordinates is not already added. If the network already exists,
        /// the current composite interface is returned.
        /// </summary>
        /// <param name="network">The network interface to add</param>
        /// <returns>A matching composite network in this hierarchy</returns>
        public CompositeNetwork AddNetwork(IGeneralNetwork network)
        {
            // A CompositeNetwork is built before TryAdd even when the key is already present, and
            // in that case it is thrown away; its constructor still runs and wraps all devices of
            // the given network.
            this._compositeNetworks.TryAdd(network.Coordinates, new CompositeNetwork(this, network));
            CompositeNetwork compositeNetwork;
            this._compositeNetworks.TryGetValue(network.Coordinates, out compositeNetwork);
            return compositeNetwork;
        }

        /// <summary>
        /// This method creates and adds a composite resource to this network if a resource
        /// with the same coordinates is not already added. If the resource already exists,
        /// the current composite resource is returned.
        /// </summary>
        /// <param name="resource">The interface resource to add</param>
        /// <returns>A matching composite resource in this network</returns>
        public IGeneralResource AddResource(IGeneralResource resource)
        {
            // Resolving the device walks up through its network, so adding a single resource
            // creates any missing network and device.
            return this.AddDevice(resource.Device).AddResource(resource);
        }

        /// <summary>
        /// The devices whose network, is the network specified in arguments
        /// </summary>
        /// <param name="interfaceCoordinates">The coordinates of the parent network</param>
        /// <returns>The set of devices that are under this network</returns>
        public ReadOnlyList<IGeneralDevice> DeviceCodomain(InterfaceCoordinates interfaceCoordinates)
        {
            return GeneralHierarchyHelper.Devices(this)
                .Where(d => d.Coordinates.InterfaceCoordinates == interfaceCoordinates).ToReadOnlyList();
        }

        /// <summary>
        /// The devices whose coordinates are among the specified ones
        /// </summary>
        /// <param name="deviceCoordinates">The coordinates of the devices</param>
        /// <returns>The set of devices with the given coordinates</returns>
        public ReadOnlyList<IGeneralDevice> DeviceCodomain(IEnumerable<DeviceCoordinates> deviceCoordinates)
        {
            // Contains is called once per device, so a lazy or costly sequence passed in is
            // enumerated again each time.
            return GeneralHierarchyHelper.Devices(this)
                .Where(d => deviceCoordinates.Contains(d.Coordinates)).ToReadOnlyList();
        }

        /// <summary>
        /// A list of unique resources descriptors (aka commands) owned by the resource
        /// that states the filtered predicate
        /// </summary>
        /// <param name="filter">The filter to use</param>
        /// <returns>The unique descriptors</returns>
        public List<IGeneralResource> Exemplars(Predicate<IGeneralResource> filter)
        {
            // A null filter accepts every resource; among equal resources, the first in the list
            // is kept.
            return Resources.Where(resource =>
                (filter == null) || filter(resource))
                .Distinct(ResourceExemplarComparer.Instance)
                .ToList();
        }

        public IGeneralResource GetResource(ResourceCoordinates coordinates)
        {
            // This scans all resources linearly, while the resource indexer looks up the network,
            // then the device, then the resource.
            return this.Resources.FirstOrDefault(r => r.Coordinates == coordinates);
        }

        /// <summary>
        /// The resources whose interface is the interface specified in arguments
        /// </summary>
        /// <param name="interfaceCoordinates">The coordinates of the parent interface</param>
        /// <returns>The set of resources who's parent network is the one given</returns>
        public ReadOnlyList<IGeneralResource> ResourceCodomain(InterfaceCoordinates interfaceCoordinates)
        {
            return GeneralHierarchyHelper.Resources(this)
                .Where(r => r.Coordinates.InterfaceCoordinates == interfaceCoordinates).ToReadOnlyList();
        }

        /// <summary>
        /// The resources owned by the specified device
        /// </summary>
        /// <param name="deviceCoordinates">The coordinates of the parent device</param>
        /// <returns>The resources owned by the specified device</returns>
        public ReadOnlyList<IGeneralResource> ResourceCodomain(DeviceCoordinates deviceCoordinates)
        {
            return GeneralHierarchyHelper.Resources(this)
                .Where(r => r.Coordinates.DeviceCoordinates == deviceCoordinates).ToReadOnlyList();
        }

        /// <summary>
        /// The resources whose coordinates belong to this hierarchy
        /// </summary>
        /// <param name="resourceCoordinates">The coordinates of the resources</param>
        /// <returns>The resources whose coordinates belong to this hierarchy</returns>
        public ReadOnlyList<IGeneralResource> ResourceCodomain(IEnumerable<ResourceCoordinates> resourceCoordinates)
        {
            return GeneralHierarchyHelper.Resources(this)
                .Where(r => resourceCoordinates.Contains(r.Coordinates)).ToReadOnlyList();
        }

        public override string ToString()
        {
            return String.Format("I:{0} D:{1} R:{2}", this.Interfaces.Count, this.Devices.Count, this.Resources.Count);
        }

        #region Indexers

        public IGeneralNetwork this[InterfaceCoordinates interfaceCoordinates]
        {
            get
            {
                CompositeNetwork composite;
                this._compositeNetworks.TryGetValue(interfaceCoordinates, out composite);
                return composite;
            }
        }

        public IGeneralDevice this[DeviceCoordinates deviceCoordinates]
        {
            get
            {
                CompositeNetwork composite;
                this._compositeNetworks.TryGetValue(deviceCoordinates.InterfaceCoordinates, out composite);
                // An unknown network or device gives null instead of an exception.
                return composite != null ? composite[deviceCoordinates] : null;
            }
        }

        public IGeneralResource this[ResourceCoordinates resourceCoordinates]
        {
            get
            {
                CompositeNetwork composite;
                this._compositeNetworks.TryGetValue(resourceCoordinates.InterfaceCoordinates, out composite);
                var device = composite == null ? null : composite[resourceCoordinates.DeviceCoordinates];
                // Returns null when any of the three levels is missing.
                return device == null ? null : device[resourceCoordinates];
            }
        }

        #endregion
    }
}
