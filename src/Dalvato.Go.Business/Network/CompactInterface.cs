#region using namespace(s)

using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;

#endregion using namespace(s)

namespace Dalvato.Go.Business.Network
{

    /// <summary>
    /// Interface business object intended to be serialized/deserialized in/from Data Acquisition XML file.
    /// Purpose: keep only those properties that are necessary to describe the network interface,
    /// avoiding references to descendant and parent hierarchy objects.
    /// </summary>
    public abstract class CompactInterface : IGeneralNetwork,
                                             IComparable<CompactInterface>,

                                             IDeepCloneable<CompactInterface>,
                                             IEditable,
                                             IPersisted<int>
    {
        #region Members
        /// <summary>
        /// Local/global coordinates of this instance
        /// </summary>
        private BusinessObjects.Ids.InterfaceCoordinates _coordinates;

        /// <summary>
        /// Reference to the object STOP/GO interface
        /// </summary>
        protected readonly Dalvato.Go.DataAcquisition.Common.Interfaces.IDaNetworkInterface _dataAcquisition;

        /// <summary>
        /// Collection of devices referring to this interface
        /// </summary>
        private ReadOnlyList<CompactDevice> _devices;

        /// <summary>
        /// Flag that indicates whether this object is being edited
        /// </summary>
        private bool _isEditing;

        /// <summary>
        /// Disposable flag
        /// </summary>
        private bool _isVolatile;

        /// <summary>
        /// Collection of resources referring to this interface (lazy creation)
        /// </summary>
        private ReadOnlyList<CompactResource> _resources;

        /// <summary>
        /// Collection of alarms, referring to this interface, that are online
        /// </summary>
        private ReadOnlyList<IGeneralResource> _onLineAlarms;

        /// <summary>
        /// Internal variable holding the persistence state of the interface
        /// </summary>
        private readonly Integer1BasedPersistenceState _persistenceInfo;

        /// <summary>
        /// Reference to the site object
        /// </summary>
        private CompactSite _site;

        #endregion Members

        #region Implementation of IGeneralNetwork

        /// <summary>
        /// Gets the name of this interface.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets origin of this element.
        /// </summary>
        public abstract OriginType Origin { get; }

        #endregion Implementation of IGeneralNetwork

        /// <summary>
        /// Initializes a new instance of the <see cref="CompactInterface"/> class.
        /// </summary>
        protected CompactInterface()
        {
            // Created before any setter can call Stain on it.
            _persistenceInfo = new Integer1BasedPersistenceState();
            // New interfaces start volatile; the constructor sets this directly, so the new
            // interface is not marked as changed.
            _isVolatile = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompactInterface"/> class, with the specified coordinates.
        /// </summary>
        /// <param name="coordinates"> The interface's coordinates. </param>
        protected CompactInterface(BusinessObjects.Ids.InterfaceCoordinates coordinates)
            : this()
        {
            // Assigned directly, bypassing the setter's edit check.
            _coordinates = coordinates;
        }

        /// <summary>
        /// Gets the acquisition loop related information and metrics.
        /// </summary>
        /// <returns>A new instance of <see cref="PhysicalInterfaceInfo" /> containing various info about acquisition loop.</returns>
        public abstract PhysicalInterfaceInfo AcquisitionLoopInfo { get; }

        /// <summary>
        /// Gets the status of the acquisition, see <see cref="DataAcquisitionStatus"/>.
        /// </summary>
        public abstract DataAcquisitionStatus AcquisitionStatus { get; }

        /// <summary>
        /// Gets the coordinates of this interface.
        /// </summary>
        public BusinessObjects.Ids.InterfaceCoordinates Coordinates
        {
            get { return _coordinates; }
            private set
            {
                // Outside an edit session, on this interface or on its site, the assignment is
                // silently ignored. CopyTo therefore needs the copy to be editing already.
                if (!IsEditing)
                    return;

                if (_coordinates != value)
                    PersistenceState.Stain();
                _coordinates = value;
            }
        }

        /// <summary>
        /// Gets the device IP range.
        /// </summary>
        /// <value>The device IP range.</value>
        public RangeSet<BusinessObjects.Ids.DeviceId> DeviceIdRange
        {
            get
            {
                // Each range is built from the device ids using DeviceId.Successor, so ids that
                // follow one another merge into a single range. Reading this may build the device
                // cache.
                return new RangeSet<BusinessObjects.Ids.DeviceId>(Devices.ConvertAll(input => input.Id), BusinessObjects.Ids.DeviceId.Successor);
            }
        }

        /// <summary>
        /// Gets the collection with this interface's devices.
        /// </summary>
        public ReadOnlyList<CompactDevice> Devices
        {
            get
            {
                lock (CompactSite.MasterSynch)
                {
                    ReadOnlyList<CompactDevice> result = _devices;
                    // Built from the site on first access and cached until Invalidate. This throws
                    // if Site is null, unlike the device, which falls back to an empty list.
                    return _devices = result ?? new ReadOnlyList<CompactDevice>(Site.Devices.FindAll(r => r.Coordinates.InterfaceCoordinates == Coordinates));
                }
            }
        }

        IEnumerable<IGeneralDevice> IGeneralNetwork.Devices => Devices;

        /// <summary>
        /// Gets or sets the estimated loop time in milliseconds.
        /// </summary>
        public virtual TimeSpan? EstimatedLoopTime => null;

        /// <summary>
        /// Gets or sets the field bus settings.
        /// </summary>
        /// <value> Settings that are specific for field bus interfaces. </value>
        public virtual FieldBusCommunicationSettings? FieldBusSettings
        {
            // By default this returns null, and assignments are discarded unless a subclass
            // overrides it.
            get => null;
            set { }
        }

        /// <summary>
        /// Gets the unique Identifier of this interface.
        /// </summary>
        public int Id => Coordinates.Id;

        /// <summary>
        /// Gets a value indicating whether this interface is currently being edited.
        /// </summary>
        /// <value> <c>true</c> if this instance is editing; otherwise, <c>false</c> . </value>
        public bool IsEditing => _isEditing || (Site != null && Site.IsEditing);

        /// <summary>
        /// Gets a value indicating whether this instance is physical.
        /// Virtual ones are those networks that aggregate devices from other interfaces: e.g. BTI network.
        /// </summary>
        public virtual bool IsPhysical => false;

        /// <summary>
        /// Gets or sets a value indicating whether this interface is disposable.
        /// </summary>
        /// <value> <c>true</c> if this instance is volatile; otherwise, <c>false</c> . </value>
        public bool IsVolatile
        {
            // The getter is protected, so outside code can set this value but not read it.
            protected get => _isVolatile;
            set
            {
                // Outside an edit session the assignment is silently ignored.
                if (!IsEditing)
                    return;

                if (_isVolatile != value)
                    PersistenceState.Stain();
                _isVolatile = value;
            }
        }

        /// <summary>
        /// Gets the theorical count of loops in one second.
        /// </summary>
        public virtual int? LoopCount => null;

        /// <summary>
        /// Gets the network interface status.
        /// </summary>
        /// <value> <see cref="NetworkInterfaceStatus"/> . </value>
        public virtual NetworkInterfaceStatus NetworkInterfaceStatus => NetworkInterfaceStatus.OK;

        public IGeneralHierarchy Parent => Site;

        /// <summary>
        /// Gets the persistence state of this interface.
        /// </summary>
        public PersistenceState<int> PersistenceState => _persistenceInfo;
        /// <summary>
        /// Gets the resources of this network interface.
        /// </summary>
        public ReadOnlyList<CompactResource> Resources
        {
            get
            {
                lock (CompactSite.MasterSynch)
                {
                    ReadOnlyList<CompactResource> result = _resources;
                    // Resources are matched by the interface id inside the resource coordinates,
                    // not through this interface's Devices list. Site must be set.
                    return _resources = result ?? new ReadOnlyList<CompactResource>(Site.Resources.FindAll(r => r.Coordinates.NetworkInterfaceId == (int)Coordinates));
                }
            }
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value> The settings. </value>
        public virtual BusinessObjects.Settings.InterfaceSettings Settings => null;

        /// <summary>
        /// Gets or sets the owning site of this device.
        /// </summary>
        /// <value> The site. </value>
        public CompactSite Site
        {
            get => _site;
            set
            {
                _site = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets an online collection of alarms related to this interface.
        /// </summary>
        protected ReadOnlyList<IGeneralResource> OnLineAlarms
        {
            get
            {
                lock (CompactSite.MasterSynch)
                {
                    ReadOnlyList<IGeneralResource> result = _onLineAlarms;
                    // The list is a snapshot of the site's online alarms for this interface, taken
                    // on first access and held until Invalidate. Alarms that come online later are
                    // not included until then.
                    return _onLineAlarms = result ?? new ReadOnlyList<IGeneralResource>(from r in Site.OnLine.Alarms
                                                                                   let id = r.Coordinates.NetworkInterfaceId
                                                                                   where id == (int)Coordinates
                                                                                   select r);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CompactDevice"/> with the specified device id.
        /// </summary>
        /// <value>
        /// The <see cref="CompactDevice"/> .
        /// </value>
        internal CompactDevice this[BusinessObjects.Ids.DeviceId deviceId] => Site[new BusinessObjects.Ids.DeviceCoordinates(Id, deviceId)];

        /// <summary>
        /// Makes a new instance of <see cref="CompactInterface" /> cloned from this.
        /// </summary>
        /// <returns> A copy of this instance of <see cref="CompactInterface" /> . </returns>
        public abstract CompactInterface DeepClone();

        /// <summary>
        /// Begins an edit session between this interface and the element that gets created by <see
        ///  cref="CompactInterface.DeepClone()"/> . This must be called before doing whatever changes to the interface need to be done because it manages the persistence info atomatically.
        /// </summary>
        /// <returns> <c>true</c> if already editing; otherwise, <c>false</c> . </returns>
        public virtual bool BeginEdit()
        {
            // The value returned is read before the flag is set, so nested callers can tell
            // whether they opened the session.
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
        public int CompareTo(CompactInterface other)
        {
            // A null other throws.
            return Coordinates.CompareTo(other.Coordinates);
        }

        /// <summary>
        /// Copies receeived data to a given <see cref="CompactInterface"/> .
        /// </summary>
        /// <param name="copy"> The interface that it's being copied to. </param>
        protected void CopyTo(CompactInterface copy)
        {
            // A new coordinates object is created from the id, and the write takes effect only if
            // the copy is already editing.
            copy.Coordinates = new BusinessObjects.Ids.InterfaceCoordinates(Coordinates.Id);
            copy.IsVolatile = IsVolatile;
        }

        /// <summary>
        /// Detaches this interface from its site.
        /// </summary>
        public abstract void Detach();

        /// <summary>
        /// Ends an edit session between this interface and the element that was created on <see
        ///  cref="CompactInterface.DeepClone()"/> .
        /// </summary>
        public void EndEdit()
        {
            CompactSite site = Site;
            // Caches are kept while the site is in its own edit session.
            if (site != null && !site.IsEditing)
                Invalidate();
            // Cleared after invalidation, so IsEditing stays true while the caches are dropped.
            _isEditing = false;
        }

        /// <summary>
        /// Invalidates all of the cached object's references.
        /// </summary>
        public void Invalidate()
        {
            lock (CompactSite.MasterSynch)
            {
                // Device and resource objects keep their own caches; this clears only the
                // interface's lists.
                _devices = null;
                _resources = null;
                _onLineAlarms = null;
            }
        }

        /// <summary>
        /// Starts end point acquisitions (physical networks).
        /// </summary>
        internal abstract void Start();
        /// <summary>
        /// Stops end point acquisitions (physical networks).
        /// </summary>
        internal abstract void Stop();
    }
}
