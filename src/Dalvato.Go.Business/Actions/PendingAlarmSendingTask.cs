namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using Dalvato.Go.Business.Alarms;
    using Dalvato.Go.Persistence.Manager;
    using Dalvato.Go.Scheduler;
    using Dalvato.Go.Scheduler.ScheduledActions;
    using Dalvato.Go.Scheduler.Retries;

    /// <summary>
    /// The scheduled run of an alarm managing action with the alarm transitions it took over
    /// (their pending states, persisted when the action took them). Once the run ends for good,
    /// delivered or given up, the pending states are deleted; while it is to be retried they stay,
    /// so a restart can take them up again.
    /// </summary>
    public class PendingAlarmSendingTask<X> : FunctionalActivityScheduledTask<ActionExecutionContext<X>>
    {
        public PendingAlarmSendingTask(Func<ScheduledTaskContext<ActionExecutionContext<X>>, TaskResult> function, RetryStrategy retryStrategy, ActionExecutionContext<X> state)
            : base(function, retryStrategy, state)
        {
        }

        /// <summary>
        /// The action whose run this is.
        /// </summary>
        public AbstractBusinessAction Action { get; set; }

        public Dictionary<AlarmContext, PendingAlarmState> PendingAlarmStates { get; set; } = new Dictionary<AlarmContext, PendingAlarmState>();

        protected override TaskResult ExecutionActivity(BaseScheduledTaskContext context)
        {
            TaskResult result = base.ExecutionActivity(context);
            if (result == TaskResult.Success || result == TaskResult.Abort)
            {
                foreach (PendingAlarmState state in PendingAlarmStates.Values)
                    PendingAlarmActionTask.DeletePending(state);
                PendingAlarmStates.Clear();
            }

            return result;
        }
    }

    /// <summary>
    /// The persistence of the pending alarm states the alarm actions keep.
    /// </summary>
    public static class PendingAlarmActionTask
    {
        public static void PersistPending(PendingAlarmState state)
        {
            PersistenceManager.Instance.SavePendingAlarm(state);
        }

        public static void DeletePending(PendingAlarmState state)
        {
            PersistenceManager.Instance.DeletePendingAlarm(state);
        }
    }
}
