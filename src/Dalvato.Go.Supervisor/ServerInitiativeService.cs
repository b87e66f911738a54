/*
 * Keeps a server-initiated data transfer session going through the task scheduler, with all state
 * held in static fields. Start calls ResetSession, which drops any existing client and task,
 * builds a fresh single-execution task that runs StartSession, and adds that task to the
 * scheduler. StartSession asks the lazily built client for a session, using a shared attempt
 * counter. On success it subscribes to the session's Closed event, which restarts the cycle at
 * once; on failure it asks for a retry until the attempt budget runs out. When the task ends as
 * succeeded or failed, its lifecycle handler resets again after the retry period.
 */
using System;
using System.Linq;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Services.DataTransfer.Puller;
using Dalvato.Go.Constants;
using Dalvato.Go.Scheduler.ScheduledActions;
using System.Collections.Concurrent;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Supervisor
{
    public static class ServerInitiativeService
    {
        /// <summary>
        /// Attempt index passed to Server.Start. It is zeroed only in ResetStartSessionTask, so
        /// every new task cycle starts from index 0.
        /// </summary>
        private static int _attempt;
        /// <summary>
        /// Changed only through SetCurrentSession, so the Closed handler is never left attached to
        /// a replaced session.
        /// </summary>
        private static Session _currentSession;
        private static ServerInitiativeClient _server;
        private static ServerInitiativeSettings _settings;
        private static FunctionalActivityScheduledTask _startSessionTask;

        /// <summary>
        /// Destroys the client and clears the field, so the next use of Server builds a new client
        /// from the cached Settings.
        /// </summary>
        public static void Close()
        {
            if (_server == null)
                return;

            _server.Destroy();
            _server = null;
        }

        public static void Start()
        {
            ResetSession(true);
        }

        private static ServerInitiativeClient Server
        {
            get { return _server ?? (_server = new ServerInitiativeClient(DataTransferProtocol.Protocol, Settings)); }
        }

        /// <summary>
        /// Built once and cached. Nothing shown clears _settings, so later changes to
        /// GenericSettings are not read again.
        /// </summary>
        private static ServerInitiativeSettings Settings
        {
            get
            {
                if (_settings != null)
                    return _settings;

                var connection = ConnectionFactory.GetConnection(MediumCompatibility.NativeEthernet);
                _settings = new ServerInitiativeSettings
                    {
                        Connection = connection,
                        Server = GenericSettings.DataTransferPushServer.Value,
                        ServerPort = GenericSettings.DataTransferPushServerPort.Value,
                        BackupServer = GenericSettings.DataTransferPushBackupServer.Value,
                        BackupServerPort = GenericSettings.DataTransferPushBackupServerPort.Value,
                        ConnectionTimeout = GenericSettings.DataTransferPushConnectionTimeout.Value,
                        NumberOfAttempts = (int)GenericSettings.DataTransferPushNumberOfAttempts,
                        AttemptsDelay = (TimeSpan)GenericSettings.DataTransferPushAttemptsDelay
                    };
                return _settings;
            }
        }

        private static FunctionalActivityScheduledTask StartSessionTask
        {
            get
            {
                if (_startSessionTask != null)
                    return _startSessionTask;

                // The linear strategy gets a one-day period and the attempts delay; StartSession's
                // RetryLater results rely on it to rerun the task.
                var statilRetryPeriod = TimeSpan.FromDays(1);
                var retryPeriod = Settings.AttemptsDelay;
                var retryStrategy = Dalvato.Go.Scheduler.Retries.RetryStrategies.Linear(statilRetryPeriod, retryPeriod);

                _startSessionTask = new FunctionalActivityScheduledTask(StartSession, retryStrategy)
                    {
                        Name = "Data Transfer Server Initiative",
                        TraceScopeTags = TraceScopes.Services.ToList(),
                        TraceLifecycle = true
                    };
                // Unsubscribed in ResetStartSessionTask, so a discarded task can no longer trigger
                // resets.
                _startSessionTask.LifecycleChange += StartSessionTaskOnLifecycleChange;
                return _startSessionTask;
            }
        }

        private static void ResetSession(bool immediately)
        {
            // / Reset connection
            // -----------------------------------------------------------------
            if (_startSessionTask != null)
            {
                Tracer.Trace(TraceLevel.Normal.Scope(TraceScopes.Services), "Server Initiative - Connection is being reset.");
                // This must run before ResetStartSessionTask nulls the field; otherwise the getter
                // would build and remove a brand-new task instead of the scheduled one.
                TaskScheduler.Instance.RemoveTask(StartSessionTask);
            }

            Close();
            // Clears the cached task so that the StartSessionTask getter below builds a new one
            // with _attempt back at 0.
            ResetStartSessionTask();

            // / Schedule start session
            // -----------------------------------------------------------------
            var delay = immediately ? TimeSpan.Zero : (TimeSpan)GenericSettings.DataTransferPushRetryPeriod;
            // With immediately set, the task runs now. Otherwise a retry period of, say, 10
            // minutes schedules it for DateTime.Now plus 10 minutes.
            var schedule = new SingleExecutionSchedule(DateTime.Now + delay) { OriginSensibility = true };
            StartSessionTask.SetSchedule(schedule);

            // Only delayed runs are traced, because an immediate run needs no announcement.
            if (!immediately && schedule.NextExecution.HasValue)
            {
                var nextExecution = schedule.NextExecution.Value;
                Tracer.Trace(TraceLevel.Normal.Scope(TraceScopes.Services), string.Format(System.Globalization.CultureInfo.InvariantCulture, "Server Initiative - Next connection will be tried at {0}.", nextExecution.ToLexicographic()));
            }

            // / Start autoadditive task
            // -----------------------------------------------------------------
            TaskScheduler.Instance.AddTask(StartSessionTask);
        }

        private static void ResetStartSessionTask()
        {
            if (_startSessionTask != null)
                _startSessionTask.LifecycleChange -= StartSessionTaskOnLifecycleChange;

            _attempt = 0;
            _startSessionTask = null;
        }

        /// <summary>
        /// A closed session restarts the cycle with no delay, unlike a task that has ended.
        /// </summary>
        private static void SessionClosed(object sender, EventArgs<SessionClosingRationale> e)
        {
            Tracer.Trace(TraceLevel.Normal.Scope(TraceScopes.Services), string.Format(System.Globalization.CultureInfo.InvariantCulture, "Server Initiative - Session is being reset with this rationale: {0}.", e.Value));
            ResetSession(true);
        }

        /// <summary>
        /// Moves the Closed subscription from the old session to the new one, so only the current
        /// session can trigger a reset.
        /// </summary>
        private static void SetCurrentSession(Session value)
        {
            if (_currentSession != null)
                _currentSession.Closed -= SessionClosed;

            _currentSession = value;

            if (_currentSession != null)
                _currentSession.Closed += SessionClosed;
        }

        private static TaskResult StartSession()
        {
            // Attempts count across main and backup server together, so the budget is twice
            // NumberOfAttempts; with 3 attempts, indexes 0 to 5 are tried. A negative count
            // reports RetryLater, a count at or past the budget reports Abort without calling the
            // server.
            if (_attempt < 0 || _attempt >= Settings.NumberOfAttempts * 2)
                return _attempt < Settings.NumberOfAttempts * 2 ? TaskResult.RetryLater : TaskResult.Abort;

            // A null result counts as a failed attempt and advances the counter below.
            var session = Server.Start(_attempt);
            if (session != null)
            {
                // Keeping the session lets its Closed event restart the cycle later.
                SetCurrentSession(session);
                return TaskResult.Success;
            }

            _attempt++;
            // RetryLater lets the retry strategy run the task again after AttemptsDelay; Abort ends
            // the task, and its end step (succeeded or failed) then schedules a fresh cycle after
            // the retry period.
            return _attempt < Settings.NumberOfAttempts * 2 ? TaskResult.RetryLater : TaskResult.Abort;
        }

        /// <summary>
        /// Both ending steps schedule a fresh cycle after the retry period. Intermediate steps such
        /// as retries are ignored, so the retry strategy keeps control of them.
        /// </summary>
        private static void StartSessionTaskOnLifecycleChange(object sender, EventArgs<TaskLifecycleEvent> e)
        {
            if (e.Value.Step == TaskLifecycleStep.MasterSucceded || e.Value.Step == TaskLifecycleStep.MasterFailed)
                ResetSession(false);
        }
    }
}
