/*
 * Time-of-day windows share one base with a name, an enabled flag and from and to times. Each
 * setter cuts its value to whole minutes within 00:00–23:59 and then marks the lazily created
 * persistence state as changed. Subclasses decide membership through Check. GetSchedule samples an
 * interval at a fixed step and collects the matching instants into a RangeSet, which turns them
 * into intervals.
 */
using Dalvato.Go.Business.Alarms.Timeframes.DataModel;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Alarms.Timeframes
{
    public abstract class AbstractTimeframe
    {
        /// <summary>
        /// This walks from Since to Until, both trimmed to the minute, with Until included. It adds
        /// every sample that at least one timeframe accepts. The RangeSet receives time + step as
        /// its successor, so it can link samples one step apart.
        /// </summary>
        public static List<TimeInterval> GetSchedule(IEnumerable<AbstractTimeframe> timeframes, TimeInterval encompassing, int granularityInMinutes = 5)
        {
            // A granularity of 0 or less would keep the loop from ever advancing, so the value is
            // raised to at least 1 minute.
            TimeSpan step = TimeSpan.FromMinutes(Utilities.NoLessThan(granularityInMinutes, 1));
            RangeSet<DateTime> ranges = new RangeSet<DateTime>(time => time + step);
            // The sequence is materialized once here so it is not enumerated again for every
            // sample.
            List<AbstractTimeframe> items = timeframes.ToList();
            for (DateTime test = encompassing.Since.TrimToMinute(); test <= encompassing.Until.TrimToMinute(); test += step)
            {
                if (items.Any(t => t.Check(test)))
                    ranges.Add(test);
            }
            return ranges.GetRanges().Select(r => new TimeInterval(r.Min, r.Max)).ToList();
        }

        public List<TimeInterval> GetSchedule(TimeInterval encompassing, int granularityInMinutes = 5)
        {
            // This wraps the receiver alone and hands it to the static overload.
            return GetSchedule(this.Singleton(), encompassing, granularityInMinutes);
        }

        public static readonly AlwaysTimeframe Always = new AlwaysTimeframe("Always");
        /// <summary>
        /// This is the upper bound for stored times, so no time can be stored past 23:59.
        /// </summary>
        protected static readonly Time MaxTime = new Time(hour: 23, minute: 59, second: 00, millisecond: 000);
        protected static readonly Time MinTime = Time.Midnight;

        private Time _fromTime;
        private bool _isEnabled = true;
        private string _name;
        private Integer1BasedPersistenceState _persistenceState;
        private Time _toTime;

        protected AbstractTimeframe(string name, Time from, Time to, bool isEnabled)
        {
            this.Name = name;
            this.FromTime = from;
            this.ToTime = to;
            this.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Checks whether the given time falls within the receiving timeframe.
        /// </summary>
        /// <param name="dateTime">The time to check.</param>
        /// <returns>True if the time is within scope; false otherwise.</returns>
        internal abstract bool Check(DateTime dateTime);

        public Time FromTime
        {
            get { return this._fromTime; }
            set
            {
                // Seconds and milliseconds are dropped before clamping, so 14:37:45 is stored as
                // 14:37.
                this._fromTime =
                    new Time(value.Hour, value.Minute, 0, 0).Between(MinTime, MaxTime);
                this.PersistenceState.Stain();
            }
        }

        /// <summary>
        /// Enable or disable this timeframe.
        /// </summary>
        public bool IsEnabled
        {
            get { return this._isEnabled; }
            // The setter is private, so the enabled state can only be set through the constructor.
            private set
            {
                this._isEnabled = value;
                this.PersistenceState.Stain();
            }
        }

        public string Name
        {
            get { return this._name; }
            set
            {
                this._name = value;
                this.PersistenceState.Stain();
            }
        }

        public Integer1BasedPersistenceState PersistenceState
        {
            // The state object is created on first access, which happens inside the constructor's
            // first setter.
            get { return this._persistenceState ?? (this._persistenceState = new Integer1BasedPersistenceState()); }
        }

        public Time ToTime
        {
            // A stored 00:00 is read back as the last millisecond of the day. With From 22:00 and
            // To 00:00, ToTime is therefore end of day and IsCrossMidnight stays false.
            get { return this._toTime != Time.Midnight ? this._toTime : Time.LastMillisecond; }
            set
            {
                this._toTime = new Time(value.Hour, value.Minute, 0, 0).Between(MinTime, MaxTime);
                this.PersistenceState.Stain();
            }
        }

        public abstract TimeframeType Type { get; }

        protected bool IsCrossMidnight
        {
            // With From 22:00 and To 06:00, this is true, because the window wraps past midnight.
            get { return this.FromTime > this.ToTime; }
        }
    }
}
