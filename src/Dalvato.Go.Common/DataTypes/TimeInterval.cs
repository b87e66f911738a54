using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// A span between two instants. A missing bound stands for the open end of the storable range,
    /// <see cref="DateTimeHelper.Ever"/> or <see cref="DateTimeHelper.Never"/>.
    /// </summary>
    [Serializable]
    public struct TimeInterval : IEquatable<TimeInterval>
    {
        public TimeInterval(DateTime? since, DateTime? until)
        {
            Since = since ?? DateTimeHelper.Ever;
            Until = until ?? DateTimeHelper.Never;
        }

        public TimeInterval(DateTime since, TimeSpan span)
        {
            Since = since;
            Until = since + span;
        }

        /// <summary>
        /// The whole storable range.
        /// </summary>
        public static TimeInterval Always => new TimeInterval(null, null);

        public static TimeInterval ALWAYS => Always;

        /// <summary>
        /// From the first midnight of the current month to the first midnight of the next one.
        /// </summary>
        public static TimeInterval ThisMonth
        {
            get
            {
                DateTime today = DateTime.Today;
                DateTime first = new DateTime(today.Year, today.Month, 1);
                return new TimeInterval(first, first.AddMonths(1));
            }
        }

        /// <summary>
        /// A month of 31 days, taken from a year whose January has them.
        /// </summary>
        public static TimeInterval Generic31DaysMonth
        {
            get
            {
                DateTime first = new DateTime(2000, 1, 1);
                return new TimeInterval(first, TimeSpan.FromDays(31));
            }
        }

        /// <summary>
        /// The seven days of the current week, starting at the midnight of
        /// <paramref name="firstDayOfWeek"/>.
        /// </summary>
        public static TimeInterval ThisWeek(DayOfWeek firstDayOfWeek)
        {
            DateTime today = DateTime.Today;
            int back = ((int)today.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
            return new TimeInterval(today.AddDays(-back), TimeSpan.FromDays(7));
        }

        public DateTime Since { get; }

        public DateTime Until { get; }

        public TimeSpan Span => Until - Since;

        /// <summary>
        /// True if <paramref name="instant"/> lies within the bounds, both included.
        /// </summary>
        public bool Contains(DateTime instant) => Since <= instant && instant <= Until;

        /// <summary>
        /// Cuts the interval at each midnight it crosses; each piece lies within one day.
        /// </summary>
        public List<TimeInterval> SplitOnDays()
        {
            List<TimeInterval> result = new List<TimeInterval>();
            DateTime since = Since;
            while (since < Until)
            {
                DateTime nextMidnight = since.Date.AddDays(1);
                DateTime until = nextMidnight < Until ? nextMidnight : Until;
                result.Add(new TimeInterval(since, until));
                since = until;
            }
            return result;
        }

        /// <summary>
        /// How many times the span of <paramref name="y"/> goes in the span of <paramref name="x"/>.
        /// </summary>
        public static double operator /(TimeInterval x, TimeInterval y) => (double)x.Span.Ticks / y.Span.Ticks;

        /// <summary>
        /// The part of <paramref name="x"/> that lies within <paramref name="y"/>.
        /// </summary>
        public static TimeInterval operator &(TimeInterval x, TimeInterval y)
        {
            return new TimeInterval(x.Since > y.Since ? x.Since : y.Since, x.Until < y.Until ? x.Until : y.Until);
        }

        public static bool operator ==(TimeInterval x, TimeInterval y) => x.Equals(y);

        public static bool operator !=(TimeInterval x, TimeInterval y) => !x.Equals(y);

        public bool Equals(TimeInterval other) => Since == other.Since && Until == other.Until;

        public override bool Equals(object obj) => obj is TimeInterval other && Equals(other);

        public override int GetHashCode() => Since.GetHashCode() ^ Until.GetHashCode();

        public override string ToString() => Since + " - " + Until;
    }
}
