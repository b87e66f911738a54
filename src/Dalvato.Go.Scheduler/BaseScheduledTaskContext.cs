using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Scheduler
{
    /// <summary>
    /// Represents the environmental variables available during a Task's execution.
    /// Is not immutable.
    /// </summary>
    public class BaseScheduledTaskContext : IComparable<BaseScheduledTaskContext>, ICloneable
    {
        #region Fields

        private bool _couldLock;
        private DateTime? _firstExecution;
        private DateTime? _nextExecutionTime;

        #endregion

        #region Properties

        /// <summary>
        ///     Must return true when the execution this context represents could start a locking operation or possible could have
        ///     left a locking operation in a state not desirable for subsequent execution attempts.
        /// </summary>
        public bool CouldLock
        {
            // The raw flag only matters while the last attempt is unfinished or failed: a Success
            // or Abort result clears it, so a dependency in that state never holds back
            // dependants.
            get { return _couldLock && LastResult != TaskResult.Success && LastResult != TaskResult.Abort; }
            set { _couldLock = value; }
        }

        /// <summary>
        /// Gets the creation time of this <see cref="BaseScheduledTaskContext"/>.
        /// </summary>
        public DateTime CreationTime { get; protected set; }

        /// <summary>
        /// Gets the result of the execution of the task that this <see cref="BaseScheduledTaskContext"/> represents.
        /// </summary>
        public TaskResult LastResult { get; set; }

        /// <summary>
        ///     Gets the number of attempts made by the <see cref="Scheduler.TaskScheduler" /> to start this
        ///     <see cref="BaseScheduledTaskContext" />.
        /// </summary>
        public long SlotsAttempted { get; protected set; }

        /// <summary>
        ///     Gets the number of attempts that can be still
        ///     made by the <see cref="Scheduler.TaskScheduler" /> to start this
        ///     <see cref="BaseScheduledTaskContext" />.
        /// </summary>
        public long SlotsLeft
        {
            // Once there is no next execution time the context has nothing left to try, whatever
            // the counters say. Example: 5 slots, 2 attempted, 1 skipped gives 2 left.
            get { return NextExecutionTime == null ? 0 : SlotsTotal - SlotsAttempted - SlotsSkipped; }
        }

        /// <summary>
        ///     Gets the number of attempts that could not be made by the <see cref="Scheduler.TaskScheduler" /> due to limitations
        ///     present either in the <see cref="Retries.RetryStrategy" /> provided to the <see cref="Task" /> this
        ///     <see cref="BaseScheduledTaskContext" /> refers to, or to lack of execution time.
        /// </summary>
        public long SlotsSkipped
        {
            // Slots whose offset has already passed but were never attempted count as skipped; the
            // floor at zero covers more attempts than elapsed slots.
            get { return Math.Max(0, SlotsUntilNow - SlotsAttempted); }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Compares two <see cref="BaseScheduledTaskContext" />s, using the <see cref="NextExecutionTime" /> property.
        /// </summary>
        public int CompareTo(BaseScheduledTaskContext other)
        {
            // Nullable.Compare orders a null next execution time before any value.
            return Nullable.Compare(NextExecutionTime, other.NextExecutionTime);
        }

        /// <summary>
        ///     When overridden in a derived class, creates a deep copy of the current
        ///     <see cref="BaseScheduledTaskContext" />.
        /// </summary>
        /// <returns>A clone of the <see cref="System.Object" />.</returns>
        public virtual object Clone()
        {
            // CouldLock is not copied, so the clone's raw flag stays at the constructor's true.
            return new BaseScheduledTaskContext(Task)
            {
                LastResult = LastResult,
                SlotsAttempted = SlotsAttempted,
                CreationTime = CreationTime,
                FirstExecution = FirstExecution,
                NextExecutionTime = NextExecutionTime,
                NextNextExecutionTime = NextNextExecutionTime
            };
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this <see cref="BaseScheduledTaskContext"/>.
        /// </summary>
        public override string ToString()
        {
            return FirstExecution == null
                ? "(pre-start)"
                : string.Format("[{0}+{1}s/{2}]", SlotsAttempted, SlotsSkipped, SlotsTotal);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the timestamp of the first planned execution.
        /// </summary>
        public DateTime? FirstExecution 
        { 
            get { return _firstExecution; }
            internal set
            {
                // Setting the first execution also restarts the next execution at the same
                // instant, so retry slots are measured from this origin.
                _firstExecution = NextExecutionTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp of the next scheduled execution.
        /// </summary>
        internal DateTime? NextExecutionTime
        {
            get { return _nextExecutionTime; }
            set { _nextExecutionTime = value; }
        }

        /// <summary>
        /// Gets the timestamp of the second next scheduled execution.
        /// </summary>
        internal DateTime? NextNextExecutionTime { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Moves the context to the first retry slot that lies after both the current next time and
        /// now plus the continuity margin, then records the attempt.
        /// </summary>
        internal void AddRetry()
        {
            // Without a scheduler the margin defaults to one minute.
            var continuityProtection = Task.Scheduler?.ContinuityProtection ?? TimeSpan.FromMinutes(1);
            var lastChance = DateTime.Now + continuityProtection;
            NextExecutionTime = FirstSlotAfter(NextExecutionTime, lastChance);
            // Computed from the updated next time, so it is the slot after that one, or null when
            // none remains.
            NextNextExecutionTime = FirstSlotAfter(NextExecutionTime, lastChance);
            SlotsAttempted++;
        }

        /// <summary>
        /// Both pending times shift by the same offset; null times stay null.
        /// </summary>
        internal void MoveTimeOrigin(TimeSpan offset)
        {
            NextExecutionTime = NextExecutionTime?.Add(offset);
            NextNextExecutionTime = NextNextExecutionTime?.Add(offset);
        }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Instantiates a new <see cref="BaseScheduledTaskContext" />
        ///     associated to the given <see cref="IScheduledTask" />.
        /// </summary>
        protected BaseScheduledTaskContext(IScheduledTask parent)
        {
            SlotsAttempted = 0;
            Task = parent;
            NextExecutionTime = null;
            NextNextExecutionTime = null;
            CreationTime = DateTime.Now;
            CouldLock = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the task to which this <see cref="BaseScheduledTaskContext"/> refers to.
        /// </summary>
        protected IScheduledTask Task { get; }

        /// <summary>
        /// Gets the date until which the retries of the execution this context represents can be made.
        /// </summary>
        private DateTime? RetryUntil
        {
            get
            {
                var first = FirstExecution;
                // Null until the first execution is known.
                return first?.TryAdd(Task.Master.RetryStrategy.Duration);
            }
        }

        /// <summary>
        /// Gets the timestamps of all the retries this execution can perform, including the first.
        /// </summary>
        private IReadOnlyList<DateTime> Slots =>
            FirstExecution == null
                ? new ReadOnlyList<DateTime>()
                : Task.Master.RetrySlots.Select(ts => FirstExecution.Value.SafeAdd(ts)).ToReadOnlyList();

        /// <summary>
        /// Gets a count of all the attempts this execution can perform.
        /// </summary>
        private long SlotsTotal
        {
            get { return Task.Master.RetrySlots.Count; }
        }

        /// <summary>
        /// Gets a count of all the attempts possible until <see cref="DateTime.Now"/>, not counting passed "skipped" attempts.
        /// </summary>
        private long SlotsUntilNow
        {
            get
            {
                if (!FirstExecution.HasValue)
                {
                    return 0;
                }
                
                // Example: first execution at 10:00, now 10:03, offsets 0, 2 and 5 minutes give 2
                // slots.
                var delta = DateTime.Now - FirstExecution.Value;
                return Task.Master.RetrySlots.Count(ts => ts < delta);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the first slot strictly later than both time and minimum, or null when time is
        /// null or every slot is earlier.
        /// </summary>
        private DateTime? FirstSlotAfter(DateTime? time, DateTime minimum)
        {
            if (time == null)
            {
                return null;
            }

            var comparer = DateTimeHelper.Max(time.Value, minimum);
            foreach (var t in Slots)
            {
                if (t > comparer)
                {
                    return t;
                }
            }

            return null;
        }

        #endregion
    }
}
