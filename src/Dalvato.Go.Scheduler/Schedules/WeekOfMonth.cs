using System.Runtime.CompilerServices;

namespace Dalvato.Go.Scheduler.Schedules
{
    /// <summary>
    /// Defines the week of a month.
    /// </summary>
    public enum WeekOfMonth
    {
        /// <summary>
        /// These are not flags and cannot be combined. default(WeekOfMonth) is First.
        /// </summary>
        First,
        Second,
        Third,
        Fourth,
        Last,
    }
}
