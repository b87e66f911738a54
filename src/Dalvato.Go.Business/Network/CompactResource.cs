/*
 * Holds the configuration of one network resource (coordinates, type, unit, labels, online flag,
 * names and user-defined settings) and marks its persistence state dirty whenever a stored value
 * actually changes. Most setters take effect only during an edit session, which is either this
 * resource's own BeginEdit/EndEdit pair or an edit session on its site; writes made outside a
 * session are silently dropped. Create picks a physical or logical subclass by origin, and
 * subclasses supply the current value, description and index. A value attached through
 * ElectAsCurrentResourceValue reports its changes to the site, and for the two virtual alarm
 * resources those changes also set flags on the parent device. CompactResourceUserDefinedInfo
 * keeps user settings that are not gated by editing, stains the owning resource when they change,
 * and builds threshold producers from the current value.
 */
namespace Dalvato.Go.Business.Network
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BusinessObjects;
    using BusinessObjects.Ids;
    using Common.DataTypes;
    using Common.Helpers;
    using Common.Interfaces;
    using Constants;
    using Constants.Enums;
    using Constants.Enums.Legacy;
    using Data;
    using Data.DataSnapshots;
    using Data.Living;

    /// <summary>
    /// Represents a bundle of info relevant to a "resource" in a communication network that doesn't "know" about any running program.
    /// </summary>
    public abstract class CompactResource : IGeneralResource, IComparable<IGeneralResource>, IDeepCloneable<CompactResource>, IEditable, IPersisted<int>, IComparable<CompactResource>
    {
        /// <summary>
        /// Identifies the virtual alarm resource whose value drives the parent device's IsChanged
        /// flag in OnValueChanged.
        /// </summary>
        private static readonly ResourceId DeviceChangedResourceId;
        /// <summary>
        /// When this is null, MinimumAlarmDelayComputer substitutes a function that returns zero,
        /// so ComputedAlarmDelay then equals the user delay alone.
        /// </summary>
        private static Func<IGeneralResource, TimeSpan> minimumAlarmDelayComputer;

        // instance data
        private readonly Integer1BasedPersistenceState _persistenceInfo;
        private ResourceCoordinates _coordinates;
        /// <summary>
        /// Cached parent device, found lazily by ParentDevice. Setting Site and ending an edit
        /// outside a site edit both clear it, so the next read looks the device up again.
        /// </summary>
        private CompactDevice _device;
        private DataValueStructure _historicalMetadata;
        private bool _isEditing;
        private bool _isOnline = true;
        /// <summary>
        /// Whether ResourceLabel.None is present is what HasToBeSaved reports.
        /// </summary>
        private Set<ResourceLabel> _labels;
        private string _measurementUnitCode;
        private ResourceType _resourceType;
        private string _shortName;
        private CompactSite _site;
        private CompactResourceUserDefinedInfo _userDefined;
        private DataValueType _valueType;

        /// <summary>
        /// The two ids are assigned before VirtualResourceIds is built, because the array captures
        /// their values at that moment; building it first would store nulls.
        /// </summary>
        static CompactResource()
        {
            NoLinkResourceId = new ResourceId("ALM00300", null);
            DeviceChangedResourceId = new ResourceId("ALM00301", null);
            VirtualResourceIds = new[] { NoLinkResourceId, DeviceChangedResourceId };
        }

        protected CompactResource()
        {
            _persistenceInfo = new Integer1BasedPersistenceState();
            // New resources start with both None and Quick, so HasToBeSaved is true by default.
            _labels = new Set<ResourceLabel> { ResourceLabel.None, ResourceLabel.Quick };
        }

        /// <summary>
        /// The fully specified resource coordinates.
        /// </summary>
        protected CompactResource(ResourceCoordinates coordinates)
            : this()
        {
            // Writes the field directly, so construction bypasses the setter's edit check and
            // leaves the persistence state unstained.
            _coordinates = coordinates;
        }

        public static readonly ResourceId NoLinkResourceId;
        public static readonly ResourceId[] VirtualResourceIds;

        public virtual string P0435Label { get; } = "";

        public virtual Dalvato.Go.Constants.Enums.ResourceCategory Category
        {
            get { return ResourceCategory.Undefined; }
        }

        public string Color
        {
            // The UserDefined getter creates the info object on first access. Color writes are
            // therefore not gated by IsEditing, but they still stain this resource through the
            // info object.
            get { return UserDefined?.Color; }
            set
            {
                UserDefined.Color = value;
            }
        }

        /// <summary>
        /// Gets or sets the overall resource alarm delay.
        /// </summary>
        /// <remarks>
        /// This is used considering the minimum delay into account.
        /// </remarks>
        public TimeSpan? ComputedAlarmDelay
        {
            get
            {
                // Returns the larger of the minimum delay and the user delay in minutes. For
                // example, a minimum of 5 and a user delay of 2 give 5 minutes, while a user delay
                // of 10 gives 10.
                return DateTimeHelper.Max(
                   MinimumAlarmDelayComputer(this),
                   TimeSpan.FromMinutes(UserDefined.AlarmDelay));
            }
            set
            {
                // Null stores 0. Convert.ToInt32 rounds to the nearest minute with ties going to
                // even, so 1.5 minutes stores 2 and 2.5 stores 2. Because the getter applies the
                // minimum, reading back can return more than was set.
                int minutes = value == null ? 0 : Convert.ToInt32(value.Value.TotalMinutes);
                UserDefined.AlarmDelay = minutes;
            }
        }

        /// <summary>
        /// Gets the coordinates for this resource.
        /// </summary>
        public ResourceCoordinates Coordinates
        {
            get { return _coordinates; }
            // Only CopyTo uses this private setter, so a copy receives coordinates only while it
            // is being edited.
            private set
            {
                // A write outside an edit session is dropped without an exception, and the same
                // holds for the other gated setters below.
                if (!IsEditing)
                {
                    return;
                }

                // Stains only on a real change, so writing the same value again leaves the
                // persistence state clean. The field is assigned in either case.
                if (!Object.Equals(_coordinates, value))
                {
                    PersistenceState.Stain();
                }

                _coordinates = value;
            }
        }

        public IGeneralDevice Device
        {
            get { return ParentDevice; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this resource should be saved.
        /// </summary>
        /// <remarks>This is a convenient and at the same time hacky accessor for the <see cref="ResourceLabel.None"/> label and the <see cref="ResourceLabel.Quick"/> one.</remarks>
        public bool HasToBeSaved
        {
            // Reads only None, while the setter adds or removes None and Quick together. It goes
            // through AddLabels and RemoveLabels, so it is ignored outside an edit session.
            get { return _labels.Contains(ResourceLabel.None); }
            set
            {
                if (value)
                {
                    AddLabels(ResourceLabel.None, ResourceLabel.Quick);
                }
                else
                {
                    RemoveLabels(ResourceLabel.None, ResourceLabel.Quick);
                }
            }
        }

        public DataValueStructure HistoricalMetadata
        {
            // Created on first read, so the getter never returns null.
            get { return _historicalMetadata ?? (_historicalMetadata = new DataValueStructure()); }
            set { _historicalMetadata = value; }
        }

        public ResourceId Id
        {
            get { return Coordinates.ResourceId; }
        }

        public bool IsAlarm
        {
            get { return ResourceType == ResourceType.Alarm; }
        }

        public bool IsEditing
        {
            // Because && binds tighter than ||, this reads as the own flag OR (a site exists AND
            // that site is editing). A site-wide edit session therefore opens the setters of every
            // resource on that site.
            get { return _isEditing || !(Site is null) && Site.IsEditing; }
        }

        public bool IsHaccp
        {
            get { return ResourceId.TypicalHaccp.Contains(Id); }
        }

        /// <summary>
        /// Determines whether this resource is actually badly linked to its parent device or not.
        /// </summary>
        public bool IsNoLink
        {
            // Virtual resources never report no-link themselves. For any other resource the answer
            // comes from the parent device found by coordinates.
            get { return !IsVirtual && ParentDevice.IsNoLink; }
        }

        public bool IsOnline
        {
            get { return _isOnline; }
            set
            {
                if (!IsEditing)
                {
                    return;
                }

                if (!Object.Equals(_isOnline, value))
                {
                    PersistenceState.Stain();
                }

                _isOnline = value;
            }
        }

        internal bool IsSynchronous
        {
            // True when SiteConfigurationHelper classifies the resource type as analog.
            get { return SiteConfigurationHelper.IsAnalog(_resourceType); }
        }

        public bool IsVirtual
        {
            // True only for the two alarm ids built in the static constructor.
            get { return VirtualResourceIds.Contains(Id); }
        }

        public ReadOnlyList<ResourceLabel> Labels
        {
            get
            {
                // Builds a new list sorted by label code on each read, so callers get a snapshot
                // that later label changes do not affect.
                return new ReadOnlyList<ResourceLabel>(
                   from l in _labels
                   orderby l.Code
                   select l);
            }
            set
            {
                // Unlike AddLabels, this setter ignores the edit check and always stains, even
                // when the labels are unchanged.
                _labels = new Set<ResourceLabel>(value);
                PersistenceState.Stain();
            }
        }

        public string LongAlias
        {
            get { return UserDefined?.LongName; }
            set
            {
                UserDefined.LongName = value;
            }
        }

        public string MeasurementUnit
        {
            get { return MeasurementUnitCode; }
        }

        public string MeasurementUnitCode
        {
            // A null unit code is replaced with an empty string, which is also stored, so the
            // getter never returns null.
            get { return _measurementUnitCode ?? (_measurementUnitCode = String.Empty); }
            set
            {
                if (!IsEditing)
                {
                    return;
                }

                if (!Object.Equals(_measurementUnitCode, value))
                {
                    PersistenceState.Stain();
                }

                _measurementUnitCode = value;
            }
        }

        public IEnumerable<string> MeasurementUnitCodeList
        {
            // Yields exactly one element, the current unit code.
            get { yield return MeasurementUnitCode; }
        }

        public PersistenceState<int> PersistenceState
        {
            get { return _persistenceInfo; }
        }

        public ResourceType ResourceType
        {
            get { return _resourceType; }
            set
            {
                if (!IsEditing)
                {
                    return;
                }

                if (!Object.Equals(_resourceType, value))
                {
                    PersistenceState.Stain();
                }

                _resourceType = value;
            }
        }

        public string ShortAlias
        {
            get { return UserDefined?.ShortName; }
            set
            {
                UserDefined.ShortName = value;
            }
        }

        public string ShortName
        {
            // Falls back to the text of Id when no short name is stored. CopyTo therefore copies
            // that fallback text into the copy's own field.
            get { return String.IsNullOrEmpty(_shortName) ? Id.ToString() : _shortName; }
            set
            {
                if (!IsEditing)
                {
                    return;
                }

                if (!Object.Equals(_shortName, value))
                {
                    PersistenceState.Stain();
                }

                _shortName = value;
            }
        }

        public CompactSite Site
        {
            get { return _site; }
            set
            {
                // The device lookup depends on the site, so changing the site drops the cached
                // device.
                _site = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the high threshold for resource values.
        /// </summary>
        public decimal? ThresholdHigh
        {
            get { return UserDefined?.HighThreshold; }
            set
            {
                UserDefined.HighThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets the low threshold for resource values.
        /// </summary>
        public decimal? ThresholdLow
        {
            get { return UserDefined?.LowThreshold; }
            set
            {
                UserDefined.LowThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets the translation information for this resource.
        /// </summary>
        public TranslationEntry Translation { get; set; }

        /// <summary>
        /// Gets a value indicating whether the short alias is shown in place of the ID.
        /// </summary>
        public bool UsesShortAlias
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the user defined information for this resource.
        /// </summary>
        public CompactResourceUserDefinedInfo UserDefined
        {
            // Created lazily and bound to this resource, so its setters stain this resource's
            // persistence state.
            get { return _userDefined ?? (_userDefined = new CompactResourceUserDefinedInfo(this)); }
            set { _userDefined = value; }
        }

        public DataValueType ValueType
        {
            get { return _valueType; }
            set
            {
                if (!IsEditing)
                {
                    return;
                }

                if (!Object.Equals(_valueType, value))
                {
                    PersistenceState.Stain();
                }

                _valueType = value;
            }
        }

        IGeneralValue IGeneralResource.CurrentValue
        {
            get { return CurrentValue; }
        }

        IEnumerable<ResourceLabel> IGeneralResource.Labels
        {
            get { return Labels; }
        }

        /// <summary>
        /// Gets the minimum alarm delay computer.
        /// </summary>
        private static Func<IGeneralResource, TimeSpan> MinimumAlarmDelayComputer
        {
            // Creates the zero-returning default on first use and keeps it in the static field.
            get { return minimumAlarmDelayComputer ?? (minimumAlarmDelayComputer = _ => TimeSpan.Zero); }
        }

        public abstract AbstractResourceValue CurrentValue { get; protected internal set; }
        public abstract TranslatableDescription Description { get; set; }
        public abstract decimal Index { get; protected set; }

        public abstract OriginType Origin { get; }

        /// <summary>
        /// Only logical resources receive the alarm computer. Any origin other than Physical or
        /// Logical throws ArgumentOutOfRangeException.
        /// </summary>
        public static CompactResource Create(OriginType origin, ResourceCoordinates coordinates, Dalvato.Go.Alarms.IAlarmComputer alarmComputer)
        {
            switch (origin)
            {
                case OriginType.Physical:
                    return new Physical.PhysicalResource(coordinates);

                case OriginType.Logical:
                    return new Logical.LogicalResource(coordinates, alarmComputer);

                default:
                    throw new ArgumentOutOfRangeException(nameof(origin));
            }
        }

        public void AddLabels(params ResourceLabel[] labels)
        {
            if (!IsEditing)
            {
                return;
            }

            // Stains only when IntroduceRange returns true. The call happens only inside an edit
            // session.
            if (_labels.IntroduceRange(labels))
            {
                PersistenceState.Stain();
            }
        }

        /// <summary>
        /// Returns whether editing was already active, from either the own flag or the site, before
        /// this call set the own flag.
        /// </summary>
        public virtual bool BeginEdit()
        {
            bool wasEditing = IsEditing;

            _isEditing = true;

            return wasEditing;
        }

        public int CompareTo(CompactResource other)
        {
            // A null other yields -1, so this instance orders before null. Otherwise the order
            // comes from the coordinates alone.
            return other == null ? -1 : Coordinates.CompareTo(other.Coordinates);
        }

        public int CompareTo(IGeneralResource other)
        {
            return other == null ? -1 : Coordinates.CompareTo(other.Coordinates);
        }

        public abstract CompactResource DeepClone();

        /// <summary>
        /// Clears the device cache only when the resource has a site that is not itself editing.
        /// The own flag is always cleared, but IsEditing stays true while the site keeps editing.
        /// </summary>
        public void EndEdit()
        {
            if (Site != null)
            {
                if (!Site.IsEditing)
                {
                    Invalidate();
                }
            }

            _isEditing = false;
        }

        public void Invalidate()
        {
            _device = null;
        }

        public override string ToString()
        {
            return Coordinates.ToString();
        }

        /// <summary>
        /// Reverses ElectAsCurrentResourceValue by unsubscribing the change handler and clearing
        /// the value's back-reference. A null value is ignored.
        /// </summary>
        protected void AbjureAsCurrentResourceValue(AbstractResourceValue value)
        {
            if (value == null)
            {
                return;
            }

            value.ValueChanged -= OnValueChanged;
            value.Resource = null;
        }

        /// <summary>
        /// The copy must already be in an edit session. Otherwise the gated writes (coordinates,
        /// save flag, online flag, labels, unit, type, short name and value type) are dropped,
        /// while description, index, metadata, translation and user info are still assigned.
        /// </summary>
        protected void CopyTo(CompactResource copy)
        {
            copy.Coordinates = Coordinates.DeepClone();
            copy.Description = Description;
            copy.HasToBeSaved = HasToBeSaved;
            copy.HistoricalMetadata = HistoricalMetadata.DeepClone();
            copy.Index = Index;
            copy.IsOnline = IsOnline;
            // Runs after HasToBeSaved, so the None and Quick labels it set are cleared, and the
            // copy ends up with exactly the source's labels.
            copy._labels.Clear();
            copy.AddLabels(_labels.ToArray());
            copy.MeasurementUnitCode = MeasurementUnitCode;
            copy.ResourceType = ResourceType;
            copy.ShortName = ShortName;
            copy.Translation = Translation;
            // Clones the user info with a back-reference to the copy, so later edits on it stain
            // the copy rather than the source.
            copy.UserDefined = UserDefined.DeepCloneFor(copy);
            copy.ValueType = ValueType;
        }

        protected void ElectAsCurrentResourceValue(AbstractResourceValue value)
        {
            if (value == null)
            {
                return;
            }

            // The back-reference is set before subscribing, so the value points to this resource
            // before OnValueChanged can run.
            value.Resource = this;
            value.ValueChanged += OnValueChanged;
        }

        private bool IsDeviceChangedResource
        {
            get { return Id == DeviceChangedResourceId; }
        }

        private bool IsNoLinkResource
        {
            get { return Id == NoLinkResourceId; }
        }

        private CompactDevice ParentDevice
        {
            get
            {
                // The lookup is serialized on the shared site lock. It matches a device whose
                // coordinates equal the resource's device coordinates, and a null result is not
                // cached, so a miss is retried on the next read.
                lock (CompactSite.MasterSynch)
                {
                    return _device ?? (_device = Site.Devices.FirstOrDefault(d => d.Coordinates == Coordinates.DeviceCoordinates));
                }
            }
        }

        /// <summary>
        /// Ignores changes when there is no site or the site is not current. Otherwise it forwards
        /// the transition to the site first, then updates device flags for the two virtual alarm
        /// resources.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs<ResourceValueTransition> e)
        {
            if (Site == null)
            {
                return;
            }

            if (!Site.IsCurrent)
            {
                return;
            }

            Site.OnResourceValueChanged(e.Value);

            if (IsNoLinkResource)
            {
                // A null new value counts as Normal. The device flag becomes true when AlarmHelper
                // reports the state as active or suppressed, and false otherwise.
                var value = (AlarmInternalState)(e.Value.NewValue ?? AlarmInternalState.Normal);
                ParentDevice.IsNoLink = Dalvato.Go.Alarms.AlarmHelper.IsActiveOrSuppressed(value);
            }

            if (IsDeviceChangedResource)
            {
                var value = (AlarmInternalState)(e.Value.NewValue ?? AlarmInternalState.Normal);
                ParentDevice.IsChanged = Dalvato.Go.Alarms.AlarmHelper.IsActiveOrSuppressed(value);
            }
        }

        /// <summary>
        /// Follows the same edit gating and stain-on-change rule as AddLabels.
        /// </summary>
        private void RemoveLabels(params ResourceLabel[] labels)
        {
            if (!IsEditing)
            {
                return;
            }

            if (_labels.RemoveRange(labels))
            {
                PersistenceState.Stain();
            }
        }
    }

    /// <summary>
    /// Bundles some user-defined information about a resource.
    /// </summary>
    public sealed class CompactResourceUserDefinedInfo : IDeepCloneable<CompactResourceUserDefinedInfo>, IEquatable<CompactResourceUserDefinedInfo>
    {
        // instance data
        private int _alarmDelay;
        private bool _isPreferred;
        private string _longName;
        private string _shortName;
        private string _color;
        private decimal? _highThreshold;
        private decimal? _lowThreshold;

        public CompactResourceUserDefinedInfo(CompactResource resource)
        {
            Resource = resource;

            // A new info object starts with the generic default alarm delay, cast to whole
            // minutes.
            _alarmDelay = (int)BusinessObjects.Settings.GenericSettings.GenericSettings.DefaultAlarmDelay;
        }

        /// <summary>
        /// Assigns fields directly, so building an info object never stains the resource.
        /// </summary>
        public CompactResourceUserDefinedInfo(
           CompactResource resource,
           string longName,
           string shortName,
           int alarmDelay,
           bool isPreferred,
           string color,
           decimal? highThreshold,
           decimal? lowThreshold)
        {
            Resource = resource;
            _longName = longName;
            _shortName = shortName;
            _alarmDelay = alarmDelay;
            _isPreferred = isPreferred;
            _color = color;
            _highThreshold = highThreshold;
            _lowThreshold = lowThreshold;
        }

        /// <summary>
        /// Gets or sets the resource's alarm delay, expressed in minutes.
        /// </summary>
        public int AlarmDelay
        {
            get { return _alarmDelay; }
            set
            {
                // These setters are not gated by editing. A changing write needs Resource to be
                // set, because the stain goes through it.
                if (!Object.Equals(_alarmDelay, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _alarmDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the resource has to be shown in the tile.
        /// </summary>
        public bool IsPreferred
        {
            get { return _isPreferred; }
            set
            {
                if (!Object.Equals(_isPreferred, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _isPreferred = value;
            }
        }

        /// <summary>
        /// Gets or sets the long name.
        /// </summary>
        public string LongName
        {
            get { return _longName; }
            set
            {
                if (!Object.Equals(_longName, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _longName = value;
            }
        }

        /// <summary>
        /// Only the constructors set this, so DeepCloneFor is the way to rebind an info object to
        /// another resource.
        /// </summary>
        public CompactResource Resource { get; private set; }

        /// <summary>
        /// Gets or sets the short name.
        /// </summary>
        public string ShortName
        {
            get { return _shortName; }
            set
            {
                if (!Object.Equals(_shortName, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _shortName = value;
            }
        }

        /// <summary>
        /// Gets or sets color
        /// </summary>
        public string Color
        {
            get { return _color; }
            set
            {
                if (!Object.Equals(_color, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _color = value;
            }
        }

        public decimal? HighThreshold
        {
            get { return _highThreshold; }
            set
            {
                if (!Object.Equals(_highThreshold, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _highThreshold = value;
            }
        }

        public decimal? LowThreshold
        {
            get { return _lowThreshold; }
            set
            {
                if (!Object.Equals(_lowThreshold, value))
                {
                    Resource.PersistenceState.Stain();
                }

                _lowThreshold = value;
            }
        }

        public LogicalValueProducer GetHighThresholdProducer()
        {
            // The producer reads the threshold and the current value each time it is evaluated, so
            // later threshold changes are reflected. With no resource or no current value the
            // result is Uninitialized; with no threshold it is false. For example, a value of 12.5
            // against a high threshold of 10 gives true.
            return new LogicalValueProducer(null,
               () =>
               {
                   if (Resource?.CurrentValue != null)
                   {
                       return HighThreshold != null ? ValueAndMetadata.Initialized(Resource.CurrentValue.AsNumber > HighThreshold) : ValueAndMetadata.Initialized(false);
                   }

                   return ValueAndMetadata.Uninitialized;
               });
        }

        public LogicalValueProducer GetLowThresholdProducer()
        {
            return new LogicalValueProducer(null,
               () =>
               {
                   if (Resource?.CurrentValue != null)
                   {
                       // Mirrors the high producer with a strict less-than comparison. A value of
                       // 3 against a low threshold of 5 gives true, and a value equal to the
                       // threshold gives false.
                       return LowThreshold != null ? ValueAndMetadata.Initialized(Resource.CurrentValue.AsNumber < LowThreshold) : ValueAndMetadata.Initialized(false);
                   }

                   return ValueAndMetadata.Uninitialized;
               });
        }

        public CompactResourceUserDefinedInfo DeepCloneFor(CompactResource resource)
        {
            // Unlike DeepClone, which keeps the same owner, this binds the copy to the given
            // resource.
            return new CompactResourceUserDefinedInfo(resource, _longName, _shortName, _alarmDelay, _isPreferred, _color, _highThreshold, _lowThreshold);
        }

        public void CompleteWith(CompactResourceUserDefinedInfo previous)
        {
            // Fills only the gaps from previous. A delay of 0 or less takes previous's delay, so 0
            // with a previous 15 becomes 15. The preferred flag is OR-ed, empty or null strings
            // and null thresholds are filled in, and each assignment goes through a setter, so it
            // stains when it changes a value.
            AlarmDelay = AlarmDelay > 0 ? AlarmDelay : previous.AlarmDelay;
            IsPreferred |= previous.IsPreferred;
            LongName = !string.IsNullOrEmpty(LongName) ? LongName : previous.LongName;
            ShortName = !string.IsNullOrEmpty(ShortName) ? ShortName : previous.ShortName;
            Color = !string.IsNullOrEmpty(Color) ? Color : previous.Color;
            HighThreshold = HighThreshold != null ? HighThreshold : previous.HighThreshold;
            LowThreshold = LowThreshold != null ? LowThreshold : previous.LowThreshold;
        }

        public CompactResourceUserDefinedInfo DeepClone()
        {
            return new CompactResourceUserDefinedInfo(Resource, _longName, _shortName, _alarmDelay, _isPreferred, _color, _highThreshold, _lowThreshold);
        }

        public bool Equals(CompactResourceUserDefinedInfo other)
        {
            bool areAlmostEqual = true;
            // Compares the seven stored values and ignores the owning Resource. Decimal equality
            // ignores scale, so thresholds of 1.0 and 1.00 compare equal.
            return areAlmostEqual &&
                   Object.Equals(_alarmDelay, other._alarmDelay) &&
                   Object.Equals(_isPreferred, other._isPreferred) &&
                   Object.Equals(_longName, other._longName) &&
                   Object.Equals(_shortName, other._shortName) &&
                   Object.Equals(_color, other._color) &&
                   Object.Equals(_highThreshold, other._highThreshold) &&
                   Object.Equals(_lowThreshold, other._lowThreshold);
        }
    }
}
