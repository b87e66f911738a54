namespace Dalvato.Go.Scheduler
{
    /// <summary>
    /// Represents the context of the execution of a scheduled <see cref="Task"/> of a given type and gives custom information about it.
    /// Hence the name.
    /// </summary>
    public sealed class ScheduledTaskContext<T> : BaseScheduledTaskContext
    {
        #region Properties

        /// <summary>
        ///     Provides arbitrary state information in the scheduled context.
        /// </summary>
        public T State { get; internal set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Mirrors the base clone and also copies State; CouldLock stays at its default.
        /// </summary>
        public override object Clone()
        {
            return new ScheduledTaskContext<T>(Task)
            {
                LastResult = LastResult,
                SlotsAttempted = SlotsAttempted,
                CreationTime = CreationTime,
                FirstExecution = FirstExecution,
                NextExecutionTime = NextExecutionTime,
                NextNextExecutionTime = NextNextExecutionTime,
                State = State
            };
        }

        #endregion

        #region Methods

        internal ScheduledTaskContext(IScheduledTask parent) 
            : base(parent)
        {
        }

        #endregion
    }
}
