/*
 * Decides whether an alarm resource activates this category by pairing a device filter and an
 * alarm filter with lists of actions and timeframes. Changing either filter string marks the
 * object dirty and sets MustBeBiased. BiasOn then evaluates both filters against a hierarchy and
 * caches the matching device and alarm coordinate sets, plus the current alarm state values.
 * DoesActivate tests coordinates against those cached sets, or evaluates afresh for another
 * hierarchy, and can also test a timestamp against the timeframes. A filter that is empty or equal
 * to the universal constant accepts every device or alarm without consulting any set.
 */
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Data.Living;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dalvato.Go.Business.Alarms
{
    public sealed class AlarmCategory : IPersisted<int>
    {
        /// <summary>
        /// Universal filters are stored as an empty string by the setters. Comparison with these
        /// constants applies RemoveBlanks to both sides and ignores case.
        /// </summary>
        public const string UniversalAlarmFilter = "<resource/>";
        public const string UniversalDeviceFilter = "<interface><device/></interface>";

        List<AbstractBusinessAction> _actions;
        Set<ResourceCoordinates> _alarmCoordinatesSet;
        string _alarmFilter;
        List<AlarmStateResourceValue> _alarmValues;
        Set<DeviceCoordinates> _deviceCoordinatesSet;
        string _deviceFilter;
        bool _escalate = true;
        bool _isEnabled = true;
        string _name;
        /// <summary>
        /// Stain marks this persistence state as changed. The setters below call it so that edits
        /// are saved.
        /// </summary>
        readonly Integer1BasedPersistenceState _persistenceInfo = new Integer1BasedPersistenceState();
        List<AbstractTimeframe> _validityIntervals;

        /// <summary>
        /// The greedy leading .* makes the last '#' followed by digits win, and at most four digits
        /// are captured. For example, "Pump #12 #5" captures "5", and "#12345" captures "1234".
        /// </summary>
        static readonly System.Text.RegularExpressions.Regex PriorityInNameRegex = new System.Text.RegularExpressions.Regex(@"^.*#(?<priority>\d{1,4}).*$");

        /// <summary>
        /// MustBeBiased starts true because the coordinate sets and alarm values are empty until
        /// BiasOn has run against a hierarchy.
        /// </summary>
        public AlarmCategory()
        {
            IsEnabled = true;
            MustBeBiased = true;
        }


        /// <summary>
        /// Each call wraps the list in a new read-only view, so callers can change the actions only
        /// through Add and Remove.
        /// </summary>
        public ReadOnlyList<AbstractBusinessAction> Actions =>
            new ReadOnlyList<AbstractBusinessAction>(ActionList);

        public int ActiveAlarmCount
        {
            // Counts the alarm values cached by the last BiasOn whose Last value AlarmHelper
            // reports as active. It is 0 before any BiasOn.
            get { var s = _alarmValues; return s == null ? 0 : s.Count(value => value != null && Dalvato.Go.Alarms.AlarmHelper.IsActive(value.Last)); }
        }
        /// <summary>
        /// Returns the cached set itself, unlike DeviceCoordinates, which hands out a copy.
        /// </summary>
        public Set<ResourceCoordinates> AlarmCoordinates => _alarmCoordinatesSet ?? (_alarmCoordinatesSet = new Set<ResourceCoordinates>());
        public string AlarmFilter
        {
            get { return _alarmFilter ?? (_alarmFilter = ""); }
            set
            {
                // A universal filter, whatever its blanks or case, collapses to "", so the getter
                // and Level see one canonical form.
                if (IsUniversalAlarm(value))
                    value = "";
                _alarmFilter = value;
                // Stain and MustBeBiased are set even when the value is unchanged. The cached sets
                // are treated as stale until the next BiasOn.
                _persistenceInfo.Stain();
                MustBeBiased = true;
            }
        }
        public bool AppliesToAllAlarms
        {
            get { return IsUniversalAlarm(AlarmFilter); }
            set
            {
                // Assigning false does nothing. To narrow the scope, assign a concrete AlarmFilter
                // instead.
                if (value) AlarmFilter = UniversalAlarmFilter;
            }
        }
        public bool AppliesToAllDevices
        {
            get { return IsUniversalDevice(DeviceFilter); }
            set
            {
                if (value) DeviceFilter = UniversalDeviceFilter;
            }
        }
        public Set<DeviceCoordinates> DeviceCoordinates
        {
            get
            {
                if (_deviceCoordinatesSet == null)
                    _deviceCoordinatesSet = new Set<DeviceCoordinates>();
                // Returns a copy, so callers cannot alter the cached device set.
                return new Set<DeviceCoordinates>(_deviceCoordinatesSet);
            }
        }
        public string DeviceFilter
        {
            get { return _deviceFilter ?? (_deviceFilter = ""); }
            set
            {
                if (IsUniversalDevice(value))
                    value = "";
                _deviceFilter = value;
                _persistenceInfo.Stain();
                MustBeBiased = true;
            }
        }

        public bool Escalate
        {
            get { return _escalate; }
            set
            {
                // Marks the object dirty only on a real change. IsEnabled and Name follow the same
                // rule.
                if (_escalate != value) PersistenceState.Stain();
                _escalate = value;
            }
        }

        /// <summary>
        /// True only when the category is enabled and has at least one enabled action and at least
        /// one enabled timeframe.
        /// </summary>
        public bool IsActive =>
            IsEnabled && Actions.Count(a => a.IsEnabled) > 0 && Timeframes.Count(i => i.IsEnabled) > 0;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value) PersistenceState.Stain();
                _isEnabled = value;
            }
        }
        public AlarmLevel Level => ComputeLevel(DeviceFilter, AlarmFilter);

        public static AlarmLevel ComputeLevel(string deviceFilter, string alarmFilter)
        {
            // A concrete device filter gives Devices when every alarm is accepted, or
            // DevicesAndAlarmCode otherwise. A universal device filter gives Plant or
            // PlantAndAlarmCode in the same way.
            if (!IsUniversalDevice(deviceFilter))
                return IsUniversalAlarm(alarmFilter) ? AlarmLevel.Devices : AlarmLevel.DevicesAndAlarmCode;

            return IsUniversalAlarm(alarmFilter) ? AlarmLevel.Plant : AlarmLevel.PlantAndAlarmCode;
        }

        public int LevelNumeric => (int) Level;
        public bool MustBeBiased { get; private set; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value) PersistenceState.Stain();
                _name = value;
            }
        }
        public PersistenceState<int> PersistenceState => _persistenceInfo;
        public short Priority
        {
            get
            {
                // A null Name is matched as an empty string, so it yields the fallback.
                Match match = PriorityInNameRegex.Match(Name ?? "");
                // For a name such as "Boiler #7 high", "7" is passed to TryParse with the
                // arguments 0, 1000 and 100. A name without '#' and digits yields 100.
                return match.Success ? TryParseExtension.TryParse<short>(match.Groups["priority"].Value, 0, 1000, 100, null) : (short)100;
            }
        }

        public ReadOnlyList<AbstractTimeframe> Timeframes =>
            new ReadOnlyList<AbstractTimeframe>(ValidityIntervalList);

        List<AbstractBusinessAction> ActionList => _actions ?? (_actions = new List<AbstractBusinessAction>());
        /// <summary>
        /// Set only by BiasOn. DoesActivate compares it by reference to decide whether the cached
        /// sets apply.
        /// </summary>
        IGeneralHierarchy Hierarchy { get; set; }

        List<AbstractTimeframe> ValidityIntervalList => _validityIntervals ?? (_validityIntervals = new List<AbstractTimeframe>());

        /// <summary>
        /// Duplicates, as judged by Contains, are ignored. The timeframe overload below behaves the
        /// same way.
        /// </summary>
        public void Add(AbstractBusinessAction action)
        {
            if (!ActionList.Contains(action))
                ActionList.Add(action);
        }
        public void Add(AbstractTimeframe interval)
        {
            if (!ValidityIntervalList.Contains(interval))
                ValidityIntervalList.Add(interval);
        }

        public void BiasOn(CultureInfo culture, IGeneralHierarchy hierarchy)
        {
            var evaluation = Evaluate(culture, hierarchy, DeviceFilter, AlarmFilter);
            // When no filter rule can be built, the previous cache and MustBeBiased are left
            // untouched.
            if (evaluation == null) return;

            Hierarchy = hierarchy;
            _deviceCoordinatesSet = evaluation.FirstItem;
            _alarmCoordinatesSet = evaluation.SecondItem;

            // Each alarm coordinate is resolved to its resource's current value. Missing resources
            // and values that are not AlarmStateResourceValue are dropped.
            _alarmValues = _alarmCoordinatesSet.Select(c => (Hierarchy.GetResource(c)?.CurrentValue)).OfType<AlarmStateResourceValue>().Where(v => v != null).ToList();

            MustBeBiased = false;
        }

        /// <summary>
        /// This overload also requires a matching timeframe. The overload without a timestamp
        /// ignores timeframes entirely.
        /// </summary>
        public bool DoesActivate(ResourceCoordinates alarmCoordinates, DateTime timestamp) =>
            DoesAlarmActivate(alarmCoordinates) && DoesDeviceActivate(alarmCoordinates.DeviceCoordinates) && IsValidPeriod(timestamp);

        public bool DoesActivate(ResourceCoordinates alarmCoordinates) =>
            DoesAlarmActivate(alarmCoordinates) && DoesDeviceActivate(alarmCoordinates.DeviceCoordinates);

        public bool DoesActivate(ResourceCoordinates alarmCoordinates, IGeneralHierarchy hierarchy)
        {
            // For the hierarchy that was biased on, the cached sets are used. For any other
            // hierarchy the filters are evaluated with the system language culture, and the result
            // is not cached.
            if (hierarchy == Hierarchy) return DoesActivate(alarmCoordinates);

            var evaluation = Evaluate(GenericSettings.SystemLanguage.Culture, hierarchy, DeviceFilter, AlarmFilter);
            // Evaluate can return null here, in which case a non-universal filter does not match.
            return (AppliesToAllDevices || (evaluation != null && evaluation.FirstItem.Contains(alarmCoordinates.DeviceCoordinates))) && (AppliesToAllAlarms || (evaluation != null && evaluation.SecondItem.Contains(alarmCoordinates)));
        }

        public List<TimeInterval> GetSchedule(TimeInterval encompassing, int granularityInMinutes = 5) => AbstractTimeframe.GetSchedule(Timeframes, encompassing, granularityInMinutes);

        /// <summary>
        /// Any single timeframe accepting the timestamp is enough. IsEnabled is not consulted here,
        /// and an empty timeframe list yields false.
        /// </summary>
        public bool IsValidPeriod(DateTime timestamp) =>
            Timeframes.Any(x => x.Check(timestamp));

        public void Remove(AbstractBusinessAction action) => ActionList.Remove(action);
        public void Remove(AbstractTimeframe interval) => ValidityIntervalList.Remove(interval);

        /// <summary>
        /// Removes one occurrence per element given. Elements that are not in the list are skipped
        /// by List.Remove.
        /// </summary>
        public void RemoveAll(IEnumerable<AbstractTimeframe> timeFrames)
        {
            foreach (var f in timeFrames) ValidityIntervalList.Remove(f);
        }
        public void RemoveAll(IEnumerable<AbstractBusinessAction> actions)
        {
            foreach (var a in actions) ActionList.Remove(a);
        }

        public override string ToString()
        {
            return string.Format("{0}: Al.[{1}] v.i.[{2}]", Name, ActionList.Listing(), ValidityIntervalList.Listing());
        }

        private static Pair<Set<DeviceCoordinates>, Set<ResourceCoordinates>> Evaluate(CultureInfo culture, IGeneralHierarchy hierarchy, string deviceFilter, string alarmFilter)
        {
            // The rule is built from the culture name and both filter strings. A null rule means
            // nothing can be evaluated.
            var rule = AdaptiveFilter.Product(culture.Name, deviceFilter, alarmFilter);
            if (rule == null) return null;
            AdaptiveFilter.Evaluation evaluation = rule.EvaluateOn(hierarchy);
            var deviceCoordinatesSet = new Set<DeviceCoordinates>(evaluation.DeviceCoordinates);
            // Only AlarmState resources count as alarm coordinates. Every other resource the
            // filter matches is discarded.
            var alarmCoordinatesSet = new Set<ResourceCoordinates>(evaluation.Resources.Where(r => r.ResourceType == ResourceType.AlarmState).Select(r => r.Coordinates));

            return new Pair<Set<DeviceCoordinates>, Set<ResourceCoordinates>>(deviceCoordinatesSet, alarmCoordinatesSet);
        }
        
        private static bool IsUniversalAlarm(string filter)
        {
            return string.IsNullOrEmpty(filter.RemoveBlanks()) || string.Compare(filter.RemoveBlanks(), UniversalAlarmFilter.RemoveBlanks(), StringComparison.OrdinalIgnoreCase) == 0;
        }
        private static bool IsUniversalDevice(string filter)
        {
            return string.IsNullOrEmpty(filter.RemoveBlanks()) || string.Compare(filter.RemoveBlanks(), UniversalDeviceFilter.RemoveBlanks(), StringComparison.OrdinalIgnoreCase) == 0;
        }

        private bool DoesAlarmActivate(ResourceCoordinates alarmCoordinates)
        {
            // Before BiasOn the set is empty, so a non-universal filter matches no alarm.
            return AppliesToAllAlarms || AlarmCoordinates.Contains(alarmCoordinates);
        }
        private bool DoesDeviceActivate(DeviceCoordinates deviceCoordinates)
        {
            return AppliesToAllDevices || DeviceCoordinates.Contains(deviceCoordinates);
        }


    }
}
