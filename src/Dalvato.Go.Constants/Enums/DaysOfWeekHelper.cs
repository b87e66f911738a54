using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Turns the day flags into .NET days and back: the flag of a day is 1 shifted by its
    /// DayOfWeek number (Sunday 1, Monday 2, ... Saturday 64).
    /// </summary>
    public static class DaysOfWeekHelper
    {
        /// <summary>
        /// The days set in the flags, from Sunday to Saturday.
        /// </summary>
        public static List<DayOfWeek> ToDayOfWeek(this DaysOfWeek days)
        {
            return Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>()
                       .Where(d => (days & (DaysOfWeek)(1 << (int)d)) != 0)
                       .ToList();
        }

        /// <summary>
        /// The flags of the given days.
        /// </summary>
        public static DaysOfWeek ToDaysOfWeek(this IEnumerable<DayOfWeek> days)
        {
            return days.Aggregate(DaysOfWeek.None, (current, d) => current | (DaysOfWeek)(1 << (int)d));
        }
    }
}
