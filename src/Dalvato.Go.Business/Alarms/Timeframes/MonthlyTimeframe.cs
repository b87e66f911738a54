/*
 * The base span logic is specialized to days of the month. This class supplies day extraction, the
 * ordering tests, the successor and the bounds 1–31, plus a readable summary.
 */
using Dalvato.Go.Common.DataTypes;
using System;
using System.Globalization;

namespace Dalvato.Go.Business.Alarms.Timeframes
{
    public sealed class MonthlyTimeframe : DailySpanTimeframe<int>
    {
        /// <summary>
        /// The successor has no wraparound, so 31 maps to 32.
        /// </summary>
        protected override Func<int, int> Successor { get; } = x => x + 1;

        public MonthlyTimeframe(string name, int fromDay, int toDay, Time fromTime, Time toTime,
            bool isContinuous, bool isEnabled)
            : base(name, fromDay, toDay, fromTime, toTime, isContinuous, isEnabled)
        { }

        public override string ToString()
        {
            string fromTimeString = default(string);
            // The time is added to today's date only so DateTime can format it. The invariant
            // short time pattern gives "HH:mm", for example 08:00.
            fromTimeString =
            new DateTime(DateTime.Now.Date.Add(this.FromTime).Ticks)
            .ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortTimePattern);

            string toTimeString = default(string);
            // A stored midnight reads back as the last millisecond, so it displays as 23:59.
            toTimeString =
            new DateTime(DateTime.Now.Date.Add(this.ToTime).Ticks)
            .ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortTimePattern);

            string daysAndHours = default(string);

            // For days 1 to 5 and times 08:00 to 18:00, a continuous span prints "1/08:00 >
            // 5/18:00". A span that is not continuous prints "1 > 5, 08:00 > 18:00".
            if (this.IsContinuous)
            {
                daysAndHours = string.Format("{0}/{1} > {2}/{3}", this.FromDay, fromTimeString, this.ToDay,
                    toTimeString);
            }
            else
            {
                daysAndHours = string.Format("{0} > {1}, {2} > {3}", this.FromDay, this.ToDay, fromTimeString,
                    toTimeString);
            }
            return this.Name + " (" + daysAndHours + ")";
        }

        public override TimeframeType Type { get { return TimeframeType.Monthly; } }

        #region DailySpanTimeframe<int> Members

        protected override bool Follows(int subject, int paragon)
        {
            return subject > paragon;
        }

        protected override int GetDay(DateTime date)
        {
            return date.Day;
        }

        protected override bool Precedes(int subject, int paragon)
        {
            return subject < paragon;
        }

        /// <summary>
        /// The maximum is 31 for every month, whatever the month's real length.
        /// </summary>
        protected override int MaxDay { get { return 31; } }

        protected override int MinDay { get { return 1; } }

        #endregion DailySpanTimeframe<int> Members
    }
}
