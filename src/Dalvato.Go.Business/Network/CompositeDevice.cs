/*
 * Wraps a core device so it can sit in a composite hierarchy. Most members forward to the core,
 * but resources live in this object's own concurrent map keyed by coordinates. The map is seeded
 * from the core's resources when the object is built and grows through AddResource. Network
 * returns the composite parent rather than the core's network, so navigation stays inside the
 * composite tree. Alarm counts and category queries read the composite map, not the core's
 * resource list.
 */
namespace Dalvato.Go.Business.Network
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using Commands;
    using Data.Living;
    using BusinessObjects;
    using BusinessObjects.Ids;
    using BusinessObjects.Settings;
    using Common;
    using Common.Helpers;
    using Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Parameters;

    /// <summary>
    /// Represents a physical device, including configuration.
    /// </summary>
    public class CompositeDevice : IGeneralDevice
    {
        /// <summary>
        /// Keyed by coordinates so that each coordinate holds a single resource: TryAdd keeps
        /// whichever resource was stored first, and later ones with equal coordinates are dropped.
        /// </summary>
        private readonly ConcurrentDictionary<ResourceCoordinates, IGeneralResource> _compositeResources
            = new ConcurrentDictionary<ResourceCoordinates, IGeneralResource>();

        /// <summary>
        /// The parent is kept so that Network can return the composite network instead of the
        /// core's own network.
        /// </summary>
        public CompositeDevice(CompositeNetwork parent, IGeneralDevice core)
        {
            this.Parent = parent;
            this.Core = core;
            // Seeds the map from the core's current resources. If the core lists two resources
            // with the same coordinates, only the first is kept.
            this.AddResources(core);
        }

        public AlarmCount AlarmCount
        {
            get
            {
                // Starts from the type's default value and adds one per counted resource.
                AlarmCount count = default(AlarmCount);

                // Only resources that are both alarms and online are counted. Offline alarms do
                // not contribute.
                foreach (var res in this.Resources.Where(r => r.IsAlarm && r.IsOnline))
                {
                    AlarmStateResourceValue rv = res.CurrentValue as AlarmStateResourceValue;
                    // A current value that is null or of another type is skipped, so that resource
                    // adds to no bucket.
                    if (rv != null)
                    {
                        // At most one of these five comparisons matches, so each resource adds to
                        // one bucket or none. For example, two Active resources and one Confirmed
                        // resource give Active 2 and Confirmed 1, with every other bucket at 0.
                        count.Active += (rv.Last == AlarmInternalState.Active) ? 1 : 0;
                        count.Confirmed += (rv.Last == AlarmInternalState.Confirmed) ? 1 : 0;
                        count.Sleeping += (rv.Last == AlarmInternalState.Sleeping) ? 1 : 0;
                        count.Suppressed += (rv.Last == AlarmInternalState.Suppressed) ? 1 : 0;
                        count.Unknown += (rv.Last == AlarmInternalState.Unknown) ? 1 : 0;
                    }
                }

                return count;
            }
        }

        public bool AreOperationsUnsafe
        {
            get { return this.Core.AreOperationsUnsafe; }
        }

        public DeviceCoordinates Coordinates
        {
            get { return this.Core.Coordinates; }
        }

        public bool HasModbusProtocol
        {
            get { return this.Core.HasModbusProtocol; }
        }

        public bool HasCommands
        {
            get { return this.Core.HasCommands; }
        }

        public bool HasParameters
        {
            get { return this.Core.HasParameters; }
        }

        public bool HasRvd
        {
            get { return this.Core.HasRvd; }
        }

        public bool HideResourceValue
        {
            get { return this.Core.HideResourceValue; }
        }

        public DeviceIdentificationInformation IdentificationInformation
        {
            get { return this.Core.IdentificationInformation; }
        }

        public bool IsAlgorithm
        {
            get { return this.Core.IsAlgorithm; }
        }

        public bool IsChanged
        {
            get { return this.Core.IsChanged; }
        }

        public bool IsInMaintenanceMode
        {
            get { return this.Core.IsInMaintenanceMode; }
        }

        public bool IsModbus
        {
            get { return this.Core.IsModbus; }
        }

        public bool IsPhysical
        {
            get { return this.Core.IsPhysical; }

        }

        public bool IsOnline
        {
            get { return this.Core.IsOnline; }
            // Writes through to the core device, so anything else holding the core sees the new
            // value.
            set { this.Core.IsOnline = value; }
        }

        public bool IsNoLink
        {
            get { return this.Core.IsNoLink; }

        }

        public string LongAlias
        {
            get { return this.Core.LongAlias; }
            set { this.Core.LongAlias = value; }
        }

        public string LongName
        {
            get { return this.Core.LongName; }
        }

        public IGeneralNetwork Network
        {
            // Returns the composite parent, not Core.Network, so callers stay within the composite
            // tree.
            get { return this.Parent; }
        }

        public string ModelName
        {
            get { return this.Core.ModelName; }
        }

        public DeviceParameterSession ParameterSession
        {
            get { return this.Core.ParameterSession; }
        }

        public string ParamManagerName
        {
            get { return this.Core.ParamManagerName; }
        }

        public IEnumerable<IGeneralResource> Resources
        {
            // ConcurrentDictionary.Values returns a copy taken at the time of the call, so
            // resources added later do not appear in a result already obtained.
            get { return this._compositeResources.Values; }
        }

        public string ShortAlias
        {
            get { return this.Core.ShortAlias; }
            set { this.Core.ShortAlias = value; }
        }

        public string ShortName
        {
            get { return this.Core.ShortName; }
        }

        public DeviceStatus Status
        {
            get { return this.Core.Status; }
        }

        public bool UsesShortAlias
        {
            get { return this.Core.UsesShortAlias; }
        }

        /// <summary>
        /// Parent interface property
        /// </summary>
        private CompositeNetwork Parent { get; }

        /// <summary>The underlying device</summary>
        private IGeneralDevice Core { get; }

        public IGeneralResource this[ResourceCoordinates resourceCoordinates]
        {
            get
            {
                IGeneralResource resource;
                // If the coordinates are unknown, TryGetValue leaves resource null, so the indexer
                // returns null rather than throwing.
                this._compositeResources.TryGetValue(resourceCoordinates, out resource);
                return resource;
            }
        }

        private void AddResources(IGeneralDevice fromNetwork)
        {
            foreach (var resource in fromNetwork.Resources)
            {
                // TryAdd ignores coordinates that are already present, so an existing entry is
                // never replaced.
                this._compositeResources.TryAdd(resource.Coordinates, resource);
            }
        }

        /// <summary>
        /// This method creates and adds a composite resource to this device if a resource
        /// with the same coordinates is not already added. If the resource already exists,
        /// the current composite resource is returned.
        /// </summary>
        /// <param name="resource">The interface resource to add</param>
        /// <returns>A matching composite resource in this network</returns>
        public IGeneralResource AddResource(IGeneralResource resource)
        {
            // If the coordinates are already present, the argument is not stored. The lookup that
            // follows returns the instance actually held, which may be a different object from the
            // one passed in, so callers must use the returned value.
            this._compositeResources.TryAdd(resource.Coordinates, resource);
            IGeneralResource compositeResource;
            this._compositeResources.TryGetValue(resource.Coordinates, out compositeResource);
            return compositeResource;
        }

        public IRVDHandler GetCachedRvdHandler()
        {
            return this.Core.GetCachedRvdHandler();
        }

        public IEnumerable<DeviceCommandDescriptor> GetCommandDescriptors()
        {
            return this.Core.GetCommandDescriptors();
        }

        public DeviceCommandInstance GetCommandInstance(ResourceId keyDescriptorId)
        {
            return this.Core.GetCommandInstance(keyDescriptorId);
        }

        public DeviceCommandInstance GetCommandInstance(DeviceCommandDescriptor keyDescriptor)
        {
            return this.Core.GetCommandInstance(keyDescriptor);
        }

        public IRVDHandler GetNewRvdHandler()
        {
            return this.Core.GetNewRvdHandler();
        }

        public DeviceParameterAbstractInstance GetParameter(string label)
        {
            return this.Core.GetParameter(label);
        }

        public DeviceParameterSession GetParameterSession()
        {
            return this.Core.GetParameterSession();
        }

        public IEnumerable<IGeneralResource> ResourcesOfCategory(ResourceCategory rc)
        {
            // Unlike Resources, this filters out offline resources as well as resources of other
            // categories.
            return this.Resources.Where(r => r.IsOnline && r.Category == rc);
        }

        public void StopRvd()
        {
            this.Core.StopRvd();
        }

        public void UpdateResources()
        {
            // Only the core is updated here. The composite map is not re-read, so resources the
            // core gains afterwards appear here only if they are passed to AddResource.
            this.Core.UpdateResources();
        }
    }
}
