/*
 * Orders scheduled tasks by ascending priority, then by next execution time, through one shared
 * instance that is created lazily under a lock. Master tasks and spawned retries both use it in
 * their CompareTo methods.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Scheduler
{
    /// <summary>
    ///     Encapsulates the algorithm for comparing two <see cref="IScheduledTask" />.
    /// </summary>
    internal sealed class ScheduledTaskComparer : IComparer<IScheduledTask>
    {
        private static readonly object InstanceSynchronization = new object();
        private static ScheduledTaskComparer _instance;

        private ScheduledTaskComparer()
        {}

        public static ScheduledTaskComparer Instance
        {
            get
            {
                // The lock makes the null check and the creation happen together, so concurrent
                // callers get the same single instance.
                lock (InstanceSynchronization)
                {
                    if (_instance == null)
                    {
                        _instance = new ScheduledTaskComparer();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        ///     Confronta due <see cref="IScheduledTask" />.
        /// </summary>
        public int Compare(IScheduledTask x, IScheduledTask y)
        {
            // Lower values sort first, so a task marked as soon as possible (priority
            // Int32.MinValue) precedes every other priority.
            var retVal = x.Priority.CompareTo(y.Priority);
            if (retVal != 0)
            {
                return retVal;
            }
            if (x.NextExecution != null && y.NextExecution != null)
            {
                return x.NextExecution.Value.CompareTo(y.NextExecution.Value);
            }
            // A task with no next execution sorts before one that has one: x null and y at 09:00
            // gives -1, and two nulls compare equal.
            if (x.NextExecution == null)
            {
                return y.NextExecution == null ? 0 : -1;
            }
            if (y.NextExecution == null)
            {
                return 1;
            }
            return 0;
        }
    }
}
