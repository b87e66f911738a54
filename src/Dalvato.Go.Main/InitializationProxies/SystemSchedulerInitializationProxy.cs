/*
 * Exposes the shared scheduler instance, first reloading the scheduled-action configuration and
 * then starting that instance on every read of the property.
 */
using Dalvato.Go.Scheduler;
using Dalvato.Go.Supervisor;


namespace Dalvato.Go.Main.InitializationProxies
{
    internal sealed class SystemSchedulerInitializationProxy
    {
        public SystemSchedulerInitializationProxy()
        {
        }


        /// <summary>
        /// Gets the <see cref="TaskScheduler"/> instance.
        /// </summary>
        public static TaskScheduler SystemTaskScheduler
        {
            get
            {
                // The reload runs before Start, so the instance is started only after the
                // configuration reload has returned.
                ScheduledActions.ReloadConfiguration();

                Scheduler.TaskScheduler.Instance.Start();

                return Scheduler.TaskScheduler.Instance;
            }
        }
    }
}
