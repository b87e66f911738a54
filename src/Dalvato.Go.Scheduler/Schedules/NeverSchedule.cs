using Dalvato.Go.Common.DataTypes;
using System;

namespace Dalvato.Go.Scheduler.Schedules
{
    /// <summary>
    /// Schedule that never yields an execution.
    /// </summary>
    public sealed class NeverSchedule : Schedule
    {
        public NeverSchedule(Date startDay, Date endDay)
            : base(startDay, endDay)
        { }

        /// <summary>
        /// Starts from the minimum date with no end day.
        /// </summary>
        public NeverSchedule()
            : base((Date)DateTime.MinValue, null)
        { }

        /// <summary>Compute the next valid execution for this schedule, starting to count from 
        /// <paramref name="dateTime" /> included.</summary>
        /// <returns>The next valid execution or NULL if no execution is possible.</returns>
        public override DateTime? CalculateNextExecutionFrom(DateTime dateTime)
        {
            // Impossible:
            return null;
        }

        /// <summary>
        /// MaxValue stands for a first execution that is never reached.
        /// </summary>
        protected override DateTime CalculateFirstExecution()
        {
            return DateTime.MaxValue;
        }
    }
}
