namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Dalvato.Go.Common.Interfaces;
    using Dalvato.Go.Scheduler;
    using Dalvato.Go.Scheduler.Schedules;
    using Dalvato.Go.Scheduler.ScheduledActions;

    /// <summary>
    /// Implements a strongly-typed business action meant to respond to one or multiple change of states of some variable with the result of an operation done with the configured parameters.
    /// </summary>
    public abstract class BusinessAction<TSetting, ExecutionData> : AbstractBusinessAction
        where TSetting : class, INotifyPropertyChanged, IConcurring<TSetting>
    {
        // (To business logic implementers) You may need a 3rd type argument holding an actual enumerable type to maintain sequential order of event data actions when more than one is available at once.
        #region Fields
        private TSetting _settings;
        #endregion

        #region Properties

        /// <summary>
        /// Settings is interpolated with its ToString, and an empty value appears when Settings is
        /// null.
        /// </summary>
        public override string LongDescription => $"{base.LongDescription} Settings={Settings}";

        /// <summary>
        /// Gets or sets the settings of an action.
        /// </summary>
        /// <remarks>
        /// I know that technically the action record holding its settings should have a stronger unmodifiable relation with the action itself,
        /// but having no setter here would make persistence painful when loading settings from database.
        /// </remarks>
        public TSetting Settings
        {
            get => _settings;
            internal set
            {
                // The handler is detached from the old settings so that it does not keep marking
                // this action dirty.
                if(_settings != null)
                {
                    _settings.PropertyChanged -= OnSettingsChanged;
                }

                _settings = value;

                if(_settings != null)
                {
                    _settings.PropertyChanged += OnSettingsChanged;
                }

                // Every assignment, including null or the same instance, marks the persistence
                // state dirty.
                _persistenceState.Stain();
            }
        }
        #endregion

        #region ICompareWithOther implementation
        public override bool ConcordsWith(AbstractBusinessAction other)
        {
            if (other == null)
            {
                return false;
            }

            // Null settings on this side never concord. Actions of another generic instantiation
            // never concord either.
            return Settings != null && other is BusinessAction<TSetting, ExecutionData> action && Settings.ConcordsWith(action.Settings);
        }
        #endregion

        /// <summary>
        /// Handles a business action persistent storage by returning a string holding its settings.
        /// </summary>
        public override string SerializeSettings()
        {
            // The cast throws InvalidCastException if Type is not the matching BusinessActionType.
            return ((BusinessActionType<TSetting, ExecutionData>)Type).SerializeSettings(Settings);
        }

        /// <summary>
        /// Handles a business action persistent storage by restoring its settings from a given string.
        /// </summary>
        public override void SetSettingsFromSerializedVersion(string serializedSettings)
        {
            // This goes through the setter, so the PropertyChanged subscription moves to the new
            // settings and the state is marked dirty.
            Settings = ((BusinessActionType<TSetting, ExecutionData>)Type).DeserializeSettings(serializedSettings);
        }

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of <see cref="BusinessAction{TSetting, ExecutionData}"/> class.
        /// </summary>
        /// <param name="type">The factory of the business action.</param>
        protected BusinessAction(AbstractBusinessActionType type)
        {
            Type = type;
        }
        #endregion

        #region Event Data Queuing and Aggregation
        /// <summary>
        /// Aggregates the execution tasks of two queued items. There is no need for you to check for empty operand(s) in the execution data, because this method will be called
        /// only if at least two elements have been queued.
        /// </summary>
        /// <remarks>
        /// This implementation has been designed to never be called when the execution data type takes more than one enumerable operand. Once you know you need some, you must
        /// to override it.
        /// </remarks>
        /// <param name="executionData">The execution data coming from the result of previous calls, if any.</param>
        /// <param name="eventData">The event data from which the next execution data should be prepared.</param>
        /// <returns>The aggregated execution data.</returns>
        protected virtual ExecutionData Aggregate<E>(ExecutionData executionData, E eventData)
        {
            // This throws whenever a merge timeout is set, so subclasses that queue with a timeout
            // must override Aggregate.
            if (QueueMergeTimeout != TimeSpan.Zero)
            {
                throw new InvalidOperationException("Aggregate has been invoked on an action without queueing.");
            }

            // At this point, executionData should always be null because Aggregate is always called after at least one PrepareData has been performed. Except when queueing waits time
            // is zero FOR WHATEVER REASON (which should normally never happen or indicates a programming error).
            return executionData;
        }

        /// <summary>
        /// Computes the name of the task to be queued for the given context.
        /// </summary>
        protected virtual string ComputeTaskName(ActionExecutionContext<ExecutionData> context)
        {
            // Relies on ExecutionData's ToString for a readable name.
            return $"{Name} ({context.ExecutionData})";
        }

        /// <summary>
        /// Returning null makes PrepareTask give up, and it does so before it clears the queue.
        /// </summary>
        protected virtual FunctionalActivityScheduledTask<ActionExecutionContext<ExecutionData>> CreateTask(ActionExecutionContext<ExecutionData> context)
        {
            return new FunctionalActivityScheduledTask<ActionExecutionContext<ExecutionData>>(Task, RetryStrategy, context);
        }

        /// <summary>
        /// Returns a list of tasks that the new one must depend on because the former changed something in the execution context.
        /// </summary>
        /// <returns>An empty list when default behavior holds.</returns>
        protected virtual List<MasterScheduledTask> GetDependenciesOfEventDataQueue()
        {
            // Each call returns a new list, so callers may change it freely.
            return new List<MasterScheduledTask>();
        }

        /// <summary>
        /// Makes the final execution data by either simply forwarding the result of a last call to <see cref="PrepareData{E}"/>
        /// or aggregating two generations of execution data.
        /// </summary>
        [SuppressMessage("Style", "IDE0037:Use inferred member name", Justification = "Explicit {Source} property is better because in-place filtering may fail at compile time for no apparent reason.")]
        protected ExecutionData GetQueuedExecutionData()
        {
            // Folds the queue in order: PrepareData runs on the first item and Aggregate on each
            // later one. With items a, b, c the result is Aggregate(Aggregate(PrepareData(a), b),
            // c). An empty queue gives default(ExecutionData).
            lock (QueueSynchronization)
            {
                // Not initializing executionData because we want to hold a class though we don't know that subclass handles it. Default helps on this if subclass has no clue.
                var executionData = default(ExecutionData);
                int index = 0;

                foreach (object item in EventDataQueue)
                {
                    // It's important to know that this is a recursive process. Each time Aggregate or PrepareData gets called the execution data changes until having covered all event data in the queue.
                    executionData = index == 0 ? PrepareData(item) : Aggregate(executionData, item);
                    index++;
                }

                return executionData;
            }
        }

        /// <summary>
        /// Handles the queue processing for <see cref="AbstractBusinessAction"/>. May be useful when overriding.
        /// </summary>
        protected override void ProcessAndEmptyEventQueue()
        {
            // The action stays disabled while the lock is held, and a queue that is empty produces
            // no task. In both cases the queued items are kept.
            lock (QueueSynchronization)
            // Nothing to do if action is disabled or queue is empty at this point.
            {
                if (!IsEnabled)
                {
                    return;
                }

                if (EventDataQueue.Count == 0)
                {
                    return;
                }

                // PrepareTask takes the same lock again; this is allowed because Monitor locks are
                // reentrant.
                FunctionalActivityScheduledTask<ActionExecutionContext<ExecutionData>> task = PrepareTask();

                if (task != null)
                {
                    TaskScheduler.Instance.AddTask(task);
                }
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Any change to the settings makes the action need saving.
        /// </summary>
        private void OnSettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            _persistenceState.Stain();
        }
        #endregion

        #region Business Logic
        protected abstract ExecutionData PrepareData<E>(E eventData);

        /// <summary>
        /// Performs the actual action of an alarm having reached its activation time threshold. You do not need to attempt autosave after having
        /// updated the statistics because it will be done automatically by the scheduler task once the execution has terminated.
        /// </summary>
        /// <param name="context">Context in which the task is slated to run, holding a list of alarms that got activated.</param>
        /// <returns>The result of the task.</returns>
        protected abstract TaskResult Task(ScheduledTaskContext<ActionExecutionContext<ExecutionData>> context); // I know it's awfully difficult to read but there was no other workaround at the time of this code (C# v8).

        /// <summary>
        /// Prepares the <see cref="Task"/> to be queued to the Scheduler.
        /// </summary>
        private FunctionalActivityScheduledTask<ActionExecutionContext<ExecutionData>> PrepareTask()
        {
            lock (QueueSynchronization)
            {
                // Instead of enqueuing a specific event data, we will make a context to be built from all queued items while preserving their order. The prepared data from the first element can be aggregated
                // with those coming from next elements.
                var context = new ActionExecutionContext<ExecutionData>(GetQueuedExecutionData(), EventDataQueue.ToArray());
                FunctionalActivityScheduledTask<ActionExecutionContext<ExecutionData>> task = CreateTask(context);

                if (task == null)
                {
                    return null;
                }
                // Dependencies are computed while the queue still holds these events, because
                // subclasses inspect EventDataQueue to find them.
                task.Dependencies.AddRange(GetDependenciesOfEventDataQueue());
                task.Creator = this;
                task.Metadata = context;
                task.Name = ComputeTaskName(context);
                // This assigns the action's own list, which replaces any tags CreateTask added to
                // the task.
                task.TraceScopeTags = TraceScopeTags;
                task.LifecycleChange += (_, e) => { OnLifecycleChange(e.Value); };
                task.SetSchedule(new SingleExecutionSchedule(DateTime.Now)); // Run action straight away.
                // The queue is cleared only after the task is fully built. When CreateTask returns
                // null, the events stay queued.
                EventDataQueue.Clear();
                return task;
            }
        }
        #endregion
    }
}
