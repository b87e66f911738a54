/*
 * Keeps the user's scheduled actions (commands, parameter writings and data exports) loaded from
 * an XML file and mirrored as tasks in the shared TaskScheduler. The Configuration getter loads
 * the file on first use, falling back to a backup copy, builds a task for each action whose action
 * type is available, and starts or stops the tasks according to the SchedulerRunning setting. Save
 * and Remove change the in-memory configuration and rebuild the tasks. They then write the XML
 * through a temporary file, which is reloaded and becomes the new in-memory configuration. Loading
 * and rebuilding run under the Sync lock, which is reentrant, so nested calls through
 * Configuration do not deadlock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Historical.Reports;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.ScheduledActions;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Scheduler.Retries;
using Dalvato.Go.Trace;

using ScheduledLogicalParameterWriting = Dalvato.Go.Business.ScheduledActions.Actions.ScheduledParameterWriting;

namespace Dalvato.Go.Supervisor
{
    public static class ScheduledActions
    {
        #region Public Properties

        /// <summary>
        /// Never returns null: a missing or unreadable file yields an empty configuration. The
        /// first access also builds and registers the tasks.
        /// </summary>
        public static ScheduledActionConfiguration Configuration
        {
            get
            {
                lock (Sync)
                {
                    if (loadedConfiguration != null)
                        return loadedConfiguration;
                    
                    loadedConfiguration = GetConfiguration() ?? new ScheduledActionConfiguration();
                    ApplyConfiguration(loadedConfiguration, true);
                    // ApplyConfiguration has already enabled the tasks from SchedulerRunning.
                    // Calling Start or Stop here also writes the setting back and traces the
                    // scheduler state.
                    if (GenericSettings.SchedulerRunning)
                        StartScheduler();
                    else
                        StopScheduler();

                    return loadedConfiguration;
                }
            }
        }

        /// <summary>
        /// Never null: it falls back to a no-op. It is read at each data export run, so a value set
        /// later applies from the next run on.
        /// </summary>
        public static Action<IResourceProfile, IGeneralHierarchy> RealTimeMetadataUpdater
        {
            get
            {
                return realTimeMetadataUpdater ??
                       (realTimeMetadataUpdater = (a, b) => { });
            }
            set
            {
                realTimeMetadataUpdater = value;
            }
        }

        #endregion

        #region Public Methods

        public static IEnumerable<DeviceCommandDescriptor> GetCommands()
        {
            return TheSupervisor.Instance.GetCurrentHierarchy().Commands;
        }

        public static IEnumerable<IGeneralDevice> GetDevices(string interfaceId)
        {
            var intCoords = InterfaceCoordinates.TryParse(interfaceId);
            // Returns null rather than an empty sequence when interfaceId cannot be parsed as
            // InterfaceCoordinates.
            return intCoords == null ? null : TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace.DeviceCodomain(intCoords);
        }

        public static IEnumerable<IGeneralNetwork> GetInterfaces()
        {
            return TheSupervisor.Instance.GetCurrentHierarchy().Interfaces;
        }

        public static void ReloadConfiguration()
        {
            lock (Sync)
            {
                // The lock is held across the reset and the reload, so no other thread sees the
                // cleared field. The first Configuration access below reloads the file, and the
                // second returns the cached result.
                loadedConfiguration = null;
                string tr = Configuration == null ? "No scheduled actions configuration loaded." : string.Format("Scheduled actions configuration loaded: {0}", Configuration);
                Tracer.Trace(TraceLevel.Information, tr);
            }
        }

        public static ActionResult Remove(List<int> ids)
        {
            // Disables and unschedules the matching tasks and drops the actions. It then rebuilds
            // the tasks and writes the file. Error only reflects the write: the running tasks
            // already follow the change even then.
            lock (Sync)
            {
                RemoveActions(ids);
                return !SaveCurrentConfiguration() ? ActionResult.Error() : ActionResult.Success();
            }
        }

        public static ActionResult Remove(int id)
        {
            return Remove(id.Singleton());
        }

        public static ActionResult Save(ScheduledAction action)
        {
            // A null action returns Error before anything is locked or changed.
            if (action == null)
                return ActionResult.Error();

            lock (Sync)
            {
                var csvAction = action as ScheduledDataExport;
                if (csvAction != null)
                {
                    // Keeps LastExport from the stored export with the same Id, so a resubmitted
                    // export keeps its history. With no match, LastExport becomes null.
                    var db = Configuration.DataExports.FirstOrDefault(de => de.Id == action.Id);
                    csvAction.LastExport = db?.LastExport;
                }

                // Removing by Id first makes Save both add a new action and replace an existing
                // one.
                RemoveActions(action.Id.Singleton());
                Configuration.AddAction(action);
                return !SaveCurrentConfiguration() ? ActionResult.Error() : ActionResult.Success();
            }
        }

        public static void StartScheduler()
        {
            // Acts only on tasks already built and does not load the configuration. The stored
            // SchedulerRunning value decides the enabled state at the next ApplyConfiguration.
            foreach (var t in Tasks)
                t.Enabled = true;

            GenericSettings.SchedulerRunning.Value = true;
            Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.UserScheduler), "User scheduler started.");
        }

        public static void StopScheduler()
        {
            foreach (var t in Tasks)
                t.Enabled = false;

            GenericSettings.SchedulerRunning.Value = false;
            Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.UserScheduler), "User scheduler stopped.");
        }

        #endregion

        #region Private Properties

        private static List<IScheduledTask> Tasks
        {
            get
            {
                return loadedTasks ?? (loadedTasks = new List<IScheduledTask>());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Traces an error when the business action type is not registered, so callers skip that
        /// whole category of actions.
        /// </summary>
        private static bool ActionTypeExists<T>() where T : AbstractBusinessActionType
        {
            if (BusinessActionTypes.Instance.Get<T>() != null)
                return true;

            Tracer.Trace(TraceLevel.Error, $"Couldn't find and action type for {typeof(T)}");
            return false;
        }

        private static void AddCommands(ScheduledActionConfiguration configuration, bool doTrace)
        {
            if (!ActionTypeExists<ExecuteCommandActionType>())
                return;

            foreach (var c in configuration.Commands)
            {
                // Retries run linearly with jitter, based on the action's ActionDuration and
                // Timeout.
                SetPropertiesAndAdd(new FunctionalActivityScheduledTask<ScheduledCommand>(ExecuteCommand, RetryStrategies.LinearWithJitter(c.Retry.ActionDuration, c.Retry.Timeout), c), c, doTrace);
            }
        }

        private static void AddDataExports(ScheduledActionConfiguration configuration, bool doTrace)
        {
            // Unlike commands and parameter writings, data exports are scheduled without an action
            // type check.
            foreach (var c in configuration.DataExports)
            {
                SetPropertiesAndAdd(new FunctionalActivityScheduledTask<ScheduledDataExport>(ExecuteDataExport, RetryStrategies.LinearWithJitter(c.Retry.ActionDuration, c.Retry.Timeout), c), c, doTrace);
            }
        }

        private static void AddParameterWritings(ScheduledActionConfiguration configuration, bool doTrace)
        {
            if (!ActionTypeExists<WriteParameterMapActionType>())
                return;

            foreach (var c in configuration.ParameterWritings)
            {
                SetPropertiesAndAdd(new FunctionalActivityScheduledTask<ScheduledLogicalParameterWriting>(ExecuteParameterWriting, RetryStrategies.LinearWithJitter(c.Retry.ActionDuration, c.Retry.Timeout), c), c, doTrace);
            }
        }

        private static void ApplyConfiguration(ScheduledActionConfiguration configuration, bool doTrace = false)
        {
            // Old tasks are removed from the scheduler before the list is cleared, or they would
            // keep running with no reference left here. A null configuration therefore leaves no
            // tasks at all.
            TaskScheduler.Instance.RemoveTasks(Tasks);
            Tasks.Clear();

            if (configuration == null)
                return;

            // IDs might have been null in scheduled actions saved on xml (not alive configuration).
            // We needed to generate them.
            var scheduledId = 1;
            // Ids are reassigned as 1..n in list order on every apply, so an Id identifies an
            // action only until the next apply. For example, after removing Id 2 of three actions,
            // the former Id 3 becomes 2.
            foreach (var action in configuration.Actions)
                action.Id = scheduledId++;

            if (doTrace)
                Tracer.Trace(TraceLevel.Verbose.Scope(TraceScopes.UserScheduler), "--- New User Scheduler Configuration ---");

            // Build order decides which tasks count first against the task limit: commands, then
            // parameter writings, then data exports.
            AddCommands(configuration, doTrace);
            AddParameterWritings(configuration, doTrace);
            AddDataExports(configuration, doTrace);

            var numberOfActiveTasks = 0;

            // Only tasks that are not already disabled increment the count. Once it exceeds
            // SchedulerMaxNumberOfTasks, every later master task is disabled and its action
            // flagged. With a limit of 2 and three enabled tasks A, B and C, the count reaches 3
            // at C, so only C is disabled.
            foreach (var task in Tasks)
            {
                task.Enabled = GenericSettings.SchedulerRunning;
                var master = task as MasterScheduledTask;
                if (master == null)
                    continue;

                if (!master.IsDisabledByUserOrGenericSettingsLimits)
                    ++numberOfActiveTasks;

                if (numberOfActiveTasks <= GenericSettings.SchedulerMaxNumberOfTasks)
                    continue;

                master.IsDisabledByUserOrGenericSettingsLimits = true;

                // The action is found through the Id stored in the task's metadata.
                var scheduledAction = configuration.Actions.FirstOrDefault(x => CheckMeta(master.Metadata, x.Id));
                if (scheduledAction != null)
                    scheduledAction.TaskOfThisActionDisabledBecauseTooManyActive = true;
            }

            if (doTrace)
                Tracer.Trace(TraceLevel.Verbose.Scope(TraceScopes.UserScheduler), "----------------------------------------");

            // Tasks are registered only after their enabled and limit flags are final.
            TaskScheduler.Instance.AddTasks(Tasks);
        }

        /// <summary>
        /// Equality goes through the object overload, so it matches only a boxed
        /// UserScheduledActionId with the same Id. Null or other metadata never matches.
        /// </summary>
        private static bool CheckMeta(object obj, IEnumerable<int> ids)
        {
            return ids.Any(id => new UserScheduledActionId { Id = id }.Equals(obj));
        }

        private static bool CheckMeta(object obj, int id)
        {
            return new UserScheduledActionId { Id = id }.Equals(obj);
        }

        private static TaskResult ExecuteCommand(ScheduledTaskContext<ScheduledCommand> context)
        {
            // The hierarchy is read when the task runs, not when it was scheduled.
            return ExecuteCommandAction.ExecuteCommand(TheSupervisor.Instance.GetCurrentHierarchy(), context.State.CommandId, context.State.Arguments, context.State.Filter, TraceScopes.UserScheduler.ToList());
        }

        private static TaskResult ExecuteDataExport(ScheduledTaskContext<ScheduledDataExport> context)
        {
            // A new suite is made for each run, so it uses the updater current at that moment.
            var result = ExecuteDataExportAction.Execute(context.State, new DataExportSuite(RealTimeMetadataUpdater));
            if (result == TaskResult.Success && context.State.ExportPeriod != ExportPeriodType.Flash)
                Save(context.State);

            return result;
        }

        private static TaskResult ExecuteParameterWriting(ScheduledTaskContext<ScheduledLogicalParameterWriting> context)
        {
            return WriteParameterMapAction.WriteParameterMap(context.State.Parameters.Map, context.State.Parameters.Write, TheSupervisor.Instance.GetCurrentHierarchy(), context.State.Filter, TraceScopes.UserScheduler);
        }

        private static ScheduledActionConfiguration GetConfiguration()
        {
            var filePath = Paths.ScheduledActionsFilePath;
            // The backup is kept next to the backend files and refreshed after every successful
            // load, so it holds the last readable file.
            var bkpPath = Path.Combine(Paths.BackendFolder, "ScheduledActions.backup.xml");
            ScheduledActionConfiguration configuration = null;

            if (!File.Exists(filePath))
            {
                Tracer.Trace(TraceLevel.Information, "No scheduler configuration file has been found (at " + filePath + ").");
                return null;
            }

            try
            {
                configuration = ScheduledActionConfiguration.Load(filePath);
                File.Copy(filePath, bkpPath, true);
            }
            catch (Exception e)
            {
                // This is also reached when the main file loaded but copying it to the backup
                // failed.
                Tracer.Trace(TraceLevel.Warning, "Error while loading " + filePath + ". Trying with backup one.", e);
                if (!File.Exists(bkpPath))
                {
                    Tracer.Trace(TraceLevel.Warning, "Scheduled action main file exists and is corrupted, but no backup file (" + bkpPath + ") has been found.", e);
                    return null;
                }

                try
                {
                    configuration = ScheduledActionConfiguration.Load(bkpPath);
                    // The main file is restored from the backup that just loaded.
                    File.Copy(bkpPath, filePath, true);
                }
                catch (Exception detail)
                {
                    // The configuration stays null here, and Configuration then falls back to an
                    // empty one.
                    Tracer.Trace(TraceLevel.Warning, "Error while loading " + bkpPath + ". Both main and backup scheduled actions files are corrupted.", detail);
                }
            }

            return configuration;
        }

        private static void RemoveActions(List<int> ids)
        {
            // Searches every task in the scheduler, not only Tasks, by the Id in its metadata.
            var tasksToRemove = Dalvato.Go.Scheduler.TaskScheduler.Instance.AllTasks.Where(t => CheckMeta(t.Metadata, ids)).ToList();
            foreach (var t in tasksToRemove)
                t.Enabled = false;

            TaskScheduler.Instance.RemoveTasks(tasksToRemove);

            // Reading Configuration here loads it first if it is not loaded yet.
            foreach (var id in ids)
                Configuration.RemoveAction(id);
        }

        private static bool SaveCurrentConfiguration()
        {
            // Applying first renumbers the Ids before they are serialized. SetConfiguration
            // rebuilds the tasks a second time from the reloaded copy.
            ApplyConfiguration(Configuration);
            return WriteScheduledFile(Configuration);
        }

        /// <summary>
        /// Replaces the configuration with the copy read back from the file, so in-memory actions
        /// match what was persisted.
        /// </summary>
        private static void SetConfiguration(ScheduledActionConfiguration value)
        {
            lock (Sync)
            {
                loadedConfiguration = value;
                ApplyConfiguration(value);
            }
        }

        private static void SetPropertiesAndAdd(MasterScheduledTask task, ScheduledAction action, bool doTrace)
        {
            task.SetSchedule(action.Schedule.Schedule);
            task.TraceScopeTags = TraceScopes.UserScheduler.ToList();
            // For example, type name Export, name Daily and Id 3 give "Scheduled Export 'Daily'
            // (3)".
            task.Name = $"Scheduled {action.ActionTypeName} '{action.ActionName}' ({action.Id})";
            // This starts from the user's own flag. ApplyConfiguration may then also set it when
            // the task limit is exceeded.
            task.IsDisabledByUserOrGenericSettingsLimits = action.ActionDisabled;
            task.Metadata = new UserScheduledActionId { Id = action.Id };
            // The handler captures this action for its type name. TraceResult decides which
            // lifecycle steps are logged.
            task.LifecycleChange += (sender, args) =>
            {
                var s = sender as MasterScheduledTask;
                if (s == null)
                    return;

                TraceResult(s, action.ActionTypeName, args.Value.Step);
            };

            Tasks.Add(task);

            if (!doTrace) return;

            var trace = $"{action.ActionTypeName} ('{action.ActionName}'). {action.Schedule.Schedule}" +
                        $" Next execution at {action.Schedule.Schedule.NextExecution}.";
            Tracer.Trace(TraceLevel.Verbose.Scope(TraceScopes.UserScheduler), trace);
        }

        private static void TraceResult(IScheduledTask task, string typeName, TaskLifecycleStep step)
        {
            // Only master success and failure are traced; other lifecycle steps are ignored.
            switch (step)
            {
                case TaskLifecycleStep.MasterSucceded:
                    Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.UserScheduler), $"{typeName} ('{task.Name}') succeeded.");
                    break;
                case TaskLifecycleStep.MasterFailed:
                    Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.UserScheduler), $"{typeName} ('{task.Name}') failed.");
                    break;
            }
        }

        private static bool WriteScheduledFile(ScheduledActionConfiguration configuration)
        {
            // Any exception returns false, including those thrown while writing or reloading the
            // temporary file in the overload below.
            try
            {
                using (var textWriter = new StringWriter())
                {
                    Serializer.Serialize(textWriter, configuration);
                    return WriteScheduledFile(textWriter.GetStringBuilder().ToString());
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the XML to a temporary file and reloads it as a check. Only a copy that loads
        /// replaces the main file and becomes the live configuration.
        /// </summary>
        private static bool WriteScheduledFile(string xmlText)
        {
            var isSuccessful = false;
            var tempFilePath = FileSystemHelper.GetTemporaryFilePath();
            using (var writer = new StreamWriter(tempFilePath))
            {
                writer.Write(xmlText);
                writer.Flush();
                writer.Close();
            }

            var loadedConf = ScheduledActionConfiguration.Load(tempFilePath);
            // When the reload gives null, the main file is left untouched and the result is false.
            if (loadedConf != null)
            {
                try
                {
                    // SetConfiguration runs only if the copy succeeded, so the live configuration
                    // changes only together with the file.
                    File.Copy(tempFilePath, Path.Combine(Paths.BackendFolder, "ScheduledActions.xml"), true);
                    SetConfiguration(loadedConf);
                    isSuccessful = true;
                }
                catch (Exception e)
                {
                    Tracer.Trace(TraceLevel.Error, "Error while assigning the new configuration.", e);
                }
            }

            // The temporary file is deleted whether or not the new configuration was adopted.
            if (File.Exists(tempFilePath))
                File.Delete(tempFilePath);

            return isSuccessful;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Created once and reused for every write.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ScheduledActionConfiguration));
        /// <summary>
        /// Guards loadedConfiguration and the rebuilding of tasks.
        /// </summary>
        private static readonly object Sync = new object();
        /// <summary>
        /// Null means not loaded yet; the next Configuration access loads it.
        /// </summary>
        private static ScheduledActionConfiguration loadedConfiguration;
        private static List<IScheduledTask> loadedTasks;
        private static Action<IResourceProfile, IGeneralHierarchy> realTimeMetadataUpdater;

        #endregion
    }

    /// <summary>
    /// Gives the data export action access to supervisor services: profiles, historical requests,
    /// the current site, email and CSV writing.
    /// </summary>
    internal class DataExportSuite : ExecuteDataExportAction.IDataExportSuite
    {
        #region Public Constructor

        public DataExportSuite(Action<IResourceProfile, IGeneralHierarchy> realTimeMetadataUpdater)
        {
            RealTimeMetadataUpdater = realTimeMetadataUpdater;
        }
        #endregion Public Constructor

        #region Public Properties

        public Action<IResourceProfile, IGeneralHierarchy> RealTimeMetadataUpdater
        {
            // Never null: it falls back to a no-op action.
            get { return _realTimeMetadataUpdater ?? (_realTimeMetadataUpdater = (a, b) => { }); }
            set { _realTimeMetadataUpdater = value; }
        }

        #endregion Public Properties

        #region Public Methods

        public HistoricalDataProfile GetProfile(ScheduledDataExport export, TimeInterval interval)
        {
            // Returns null when no resource profile has the export's name. Otherwise it returns a
            // historical draft limited to the given absolute interval.
            var profile = TheSupervisor.Instance.ResourceProfiles.GetByName(export.ProfileName);
            if (profile == null)
                return null;

            var historicalProfile = TheSupervisor.Instance.ResourceProfiles.GetHistoricalDraftFrom(profile);
            historicalProfile.Absolute = interval;
            return historicalProfile;
        }

        public IHistoricalDataRequest GetRequest()
        {
            return TheSupervisor.Instance.GetNewHistoricalDataRequest();
        }

        public IGeneralHierarchy PrepareAndGetCurrentSite(IResourceProfile profile)
        {
            // The metadata updater runs on the current hierarchy before that hierarchy is
            // returned.
            RealTimeMetadataUpdater?.Invoke(profile, TheSupervisor.Instance.GetCurrentHierarchy());

            return TheSupervisor.Instance.GetCurrentHierarchy();
        }

        public ActionResult SendEmail(string emailAddresses, string subject, string message, IEnumerable<string> filePaths)
        {
            // filePaths must not be null, since ToList throws ArgumentNullException on null.
            return RoutingFacade.SendEmail(emailAddresses, subject, message, filePaths.ToList());
        }

        public DataExportResult TrySaveCsvTo(string filePath, IHistoricalDataRequest request, HistoricalDataExportSettings settings)
        {
            return DataExportCsvFile.TrySaveCsvTo(filePath, request, settings);
        }

        #endregion Public Methods

        #region Private Fields

        private Action<IResourceProfile, IGeneralHierarchy> _realTimeMetadataUpdater;
        #endregion Private Fields
    }

    /// <summary>
    /// Tags a scheduled task with the Id of its action. CheckMeta compares through object Equals,
    /// which falls back to ValueType field comparison because that overload is not overridden here.
    /// </summary>
    internal struct UserScheduledActionId : IEquatable<UserScheduledActionId>
    {
        #region Public Fields

        public int Id;

        public bool Equals(UserScheduledActionId other)
        {
            return Id == other.Id;
        }

        public override string ToString()
        {
            return Id.ToString(CultureInfo.InvariantCulture);
        }

        #endregion Public Fields
    }
}
