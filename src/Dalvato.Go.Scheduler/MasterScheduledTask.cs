using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Scheduler.Retries;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Scheduler
{
    public abstract class MasterScheduledTask : IScheduledTask, IComparable<IScheduledTask>, ITraceScopeProvider
    {
        /// <summary>
        /// Int32.MinValue is the lowest priority value, which sorts first in ScheduledTaskComparer.
        /// </summary>
        private const int AsapPriorityValue = Int32.MinValue;
        private List<MasterScheduledTask> _dependencies;

        private bool _enabledBySystem;
        private DateTime _nextWhisper = DateTime.MinValue;
        private BaseScheduledTaskContext _lastContext;

        private DateTime? _lastExecutionTimestamp;
        private object _metadata;
        private string _name;
        private int _priority;
        private int _quietExecutions;
        private TimeSpan? _quiteTraceTime;
        private IReadOnlyList<TimeSpan> _retrySlots;
        private RetryStrategy _retryStrategy;
        private List<string> _traceScopeTags;
        /// <summary>
        /// Shared by every task, only to number watchdog token names.
        /// </summary>
        private static int hellHoundCounter = 1;

        /// <summary>
        ///     When overridden in a derived class, must construct the <see cref="BaseScheduledTaskContext" /> related to it.
        /// </summary>
        /// <returns>A reference to a valid <see cref="ScheduledTaskContext{T}" />.</returns>
        protected abstract BaseScheduledTaskContext CreateExecutionContext();

        /// <summary>
        ///     Instantiates a new <see cref="MasterScheduledTask" />.
        /// </summary>
        protected MasterScheduledTask()
        {
            Enabled = true;
            LastResult = TaskResult.None;
            TraceLifecycle = true;
            RetryStrategy = RetryStrategies.None();
            // A virtual call from the base constructor: derived fields are not yet initialized
            // when CreateExecutionContext runs.
            LastContext = CreateExecutionContext();
        }

        /// <summary>
        ///     Instantiates a new <see cref="MasterScheduledTask" />.
        /// </summary>
        protected MasterScheduledTask(RetryStrategy retryStrategy)
        {
            Enabled = true;
            LastResult = TaskResult.None;
            TraceLifecycle = true;
            RetryStrategy = retryStrategy;
            LastContext = CreateExecutionContext();
        }

        /// <summary>
        ///     When overridden in a derived class, must implement the activity correlated with this
        ///     <see cref="MasterScheduledTask" />.
        /// </summary>
        /// <param name="context">
        ///     <see cref="BaseScheduledTaskContext" /> in which the task <see cref="Execute" />.
        ///     <para>
        ///         Can be safely cast into <see cref="ScheduledTaskContext{T}" />
        ///     </para>
        /// </param>
        protected abstract TaskResult ExecutionActivity(BaseScheduledTaskContext context);

        /// <summary>
        ///     Gets or sets the creator of the <see cref="MasterScheduledTask" />.
        /// </summary>
        public object Creator { get; set; }

        /// <summary>
        ///     Gets the set of <see cref="MasterScheduledTask" />s that must be waited for completeness before starting this
        ///     <see cref="MasterScheduledTask" />.
        /// </summary>
        public List<MasterScheduledTask> Dependencies
        {
            get { return _dependencies ?? (_dependencies = new List<MasterScheduledTask>()); }
        }

        /// <summary>
        ///     Gets a value indicating whether the <see cref="IScheduledTask" /> is enabled.
        /// </summary>
        public bool Enabled
        {
            // Both the system flag and the user or limits flag must allow the task.
            get { return _enabledBySystem && !IsDisabledByUserOrGenericSettingsLimits; }
            set { _enabledBySystem = value; }
        }

        /// <summary>
        ///     Gets or sets an identifier, that can be used to distinguish this <see cref="MasterScheduledTask" /> in a multiple
        ///     managers/creators/scheduler environment.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///     Gets a value indicating whether the <see cref="MasterScheduledTask" /> is specified as being
        ///     <see cref="SetAsAsSoonAsPossible">As Soon As Possible</see>.
        /// </summary>
        public bool IsAsSoonAsPossible
        {
            get { return Priority == AsapPriorityValue; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="MasterScheduledTask" /> has been disabled by User or
        ///     according to the <see cref="TaskSchedulerSettings.MaximumNumberOfExecutionsOfTaskKind" />. Should be set by a
        ///     <see cref="TaskManager" />.
        /// </summary>
        public bool IsDisabledByUserOrGenericSettingsLimits { get; set; }

        /// <summary>
        ///     Gets the result of the last execution of this <see cref="MasterScheduledTask" />.
        /// </summary>
        public TaskResult LastResult { get; private set; }

        /// <summary>
        ///     Gets a reference to the master <see cref="MasterScheduledTask" />. Not useful here.
        /// </summary>
        public MasterScheduledTask Master
        {
            get { return this; }
        }

        /// <summary>
        ///     Gets or sets the maximum execution time of each execution of this <see cref="MasterScheduledTask" />. When null,
        ///     no watchdog checks will be made. When set, <see cref="ExecutionThreadTask" /> acquires an
        ///     <see cref="IWatchdogToken" /> for the duration of the activity.
        /// </summary>
        public TimeSpan? MaxExecutionTime { get; set; }

        /// <summary>
        ///     Gets or sets an opaque custom data member.
        /// </summary>
        public object Metadata
        {
            get { return _metadata; }
            set
            {
                _metadata = value;
                // A context snapshot is raised so listeners see the change with the current state.
                OnLifeCycleChange(TaskLifecycleStep.ContextChanged, LastContext.Clone() as BaseScheduledTaskContext);
            }
        }

        /// <summary>
        ///     Gets or sets the name of the <see cref="MasterScheduledTask" />.
        /// </summary>
        public virtual string Name
        {
            get { return _name ?? (_name = string.Empty); }
            set { _name = value; }
        }

        /// <summary>
        ///     Gets the next execution of the <see cref="MasterScheduledTask" />, if any.
        /// </summary>
        public virtual DateTime? NextExecution
        {
            get { return Schedule?.NextExecution; }
        }

        /// <summary>
        ///     Gets the <see cref="Priority" /> with which this <see cref="MasterScheduledTask" /> should be managed.
        /// </summary>
        /// <value>
        ///     The priority.
        /// </value>
        public virtual int Priority
        {
            get { return _priority; }
            protected set
            {
                _priority = value;
                OnPriorityChanged();
                OnRescheduleNeeded();
            }
        }

        /// <summary>
        ///     When null, trace is always active, when non-null the trace is filtered in time and only one trace per interval is
        ///     produced.
        /// </summary>
        public TimeSpan? QuietTraceTime
        {
            get
            {
                var val = _quiteTraceTime;
                // A negative quiet time is treated as its absolute value.
                return val?.Abs();
            }
            set { _quiteTraceTime = value; }
        }


        /// <summary>
        ///     Gets the <see cref="TimeSpan" />s related to the retry slots calculated using the
        ///     <see cref="Retries.RetryStrategy" /> supplied in <see cref="RetryStrategy" />.
        /// </summary>
        public IReadOnlyList<TimeSpan> RetrySlots
        {
            // Computed once and cached; a later RetryStrategy assignment does not refresh it.
            get { return _retrySlots ?? (_retrySlots = RetryStrategies.GetRetrySlots(RetryStrategy).ToReadOnlyList()); }
        }

        /// <summary>
        ///     Gets or sets the <see cref="Retries.RetryStrategy" /> used to calculate the <see cref="TimeSpan" /> at which the
        ///     retry can be made
        /// </summary>
        public RetryStrategy RetryStrategy
        {
            get { return _retryStrategy ?? (_retryStrategy = RetryStrategies.None()); }
            set { _retryStrategy = value; }
        }

        /// <summary>
        ///     Gets the <see cref="Scheduling.Schedule" /> of this <see cref="MasterScheduledTask" />.
        /// </summary>
        /// <value>
        ///     The <see cref="Scheduling.Schedule" />.
        /// </value>
        public Schedule Schedule { get; private set; }

        /// <summary>
        ///     Gets or sets the <see cref="TaskScheduler" /> that manages this <see cref="MasterScheduledTask" />.
        /// </summary>
        /// <value>
        ///     The scheduler.
        /// </value>
        public TaskScheduler Scheduler { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether calls to <see cref="Tracer.Trace" /> relative to the lifecycle of this
        ///     <see cref="MasterScheduledTask" /> must be made.
        /// </summary>
        public bool TraceLifecycle { get; set; }

        /// <summary>
        ///     Gets the <see cref="List{T}" /> of the tags which must be provided together with the verbosity level when calling
        ///     <see cref="Tracer.Trace" />.
        /// </summary>
        public List<string> TraceScopeTags
        {
            get { return _traceScopeTags ?? (_traceScopeTags = new List<string>()); }
            set { _traceScopeTags = value; }
        }

        /// <summary>
        ///     Gets the maximum number of retries that can be already be made.
        /// </summary>
        private long MaximumRetries
        {
            get { return RetrySlots.Count; }
        }

        /// <summary>
        ///     Gets the last execution context of this <see cref="MasterScheduledTask" />.
        /// </summary>
        /// <value>
        ///     The last context.
        /// </value>
        internal BaseScheduledTaskContext LastContext
        {
            get { return _lastContext; }
            private set
            {
                _lastContext = value;
                // Raised with a clone so listeners cannot change the live context.
                OnLifeCycleChange(TaskLifecycleStep.ContextChanged, _lastContext.Clone() as BaseScheduledTaskContext);
            }
        }

        public int CompareTo(IScheduledTask other)
        {
            return ScheduledTaskComparer.Instance.Compare(this, other);
        }

        /// <summary>
        ///     Executes this <see cref="MasterScheduledTask" />.
        /// </summary>
        public virtual void Execute()
        {
            if (Enabled)
            {
                OnLifeCycleChange(TaskLifecycleStep.MasterStarted, LastContext.Clone() as BaseScheduledTaskContext);
                AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopeTags),
                    "Task " + Name + " is being put on the ThreadPool.");
                // The live context, not a clone, is handed to the worker so results land on it.
                ThreadPool.QueueUserWorkItem(ExecutionThreadTask, LastContext);
            }
            else
            {
                AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopeTags),
                    "Task " + Name + " is not enabled: trivial attempt termination.");
                OnAttemptTerminated(LastContext.Clone() as BaseScheduledTaskContext);
            }
        }

        public virtual void MoveTimeOrigin(TimeSpan offset)
        {
            // Fails when no schedule has been set.
            Schedule.MoveTimeOrigin(offset);
        }

        public virtual void PrepareNextExecution()
        {
            Schedule.MoveToNext();
        }

        /// <summary>
        ///     Marks the <see cref="MasterScheduledTask" />s as "AsapPriorityValue", (-Inifinity).
        /// </summary>
        public void SetAsAsSoonAsPossible()
        {
            Priority = AsapPriorityValue;
        }

        public void SetExecutionTimestamp(DateTime executionCallingTime)
        {
            // Falls back to the calling time when no execution of the schedule lies in the ten
            // seconds before it.
            _lastExecutionTimestamp = Schedule.CalculatePreviousExecutionTo(executionCallingTime) ??
                                      executionCallingTime;
        }

        public void SetSchedule(Schedule value)
        {
            Schedule = value;
            OnScheduleChanged();
            OnRescheduleNeeded();
        }

        /// <summary>
        ///     Spawn a new Retry of this <see cref="MasterScheduledTask" />, operating the appropriate checks.
        /// </summary>
        /// <returns>
        ///     <code>null</code> if there are no more retries,
        ///     a fresh <see cref="SpawnedRetry" /> instance otherwise.
        /// </returns>
        public virtual SpawnedRetry SpawnRetry()
        {
            // With no retry slots there is never a retry.
            if (MaximumRetries <= 0)
            {
                return null;
            }
            var master = this;
            var activity = (Func<BaseScheduledTaskContext, TaskResult>)ExecutionActivity;
            // Uses the live last context, which the constructor then advances to its next slot.
            var slot = new SpawnedRetry(master, LastContext, activity);
            return slot;
        }

        public override string ToString()
        {
            return Name;
        }

        private void AttemptTrace(TraceScope scope, string message, bool executionCount = false)
        {
            // Errors and warnings are always traced; other levels only once the quiet window has
            // passed.
            if (_nextWhisper < DateTime.Now || scope.Level == TraceLevel.Error || scope.Level == TraceLevel.Warning)
            {
                // Reports how many traces were suppressed before writing the current one.
                if (_quietExecutions > 0)
                {
                    Tracer.Trace(new TraceScope(TraceLevel.Info, scope.Tags),
                        $"Task {Name} has been silently executed {_quietExecutions} times since the last traced execution.");
                }

                Tracer.Trace(scope, message);
                // With no positive quiet time, every later trace passes the time check.
                if (QuietTraceTime != null && QuietTraceTime > TimeSpan.Zero)
                {
                    _nextWhisper = DateTime.Now + QuietTraceTime.Value;
                    _quietExecutions = 0;
                }
                else
                {
                    _nextWhisper = DateTime.MinValue;
                }
            }
            else if (executionCount)
            {
                // Only suppressed traces flagged as executions are counted.
                _quietExecutions++;
            }
        }

        private void ExecutionThreadTask(object state)
        {
            AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopeTags),
                "Task " + Name + " is being executed.");
            var actualContext = state as BaseScheduledTaskContext;
            if (actualContext == null)
            {
                var what = state == null ? "null" : state.GetType().Name;
                AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopeTags),
                    "Task " + Name +
                    " is not being executed because its state is not a BaseScheduledTaskContext. " +
                    what + " has been provided.", true);
                return;
            }

            if (Enabled)
            {
                // The first execution anchors the retry slots; the schedule-derived timestamp is
                // preferred so slots align with the planned time rather than the thread start.
                actualContext.FirstExecution = _lastExecutionTimestamp ?? DateTime.Now;
                // Performs the activity

                IWatchdogToken watchdogToken = null;
                if (MaxExecutionTime != null)
                {
                    // The watchdog takes whole seconds; fractions are truncated, e.g. 90.7 s
                    // becomes 90.
                    watchdogToken = TheDogHouse.TheDog.GetToken((uint)MaxExecutionTime.Value.TotalSeconds,
                        $"Hell Hound #{hellHoundCounter++} for '{Name}'");
                }

                try
                {
                    actualContext.LastResult = ExecutionActivity(actualContext);
                }
                catch (Exception ex)
                {
                    AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopeTags),
                        "Task " + Name + " activity threw an exception: " + ex, true);
                    actualContext.LastResult = TaskResult.Abort;
                }
                finally
                {
                    // Discarded whether the activity returns or throws.
                    watchdogToken?.Discard();
                }

                var discardedMessage = watchdogToken == null ? "" : " Discarding watchdog token.";

                AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopeTags),
                    "Task " + Name + " completed its activity." + discardedMessage, true);
            }
            else
            {
                AttemptTrace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopeTags),
                    "Task " + Name + " trivially completed its execution because is not enabled.", true);
                actualContext.LastResult = TaskResult.Abort;
            }
            OnAttemptTerminated(actualContext);
        }

        #region Implementation of IScheduledTask

        /// <summary>
        ///     Advises whether this <see cref="MasterScheduledTask" /> can lock the processing queue in preparation for its
        ///     execution.
        /// </summary>
        internal bool IsLocked()
        {
            // Only dependencies attached to a scheduler and still possibly holding a lock block
            // this task.
            return Dependencies.Any(dependency => dependency.Scheduler != null && dependency.LastContext.CouldLock);
        }


        /// <summary>
        ///     Signals that an execution attempt of this <see cref="MasterScheduledTask" /> has terminated.
        /// </summary>
        public event ScheduledTaskTerminatedEventHandler AttemptTerminated;

        /// <summary>
        /// Signals that an important aspect of the <see cref="MasterScheduledTask"/> which might influence its schedule has changed.
        /// </summary>
        public event EventHandler PriorityChanged;

        public event EventHandler RescheduleNeeded;

        /// <summary>
        ///     Signals that an important aspect of the <see cref="MasterScheduledTask" />, which might influence its schedule has
        ///     changed.
        /// </summary>
        public event EventHandler ScheduleChanged;

        /// <summary>
        ///     Provides calbacks for lifecycle of this <see cref="MasterScheduledTask" />.
        /// </summary>
        public event EventHandler<EventArgs<TaskLifecycleEvent>> LifecycleChange;

        protected internal virtual void OnLifeCycleChange(TaskLifecycleStep step, BaseScheduledTaskContext context)
        {
            LifecycleChange?.Invoke(this, new EventArgs<TaskLifecycleEvent>(new TaskLifecycleEvent(step, context)));
        }


        /// <summary>
        ///     It raised the <see cref="AttemptTerminated" />.
        /// </summary>
        private void OnAttemptTerminated(BaseScheduledTaskContext context)
        {
            LastResult = context.LastResult;
            AttemptTerminated?.Invoke(this, context);
        }

        /// <summary>
        ///     Invokes the <see cref="PriorityChanged" />.
        /// </summary>
        private void OnPriorityChanged()
        {
            PriorityChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Invokes the <see cref="RescheduleNeeded" /> event.
        /// </summary>
        private void OnRescheduleNeeded()
        {
            RescheduleNeeded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Invokes the <see cref="ScheduleChanged" /> event.
        /// </summary>
        private void OnScheduleChanged()
        {
            ScheduleChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
