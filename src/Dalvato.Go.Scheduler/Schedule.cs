using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler
{
    /// <summary>
    ///     Represents any kind of scheduling, applicable in <see cref="Date" />s, days of the week, <see cref="Month" />s.
    ///     Starting from <see cref="StartDay" />, finishing at <see cref="EndDay" />. If the <see cref="EndDay" /> is set to
    ///     null
    ///     the schedule refers to a never ending schedule.
    /// </summary>
    public abstract class Schedule
    {
        #region Fields

        private DateTime? _firstExecution;
        private DateTime? _nextExecution;
        private TimeSpan _timeOriginOffset;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     When overridden in a derived class, calculates the next execution to a given time.
        ///     The time interval is always contained within the
        ///     <see cref="StartDay" /> and  <see cref="EndDay" />.
        /// </summary>
        /// <param name="dateTime">The <see cref="System.DateTime" /> used as reference for the calculation.</param>
        /// <returns>The first execution the <see cref="Schedule" /> can offer at or later <paramref name="dateTime" />.</returns>
        public abstract DateTime? CalculateNextExecutionFrom(DateTime dateTime);

        /// <summary>
        /// Calculates the last execution that lies within the given <see cref="TimeInterval"/>.
        /// </summary>
        /// <param name="interval">The interval, both edges of which are inclusive.</param>
        /// <returns>The last execution in the interval or null, if there is no execution in the interval.</returns>
        public DateTime? CalculateLastExecutionIn(TimeInterval interval)
        {
            var retVal = CalculateNextExecutionFrom(interval.Since);
            if (retVal > interval.Until)
            {
                return null;
            }
            while (true)
            {
                // Each step starts from the previous result, so an inclusive next-from returns the
                // same value and ends the loop.
                var next = retVal == null ? null : CalculateNextExecutionFrom(retVal.Value);

                if (retVal == next)
                {
                    return next;
                }

                // Stops at the last execution not later than the interval's end.
                if (next == null || next > interval.Until)
                {
                    return retVal;
                }

                retVal = next;
            }
        }

        /// <summary>
        ///     Compute the next execution time starting from <paramref name="dateTime" />, in order to determine
        ///     if <paramref name="dateTime" /> might be the timestamp of the execution of an activity that has been launched by
        ///     this <see cref="Schedule" />.
        /// </summary>
        /// <param name="dateTime">The <see cref="System.DateTime" /> used as reference for the calculation.</param>
        /// <param name="window">The width of the interval looked at before <paramref name="dateTime" />; ten seconds when null.</param>
        /// <returns>
        ///     The last possible execution lying in between <paramref name="dateTime" /> minus
        ///     <paramref name="window" /> and <paramref name="dateTime" />.
        /// </returns>
        public DateTime? CalculatePreviousExecutionTo(DateTime dateTime, TimeSpan? window=null)
        {
            window = window ?? TimeSpan.FromSeconds(10);
            // Example: 18:00:05 with the default window searches from 17:59:55 to 18:00:05.
            return CalculateLastExecutionIn(new TimeInterval(dateTime - window.Value.Abs(), dateTime));
        }

        #endregion

        #region Properties

        public Date? EndDay { get; }

        /// <summary>
        ///     Gets the next execution of this <see cref="Schedule" />.
        /// </summary>
        public DateTime? NextExecution { get
            {
                // Cached in unshifted time: computed against now minus the offset, then shifted
                // back by the offset on read.
                _nextExecution = _nextExecution ?? CalculateNextExecutionFrom(DateTime.Now - TimeOriginOffset);
                return _nextExecution + TimeOriginOffset;
            }
            private set
            {
                _nextExecution = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Schedule"/> is capable of changing its schedule as time changes.
        /// <para>
        /// When true, the time zero of a task which has been scheduled at 18:00 on monday, also referes to the previous monday, 
        /// and any schedule dealing with difference preceding its current time will run at 18:00 every monday, instead of Sunday at midnight.
        /// </para>
        /// </summary>
        /// <value>
        /// How it should behave.
        /// </value>
        public bool? OriginSensibility { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Schedule"/> subclass defaults to having <see cref="OriginSensibility"/> it or not.
        /// </summary>
        /// <value>The inheritable value: when not set, defaults to <code>false</code>.</value>
        protected virtual bool DefaultOriginSensibility { get { return false; }}

        /// <summary>
        ///     Gets the first possible execution of this <see cref="Schedule" />, calculated on-demand.
        /// </summary>
        protected DateTime FirstExecution
        {
            get
            {
                if (_firstExecution.HasValue)
                    return _firstExecution.Value;

                _firstExecution = CalculateFirstExecution();
                // Clears the cached next execution so it is recomputed after the first execution
                // becomes known.
                _nextExecution = null;
                return _firstExecution.Value;
            }
        }

        /// <summary>
        ///     Gets the date and time from which this <see cref="Schedule" /> can no longer offer executions.
        /// </summary>
        protected virtual DateTime LastChance => EndDay?.Midnight.AddDays(1) ?? DateTime.MaxValue;

        /// <summary>
        /// Gets the first day on which this <see cref="Schedule"/> might return a valid next execution.
        /// </summary>
        public Date StartDay { get; }

        /// <summary>
        ///     Gets the offset that must be added to <see cref="DateTime.Now" /> reference times in order to make the schedule
        ///     relevant again.
        /// </summary>
        /// <value>
        ///     The <see cref="TimeSpan" />, whose <see cref="TimeSpan.Ticks" /> is greater than zero if and only if
        ///     <see cref="DateTime.Now" /> <![CDATA[<]]> <see cref="FirstExecution" />.
        /// </value>
        private TimeSpan TimeOriginOffset
        {
            // The offset is ignored unless the schedule is origin sensitive, though it still
            // accumulates.
            get { return IsOriginSensible ? _timeOriginOffset : TimeSpan.Zero; }
            set { _timeOriginOffset = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Schedule"/> is actually origin sensible, taking into account the overrides and defaults.
        /// </summary>
        /// <value>The value used by the internal logic.</value>
        private bool IsOriginSensible
        {
            get { return OriginSensibility ?? DefaultOriginSensibility; }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Instantiates a new <see cref="Schedule" />, setting <see cref="StartDay" /> to
        ///     <paramref name="startDay" />
        ///     and <see cref="EndDay" /> to <paramref name="endDay" />.
        /// </summary>
        /// <param name="startDay">The value used to initialize <see cref="StartDay" />.</param>
        /// <param name="endDay">The value used to initialize <see cref="EndDay" />.</param>
        protected Schedule(Date startDay, Date? endDay)
        {
            StartDay = startDay;
            EndDay = endDay;
        }

        #endregion

        /// <summary>
        ///     When overridden in a derived class, calculates the first possible execution of this <see cref="Schedule" />.
        /// </summary>
        protected abstract DateTime CalculateFirstExecution();

        internal void MoveTimeOrigin(TimeSpan offset)
        {
            // Offsets add up, so repeated moves combine.
            TimeOriginOffset += offset;
        }

        /// <summary>
        ///     Re-calculates the <see cref="NextExecution" />.
        /// </summary>
        internal void MoveToNext()
        {
            // Advances from the cached unshifted next execution, or from the first execution when
            // none is cached yet.
            NextExecution = CalculateNextExecutionFrom(_nextExecution ?? FirstExecution);
        }
    }
}
