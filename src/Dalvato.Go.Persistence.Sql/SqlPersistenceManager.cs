/*
 * Implements the SQL-backed persistence layer as a front over three kinds of section handler: one
 * configuration handler, one alarm handler, and one historical data handler per enabled resource
 * label, all built together on first use by the Handlers property. Most public operations take the
 * _using lock, write entry and exit traces through T, and forward to the matching handler. When a
 * handler call fails, most of them call HandleException, which closes every connection and resets
 * the service instead of returning an error. CheckPrerequisites is the startup path: it ensures
 * the database exists, runs CHECKDB and a log backup, applies the chain of SqlUpgradeStep
 * migrations, and then checks each handler. StartManager then wires alarm computation and runs the
 * consistency checks. The oldest stored timestamp and the database version are cached in fields,
 * and purges, shrinks and upgrades clear or refresh those caches.
 */
using App.Persistence;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Persistence.Sql.Updates;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Trace;
using Dalvato.Utils.Persistence.Sql;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Holds one handler set and its caches for the lifetime of the object. The handler array and
    /// the label-to-section dictionary are filled in the same step, so they stay consistent with
    /// each other.
    /// </summary>
    internal class SqlPersistenceManager : IPersistenceManager, IAlarmPersister
    {
        #region Fields

        /// <summary>
        /// Trace scope for the flow messages written by T. Error traces build their own Error scope
        /// at each call instead.
        /// </summary>
        private static readonly TraceScope FlowPersistenceScope =
            new TraceScope(TraceLevel.Flow, TraceScopes.Persistence, "Flow");


        /// <summary>
        /// Historical requests whose enumeration has started in LoadHistoricalData and has not yet
        /// reached the end of its loop. It is read and written only under _requestSynch, which is
        /// separate from _using, so a long enumeration does not block other persistence calls.
        /// </summary>
        private readonly List<HistoricalDataRequest> _pendingRequests = new List<HistoricalDataRequest>();

        /// <summary>
        /// Guards the one-time construction of the handler array in Handlers, and the reads of
        /// PlantAlarm and PlantConfiguration that index into it.
        /// </summary>
        private readonly object _plantLayerSynchronization = new object();

        private readonly object _requestSynch = new object();
        /// <summary>
        /// Main lock that serializes nearly all public operations. A C# lock is reentrant on the
        /// same thread, and nested calls depend on that: GetOldestDatumForLabel calls
        /// GetDataOldestDatumForLabel, LoadHistoricalAlarm calls LoadAlarmInstance and LoadSites,
        /// and HandleException and CloseConnections take the lock again while their caller already
        /// holds it.
        /// </summary>
        private readonly object _using = new object();

        /// <summary>
        /// Cached database version read from DbProperties. It stays null until a read succeeds, and
        /// UpdateVersion overwrites it after each applied upgrade step.
        /// </summary>
        private Version _version;

        /// <summary>
        /// Site configuration currently applied. It is written only through the CurrentSite setter,
        /// so OnSiteChanged runs on every change.
        /// </summary>
        private CompactSite _currentSite;

        /// <summary>
        /// Built lazily by Handlers. Index 0 is the configuration handler, index 1 the alarm
        /// handler, and index 2 onward holds one data handler per enabled label.
        /// </summary>
        private SectionHandler[] _handlers;

        /// <summary>
        /// Cached minimum of the first timestamps of all data sections. GetDataOldestDatum fills
        /// it; purges, shrinks and InvalidateCachedInfo set it back to null so the next read
        /// rescans the sections.
        /// </summary>
        private DateTime? _oldestDatum;

        /// <summary>
        /// Data handler for each enabled label. It is filled only as a side effect of building
        /// Handlers and is empty until then.
        /// </summary>
        private Dictionary<ResourceLabel, PlantData> _plantDataSections;

        #endregion

        /// <summary>
        /// Records newVersion as the 'Version' row of DbProperties, creating the Key/Value table
        /// first on a database that lacks it. The row is deleted before the insert so the key holds
        /// one row, and the scalar read in GetDatabaseVersion sees only the new value.
        /// </summary>
        private static void UpdateDatabaseVersion(Version newVersion)
        {
            if (!DataHelper.Exists("DbProperties"))
                DataHelper.ExecuteNonQueryWithTimeout(
                    string.Format("CREATE TABLE [DbProperties]([Key] ntext NOT NULL, [Value] ntext);"));

            DataHelper.ExecuteNonQueryWithTimeout("DELETE FROM [DbProperties] WHERE [Key] LIKE 'Version';");

            DataHelper.ExecuteNonQueryWithTimeout(string.Format(
                "INSERT INTO [DbProperties]([Key], [Value]) VALUES ('Version', '{0}');", newVersion));
        }

        /// <summary>
        /// Returns the cached version when present. Otherwise it reads the 'Version' row and sets
        /// the cache only when the row yields non-empty text. A read or parse failure is traced and
        /// leaves the result null. Callers then fall back to GenericSettings.DatabaseVersion.
        /// </summary>
        private Version GetDatabaseVersion()
        {
            if (_version != null)
                return _version;
            try
            {
                var stringVersion = DataHelper.ExecuteScalar<string>("SELECT [Value] FROM [DbProperties] WHERE [Key] LIKE 'Version';", "");
                if (!string.IsNullOrEmpty(stringVersion))
                    _version = new Version(stringVersion);
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "GetDatabaseVersion()", null, "Error on retrieving DB version.", exception);
            }
            return _version;
        }

        /// <summary>
        /// Brings the schema from the stored version up to the application version by chaining
        /// SqlUpgradeStep instances that reflection finds in this assembly. Each pass picks the
        /// step whose FromVersion-to-ToVersion range holds the current version and applies it. It
        /// then records ToVersion in DbProperties, GenericSettings and _version before the next
        /// pass, so an interrupted chain resumes at the last completed step. Returns true when the
        /// versions already match or no steps exist; otherwise it returns the result of the last
        /// step applied.
        /// </summary>
        private bool UpdateVersion()
        {
            // Falls back to the settings copy of the version when DbProperties has none. Both
            // versions go through SystemHelper.Full before the equality check.
            var initial = SystemHelper.Full(GetDatabaseVersion() ?? GenericSettings.DatabaseVersion.Value);
            var applicationVersion = SystemHelper.Full(new Version(Dalvato.Go.Business.Helpers.VersionInfo.ApplicationVersion));
            if (applicationVersion == initial)
                return true;

            var updateSteps = AssemblyHelper.GetInstancesOfClass<SqlUpgradeStep>(
                Assembly.GetExecutingAssembly());
            if (updateSteps.Count == 0)
                return true;
            // Sorting uses the steps' own comparison. Find then returns the first match in that
            // order when ranges overlap.
            updateSteps.Sort();
            var currentVersion = initial;
            var allUpdated = false;
            var updateResult = true;
            while (!allUpdated)
            {
                SqlUpgradeStep currentStep;
                // Example: the stored version is 1.2, the application version is 1.5, and the
                // steps are 1.0→1.3 and 1.3→1.5. The first pass matches 1.0→1.3, because 1.2 is at
                // least 1.0 and below 1.3, and moves to 1.3. The second pass matches 1.3→1.5 and
                // reaches 1.5, which ends the loop.
                currentStep = updateSteps.Find(s => (currentVersion >= s.FromVersion && currentVersion < s.ToVersion));
                // When no step covers the current version, the loop stops and the last result is
                // returned. That result is true if no step failed, even when the application
                // version was not reached.
                if (currentStep == null)
                    break;
                InitializationMonitor.Instance.Append(TraceScopes.Persistence, I18N.Init.DatabaseUpgradeFromVersionToVersion, currentVersion, currentStep.ToVersion);
                updateResult = currentStep.Apply(this);
                // A failed step leaves the recorded version at that step's starting point, so the
                // next start tries the same step again.
                if (!updateResult)
                    break;
                currentVersion = currentStep.ToVersion;
                UpdateDatabaseVersion(currentVersion);
                GenericSettings.DatabaseVersion.Value = currentVersion;
                _version = currentVersion;
                // Testing with >= instead of == lets a step move past the application version
                // without the loop running on.
                if (currentVersion >= applicationVersion)
                    allUpdated = true;
            }
            return updateResult;
        }

        #region IPersistenceManager Members

        /// <summary>
        /// Startup check, run under _using. The order matters: the database must exist before
        /// CHECKDB, the log backup follows a passing CHECKDB, and the upgrade runs before the
        /// handlers check their prerequisites, so the handlers see the upgraded schema. Returns
        /// false on any failure except an upgrade that returns false, which is only traced.
        /// </summary>
        public bool CheckPrerequisites()
        {
            lock (_using)
            {
                var result = true;
                try
                {
                    if (!CreateDataSource())
                        return false;
                }
                catch (Exception exception)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", null,
                                 "Error while trying to create the data source.", exception);
                    return false;
                }

                // A failed CHECKDB stops startup before the log backup or any upgrade.
                if (!SqlBootstrap.CheckDb())
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", null, "CHECKDB failed.");
                    return false;
                }
                // Runs only after CHECKDB passes. Its outcome is not checked and does not affect
                // the result.
                SqlBootstrap.BackupLog();

                try
                {
                    var success = UpdateVersion();
                    if (!success)
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", null,
                            "Version update failed.");
                }
                catch (Exception exception)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", null,
                                 "Error while performing a version update.", exception);
                    // An exception during the upgrade fails startup. A false result, by contrast,
                    // is only traced, and the handler checks still run.
                    return false;
                }


                try
                {
                    // If no handler property has been read before, this read builds Handlers and
                    // fills PlantDataSections, so the data sections exist for the Aggregate that
                    // follows.
                    result &= PlantConfiguration.CheckPrerequisites();

                    // The non-short-circuit & makes every data section run its check even after an
                    // earlier section has failed.
                    result = PlantDataSections.Aggregate(result,
                                                         (current, pair) => current &
                                                                            pair.Value.CheckPrerequisites());

                    result &= PlantAlarm.CheckPrerequisites();
                    /* The provider is ready to start. */
                }
                catch (Exception exception)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", null,
                                 "Error while checking Database prerequisites.", exception);
                    result = false; // Something was unable to be found.
                }

                if (!result)
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "CheckPrerequisites()", null,
                                 "Starting prerequisites couldn't be satisfied.");

                return result;
            }
        }

        /// <summary>
        /// Truncates the sequential data held by the ResourceLabel.None section. Without that
        /// section, PlantData traces an error and nothing else happens. A failure resets the
        /// service through HandleException.
        /// </summary>
        public void ClearSequentialData()
        {
            lock (_using)
            {
                var sequentialSectionHandler = PlantData(ResourceLabel.None);
                if (sequentialSectionHandler == null)
                    return;

                try
                {
                    sequentialSectionHandler.TruncateSequentialData();
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Closes every handler connection under _using. The scheduled connection-closure task set
        /// up in StartManager calls CloseConnections directly.
        /// </summary>
        public void Close()
        {
            lock (_using)
            {
                T("Close()");

                CloseConnections();
                T("Close() completed");
            }
        }

        /// <seealso cref="IPersistenceManager.CloseAlarmInstance(Dalvato.Go.Alarms.AlarmInstance)" />
		public void CloseAlarmInstance(AlarmInstance instance)
        {
            // Alarm writes share one wrapper: exceptions go to HandleException, which resets the
            // service, so the caller never sees them.
            lock (_using)
            {
                try
                {
                    T("CloseAlarmInstance({0})", instance);
                    PlantAlarm.CloseAlarmInstance(instance);
                    T("CloseAlarmInstance({0}) completed", instance);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Hands closingState to the alarm handler. A failure resets the service.
        /// </summary>
        public void CloseOpenedAlarmActions(ActionOutcome closingState)
        {
            lock (_using)
            {
                try
                {
                    T("CloseOpenedAlarmActions({0})", closingState);
                    PlantAlarm.CloseOpenedAlarmActions(closingState);
                    T("CloseOpenedAlarmActions({0}) completed", closingState);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// The short-circuit || means CreateDatabase runs in Paths.DatabaseFolder only when
        /// DatabaseExists returns false. The result is true when the database already existed or
        /// its creation returned true.
        /// </summary>
        public bool CreateDataSource()
        {
            return SqlBootstrap.DatabaseExists() || SqlBootstrap.CreateDatabase(Paths.DatabaseFolder);
        }

        /// <summary>
        /// Configuration deletions share one pattern: trace, forward to PlantConfiguration under
        /// _using, and on an exception hand over to HandleException instead of rethrowing.
        /// </summary>
        public void DeleteAlarmCategory(AlarmCategory alarmCategory)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteAlarmCategory({0})", alarmCategory);
                    PlantConfiguration.DeleteAlarmCategory(alarmCategory);
                    T("DeleteAlarmCategory({0}) completed", alarmCategory);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteAllPendingAlarms()
        {
            lock (_using)
            {
                try
                {
                    T("DeleteAllPendingAlarms()");
                    PlantAlarm.DeleteAllPendingAlarms();
                    T("DeleteAllPendingAlarms() completed");
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteBusinessAction(Dalvato.Go.Business.Actions.AbstractBusinessAction businessAction)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteBusinessAction({0})", businessAction);
                    PlantConfiguration.DeleteBusinessAction(businessAction);
                    T("DeleteBusinessAction({0}) completed", businessAction);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeletePendingAlarm(PendingAlarmState pendingAlarmState)
        {
            lock (_using)
            {
                try
                {
                    T("DeletePendingAlarm({0})", pendingAlarmState);
                    PlantAlarm.DeletePendingAlarm(pendingAlarmState);
                    T("DeletePendingAlarm({0}) completed", pendingAlarmState);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeletePermissionSetting(PermissionSetting setting)
        {
            lock (_using)
            {
                try
                {
                    T("DeletePermissionSetting({0})", setting);
                    PlantConfiguration.DeletePermissionSetting(setting);
                    T("DeletePermissionSetting({0}) completed", setting);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeletePermissionSettings(UserGroup group)
        {
            lock (_using)
            {
                try
                {
                    T("DeletePermissionSettings({0})", group);
                    PlantConfiguration.DeletePermissionSettings(group);
                    T("DeletePermissionSettings({0}) completed", group);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteProfile(HistoricalDataProfile profile)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteProfile({0})", profile);
                    PlantConfiguration.DeleteProfile(profile);
                    T("DeleteProfile({0}) completed", profile);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteSite(CompactSite site)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteSite({0})", site);
                    PlantConfiguration.DeleteSite(site);
                    T("DeleteSite({0}) completed", site);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Unlike the operations around it, this one has no try/catch. An exception from the alarm
        /// handler reaches the caller instead of resetting the service.
        /// </summary>
        public void DeleteSpikeAlarmInstances(TimeSpan timeSpan)
        {
            lock (_using)
            {
                T("DeleteSpikeAlarmInstances({0})", timeSpan);
                PlantAlarm.DeleteSpikeAlarmInstances(timeSpan);
                T("DeleteSpikeAlarmInstances({0}) completed", timeSpan);
            }
        }

        public void DeleteTimeFrame(AbstractTimeframe abstractTimeFrame)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteTimeFrame({0})", abstractTimeFrame);
                    PlantConfiguration.DeleteTimeframe(abstractTimeFrame);
                    T("DeleteTimeFrame({0}) completed", abstractTimeFrame);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteUser(User user)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteUser({0})", user);
                    PlantConfiguration.DeleteUser(user);
                    T("DeleteUser({0}) completed", user);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteUserGroup(UserGroup group)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteUserGroup({0})", group);
                    PlantConfiguration.DeleteUserGroup(group);
                    T("DeleteUserGroup({0}) completed", group);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void DeleteUsers(UserGroup group)
        {
            lock (_using)
            {
                try
                {
                    T("DeleteUsers({0})", group);
                    PlantConfiguration.DeleteUsers(group);
                    T("DeleteUsers({0}) completed", group);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Estimates how long the remaining space lasts, where the remaining space is maximumSize
        /// minus the allocated space. When both the snapshot count and the time since
        /// CurrentSite.ValidStartTime pass their GenericSettings thresholds, it extrapolates from
        /// the bytes used since the site start. Otherwise it uses the site's total data length and
        /// the registration interval. Returns zero without the ResourceLabel.None section or when
        /// registrationInterval is zero.
        /// </summary>
        public TimeSpan EstimatedGrowth(TimeSpan registrationInterval, long maximumSize)
        {
            lock (_using)
            {
                T("EstimatedGrowth({0}, {1})", registrationInterval, maximumSize);
                var snapshotData = PlantData(ResourceLabel.None);
                if (snapshotData == null)
                    return TimeSpan.Zero;

                if (registrationInterval == TimeSpan.Zero)
                    return TimeSpan.Zero;

                // Negative when the allocated space already exceeds maximumSize, and the estimate
                // then comes out negative as well.
                var spaceLeft = maximumSize - GetSizeOnDisk().AllocatedSpace;

                var snapshotCount = snapshotData.GetSnapshotRecordCount(new TimeInterval(CurrentSite.ValidStartTime,
                                                                                                     DateTime.Now));
                var allTimeSpan = DateTime.Now - CurrentSite.ValidStartTime;
                TimeSpan growth;
                if ((snapshotCount >= GenericSettings.ArchiveProjectionSamplingCountThreshold) &&
                    (allTimeSpan >= GenericSettings.ArchiveProjectionSamplingTimeSpanThreshold))
                {
                    var snapshotSize = snapshotData.GetRecordSize(new TimeInterval(CurrentSite.ValidStartTime,
                                                                                              DateTime.Now));

                    // Example: 1,000,000 bytes left, 500,000 bytes of records since the site
                    // start, 10 days elapsed and a weight of 0.2 give a factor of 2. The estimate
                    // is then 10 days × 2 × 0.8 = 16 days. The weight removes its own fraction
                    // from the estimate.
                    var spaceOccupationFactor = 1m * spaceLeft / snapshotSize;
                    var maximum = allTimeSpan.Ticks * spaceOccupationFactor *
                             (1m - GenericSettings.ArchiveProjectionAlarmInstanceWeight);
                    try
                    {
                        // Convert.ToInt64 throws OverflowException for a decimal outside the long
                        // range. The catch then caps the estimate at 1825 days.
                        growth = TimeSpan.FromTicks(Convert.ToInt64(maximum));
                    }
                    catch (OverflowException)
                    {
                        growth = TimeSpan.FromDays(1825);
                    }
                }
                else
                {
                    // Branch used when the history is too short to sample. Example: 8,000 bytes
                    // left, a total data length of 100 and a weight of 0.2 give 0.8 × 8,000 / 100
                    // = 64. With a one-minute registration interval, the estimate is 64 minutes.
                    var totalDataSize = CurrentSite.HistoricalSerializer.SiteTotalDataLength(ResourceLabel.None);
                    var periodForSingleByte = (1 - GenericSettings.ArchiveProjectionAlarmInstanceWeight) * spaceLeft / totalDataSize;

                    try
                    {
                        var span = registrationInterval.Ticks * periodForSingleByte;
                        growth = TimeSpan.FromTicks(Convert.ToInt64(span));
                    }
                    catch (OverflowException)
                    {
                        growth = TimeSpan.FromDays(1825);
                    }
                }
                T("EstimatedGrowth({0}, {1}) completed({2})", registrationInterval, maximumSize, growth);
                return growth;
            }
        }

        /// <summary>
        /// Sums DataHelper.GetIntervalCost over each data section's table on its Timestamp column,
        /// plus three alarm tables on their own time columns. Exceptions are not caught here and
        /// reach the caller.
        /// </summary>
        public long EstimatedHistoricalSize(TimeInterval interval)
        {
            lock (_using)
            {
                T("EstimatedHistoricalSize({0})", interval);
                long size = 0;
                foreach (PlantData plantData in PlantDataList)
                    size += DataHelper.GetIntervalCost(plantData.TableName, "Timestamp", interval);

                size += DataHelper.GetIntervalCost("AlarmInstances", "InstanceCreated", interval);
                size += DataHelper.GetIntervalCost("AlarmStatuses", "Timestamp", interval);
                size += DataHelper.GetIntervalCost("AlarmActions", "Timestamp", interval);
                T("EstimatedHistoricalSize({0}) completed({1})", interval, size);
                return size;
            }
        }

        /// <summary>
        /// Runs a SQL script file through ExecuteScriptFile with the connection password and no
        /// variables. A missing file is traced as a warning, and a failed result is traced with its
        /// value. An exception is traced as an error. None of these resets the service or reaches
        /// the caller.
        /// </summary>
        public void ExecuteScript(string filePath, bool synchronous = true)
        {
            lock (_using)
                try
                {
                    if (!File.Exists(filePath))
                    {
                        Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence),
                                     "SQL script '{0}' does not exist.", filePath
                                     );
                        return;
                    }
                    Tracer.Trace(TraceLevel.Flow.Scope(TraceScopes.Persistence),
                                 "SQL script '" + filePath + "' is being executed");
                    var result = ExecuteScriptFile.WithVariables(filePath, DataHelper.ConnectionPassword);
                    var s = result == ExecuteScriptResult.Success
                                ? "has been successfully executed"
                                : "has failed (" + result + ")";
                    Tracer.Trace(TraceLevel.Flow.Scope(TraceScopes.Persistence),
                                 "SQL script '" + filePath + "' " + s + ".");
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence),
                                 string.Format("SQL script '{0}'. Execution threw an exception", filePath), ex
                        );
                }
        }

        /// <summary>
        /// Works like ExecuteScript but passes variables. It refuses to run the script, with a
        /// warning, when the dictionary is null or empty.
        /// </summary>
        public void ExecuteScriptWithVariables(string filePath, Dictionary<string, string> variablesDictionary)
        {
            lock (_using)
                try
                {
                    if (!File.Exists(filePath))
                    {
                        Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence),
                                     "SQL script '{0}' does not exist.", filePath
                                     );
                        return;
                    }

                    if (variablesDictionary == null || !variablesDictionary.Any())
                    {
                        Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence),
                                     "SQL script '{0}' was invoked without parameters.", filePath
                                     );
                        return;
                    }



                    // Builds key=value pairs joined by commas, so {A:1, B:2} gives "A=1,B=2". Keys
                    // and values go in as given, and the whole text, values included, appears in
                    // the flow trace.
                    var variablesArray = variablesDictionary.Select(x => x.Key + "=" + x.Value).ToArray();
                    var dbVariables = string.Join(",", variablesArray);

                    Tracer.Trace(TraceLevel.Flow.Scope(TraceScopes.Persistence),
                                 "SQL script '" + filePath + "' is being executed with parameters " + dbVariables);
                    var result = ExecuteScriptFile.WithVariables(filePath, DataHelper.ConnectionPassword, dbVariables);
                    var s = result == ExecuteScriptResult.Success
                                ? "has been successfully executed"
                                : "has failed (" + result + ")";
                    Tracer.Trace(TraceLevel.Flow.Scope(TraceScopes.Persistence),
                                 "SQL script '" + filePath + "' " + s + ".");
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence),
                                 string.Format("SQL script '{0}'. Execution threw an exception", filePath), ex
                        );
                }
        }

        /// <summary>
        /// Returns the first timestamp of the label's section, or null when the label has no
        /// section. After an exception, HandleException resets the service and null is returned.
        /// Unlike GetOldestDatum, this result is not cached.
        /// </summary>
        public DateTime? GetDataOldestDatumForLabel(ResourceLabel label)
        {
            lock (_using)
            {
                T("GetDataOldestDatumForLabel({0})", label);
                var plantData = PlantData(label);
                if (plantData == null)
                    return null;
                try
                {
                    var oldestDatum = plantData.GetFirstTimestamp();
                    T("plantData.GetFirstTimestamp({0}) completed({1})", label, oldestDatum);
                    return oldestDatum;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }

                return null;
            }
        }

        /// <summary>
        /// Counts the snapshot records of the label's section within interval. Returns zero when
        /// the section is missing or after a failure.
        /// </summary>
        public int GetHistoricalDataCount(ResourceLabel label, TimeInterval interval)
        {
            lock (_using)
            {
                T("GetHistoricalDataCount({0}, {1})", label, interval);
                var plantData = PlantData(label);
                if (plantData == null)
                    return 0;

                try
                {
                    var historicalDataCount = plantData.GetSnapshotRecordCount(interval);
                    T("GetHistoricalDataCount({0}, {1}) completed({2})", label, interval, historicalDataCount);
                    return historicalDataCount;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return 0;
            }
        }

        /// <summary>
        /// Folds the last timestamps of every data section into their maximum, starting from
        /// DateTime.MinValue. That start value is returned as is when there are no sections, which
        /// includes the case where Handlers has not been built yet. Exceptions are not caught.
        /// </summary>
        public DateTime GetNewestDatum()
        {
            lock (_using)
            {
                T("GetNewestDatum()");
                var latestDatum = PlantDataSections.Values.Aggregate(DateTime.MinValue,
                                                                     (current, plantData) =>
                                                                     DateTimeHelper.Max(plantData.GetLastTimestamp(),
                                                                                        current));
                T("GetNewestDatum() completed({0})", latestDatum);
                return latestDatum;
            }
        }

        /// <summary>
        /// Returns the cached oldest datum, computing it first if needed. DateTime.MinValue means
        /// that no section gave a timestamp.
        /// </summary>
        public DateTime GetOldestDatum()
        {
            lock (_using)
            {
                T("GetOldestDatum()");
                var oldestDatum = GetDataOldestDatum();
                T("GetOldestDatum() completed({0})", oldestDatum);
                return oldestDatum;
            }
        }

        /// <summary>
        /// Adds trace lines around GetDataOldestDatumForLabel. The nested lock on _using is
        /// reentrant on this thread.
        /// </summary>
        public DateTime? GetOldestDatumForLabel(ResourceLabel label)
        {
            lock (_using)
            {
                T("GetOldestDatumForLabel()");
                var oldestDatum = GetDataOldestDatumForLabel(label);
                T("GetOldestDatumForLabel() completed({0})", oldestDatum);
                return oldestDatum;
            }
        }

        /// <summary>
        /// Not locked; it reads size information straight from DataHelper. EstimatedGrowth and
        /// VerifyPersistenceSize use its AllocatedSpace.
        /// </summary>
        public PersistenceSizeInfo GetSizeOnDisk()
        {
            return DataHelper.GetPersistenceSizeInfo();
        }

        /// <summary>
        /// The CurrentSite setter can also insert a site, through OnSiteChanged, when that site has
        /// not been persisted yet.
        /// </summary>
        public void InsertSite(CompactSite site)
        {
            lock (_using)
            {
                try
                {
                    T("InsertSite({0})", site);
                    PlantConfiguration.InsertSite(site);
                    T("InsertSite({0}) completed", site);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// List loads return an empty list after HandleException, so callers can still iterate in
        /// the failure case. A null result from the handler itself is passed through unchanged.
        /// </summary>
        public List<AlarmActionPersistenceItem> LoadAlarmActions(int alarmInstanceId)
        {
            lock (_using)
            {
                try
                {
                    T("LoadAlarmActions({0})", alarmInstanceId);
                    var alarmActions = PlantAlarm.LoadAlarmActions(alarmInstanceId);
                    T("LoadAlarmActions({0}) completed({1})", alarmInstanceId, alarmActions);
                    return alarmActions;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<AlarmActionPersistenceItem>();
                }
            }
        }

        public List<AlarmCategory> LoadAlarmCategories()
        {
            lock (_using)
            {
                try
                {
                    T("LoadAlarmCategories()");
                    var alarmCategories = PlantConfiguration.LoadAlarmCategories();
                    T("LoadAlarmCategories() completed({0})", alarmCategories == null ? "NULL" : alarmCategories.Count.ToString());
                    return alarmCategories;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<AlarmCategory>();
                }
            }
        }

        /// <summary>
        /// Returns the handler's result, or null after a failure.
        /// </summary>
        public AlarmInstance LoadAlarmInstance(int instanceId)
        {
            lock (_using)
            {
                try
                {
                    T("LoadAlarmInstance({0})", instanceId);
                    var alarmInstance = PlantAlarm.LoadAlarmInstance(instanceId);
                    T("LoadAlarmInstance({0}) completed({1})", instanceId, alarmInstance);
                    return alarmInstance;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return null;
            }
        }

        /// <summary>
        /// from is passed by reference to the alarm handler, which may change it. The completion
        /// trace and the caller both see the value left after that call.
        /// </summary>
        public List<AlarmInstance> LoadAlarmInstances(ref DateTime from, DateTime to, HistoricalAlarmQueryType queryType,
                                                      HistoricalAlarmQueryLevel queryLevel, ICollection<ResourceCoordinates> coordinates = null)
        {
            lock (_using)
            {
                try
                {
                    T("LoadAlarmInstances({0}, {1}, {2}, {3})", from, to, queryType, queryLevel);
                    var alarmInstances = PlantAlarm.LoadAlarmInstances(ref from, to, queryType, queryLevel, coordinates);
                    T("LoadAlarmInstances({0}, {1}, {2}, {3}) completed({4})", from, to, queryType, queryLevel, (alarmInstances != null ? alarmInstances.Count.ToString() : "NULL"));
                    return alarmInstances;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<AlarmInstance>();
                }
            }
        }

        public void LoadAlarmInstanceStatuses(AlarmInstance instance)
        {
            lock (_using)
            {
                try
                {
                    T("LoadAlarmInstanceStatuses({0})", instance);
                    PlantAlarm.LoadAlarmInstanceStatuses(instance);
                    T("LoadAlarmInstanceStatuses({0}) completed", instance);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// No try/catch here, so exceptions reach the caller.
        /// </summary>
        public List<int> LoadBusinessActionIdsInHistoricalAlarms()
        {
            lock (_using)
            {
                T("LoadBusinessActionIdsInHistoricalAlarms()");
                var ids = PlantAlarm.LoadBusinessActionIdsInHistoricalAlarms();
                T("LoadBusinessActionIdsInHistoricalAlarms() completed({0})", ids != null ? ids.Count.ToString() : "NULL");
                return ids;
            }
        }

        public List<Dalvato.Go.Business.Actions.AbstractBusinessAction> LoadBusinessActions()
        {
            lock (_using)
            {
                try
                {
                    T("LoadBusinessActions()");
                    var businessActions = PlantConfiguration.LoadBusinessActions();
                    T("LoadBusinessActions() completed({0})", businessActions == null ? "NULL" : businessActions.Count.ToString());
                    return businessActions;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<Dalvato.Go.Business.Actions.AbstractBusinessAction>();
                }
            }
        }

        public byte[] LoadDamConfiguration(CompactSite site)
        {
#pragma warning disable 618
            return PlantConfiguration.LoadDamConfiguration(site);
#pragma warning restore 618
        }

        /// <summary>
        /// Pairs the alarm instance with its resource and device, taken from the site configuration
        /// that was valid when the alarm was created. The sites are loaded for a 1 ms interval
        /// starting at the creation time. Any count other than one triggers DebugHelper.Break. The
        /// first site is used when there are several, and resource and device are null when there
        /// are none.
        /// </summary>
        public HistoricalAlarmInstance LoadHistoricalAlarm(int instanceId)
        {
#pragma warning disable 612,618
            lock (_using)
            {
                try
                {
                    T("LoadHistoricalAlarm({0})", instanceId);
                    var alarmInstance = LoadAlarmInstance(instanceId);
                    if (alarmInstance == null)
                        return null;
                    var sites = this.LoadSites(new TimeInterval(alarmInstance.Created, TimeSpan.FromMilliseconds(1)), LoadSiteOptions.Resources);
                    if (sites.Count != 1)
                        DebugHelper.Break();

                    // The device coordinates are derived from the same resource coordinates, so
                    // the resource and the device are looked up in the same site.
                    var resourceCoordinates = alarmInstance.AlarmCoordinates.ToResource();
                    var resource = sites.Count >= 1 ? sites[0][resourceCoordinates] : null;

                    var device = sites.Count >= 1 ? sites[0][resourceCoordinates.DeviceCoordinates] : null;

                    var historicalAlarmInstance = new HistoricalAlarmInstance(alarmInstance, resource, device);
                    T("LoadHistoricalAlarm({0}) completed({1})", instanceId, historicalAlarmInstance);
                    return historicalAlarmInstance;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return null;
            }
#pragma warning restore 612,618
        }

        /// <summary>
        /// Streams coalesced historical data for a request, site by site, as an iterator. Nothing
        /// below runs until the caller starts enumerating, and _using is not held across yields, so
        /// other persistence calls can run between results. The request stays in _pendingRequests
        /// from the first MoveNext until the loop ends, and it is removed only when enumeration
        /// reaches that point. Any other IHistoricalDataRequest type fails at the cast with
        /// InvalidCastException.
        /// </summary>
        public IEnumerable<IHistoricalCoalescence> LoadHistoricalData(IHistoricalDataRequest request)
        {
            // The legacy retriever of a CompositeDataRequest is handed its HistoricalDataRequest.
            var historicalDataRequest = (HistoricalDataRequest)request;
            lock (_requestSynch)
                _pendingRequests.Add(historicalDataRequest);

            var label = historicalDataRequest.Options.Label;
            var validSites = historicalDataRequest.Sites;
            // Sorts and repairs the sites' validity intervals, then runs RemoveFutileSites. That
            // call marks sites ending before the oldest stored datum as having no data and deletes
            // ended sites with no data from configuration.
            PlantConfiguration.SiteValidityIntervalsSortAndRepair(validSites);
            RemoveFutileSites(validSites);

            if (historicalDataRequest.Options.Samples != null)
            {
#pragma warning disable 612,618
                var historicalDataCount = GetHistoricalDataCount(label, historicalDataRequest.ComputedProfile.Interval);
#pragma warning restore 612,618
                // Decimation step. Example: 1,000 records and 300 requested samples give 3.33,
                // rounded up to a skip of 4. A request for int.MaxValue samples takes every
                // record, with a skip of 1.
                var numberOfSamples = 1.0 * historicalDataCount / historicalDataRequest.Options.Samples.Value;
                historicalDataRequest.SynchronousSkip = historicalDataRequest.Options.Samples == int.MaxValue
                                                 ? 1
                                                 : Convert.ToInt32(Math.Ceiling(numberOfSamples));
            }
            // Copied to an array, so the loop indexes a fixed snapshot of the request's sites.
            var sites = validSites.ToArray();
            for (var i = 0; i < sites.Length; i++)
            {
                var site = sites[i];

                // EndingCondition is checked before each site, so a request that is already
                // satisfied stops before the next site is read.
                if (historicalDataRequest.EndingCondition())
                    break;

                // Sites whose resources do not intersect the request's computed profile are
                // skipped without any query.
                var intersection = historicalDataRequest.ComputedProfile.Intersection(site.ResourceCoordinates);
                if (intersection.IsEmpty)
                    continue;

                // The dictionary indexer throws KeyNotFoundException for a label without a data
                // section. The PlantData helper, by contrast, returns null in that case.
                foreach (var result in PlantDataSections[label].LoadData(site,
                                                                         historicalDataRequest) )
                {
#pragma warning disable 612,618
                    yield return result;
#pragma warning restore 612,618
                }
            }
            lock (_requestSynch)
                _pendingRequests.Remove(historicalDataRequest);

           
        }

        /// <summary>
        /// Reads the newest coalescence for site from the ResourceLabel.None section. Returns null
        /// after a failure.
        /// </summary>
        public IHistoricalCoalescence LoadLastData(CompactSite site)
        {
            lock (_using)
            {
                try
                {
                    T("LoadLastData({0})", site);
                    var historicalCoalescence = PlantDataSections[ResourceLabel.None].LoadLastData(site);
                    T("LoadLastData({0}) completed({1})", site, historicalCoalescence);
                    return historicalCoalescence;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return null;
            }
        }

        public CompactSite LoadLastSite()
        {
            lock (_using)
            {
                try
                {
                    T("LoadLastSite()");
                    var site = PlantConfiguration.LoadLastSite();
                    T("LoadLastSite() completed({0})", site);
                    return site;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return null;
            }
        }

        public List<AlarmInstance> LoadOpenedAlarmInstances()
        {
            lock (_using)
            {
                try
                {
                    T("LoadOpenedAlarmInstances()");
                    var alarmInstances = PlantAlarm.LoadOpenedAlarmInstances();
                    T("LoadOpenedAlarmInstances() completed({0})", alarmInstances != null ? alarmInstances.Count.ToString() : "NULL");
                    return alarmInstances;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<AlarmInstance>();
                }
            }
        }

        public List<PendingAlarmState> LoadPendingAlarms()
        {
            lock (_using)
            {
                try
                {
                    T("LoadPendingAlarms()");
                    var pendingAlarmStates = PlantAlarm.LoadPendingAlarms();
                    T("LoadPendingAlarms() completed({0})", pendingAlarmStates == null ? "NULL" : pendingAlarmStates.Count.ToString());
                    return pendingAlarmStates;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<PendingAlarmState>();
                }
            }
        }

        public List<PermissionSetting> LoadPermissionSettings(UserGroup group)
        {
            lock (_using)
            {
                try
                {
                    T("LoadPermissionSettings({0})", group);
                    var permissionSettings = PlantConfiguration.LoadPermissionSettings(group);
                    T("LoadPermissionSettings({0}) completed({1})", group, permissionSettings == null ? "NULL" : permissionSettings.Count.ToString());
                    return permissionSettings;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<PermissionSetting>();
                }
            }
        }

        public List<HistoricalDataProfile> LoadProfiles()
        {
            lock (_using)
            {
                try
                {
                    T("LoadProfiles()");
                    var historicalDataProfiles = PlantConfiguration.LoadProfiles();
                    T("LoadProfiles() completed({0})", historicalDataProfiles == null ? "NULL" : historicalDataProfiles.Count.ToString());
                    return historicalDataProfiles;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<HistoricalDataProfile>();
                }
            }
        }

        public RecipientValidation LoadRecipientValidation(string value, RecipientValidationType type)
        {
            lock (_using)
            {
                try
                {
                    T("LoadRecipientValidation({0}, {1})", value, type);
                    var recipientValidation = PlantConfiguration.LoadRecipientValidation(value, type);
                    T("LoadRecipientValidation({0}, {1}) completed({2})", value, type, recipientValidation);
                    return recipientValidation;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return null;
            }
        }

        public CompactSite LoadSite(int siteId)
        {
            lock (_using)
            {
                try
                {
                    T("LoadSite({0})", siteId);
                    var loadSite = PlantConfiguration.LoadSite(siteId);
                    T("LoadSite({0}) completed({1})", siteId, loadSite);
                    return loadSite;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
                return null;
            }
        }

        /// <summary>
        /// interval is first combined with DateTimeHelper.TimeBounds through TimeInterval's &amp;
        /// operator. That adjusted interval is what gets traced and passed on, and maxSites is
        /// forwarded unchanged.
        /// </summary>
        public List<CompactSite> LoadSites(TimeInterval interval, LoadSiteOptions options, int maxSites = 0)
        {
            lock (_using)
            {
                try
                {
                    interval &= DateTimeHelper.TimeBounds;
                    T("LoadSites({0}, {1})", interval, options);
#pragma warning disable 612,618
                    var loadSites = PlantConfiguration.LoadSites(interval, options, maxSites);
#pragma warning restore 612,618
                    T("LoadSites({0}, {1}) completed({2})", interval, options, loadSites == null ? "NULL" : loadSites.Count.ToString());
                    
                      return loadSites;
                }
                catch (Exception exception)
                {
                    HandleException(exception);

                    return new List<CompactSite>();
                }
            }
        }

        public List<AbstractTimeframe> LoadTimeFrames()
        {
            lock (_using)
            {
                try
                {
                    T("LoadTimeFrames()");
                    var timeframes = PlantConfiguration.LoadTimeframes();
                    T("LoadTimeFrames() completed({0})", timeframes == null ? "NULL" : timeframes.Count.ToString());
                    return timeframes;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<AbstractTimeframe>();
                }
            }
        }

        public List<UserActivityEvent> LoadUserActivityEvents(TimeInterval interval)
        {
            lock (_using)
            {
                try
                {
                    T("LoadUserActionEvents({0})", interval);
                    var userActivityEvents = PlantConfiguration.LoadUserActionEvents(interval);
                    T("LoadUserActionEvents({0}) completed({1})", interval, userActivityEvents == null ? "NULL" : userActivityEvents.Count.ToString());
                    return userActivityEvents;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<UserActivityEvent>();
                }
            }
        }

        public List<UserGroup> LoadUserGroups()
        {
            lock (_using)
            {
                try
                {
                    T("LoadUserGroups()");
                    var userGroups = PlantConfiguration.LoadUserGroups();
                    T("LoadUserGroups() completed({0})", userGroups == null ? "NULL" : userGroups.Count.ToString());
                    return userGroups;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<UserGroup>();
                }
            }
        }

        public List<User> LoadUsers(UserGroup group)
        {
            lock (_using)
            {
                try
                {
                    T("LoadUsers({0})", group);
                    var users = PlantConfiguration.LoadUsers(group);
                    T("LoadUsers({0}) completed({1})", group, users == null ? "NULL" : users.Count.ToString());
                    return users;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                    return new List<User>();
                }
            }
        }

        public bool MoveArchiveDataSource(ArchiveLocation? from, ArchiveLocation? to, bool move)
        {
            // # no-op
            return true;
        }

        /// <summary>
        /// Purges alarm instances up to upTo, then clears _oldestDatum and calls GetOldestDatum to
        /// recompute it and pass the new value to ArchiveControl. That recomputation scans only the
        /// data sections, not the alarms.
        /// </summary>
        public void PurgeAlarmInstances(DateTime upTo)
        {
            lock (_using)
            {
                try
                {
                    T("PurgeAlarmInstances({0})", upTo);


                    PlantAlarm.PurgeAlarmInstances(upTo);
                    _oldestDatum = null;
                    GetOldestDatum();

                    T("PurgeAlarmInstances({0}) completed", upTo);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Purges each data section through the private overload. That overload clears _oldestDatum
        /// after each successful purge and resets the service on failure.
        /// </summary>
        public void PurgeHistoricalData(DateTime to)
        {
            lock (_using)
            {
                T("PurgeHistoricalData({0})", to);
                PlantDataList.ForEach(p => PurgeHistoricalData(p, to));
                T("PurgeHistoricalData({0}) completed", to);
            }
        }

        /// <summary>
        /// Deletes rows of Type 3 or 4 stamped at or before now minus safePeriod, section by
        /// section. Example: at 12:00 with a one-hour safePeriod, rows stamped 11:00 or earlier
        /// qualify. It runs without _using, opening and closing each section's connection with the
        /// PurgingData status. Failures of the delete commands are traced rather than passed to
        /// HandleException.
        /// </summary>
        public void RemoveAsynchronousData(IEnumerable<ResourceId> safeIds, TimeSpan safePeriod)
        {
            var safeTimestamp = DateTime.Now - safePeriod;
            var safeIdList = safeIds == null 
                ? new List<ResourceId>() 
                : safeIds.ToList();

            // Converts the long command timeout setting to whole seconds for CommandTimeout, so 10
            // minutes gives 600. Convert.ToInt32 rounds a fractional value to the nearest whole
            // number.
            var longTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);
            foreach (var plantData in PlantDataList)
            {
                plantData.OpenConnection(DataActivityStatus.PurgingData);

                var plantLabel = plantData.Label;

                // With no safe ids, a single command clears every Type 3 and Type 4 row up to
                // safeTimestamp.
                if (safeIdList.Count == 0)
                {
                    try
                    {
                        var queryDeleteCommand = new SqlCommand
                                                     {
                                                         Connection = plantData.Connection,
                                                         CommandType = CommandType.Text,
                                                         CommandText = "DELETE [HistoricalData] " +
                                                                       "WHERE ([Type]=4 OR [Type]=3) " +
                                                                       "AND [Timestamp]<=@To",
                                                         CommandTimeout = longTimeout
                                                     };
                        queryDeleteCommand.Parameters.Add(
                            "@To",
                            SqlDbType.DateTime).Value = safeTimestamp;
                        queryDeleteCommand.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "RemoveAsynchronousData(IEnumerable<ResourceId> safeIds, TimeSpan safePeriod)", new object[] { safeIdList, safePeriod },
                            "Error while removing old asynchronous data.", exception);
                    }
                }
                else
                {
                    // With safe ids, the sites valid up to safeTimestamp are loaded with their
                    // resources. For each site, the resources outside its synchronous projection
                    // for this label and absent from safeIdList are collected. The safe-id check
                    // compares ResourceId values, while the delete uses each resource's
                    // PersistenceState.Id.
                    var sites = PlantConfiguration.LoadSites(
                        new TimeInterval(null, safeTimestamp),
                        LoadSiteOptions.Resources);

                    var deleteId = new List<int>();
                    foreach (var site in sites)
                    {
                        // Currently applied site configuration: those resources should be deleted.
                        var siteProjection = site.HistoricalSerializer.Synchronous(plantLabel);
                        var resourcesToDelete =
                            site.Resources.Where(
                                r => !siteProjection.Resources.Contains(r) && !safeIdList.Contains(r.Id));

                        deleteId.AddRange(resourcesToDelete.Select(r => r.PersistenceState.Id));
                    }

                    Exception lastR = null;
                    var lastErrors = 0;
                    // Runs one command per collected id. Each command deletes that id's Type 4
                    // rows and also every Type 3 row up to safeTimestamp, so after the first
                    // success the Type 3 part finds nothing more. With no ids collected, no rows
                    // are deleted. Errors are counted and the loop continues, and only the last
                    // exception is traced, together with the count.
                    foreach (var resourceId in deleteId)
                    {
                        try
                        {
#pragma warning disable 612,618
                            var queryDeleteCommand = new SqlCommand
                                                         {
                                                             Connection = plantData.Connection,
                                                             CommandType = CommandType.Text,
                                                             CommandText = "DELETE [HistoricalData] " +
                                                                           "WHERE ([Type]=3 OR ([Type]=4 AND [IDRef]=@Id)) " +
#pragma warning restore 612,618
                                                                           "AND [Timestamp]<=@To ",
                                                             CommandTimeout = longTimeout
                                                         };
                            queryDeleteCommand.Parameters.Add(
                                "@To",
                                SqlDbType.DateTime).Value = safeTimestamp;
                            queryDeleteCommand.Parameters.Add(
                                "@Id",
                                SqlDbType.Int).Value = resourceId;
                            queryDeleteCommand.ExecuteNonQuery();
                        }
                        catch (Exception exception)
                        {
                            ++lastErrors;
                            lastR = exception;
                        }
                    }
                    if (lastR != null)
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "RemoveAsynchronousData(IEnumerable<ResourceId> safeIds, TimeSpan safePeriod)", new object[] { safeIdList, safePeriod },
                            string.Format("{0} error(s) while removing old asynchronous data (surgical on {1} resource IDs).", lastErrors, deleteId.Count), lastR);
                }
                plantData.CloseConnection(DataActivityStatus.PurgingData);
            }
        }

        public void SaveAlarmAction(AlarmActionPersistenceItem action)
        {
            lock (_using)
            {
                try
                {
                    T("SaveAlarmAction({0})", action);
                    PlantAlarm.SaveAlarmAction(action);
                    T("SaveAlarmAction({0}) completed", action);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveAlarmCategory(AlarmCategory alarmCategory)
        {
            lock (_using)
            {
                try
                {
                    T("SaveAlarmCategory({0})", alarmCategory);
                    PlantConfiguration.SaveAlarmCategory(alarmCategory);
                    T("SaveAlarmCategory({0}) completed", alarmCategory);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveAlarmInstance(AlarmInstancePersistenceItem instance)
        {
            lock (_using)
            {
                try
                {
                    T("SaveAlarmInstance({0})", instance);
                    PlantAlarm.SaveAlarmInstance(instance);
                    T("SaveAlarmInstance({0}) completed", instance);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveAlarmStatus(AlarmStatusPersistenceItem status)
        {
            lock (_using)
            {
                try
                {
                    T("SaveAlarmStatus({0})", status);
                    PlantAlarm.SaveAlarmStatus(status);
                    T("SaveAlarmStatus({0}) completed", status);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveBusinessAction(Dalvato.Go.Business.Actions.AbstractBusinessAction businessAction)
        {
            lock (_using)
            {
                try
                {
                    T("SaveBusinessAction({0})", businessAction);
                    PlantConfiguration.SaveBusinessAction(businessAction);
                    T("SaveBusinessAction({0}) completed", businessAction);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Like LoadDamConfiguration, neither locked nor guarded.
        /// </summary>
        public void SaveDamConfiguration(CompactSite site, byte[] configuration)
        {
#pragma warning disable 612,618
            PlantConfiguration.SaveDamConfiguration(site, configuration);
#pragma warning restore 612,618
        }

        /// <summary>
        /// Saves record to the label's data section. When the section is missing, PlantData traces
        /// an error and the record is dropped. A save failure resets the service.
        /// </summary>
        public void SaveHistoricalRecord(ResourceLabel label, HistoricalRecord record)
        {
            lock (_using)
            {
                var plantData = PlantData(label);
                if (plantData == null)
                    return;

                try
                {
#pragma warning disable 612,618
                    T("SaveHistoricalRecord({0}, {1})", label, record);
                    PlantDataSections[label].SaveHistoricalRecord(record);
                    T("SaveHistoricalRecord({0}, {1}) completed", label, record); 
#pragma warning restore 612,618
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Only ResourceLabel.None is written here. Calls for any other label return without saving
        /// or tracing.
        /// </summary>
        public void SaveInSequentialTable(ResourceLabel label, DateTime timestamp, ResourceCoordinates coordinate,
                                          string name, decimal value)
        {
            lock (_using)
            {
                if (label != ResourceLabel.None)
                    return;

                var plantData = PlantData(label);
                if (plantData == null)
                    return;

                try
                {
                    PlantDataSections[label].SaveInSequentialTable(label, timestamp, coordinate, name, value);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Returns the id the alarm handler assigns, or
        /// Integer1BasedPersistenceState.UnassignedPersistenceId after a failure.
        /// </summary>
        public int SavePendingAlarm(PendingAlarmState pendingAlarmState)
        {
            lock (_using)
            {
                try
                {
                    T("SavePendingAlarm({0})", pendingAlarmState);
                    var id = PlantAlarm.SavePendingAlarm(pendingAlarmState);
                    T("SavePendingAlarm({0}) completed({1})", pendingAlarmState, id);
                    return id;
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }

                return Integer1BasedPersistenceState.UnassignedPersistenceId;
            }
        }

        public void SavePermissionSetting(UserGroup group, PermissionSetting setting)
        {
            lock (_using)
            {
                try
                {
                    T("SavePermissionSetting({0}, {1})", group, setting);
                    PlantConfiguration.SavePermissionSetting(group, setting);
                    T("SavePermissionSetting({0}, {1}) completed", group, setting);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveProfile(HistoricalDataProfile profile)
        {
            lock (_using)
            {
                try
                {
                    T("SaveProfile({0})", profile);
                    PlantConfiguration.SaveProfile(profile);
                    T("SaveProfile({0}) completed", profile);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveRecipientValidation(RecipientValidation validation)
        {
            lock (_using)
            {
                try
                {
                    T("SaveRecipientValidation({0})", validation);
                    PlantConfiguration.SaveRecipientValidation(validation);
                    T("SaveRecipientValidation({0}) completed", validation);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveTimeFrame(AbstractTimeframe abstractTimeFrame)
        {
            lock (_using)
            {
                try
                {
                    T("SaveTimeFrame({0})", abstractTimeFrame);
                    PlantConfiguration.SaveTimeframe(abstractTimeFrame);
                    T("SaveTimeFrame({0}) completed", abstractTimeFrame);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveUser(User user)
        {
            lock (_using)
            {
                try
                {
                    T("SaveUser({0})", user);
                    PlantConfiguration.SaveUser(user);
                    T("SaveUser({0}) completed", user);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveUserActivityEvent(UserActivityEvent @event)
        {
            lock (_using)
            {
                try
                {
                    T("SaveUserActivityEvent({0})", @event);
                    PlantConfiguration.InsertUserActivityEvent(@event);
                    T("SaveUserActivityEvent({0}) completed", @event);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void SaveUserGroup(UserGroup group)
        {
            lock (_using)
            {
                try
                {
                    T("SaveUserGroup({0})", group);
                    PlantConfiguration.SaveUserGroup(@group);
                    T("SaveUserGroup({0}) completed", group);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Shrinks under _using, which InternalShrinkPersistence requires its caller to hold.
        /// </summary>
        public void ShrinkPersistence(TimeSpan shrinkPeriod)
        {
            lock (_using)
            {
                T("ShrinkPersistence({0})", shrinkPeriod);
                InternalShrinkPersistence(shrinkPeriod);

                T("ShrinkPersistence({0}) completed", shrinkPeriod);
            }
        }

        /// <summary>
        /// The chained assignment gives the alarm handler and the configuration handler the same
        /// factory. This method is not locked. Consistency checks then run for configuration, each
        /// data section and alarms, in that order.
        /// </summary>
        public void StartManager(Func<IAlarmComputer> alarmComputerFactory)
        {
            PlantAlarm.AlarmComputerFactory = PlantConfiguration.AlarmComputerFactory = alarmComputerFactory;
            SqlBootstrap.CreateBatchFiles();
            
            T("StartManager()");

            // When connections are kept open, the periodic task first fires one
            // ConnectionClosingPeriod from now and then once every period. It calls
            // CloseConnections, which takes _using and so waits for any operation in progress.
            if (GenericSettings.ConnectionKeepOpen)
            {
                var schedule = new PeriodicSchedule(
                    DateTime.Now + GenericSettings.ConnectionClosingPeriod,
                    GenericSettings.ConnectionClosingPeriod);

                var task = new SimpleActivityScheduledTask(CloseConnections);
                task.SetSchedule(schedule);
                task.Name = "Sql Connection Closure";
                TaskScheduler.Instance.AddTask(task);
            }
            PlantConfiguration.ConsistencyCheck();
            // ToList copies the sections before ForEach. The PlantConfiguration read just above
            // has built Handlers if needed, so the section of every enabled label gets checked.
            PlantDataSections.Values.ToList().ForEach(s => s.ConsistencyCheck());
            PlantAlarm.ConsistencyCheck();
            T("StartManager() completed");

        }

        public void UpdateSiteHeader(CompactSite site)
        {
            lock (_using)
            {
                try
                {
                    T("UpdateSiteHeader({0})", site);
                    PlantConfiguration.UpdateSiteHeader(site);
                    T("UpdateSiteHeader({0}) completed", site);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        public void UpdateSiteUserDefinedInformation(CompactSite site)
        {
            lock (_using)
            {
                try
                {
                    T("UpdateSiteUserDefinedInformation({0})", site);
                    PlantConfiguration.UpdateSiteUserDefinedInformation(site);
                    T("UpdateSiteUserDefinedInformation({0}) completed", site);
                }
                catch (Exception exception)
                {
                    HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Maps the allocated space to a level through two independent checks, where the later one
        /// wins. Example: with a warning threshold of 800 MB and a shrink threshold of 1 GB, 900 MB
        /// gives Warning and 1.2 GB gives Shrink. A failure is traced and reported as CheckError
        /// without resetting the service.
        /// </summary>
        public PersistenceSizeLevel VerifyPersistenceSize(long warningThreshold, long shrinkThreshold)
        {
            
            lock (_using)
            {
                T("VerifyPersistenceSize({0}, {1})", warningThreshold, shrinkThreshold);
                PersistenceSizeLevel value;
                try
                {
                    var spaceAllocated = GetSizeOnDisk().AllocatedSpace;
                    var level = PersistenceSizeLevel.Normal;
                    if (spaceAllocated >= warningThreshold)
                        level = PersistenceSizeLevel.Warning;
                    if (spaceAllocated >= shrinkThreshold)
                        level = PersistenceSizeLevel.Shrink;

                    var message = "Verify persistence size. " +
                                  string.Format("File(s) size is: {0:###,###,###,###} ({1:##.##} MB). ", spaceAllocated, spaceAllocated.MegaBytes()) +
                                  string.Format("Level is: {0}. ", level) +
                                  string.Format("Thresholds are: {0:###,###,###,###} ({1:##.##} MB) ",
                                                warningThreshold, warningThreshold.MegaBytes()) +
                                  string.Format("and {0:###,###,###,###} ({1:##.##} MB).",
                                                shrinkThreshold, shrinkThreshold.MegaBytes());
                    Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Persistence), message);
                    value = level;
                }
                catch (Exception exception)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this, "InternalVerifyPersistenceSize(Int64 warningThreshold, Int64 shrinkThreshold)", new object[] { warningThreshold, shrinkThreshold },
                                 "Error while verifying persistence size.", exception);
                    DebugHelper.Break(exception);
                    value = PersistenceSizeLevel.CheckError;
                }

                T("VerifyPersistenceSize({0}, {1}) completed({2})", warningThreshold, shrinkThreshold, value);
                return value;
            }
        }

        /// <summary>
        /// The getter is unlocked. The setter stores the site and runs OnSiteChanged under _using,
        /// so a new site is inserted before the alarm handler receives it. Setting null makes
        /// OnSiteChanged throw.
        /// </summary>
        public CompactSite CurrentSite
        {
            get => _currentSite;
            set
            {
                lock (_using)
                {
                    T("set_CurrentSite({0})", value);
                    _currentSite = value;
                    OnSiteChanged();
                    T("set_CurrentSite({0}) completed", value);
                }
            }
        }

        /// <summary>
        /// Returns the text of the stored version, or of GenericSettings.DatabaseVersion when
        /// DbProperties has none.
        /// </summary>
        public string DatabaseVersion
        {
            get
            {
                lock (_using)
                {
                    T("get_DatabaseVersion");

                    var version = (GetDatabaseVersion() ?? GenericSettings.DatabaseVersion.Value).ToString();
                    T("get_DatabaseVersion completed");
                    return version;
                }
            }
        }

        public bool IsDummy => false;

        /// <summary>
        /// Kept in DbProperties under the key 'MigrationToLeanDate' (UTC, round-trip format), as
        /// the version is; no row means no migration has been recorded.
        /// </summary>
        public DateTime? MigrationToLeanDate
        {
            get
            {
                lock (_using)
                {
                    // A missing row gives null, which reads as no recorded migration. Otherwise
                    // the text written by the setter is parsed with RoundtripKind, which keeps its
                    // DateTimeKind.
                    var value = DataHelper.ExecuteScalar<string>("SELECT [Value] FROM [DbProperties] WHERE [Key] LIKE 'MigrationToLeanDate';", null);
                    return string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value, null, System.Globalization.DateTimeStyles.RoundtripKind);
                }
            }
            set
            {
                lock (_using)
                    try
                    {
                        // Uses its own connection, disposed at the end of the block, rather than a
                        // handler connection. The delete and the conditional insert run as one
                        // batch, so the key holds at most one row.
                        using (var connection = new SqlConnection(DataHelper.ConnectionString))
                        using (var command = new SqlCommand("DELETE FROM [DbProperties] WHERE [Key] LIKE 'MigrationToLeanDate'; " +
                                                            "IF @value IS NOT NULL INSERT INTO [DbProperties]([Key], [Value]) VALUES ('MigrationToLeanDate', @value);", connection))
                        {
                            // Null becomes DBNull, so the batch only deletes and the getter then
                            // returns null. Any other value is stored in the round-trip "o" format
                            // that the getter parses.
                            command.Parameters.Add("@value", SqlDbType.NText).Value = (object)value?.ToString("o") ?? DBNull.Value;
                            connection.Open();
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception exception)
                    {
                        HandleException(exception);
                    }
            }
        }

        /// <summary>
        /// Forgets the cached oldest datum, so the next read scans the sections again (after the
        /// database maintenance has shrunk them).
        /// </summary>
        public void InvalidateCachedInfo()
        {
            lock (_using)
                _oldestDatum = null;
        }

        /// <summary>
        /// Returns the interfaces of the last site as a new list, or an empty list when no site is
        /// loaded. Locking happens inside LoadLastSite.
        /// </summary>
        public List<CompactInterface> LoadLastInterfaces()
        {
            var site = LoadLastSite();
            return site == null ? new List<CompactInterface>() : site.Interfaces.ToList();
        }

        #endregion

        /// <summary>
        /// Formats and writes a flow trace. A format error or tracing failure is caught and traced
        /// as an error with the raw format, so tracing does not abort the persistence call.
        /// </summary>
        private static void T(string format, params object[] values)
        {
            try
            {
                Tracer.Trace(FlowPersistenceScope, string.Format(format, values));
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence),
                             "Error while tracing. Message = " + format, exception);
            }
        }

        /// <summary>
        /// Closes each handler's connection while holding _using and, around each close, that
        /// handler's ConnectionSynch. Errors are traced and dumped per handler, and the loop goes
        /// on to the next one. Reading Handlers here builds the handlers if they do not exist yet.
        /// </summary>
        private void CloseConnections()
        {
            lock (_using)
            {
                foreach (SectionHandler h in Handlers)
                    lock (h.ConnectionSynch)
                    {
                        try
                        {
                            h.CloseConnection(null);
                            Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Persistence),
                                         "Connection have been closed.");
                        }
                        catch (Exception exception)
                        {
                            Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Persistence),
                                         "Error while closing connections.");
                            FileSystemHelper.DumpException("Error while closing connections.",
                                                           exception);
                        }
                    }
            }
        }

        /// <summary>
        /// The caller must hold _using. Computes the minimum first timestamp across the data
        /// sections once and caches it. When one is found, it is also passed to
        /// ArchiveControl.SetOldestData. With no sections the cache stays null, so each call
        /// rescans and DateTime.MinValue is returned.
        /// </summary>
        private DateTime GetDataOldestDatum()
        {
        
            if (_oldestDatum == null)
            {
                // Example: sections whose first timestamps fall on day 3 and day 1 leave day 1 in
                // the cache.
                foreach (var datum in PlantDataSections.Values.Select(plantData => plantData.GetFirstTimestamp()))
                    _oldestDatum = _oldestDatum == null
                                       ? datum
                                       : DateTimeHelper.Min(datum, _oldestDatum.Value);
                if (_oldestDatum != null)
                    GenericSettings.ArchiveControl.Value.SetOldestData(_oldestDatum.Value);
            }
            return _oldestDatum ?? DateTime.MinValue;
        }

        /// <summary>
        /// For site state, time change, all-resources and synchronous records, the id is the
        /// record's own RefId. For device and resource variations (whose RefId is the device or
        /// resource), it comes from the record at LastAllId, and .Value throws
        /// InvalidOperationException when there is none there.
        /// </summary>
        private int GetSiteId(ResourceLabel label, HistoricalRecord record)
        {
            switch (record.Type)
            {
                case HistoricalRecordType.SiteState:
                case HistoricalRecordType.SystemTimeChange:
                case HistoricalRecordType.AllResources:
                case HistoricalRecordType.SynchronousOnly:
#pragma warning disable 612,618
                    return record.RefId;
                   
                case HistoricalRecordType.DeviceVariation:
                case HistoricalRecordType.ResourceVariation:
                    return PlantData(label).GetRecordAt(record.LastAllId).Value.RefId;
                // Any other record type throws ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Treats any persistence error as fatal. It traces the error, closes all connections,
        /// waits five seconds and asks SystemHelper to reset the service, giving the exception's
        /// type name in the reason. Taking _using again is reentrant for callers that already hold
        /// it. A null exception is reported with a placeholder name.
        /// </summary>
        private void HandleException(Exception exception)
        {
            lock (_using)
            {
                DebugHelper.Break(exception);

                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence),
                             "Unexpected error on database. Corrupted database? Rebooting.", exception);

                CloseConnections();

                Thread.Sleep(5000);
                var exceptionName = exception != null ? exception.GetType().Name : "<UNKNOWN EXCEPTION>";
                SystemHelper.ResetService(exceptionName + " has been thrown in SqlPersistenceManager.", false);
            }
        }

        /// <summary>
        /// The cutoff is the earlier of the oldest data and the oldest alarm, plus shrinkPeriod.
        /// Example: oldest data on day 10, oldest alarm on day 5 and a 7-day period give day 12.
        /// All data sections are purged up to that point, then the alarms. A failure is traced with
        /// the localized message rather than resetting the service, and _oldestDatum is cleared
        /// either way.
        /// </summary>
        private void InternalShrinkPersistence(TimeSpan shrinkPeriod)
        {
            // Monitor must be owned.

            var oldestDatum = GetDataOldestDatum();
            var oldestAlarm = PlantAlarm.GetFirstTimestamp();
            var dateTimeShrink = DateTimeHelper.Min(oldestDatum, oldestAlarm) + shrinkPeriod;

            try
            {
                PlantDataList.ForEach(p => p.PurgeHistoricalData(dateTimeShrink));

                // Alarms
                PlantAlarm.PurgeAlarmInstances(dateTimeShrink);
            }
            catch (Exception exception)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence),
                             this, "InternalShrinkPersistence(TimeSpan shrinkPeriod)", new[] { (object)shrinkPeriod },
                             DictionaryConstants.ERROR_WHILE_PURGING_DATA_FROM_ORIGINAL_DB[GenericSettings.SystemLanguage], exception);
            }
            _oldestDatum = null;
        }

        /// <summary>
        /// Inserts a site that has no persisted id yet before handing it to the alarm handler as
        /// its configuration.
        /// </summary>
        private void OnSiteChanged()
        {
            if (CurrentSite.PersistenceState.IsNew)
                PlantConfiguration.InsertSite(CurrentSite);

            PlantAlarm.Configuration = CurrentSite;
        }

        /// <summary>
        /// Returns the label's data section, or null with an error trace when there is none.
        /// Callers check for null.
        /// </summary>
        private PlantData PlantData(ResourceLabel label)
        {
            var pd = PlantDataSections.ContainsKey(label) ? PlantDataSections[label] : null; 
            if (pd == null)
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), this,
                             "PlantData(ResourceLabel)",
                             new object[] { label },
                             "Can't find a SDF handler for given label.");
            return pd;
        }

        private void PurgeHistoricalData(PlantData plantData, DateTime to)
        {
            try
            {
                plantData.PurgeHistoricalData(to);
                _oldestDatum = null;
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        /// <summary>
        /// Sites whose validity ended before the oldest stored datum are marked as having no data.
        /// Every site with no data and a set end time, meaning DateTimeHelper.IsNever is false, is
        /// then deleted from configuration. The deletions are collected first and run after the
        /// loop.
        /// </summary>
        private void RemoveFutileSites(IEnumerable<CompactSite> sites)
        {
            var oldestDatum = GetOldestDatum();

            var topSkip = new List<CompactSite>();

            foreach (var site in sites)
            {
                if (site.ValidEndTime < oldestDatum)
                {
                    var hasBegunEdit = site.BeginEdit();
                    site.HasData = false;
                    if (!hasBegunEdit)
                        site.EndEdit();
                }

                if (!site.HasData && !DateTimeHelper.IsNever(site.ValidEndTime))
                    topSkip.Add(site);
            }

            foreach (var topSite in topSkip)
                PlantConfiguration.DeleteSite(topSite);

        }

        #region Private properties

        /// <summary>
        /// Builds all handlers once, under _plantLayerSynchronization. The array holds 2 entries
        /// plus one per enabled label, so 3 enabled labels give 5 entries. PlantDataSections is
        /// cleared and refilled in the same step, so enabled label i maps to the handler at index i
        /// + 2.
        /// </summary>
        private SectionHandler[] Handlers
        {
            get
            {
                lock (_plantLayerSynchronization)
                {
                    if (_handlers != null)
                        return _handlers;

                    _handlers = new SectionHandler[2 + ResourceLabel.Enabled.Count];
                    _handlers[0] = new PlantConfiguration();
                    _handlers[1] = new PlantAlarm();

                    PlantDataSections.Clear();

                    for (int i = 0; i < ResourceLabel.Enabled.Count; i++)
                    {
                        var realLabel = ResourceLabel.Enabled[i];
                        var plantData = new PlantData(realLabel);
                        _handlers[i + 2] = plantData;
                        PlantDataSections.Add(realLabel, plantData);
                    }
                    return _handlers;
                }
            }
        }

        /// <summary>
        /// Index 1 of Handlers. The read builds the handlers first if they do not exist yet.
        /// </summary>
        private PlantAlarm PlantAlarm
        {
            get
            {
                lock (_plantLayerSynchronization)
                    return Handlers[1] as PlantAlarm;
            }
        }

        /// <summary>
        /// Index 0 of Handlers. The read builds the handlers first if they do not exist yet.
        /// </summary>
        private PlantConfiguration PlantConfiguration
        {
            get
            {
                lock (_plantLayerSynchronization)
                    return Handlers[0] as PlantConfiguration;
            }
        }

        /// <summary>
        /// Returns a new list on each read, a copy of the dictionary's values, so the ForEach
        /// callers iterate a snapshot.
        /// </summary>
        private List<PlantData> PlantDataList
        {
            get { return PlantDataSections.Values.ToList(); }
        }

        /// <summary>
        /// Created empty on first read, without locking. Only the Handlers getter fills it.
        /// </summary>
        private Dictionary<ResourceLabel, PlantData> PlantDataSections
        {
            get { return _plantDataSections ?? (_plantDataSections = new Dictionary<ResourceLabel, PlantData>()); }
        }
        #endregion
    }
}
