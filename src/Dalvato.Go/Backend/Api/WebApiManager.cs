/*
 * Runs the self-hosted Web API listener on a thread of its own and tracks start-up progress.
 * StartWebApiListener marks the service not ready and starts a thread that opens the OWIN host on
 * the configured port, retrying on failure. That thread keeps the host open until
 * StopWebApiListener signals a shared event. Boot steps reported by the InitializationMonitor are
 * merged by name into one SupervisorBootInfo record, which GetBootInfo hands out.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Threading;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using Microsoft.Owin.Hosting;

namespace Dalvato.Go.Backend.Api
{
    public static class WebApiManager
    {
        private static readonly SupervisorBootInfoDto SupervisorBootInfo = new SupervisorBootInfoDto();

        private const        string                 LogPrefix      = "WebApiManager";
        private const        int                    MaxListenerAttempts         = 5;
        private const        int                    ListenerRetryTimeoutMsecs   = 10000;
        /// <summary>
        /// A manual-reset event: once it is set, WaitOne returns on the listener thread, which then
        /// disposes the host.
        /// </summary>
        private static readonly ManualResetEvent    WebApiServerStopped         = new ManualResetEvent(false);

        // The boot info shows each step of the start as the InitializationMonitor records it.
        static WebApiManager() => InitializationMonitor.Instance.StepAppended += (stepName, message) => SetStepInfo(stepName, message);

        #region Properties

        public static bool IsSupervisorNotReady { get; private set; }

        public static uint Port
        {
            get
            {
                // The port is read from the BackendApiPort key of the sharedSettings section on
                // every access. A missing section or key, or text that is not an unsigned integer,
                // gives 6001; for example, "8080" gives 8080 and "-1" gives 6001.
                if (ConfigurationManager.GetSection("sharedSettings") is NameValueCollection sharedSettings)
                {
                    string portString = sharedSettings["BackendApiPort"];

                    if (portString != null && uint.TryParse(portString, out uint port))
                        return port;
                }

                return 6001;
            }
        }

        #endregion

        /// <summary>
        /// This is read once, at type initialization, so later changes to the setting do not move
        /// the listener; "+" binds every host name on that port.
        /// </summary>
        private static readonly string Address = $"http://+:{Port}";

        public static void  ClearStepInfo() => SupervisorBootInfo.Steps.Clear();

        /// <summary>
        /// Call this when supervisor API has been initialized and is ready to receive requests.
        /// </summary>
        /// <param name="ready">Set to 'true' if the listener is now ready and can receive requests. Alternatively, queue them.</param>
        public static void SetReadyStatus(bool ready)
        {
            string readyStatus = ready ? "listener is now ready to receive requests" : "listener cannot receive request";

            Tracer.Trace(TraceLevel.Information, $"{LogPrefix}.{nameof(SetReadyStatus)}: {ready}. {readyStatus}");

            IsSupervisorNotReady = !ready;
        }

        public static void SetStepInfo(string stepName,string message=null,bool isError=false)
        {
            // Steps are matched by exact name, so a repeated name extends the existing step's end
            // time and adds a message instead of creating a new entry. IsError can only turn on:
            // once set, later calls passing false keep it set.
            var existingStep = SupervisorBootInfo.Steps.FirstOrDefault(x => x.Name == stepName);
            if (existingStep == null)
            {
                existingStep = new SupervisorBootStepDto()
                {
                    Name      = stepName,
                    StartTime = DateTime.Now
                };
                SupervisorBootInfo.Steps.Add(existingStep);
            }

            existingStep.EndTime =  DateTime.Now;
            existingStep.IsError |= isError;

            // A null or empty message is recorded as the step name itself.
            if (string.IsNullOrEmpty(message))
                message = stepName;

            existingStep.Messages.Add(message);
        }

        public static void StartWebApiListener()
        {
            IsSupervisorNotReady = true;

            Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.Web), $"{LogPrefix}.{nameof(StartWebApiListener)} listener is starting but cannot receive requests yet.");

            Thread listenerMainThread = new Thread(WebApiListenerMainThread)
            {
                Name = $"{nameof(WebApiListenerMainThread)} started at {DateTime.Now:yy-MM-dd HH:mm:ss}"
            };

            listenerMainThread.Start();
        }

        public static void StopWebApiListener()
        {
            Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.Web), $"{LogPrefix}.{nameof(StopWebApiListener)} received stop signal.");

            IsSupervisorNotReady = true;

            WebApiServerStopped.Set();           
        }

        internal static SupervisorBootInfoDto GetBootInfo() => SupervisorBootInfo;

        private static void WebApiListenerMainThread()
        {
            int currentAttempt = 0;

            // A clean stop breaks out of the loop. A start failure waits ten seconds and tries
            // again, and the fifth failure is rethrown on this thread rather than to the caller of
            // StartWebApiListener.
            while (true)
            {
                currentAttempt++;

                try
                {
                    // Disposing the host at the end of the using block stops listening.
                    using (WebApp.Start<WebApiConfiguration>(Address))
                    {
                        Tracer.Trace(TraceLevel.Information, $"{LogPrefix}.{nameof(WebApiListenerMainThread)} start listening on " + Address);

                        // Sleep until termination happens.
                        WebApiServerStopped.WaitOne();

                        Tracer.Trace(TraceLevel.Information, $"{LogPrefix}.{nameof(WebApiListenerMainThread)} exiting.");
                        break;
                    }
                }
                catch (Exception exception)
                {
                    // Possible errors: IIS already running on port; invalid privileges.
                    // Log error and - eventually - rethrow.
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), $"{LogPrefix}.{nameof(WebApiListenerMainThread)} Error starting listener. Retry {currentAttempt} of {MaxListenerAttempts}", exception);
                    
                    if (currentAttempt >= MaxListenerAttempts)
                        throw;

                    // Will retry after timeout if allowed.
                    Thread.Sleep(ListenerRetryTimeoutMsecs);
                }
            }
        }
    }
}
