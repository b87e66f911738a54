/*
 * Watches on an endless loop that synchronous samplings keep writing historical records, and
 * escalates a recovery action when they stop. Each period MonitorThread sleeps, then asks
 * AreSynchronousSamplingsStuck whether a synchronous record is missing. On a stall, ComputePolicy
 * chooses the action: if the demanded action matches the one LastAction reads back from the file
 * semaphores, it moves one step up, from RestartSql to Reset to Reboot to Error. SetSemaphore
 * clears the three semaphore files and turns on at most one, so the last action taken survives
 * service resets and machine reboots. A healthy check clears them all. The static
 * consecutiveExceptions counter carries failures of the check itself from one period to the next.
 */
namespace Dalvato.Go.Main
{
    using System;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Supervisor;
    using Dalvato.Go.Business.Helpers;
    using Dalvato.Go.Business.Data.Historical;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Scheduler.Schedules;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

    /*
     * This class is used to avoid the bug reported by PRB0042060. Each sampling should generate
     * a log record of synchronous resources: if this doesn't happen, then it means that
     * the service is stuck and has to be restarted, depending on the policies setting.
     */
    internal class SynchronousSamplingMonitor
    {
        /// <summary>
        /// Runs forever on its own thread, one check per period. Any exception escaping a single
        /// check is traced, and the loop goes on with the next period.
        /// </summary>
        public static void MonitorThread()
        {
            while (true) // no opportunity to break out
            {
                // The configured period is raised to at least SafetyPeriod. For example, a setting
                // of 1 minute still sleeps 5 minutes.
                System.Threading.Thread.Sleep(
                    Utilities.NoLessThan(GenericSettings.SynchronousSamplingMonitorPeriod.Value, SafetyPeriod));
                // With policy None the check is skipped entirely, and any semaphore files are left
                // as they are.
                if (GenericSettings.SynchronousSamplingMonitorRestartPolicy.Value == RestartPolicy.None)
                {
                    Tracer.Trace(TraceLevel.Activity, "[SSM] Synchronous Sampling Monitor is disabled from generic settings. Historical data is not being checked.");
                    continue;
                }

                try
                {
                    Tracer.Trace(TraceLevel.Activity, "[SSM] Synchronous Sampling Monitor is checking historical data...");
                    bool result = AreSynchronousSamplingsStuck();

                    if (!result)
                    {
                        Tracer.Trace(TraceLevel.Verbose, "[SSM] Synchronous Sampling Monitor checked historical data, and samplings seem fine.");
                        // A healthy check clears every semaphore, so the next stall starts again
                        // from the demanded policy instead of an escalated one.
                        SetSemaphore(RestartPolicy.None);
                        continue;
                    }

                    Tracer.Trace(TraceLevel.Error, "[SSM] Synchronous Sampling Monitor checked historical data, and samplings seem to be stuck.");

                    RestartPolicy demandedPolicy = GenericSettings.SynchronousSamplingMonitorRestartPolicy.Value;
                    // The demanded policy is the configured one. The policy actually used may be
                    // one step higher if that same action was the last one recorded.
                    RestartPolicy policy = ComputePolicy(demandedPolicy);

                    switch (policy)
                    {
                        // ReSharper disable RedundantEmptySwitchSection
                        case RestartPolicy.None:
                            SetSemaphore(policy);
                            Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Reboot), "[SSM] Synchronous samplings have been evaluated as stuck. No action has been taken because the last time not even a machine reboot solved the problem.");
                            continue;
                        // ReSharper restore RedundantEmptySwitchSection

                        case RestartPolicy.Reset:
                            // The semaphore is written before the reset call, so the record
                            // survives the restart. A later stall with Reset demanded then
                            // escalates to Reboot.
                            SetSemaphore(policy);
                            SystemHelper.ResetService("[SSM] Synchronous samplings have been evaluated as stuck.", false);
                            break;
                        
                        case RestartPolicy.RestartSql:
                            bool sqlRestarted = SystemHelper.RestartSqlServerService();
                            if (sqlRestarted)
                            {
                                SetSemaphore(policy);
                                Tracer.Trace(TraceLevel.Verbose.Scope(TraceScopes.Reboot), "[SSM] Synchronous samplings have been evaluated as stuck. SQL Server service has been restarted.");
                            }
                            else
                            {
                                // When the SQL restart fails, Reboot is recorded instead of
                                // RestartSql. A later RestartSql demand is therefore not escalated
                                // on account of this attempt.
                                SetSemaphore(RestartPolicy.Reboot);
                                SystemHelper.RebootMachine("[SSM] Synchronous samplings have been evaluated as stuck and SQL Server service failed to be restarted.");
                            }
                            break;

                        case RestartPolicy.Reboot:
                            // The semaphore is written before rebooting. If samplings are still
                            // stuck after the reboot and Reboot is demanded again, ComputePolicy
                            // turns it into Error.
                            SetSemaphore(policy);
                            SystemHelper.RebootMachine("[SSM] Synchronous samplings have been evaluated as stuck.");
                            break;

                        case RestartPolicy.Error:
                            // An escalated Error keeps the last semaphore, so the next stall stays
                            // at Error until a healthy check clears it.
                            if (demandedPolicy == RestartPolicy.Error)
                                SetSemaphore(policy);
                            Tracer.Trace(TraceLevel.Verbose, "[SSM] Synchronous samplings have been evaluated as stuck, but the policy was to log this as an error and do nothing.");
                            break;

                        default:
                            // Any other enum value throws here. The catch below traces it, and the
                            // loop continues with the next period.
                            throw new ArgumentOutOfRangeException();
                    }

                }
                catch (Exception e)
                {
                    Tracer.Trace(TraceLevel.Error, typeof(SynchronousSamplingMonitor), "MonitorThread() error.", e);
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns true in two cases: the sampled history window holds no synchronous record, or
        /// exceptions have reached the configured maximum. Every other outcome returns false. Each
        /// normal return resets consecutiveExceptions, while an exception below the limit returns
        /// false and keeps the count.
        /// </summary>
        private static bool AreSynchronousSamplingsStuck()
        {
            try
            {
                var instance = TheSupervisor.Instance;

                // At Service start-up we can't perform any inspection: so we just exit with no exception.
                DateTime? serviceStartedAt = instance.ServiceStartedAt;
                if (!serviceStartedAt.HasValue)
                {
                    Tracer.Trace(TraceLevel.Verbose, "[SSM] => OK. Service has just been started.");
                    consecutiveExceptions = 0;
                    return false;
                }

                Set<ResourceCoordinates> set = instance.GetCurrentHierarchy().SynchronousSet;
                // An empty synchronous set means no record is ever expected, so there is nothing
                // that can be stuck.
                if (set.Count == 0)
                {
                    Tracer.Trace(TraceLevel.Activity, "[SSM] => OK. No resources to be saved.");
                    consecutiveExceptions = 0;
                    return false;
                }

                DateTime now = DateTime.Now;

                // The reference point is when acquisitions stopped, falling back to service start.
                // It is used for the not-running search start and for the trace message.
                DateTime startReference = instance.AcquisitionsStoppedAt
                    ?? instance.ServiceStartedAt.Value;

                TimeSpan interval = GenericSettings.ArchiveControl.Value.RegistrationInterval;

                DateTime intervalSearchStart;
                // While acquisitions run, the search starts one registration interval before now,
                // but not before acquisitions started. With a 15 minute interval and now at 10:00,
                // a start at 9:50 gives 9:50. A start at 8:00 gives 9:45.
                if (GenericSettings.AcquisitionsRunning)
                {
                    if (instance.AcquisitionsStartedAt!=null)
                        intervalSearchStart = (now - interval).NoLessThan(instance.AcquisitionsStartedAt.Value);
                    else
                    {
                        intervalSearchStart = now - interval;
                    }
                    // Let's find a TelevisGo sampling time between {limit <= sampling time < now}.
                }
                else
                {
                    // When acquisitions are not running, the search starts from the reference
                    // point plus the RestartAfterTime setting.
                    intervalSearchStart = startReference + (TimeSpan) GenericSettings.RestartAfterTime;
                    // Yes, but they are running again, or they should be running. Let's start searching from then.
                }

                // The daily schedule repeats every registration interval starting today. It
                // supplies the next registration tick counted from intervalSearchStart.
                var schedule = (DailySchedule) DailySchedule.FromPeriod(DateTime.Today, null, null,
                    GenericSettings.ArchiveControl.Value.RegistrationInterval);

                DateTime? nextSchedule = schedule.CalculateNextExecutionFrom(intervalSearchStart);
                // If that tick is still in the future, no record is due yet, so the samplings
                // cannot be judged stuck.
                if (nextSchedule > now)
                {
                    string letter = (instance.AcquisitionsStoppedAt != null) ? "acquisitions stopped" : "service started";
                    Tracer.Trace(TraceLevel.Activity, $"[SSM] => OK. It's too early: {letter} at {startReference}. Another record is expected at about {nextSchedule}.");
                    consecutiveExceptions = 0;
                    return false;
                }

                // Now let's see if that was a TelevisGo sampling record, or a generic event record.
                var historicalData = instance.GetNewHistoricalDataRequest();
                // The query is narrowed to a random selection from the synchronous set, with 10
                // passed as the count, instead of the whole set.
                set = new Set<ResourceCoordinates>(set.PickRandom(10));
                TimeSpan bufferInterval = GenericSettings.SynchronousSamplingMonitorBuffer.Value;
                // The window runs from the expected tick minus the buffer setting up to now. For
                // example, a 9:45 tick with a 2 minute buffer queries from 9:43, so a record
                // written slightly early still counts.
                historicalData.BaseProfile.Absolute = new TimeInterval(nextSchedule - bufferInterval, now);
                historicalData.SetCoordinates(set);
                historicalData.Start();

                // Only records of type SynchronousBased count. Other records in the window do not
                // prove that sampling is alive.
                DateTime? lastSyncSample = historicalData.Last(c => c.Type == CoalescenceType.SynchronousBased)?.Timestamp;
                if (lastSyncSample == null)
                {
                    object a = (object)instance.AcquisitionsStartedAt ?? "<null>";
                    Tracer.Trace(TraceLevel.Error,
                        $"[SSM] => KO. There is no synchronous record in {historicalData.BaseProfile.Interval}, but acquisitions started at {a}.");
                    consecutiveExceptions = 0;
                    return true;
                }

                Tracer.Trace(TraceLevel.Activity, $"[SSM] => OK. The last synchronous record has been written at {lastSyncSample}.");
                consecutiveExceptions = 0;
                return false;
            }
            catch (Exception ex)
            {
                // Failures of the check itself count as strikes. With a maximum of 3, the first
                // two consecutive exceptions return false with a warning. The third returns true,
                // treated as a stall, and resets the count. A maximum of 1 or less turns the first
                // exception into a stall.
                consecutiveExceptions++;

                int maxAllowed = GenericSettings.SynchronousSamplingMaximumConsecutiveExceptions.Value;
                if (consecutiveExceptions >= maxAllowed)
                {
                    Tracer.Trace(TraceLevel.Error, typeof(SynchronousSamplingMonitor),
                        "AreSynchronousSamplingsStuck() [SSM] => Exception! Strike out.", ex);
                    consecutiveExceptions = 0;
                    return true;
                }

                Tracer.Trace(TraceLevel.Warning, typeof(SynchronousSamplingMonitor),
                    $"AreSynchronousSamplingsStuck() [SSM] => Exception! Strike {consecutiveExceptions}/{maxAllowed}.", ex);
                return false;
            }
        }

        /// <summary>
        /// Escalates one step only when the last recorded action equals the demanded one. For
        /// example, demanded Reset with Reset recorded gives Reboot, while demanded Reset with
        /// RestartSql recorded stays Reset. None and Error pass through unchanged.
        /// </summary>
        private static RestartPolicy ComputePolicy(RestartPolicy demandedPolicy)
        {
            RestartPolicy actualPolicy = demandedPolicy;
            RestartPolicy lastAction = LastAction();

            switch (demandedPolicy)
            {
                case RestartPolicy.RestartSql:
                    if (lastAction == demandedPolicy)
                    {
                        Tracer.Trace(TraceLevel.Activity.Scope(TraceScopes.Reboot), "[SSM] Generic setting asks for a SQL service restart, but last time that didn't work: now we try to restart the TelevisGo service instead.");
                        actualPolicy = RestartPolicy.Reset;
                    }
                    break;

                case RestartPolicy.Reset:
                    if (lastAction == demandedPolicy)
                    {
                        Tracer.Trace(TraceLevel.Activity.Scope(TraceScopes.Reboot), "[SSM] Generic setting asks for a TelevisGo service restart, but last time that didn't work: now we try to reboot the machine instead.");
                        actualPolicy = RestartPolicy.Reboot;
                    }
                    break;

                case RestartPolicy.Reboot:
                    if (lastAction == demandedPolicy)
                    {
                        Tracer.Trace(TraceLevel.Activity.Scope(TraceScopes.Reboot), "[SSM] Generic setting asks for a TelevisGo machine reboot, but last time that didn't work: now we do nothing to avoid continuous reboots.");
                        actualPolicy = RestartPolicy.Error;
                    }
                    break;

                case RestartPolicy.None:
                case RestartPolicy.Error:
                    actualPolicy = demandedPolicy;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return actualPolicy;
        }

        /// <summary>
        /// Checks the semaphores in the order RestartSql, Reset, Reboot, and returns the first that
        /// is on. Error is returned when none is on and serves as "no recorded action". Since
        /// SetSemaphore leaves at most one on, the order only matters if several files exist.
        /// </summary>
        private static RestartPolicy LastAction()
        {
            if (FileSystemHelper.FileSemaphoreCheck("SSM_" + RestartPolicy.RestartSql))
            {
                return RestartPolicy.RestartSql;
            }

            if (FileSystemHelper.FileSemaphoreCheck("SSM_" + RestartPolicy.Reset))
            {
                return RestartPolicy.Reset;
            }

            if (FileSystemHelper.FileSemaphoreCheck("SSM_" + RestartPolicy.Reboot))
            {
                return RestartPolicy.Reboot;
            }

            return RestartPolicy.Error;
        }

        /// <summary>
        /// All three files are turned off first, so afterwards at most one is on. Error and None
        /// leave all of them off. An unknown value throws only after the clearing.
        /// </summary>
        private static void SetSemaphore(RestartPolicy policy)
        {
            FileSystemHelper.FileSemaphoreOff("SSM_" + RestartPolicy.Reboot);
            FileSystemHelper.FileSemaphoreOff("SSM_" + RestartPolicy.Reset);
            FileSystemHelper.FileSemaphoreOff("SSM_" + RestartPolicy.RestartSql);

            switch (policy)
            {
                case RestartPolicy.Reset:
                    FileSystemHelper.FileSemaphoreOn("SSM_" + RestartPolicy.Reset);
                    break;

                case RestartPolicy.RestartSql:
                    FileSystemHelper.FileSemaphoreOn("SSM_" + RestartPolicy.RestartSql);
                    break;

                case RestartPolicy.Reboot:
                    FileSystemHelper.FileSemaphoreOn("SSM_" + RestartPolicy.Reboot);
                    break;

                case RestartPolicy.Error:
                case RestartPolicy.None:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(policy), policy, null);
            }
        }


        // Never use a period smaller than this.
        // This time is also the time it takes for the supervisor to start the samplings.
        private static readonly TimeSpan SafetyPeriod = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Static, so the count persists across checks within one process and starts again at zero
        /// after a service reset.
        /// </summary>
        private static int consecutiveExceptions = 0;

    }
}
