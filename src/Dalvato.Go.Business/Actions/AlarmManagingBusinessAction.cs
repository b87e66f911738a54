namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Dalvato.Go.Alarms;
    using Dalvato.Go.Alarms.Persistence;
    using Dalvato.Go.Business.Alarms;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common;
    using Dalvato.Go.Common.Interfaces;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Scheduler;
    using Dalvato.Go.Scheduler.ScheduledActions;
    using Dalvato.Go.Trace;

    /// <summary>
    /// An action that manages an alarm.
    /// </summary>
    public abstract class AlarmManagingBusinessAction<TSetting, ExecutionData> : BusinessAction<TSetting, ExecutionData>
        where TSetting : class, INotifyPropertyChanged, IConcurring<TSetting>
    {
        #region Fields
        /// <summary>
        /// Backing field for PendingAlarmStates; it stays null until the first access, so an action
        /// that never enqueues an alarm never allocates the dictionary.
        /// </summary>
        private Dictionary<AlarmContext, PendingAlarmState> _pendingAlarmStates;
        #endregion

        #region Properties

        /// <summary>
        /// Holds states persisted by AfterEventDataEnqueue but not yet handed to a task. It is
        /// keyed by AlarmContext, so Add throws if the same context is enqueued twice before
        /// CreateTask drains it.
        /// </summary>
        private Dictionary<AlarmContext, PendingAlarmState> PendingAlarmStates => _pendingAlarmStates ??
                                                                                  (_pendingAlarmStates = new Dictionary<AlarmContext, PendingAlarmState>());

        #endregion

        /// <summary>
        /// When the strategy of bouncing alarms is set to Pass-Any-Real-Bounce, we need to allow for actions to be created
        /// even when a bounce starts to deactivate. Instead of avoiding doing so, we're overriding this method to act
        /// differently when the alarm manager has flagged the snapshot to pass any phase of an active bounce (this
        /// actually happens when the Alarm Manager is configured to use Filter-Away as its bounce filtering strategy).
        /// </summary>
        public override bool ShouldBeManagedAnyway(AlarmSnapshot snapshot, AlarmCategory category, AlarmActionActivationRationale rationale,
            bool isInMaintenanceMode)
        {
            // It should be managed anyway when the alarm is falling after having risen and the corresponding rising edge has been managed.
            // After all, the alarm is actually not bouncing and if no action has been produced when it started to bounce, no action should
            // be either when it has stopped bouncing.
            return snapshot.Transition.IsFalling && HasMangedRisingEdgeOf(new AlarmCoupling(snapshot, category, isInMaintenanceMode));
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Dalvato.Go.Business.Actions.AlarmManagingBusinessAction{TSetting, ExecutionData}"/> class. Sets
        /// the default retry strategy to exponential, which should be suitable in almost all cases related to the management of alarms.
        /// </summary>
        /// <param name="type">The <see cref="AbstractBusinessActionType"/>.</param>
        protected AlarmManagingBusinessAction(AbstractBusinessActionType type)
            : base(type)
        {
            // Alarm actions retry with backoff and jitter, so that many alarms failing at once do
            // not all retry in lockstep.
            RetryType = RetryType.BackoffWithJitter;
        }

        #region Overrides
        /// <summary>
        /// Creates a <see cref="PendingAlarmSendingTask{TAlarmAction}"/>, keeping track of the pending alarm states
        /// we might have accumulated over the time.
        /// </summary>
        protected override FunctionalActivityScheduledTask<ActionExecutionContext<ExecutionData>> CreateTask(ActionExecutionContext<ExecutionData> context)
        {
            // The task is built through the base signature, but its pending alarm states and its
            // Action reference are filled in here before it is returned.
            var task = new PendingAlarmSendingTask<ExecutionData>(Task, RetryStrategy, context);
            task.TraceScopeTags.AddRange(TraceScopes.Alarms);
            // The task gets its own copy of the pending states, because the shared dictionary is
            // cleared on the next line. Without the copy the task would see an empty set.
            task.PendingAlarmStates = new Dictionary<AlarmContext, PendingAlarmState>(PendingAlarmStates);
            // Clearing hands ownership of these states to the task. States enqueued after this
            // point go to the next task.
            PendingAlarmStates.Clear();
            // GetDependenciesOfEventDataQueue finds this action's tasks by comparing this
            // reference, so it must be set.
            task.Action = this;
            return task;
        }

        /// <summary>
        /// Gets the list of dependencies of the action state to be queued.
        /// </summary>
        [SuppressMessage("Style", "IDE0037:Use inferred member name", Justification = "Explicit {Source} property is better because in-place filtering may fail at compile time for no apparent reason.")]
        protected override List<MasterScheduledTask> GetDependenciesOfEventDataQueue()
        {
            // Duplicates are avoided with Contains, which stays cheap because the list holds only
            // the matching tasks of this action.
            var list = new List<MasterScheduledTask>();

            // Retrieve currently queued or running send alarm actions (if any) that must precede this one. Obviously, if action is being executed, no rising edge of the same alarm can ever be added
            // to the queue at this point because the queue has been emptied right before its creation. However, there may be a rising edge of the same alarm already queued, waiting for the time to
            // expires, in which case the new alarm action that we're creating must depend on the older one to ensure committing to the database will happen in the proper order. Note that as we're
            // enumerating this collection repeatedly, it is important to convert it to a List before. Without such a conversion this method would never finish because there's always at least one
            // task that satisfies the filter (see the comment just above ToList conversion).
            List<PendingAlarmSendingTask<ExecutionData>> pendingTasks = TaskScheduler.Instance.AllTasks.Select(t => t.Master).OfType<PendingAlarmSendingTask<ExecutionData>>()
                                                                                      .Where(t => t.Action == this).ToList(); // Please keep on with ugly ToList to avoid infinite enumeration (which is not obvious at all).

            // The event queue is read under the same lock that PrepareTask holds when it clears
            // it, so the enumeration cannot see a half-cleared queue.
            lock (QueueSynchronization)
            {
                foreach (AlarmContext alarmContext in EventDataQueue.OfType<AlarmContext>())
                {
                    // The current task to be waited for must be on one of the pending alarm actions being sought, rising edge of the alarm in action, and not be already in the list of dependencies.
                    if (!alarmContext.Snapshot.Transition.IsRising)
                    {
                        // Only falling or non-rising edges look for a match. A queued rising edge
                        // of the same alarm instance (same persisted Id) must be committed first.
                        int instanceId = alarmContext.Snapshot.Transition.AlarmInstance.PersistenceState.Id;
                        foreach (PendingAlarmSendingTask<ExecutionData> task in pendingTasks)
                        {
                            // Found a pending task having the same alarm in a rising state and that isn't already on our list of dependencies.
                            AlarmContext context = task.ContextState.EventData.OfType<AlarmContext>().FirstOrDefault(c => c.Snapshot.Transition.AlarmInstance.PersistenceState.Id == instanceId &&
                                                                                                                           c.Snapshot.Transition.IsRising);

                            // A task is added once, even when several queued contexts match it.
                            if (context != null && !list.Contains(task))
                            {
                                list.Add(task);
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// This runs for every candidate event, whether or not the base then appends it. AlarmCount
        /// therefore changes even when the base returns false.
        /// </summary>
        protected override bool MayBeAppended<E>(E eventData)
        {
            // Update summed event counter to reflect the new configuration even when the queue was already populated.
            if (eventData is AlarmContext context)
            {
                // Delta is summed as given, so rising and falling edges are expected to carry
                // opposite signs for the count to stay balanced.
                AlarmCount += context.Snapshot.Transition.Delta;
            }

            return base.MayBeAppended(eventData);
        }

        /// <summary>
        /// Generic method the implementer is encouraged to override to be able to perform post-enqueue actions.
        /// </summary>
        protected override void AfterEventDataEnqueue<E>(E eventData)
        {
            // Events other than AlarmContext need no post-enqueue work.
            if (!(eventData is AlarmContext alarmContext))
            {
                return;
            }

            if (alarmContext.IsInMaintenanceMode)
            {
                // The edge is stored as 0 for a rising transition and 1 for anything else.
                short edge = (short)(alarmContext.Snapshot.Transition.IsRising ? 0 : 1);
                var actionHistory = new AlarmActionPersistenceItem(alarmContext.AlarmComputer)
                {
                    Outcome = ActionOutcome.Skipped, // Suppress-Maintenance
                    RetryCount = 0,
                    RetriesLeft = 0,
                    Timestamp = alarmContext.Snapshot.AlarmManagementTimestamp,
                    TransitionEdge = edge,
                    AlarmInstanceId = alarmContext.Snapshot.Transition.AlarmInstance.PersistenceState.Id,
                    AlarmCategoryId = alarmContext.Category?.PersistenceState.Id,
                    BusinessActionId = PersistenceState.Id,
                };
                // In maintenance mode only a skipped history record is written. No pending state
                // is created or tracked.
                actionHistory.Save();
            }
            else
            {
                // The argument is never null here, so a null state cannot come from this call. The
                // check below guards it anyway.
                PendingAlarmState state = CreatePendingAlarmState(alarmContext);

                if (state != null)
                {
                    Action<PendingAlarmState> function = PendingAlarmActionTask.PersistPending;
                    // The state is persisted before it is tracked. If persisting throws, nothing
                    // is tracked, and CreateTask never hands over a state that was not saved.
                    function(state); // Persist first...
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Request, TraceScopes.Alarms), $"{state} has been persisted."); // Required for testing purpose...
                    // Dictionary.Add throws on a duplicate context key; see PendingAlarmStates.
                    PendingAlarmStates.Add(alarmContext, state); // ...then track.
                }
            }
        }

        /// <summary>
        /// Generic method the implementer is encouraged to override to be able to perform pre-enqueue checks. Returning false will prevent the action from being queued.
        /// </summary>
        protected override bool BeforeDataEnqueue<E>(E eventData)
        {
            // Discard if maintenance mode is enabled.
            if (eventData is AlarmContext context)
            {
                // A context in maintenance mode is refused here, and the base check is skipped for
                // alarm contexts.
                return !context.IsInMaintenanceMode;
            }

            return base.BeforeDataEnqueue(eventData);
        }
        #endregion

        #region Business Logic

        /// <summary>
        /// Creates a new <see cref="PendingAlarmState"/> based on the given event data alarm context.
        /// </summary>
        private PendingAlarmState CreatePendingAlarmState(AlarmContext eventDataAlarmContext)
        {
            // The default is null, and null is returned only when no context is given.
            var state = default(PendingAlarmState);

            if (eventDataAlarmContext != null)
            {
                AlarmSnapshot snapshot = eventDataAlarmContext.Snapshot;

                // The alarm's Synch lock is held so that the Before and After values come from one
                // consistent transition.
                lock (snapshot.Alarm.Synch)
                {
                    AlarmCategory category = eventDataAlarmContext.Category;
                    state = new PendingAlarmState
                    {
                        Timestamp = eventDataAlarmContext.Snapshot.Timestamp,
                        AlarmCategoryId = category?.PersistenceState.Id,
                        BusinessActionId = PersistenceState.Id,
                        AlarmInstanceId = eventDataAlarmContext.Snapshot.Transition.AlarmInstance.PersistenceState.Id,
                        BeforeInternal = eventDataAlarmContext.Snapshot.Transition.Before.Internal,
                        BeforeExternal = eventDataAlarmContext.Snapshot.Transition.Before.External,
                        AfterInternal = eventDataAlarmContext.Snapshot.Transition.After.Internal,
                        AfterExternal = eventDataAlarmContext.Snapshot.Transition.After.External
                    };
                }
            }

            return state;
        }
        #endregion
    }
}
