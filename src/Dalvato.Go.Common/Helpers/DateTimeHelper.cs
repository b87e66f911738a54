/*
 * Date and time helpers built around a sentinel range from 1753-01-01 to 9999-12-31, which Ever,
 * Never and TimeBounds expose. The extension methods cover clamped arithmetic, rounding a
 * timestamp down to a grid, approximate month and year counts, and lenient parsing of durations.
 * Most members stand alone. Months builds on TotalYears and Years, TrimToSecondIncrements builds
 * on TrimToMinute, and the one-bound Random overload forwards to the two-bound one. No member
 * keeps mutable state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Common.Helpers
{
    public static class DateTimeHelper
    {
        public static readonly DateTime MaxSqlCeDate = new DateTime(9999, 12, 31);
        public static readonly DateTime MinSqlCeDate = new DateTime(1753, 1, 1);

        private const long TicksInADay = TimeSpan.TicksPerDay;

        private static readonly int[] MinuteDivisors =
        {
            1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30, 60
        };

        public static DateTime Ever
        {
            get { return MinSqlCeDate; }
        }

        public static DateTime Never
        {
            get { return MaxSqlCeDate; }
        }

        /// <summary>
        ///     Provides an open-ended and unbounded time interval.
        /// </summary>
        public static TimeInterval TimeBounds
        {
            get { return new TimeInterval(MinSqlCeDate, MaxSqlCeDate); }
        }

        #region Extension Methods

        /// <summary>
        ///     Absolute value.
        /// </summary>
        public static TimeSpan Abs(this TimeSpan timeSpan)
        {
            return timeSpan < TimeSpan.Zero ? TimeSpan.Zero - timeSpan : timeSpan;
        }

        public static Date AsDate( this DateTime dateTime )
        {
            return new Date( dateTime );
        }

        public static Time AsTime(this DateTime dateTime)
        {
            return new Time(dateTime);
        }

        public static TimeSpan DayModulo(this TimeSpan timeSpan)
        {
            // The remainder keeps the sign of the input: 30 hours gives 6 hours, while -30 hours
            // gives -6 hours rather than 18 hours.
            return TimeSpan.FromTicks(timeSpan.Ticks%TicksInADay);
        }

        public static string DayOfWeekRepresentation(DayOfWeek dayOfWeek)
        {
            DateTime reference = DateTime.MinValue;
            // DateTime.MinValue, 0001-01-01, is a Monday, so adding the enum value plus six lands
            // on the wanted weekday. Sunday (0) gives 0001-01-07, a Sunday, and Monday (1) gives
            // 0001-01-08, a Monday. The name is formatted in the current culture.
            reference = reference.AddDays((int) dayOfWeek + 6);
            return reference.ToString("dddd");
        }

        public static bool IsEver(this DateTime t)
        {
            // Only the date part is compared, so any time of day on or before 1753-01-01 counts as
            // Ever.
            return t.Date <= Ever;
        }

        public static bool IsNever(this DateTime t)
        {
            // Only the date part is compared, so any time during 9999-12-31 counts as Never.
            return t.Date >= Never;
        }

        public static DateTime Max(params DateTime[] values)
        {
            // Throws InvalidOperationException when no values are passed, as do the other
            // non-nullable Min and Max overloads.
            return values.Max();
        }

        public static TimeSpan Max(params TimeSpan[] values)
        {
            return values.Max();
        }

        public static DateTime Min(params DateTime[] values)
        {
            return values.Min();
        }

        public static DateTime? Min(params DateTime?[] values)
        {
            // Unset entries are dropped first; when none are left, the nullable Min yields null
            // instead of throwing.
            return values.Where(v => v.HasValue).Min();
        }

        public static TimeSpan Min(params TimeSpan[] values)
        {
            return values.Min();
        }

        public static double Months(this TimeSpan x)
        {
            // The fraction of a 365-day year left over after whole years is turned back into days
            // and split into 30-day months. For 400 days, 1.0959 - 1 = 0.0959, times 365 is 35
            // days, divided by 30 is 1.17, which floors to 1.
            return Math.Floor(( TotalYears( x ) - Years( x ) ) * 365 / 30);
        }

        public static TimeSpan Multiply(this TimeSpan timeSpan, double factor)
        {
            return TimeSpan.FromMilliseconds(factor*timeSpan.TotalMilliseconds);
        }

        /// <summary>
        /// Always moves at least one day forward, so a Monday timestamp asked for Monday returns
        /// the following Monday; the result is midnight of that day.
        /// </summary>
        public static DateTime NearestAfter(this DayOfWeek dayOfWeek, DateTime timestamp)
        {
            do
            {
                timestamp = timestamp.AddDays( 1.0 );
            } while (timestamp.DayOfWeek != dayOfWeek);

            return timestamp.Date;
        }

        public static DateTime NearestBefore(this DayOfWeek dayOfWeek, DateTime timestamp)
        {
            // Unlike NearestAfter, the starting day itself qualifies, so a Monday asked for Monday
            // returns that same date at midnight.
            while (timestamp.DayOfWeek != dayOfWeek)
            {
                timestamp = timestamp.AddDays( -1.0 );
            }

            return timestamp.Date;
        }

        /// <summary>
        ///     Returns the percentage of the way through the day.
        ///     Returns:
        ///     0 at 0:00
        ///     .5 at noon
        ///     .999999 just shy of 24:00
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static double PercentOfDay( this DateTime dateTime )
        {
            // The fraction comes from the time-of-day ticks, so 18:00 gives 0.75; the value is
            // then passed through Utilities.Between with the bounds 0 and 1.
            return Utilities.Between( 1.0 * dateTime.TimeOfDay.Ticks / TimeSpan.TicksPerDay, 0, 1 );
        }

        /// <summary>
        ///     Random TimeSpan between TimeSpan.Zero and the specified bound.
        /// </summary>
        public static TimeSpan Random(TimeSpan max)
        {
            return Random(TimeSpan.Zero, max);
        }

        /// <summary>
        ///     Random TimeSpan between the specified bounds.
        /// </summary>
        public static TimeSpan Random(TimeSpan min, TimeSpan max)
        {
            if (max < min)
            {
                throw new ArgumentOutOfRangeException( nameof( max ),
                                                       string.Format( "{0} ({1}) must be >= {2} ({3})",
                                                                      nameof( max ),
                                                                      max,
                                                                      nameof( min ),
                                                                      min ) );
            }

            long bottomTicks = min.Ticks;
            long topTicks = max.Ticks;
            // NextDouble lies in [0, 1), so the offset spans the tick range. Convert.ToInt64
            // rounds to the nearest tick, so the result runs from min up to max inclusive, and
            // equal bounds give min.
            double offset = new Random().NextDouble()*(topTicks - bottomTicks);
            return TimeSpan.FromTicks( bottomTicks + Convert.ToInt64( offset ) );
        }

        /// <summary>
        /// Checks the remaining room against the span before adding, so an addition that would
        /// leave the DateTime range returns DateTime.MaxValue or DateTime.MinValue instead of
        /// throwing.
        /// </summary>
        public static DateTime SafeAdd(this DateTime dateTime, TimeSpan timeSpan)
        {
            // Check for top- and bottom-out cases.
            if (timeSpan > TimeSpan.Zero && DateTime.MaxValue - dateTime < timeSpan)
            {
                return DateTime.MaxValue;
            }

            if (timeSpan < TimeSpan.Zero && dateTime - DateTime.MinValue < -timeSpan)
            {
                return DateTime.MinValue;
            }

            return dateTime + timeSpan;
        }

        public static string ToLexicographic(this DateTime dateTime)
        {
            // Zero-padded, 24-hour fields ordered from year to second make string order match time
            // order. In a custom format, / and : take the current culture's date and time
            // separators.
            return dateTime.ToString("yyyy/MM/dd HH:mm:ss");
        }

        public static string ToShortDateLongTime(this DateTime dateTime, CultureInfo culture)
        {
            return dateTime.ToString("d", culture) + " " + dateTime.ToString("T", culture);
        }

        public static int TotalMinutes(this TimeSpan? x, int fallback = 0)
        {
            // Convert.ToInt32 rounds to the nearest whole minute, with halves going to the even
            // number: 90.5 minutes gives 90 and 91.5 gives 92. Null gives the fallback.
            return x.HasValue ? Convert.ToInt32(x.Value.TotalMinutes) : fallback;
        }

        public static double TotalMonths(this TimeSpan x)
        {
            // Uses a flat 30-day month, so 365 days gives 12.17 rather than 12.
            return x.TotalDays / 30.0;
        }

        public static double TotalYears(this TimeSpan x)
        {
            // Ignores leap days: a 366-day span gives about 1.003 years.
            return x.TotalDays / 365.0;
        }

        public static DateTime TrimToDailyIncrement(this DateTime x, TimeSpan increment)
        {
            TimeSpan epsilon = TimeSpan.FromSeconds(1);
            TimeSpan oneDay = TimeSpan.FromDays(1);
            // The increment must be positive for the search loop below to advance. A span outside
            // the range from one second to one day is replaced through Between with those bounds.
            if (!increment.InBetween(epsilon, oneDay))
            {
                increment = increment.Between(epsilon, oneDay);
            }

            // Counts the whole increments elapsed since midnight: for 10:07 with 15 minutes, 607 /
            // 15 floors to 40.
            double index = Math.Floor((x - x.Date).TotalMilliseconds/increment.TotalMilliseconds);
            // Starts one step before the estimate, at 9:45 in the example, so the forward-only
            // loop still finds the slot even if the floating-point estimate is one step high.
            DateTime result = x.Date + (increment.Multiply( index - 1 ));
            do
            {
                // Returns the start of the slot that holds x. In the example, 9:45 fails because
                // 10:07 is not before 10:00; then 10:00 matches.
                if (result <= x && x < result + increment)
                {
                    return result;
                }

                result += increment;
            } while (true);
        }

        public static DateTime TrimToMinute(this DateTime x)
        {
            // Built from fields, so seconds and milliseconds become zero; the Kind of the input is
            // not carried over.
            return new DateTime(x.Year, x.Month, x.Day, x.Hour, x.Minute, 0, 0);
        }

        public static DateTime TrimToSecondIncrements(this DateTime x, int seconds)
        {
            // Make sure we have an acceptable decomposition of minutes.
            if (!MinuteDivisors.Contains( seconds ))
            {
                // A value not in MinuteDivisors drops to the largest divisor below it, so 7
                // becomes 6 and 45 becomes 30. A value under 1 finds no divisor and becomes 60.
                seconds = MinuteDivisors.TakeWhile( d => d <= seconds ).LastOrDefault();
                if (seconds == 0)
                {
                    seconds = MinuteDivisors[MinuteDivisors.Length - 1];
                }
            }

            DateTime minute = x.TrimToMinute();
            if (seconds==60)
            {
                return minute;
            }

            // Seconds past the minute are floored to a multiple: 10:07:23 with 6 gives 23 / 6 = 3,
            // so 10:07:18. Sub-second parts were already dropped by TrimToMinute.
            int index = (x - minute).Seconds/seconds;
            return minute + TimeSpan.FromSeconds(index*seconds);
        }

        public static DateTime TrimToSeconds(this DateTime timestamp)
        {
            // Integer division drops the sub-second ticks, so 12:00:05.9 becomes 12:00:05.
            return new DateTime( timestamp.Ticks/TimeSpan.TicksPerSecond*TimeSpan.TicksPerSecond );
        }

        public static DateTime TryAdd(this DateTime dateTime, TimeSpan offset)
        {
            try
            {
                return dateTime + offset;
            }
            catch (ArgumentOutOfRangeException)
            {
                // An out-of-range result is reported as the range limit in the direction of the
                // offset.
                return offset > TimeSpan.Zero ? DateTime.MaxValue : DateTime.MinValue;
            }
        }

        public static bool TryParsePolymorphicTimeSpan(string text, out TimeSpan result)
        {
            // result stays zero on every failing path, because TimeSpan.TryParse also leaves zero
            // when it fails.
            result = TimeSpan.Zero;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            double seconds;
            // This check runs first, so a bare number is read as seconds. "90" is 90 seconds, and
            // "1" is one second, not the one day TimeSpan.Parse would give. Parsing uses the
            // current culture.
            if (double.TryParse(text, out seconds))
            {
                try
                {
                    // FromSeconds throws for values too large or not a number; such input falls
                    // through to the later parsers.
                    result = TimeSpan.FromSeconds( seconds );
                    return true;
                }
                // ReSharper disable once ExceptionNotDocumented
                catch
                {
                }
            }

            // Covers constant-style spans such as "01:30:00" or "1.02:00:00".
            if (TimeSpan.TryParse(text, out result))
            {
                return true;
            }

            try
            {
                // The last attempt reads an XML Schema duration such as "PT1H30M".
                TimeSpan subSeconds = XmlConvert.ToTimeSpan(text);
                result = subSeconds;
                return true;
            }
            catch
            {
            }

            return false;
        }

        public static double Years(this TimeSpan x)
        {
            return Math.Floor(x.TotalDays / 365);
        }
        #endregion
    }
}
