/*
 * Combines a range of days of the generic type T with the daily time window inherited from
 * DailyTimeframe. Subclasses define how days are extracted, ordered, cycled and advanced. Check
 * distinguishes single-day from multi-day ranges, continuous from per-day windows, and windows
 * that cross midnight. Days wrap from MaxDay back to MinDay through GetNext.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using System;

namespace Dalvato.Go.Business.Alarms.Timeframes
{
    public abstract class DailySpanTimeframe<T> : DailyTimeframe
    {
        protected DailySpanTimeframe(string name, T fromDay, T toDay, Time fromTime, Time toTime, bool isContinuous, bool isEnabled) :
            base(name, fromTime, toTime, isEnabled)
        {
            FromDay = fromDay;
            ToDay = toDay;
            IsContinuous = isContinuous;
        }

        public T FromDay { get; set; }
        public bool IsContinuous { get; set; }
        public T ToDay { get; set; }

        internal override bool Check(DateTime dateTime)
        {
            var d = GetDay(dateTime);
            // Seconds and milliseconds are dropped, so matching works at minute resolution.
            var t = new Time(dateTime.Hour, dateTime.Minute, 0, 0);

            if (IsSingleDay)
            {
                if (!IsCrossMidnight) return Equals(d, FromDay) && base.Check(dateTime);

                // Continuous single day crossing midnight: every day other than FromDay matches
                // all day. FromDay itself matches except strictly between ToTime and FromTime. For
                // example, 22:00–06:00 rejects only 06:01–21:59 on FromDay.
                if (IsContinuous) return Equals(d, FromDay) && t >= FromTime || Follows(d, FromDay) || Precedes(d, FromDay) || Equals(d, FromDay) && t <= ToTime;

                // Non-continuous: the evening part falls on FromDay and the morning part on the
                // following day.
                return Equals(d, FromDay)     && Utilities.InBetween(t, FromTime, Time.LastMillisecond) ||
                       Equals(d, GetNext(ToDay)) && Utilities.InBetween(t, Time.Midnight, ToTime);

            }

            if (IsContinuous)
            {
                if (Equals(d, FromDay) && t >= FromTime) return true;
                if (Equals(d, ToDay) && t <= ToTime) return true;
                // Without wrap, days strictly between FromDay and ToDay match at any time.
                if (!IsCrossBoundary) return InBetween(FromDay, d, ToDay);

                // Wrapped range, where FromDay lies after ToDay: days before ToDay or after
                // FromDay match whole.
                return Precedes(d, ToDay) || Follows(d, FromDay);
            }

            var day = FromDay;

            // When ToDay is the day just before FromDay, the range covers every day, so only the
            // time window applies.
            if (Equals(GetNext(ToDay), FromDay)) //default is always on
                return base.Check(dateTime);

            bool isCovered = false;
            // Walks from FromDay through ToDay inclusive, wrapping via GetNext. It stops early
            // once a day covers the moment.
            while (!isCovered && !Equals(day, GetNext(ToDay)))
            {
                if (!IsCrossMidnight)
                {
                    isCovered |= Equals(d, day) && base.Check(dateTime);
                }
                else
                {
                    // A window that crosses midnight counts the evening on day and the morning on
                    // the next day.
                    isCovered |= Equals(d, day) && t >= FromTime || Equals(d, GetNext(day)) && t <= ToTime;
                }

                day = GetNext(day);
            }

            return isCovered;
        }

        protected abstract T GetDay(DateTime date);
        protected abstract bool Follows(T subject, T paragon);
        protected abstract bool Precedes(T subject, T paragon);
        
        /// <summary>
        /// Two days are equal when neither precedes nor follows the other.
        /// </summary>
        bool Equals(T x, T y) { return !Precedes(x, y) && !Follows(x, y); }
        T GetNext(T day) { return Equals(day, MaxDay) ? MinDay : Successor(day); }
        bool InBetween(T predecessor, T subject, T follower) { return Precedes(predecessor, subject) && Follows(follower, subject); }

        /// <summary>
        /// True when the day range wraps, or when a single day's window runs past midnight.
        /// </summary>
        bool IsCrossBoundary => Follows(FromDay, ToDay) || IsSingleDay && IsCrossMidnight;
        bool IsSingleDay => Equals(FromDay, ToDay);

        protected abstract T MaxDay { get; }
        protected abstract T MinDay { get; }
        protected abstract Func<T, T> Successor { get; }
    }
}
