using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// Device business object intended to be serialized/deserialized in/from Data Acquisition XML file.
    /// Purpose: keep only those properties that are necessary to describe the device,
    /// avoiding  references to descendant and parent hierarchy objects.
    /// </summary>
    public abstract class CompactDevice : IGeneralDevice, IComparable<CompactDevice>, IDeepCloneable<CompactDevice>, IPersisted<int>, IEditable
    {
        #region members

        /// <summary>
        /// Cached by GetNewRvdHandler and reused by GetCachedRvdHandler; StopRvd stops only this
        /// cached instance, so a handler created elsewhere is never stopped here.
        /// </summary>
        protected Dalvato.Go.DataAcquisition.Common.Interfaces.IRVDHandler _cachedRvdHandler;
        protected Set<Commands.DeviceCommandDescriptor> _commands;
        protected bool? _hasParameters;
        protected bool _isOnline;
        protected string _modelName;
        protected CompactDeviceUserDefinedInformation _userDefined;
        private readonly Integer1BasedPersistenceState _persistenceState;
        private ReadOnlyList<CompactResource> _alarms;
        private CreationalDictionary<ResourceCategory, List<IGeneralResource>> _categoryDictionary;
        private BusinessObjects.Ids.DeviceCoordinates _coordinates;
        private CompactInterface _interface;
        private bool _isEditing;
        private DeviceParameterSession _parameterSession;
        private ReadOnlyList<CompactResource> _resources;
        private CompactSite _site;
        private DeviceStatus _status;

        #endregion members
        #region Implementation of IGeneralDevice

        /// <summary>
        /// Sums the last alarm state of each online alarm resource. If the resources were never
        /// built, or were invalidated, the result is the default count, even when alarms exist.
        /// </summary>
        public BusinessObjects.AlarmCount AlarmCount
        {
            get
            {
                var count = default(BusinessObjects.AlarmCount);
                // _alarms is filled only by CreateResources and is not cleared by Invalidate, so
                // until Resources is read it may be null or belong to an earlier build.
                if (_alarms == null)
                    return count;

                foreach (CompactResource resource in _alarms)
                {
                    // Offline alarms are left out, so a device with only offline alarms reports
                    // the default count.
                    if (!resource.IsOnline)
                        continue;

                    // Values of any other type, and null values, are skipped without error.
                    var valueTyped = resource.CurrentValue as AlarmStateResourceValue;
                    if (valueTyped != null)
                        count += (BusinessObjects.AlarmCount)valueTyped.Last;
                }

                return count;
            }
        }

        public abstract Set<Commands.DeviceCommandDescriptor> CommandDescriptors { get; }

        public abstract bool HasCommands { get; }

        public abstract bool HasParameters { get; }

        public abstract bool HasRvd { get; }

        public abstract bool IsModbus { get; }

        public abstract bool IsPhysical { get; }

        public abstract OriginType Origin { get; }

        #endregion Implementation of IGeneralDevice
        /// <summary>
        /// Gets a value indicating whether the transfer from a device to Go is locked, depending on the state of the device.
        /// </summary>
        public bool AreOperationsUnsafe => IsNoLink || IsChanged || !IsConsistent;

        /// <summary>
        /// Gets the coordinates of this device.
        /// </summary>
        /// <value> The coordinates. </value>
        public BusinessObjects.Ids.DeviceCoordinates Coordinates
        {
            get => _coordinates;
            private set
            {
                // Outside an edit session, on this device or on its site, the assignment is
                // silently ignored. CopyTo therefore only has an effect on a copy that is already
                // editing.
                if (!IsEditing)
                    return;

                // Only a real change marks the object as needing to be persisted, so assigning the
                // same value keeps it clean.
                if (!Equals(_coordinates, value))
                    PersistenceState.Stain();

                _coordinates = value;
            }
        }

        /// <summary>
        /// Only physical devices can report Modbus; other device kinds give false whatever their
        /// IsModbus override returns.
        /// </summary>
        public bool HasModbusProtocol => (this is PhysicalDevice device) && device.IsModbus;

        /// <summary>
        /// Gets a value indicating whether the client should hide resource's value.
        /// </summary>
        /// <value> <c>true</c> if the client should hide the value; otherwise, <c>false</c> . </value>
        public bool HideResourceValue => IsChanged;

        /// <summary>
        /// Gets the unique identifier of this device.
        /// </summary>
        public BusinessObjects.Ids.DeviceId Id => Coordinates.DeviceId;

        /// <summary>
        /// Gets the device identification informations.
        /// </summary>
        public virtual BusinessObjects.Settings.DeviceIdentificationInformation IdentificationInformation =>
            new BusinessObjects.Settings.DeviceIdentificationInformation();

        /// <summary>
        /// Gets a value indicating whether this device has the algorithm interface coordinates.
        /// </summary>
        public bool IsAlgorithm => ParentInterface != null && ParentInterface.Id == (int)BusinessObjects.Ids.InterfaceCoordinates.AlgorithmsInterfaceCoordinates;

        /// <summary>
        /// Gets a value indicating whether this device's configuration has changed.
        /// This normally happens when some configuration is subsequently performed on the device
        /// through BTI (Backup/Restore Through Interface).
        /// </summary>
        /// <value> <c>true</c> if this device's configuration has changed; otherwise, <c>false</c> . </value>
        public bool IsChanged
        {
            // This is a bit test on the Status flags; other flags set in Status do not affect the
            // result.
            get => (Status & DeviceStatus.Changed) == DeviceStatus.Changed;
            // Setting or clearing the bit goes through Status, so a real change raises
            // OnDeviceFlagsChanged.
            internal set => Status = value ? Status | DeviceStatus.Changed : Status & ~DeviceStatus.Changed;
        }

        /// <summary>
        /// Gets a value indicating whether this object is currently editing.
        /// </summary>
        public bool IsEditing => _isEditing || (Site != null && Site.IsEditing);

        /// <summary>
        /// Gets a value indicating whether this device is in maintenance mode
        /// </summary>
        /// <value> <c>true</c> if this device is in maintenance mode; otherwise, <c>false</c> . </value>
        public bool IsInMaintenanceMode => false;

        /// <summary>
        /// Gets a value indicating whether this device's data link with the master station is not
        /// connected or is too slow for any reason.
        /// </summary>
        /// <value> <c>true</c> if this device is slow or disconnected; otherwise, <c>false</c> . </value>
        public bool IsNoLink
        {
            get => (Status & DeviceStatus.NoLink) == DeviceStatus.NoLink;
            internal set => Status = value ? Status | DeviceStatus.NoLink : Status & ~DeviceStatus.NoLink;
        }

        /// <summary>
        /// Gets or sets a value indicating the on-line state of this device.
        /// </summary>
        /// <value> <c>true</c> if this device is on-line; otherwise, <c>false</c> . </value>
        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                // Outside an edit session the assignment is silently ignored. The constructor sets
                // the field directly, so a new device starts online.
                if (!IsEditing)
                    return;

                if (!Equals(_isOnline, value))
                    PersistenceState.Stain();

                _isOnline = value;
            }
        }

        public string LongAlias
        {
            get => UserDefined?.LongName;
            // UserDefined is created on first use, so this setter never sees null and marks the
            // device as changed when the name differs.
            set => UserDefined.LongName = value;
        }

        /// <summary>
        /// Gets a combination of Coordinates and ModelName.
        /// </summary>
        public string LongName => $"{Coordinates} {ModelName}";

        /// <summary>
        /// Gets or sets the model name of this device.
        /// </summary>
        public string ModelName
        {
            // The getter never returns null. A null that was assigned is stored but read back as
            // an empty string, and the field is replaced by it.
            get => _modelName ?? (_modelName = string.Empty);
            set
            {
                // Outside an edit session the assignment is silently ignored.
                if (!IsEditing)
                    return;

                if (!Equals(_modelName, value))
                    PersistenceState.Stain();

                _modelName = value;
            }
        }

        public IGeneralNetwork Network => ParentInterface;

        /// <summary>
        /// Gets the current parameter session.
        /// </summary>
        public DeviceParameterSession ParameterSession
        {
            get
            {
                // The session is created once and kept; Invalidate does not clear it, so it
                // outlives changes to the site.
                if (_parameterSession != null)
                    return _parameterSession;

                _parameterSession = GetParameterSession();

                // A null result is not cached, so GetParameterSession is called again on the next
                // read.
                if (_parameterSession == null)
                    return null;

                // The cached session is reused across calls, so it must not clear its state after
                // each read or write.
                _parameterSession.CleanAfterReadWrite = false;

                return _parameterSession;
            }
        }

        /// <summary>
        /// Gets the name of the parameter manager.
        /// </summary>
        /// <value> The name of the parameter manager. </value>
        public virtual string ParamManagerName => string.Empty;

        /// <summary>
        /// Gets the state of persistence for this object.
        /// </summary>
        public PersistenceState<int> PersistenceState => _persistenceState;

        /// <summary>
        /// Gets the resources of this device.
        /// </summary>
        public ReadOnlyList<CompactResource> Resources
        {
            get
            {
                // The resource cache is built and read under the site-wide lock, so it cannot be
                // rebuilt halfway while Invalidate clears it on another thread.
                lock (CompactSite.MasterSynch)
                {
                    if (_resources == null)
                        CreateResources();

                    return _resources;
                }
            }
        }

        public string ShortAlias
        {
            get => UserDefined?.ShortName;
            set => UserDefined.ShortName = value;
        }

        /// <summary>
        /// Gets a string in which is contained the shortname of this device,
        /// reported in the following format:
        /// - <![CDATA[%d.%d]]> for standard gateway devices (DisplayId.DeviceId)
        /// - <![CDATA[%d.%d.%d.%d]]> for backup/virtual ones (Branch.Network.DisplayId.DeviceId).
        /// </summary>
        public string ShortName => Coordinates?.ToString();

        IEnumerable<IGeneralResource> IGeneralDevice.Resources => Resources;

        /// <summary>
        /// Gets or sets the owning site of this device.
        /// </summary>
        /// <value> The site. </value>
        public CompactSite Site
        {
            get => _site;
            set
            {
                // The cached interface, resources and categories all come from the site, so they
                // are dropped whenever the site changes.
                _site = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the current status of this device.
        /// </summary>
        public virtual DeviceStatus Status
        {
            get => _status;
            protected set
            {
                // A notification is sent only when the flags actually change, so assigning the
                // same status raises nothing.
                DeviceStatus oldStatus = _status;
                _status = value;
                if (oldStatus != _status)
                    OnDeviceFlagsChanged(oldStatus, _status);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether to use the short alias to represent this device.
        /// This is true by default because we assume that the client can manage many devices so we identify them through their short name.
        /// </summary>
        public bool UsesShortAlias => true;

        /// <summary>
        /// Gets the user defined information about this device.
        /// </summary>
        public CompactDeviceUserDefinedInformation UserDefined
        {
            // Created on first access and bound to this device, so changes to the names mark this
            // device as changed.
            get => _userDefined ?? (_userDefined = new CompactDeviceUserDefinedInformation(this));
            private set => _userDefined = value;
        }

        /// <summary>
        /// in cache values resource category dictionary
        /// </summary>
        private CreationalDictionary<ResourceCategory, List<IGeneralResource>> Categories
        {
            get
            {
                lock (CompactSite.MasterSynch)
                {
                    // Built once from Resources and then kept until Invalidate. Changes to a
                    // resource's category after that are not picked up.
                    if (_categoryDictionary != null)
                        return _categoryDictionary;

                    // CreationalDictionary is indexed here and in ResourcesOfCategory without a
                    // key check, which relies on it creating a missing category entry on read.
                    _categoryDictionary = new CreationalDictionary<ResourceCategory, List<IGeneralResource>>();

                    foreach (CompactResource resource in Resources)
                        _categoryDictionary[resource.Category].Add(resource);

                    return _categoryDictionary;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CompactResource"/> with the specified resource id.
        /// </summary>
        /// <returns> </returns>
        public CompactResource this[BusinessObjects.Ids.ResourceId resourceId] => Site[new BusinessObjects.Ids.ResourceCoordinates((int)Coordinates.InterfaceCoordinates,
                                                                                                                       Coordinates.DeviceId,
                                                                                                                       resourceId)];

        /// <summary>
        /// Initializes a new instance of the <see cref="CompactDevice"/> class, with the specified coordinates.
        /// </summary>
        /// <param name="coordinates"> The device's <see cref="BusinessObjects.Ids.DeviceCoordinates"/> . </param>
        protected CompactDevice(BusinessObjects.Ids.DeviceCoordinates coordinates)
            : this()
        {
            // Assigned directly, bypassing the setter's edit check, so a newly built device is not
            // marked as changed.
            _coordinates = coordinates;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompactDevice"/> class.
        /// </summary>
        protected CompactDevice()
        {
            // Created before any setter can call Stain on it.
            _persistenceState = new Integer1BasedPersistenceState();
            _isOnline = true;
        }

        /// <summary>
        /// Returns the responsible RVDHandler.
        /// </summary>
        /// <returns></returns>
        protected abstract Dalvato.Go.DataAcquisition.Common.Interfaces.IRVDHandler GenerateRvdHandler();

        /// <summary>
        /// Gets a value indicating whether this <see cref="CompactDevice"/> is consistent.
        /// This is method should be overridden by all devices that have a way to understand if they exist or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if this <see cref="CompactDevice"/> is consistent; otherwise, <c>false</c> .
        /// </value>
        protected virtual bool IsConsistent => Resources.Count > 0;

        protected CompactInterface ParentInterface
        {
            get
            {
                // This local is assigned but the value comes from result.
                CompactInterface @interface;

                lock (CompactSite.MasterSynch)
                {
                    CompactInterface result = _interface;

                    // Resolved through the site on first use and cached until Invalidate. A null
                    // lookup is not cached, so it is looked up again next time.
                    if (result == null)
                        _interface = result = Site[Coordinates.InterfaceCoordinates];

                    return @interface = result;
                }
            }
        }

        /// <summary>
        /// Makes a new instance of <see cref="CompactDevice" /> cloned from this.
        /// </summary>
        /// <returns> A copy of this instance of <see cref="CompactDevice" /> . </returns>
        public abstract CompactDevice DeepClone();

        /// <summary>
        /// Begins an edit session between this device and the element that gets created by LoadCommands().
        /// This must be called before doing whatever changes to the device need to be done because it manages the PersistenceInfo atomatically.
        /// </summary>
        /// <returns> <c>true</c> if already editing; otherwise, <c>false</c> . </returns>
        public virtual bool BeginEdit()
        {
            // The value returned is read before the flag is set, so nested callers can tell
            // whether they opened the session. It also reports true when only the site is editing.
            bool result = IsEditing;
            _isEditing = true;
            return result;
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs
        /// in the same position in the sort order as the other object.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This
        /// instance precedes <paramref name="other"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other"/> . Greater
        /// than zero This instance follows <paramref name="other"/> in the sort order.
        /// </returns>
        /// <param name="other">An object to compare with this instance. </param>
        public int CompareTo(CompactDevice other) => Coordinates.CompareTo(other.Coordinates);

        /// <summary>
        /// Copies received data to a given <see cref="CompactDevice"/> .
        /// </summary>
        /// <param name="copy"> The device that is the destination of the copy. </param>
        protected void CopyTo(CompactDevice copy)
        {
            // Copy members holded by the base
            copy.Coordinates = Coordinates.DeepClone();
            copy.IsOnline = IsOnline;
            copy.ModelName = ModelName;
            // This sets the copy's status through the setter, so it may raise a flags-changed
            // notification if the copy already has a current site.
            copy.Status = Status;
            // The user data is rebound to the copy so that later edits mark the copy as changed,
            // not this device.
            copy.UserDefined = UserDefined.DeepCloneFor(copy);
        }

        /// <summary>
        /// Ends an edit session between this device and the element that was created on BeginEdit().
        /// </summary>
        public void EndEdit()
        {
            CompactSite site = Site;
            // Caches are dropped only when the site is not itself in an edit session; during a
            // site edit the site is left to decide when to invalidate.
            if (site != null && !site.IsEditing)
                Invalidate();
            // Cleared after invalidation, so IsEditing is still true while the caches are dropped.
            _isEditing = false;
        }

        /// <summary>
        /// Gets the count of resources of the specified category currently online and having a valid value.
        /// </summary>
        /// <returns> The number of resources found. </returns>
        public int ActiveResourcesOfCategory(ResourceCategory category)
        {
            int activeCount = 0;

            // Reads the cached category list, building it and the resources on first use.
            foreach (IGeneralResource resource in Categories[category])
            {
                if (resource.IsOnline && resource.CurrentValue != null)
                {
                    object value = resource.CurrentValue.AsObject;

                    if (value != null)
                        switch (resource.ValueType)
                        {
                            case DataValueType.Alphanumeric:
                                activeCount += !string.IsNullOrEmpty(value as string) ? 1 : 0;
                                break;
                            case DataValueType.Numeric:
                                // The boxed numeric type must match exactly. A short, double or
                                // float value is not counted even when it is positive; for example
                                // a boxed 3.0 double counts as 0.
                                activeCount += value is int && (int)value > 0 ? 1 : 0;
                                activeCount += value is long && (long)value > 0 ? 1 : 0;
                                activeCount += value is decimal && (decimal)value > decimal.Zero ? 1 : 0;
                                break;
                            case DataValueType.Boolean:
                                activeCount += value is bool && (bool)value ? 1 : 0;
                                break;
                        }
                }
            }

            return activeCount;
        }

        /// <summary>
        /// Returns the cached RVDHandler
        /// </summary>
        /// <returns></returns>
        public Dalvato.Go.DataAcquisition.Common.Interfaces.IRVDHandler GetCachedRvdHandler()
        {
            // With nothing cached, this creates and caches a new handler, so repeated calls share
            // a single instance.
            return _cachedRvdHandler ?? GetNewRvdHandler();
        }

        /// <summary>
        /// Gets a list containing the command descriptors.
        /// </summary>
        /// <returns> A list containing the command descriptors. </returns>
        public IEnumerable<Commands.DeviceCommandDescriptor> GetCommandDescriptors() => CommandDescriptors;

        /// <summary>
        /// Gets the device command instance.
        /// </summary>
        /// <param name="keyDescriptor"> The command descriptor. </param>
        /// <returns> The device command instance. </returns>
        public abstract Commands.DeviceCommandInstance GetCommandInstance(Commands.DeviceCommandDescriptor keyDescriptor);

        /// <summary>
        /// Gets a DeviceCommandInstance, given the descriptor resource ID.
        /// </summary>
        /// <param name="keyDescriptorId"> the descriptor resource id. </param>
        /// <returns> Instantiated DeviceCommandInstance. </returns>
        public abstract Commands.DeviceCommandInstance GetCommandInstance(BusinessObjects.Ids.ResourceId keyDescriptorId);

        /// <summary>
        /// Creates manually (this should be an exceptional case) the RVD handler.
        /// </summary>
        /// <returns></returns>
        public Dalvato.Go.DataAcquisition.Common.Interfaces.IRVDHandler GetNewRvdHandler()
        {
            _cachedRvdHandler = GenerateRvdHandler();
            return _cachedRvdHandler;
        }

        /// <summary>
        /// Gets parameter that corresponds to specified label.
        /// </summary>
        /// <param name="label"> The label. </param>
        /// <returns> The device parameter that corresponds to the specified label. </returns>
        public DeviceParameterAbstractInstance GetParameter(string label)
        {
            if (string.IsNullOrEmpty(label))
                return null;

            // With no parameter session this gives an empty list, so the method returns null.
            List<DeviceParameterAbstractInstance> list = GetParameters(Utilities.Singleton(label));
            // Typically, it returns only the first element of this list.
            return list.Count != 0
                       ? list[0]
                       : null;
        }

        /// <summary>
        /// Gets the parameter session from this device.
        /// </summary>
        /// <returns> The <see cref="DeviceParameterSession"/> . </returns>
        public abstract DeviceParameterSession GetParameterSession();

        /// <summary>
        /// Updates the resources of this device.
        /// </summary>
        public abstract void UpdateResources();

        /// <summary>
        /// Invalidates all of the cached object's references.
        /// </summary>
        public void Invalidate()
        {
            // The parameter session and the RVD handler are not cleared here; only the
            // hierarchy-derived caches are.
            lock (CompactSite.MasterSynch)
            {
                _interface = null;
                _resources = null;
                _categoryDictionary = null;
                _commands = null;
            }
        }

        /// <summary>
        /// Gets the resources of this device that belong to the specified category.
        /// </summary>
        /// <param name="category"> The resource category. </param>
        /// <returns> The found resources. </returns>
        public IEnumerable<IGeneralResource> ResourcesOfCategory(ResourceCategory category) => new ReadOnlyList<IGeneralResource>(Categories[category]);

        /// <summary>
        /// Stops the device's RVD
        /// </summary>
        /// <returns></returns>
        public void StopRvd()
        {
            _cachedRvdHandler?.Stop();
        }

        /// <summary>
        /// Returns a string that represents the current Device.
        /// </summary>
        /// <returns> A string that represents the current Device. </returns>
        public override string ToString() => LongName;

        /// <summary>
        /// Adds the virtual resources.
        /// </summary>
        protected abstract void AddVirtualResources();

        /// <summary>
        /// Creates the resources list, sorted by user defined group index.
        /// </summary>
        private void CreateResources()
        {
            // With no site, or no site resources, the list is empty. Resources are matched to this
            // device by coordinate equality.
            _resources = Site?.Resources == null
                                ? new ReadOnlyList<CompactResource>()
                                : new ReadOnlyList<CompactResource>(Site?.Resources?.FindAll(r => r.Coordinates.DeviceCoordinates == Coordinates));
            // Alarms are taken from the site resources before the virtual resources are added.
            _alarms = new ReadOnlyList<CompactResource>(_resources.FindAll(r => r.ResourceType == ResourceType.Alarm));

            // Method overridden to insert algorithm specific resources
            AddVirtualResources();
        }

        private List<DeviceParameterAbstractInstance> GetParameters(IEnumerable<string> labels)
        {
            var list = new List<DeviceParameterAbstractInstance>();
            DeviceParameterSession session = ParameterSession;
            if (session != null)
                return session.GetParametersWithLabels(labels);
            return list;
        }

        /// <summary>
        /// Called when the flags of this device has changed.
        /// </summary>
        /// <param name="oldStatus"> The old status. </param>
        /// <param name="newStatus"> The new status. </param>
        private void OnDeviceFlagsChanged(DeviceStatus oldStatus, DeviceStatus newStatus)
        {
            // Notifications are sent only for a site that is current, so changes on copies or
            // detached devices stay silent.
            if (Site == null || !Site.IsCurrent)
                return;

            var transition = new Data.DataSnapshots.DeviceValueTransition(this, oldStatus, newStatus);
            Site.OnDeviceValueChanged(this, transition);
        }

    }

    /// <summary>
    /// Internal object that models user defined parameters of a device.
    /// </summary>
    public sealed class CompactDeviceUserDefinedInformation : IDeepCloneable<CompactDeviceUserDefinedInformation>, IEquatable<CompactDeviceUserDefinedInformation>
    {
        private bool _isPreferred;
        private string _longName;
        private string _shortName;
        private CompactDevice Device { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this device is in one of the user defined views.
        /// </summary>
        /// <value> <c>true</c> if this device is preferred; otherwise, <c>false</c> . </value>
        public bool IsPreferred
        {
            // A device also counts as preferred when any of its resources is preferred. Reading
            // this may build the device's resource cache.
            get => _isPreferred || Device.Resources.Any(r => r.UserDefined.IsPreferred);
            set
            {
                // The assignment always marks the device as changed when the value differs; unlike
                // the device's own setters, there is no edit-session check.
                if (!Equals(_isPreferred, value))
                    Device.PersistenceState.Stain();
                _isPreferred = value;
            }
        }

        /// <summary>
        /// Gets or sets the long name of this device's user defined group.
        /// </summary>
        /// <value> The long name of the group. </value>
        public string LongName
        {
            get => _longName;
            set
            {
                if (!Equals(_longName, value))
                    Device.PersistenceState.Stain();
                _longName = value;
            }
        }

        /// <summary>
        /// Gets or sets the short name of this device's user defined group.
        /// </summary>
        /// <value> The short name of the group. </value>
        public string ShortName
        {
            get => _shortName;
            set
            {
                if (!Equals(_shortName, value))
                    Device.PersistenceState.Stain();
                _shortName = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompactDeviceUserDefinedInformation"/> class with
        /// the device that owns it.
        /// </summary>
        /// <param name="device"> The device that owns this user defined istance. </param>
        internal CompactDeviceUserDefinedInformation(CompactDevice device)
        {
            Device = device;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompactDeviceUserDefinedInformation"/> class
        /// with specified parameters.
        /// </summary>
        /// <param name="device"> The device that owns this user defined istance. </param>
        /// <param name="longName"> The long name of the device. </param>
        /// <param name="shortName"> The short name of the device. </param>
        /// <param name="isPreferred"> If set to <c>true</c> this device has preferred status. </param>
        private CompactDeviceUserDefinedInformation(CompactDevice device, string longName, string shortName, bool isPreferred)
        {
            Device = device;
            _longName = longName;
            _shortName = shortName;
            _isPreferred = isPreferred;
        }

        #region Implementation of IDeepClonable

        /// <summary>
        /// Makes a new instance of <see cref="CompactDeviceUserDefinedInformation"/> cloned from this for a given <see cref="CompactDevice"/>- 
        /// </summary>
        /// <returns></returns>
        public CompactDeviceUserDefinedInformation DeepCloneFor(CompactDevice device)
        {
            // The clone is bound to the given device, which CopyTo relies on so that the copy's
            // edits mark the copy.
            return new CompactDeviceUserDefinedInformation(device,
                                                           _longName,
                                                           _shortName,
                                                           _isPreferred);
        }

        #endregion Implementation of IDeepClonable

        /// <summary>
        /// Completes the current user defined information with previous values.
        /// </summary>
        /// <param name="previous">The <see cref="CompactDeviceUserDefinedInformation"/> being the previous setup.</param>
        public void CompleteWith(CompactDeviceUserDefinedInformation previous)
        {
            // Preferred status can only be gained, never lost. Because IsPreferred reads the
            // resources too, a preferred resource may set the stored flag.
            IsPreferred |= previous.IsPreferred;
            // Empty or null names are filled in from previous; names that are already set are
            // kept. Each assignment marks the device as changed only when the value differs.
            LongName = !string.IsNullOrEmpty(LongName) ? LongName : previous.LongName;
            ShortName = !string.IsNullOrEmpty(ShortName) ? ShortName : previous.ShortName;
        }

        #region Implementation of IDeepCloneable<DeviceUserDefinedInformation>

        /// <summary>
        /// Makes a new instance of <see cref="CompactDeviceUserDefinedInformation"/> cloned from this 
        /// </summary>
        public CompactDeviceUserDefinedInformation DeepClone()
        {
            // Unlike DeepCloneFor, the clone keeps the same owning device.
            return new CompactDeviceUserDefinedInformation(Device,
                                                           _longName,
                                                           _shortName,
                                                           _isPreferred);
        }

        #endregion Implementation of IDeepCloneable<DeviceUserDefinedInformation>

        #region Implementation of IEquatable<DeviceUserDefinedInformation>

        /// <summary>
        /// Gets equatability between instances of <see cref="CompactDeviceUserDefinedInformation"/>
        /// </summary>
        /// <param name="other">The <see cref="CompactDeviceUserDefinedInformation"/> that needs to be compared for equability with this instance.</param>
        /// <returns><c>true</c> if it is the same, <c>false</c> otherwise</returns>
        public bool Equals(CompactDeviceUserDefinedInformation other)
        {
            // Comparison uses only the stored fields, not the resource-derived preference, and
            // ignores the owner. A null other throws.
            bool partial = true;
            return partial &&
                   Equals(_isPreferred, other._isPreferred) &&
                   Equals(_longName, other._longName) &&
                   Equals(_shortName, other._shortName);
        }

        #endregion Implementation of IEquatable<DeviceUserDefinedInformation>

    }
}
