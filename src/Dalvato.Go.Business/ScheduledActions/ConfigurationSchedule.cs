namespace Dalvato.Go.Business.ScheduledActions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Schedules;

    using Common;
    using Common.DataTypes;
    using Common.Helpers;
    using Scheduler;
    using BusinessObjects.Settings.GenericSettings;

    /// <summary>
    /// Supplies info about scheduled actions,
    /// period, start, end...
    /// </summary>
    public sealed class ConfigurationSchedule
    {
        #region Static members

        /// <summary>
        /// The first time of day assigned when new schedules are added
        /// </summary>
        public static readonly Time DefaultDailyTime = new Time(1, 0, 0, 0);

        /// <summary>
        /// Routine for obtaining a list of times from a single string.
        /// </summary>
        internal static List<Time> GetTimesOfDay(string asString)
        {
            var result = new List<Time>();

            // Date prefix of today in XML form, e.g. "2024-05-07T" (11 characters), so each time
            // word can be parsed as a full dateTime and then reduced to a time of day.
            var locDateRepresentation = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Unspecified).Substring(0, 11);
            var words = asString.SplitWords();

            foreach (string time in words)
            {
                try
                {
                    string timeStr = time;
                    // A time with a single colon has no seconds, so ":00" is appended: "14:30"
                    // becomes "14:30:00". Times that already carry seconds are kept as they are.
                    if (time.Count(c => c == ':') == 1) timeStr = timeStr + ":00";

                    DateTime dateTime = XmlConvert.ToDateTime(locDateRepresentation + timeStr, XmlDateTimeSerializationMode.Unspecified);
                    result.Add(dateTime.AsTime());
                }
                catch (Exception ex)
                {
                    // A word that cannot be parsed is traced and skipped, so the result can be
                    // shorter than the number of words, and empty when no word parses.
                    Trace.Tracer.Trace(Trace.TraceLevel.Important, typeof(ConfigurationSchedule), "GetTimesOfDay(String asString)", new object[] { asString }, "Couldn't calculate the list of times due to an unexpected exception.", ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Routine to set the string representation for a list of times.
        /// </summary>
        internal static string SetTimesOfDay(IEnumerable<Time> times)
        {
            // Times are joined with single spaces, which is the form GetTimesOfDay reads back.
            return times.Select(t => t.ToString()).Listing(" ");
        }

        #endregion

        #region The action time boundaries (start and end)

        /// <summary>
        /// Gets or sets the end moment, or <c>null</c>
        /// when the schedule has no end.
        /// </summary>
        [XmlIgnore]
        public DateTime? End
        {
            // DateTime.MinValue stands for "no end" in the persisted attribute, so an end set to
            // exactly MinValue also reads back as null.
            get { return EndPersisted == DateTime.MinValue ? (DateTime?)null : EndPersisted; }
            set
            {
                var x = value;
                EndPersisted = x.HasValue ? x.GetValueOrDefault() : DateTime.MinValue;
            }
        }

        /// <summary>
        /// <see cref="End"/>
        /// </summary>
        [XmlAttribute("end")]
        public DateTime EndPersisted { get; set; }

        /// <summary>
        /// Gets or sets the start moment of the schedule.
        /// </summary>
        [XmlAttribute("start")]
        public DateTime Start { get; set; }

        #endregion

        #region Check if overflows thresholds or not

        /// <summary>
        /// Informs us if the schedule is overflowing generic settings thresholds or not.
        /// </summary>
        [XmlIgnore]
        public bool PeriodicityOverflowsGenericSettingsThresholds
        {
            get
            {
                switch (_scheduleAsObject)
                {
                    case Schedules.SchedulePeriodic periodic:
                        // Periods shorter than the configured minimum count as overflow. On demand
                        // and unknown schedule objects never overflow.
                        if (periodic.Period < (TimeSpan)GenericSettings.SchedulerPeriodicSchedulesMinimumPeriod)
                            return true;
                        break;
                    case Schedules.ScheduleDaily daily:
                        // The count is taken after Update, which may already have added the
                        // default time to an empty list.
                        if (daily.TimesOfDay.Count > (int)GenericSettings.SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay)
                            return true;
                        break;
                    case Schedules.ScheduleWeekly weekly:
                        if (weekly.TimesOfDay.Count > (int)GenericSettings.SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay)
                            return true;
                        break;
                }

                return false;
            }
        }

        #endregion

        #region Access the schedule, as object or as scheduler schedule

        /// <summary>
        /// Gets the internal <see cref="Scheduler.Schedule"/> that reflects
        /// the persistent configuration.
        /// </summary>
        [XmlIgnore]
        public Scheduler.Schedule Schedule { get; private set; }

        /// <summary>
        /// Gets or sets the persisted schedule object
        /// (daily, periodic, weekly or on demand).
        /// </summary>
        [XmlElement("daily", typeof(ScheduleDaily))]
        [XmlElement("periodic", typeof(SchedulePeriodic))]
        [XmlElement("weekly", typeof(ScheduleWeekly))]
        [XmlElement("ondemand", typeof(ScheduleOnDemand))]
        public object ScheduleAsObject
        {
            // The XmlElement names pick the concrete type from the element name, so only these
            // four types round-trip.
            get => _scheduleAsObject;
            set
            {
                _scheduleAsObject = value;
                // Setting the object rebuilds Schedule right away. Start and End are read at that
                // moment, so if they are changed afterwards Schedule is not rebuilt until the
                // object is set again.
                Update();
            }
        }

        /// <summary>
        /// Property assigned with <see cref="ScheduleAsObject"/>.
        /// Do not set directly.
        /// </summary>
        private object _scheduleAsObject;

        #endregion

        #region Resulting normalization and synchronization logic

        /// <summary>
        /// Updates the internal schedule (<see cref="Schedule"/>) to
        /// reflect the persisted configuration.
        /// </summary>
        private void Update()
        {
            // Is PERIODIC?
            if (_scheduleAsObject is Schedules.SchedulePeriodic periodic)
                Schedule =
                    new Scheduler.Schedules.PeriodicSchedule(
                        Start,
                        End,
                        periodic.Period);

            // Is DAILY?
            if (_scheduleAsObject is ScheduleDaily daily)
            {
                // This is the same list the persisted object holds, so the default time added here
                // is also saved with the object.
                var timesOfDay = daily.TimesOfDay;
                // An empty list of times falls back to DefaultDailyTime (01:00), so the schedule
                // always has at least one firing time.
                if (timesOfDay.Count == 0)
                    timesOfDay.Add(DefaultDailyTime);
                Schedule =
                    new Scheduler.Schedules.DailySchedule(
                        Start,
                        End,
                        timesOfDay.ToArray(),
                        daily.Period);
            }

            // Is WEEKLY?
            if (_scheduleAsObject is ScheduleWeekly weekly)
            {
                // As for daily schedules, an empty list is filled in place with the default time.
                var timesOfDay = weekly.TimesOfDay;
                if (timesOfDay.Count == 0)
                    timesOfDay.Add(DefaultDailyTime);
                Schedule =
                    new Scheduler.Schedules.WeeklySchedule(
                        Start,
                        End,
                        timesOfDay.ToArray(),
                        weekly.Days);
            }

            // Is ON DEMAND?
            if (_scheduleAsObject is ScheduleOnDemand)
                Schedule = new Scheduler.Schedules.OnDemandSchedule();
        }

        #endregion
    }
}
