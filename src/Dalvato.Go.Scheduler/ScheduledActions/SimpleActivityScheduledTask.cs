/*
 * Wraps an Action as a MasterScheduledTask whose result depends only on whether the action throws.
 * The generic class seeds each new ScheduledTaskContext<S> with a stored initial state and passes
 * that context to the action in ExecutionActivity. If the action returns normally, the attempt
 * reports Success. If it throws, the exception is traced as critical and RetryLater is reported,
 * which lets the scheduler spawn a retry. The non-generic subclass fixes S to Object for actions
 * that take no context.
 */
using System;
using Dalvato.Go.Scheduler.Retries;

namespace Dalvato.Go.Scheduler.ScheduledActions
{
    public class SimpleActivityScheduledTask<S> : MasterScheduledTask
    {
        // Stateful:
        public SimpleActivityScheduledTask(Action<ScheduledTaskContext<S>> procedure, S state)
            : this()
        {
            _procedure = procedure;
            // The private setter saves the state as the seed for later contexts, and also writes
            // it into LastContext when that is a ScheduledTaskContext<S>.
            ContextState = state;
        }

        // Stateful and specific retryStrategy:
        public SimpleActivityScheduledTask(Action<ScheduledTaskContext<S>> procedure, RetryStrategy retryStrategy, S state)
            : this(retryStrategy)
        {
            _procedure = procedure;
            ContextState = state;
        }

        /// <summary>The procedure to be invoked.</summary>
        protected Action<ScheduledTaskContext<S>> _procedure;

        private S _initialState = default(S);

        public S ContextState
        {
            get
            {
                ScheduledTaskContext<S> context = LastContext as ScheduledTaskContext<S>;
                // Shows changes the action made to the latest context's State; before such a
                // context exists it returns the seed.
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

        protected SimpleActivityScheduledTask() { }

        protected SimpleActivityScheduledTask(RetryStrategy retryStrategy) : base(retryStrategy) { }

        protected override BaseScheduledTaskContext CreateExecutionContext()
        {
            // A new context for every execution, seeded from _initialState rather than from
            // LastContext.
            return new ScheduledTaskContext<S>(this) { State = _initialState};
        }

        protected override TaskResult ExecutionActivity(BaseScheduledTaskContext context)
        {
            try
            {
                // The cast is inside the try, so a context of another type is also reported as
                // RetryLater.
                _procedure((ScheduledTaskContext<S>)context);
            }
            catch (Exception e)
            {
                Dalvato.Go.Trace.Tracer.Trace(Dalvato.Go.Trace.TraceLevel.Critical, this, "ExecutionActivity(BaseScheduledTaskContext context)", new object[] { context }, "Procedure execution threw an exception.", e);
                // RetryLater makes TaskScheduler.OnAttemptTerminated ask the task for a spawned
                // retry.
                return TaskResult.RetryLater;
            }

            return TaskResult.Success;
        }
    }

    public class SimpleActivityScheduledTask : SimpleActivityScheduledTask<Object>
    {
        public SimpleActivityScheduledTask(Action procedure)
        {
            // The context is ignored and the state stays null.
            _procedure = context => procedure();
        }

        public SimpleActivityScheduledTask(Action procedure, RetryStrategy retryStrategy)
            : base(retryStrategy)
        {
            _procedure = context => procedure();
        }
    }
}
