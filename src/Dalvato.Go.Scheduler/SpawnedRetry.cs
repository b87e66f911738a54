using System;
using System.Collections.Generic;
using System.Threading;
using Dalvato.Go.Trace;
using EventArgs = System.EventArgs;
using Tracer = Dalvato.Go.Trace.Tracer;

namespace Dalvato.Go.Scheduler
{
    /// <summary>
    ///     Encapsulates a retry of another <see cref="MasterScheduledTask" />.
    /// </summary>
    public sealed class SpawnedRetry : IScheduledTask, IComparable<IScheduledTask>, ITraceScopeProvider
    {
        #region Fields
        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the creator of the Master.
        /// </summary>
        public object Creator
        {
            get { return Master.Creator; }
            set { Master.Creator = value; }
        }


        /// <summary>
        ///     Gets a value indicating whether the <see cref="IScheduledTask" /> is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return Master.Enabled; }
            set { Master.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets the identifier of the Master.
        /// </summary>
        public int Id
        {
            get { return Master.Id; }
            set { Master.Id = value; }
        }

        public bool IsAsSoonAsPossible
        {
            get {
                return false;
            }
        }

        /// <summary>
        ///     Gets a reference to the Master <see cref="MasterScheduledTask" />.
        /// </summary>
        /// <value>
        ///     The master.
        /// </value>
        public MasterScheduledTask Master { get; }


        /// <summary>
        /// Gets or sets an opaque custom data member.
        /// </summary>
        public object Metadata
        {
            get { return Master.Metadata; }
            set { Master.Metadata = value; }
        }

        /// <summary>
        ///     Get the name of the master, with a postfix containing the informations about the retries.
        /// </summary>
        public string Name
        {
            // The context's ToString shows the attempted, skipped and total slot counts.
            get { return $"{Master.Name}_{Context}"; }
        }

        /// <summary>
        ///     Gets the next execution of the <see cref="SpawnedRetry" />, if any.
        /// </summary>
        public DateTime? NextExecution
        {
            // Once executed, a retry offers no further execution, so the scheduler does not run it
            // twice.
            get { return HasBeenExecuted ? (DateTime?)null : Context.NextExecutionTime; }
        }

        /// <summary>
        /// Gets the priority of the Master.
        /// </summary>
        public int Priority
        {
            get { return Master.Priority; }
        }

        /// <summary>
        ///     Gets or sets the <see cref="TaskScheduler" /> that manages the <see cref="SpawnedRetry" />.
        /// </summary>
        public TaskScheduler Scheduler
        {
            get { return Master.Scheduler; }
        }


        public List<string> TraceScopeTags
        {
            get { return Master.TraceScopeTags; }
        }
        #endregion

        #region Public Methods and Operators

        public int CompareTo(IScheduledTask other)
        {
            return ScheduledTaskComparer.Instance.Compare(this, other);
        }

        /// <summary>
        ///     Executes this <see cref="SpawnedRetry" />.
        /// </summary>
        public void Execute()
        {
            // Runs on the thread pool; the shared context is passed as the work-item state.
            ThreadPool.QueueUserWorkItem(ExecutionThreadTask, Context);
        }

        public void MoveTimeOrigin(TimeSpan offset)
        {
            Context.MoveTimeOrigin(offset);
        }

        public void PrepareNextExecution()
        {}

        public void SetExecutionTimestamp(DateTime executionCallingTime)
        {
            Master.SetExecutionTimestamp(executionCallingTime);
        }

        public void SetSchedule(Schedule value)
        {
            Master.SetSchedule(value);
        }

        /// <summary>
        /// Spawn a new Retry of this <see cref="SpawnedRetry"/>, operating the appropriate checks.
        /// </summary>
        /// <returns><code>null</code> if there are no more retries, a fresh <see cref="SpawnedRetry"/> instance otherwise.</returns>
        public SpawnedRetry SpawnRetry()
        {
            // A retry is pointless when the master's next regular run comes at or before the retry
            // after this one.
            var useful = Master.NextExecution is DateTime next
                         && Context.NextNextExecutionTime is DateTime nextNext
                         && next <= nextNext;

            if (Context.SlotsLeft > 0 && !useful)
            {
                // The new retry shares this context, and its constructor advances it to the next
                // slot.
                return new SpawnedRetry(Master, Context, _activity);
            }

            // Marking Abort makes CouldLock false, releasing tasks that depend on the master.
            Context.LastResult = TaskResult.Abort;
            return null;
        }

        /// <summary>
        ///     Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            return $"{Name}_[{Context}]";
        }

        #endregion

        #region Public Events

        public event ScheduledTaskTerminatedEventHandler AttemptTerminated;

        public event EventHandler RescheduleNeeded;

        public bool TraceLifecycle { get; set; } = true;
        #endregion

        #region Constructors and Destructors

        internal SpawnedRetry(MasterScheduledTask master, BaseScheduledTaskContext context, Func<BaseScheduledTaskContext, TaskResult> activity)
        {
            Master = master;
            _activity = activity;
            Context = context;
            // Each spawned retry consumes one slot of the shared context.
            Context.AddRetry();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets a reference to the Context <see cref="BaseScheduledTaskContext" />.
        /// </summary>
        /// <value>
        ///     The Context.
        /// </value>
        private BaseScheduledTaskContext Context { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SpawnedRetry"/> has already been <see cref="Execute">Executed</see>.
        /// </summary>
        private bool HasBeenExecuted { get; set; }

        /// <summary>
        /// Gets the result of the last execution of this <see cref="SpawnedRetry"/>.
        /// </summary>
        public TaskResult LastResult { get; private set; }

        #endregion

        #region Methods

        private void ExecutionThreadTask(object state)
        {
            var actualContext = state as BaseScheduledTaskContext;
            if (actualContext == null)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopeTags), this, "ExecutionThreadTask(state)", new [] { state }, $"{nameof(state)} is not a {nameof(BaseScheduledTaskContext)}. Master is {Master}");
                return;
            }

            if (Enabled)
            {
                try
                {
                    actualContext.LastResult = _activity.Invoke(actualContext);
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopeTags), this, "ExecutionThreadTask(state)", new [] { state }, $"Activity threw an exception: {ex}");
                    actualContext.LastResult = TaskResult.Abort;
                }
            }
            else
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopeTags), this, "ExecutionThreadTask(state)", new [] { state }, "Task is not enabled.");
                actualContext.LastResult = TaskResult.Abort;
            }
            // Reached whether or not the activity ran, so AttemptTerminated always fires.
            OnTaskTerminated(actualContext);
        }

        private void OnTaskTerminated(BaseScheduledTaskContext context)
        {
            // Set before the event so handlers already see NextExecution as null.
            HasBeenExecuted = true;
            LastResult = context.LastResult;
            AttemptTerminated?.Invoke(this, context);
        }

        #endregion
        private readonly Func<BaseScheduledTaskContext, TaskResult> _activity;

    }
}
