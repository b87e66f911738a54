/*
 * Holds a set of resource coordinates together with a time window, which is either a fixed
 * absolute interval or a relative interval type mapped to a span that ends at the current time.
 * Every property setter stains the persistence state, so any edit marks the profile as changed.
 * Static helpers turn coordinate lists into a separator-joined string grouped by device and back,
 * and test whether a set of resources can be HACCP. Turning IsHaccp on keeps only analog inputs,
 * or one analog plus one status per device, and Visible and Project then expose only the analog
 * resources. Automatic profiles carry a name prefix, which user edits replace with a suffix.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;

#endregion

namespace Dalvato.Go.Business.Profiles {
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class HistoricalDataProfile : Set<ResourceCoordinates>, IResourceProfile, ITemporalProfile,
        IPersisted<Int32>, IDeepCloneable<HistoricalDataProfile> {
        private const String AutomaticProfilePrefix  = "# ";
        private const String AutomaticProfileToNormalSuffix  = "_1";
        private const Char Separator   = '|';
        /// <summary>
        /// Shared counter that gives each new instance its Id in creation order; Description is the
        /// only place that reads the Id.
        /// </summary>
        private static Int32 instanceCount;

        private readonly Integer1BasedPersistenceState _persistenceState;

        private TimeInterval _absolute;
        private Boolean      _isAbsolute;
        private Boolean      _isAutomatic;
        private Boolean      _isHaccp;
        private Boolean      _isReadOnly;
        private String       _name;

        private  TimeSpan _originalAbsoluteTimeSpan;

        /// <summary>
        /// Relative interval type used while the profile is not absolute; it is kept even in
        /// absolute mode, so clearing IsAbsolute brings it back.
        /// </summary>
        private HistoricalIntervalType _historicalIntervalType = HistoricalIntervalType.FirstOpening;

        
        /// <summary>
        /// Setting Absolute here also sets _isAbsolute, so a new profile starts absolute, running
        /// from the base date to now. CreateRelative's initializer runs after this and leaves
        /// absolute mode unless it is given the Absolute type.
        /// </summary>
        public HistoricalDataProfile() {
            _persistenceState = new Integer1BasedPersistenceState {
                Uncleanable = true
            };
            Absolute        = new TimeInterval(ProfileConstants.BaseDate, DateTime.Now);
            SurrogateId     = -1;
            Categories      = new UserDefinedCategories();
            Id              = instanceCount++;
        }

        public static TimeSpan DefrostLatency =>
            GenericSettings.HistoricalHaccpDefrostLatency;

        /// <summary>
        /// Assigning an interval also switches the profile into absolute mode.
        /// </summary>
        public TimeInterval Absolute {
            get => _absolute;

            set {
                _absolute     = value;
                _isAbsolute = true;
                PersistenceState.Stain();
            }
        }
        
        public Boolean CanBeHaccp =>
            ComputeCanBeHaccp(this);

        public String Description {
            get {
                // For example, Id 3 named A with 5 resources in relative mode gives "3 A(5R
                // <until>/<type>)".
                var r = $"{Id} {Name}({Count}R ";
                return IsAbsolute ? $"{r}{Interval.Since}>{Interval.Until})" : $"{r}{Interval.Until}/{HistoricalIntervalType})";
            }
        }

        /// <summary>
        /// Counts every resource that is not an analog input.
        /// </summary>
        public Int32 DigitalEstimationCount =>
            FindAll(c => !c.ResourceId.IsAnalogInput).Count;
        
        public HistoricalIntervalType HistoricalIntervalType {
            // In absolute mode the getter reports Absolute, whatever type is stored.
            get => IsAbsolute ? HistoricalIntervalType.Absolute : _historicalIntervalType;

            set {
                _historicalIntervalType = value;
                // Assigning the Absolute type enters absolute mode, and any other type leaves it.
                _isAbsolute           = _historicalIntervalType == HistoricalIntervalType.Absolute;
                PersistenceState.Stain();
            }
        }

        /// <summary>
        /// In relative mode the window is rebuilt on every read: it ends now and starts now minus
        /// the span mapped to the stored type, so two reads give different intervals.
        /// </summary>
        public TimeInterval Interval => 

            !IsAbsolute 
                ? new TimeInterval(DateTime.Now - ProfileConstants.INTERVAL_MAP[HistoricalIntervalType], DateTime.Now) 
                : Absolute;

        public Boolean IsAbsolute {
            get => _isAbsolute;

            set {
                _isAbsolute = value;
                PersistenceState.Stain();
            }
        }
        
        public Boolean IsAutomatic {
            get => _isAutomatic;

            set {
                _isAutomatic = value;
                PersistenceState.Stain();
            }
        }
        
        public Boolean IsHaccp {
            get => _isHaccp;

            set {
                _isHaccp = value;
                // Turning HACCP on trims the resources at once. Turning it off does not bring the
                // removed resources back.
                if (value) {
                    MakeHaccpCompliant();
                }

                PersistenceState.Stain();
            }
        }

        public override Boolean IsReadOnly {
            get => _isReadOnly;

            set {
                _isReadOnly = value;
                PersistenceState.Stain();
            }
        }

        public String Name {
            get => _name;

            set {
                _name = value;
                PersistenceState.Stain();
            }
        }

        /// <summary>
        /// In absolute mode this returns the span recorded by UpdateOriginalAbsoluteTimeSpan, which
        /// is zero until one of those overloads is called.
        /// </summary>
        public TimeSpan OriginalTimeSpan => IsAbsolute ? _originalAbsoluteTimeSpan : Interval.Span;
        
        public PersistenceState<Int32> PersistenceState =>
            _persistenceState;

        public Int32 SurrogateId {
            get; set;
        }

        public Set<ResourceCoordinates> Visible =>
            IsHaccp ? new Set<ResourceCoordinates>(this.Where(r => r.ResourceId.IsAnalogInput)) : this;

        private String DebuggerDisplay {
            get {
                var h = HistoricalIntervalType.ToString();
                if (HistoricalIntervalType == HistoricalIntervalType.Absolute) {
                    h = Absolute.ToString();
                }


                return $"{Count}, {h}";
            }
        }

        private Int32 Id {
            get;
        }


        internal UserDefinedCategories Categories { get; set; }

        /// <summary>
        /// A device passes when all of its resources are analog inputs, or when it has exactly one
        /// analog input and exactly one status, whatever other resources it has. For example,
        /// analog plus status passes, but analog plus one non-status digital gives 1 of 2 analog
        /// and no status, so it fails. An empty input gives true.
        /// </summary>
        public static Boolean ComputeCanBeHaccp(IEnumerable<ResourceCoordinates> resources) =>
            resources.GroupBy(r => r.DeviceCoordinates)
                .Select(g => g)
                .All(d => {
                    var dCount = d.Count(r => r.ResourceId.IsAnalogInput);
                    return dCount == d.Count() || dCount == 1 && d.Count(r => r.ResourceId.IsStatus) == 1;
                });

        public static HistoricalDataProfile CreateAbsolute(IEnumerable<ResourceCoordinates> coordinates, DateTime from, DateTime to) {
            var p = new HistoricalDataProfile {
                Absolute = new TimeInterval(from, to)
            };
            p.AddRange(coordinates);
            return p;
        }

        public static HistoricalDataProfile CreateRelative(IEnumerable<ResourceCoordinates> coordinates, HistoricalIntervalType intervalType) {
            var p = new HistoricalDataProfile {
                HistoricalIntervalType = intervalType
            };
            // Null coordinates give an empty relative profile.
            p.AddRange(coordinates ?? Array.Empty<ResourceCoordinates>());
            return p;
        }

        /// <summary>
        /// Splits on '|' and walks the tokens in order. A device token becomes the current device,
        /// and each resource token after it is joined to that device. Resource tokens before any
        /// device, and tokens that match neither pattern, are dropped. For example, device,
        /// resource, resource, device, resource yields three coordinates.
        /// </summary>
        public static IEnumerable<ResourceCoordinates> Deserialize(String text) {
            var a = text.Split(Separator);
            var   r = new List<ResourceCoordinates>();
            DeviceCoordinates device = null;
            foreach (var n in a) {
                if (DeviceCoordinates.DeviceCoordinatesPattern.IsMatch(n)) {
                    device = DeviceCoordinates.Parse(n);
                }

                if (ResourceId.ResourceIdPattern.IsMatch(n) && device != null) {
                    r.Add((Int32)device.InterfaceCoordinates + device.DeviceId + ResourceId.Parse(n));
                }
            }

            return r;
        }

        /// <summary>
        /// Sorts the caller's list in place, then writes each device once before its resources.
        /// This relies on the sort keeping each device's resources next to each other. Tokens are
        /// separated by '|' with none at the end: two resources on device A and one on B give
        /// "A|r1|r2|B|r3". An empty list gives an empty string.
        /// </summary>
        public static String Serialize(List<ResourceCoordinates> coordinates) {
            var coordinateString = new StringBuilder();
            coordinates.Sort();

            DeviceCoordinates previous = null;
            for (var i = 0; i < coordinates.Count; i++) {
                if (coordinates[i].DeviceCoordinates != previous) {
                    previous = coordinates[i].DeviceCoordinates;
                    coordinateString.Append(previous);
                    coordinateString.Append(Separator);
                }

                coordinateString.Append(coordinates[i].ResourceId);
                if (i < coordinates.Count - 1) {
                    coordinateString.Append(Separator);
                }
            }

            return coordinateString.ToString();
        }

        public Object Clone() =>
            DeepClone();

        public HistoricalDataProfile DeepClone() {
            // The initializer sets fields directly, so the HACCP trimming is not rerun. The clone
            // gets a new Id and a zero original absolute span, because _originalAbsoluteTimeSpan
            // is not copied.
            var p = new HistoricalDataProfile {
                _isReadOnly              = _isReadOnly,
                _isHaccp               = _isHaccp,
                _absolute              = _absolute,
                _isAbsolute            = _isAbsolute,
                _isAutomatic           = _isAutomatic,
                _name                  = _name,
                _historicalIntervalType = _historicalIntervalType,
                SurrogateId            = SurrogateId,
                Categories             = Categories.DeepClone()
                
            };
            // Resources are deep-cloned one by one, so the two profiles share no coordinate
            // objects.
            foreach (var c in this) {
                p.Add(c.DeepClone());
            }

            return p;
        }
        
        public Boolean Equals(HistoricalDataProfile other) {
            if (other == null) {
                return false;
            }

            var b = true;

            // IsAutomatic, SurrogateId, Categories and Id are not compared. Two profiles that
            // differ only in these count as equal when their resource sets are equal.
            return b &&
                   Absolute.Equals(other.Absolute) && 
                   IsAbsolute.Equals(other.IsAbsolute) &&
                   IsHaccp.Equals(other.IsHaccp) &&
                   IsReadOnly.Equals(other.IsReadOnly) &&
                   Name.Equals(other.Name) &&
                   _historicalIntervalType.Equals(other._historicalIntervalType) &&
                   base.Equals(other);
        }

        public Boolean Equals(IResourceProfile other) =>
            other is HistoricalDataProfile p && Equals(p);

        public void FixAutomaticProfileName() {
            // Adds the prefix only once, so calling this again changes nothing.
            if (IsAutomatic && !Name.StartsWith(AutomaticProfilePrefix)) {
                Name = AutomaticProfilePrefix + Name;
            }
        }

        public IHistoricalCoalescence HaccpProfileDefrostCheck(IEnumerable<IHistoricalCoalescence> coalescences) {
            // Materialized once because the list is read by Any, Last and the per-status scan
            // below.
            var cc = coalescences.ToList();

            if (!cc.Any()) {
                return null;
            }

            var latest = cc.Last();
            // Only a latest coalescence of the Regular type gets defrost marking. For any other
            // type, or an empty input, the result is null.
            if (latest.Type != CoalescenceType.Regular) {
                return null;
            }

            var d = (IHistoricalCoalescence)latest.DeepClone();
            foreach (var r in this) {
                if (!r.ResourceId.IsAnalogInput) {
                    continue;
                }

                var status = CorrespondingHaccpStatus(r);
                if (status == null) {
                    continue;
                }

                // Scans all the coalescences, not only the latest. For example, if the status is
                // positive only in the first of three, the analog input is still flagged in the
                // clone of the third.
                if (cc.Any(c => c[status].NumericValue > 0)) {
                    d[r].Metadata.Defrost = true;
                }
            }

            return d;
        }

        public void HandleAutomaticPropertiesOnUserChanges() {
            if (IsAutomatic) { 
                // Replace removes every occurrence of the prefix, not only the leading one, so "#
                // Daily" becomes "Daily_1". IsAutomatic is cleared either way.
                Name = Name.Replace(AutomaticProfilePrefix, "") + AutomaticProfileToNormalSuffix;
            }
            IsAutomatic = false;
        }

        public SiteProjection Project(IGeneralHierarchy hierarchy) =>
            new SiteProjection(hierarchy, null, null, r => Visible.Contains(r.Coordinates)) {
                RemoveEmptyItems = true
            };


        public override String ToString() =>
            Name;

        public void UpdateOriginalAbsoluteTimeSpan() =>
            _originalAbsoluteTimeSpan = Absolute.Span;

        public void UpdateOriginalAbsoluteTimeSpan(TimeSpan timeSpan) {
            _originalAbsoluteTimeSpan = timeSpan;
        }

        /// <summary>
        /// Returns the first status resource on the same device that is not the analog input
        /// itself, or null when the device has none.
        /// </summary>
        private ResourceCoordinates CorrespondingHaccpStatus(ResourceCoordinates analogResourceCoordinates) {
            var deviceCoordinates = analogResourceCoordinates.DeviceCoordinates;
            return this.FirstOrDefault(r => r.DeviceCoordinates == deviceCoordinates &&
                                            r.ResourceId != analogResourceCoordinates.ResourceId &&
                                            r.ResourceId.IsStatus);
        }

        /// <summary>
        /// Works device by device. A device with no analog input is dropped. One with no status
        /// keeps all its analog inputs. Otherwise only the first analog input and the first status
        /// are kept, so analogs A1 and A2 with status S leave A1 and S. The profile is then
        /// intersected with that selection.
        /// </summary>
        private void MakeHaccpCompliant() {
            var n = new Set<ResourceCoordinates>();
            foreach (var device in this.Select(r => r.DeviceCoordinates).Distinct()) {
                var allResourcesInDevice = this.Where(r => r.DeviceCoordinates == device).ToList();
                var analog               = allResourcesInDevice.Where(r => r.ResourceId.IsAnalogInput).ToList();
                var status               = allResourcesInDevice.FirstOrDefault(r => r.ResourceId.IsStatus);

                if (analog.Count == 0)
                    //none of these resources are valid for HACCP
                {
                    continue;
                }

                if (status == null) {
                    n.AddRange(analog);
                }
                else {
                    n.Add(analog[0]);
                    n.Add(status);
                }
            }

            Intersect(n);
        }
    }
}
