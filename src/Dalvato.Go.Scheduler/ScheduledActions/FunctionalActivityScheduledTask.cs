/*
 * Wraps a delegate that returns a TaskResult as a MasterScheduledTask, so the delegate itself
 * chooses the outcome of each attempt. The generic class keeps a starting state.
 * CreateExecutionContext copies that state into each new context, and ExecutionActivity casts the
 * context and passes it to the delegate. An exception thrown by the delegate is traced as critical
 * and becomes Abort. The non-generic subclass fixes the state type to Object and adds overloads
 * for delegates that take no context.
 */
using System;
using Dalvato.Go.Scheduler.Retries;

namespace Dalvato.Go.Scheduler.ScheduledActions
{
    /// <summary>
    /// Uses the protected base constructors, so no state is passed and ContextState stays null.
    /// </summary>
    public class FunctionalActivityScheduledTask : FunctionalActivityScheduledTask<Object>
    {
        public FunctionalActivityScheduledTask(Func<ScheduledTaskContext<Object>, TaskResult> function)
        {
            _function = function;
        }

        public FunctionalActivityScheduledTask(Func<TaskResult> function)
        {
            // Adapts the parameterless delegate to the context-taking signature; the context is
            // discarded.
            _function = (_ => function());
        }

        public FunctionalActivityScheduledTask(Func<ScheduledTaskContext<Object>, TaskResult> function, RetryStrategy retryStrategy)
            : base(retryStrategy)
        {
            _function = function;
        }

        public FunctionalActivityScheduledTask(Func<TaskResult> function, RetryStrategy retryStrategy)
            : base(retryStrategy)
        {
            _function = (_ => function());
        }
    }

    public class FunctionalActivityScheduledTask<S> : MasterScheduledTask
    {
        // Stateful:
        public FunctionalActivityScheduledTask(Func<ScheduledTaskContext<S>, TaskResult> function, S state)
            : this()
        {
            _function = function;
            // The private setter stores the value as the seed for new contexts, and also writes it
            // into LastContext when that is a ScheduledTaskContext<S>.
            ContextState = state;
        }

        // Stateful and specific retryStrategy:
        public FunctionalActivityScheduledTask(Func<ScheduledTaskContext<S>, TaskResult> function, RetryStrategy retryStrategy, S state)
            : this(retryStrategy)
        {
            _function = function;
            ContextState = state;
        }

        /// <summary>The procedure to be invoked.</summary>
        protected Func<ScheduledTaskContext<S>, TaskResult> _function;

        /// <summary>
        /// Seed for each new execution context; stays default(S) unless a stateful constructor sets
        /// it.
        /// </summary>
        private S _initialState = default(S);

        public S ContextState
        {
            get
            {
                // Prefers the latest context, so changes the delegate made to its State are
                // visible; falls back to the seed otherwise.
                ScheduledTaskContext<S> context = LastContext as ScheduledTaskContext<S>;
                return context != null ? context.State : _initialState;
            }
            private set
            {
                ScheduledTaskContext<S> context = LastContext as ScheduledTaskContext<S>;
                if (context != null)
                    context.State = value;

                _initialState = value;
            }
        }

        protected FunctionalActivityScheduledTask() { }

        protected FunctionalActivityScheduledTask(RetryStrategy retryStrategy) : base(retryStrategy) { }

        protected override BaseScheduledTaskContext CreateExecutionContext()
        {
            // Each execution gets a fresh context seeded with _initialState, not with the State
            // held by LastContext.
            return new ScheduledTaskContext<S>(this) { State = _initialState };
        }

        protected override TaskResult ExecutionActivity(BaseScheduledTaskContext context)
        {
            try
            {
                // The cast is inside the try, so a context of another type also ends as Abort.
                return _function((ScheduledTaskContext<S>)context);
            }
            catch (Exception e)
            {
                Dalvato.Go.Trace.Tracer.Trace(Dalvato.Go.Trace.TraceLevel.Critical, this, "ExecutionActivity(BaseScheduledTaskContext context)", new object[] { context }, "Procedure execution threw an exception.", e);
                // Unlike SimpleActivityScheduledTask, an exception ends the attempt with Abort,
                // not RetryLater.
                return TaskResult.Abort;
            }
        }
    }
}
