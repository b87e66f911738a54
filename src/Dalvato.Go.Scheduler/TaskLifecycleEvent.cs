/*
 * Pairs a lifecycle step with the task context it concerns, as carried by a task's lifecycle
 * change event.
 */
namespace Dalvato.Go.Scheduler
{
    public struct TaskLifecycleEvent
    {
        internal TaskLifecycleEvent(TaskLifecycleStep step, BaseScheduledTaskContext context)
            : this()
        {
            Step = step;
            Context = context;
        }

        public TaskLifecycleStep Step { get; set; }

        public BaseScheduledTaskContext Context { get; set; }
    }
}
