/*
 * Holds one site's network tree (interfaces, devices and resources) in three dictionaries keyed by
 * coordinates, and exposes them through lazily built, sorted views and lookups. Changes are only
 * accepted between BeginEdit and EndEdit; each Add or Remove calls Invalidate, which drops every
 * cached view so the next read rebuilds it. All caches are built and cleared under the static
 * MasterSynch lock, which every CompactSite instance shares. Aggregate merges several time-bounded
 * snapshots into one site, with the latest snapshot taking precedence. ExtendWith then fills in
 * any gaps from earlier snapshots and merges online flags, labels and user-defined properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data.DataSnapshots;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Data.Serializers;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// Represents data pertaining to a monitoring site's hierarchy.
    /// 
    /// Site >> Interfaces[] >> Devices[] >> Resources[].
    /// </summary>
    public sealed class CompactSite : IComparable<CompactSite>, IDeepCloneable<CompactSite>, IEditable, IEditableLogicalSpace<CompactInterface, CompactDevice, CompactResource>, ILogicalSpace<CompactInterface, CompactDevice, CompactResource>, IPersisted<int>, IGeneralHierarchy
    {
        /// <summary>
        /// Static, so a single lock serializes cache building and invalidation across every site
        /// instance, not just this one. Monitor locks are re-entrant, which lets a Synch method
        /// read another locked property, as SynchGetDeviceOrder does with Devices.
        /// </summary>
        internal static readonly object MasterSynch = new object();

        /// <summary>
        /// The three keyed dictionaries are the only real store of elements; each list, order map
        /// and set below is derived from them and rebuilt after Invalidate clears it.
        /// </summary>
        private readonly Dictionary<DeviceCoordinates, CompactDevice> _deviceKeyed;
        private readonly Dictionary<InterfaceCoordinates, CompactInterface> _interfaceKeyed;
        /// <summary>
        /// Tracks the database id and dirty state; setters call Stain on it only when a stored
        /// value actually changes.
        /// </summary>
        private readonly Integer1BasedPersistenceState _persistenceInfo;
        private readonly Dictionary<ResourceCoordinates, CompactResource> _resourceKeyed;

        /// <summary>
        /// Lazy caches filled by the Synch methods. A null value means "not built yet or
        /// invalidated", and the next read builds it again.
        /// </summary>
        [UsedImplicitly] private Set<DeviceCommandDescriptor> _commands;
        [UsedImplicitly] private ReadOnlyList<DeviceCoordinates> _deviceCoordinates;
        [UsedImplicitly] private Dictionary<DeviceCoordinates, int> _deviceOrder;
        [UsedImplicitly] private ReadOnlyList<CompactDevice> _devices;
        [UsedImplicitly] private IHistoricalSerializer _historicalSerializer;
        [UsedImplicitly] private Nullable<int> _historicalSerializerVersion;
        [UsedImplicitly] private bool _hasData;
        [UsedImplicitly] private ReadOnlyList<InterfaceCoordinates> _interfaceCoordinates;
        [UsedImplicitly] private ReadOnlyList<CompactInterface> _interfaces;

        /// <summary>
        /// Unlike the other caches, Invalidate does not set this to null; it calls Invalidate on
        /// the existing projection instead.
        /// </summary>
        [UsedImplicitly] private SiteProjection _onLine;
        [UsedImplicitly] private CompactSiteAsLogicalSpace _proxyLogicalSpace;
        [UsedImplicitly] private ReadOnlySortedList<ResourceCoordinates> _resourceCoordinates;
        [UsedImplicitly] private Dictionary<ResourceCoordinates, int> _resourceOrder;
        [UsedImplicitly] private ReadOnlyList<CompactResource> _resources;
        /// <summary>
        /// Computed once on first read or set by Aggregate. Invalidate does not reset it, so it
        /// keeps its first value after later edits.
        /// </summary>
        [UsedImplicitly] private Set<ResourceCoordinates> _synchronousSet;

        /// <summary>
        /// A new site is valid from its construction time with no end; DateTime.MaxValue is what
        /// ToString prints as "forever".
        /// </summary>
        [UsedImplicitly] private DateTime _validEndTime;
        [UsedImplicitly] private DateTime _validStartTime;


        #region Constructors

        /// <summary>
        /// Pass true when elements will be added right away, because Add and Remove do nothing
        /// unless the site is in edit mode.
        /// </summary>
        public CompactSite (bool startEditing)
        {
            this._interfaceKeyed = new Dictionary<InterfaceCoordinates, CompactInterface>();
            this._deviceKeyed = new Dictionary<DeviceCoordinates, CompactDevice>();
            this._resourceKeyed = new Dictionary<ResourceCoordinates, CompactResource>();
            this._persistenceInfo = new Integer1BasedPersistenceState();
            this._validStartTime = DateTime.Now;
            this._validEndTime = DateTime.MaxValue;
            if(startEditing)
                this.BeginEdit();
        }

        #endregion

        #region IComparable<CompactSite> Members

        /// <summary>
        /// Orders sites by ValidStartTime only, which is what Aggregate's sort relies on; other
        /// must not be null.
        /// </summary>
        public int CompareTo (CompactSite other)
        {
            return this._validStartTime.CompareTo(other._validStartTime);
        }

        #endregion

        #region IEditableLogicalSpace<CompactInterface,CompactDevice,CompactResource> Members

        /// <summary>
        /// Merges everything from extender, both logical and physical elements, and inherits its
        /// user-defined properties.
        /// </summary>
        public void ExtendWith (ILogicalSpace<CompactInterface, CompactDevice, CompactResource> extender)
        {
            this.ExtendWith(extender, true, true);
        }

        /// <summary>
        /// Copies in elements whose coordinates are not yet present, then merges state into
        /// matching elements; does nothing unless this site is editing.
        /// </summary>
        public void ExtendWith (ILogicalSpace<CompactInterface, CompactDevice, CompactResource> extender, bool includeLogical, bool inheritUserDefinedProperties)
        {
            // Returning early when not editing matters because Add would ignore the clones anyway,
            // while the merge passes below would still mutate live elements.
            if(!this.IsEditing || extender == null) return;

            // Ends any edit on the extender first, which invalidates its caches so the Interfaces,
            // Devices and Resources read below are rebuilt from its current content.
            var iEditable = extender as IEditable;
            if(iEditable != null)
               iEditable.EndEdit();

            // When includeLogical is false, only Physical* instances pass each filter, so logical
            // elements of the extender are neither copied nor merged.
            foreach(var extenderInterface in extender.Interfaces.Where(i => includeLogical || (i as PhysicalInterface) != null))
            {
                // Existing entries always win: an element is cloned in only when its coordinates
                // are absent, so the data already present is never overwritten.
                if(!this._interfaceKeyed.ContainsKey(extenderInterface.Coordinates))
                    this.Add(extenderInterface.DeepClone());

                foreach(var extenderDevice in extenderInterface.Devices.Where(d => includeLogical || (d as PhysicalDevice) != null))
                {
                    if(!this._deviceKeyed.ContainsKey(extenderDevice.Coordinates))
                        this.Add(extenderDevice.DeepClone());

                    foreach(var extenderResource in extenderDevice.Resources.Where(r => includeLogical || (r as PhysicalResource) != null))
                        if(!this._resourceKeyed.ContainsKey(extenderResource.Coordinates))
                            this.Add(extenderResource.DeepClone());
                }
            }

            // This second pass covers all the extender's devices, including ones that matched an
            // existing device and were not cloned, so their state is merged into the site's own
            // instance.
            foreach(var extenderDevice in extender.Devices.Where(d => includeLogical || (d as PhysicalDevice) != null))
            {
                var siteDevice = this[extenderDevice.Coordinates];
                if(siteDevice == null)
                    continue;
                // Online is combined with OR: a device stays online if any merged snapshot had it
                // online.
                siteDevice.IsOnline |= extenderDevice.IsOnline;
                if(inheritUserDefinedProperties)
                    siteDevice.UserDefined.CompleteWith(extenderDevice.UserDefined);
            }

            // Same merge for resources; labels are added as well as the online flag and
            // user-defined values.
            foreach(var extenderResource in extender.Resources.Where(r => includeLogical || (r as PhysicalResource) != null))
            {
                var siteResource = this[extenderResource.Coordinates];
                if(siteResource == null)
                    continue;
                siteResource.IsOnline |= extenderResource.IsOnline;
                siteResource.AddLabels(extenderResource.Labels.ToArray());
                if(inheritUserDefinedProperties)
                    siteResource.UserDefined.CompleteWith(extenderResource.UserDefined);
            }
        }

        #endregion

        #region IEditable Members

        /// <summary>
        /// Returns the previous editing flag, so a caller can tell whether it opened the edit and
        /// should be the one to call EndEdit.
        /// </summary>
        [UsedImplicitly]
        public bool BeginEdit ()
        {
            var oldValue = this.IsEditing;
            this.IsEditing = true;
            return oldValue;
        }

        /// <summary>
        /// Invalidates before leaving edit mode so readers after EndEdit see views rebuilt from the
        /// edited dictionaries.
        /// </summary>
        public void EndEdit ()
        {
            this.Invalidate();
            this.IsEditing = false;
        }

        public bool IsEditing { get; private set; }

        #endregion

        #region IDeepCloneable<CompactSite> Members

        /// <summary>
        /// Clones each interface, device and resource into a new site built in edit mode. Validity
        /// times, HasData, the serializer version and persistence state are not copied and start as
        /// in the constructor.
        /// </summary>
        public CompactSite DeepClone ()
        {
            var clone = new CompactSite(true);
            foreach(var compactInterface in this.Interfaces)
            {
                clone.Add(compactInterface.DeepClone());
            }
            foreach(var compactDevice in this.Devices)
            {
                clone.Add(compactDevice.DeepClone());
            }
            foreach(var compactResource in this.Resources)
            {
                clone.Add(compactResource.DeepClone());
            }
            // Closes the clone's edit so it behaves like a finished site and cannot be changed
            // without BeginEdit.
            clone.EndEdit();
            return clone;
        }

        #endregion

        #region IGeneralHierarchy Members

        public IEnumerable<IGeneralNetwork> Networks
        {
            get
            {
                return this.Interfaces;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Sums the alarm counts of online devices only, starting from an empty AlarmCount; a site
        /// with no online devices yields the empty count.
        /// </summary>
        public AlarmCount AlarmCount
        {
            get
            {
                var alarmCount = new AlarmCount();
                return this.OnLine.Devices.OfType<CompactDevice>().Aggregate(alarmCount, (current, device) => current + device.AlarmCount);
            }
        }

        /// <summary>
        /// The proxy wrapping this site is created on first access and reused afterwards.
        /// </summary>
        public IGeneralLogicalSpace LogicalSpace
        {
            get
            {
                return this._proxyLogicalSpace ?? (this._proxyLogicalSpace = new CompactSiteAsLogicalSpace(this));
            }
        }

        /// <summary>
        /// Reduces the interface statuses to one value by priority: Together beats Signin, which
        /// beats Standalone, which beats Stopping. For example, interfaces in Stopping and Signin
        /// give Signin.
        /// </summary>
        public DataAcquisitionStatus DataAcquisitionStatus
        {
            get
            {
                if(this.Interfaces.Count == 0)
                    return DataAcquisitionStatus.NoInterfaces;
                if(this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Together))
                    return DataAcquisitionStatus.Together;
                if(this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Signin))
                    return DataAcquisitionStatus.Signin;
                if(this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Standalone))
                    return DataAcquisitionStatus.Standalone;
                if(this.Interfaces.Any(i => i.AcquisitionStatus == DataAcquisitionStatus.Stopping))
                    return DataAcquisitionStatus.Stopping;
                // No interface matched any known status, so a warning is traced and Together is
                // returned as the fallback.
                Tracer.Trace(TraceLevel.Warn, this, "DataAcquisitionStatus", null, DictionaryFacade.WithEntry(GenericSettings.SystemLanguage, DictionaryConstants.INCONSISTENT_DATA_ACQUISITION_STATUS_COMPUTATION, null));
                return DataAcquisitionStatus.Together;
            }
        }

#pragma warning disable 420
        /// <summary>
        /// Keys come in dictionary order, unlike Devices, which is sorted by coordinates.
        /// </summary>
        public ReadOnlyList<DeviceCoordinates> DeviceCoordinates
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetDeviceCoordinates();
                }
            }
        }
#pragma warning restore 420

        public ReadOnlyList<CompactDevice> Devices
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetDevices();
                }
            }
        }

        /// <summary>
        /// Writes are ignored outside edit mode; a changed value marks the persistence state dirty.
        /// </summary>
        public bool HasData
        {
            get
            {
                return this._hasData;
            }
            set
            {
                if(!this.IsEditing)
                    return;
                if(!Equals(this._hasData, value))
                    this.PersistenceState.Stain();
                this._hasData = value;
            }
        }

        /// <summary>
        /// Descriptors from all physical devices, with duplicates removed by
        /// CommandExemplarRetriever.Instance as the equality comparer.
        /// </summary>
        public IEnumerable<DeviceCommandDescriptor> Commands
        {
            get
            {
                lock(MasterSynch)
                    return this.SynchGetCommands();
            }
        }

#pragma warning disable 420
        public ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetInterfaceCoordinates();
                }
            }
        }
#pragma warning restore 420

#pragma warning disable 420
        public ReadOnlyList<CompactInterface> Interfaces
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetInterfaces();
                }
            }
        }
#pragma warning restore 420

        /// <summary>
        /// Always false for this type.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                return false;
            }
        }

#pragma warning disable 420
        /// <summary>
        /// View restricted to online devices and resources, shared by AlarmCount.
        /// </summary>
        public SiteProjection OnLine
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetOnLine();
                }
            }
        }
#pragma warning restore 420

        public PersistenceState<int> PersistenceState // Implements IPersisted<int>.PersistenceState
        {
            get
            {
                return this._persistenceInfo;
            }
        }

#pragma warning disable 420
        public ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetResourceCoordinates();
                }
            }
        }
#pragma warning restore 420

#pragma warning disable 420
        public ReadOnlyList<CompactResource> Resources
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetResources();
                }
            }
        }
#pragma warning restore 420

        /// <summary>
        /// The surrogate id is the persistence state's id.
        /// </summary>
        public int SurrogateId
        {
            get
            {
                return this.PersistenceState.Id;
            }
        }

        public Set<ResourceCoordinates> SynchronousSet
        {
            private set
            {
                this._synchronousSet = value;
            }
            get
            {
                // Built on first read from resources flagged IsSynchronous.
                return this._synchronousSet ?? (this._synchronousSet = new Set<ResourceCoordinates>(this.Resources.Where(r => r.IsSynchronous).Select(r => r.Coordinates)));
            }
        }

#pragma warning disable 420
        /// <summary>
        /// Cached serializer, fetched again from HistoricalSerializerLibrary when none is cached or
        /// the cached one reports IsBotched.
        /// </summary>
        public IHistoricalSerializer HistoricalSerializer
        {
            get
            {
                var ret = this._historicalSerializer;
                if(ret != null && !ret.IsBotched)
                    return ret;

                this._historicalSerializer = HistoricalSerializerLibrary.GetSerializer(this);
                return this._historicalSerializer;
            }
        }

        public Nullable<int> HistoricalSerializerVersion
        {
            get
            {
                return this._historicalSerializerVersion;
            }
            set
            {
                this._historicalSerializerVersion = value;
                // Dropping the cached serializer forces the next HistoricalSerializer read to
                // fetch one for the new version.
                this._historicalSerializer = null;
            }
        }
#pragma warning restore 420

        /// <summary>
        /// Ignored outside edit mode. Setting an end before the start pulls the start back, so
        /// start never exceeds end.
        /// </summary>
        public DateTime ValidEndTime
        {
            set
            {
                if(!this.IsEditing)
                    return;
                if(!Equals(this._validEndTime, value))
                    this.PersistenceState.Stain();
                this._validEndTime = value;
                // Example: start 10:00 and end set to 09:00 leaves both at 09:00.
                if(this._validStartTime > this._validEndTime)
                    this._validStartTime = this._validEndTime;
            }
            get
            {
                return this._validEndTime;
            }
        }

        /// <summary>
        /// Mirror of ValidEndTime: a start after the current end pushes the end forward to the new
        /// start.
        /// </summary>
        public DateTime ValidStartTime
        {
            set
            {
                if(!this.IsEditing)
                    return;
                if(!Equals(this._validStartTime, value))
                    this.PersistenceState.Stain();
                this._validStartTime = value;
                if(this._validEndTime < this._validStartTime)
                    this._validEndTime = this._validStartTime;
            }
            get
            {
                return this._validStartTime;
            }
        }

        /// <summary>
        /// True while the end time is still in the future, which includes the default end of
        /// DateTime.MaxValue.
        /// </summary>
        public bool IsOpenEnded
        {
            get
            {
                return this.ValidEndTime > DateTime.Now;
            }
        }
        #endregion
        #region Private properties

#pragma warning disable 420
        /// <summary>
        /// Maps each device's coordinates to its zero-based position in coordinate order; OrderOf
        /// reads it.
        /// </summary>
        private Dictionary<DeviceCoordinates, int> DeviceOrder
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetDeviceOrder();
                }
            }
        }
#pragma warning restore 420

#pragma warning disable 420
        private Dictionary<ResourceCoordinates, int> ResourceOrder
        {
            get
            {
                lock(MasterSynch)
                {
                    return this.SynchGetResourceOrder();
                }
            }
        }
#pragma warning restore 420
        #endregion
        #region Public indexers

        /// <summary>
        /// The three indexers return null for unknown coordinates instead of throwing, and
        /// ExtendWith and the codomain methods rely on that.
        /// </summary>
        public CompactInterface this[InterfaceCoordinates interfaceCoordinates]
        {
            get
            {
                if(!this._interfaceKeyed.ContainsKey(interfaceCoordinates))
                    return null;
                return this._interfaceKeyed[interfaceCoordinates];
            }
        }

        public CompactDevice this[DeviceCoordinates deviceCoordinates]
        {
            get
            {
                if(!this._deviceKeyed.ContainsKey(deviceCoordinates))
                    return null;
                return this._deviceKeyed[deviceCoordinates];
            }
        }

        public CompactResource this[ResourceCoordinates resourceCoordinates]
        {
            get
            {
                if(!this._resourceKeyed.ContainsKey(resourceCoordinates))
                    return null;
                return this._resourceKeyed[resourceCoordinates];
            }
        }
        #endregion
        #region Static members

        /// <summary>
        /// Sorts the caller's list in place by start time, then walks it from the latest site to
        /// the earliest. Because ExtendWith keeps existing entries, later snapshots take precedence
        /// and earlier ones only add elements the later ones lack.
        /// </summary>
        public static CompactSite Aggregate (List<CompactSite> sites, bool inheritUserDefinedProperties = true)
        {
            // Sort
            sites.Sort();

            // Build aggregate
            var aggregate = new CompactSite(true);

            var synchronousResources = new Set<ResourceCoordinates>();
            // Each input site that ExtendWith reaches is also taken out of edit mode, since
            // ExtendWith ends the extender's edit.
            for(var i = sites.Count - 1; i >= 0; i--)
            {
                aggregate.ExtendWith(sites[i], true, inheritUserDefinedProperties);
                synchronousResources.Unite(sites[i].SynchronousSet);
            }

            // The union of all inputs' synchronous sets is stored directly, so it is not
            // recomputed from the aggregate's own resources.
            aggregate.SynchronousSet = synchronousResources;

            aggregate.EndEdit();
            return aggregate;
        }
        #endregion
        #region Public methods

        public IGeneralResource GetResource (ResourceCoordinates coordinates)
        {
            return this[coordinates];
        }

        /// <summary>
        /// The coordinates argument is not used; the element is keyed by its own Coordinates.
        /// </summary>
        public void Add (InterfaceCoordinates coordinates, CompactInterface value)
        {
            this.Add(value);
        }

        public void Add (DeviceCoordinates coordinates, CompactDevice value)
        {
            this.Add(value);
        }

        public void Add (ResourceCoordinates coordinates, CompactResource value)
        {
            this.Add(value);
        }

        /// <summary>
        /// Replaces any interface with the same coordinates, points the interface back to this
        /// site, then clears the cached views.
        /// </summary>
        public void Add (CompactInterface @interface)
        {
            // If we're not editing, exit
            if(!this.IsEditing)
                return;

            lock(this._interfaceKeyed)
            {
                // Removing first lets Add on the dictionary act as an upsert without throwing on a
                // duplicate key.
                this._interfaceKeyed.Remove(@interface.Coordinates);
                @interface.Site = this;
                this._interfaceKeyed.Add(@interface.Coordinates, @interface);
            }
            this.Invalidate();
        }

        public void Add (CompactDevice device)
        {
            // If we're not editing, exit
            if(!this.IsEditing)
                return;

            lock(this._deviceKeyed)
            {
                this._deviceKeyed.Remove(device.Coordinates);
                device.Site = this;
                this._deviceKeyed.Add(device.Coordinates, device);
            }
            this.Invalidate();
        }

        public void Add (CompactResource resource)
        {
            // If we're not editing, exit
            if(!this.IsEditing)
                return;

            lock(this._resourceKeyed)
            {
                this._resourceKeyed.Remove(resource.Coordinates);
                resource.Site = this;
                this._resourceKeyed.Add(resource.Coordinates, resource);
            }
            this.Invalidate();
        }

        /// <summary>
        /// Returns the removed element, or null when not editing or when nothing is stored under
        /// those coordinates; the device and resource overloads follow the same rule.
        /// </summary>
        public CompactInterface Remove (InterfaceCoordinates interfaceCoordinates)
        {
            if(!this.IsEditing)
                return null;

            // If we don't have it...
            if(!this._interfaceKeyed.ContainsKey(interfaceCoordinates))
                return null;

            var result = this._interfaceKeyed[interfaceCoordinates];
            if(Equals(result, null))
                return null;
            this._interfaceKeyed.Remove(interfaceCoordinates);
            this.Invalidate();
            return result;
        }

        public CompactDevice Remove (DeviceCoordinates deviceCoordinates)
        {
            if(!this.IsEditing)
                return null;

            // If we don't have it...
            if(!this._deviceKeyed.ContainsKey(deviceCoordinates))
                return null;

            var result = this._deviceKeyed[deviceCoordinates];
            if(Equals(result, null))
                return null;
            this._deviceKeyed.Remove(deviceCoordinates);
            this.Invalidate();
            return result;
        }

        public CompactResource Remove (ResourceCoordinates resourceCoordinates)
        {
            if(!this.IsEditing)
                return null;

            // If we don't have it...
            if(!this._resourceKeyed.ContainsKey(resourceCoordinates))
                return null;

            var result = this._resourceKeyed[resourceCoordinates];
            if(Equals(result, null))
                return null;
            this._resourceKeyed.Remove(resourceCoordinates);
            this.Invalidate();
            return result;
        }

        /// <summary>
        /// Filters the sorted device list, so results keep coordinate order.
        /// </summary>
        public ReadOnlyList<CompactDevice> DeviceCodomain (InterfaceCoordinates interfaceCoordinates)
        {
            return this.Devices.FindAll(d => d.Coordinates.InterfaceCoordinates.Equals(interfaceCoordinates));
        }

        /// <summary>
        /// Looks up each coordinate, removes duplicates through the set, then drops the null that
        /// unknown coordinates added.
        /// </summary>
        public ReadOnlyList<CompactDevice> DeviceCodomain (IEnumerable<DeviceCoordinates> deviceCoordinates)
        {
            var found = new Set<CompactDevice>();
            foreach(var coordinates in deviceCoordinates)
                found.Add(this[coordinates]);
            found.Remove(null);
            return new ReadOnlyList<CompactDevice>(found);
        }

        public ReadOnlyList<CompactResource> ResourceCodomain (InterfaceCoordinates interfaceCoordinates)
        {
            return this.Resources.FindAll(r => r.Coordinates.InterfaceCoordinates.Equals(interfaceCoordinates));
        }

        public ReadOnlyList<CompactResource> ResourceCodomain (DeviceCoordinates deviceCoordinates)
        {
            return this.Resources.FindAll(r => r.Coordinates.DeviceCoordinates.Equals(deviceCoordinates));
        }

        public ReadOnlyList<CompactResource> ResourceCodomain (IEnumerable<ResourceCoordinates> resourceCoordinates)
        {
            var found = new Set<CompactResource>();
            foreach(var coordinates in resourceCoordinates)
                found.Add(this[coordinates]);
            found.Remove(null);
            return new ReadOnlyList<CompactResource>(found);
        }

        /// <summary>
        /// Returns the resource's zero-based rank in coordinate order, or -1 for a null resource,
        /// null coordinates or coordinates not in this site. Example: with resources at A &lt; B
        /// &lt; C, B gives 1.
        /// </summary>
        public int OrderOf (CompactResource resource)
        {
            if(resource == null)
                return -1;

            if(resource.Coordinates != null)
            {
                if(!this.ResourceOrder.ContainsKey(resource.Coordinates))
                    return -1;
                return this.ResourceOrder[resource.Coordinates];
            }
            Tracer.Trace(TraceLevel.Warn, "resource has null Coordinates, returning -1");
            return -1;
        }

        /// <summary>
        /// Same ranking for devices, with -1 for null or unknown devices.
        /// </summary>
        public int OrderOf (CompactDevice device)
        {
            if(device == null)
                return -1;

            if(!this.DeviceOrder.ContainsKey(device.Coordinates))
                return -1;

            return this.DeviceOrder[device.Coordinates];
        }

        /// <summary>
        /// Links logical resources with type code "ALM99901" to a high-threshold producer and those
        /// with "ALM99902" to a low-threshold one. Each producer is taken from the user-defined
        /// settings of the resource on the same device whose id is parsed from the logical
        /// resource's index.
        /// </summary>
        public void InitializeProducers ()
        {
            foreach(var logicalResource in this.Resources.OfType<LogicalResource>().Where(r => r.Id.TypeCode == "ALM99901"))
            {
                // Target coordinates are built from the logical resource's own device plus the
                // parsed id; when no resource exists there, the logical resource is left without a
                // producer.
                var coordinates = logicalResource.Coordinates.DeviceCoordinates + ResourceId.TryParse(logicalResource.Id.Index.ToString());
                var resource = this[coordinates];
                if(resource == null)
                    continue;
                var producer = resource.UserDefined.GetHighThresholdProducer();
                logicalResource.SetProducer(producer);
            }
            foreach(var logicalResource in this.Resources.OfType<LogicalResource>().Where(r => r.Id.TypeCode == "ALM99902"))
            {
                var coordinates = logicalResource.Coordinates.DeviceCoordinates + ResourceId.TryParse(logicalResource.Id.Index.ToString());
                var resource = this[coordinates];
                if(resource == null)
                    continue;
                var producer = resource.UserDefined.GetLowThresholdProducer();
                logicalResource.SetProducer(producer);
            }
        }

        /// <summary>
        /// Clears all derived caches under the shared lock; call it after any change to the keyed
        /// dictionaries.
        /// </summary>
        public void Invalidate ()
        {
            lock(MasterSynch)
            {
                this.SynchInvalidate();
            }
        }

        #endregion
        #region Internal methods

#pragma warning disable 420
        /// <summary>
        /// Empty body: calls to these notification methods leave the site unchanged.
        /// </summary>
        internal void OnDeviceValueChanged (CompactDevice device, DeviceValueTransition value)
        {
        }
#pragma warning restore 420

#pragma warning disable 420
        internal void OnInterfaceAcquisitionLoopCompleted (CompactInterface @interface, int n)
        {
        }
#pragma warning restore 420

#pragma warning disable 420
        internal void OnResourceValueChanged (ResourceValueTransition value)
        {
        }
#pragma warning restore 420

        #endregion
        #region Methods called in the data thread

        /// <summary>
        /// Calls Update on the current value of each logical resource of the given interface,
        /// skipping physical resources and ones without a current value.
        /// </summary>
        internal void SetLogicalResourceLastValue (CompactInterface @interface)
        {
            foreach(var compactResource in @interface.Resources)
            {
                if(compactResource.Origin != OriginType.Logical)
                    continue;
                if(compactResource.CurrentValue == null)
                    continue;
                compactResource.CurrentValue.Update();
            }
        }
        #endregion
        #region Synchronized private methods

        /// <summary>
        /// Each Synch method assumes the caller holds MasterSynch and fills its cache only when it
        /// is null.
        /// </summary>
        private Set<DeviceCommandDescriptor> SynchGetCommands ()
        {
            if(this._commands != null)
                return this._commands;

            var descriptors = new List<DeviceCommandDescriptor>();
            foreach(var phy in this.Devices.OfType<PhysicalDevice>())
                descriptors.AddRange(phy.CommandDescriptors);

            this._commands = new Set<DeviceCommandDescriptor>(descriptors.Distinct(CommandExemplarRetriever.Instance));

            return this._commands;
        }

        private ReadOnlyList<DeviceCoordinates> SynchGetDeviceCoordinates ()
        {
            return this._deviceCoordinates ?? (this._deviceCoordinates = new ReadOnlyList<DeviceCoordinates>(this._deviceKeyed.Keys));
        }

        /// <summary>
        /// Indices are assigned in coordinate order and advance only when new coordinates are
        /// added, so they run 0, 1, 2 with no gaps.
        /// </summary>
        private Dictionary<DeviceCoordinates, int> SynchGetDeviceOrder ()
        {
            if(this._deviceOrder != null)
                return this._deviceOrder;

            this._deviceOrder = new Dictionary<DeviceCoordinates, int>(this.Devices.Count);
            var i = 0;
            foreach(var device in this.Devices.OrderBy(d => d.Coordinates))
            {
                if(!this._deviceOrder.ContainsKey(device.Coordinates))
                {
                    this._deviceOrder.Add(device.Coordinates, i);
                    i++;
                }
            }
            return this._deviceOrder;
        }

        /// <summary>
        /// Sorting by coordinates gives Devices, DeviceCodomain and the order maps one stable,
        /// repeatable order.
        /// </summary>
        private ReadOnlyList<CompactDevice> SynchGetDevices ()
        {
            return this._devices ?? (this._devices = new ReadOnlyList<CompactDevice>(this._deviceKeyed.Values.OrderBy(d => d.Coordinates)));
        }

        private ReadOnlyList<InterfaceCoordinates> SynchGetInterfaceCoordinates ()
        {
            return this._interfaceCoordinates ?? (this._interfaceCoordinates = new ReadOnlyList<InterfaceCoordinates>(this._interfaceKeyed.Keys));
        }

        private ReadOnlyList<CompactInterface> SynchGetInterfaces ()
        {
            return this._interfaces ?? (this._interfaces = new ReadOnlyList<CompactInterface>(this._interfaceKeyed.Values.OrderBy(i => i.Coordinates)));
        }

        /// <summary>
        /// The null argument and the two online predicates define which part of the site this
        /// projection shows.
        /// </summary>
        private SiteProjection SynchGetOnLine ()
        {
            return this._onLine ?? (this._onLine = new SiteProjection(this, null, d => d.IsOnline, r => r.IsOnline));
        }

        private ReadOnlySortedList<ResourceCoordinates> SynchGetResourceCoordinates ()
        {
            return this._resourceCoordinates ?? (this._resourceCoordinates = new ReadOnlySortedList<ResourceCoordinates>(this._resourceKeyed.Keys));
        }

        /// <summary>
        /// Same scheme as SynchGetDeviceOrder, applied to resources.
        /// </summary>
        private Dictionary<ResourceCoordinates, int> SynchGetResourceOrder ()
        {
            if(this._resourceOrder != null)
                return this._resourceOrder;

            this._resourceOrder = new Dictionary<ResourceCoordinates, int>(this.Resources.Count);
            var i = 0;
            foreach(var resource in this.Resources.OrderBy(r => r.Coordinates))
            {
                if(!this._resourceOrder.ContainsKey(resource.Coordinates))
                {
                    this._resourceOrder.Add(resource.Coordinates, i);
                    i++;
                }
            }
            return this._resourceOrder;
        }

        private ReadOnlyList<CompactResource> SynchGetResources ()
        {
            return this._resources ?? (this._resources = new ReadOnlyList<CompactResource>(this._resourceKeyed.Values.OrderBy(r => r.Coordinates)));
        }

        /// <summary>
        /// Invalidates elements first, but only those in lists that were already built; elements
        /// never read through a list are not invalidated. It then nulls every cache so the next
        /// read rebuilds it.
        /// </summary>
        private void SynchInvalidate()
        {
            this._interfaces?.ForEach(i => i.Invalidate());
            this._devices?.ForEach(d => d.Invalidate());
            this._resources?.ForEach(r => r.Invalidate());
            
            this._interfaces = null;
            this._interfaceCoordinates = null;
            this._devices = null;
            this._deviceCoordinates = null;
            this._deviceOrder = null;
            this._resources = null;
            this._resourceCoordinates = null;
            this._resourceOrder = null;
            this._commands = null;
            // The online projection is kept but invalidated. The serializer is dropped, so the
            // next read fetches a fresh one for the changed content.
            this._onLine?.Invalidate();
            this._historicalSerializer = null;
        }

        /// <summary>
        /// Summary such as "I:2 D:5 R:40 - &lt;start&gt; -&gt; forever", using invariant culture
        /// for counts and dates, and "forever" when the end is DateTime.MaxValue.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:RemoveCallsToDisposeForLocalObjects")]
        public override string ToString ()
        {
            return "I:" + (this._interfaceKeyed != null ? this._interfaceKeyed.Count.ToString(CultureInfo.InvariantCulture) : "-") + " D:" + (this._deviceKeyed != null ? this._deviceKeyed.Count.ToString(CultureInfo.InvariantCulture) : "-") + " R:" + (this._resourceKeyed != null ? this._resourceKeyed.Count.ToString(CultureInfo.InvariantCulture) : "-") + " - " + this._validStartTime.ToString(CultureInfo.InvariantCulture) + " -> " + (this._validEndTime == DateTime.MaxValue ? "forever" : this._validEndTime.ToString(CultureInfo.InvariantCulture));
        }
        #endregion
    }
}
