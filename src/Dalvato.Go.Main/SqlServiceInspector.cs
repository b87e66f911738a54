/*
 * Watches the database service through the service controller. MonitorThread is run on a
 * background thread and returns at once unless the persistence manager is a dummy. Otherwise it
 * polls every minute forever, resetting the service when the database service runs and rebooting
 * the machine once a configured delay has passed. WaitForServiceRunning is a separate bounded
 * wait: it polls until the service is found, then until it runs, with each phase limited by
 * Timeout and paced by SleepTime. Unset time properties fall back to 5, 1 and 30 seconds.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Main
{
    public class SqlServiceInspector
    {
        private TimeSpan? _afterStartWaiting;

        private string _serviceName;

        private TimeSpan? _sleepTime;

        private TimeSpan? _timeout;

        public TimeSpan AfterStartWaiting
        {
            get { return _afterStartWaiting ?? TimeSpan.FromSeconds(5); }
            // The setter passes zero as the floor to NoLessThan.
            set { _afterStartWaiting = Utilities.NoLessThan(value, TimeSpan.Zero); }
        }

        public string ServiceName
        {
            // The setting is read on first use and then cached. Assigning null makes the next read
            // fetch the setting again.
            get { return _serviceName ?? (_serviceName = GenericSettings.DatabaseServiceName); }
            set { _serviceName = value; }
        }

        public TimeSpan SleepTime
        {
            get { return _sleepTime ?? TimeSpan.FromSeconds(1); }
            set { _sleepTime = Utilities.NoLessThan(value, TimeSpan.Zero); }
        }

        public TimeSpan Timeout
        {
            get { return _timeout ?? TimeSpan.FromSeconds(30); }
            // The setter uses a floor of five seconds, so the wait phases cannot be set shorter
            // than that.
            set { _timeout = Utilities.NoLessThan(value, TimeSpan.FromSeconds(5)); }
        }

        /// <summary>
        /// In the worst case this waits about two Timeouts plus AfterStartWaiting. With the
        /// defaults that is up to 30 s to find the service, 30 s for it to run, then 5 s of grace,
        /// roughly 65 s. It returns true only if Running was seen.
        /// </summary>
        public bool WaitForServiceRunning()
        {
            ServiceController controller;

            if (!WaitForServiceExistence(out controller))
            {
                return false;
            }

            try
            {
                // This is a fresh deadline, so the time spent finding the service does not count
                // against this phase. The do-while still checks at least once.
                DateTime deadline = DateTime.UtcNow + Timeout;

                do
                {
                    if (IsRunning(controller))
                    {
                        // Even after Running is seen, the method waits AfterStartWaiting before
                        // returning true.
                        Thread.Sleep(AfterStartWaiting);
                        return true;
                    }

                    Thread.Sleep(SleepTime);
                }
                while (DateTime.UtcNow < deadline);

                return false;
            }

            finally
            {
                if (controller != null)
                {
                    controller.Dispose();
                }
            }
        }

        private ServiceController GetService()
        {
            try
            {
                // The first service whose display name or service name equals ServiceName is
                // taken.
                return ServiceController.GetServices().FirstOrDefault(s => s.DisplayName == ServiceName || s.ServiceName == ServiceName);
            }
            catch (NotImplementedException)
            {
                // No service manager to ask (Mono): the service is not found, as where it is not
                // installed.
                return null;
            }
        }

        private bool IsRunning(ServiceController controller)
        {
            if (controller == null)
            {
                return false;
            }

            // Refresh is needed because ServiceController caches Status. Without it, repeated
            // polls would keep seeing the first status read.
            controller.Refresh();

            try
            {
                return controller.Status == ServiceControllerStatus.Running;
            }
            catch (InvalidOperationException)
            {
                // Status throws InvalidOperationException, for example when the service no longer
                // exists, and that case is treated as not running.
                return false;
            }
        }

        private bool WaitForServiceExistence(out ServiceController controller)
        {
            DateTime deadline = DateTime.UtcNow + Timeout;

            do
            {
                // The out parameter is assigned on every pass, so it holds null when the wait
                // times out.
                if ((controller = GetService()) != null)
                {
                    return true;
                }

                Thread.Sleep(SleepTime);
            }
            while (DateTime.UtcNow < deadline);

            return false;
        }

        public static void MonitorThread()
        {
            // A non-dummy persistence manager means persistence loaded properly, so the thread
            // ends immediately.
            if (!PersistenceManager.Instance.IsDummy)
            {
                Tracer.Trace(TraceLevel.Warning, "[Persistence Monitor] Persistence manager has been properly loaded. No need to monitor.");
                return;
            }

            var tag = "[Persistence Monitor]";
            var inspector = new SqlServiceInspector();
            var sleepDuration = TimeSpan.FromMinutes(1);
            var rebootDelay = GenericSettings.SqlServerMonitorWaitBeforeReboot;
            // The deadline is fixed once, when the thread starts. With a delay of 10 minutes,
            // failing checks only trace until more than 10 minutes have passed, and the next
            // failing check then reboots.
            var deadLine = DateTime.UtcNow + rebootDelay;

            while (true)
            {
                System.Threading.Thread.Sleep(sleepDuration);

                ServiceController controller = inspector.GetService();

                if (inspector.IsRunning(controller))
                {
                    // The loop has no exit, so ResetService is called on each pass that finds the
                    // database service running.
                    SystemHelper.ResetService(string.Format("{0} {1} is now up.", tag, GenericSettings.DatabaseServiceName), false);
                }
                else if (DateTime.UtcNow > deadLine)
                {
                    SystemHelper.RebootMachine(string.Format("{0} {1} is still stuck after {2}.", tag, GenericSettings.DatabaseServiceName, rebootDelay));
                }
                else
                {
                    Tracer.Trace(TraceLevel.Warning, string.Format("{0} {1} is still down.", tag, GenericSettings.DatabaseServiceName));
                }
            }
        }
    }
}
