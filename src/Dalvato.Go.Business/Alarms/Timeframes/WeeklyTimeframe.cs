/*
 * The base span logic is specialized to weekdays using the DayOfWeek enum. Follows and Precedes
 * compare the numeric enum values, so Sunday (0) is the first day and Saturday (6) the last.
 * ToString builds the same two summary layouts as the monthly variant, with day names from
 * DateTimeHelper.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using System;
using System.Globalization;

namespace Dalvato.Go.Business.Alarms.Timeframes
{
    public sealed class WeeklyTimeframe : DailySpanTimeframe<DayOfWeek>
    {
        public WeeklyTimeframe(string name, DayOfWeek fromDay, DayOfWeek toDay, Time fromTime, Time toTime,
            bool isContinuous, bool isEnabled)
            : base(name, fromDay, toDay, fromTime, toTime, isContinuous, isEnabled)
        { }

        public override string ToString()
        {
            string fromDayString = DateTimeHelper.DayOfWeekRepresentation(this.FromDay);
            string toDayString = DateTimeHelper.DayOfWeekRepresentation(this.ToDay);
            string fromTimeString = default(string);
            fromTimeString =
            new DateTime(DateTime.Now.Date.Add(this.FromTime).Ticks)
            .ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortTimePattern);

            string toTimeString = default(string);
            toTimeString =
            new DateTime(DateTime.Now.Date.Add(this.ToTime).Ticks)
            .ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortTimePattern);

            // Continuous spans pair each day with its time; otherwise the day range and time range
            // are printed separately.
            string daysAndHours = this.IsContinuous ? fromDayString + "/" + fromTimeString + " > " + toDayString + "/" + toTimeString : fromDayString + " > " + toDayString + ", " + fromTimeString + " > " + toTimeString;
            return this.Name + " (" + daysAndHours + ")";
        }

        public override TimeframeType Type { get { return TimeframeType.Weekly; } }

        #region DailySpanTimeframe<DayOfWeek> Members

        protected override bool Follows(DayOfWeek subject, DayOfWeek paragon)
        {
            // This comparison uses enum order, so Monday follows Sunday and Saturday follows every
            // other day.
            return subject > paragon;
        }

        protected override DayOfWeek GetDay(DateTime date)
        {
            return date.DayOfWeek;
        }

        protected override bool Precedes(DayOfWeek subject, DayOfWeek paragon)
        {
            return subject < paragon;
        }

        protected override DayOfWeek MaxDay { get { return DayOfWeek.Saturday; } }

        protected override DayOfWeek MinDay { get { return DayOfWeek.Sunday; } }

        /// <summary>
        /// Adding 1 to Saturday gives the unnamed enum value 7; no wraparound to Sunday happens
        /// here.
        /// </summary>
        protected override Func<DayOfWeek, DayOfWeek> Successor { get { return x => x + 1; } }

        #endregion DailySpanTimeframe<DayOfWeek> Members
    }
}
