using System;
using System.Runtime.CompilerServices;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using Dalvato.Go.Scheduler.Schedules;

namespace Dalvato.Go.Scheduler
{
    /// <summary>
    /// Defines the result of a scheduled task.
    /// </summary>
    public enum TaskResult
    {
        /// <summary>
        /// No result available (yet).
        /// </summary>
        None,

        /// <summary>
        /// The task executed successfully.
        /// </summary>
        Success,

        /// <summary>
        /// The task needs to retry later.
        /// </summary>
        RetryLater,

        /// <summary>
        /// The task should be aborted.
        /// </summary>
        Abort,

        // The names the business actions and requests (030) give the results above.
        Completed = Success,
        CompletedWithSuccess = Success,
        Retry = RetryLater,
        Reschedule = RetryLater,
        Postponed = RetryLater,
        CompletedWithFailureCanRetry = RetryLater,
        Invalid = Abort,
        DeleteMe = Abort,
        CompletedWithFailureNoRetry = Abort
    }

    /// <summary>
    /// Defines the lifecycle steps.
    /// </summary>
    public enum TaskLifecycleStep
    {
        /// <summary>
        /// None is the first member, so it is the value 0 and default(TaskLifecycleStep). It names
        /// no step.
        /// </summary>
        None,
        /// <summary>
        /// Context replaced with a clone based on original.
        /// </summary>
        ContextChanged,
        /// <summary>
        /// Scheduled has started.
        /// </summary>
        MasterStarted,
        /// <summary>
        /// Scheduled has rescheduled.
        /// </summary>
        MasterScheduled,
        /// <summary>
        /// A retry has been scheduled over an attempt.
        /// </summary>
        RetryScheduled,
        /// <summary>
        /// Scheduled has successed.
        /// </summary>
        MasterSucceded,
        /// <summary>
        /// Scheduled has failed.
        /// </summary>
        MasterFailed,
    }

    /// <summary>
    /// Defines the delegate for a scheduled task has terminated.
    /// </summary>
    /// <param name="task">The task that terminated.</param>
    /// <param name="context">The context of the terminated attempt.</param>
    public delegate void ScheduledTaskTerminatedEventHandler(IScheduledTask task, BaseScheduledTaskContext context);

    /// <summary>
    /// Defines a scheduled task.
    /// </summary>
    public interface IScheduledTask : IComparable<IScheduledTask>, ITraceScopeProvider
    {
        /// <summary>
        /// Occurs whenever an attempt has been terminated (either succesfully or not).
        /// </summary>
        event ScheduledTaskTerminatedEventHandler AttemptTerminated;

        /// <summary>
        /// Occurs whenever scheduler is needed to reschedule.
        /// </summary>
        event EventHandler RescheduleNeeded;

        /// <summary>
        /// Gets the object that instantiated this instance.
        /// </summary>
        /// <value>The creator object.</value>
        object Creator { get; set; }

        /// <summary>
        /// Gets a value that indicates whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets a value that indicates whether this instance is enabled and has a valid schedule.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        bool IsAsSoonAsPossible { get; }

        /// <summary>
        /// Gets the unique identifier for this instance in the scheduler. Do not set this value manually.
        /// </summary>
        /// <value>The task identifier.</value>
        int Id { get; set; }

        /// <summary>
        /// Gets the last result of the task.
        /// </summary>
        /// <value>The last result.</value>
        TaskResult LastResult { get; }

        /// <summary>
        /// Gets the master object of this attempted.
        /// </summary>
        /// <value>The master.</value>
        MasterScheduledTask Master { get; }

        /// <summary>
        /// Gets or sets the metadata associated with this instance.
        /// </summary>
        /// <value>The metadata.</value>
        object Metadata { get; set; }

        /// <summary>
        /// Gets the instance's name, if any.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the next execution. The value is null if task is not enabled or has no valid schedule.
        /// </summary>
        DateTime? NextExecution { get; }

        /// <summary>
        /// Gets the instance's execution priority.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Gets the instance's scheduler.
        /// </summary>
        /// <value>The scheduler.</value>
        TaskScheduler Scheduler { get; }

        /// <summary>
        /// Gets a value that indicates whether to trace task lifecycle.
        /// </summary>
        bool TraceLifecycle { get; set; }

        /// <summary>
        /// Executes the scheduled task.
        /// </summary>
        void Execute();

        /// <summary>
        /// Moves <see cref="Schedule"/> to organize execution to specified offset.
        /// </summary>
        /// <param name="offset">The offset to be moved.</param>
        void MoveTimeOrigin(TimeSpan offset);

        /// <summary>
        /// Plans for the next execution, using <see cref="Schedule"/>. Overrides pending retries too.
        /// </summary>
        void PrepareNextExecution();

        /// <summary>
        /// Sets the execution timestamp, if any.
        /// </summary>
        /// <param name="executionCallingTime">The execution moment.</param>
        void SetExecutionTimestamp(DateTime executionCallingTime);

        /// <summary>
        /// Sets the <see cref="Schedule"/> of this instance withouth reschedule the task.
        /// </summary>
        /// <param name="value">The schedule to set.</param>
        void SetSchedule(Schedule value);

        /// <summary>
        /// Spawns a retry execution sequence over an attempt. May returns null if no retry is needed because either <see cref="TimedScheduledTaskContext.Result"/> or <see cref="BaseScheduledTaskContext.Status"/> is not a concrete failure state.
        /// </summary>
        /// <returns>A <see cref="SpawnedRetry"/> instance or null, if no retry is scheduled.</returns>
        SpawnedRetry? SpawnRetry();
    }
}
