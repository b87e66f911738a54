/*
 * Lets a schedule pick any set of calendar months as one bitmask: each month owns one bit, and
 * named sets group months by length, so callers combine values with | and test them with &.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dalvato.Go.Scheduler.Schedules
{
    /// <summary>
    /// Defines the months of the year.
    /// </summary>
    [Flags]
    public enum MonthsOfYear
    {
        /// <summary>
        /// No month.
        /// </summary>
        None = 0,

        /// <summary>
        /// Each month is a single bit, so sets add up without overlap: January | March is 1 + 4 =
        /// 5.
        /// </summary>
        January = 1 << 0,
        February = 1 << 1,
        March = 1 << 2,
        April = 1 << 3,
        May = 1 << 4,
        June = 1 << 5,
        July = 1 << 6,
        August = 1 << 7,
        September = 1 << 8,
        October = 1 << 10,
        November = 1 << 11,
        December = 1 << 12,

        ThirtyOneDaysMonths = January | March | May | July | August | October | December,
        ThirtyDaysMonths = April | June | September | November,
        TwentyEightDaysMonths = February,

        All = (1 << 13) - 1
    }
}
