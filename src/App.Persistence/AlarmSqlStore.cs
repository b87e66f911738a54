/*
 * Reads and writes alarm data in a SQL Server database through ADO.NET: alarm instances, the
 * timestamped statuses of each instance, the actions routed for them, and a table of unsent alarm
 * transitions. The public methods take the base class's syncRoot lock before any database work.
 * Each method that runs a command opens the connection with ReopenConnection and calls
 * ReleaseState in a finally block, so the activity is released even when the command throws. The
 * public loaders call private Internal helpers, and each helper opens and releases its own
 * activity inside the caller's. A new row's key is read back with GetPersistenceId and passed to
 * Consolidate; later updates and DeleteUnsentAlarm bind PersistenceState.Id as @ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Sql;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.Helpers;

namespace App.Persistence
{
    
    /// <summary>
    /// Performs operation over persistence repository according to alarm activity status. 
    /// </summary>
    internal sealed class AlarmSqlStore : PersistenceBase
    {
        /// <summary>
        /// The SQL texts below take their values only through named parameters. The inserts list no
        /// [ID] column, and after each insert the new key is fetched with GetPersistenceId on the
        /// same command. This statement has no instance filter, so it rewrites every action row in
        /// the old routing status.
        /// </summary>
        private const string UpdateActionsRoutingStatusSql = "UPDATE [AlarmActions]\r\nSET [RoutingStatus] = @RoutingStatusNew\r\nWHERE [RoutingStatus] = @RoutingStatusOld";
        private const string InsertAlarmActionSql = "INSERT INTO [AlarmActions] \r\n    ([IDAlarmInstances], [IDAlarmCategory], [IDBusinessAction], [Transition], [RoutingStatus], [RetryCount], [RetriesLeft], [Timestamp])\r\nVALUES \r\n    (@IDAlarmInstances,  @IDAlarmCategory,  @IDBusinessAction,  @Transition,  @RoutingStatus,  @RetryCount,  @RetriesLeft,  @Timestamp)";
        private const string SelectAlarmActionsSql = "SELECT [ID], [IDAlarmInstances], [IDAlarmCategory], [IDBusinessAction], [Transition], [RoutingStatus], [RetryCount], [RetriesLeft], [Timestamp]\r\nFROM [AlarmActions]\r\nWHERE [IDAlarmInstances] = @IDAlarmInstances";
        /// <summary>
        /// DISTINCT returns each business action id once, however many action rows refer to it.
        /// </summary>
        private const string SelectBusinessActionIdsSql = "SELECT DISTINCT [IDBusinessAction] FROM [AlarmActions]";
        private const string UpdateAlarmActionSql = "UPDATE [AlarmActions]\r\nSET [IDAlarmInstances] = @IDAlarmInstances,\r\n    [IDAlarmCategory]  = @IDAlarmCategory,\r\n    [IDBusinessAction] = @IDBusinessAction,\r\n    [Transition]       = @Transition,\r\n    [RoutingStatus]    = @RoutingStatus,\r\n    [RetryCount]       = @RetryCount,\r\n    [RetriesLeft]      = @RetriesLeft,\r\n    [Timestamp]        = @Timestamp\r\nWHERE [ID] = @ID";
        private const string SelectAlarmsByBeginSql = "SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note], [Priority]\r\nFROM [AlarmInstances]\r\nWHERE ([InstanceBegin] IS NOT NULL AND [InstanceBegin] <= @From1 AND ([InstanceEnd] IS NULL OR [InstanceEnd] >= @From2)) OR ([InstanceBegin] IS NOT NULL AND [InstanceBegin] >= @From3 AND [InstanceBegin] <= @To)";
        private const string PurgeAlarmInstancesSql = "DELETE [AlarmInstances] WHERE [InstanceCreated] <= @To";
        private const string InsertAlarmInstanceSql = "INSERT INTO [AlarmInstances] \r\n    ([ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note], [Priority])\r\nVALUES \r\n    (@ResourceCoordinates,  @InstanceBegin,  @InstanceEnd,  @InstanceCreated,  @Note,  @Priority)";
        /// <summary>
        /// Open means only that no end time is stored; the begin time is not checked.
        /// </summary>
        private const string SelectOpenedAlarmsSql = "SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note], [Priority]\r\nFROM [AlarmInstances]\r\nWHERE [InstanceEnd] IS NULL";
        /// <summary>
        /// Has the same shape as SelectAlarmsByBeginSql but tests InstanceCreated, so the range
        /// applies to when instances were created rather than when they began.
        /// </summary>
        private const string SelectAlarmsByCreationSql = "SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note], [Priority]\r\nFROM [AlarmInstances]\r\nWHERE ([InstanceCreated] <= @From1 AND ([InstanceEnd] IS NULL OR [InstanceEnd] >= @From2)) OR\r\n      ([InstanceCreated] >= @From3 AND [InstanceCreated] <= @To)";
        private const string SelectAlarmInstanceSql = "SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note], [Priority]\r\nFROM [AlarmInstances]\r\nWHERE [ID] = @ID";
        /// <summary>
        /// MIN over an empty table returns a single row that holds NULL, not an empty result.
        /// </summary>
        private const string SelectFirstTimestampSql = "SELECT MIN([InstanceCreated]) FROM [AlarmInstances]";
        /// <summary>
        /// [ResourceCoordinates] is not set here, so the first insert fixes an instance's
        /// coordinates.
        /// </summary>
        private const string UpdateAlarmInstanceSql = "UPDATE [AlarmInstances]\r\nSET [InstanceBegin]   = @InstanceBegin,\r\n    [InstanceEnd]     = @InstanceEnd,\r\n    [InstanceCreated] = @InstanceCreated,\r\n    [Note] = @Note,\r\n    [Priority] = @Priority\r\n WHERE [ID] = @ID";
        private const string InsertAlarmStatusSql = "INSERT INTO [AlarmStatuses] \r\n    ([IDAlarmInstances], [Timestamp], [InternalStatus], [ExternalStatus])\r\nVALUES \r\n    (@IDAlarmInstances,  @Timestamp,  @InternalStatus,  @ExternalStatus)";
        private const string SelectAlarmStatusesSql = "SELECT [ID], [IDAlarmInstances], [Timestamp], [InternalStatus], [ExternalStatus]\r\nFROM [AlarmStatuses]\r\nWHERE [IDAlarmInstances] = @IDAlarmInstances";
        private const string UpdateAlarmStatusSql = "UPDATE [AlarmStatuses]\r\nSET [IDAlarmInstances] = @IDAlarmInstances,\r\n    [Timestamp]        = @Timestamp,\r\n    [InternalStatus]   = @InternalStatus,\r\n    [ExternalStatus]   = @ExternalStatus\r\nWHERE [ID] = @ID";
        private const string DeleteUnsentAlarmSql = "DELETE [UnsentAlarms] WHERE [ID] = @ID";
        private const string DeleteAllUnsentAlarmsSql = "DELETE FROM [UnsentAlarms];";
        private const string InsertUnsentAlarmSql = "INSERT INTO [UnsentAlarms] \r\n    ([BusinessActionId], [AlarmInstanceId], [Timestamp], [BeforeExternal], [BeforeInternal], [AfterExternal], [AfterInternal])\r\nVALUES \r\n    (@BusinessActionId,  @AlarmInstanceId,  @Timestamp,  @BeforeExternal,  @BeforeInternal, @AfterExternal,  @AfterInternal)";
        /// <summary>
        /// Reads the whole table with no filter or ordering.
        /// </summary>
        private const string SelectUnsentAlarmsSql = "SELECT [ID], [BusinessActionId], [AlarmInstanceId], [Timestamp], [BeforeExternal], [BeforeInternal], [AfterExternal], [AfterInternal]\r\nFROM [UnsentAlarms]";

        /// <summary>
        /// These three commands are created on first use, prepared once and then reused with new
        /// parameter values. They keep the connection object that was current when they were
        /// created. They are only used under syncRoot, because their parameter collections are
        /// shared between calls.
        /// </summary>
        private SqlCommand _queryAlarmStatusCommand;
        private SqlCommand _deleteUnsentAlarmCommand;
        private SqlCommand _insertUnsentAlarmCommand;

        /// <summary>
        /// Passes the context to PersistenceBase. Nothing specific to this store is set up here;
        /// the cached commands are built lazily.
        /// </summary>
        public AlarmSqlStore(PersistenceContext context)
            : base(context)
        {
        }

        #region PersistenceBase Members

        /// <summary>
        /// The type of the states used by this store.
        /// </summary>
        protected override Type StateType
        {
            // Every non-null status that this store passes to ReopenConnection and ReleaseState is
            // an AlarmActivityStatus value.
            get { return typeof(AlarmActivityStatus); }
        }

        /// <summary>
        /// The keys required by this store.
        /// </summary>
        protected override IEnumerable<String> RequiredKeys
        {
            get
            {
                // Five keys are read from the string table by fixed index. The indices must match
                // entries in that table.
                return new String[]
                {
                    StringTable.GetString(8239),
                    StringTable.GetString(8264),
                    StringTable.GetString(8289),
                    StringTable.GetString(8318),
                    StringTable.GetString(8345)
                };
            }
        }

        /// <summary>
        /// Retrieves and releases the connection once.
        /// </summary>
        protected override void Initialize()
        {
            // No command runs here. The connection is opened and released once under
            // LoadPendingAlarms during initialization.
            this.ReopenConnection(AlarmActivityStatus.LoadPendingAlarms);
            this.ReleaseState(AlarmActivityStatus.LoadPendingAlarms);
        }

        public override void OnInitialized()
        {
            // The consistency command runs once after initialization. CheckDataConsistency catches
            // and traces its own exceptions, so a failure there does not stop start-up.
            this.CheckDataConsistency();
        }

        #endregion

        /// <summary>
        /// Creates a new status on the given alarm instance and stores it.
        /// </summary>
        /// <param name="instance">The alarm instance.</param>
        public void RecordNewStatus(AlarmInstance instance)
        {
            // The new status always has Visible as its internal state, Unknown as its external
            // state and the local clock time, whatever the instance's previous status was.
            AlarmStatus status = instance.CreateStatus(new AlarmValue(AlarmInternalState.Visible, ResourceExternalState.Unknown), DateTime.Now);
            // Calls the internal saver under syncRoot, as SaveAlarmStatus does.
            lock (syncRoot)
            {
                // The private saver catches a SqlException, traces it as a warning and does not
                // rethrow it. A failed write therefore returns normally, and only the status's
                // persistence state shows whether the row exists.
                this.SaveAlarmStatusInternal(new AlarmStatusPersistenceItem(Manager.AlarmComputer, status));
            }
        }

        /// <summary>
        /// Return the list of alarm actions related to specified alarm instance.
        /// </summary>
        /// <param name="instanceId">The alarm instance identifier.</param>
        /// <returns>The list of alarm actions found on persistence station.</returns>
        public List<AlarmActionPersistenceItem> LoadAlarmActions(int instanceId)
        {
            // The lock stops this read from interleaving with saves or routing-status updates that
            // use the same connection field.
            lock (syncRoot)
            {
                return this.LoadAlarmActionsInternal(instanceId);
            }
        }

        /// <summary>
        /// Sets the routing status of the alarm actions in progress, succeeded or awaiting retry to the given outcome.
        /// </summary>
        /// <param name="outcome">The final outcome to set.</param>
        public void CloseAllOpenedActions(ActionOutcome outcome)
        {
            lock (syncRoot)
            {
                // These are three separate UPDATE statements over all instances, with no
                // transaction around them. If one throws, the earlier ones have already taken
                // effect, the later ones do not run, and the exception reaches the caller. For
                // example, with outcome Success: InProgress rows become Success, Success rows are
                // rewritten unchanged, and FailedRetry rows become Success. All three groups end
                // in the given outcome.
                CloseOpenedAlarmActionsInternal(ActionOutcome.InProgress, outcome);
                CloseOpenedAlarmActionsInternal(ActionOutcome.Success, outcome);
                CloseOpenedAlarmActionsInternal(ActionOutcome.FailedRetry, outcome);
            }
        }

        /// <summary>
        /// Deletes all the unsent alarms.
        /// </summary>
        public void ClearUnsentAlarms()
        {
            lock (syncRoot)
            {
                // Any exception is traced as an error and swallowed, so the caller gets no sign
                // that the table was left unchanged.
                try
                {
                    this.ReopenConnection(AlarmActivityStatus.DeleteUnsentAlarm);

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        // Deletes every row of UnsentAlarms, including rows already read by
                        // LoadPendingAlarmStates and not yet deleted one by one.
                        cmd.CommandText = DeleteAllUnsentAlarmsSql;
                        cmd.Connection = connection;

                        // Execute the query and get rows affected
                        Int32 rowsAffected = cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception exc)
                {
                    Tracer.Trace(
                        TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this,
                        StringTable.GetString(896), null, StringTable.GetString(945),
                        exc);
                }
                finally
                {
                    // The release passes null rather than the status given to ReopenConnection, as
                    // InsertUnsentAlarm and DeleteUnsentAlarm also do. The base class decides what
                    // null means.
                    this.ReleaseState(null);
                }
            }
        }

        /// <summary>
        /// Checks the consistency of the stored alarm data.
        /// </summary>
        public void CheckDataConsistency()
        {
            lock (syncRoot)
            {
                try
                {
                    this.ReopenConnection(AlarmActivityStatus.ConsinstencyCheck);

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        // The command text comes from the string table and runs as a non-query.
                        // Only its affected-row count is used.
                        cmd.CommandText = StringTable.GetString(1018);
                        cmd.Connection = connection;

                        Int32 affectedRows = cmd.ExecuteNonQuery();
                        // A positive count is logged with the count as the only format argument.
                        // Zero affected rows logs nothing.
                        if (affectedRows > 0)
                            LogInfo(StringTable.GetString(1288), new object[] { affectedRows });
                    }
                }
                catch (Exception exc)
                {
                    // The exception is traced as an error and not rethrown. The finally still
                    // releases the consistency-check activity.
                    Tracer.Trace(
                        TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this,
                        StringTable.GetString(1422), null, StringTable.GetString(1459),
                        exc);
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.ConsinstencyCheck);
                }
            }
        }

        /// <summary>
        /// Loads and return the alarm instance with given id. If not found, returns null.
        /// </summary>
        /// <param name="instanceId">The alarm instance identifier.</param>
        /// <returns>The alarm instance with given id. If not found, returns null.</returns>
        public AlarmInstance LoadAlarmInstance(int instanceId)
        {
            lock (syncRoot)
            {
                // First load instance
                AlarmInstance result = this.LoadAlarmInstanceInternal(instanceId);
                // A missing instance returns null before any status or action query runs.
                if (result == null)
                    return null;

                // Then its statuses
                this.LoadAlarmStatusesInternal(result);
                // Each of the three helpers opens and releases its own activity. The lock held
                // here keeps other store operations from running between the steps, so the
                // instance, its statuses and its actions are read together.
                result.ActionsTaken.AddRange(this.LoadAlarmActionsInternal(instanceId));

                return result;
            }
        }

        /// <summary>
        /// Loads the alarm instances within the given range.
        /// </summary>
        /// <returns>
        /// The list of loaded alarm instances.
        /// </returns>
        public List<AlarmInstance> LoadHistoricalAlarms(ref DateTime minCreatedDateTime, DateTime limitDateTime, 
            HistoricalAlarmQueryType queryType, HistoricalAlarmQueryLevel queryLevel,
            ICollection<ResourceCoordinates> resourcesToInclude)
        {
            lock (syncRoot)
            {
                try
                {
                    // Uses the same activity status as LoadOpenedAlarms.
                    this.ReopenConnection(AlarmActivityStatus.LoadOpenedAlarmInstances);

                    List<AlarmInstance> result = new List<AlarmInstance>();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;

                        switch (queryType)
                        {
                            case HistoricalAlarmQueryType.AlarmRange:
                                cmd.CommandText = SelectAlarmsByBeginSql;
                                break;

                            case HistoricalAlarmQueryType.CreationRange:
                                cmd.CommandText = SelectAlarmsByCreationSql;
                                break;
                        }

                        // The same lower bound is bound three times because the SQL names @From1,
                        // @From2 and @From3 separately. Both query texts use the same four
                        // parameter names, so one binding serves either query type.
                        cmd.Parameters.Add("@From1", SqlDbType.DateTime).Value = ValueConverter.NullIfMinimum(minCreatedDateTime);
                        cmd.Parameters.Add("@From2", SqlDbType.DateTime).Value = ValueConverter.NullIfMinimum(minCreatedDateTime);
                        cmd.Parameters.Add("@From3", SqlDbType.DateTime).Value = ValueConverter.NullIfMinimum(minCreatedDateTime);
                        cmd.Parameters.Add("@To", SqlDbType.DateTime).Value = ValueConverter.NullIfMaximum(limitDateTime);

                        // The reader stays open while LoadAlarmStatusesInternal runs another query
                        // for each row on the same connection field.
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                ResourceCoordinates instanceCoords = ResourceCoordinates.Parse(ValueConverter.ToStringOrNull(dr["ResourceCoordinates"]));
                                // Resources are filtered in memory after the rows are read. A null
                                // collection keeps every row, and an empty collection keeps none.
                                if(resourcesToInclude != null)
                                {
                                    if (!resourcesToInclude.Contains(instanceCoords))
                                        continue;
                                }
                                
                                // The stored coordinate string is parsed and converted with
                                // AlarmCoordinatesHelper.ToAlarm before the instance is built.
                                AlarmInstance instance = new AlarmInstance(Manager.AlarmComputer, AlarmCoordinatesHelper.ToAlarm(instanceCoords));
                                instance.PersistenceState.Consolidate(ValueConverter.ToIntOrMinusOne(dr["ID"]));
                                instance.Created = ValueConverter.ToDateTime(dr["InstanceCreated"]);
                                instance.End = ValueConverter.ToDateTimeOrNull(dr["InstanceEnd"]);
                                instance.Begin = ValueConverter.ToDateTimeOrNull(dr["InstanceBegin"]);
                                instance.Note = ValueConverter.ToStringOrNull(dr["Note"]);
                                // 100 is the default passed to the priority conversion.
                                // SaveAlarmInstance stores a null priority as DBNull.
                                instance.Priority = ValueConverter.ToShortOrDefault(dr["Priority"], 100);

                                // Statuses are read only at the AlarmStatus level, with one extra
                                // query per kept row.
                                if (queryLevel == HistoricalAlarmQueryLevel.AlarmStatus)
                                    this.LoadAlarmStatusesInternal(instance);
                                result.Add(instance);

                                // The ref bound moves down to the earliest creation time among the
                                // kept rows; the query itself already used the original value.
                                // Passing 10:00 with kept rows created at 08:00 and 11:00 returns
                                // 08:00. Rows skipped by the resource filter do not count. Rows
                                // removed later for having no status do count, because this update
                                // happens before RemoveAll.
                                if (minCreatedDateTime > instance.Created)
                                    minCreatedDateTime = instance.Created;
                            }

                            // If required only elements whit a status is loaded
                            if(queryLevel == HistoricalAlarmQueryLevel.AlarmStatus)
                                result.RemoveAll(i => i.LastStatus == null);

                            // At levels other than AlarmStatus, the list is returned without the
                            // status filter.
                            return result;
                        }
                    }
                }
                finally
                {
                    // There is no catch, so a failed query or conversion reaches the caller after
                    // the activity is released.
                    this.ReleaseState(AlarmActivityStatus.LoadOpenedAlarmInstances);
                }
            }
        }

        /// <summary>
        /// Loads all opened alarm instances (whose End property is null) on station and fills its Statuses collection.
        /// </summary>
        public List<AlarmInstance> LoadOpenedAlarms()
        {
            lock (syncRoot)
            {
                try
                {
                    this.ReopenConnection(AlarmActivityStatus.LoadOpenedAlarmInstances);

                    List<AlarmInstance> result = new List<AlarmInstance>();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = SelectOpenedAlarmsSql;

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                ResourceCoordinates instanceCoords = ResourceCoordinates.Parse(ValueConverter.ToStringOrNull(dr["ResourceCoordinates"]));
                                // Only the coordinates and row ID are set. Created, Begin, End,
                                // Note and Priority keep whatever values the constructor gives,
                                // unlike in LoadHistoricalAlarms.
                                AlarmInstance instance = new AlarmInstance(Manager.AlarmComputer, AlarmCoordinatesHelper.ToAlarm(instanceCoords));
                                instance.PersistenceState.Consolidate(ValueConverter.ToIntOrMinusOne(dr["ID"]));
                                // Statuses are always loaded here, with one query per open row
                                // while the outer reader is still open.
                                this.LoadAlarmStatusesInternal(instance);
                                result.Add(instance);   
                            }

                            // Only elements whit a status is loaded
                            result.RemoveAll(i => i.LastStatus == null);

                            return result;
                        }
                    }
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.LoadOpenedAlarmInstances);
                }
            }
        }

        /// <summary>
        /// Re-reads the instance's statuses. The helper skips any row whose ID the instance already
        /// holds, so repeated calls add only the rows written since the last load.
        /// </summary>
        public void RefreshAlarmStatuses(AlarmInstance instance)
        {
            // Runs under syncRoot, like the other public loaders.
            lock (syncRoot)
            {
                this.LoadAlarmStatusesInternal(instance);
            }
        }

        public List<Int32> LoadBusinessActionIds()
        {
            lock (syncRoot)
            {
                try
                {
                    List<Int32> actionIds = new List<Int32>();
                    this.ReopenConnection(AlarmActivityStatus.LoadBusinessActionIds);
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = SelectBusinessActionIdsSql;
                        cmd.Connection = connection;

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                                actionIds.Add(dr.GetInt32(0));
                            
                            return actionIds;
                        }
                    }
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.LoadBusinessActionIds);
                }
            }
        }

        /// <summary>
        /// Loads the alarm statuses related with given alarm instance into the instance.
        /// </summary>
        /// <param name="instance">The alarm instance.</param>
        private void LoadAlarmStatusesInternal(AlarmInstance instance)
        {
            // This helper takes no lock itself; every caller shown holds syncRoot around the call.
            try
            {
                this.ReopenConnection(AlarmActivityStatus.LoadAlarmStatuses);

                // The command is built and prepared on the first call only; later calls just
                // change the parameter value.
                if(!ValueConverter.HasValue(this._queryAlarmStatusCommand))
                {
                    _queryAlarmStatusCommand = new SqlCommand()
                    {
                        Connection = connection,
                        CommandType = CommandType.Text,
                        CommandText = SelectAlarmStatusesSql
                    };

                    _queryAlarmStatusCommand.Parameters.Add("@IDAlarmInstances", SqlDbType.Int);
                    _queryAlarmStatusCommand.Prepare();
                }

                // The query uses whatever ID the instance's persistence state holds, so the
                // instance must have been stored or loaded first to match any rows.
                _queryAlarmStatusCommand.Parameters["@IDAlarmInstances"].Value = instance.PersistenceState.Id;

                using (SqlDataReader dr = _queryAlarmStatusCommand.ExecuteReader())
                {   
                    while (dr.Read())
                    {
                        // A refresh reads the statuses the instance already holds as well; those
                        // are not added again.
                        int statusId = ValueConverter.ToIntOrMinusOne(dr["ID"]);
                        if (instance.Statuses.Exists(s => s.PersistenceState.Id == statusId))
                            continue;

                        // Each column is converted to int and then narrowed to sbyte before the
                        // enum cast. Narrowing keeps only the low eight bits, so stored values
                        // must lie in -128..127; for example, 130 would arrive as -126.
                        AlarmValue alarmValue = new AlarmValue(
                            (AlarmInternalState)(sbyte)ValueConverter.ToIntOrMinusOne(dr["InternalStatus"]),
                            (ResourceExternalState)(sbyte)ValueConverter.ToIntOrMinusOne(dr["ExternalStatus"])
                        );

                        var status = instance.CreateStatus(alarmValue, ValueConverter.ToDateTime(dr["Timestamp"]));
                        // The status is marked with its row ID, so saving it later runs an update
                        // instead of inserting a copy.
                        status.PersistenceState.Consolidate(statusId);
                    }
                }
            }
            finally
            {
                this.ReleaseState(AlarmActivityStatus.LoadAlarmStatuses);
            }
        }

        /// <summary>
        /// Store alarm status on repository.
        /// </summary>
        /// <param name="item">The status item (including id of related instance) to store.</param>
        private void SaveAlarmStatusInternal(AlarmStatusPersistenceItem item)
        {
            // Unlike SaveAlarmInstance and SaveAlarmAction, this does not check whether the item
            // is dirty. Every call writes: an insert for a new item and an update otherwise.
            try
            {
                this.ReopenConnection(AlarmActivityStatus.SaveAlarmStatus);

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = item.PersistenceState.IsNew ? InsertAlarmStatusSql : UpdateAlarmStatusSql;

                    cmd.Parameters.Add("@IDAlarmInstances", SqlDbType.Int).Value = item.InstanceId;
                    cmd.Parameters.Add("@Timestamp", SqlDbType.DateTime).Value = ValueConverter.ToDbDateTime(item.Timestamp, false);
                    cmd.Parameters.Add("@InternalStatus", SqlDbType.SmallInt).Value = item.Internal;
                    cmd.Parameters.Add("@ExternalStatus", SqlDbType.SmallInt).Value = item.External;

                    // @ID is added only for the update, because the insert text has no such
                    // parameter.
                    if (!item.PersistenceState.IsNew)
                        cmd.Parameters.Add("@ID", SqlDbType.Int).Value = item.PersistenceState.Id;

                    int affectedRows = cmd.ExecuteNonQuery();

                    // Only a new item is consolidated, using the key that GetPersistenceId reads
                    // back from the same command.
                    if (item.PersistenceState.IsNew)
                        item.PersistenceState.Consolidate(this.GetPersistenceId(cmd));
                }
            }
            catch (SqlException sqlex)
            {
                // Only SqlException is caught here, and it is traced as a warning with the item as
                // argument. Any other exception propagates after the finally.
                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence),
                    this, StringTable.GetString(10734), new object[] { item }, StringTable.GetString(10837),
                    sqlex);
            }
            finally
            {
                this.ReleaseState(AlarmActivityStatus.SaveAlarmStatus);
            }
        }

        /// <summary>
        /// Saves the alarm instance and its statuses on the database. The method does not save the alarm actions.
        /// </summary>
        /// <param name="instance">The alarm instance to save.</param>
        public void SaveAlarmInstance(AlarmInstancePersistenceItem instance)
        {
            lock (syncRoot)
            {
                // A clean instance returns before the connection is touched. The check runs inside
                // the lock.
                if (!instance.PersistenceState.IsDirty)
                    return;

                try
                {
                    this.ReopenConnection(AlarmActivityStatus.SaveAlarmInstance);

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;

                        cmd.CommandText = instance.PersistenceState.IsNew ? InsertAlarmInstanceSql : UpdateAlarmInstanceSql;

                        // Coordinates are bound only for the insert, because the update statement
                        // does not set them.
                        if(instance.PersistenceState.IsNew)
                            cmd.Parameters.Add("@ResourceCoordinates", SqlDbType.NText).Value = AlarmCoordinatesHelper.ToResource(instance.Coordinates).ToString();

                        cmd.Parameters.Add("@InstanceBegin", SqlDbType.DateTime).Value = ValueConverter.ToDbDateTime(instance.Begin, true);
                        cmd.Parameters.Add("@InstanceEnd", SqlDbType.DateTime).Value = ValueConverter.ToDbDateTime(instance.End, true);
                        cmd.Parameters.Add("@InstanceCreated", SqlDbType.DateTime).Value = ValueConverter.ToDbDateTime(instance.Created, true);
                        // A null note is stored as an empty string, not NULL. A null priority is
                        // stored as DBNull, and the loaders then apply their default of 100.
                        cmd.Parameters.Add("@Note", SqlDbType.NVarChar).Value = instance.Note ?? String.Empty;
                        cmd.Parameters.Add("@Priority", SqlDbType.SmallInt).Value = instance.Priority ?? (object)DBNull.Value;

                        if (!instance.PersistenceState.IsNew)
                            cmd.Parameters.Add("@ID", SqlDbType.Int).Value = instance.PersistenceState.Id;

                        // There is no catch here, so a failed write reaches the caller. A new
                        // instance then stays unconsolidated.
                        cmd.ExecuteNonQuery();

                        if (instance.PersistenceState.IsNew)
                            instance.PersistenceState.Consolidate(this.GetPersistenceId(cmd));
                    }
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.SaveAlarmInstance);
                }
            }
        }

        /// <summary>
        /// Store alarm status on repository.
        /// </summary>
        /// <param name="item">The status item (including id of related instance) to store.</param>
        public void SaveAlarmStatus(AlarmStatusPersistenceItem item)
        {
            lock (syncRoot)
            {
                this.SaveAlarmStatusInternal(item);
            }
        }

        /// <summary>
        /// Saves the alarm instance action on repository.
        /// </summary>
        /// <param name="item">The item to save.</param>
        public void SaveAlarmAction(AlarmActionPersistenceItem item)
        {
            // A null or unchanged item returns before the lock is taken.
            if (item == null || !item.PersistenceState.IsDirty)
                return;

            lock (syncRoot)
            {
                // Every exception, SQL or otherwise, is caught by the empty catch below and
                // discarded without a trace. On failure the item is not consolidated, and the
                // caller is not told.
                try
                {
                    this.ReopenConnection(AlarmActivityStatus.SaveAlarmActions);

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = item.PersistenceState.IsNew ? InsertAlarmActionSql : UpdateAlarmActionSql;

                        cmd.Parameters.Add("@IDAlarmInstances", SqlDbType.Int).Value = item.AlarmInstanceId;
                        // The category may be absent; it is stored as NULL and read back with
                        // ToIntOrNull.
                        cmd.Parameters.Add("@IDAlarmCategory", SqlDbType.Int).Value = item.AlarmCategoryId ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@IDBusinessAction", SqlDbType.Int).Value = item.BusinessActionId;
                        cmd.Parameters.Add("@Transition", SqlDbType.SmallInt).Value = item.TransitionEdge;
                        // The outcome is stored as its short value in RoutingStatus, the column
                        // that CloseOpenedAlarmActionsInternal matches on.
                        cmd.Parameters.Add("@RoutingStatus", SqlDbType.SmallInt).Value = (short)item.Outcome;
                        cmd.Parameters.Add("@RetryCount", SqlDbType.SmallInt).Value = item.RetryCount;
                        cmd.Parameters.Add("@RetriesLeft", SqlDbType.SmallInt).Value = item.RetriesLeft;
                        cmd.Parameters.Add("@Timestamp", SqlDbType.DateTime).Value = item.Timestamp;

                        if (!item.PersistenceState.IsNew)
                            cmd.Parameters.Add("@ID", SqlDbType.Int).Value = item.PersistenceState.Id;

                        int affectedRows = cmd.ExecuteNonQuery();

                        if (item.PersistenceState.IsNew)
                            item.PersistenceState.Consolidate(this.GetPersistenceId(cmd));
                    }
                }
                catch
                {
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.SaveAlarmActions);
                }
            }
        }

        /// <summary>
        /// Stores one pending alarm transition, retrying on failure. Returns the new row ID, or
        /// UnassignedPersistenceId once every attempt has failed.
        /// </summary>
        public int InsertUnsentAlarm(PendingAlarmState item)
        {
            lock (syncRoot)
            {
                // retryCount starts at 5 and drops by one after each failed attempt, and the loop
                // stops at 0. That allows five attempts, each failure followed by a 2-second
                // sleep, about 10 seconds in the worst case, while syncRoot stays held and other
                // store operations wait.
                Int32 retryCount = 5;
                TimeSpan retryTimeSpan = TimeSpan.FromSeconds(2);

                do
                {
                    try
                    {
                        this.ReopenConnection(AlarmActivityStatus.InsertUnsentAlarm);

                        // The insert command is built and prepared once, then reused with new
                        // values on every attempt and every later call.
                        if (!ValueConverter.HasValue(_insertUnsentAlarmCommand))
                        {
                            _insertUnsentAlarmCommand = new SqlCommand()
                            {
                                Connection = connection,
                                CommandType = CommandType.Text,
                                CommandText = InsertUnsentAlarmSql
                            };
                            _insertUnsentAlarmCommand.Parameters.Add("@BusinessActionId", SqlDbType.Int);
                            _insertUnsentAlarmCommand.Parameters.Add("@AlarmInstanceId", SqlDbType.Int);
                            _insertUnsentAlarmCommand.Parameters.Add("@Timestamp", SqlDbType.DateTime);
                            _insertUnsentAlarmCommand.Parameters.Add("@BeforeExternal", SqlDbType.SmallInt);
                            _insertUnsentAlarmCommand.Parameters.Add("@BeforeInternal", SqlDbType.SmallInt);
                            _insertUnsentAlarmCommand.Parameters.Add("@AfterExternal", SqlDbType.SmallInt);
                            _insertUnsentAlarmCommand.Parameters.Add("@AfterInternal", SqlDbType.SmallInt);
                            _insertUnsentAlarmCommand.Prepare();
                        }

                        _insertUnsentAlarmCommand.Parameters["@BusinessActionId"].Value = item.BusinessActionId;
                        _insertUnsentAlarmCommand.Parameters["@AlarmInstanceId"].Value = item.AlarmInstanceId;
                        _insertUnsentAlarmCommand.Parameters["@Timestamp"].Value = item.Timestamp;
                        // The enum states are cast to short for the SmallInt columns.
                        // LoadPendingAlarmStates reverses this through short, sbyte and the enum
                        // type.
                        _insertUnsentAlarmCommand.Parameters["@BeforeExternal"].Value = (short)item.BeforeExternal;
                        _insertUnsentAlarmCommand.Parameters["@BeforeInternal"].Value = (short)item.BeforeInternal;
                        _insertUnsentAlarmCommand.Parameters["@AfterExternal"].Value = (short)item.AfterExternal;
                        _insertUnsentAlarmCommand.Parameters["@AfterInternal"].Value = (short)item.AfterInternal;

                        // Execute the query and get rows affected
                        Int32 rowsAffected = _insertUnsentAlarmCommand.ExecuteNonQuery();

                        // An attempt fails when no row is affected or when no ID comes back. In
                        // the second case the row was already inserted, and the next attempt runs
                        // the insert again.
                        if (rowsAffected > 0)
                        {
                            Int32 id = this.GetPersistenceId(_insertUnsentAlarmCommand);
                            if (id != Integer1BasedPersistenceState.UnassignedPersistenceId)
                            {
                                item.PersistenceState.Consolidate(id);
                                return id;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // The error trace appends the current counter: 5 on the first failure,
                        // down to 1 on the last.
                        Tracer.Trace(
                            TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this,
                            StringTable.GetString(7944), new object[] { item },
                            StringTable.GetString(8031) + retryCount,
                            exc);
                    }
                    finally
                    {
                        this.ReleaseState(null);
                    }

                    --retryCount;
                    // The span is a fixed positive two seconds, so the sleep is 2000 ms.
                    System.Threading.Thread.Sleep((int)DateTimeHelper.Abs(retryTimeSpan).TotalMilliseconds);

                } while (retryCount > 0);

                // The final warning formats its message with the literal 5, not with the counter.
                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), this,
                    StringTable.GetString(7944), new object[] { item },
                    String.Format(StringTable.GetString(8120), 5));

                return Integer1BasedPersistenceState.UnassignedPersistenceId;
            }
        }

        /// <summary>
        /// Deletes by PersistenceState.Id, so the item must have been consolidated by
        /// InsertUnsentAlarm or LoadPendingAlarmStates.
        /// </summary>
        public void DeleteUnsentAlarm(PendingAlarmState item)
        {
            lock (syncRoot)
            {
                // Uses the same five-attempt, 2-second schedule as InsertUnsentAlarm, but only an
                // exception triggers a retry.
                Int32 retryCount = 5;
                TimeSpan retryTimeSpan = TimeSpan.FromSeconds(2);

                do
                {
                    try
                    {
                        this.ReopenConnection(AlarmActivityStatus.DeleteUnsentAlarm);

                        if (!ValueConverter.HasValue(_deleteUnsentAlarmCommand))
                        {
                            _deleteUnsentAlarmCommand = new SqlCommand()
                            {
                                Connection = connection,
                                CommandType = CommandType.Text,
                                CommandText = DeleteUnsentAlarmSql
                            };
                            _deleteUnsentAlarmCommand.Parameters.Add("@ID", SqlDbType.Int);
                            _deleteUnsentAlarmCommand.Prepare();
                        }

                        _deleteUnsentAlarmCommand.Parameters["@ID"].Value = item.PersistenceState.Id;

                        // Execute the query and get rows affected
                        Int32 rowsAffected = _deleteUnsentAlarmCommand.ExecuteNonQuery();

                        // Returns after the command whatever rowsAffected is. Deleting a row that
                        // is already gone counts as success and is not retried.
                        return;
                    }
                    catch (Exception exc)
                    {
                        // The retry counter is passed to the message through String.Format,
                        // counting down from 5.
                        Tracer.Trace(
                            TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this,
                            StringTable.GetString(1622), new object[] { item },
                            String.Format(StringTable.GetString(1697), retryCount), 
                            exc);
                    }
                    finally
                    {
                        this.ReleaseState(null);
                    }

                    --retryCount;
                    System.Threading.Thread.Sleep((int)DateTimeHelper.Abs(retryTimeSpan).TotalMilliseconds);

                } while (retryCount > 0);

                // After the fifth failure, only a warning is traced; the method returns normally
                // and the row stays in the table.
                Tracer.Trace(
                       TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), this,
                       StringTable.GetString(1622), new object[] { item },
                       String.Format(StringTable.GetString(1796), 5));
            }
        }

        public List<PendingAlarmState> LoadPendingAlarmStates()
        {
            lock (syncRoot)
            {
                try
                {
                    List<PendingAlarmState> result = new List<PendingAlarmState>();
                    this.ReopenConnection(AlarmActivityStatus.LoadPendingAlarms);

                    // Create a query to retrieve all unsent alarms
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = SelectUnsentAlarmsSql;
                        cmd.Connection = connection;

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // The four state columns go through short and sbyte before the
                                // enum casts, matching the casts InsertUnsentAlarm used when
                                // storing them.
                                PendingAlarmState item = new PendingAlarmState()
                                {
                                    BusinessActionId = ValueConverter.ToIntOrMinusOne(dr["BusinessActionId"]),
                                    AlarmInstanceId = ValueConverter.ToIntOrMinusOne(dr["AlarmInstanceId"]),
                                    Timestamp = ValueConverter.ToDateTime(dr["Timestamp"]),
                                    BeforeExternal = (ResourceExternalState)(SByte)ValueConverter.ToShort(dr["BeforeExternal"]),
                                    BeforeInternal = (AlarmInternalState)(SByte)ValueConverter.ToShort(dr["BeforeInternal"]),
                                    AfterExternal = (ResourceExternalState)(SByte)ValueConverter.ToShort(dr["AfterExternal"]),
                                    AfterInternal = (AlarmInternalState)(SByte)ValueConverter.ToShort(dr["AfterInternal"])
                                };
                                // The row ID is consolidated so that DeleteUnsentAlarm can remove
                                // this exact row later.
                                item.PersistenceState.Consolidate(ValueConverter.ToIntOrMinusOne(dr["ID"]));

                                result.Add(item);
                            }

                            return result;
                        }
                    }
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.LoadPendingAlarms);
                }
            }
        }

        public void PurgeAlarmInstances(DateTime to)
        {
            lock (syncRoot)
            {
                // When IsAnyStateActive is true, the method returns without deleting anything and
                // gives the caller no sign that the purge was skipped.
                if (IsAnyStateActive)
                    return;

                try
                {
                    this.ReopenConnection(AlarmActivityStatus.PurgeAlarmInstances);
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = PurgeAlarmInstancesSql;
                        cmd.Connection = connection;
                        // The bound is passed as given, without the DateTime conversions used
                        // elsewhere in this store.
                        cmd.Parameters.Add("@To", SqlDbType.DateTime).Value = to;

                        // There is no catch, so a failed delete reaches the caller after the
                        // activity is released.
                        Int32 affectedRows = cmd.ExecuteNonQuery();
                    }
                }
                finally
                {
                    this.ReleaseState(AlarmActivityStatus.PurgeAlarmInstances);
                }
            }
        }

        public DateTime GetFirstTimestamp()
        {
            // The lock covers only the try statement. The fallback return at the end runs after
            // the lock is released.
            lock (syncRoot)
            try
            {
                this.ReopenConnection(AlarmActivityStatus.GetFirstTimestamp);
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = connection;
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = SelectFirstTimestampSql;
                    using (SqlDataReader dr = sqlCmd.ExecuteReader())
                    {
                        // MIN always returns one row, so the first read returns. DateTime.Now is
                        // passed as the second argument to ToDateTime for the empty-table case,
                        // where that row holds NULL.
                        while (dr.Read())
                            return ValueConverter.ToDateTime(dr[0], DateTime.Now);
                    }
                }
            }
            finally
            {
                this.ReleaseState(AlarmActivityStatus.GetFirstTimestamp);
            }

            // Reached only when the reader yields no row at all.
            return DateTime.Now;
        }

        /// <summary>
        /// Loads and return the alarm actions related to eiven altarm instance.
        /// </summary>
        private List<AlarmActionPersistenceItem> LoadAlarmActionsInternal(int instanceId)
        {
            try
            {
                // Opens under LoadAlarmActions. Both LoadAlarmActions and LoadAlarmInstance call
                // this helper while holding syncRoot.
                this.ReopenConnection(AlarmActivityStatus.LoadAlarmActions);

                List<AlarmActionPersistenceItem> alarmActions = new List<AlarmActionPersistenceItem>();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = SelectAlarmActionsSql;
                    cmd.Parameters.Add("@IDAlarmInstances", SqlDbType.Int).Value = instanceId;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // AlarmInstanceId comes from the method argument. The SELECT returns
                            // the column, but the code never reads it.
                            var item = new AlarmActionPersistenceItem(Manager.AlarmComputer)
                            {
                                AlarmInstanceId = instanceId,
                                AlarmCategoryId = ValueConverter.ToIntOrNull(dr["IDAlarmCategory"]),
                                BusinessActionId = ValueConverter.ToIntOrMinusOne(dr["IDBusinessAction"]),
                                TransitionEdge = ValueConverter.ToShort(dr["Transition"]), 
                                Outcome = (ActionOutcome)ValueConverter.ToShort(dr["RoutingStatus"]),
                                RetryCount = ValueConverter.ToShort(dr["RetryCount"]), 
                                RetriesLeft = ValueConverter.ToShort(dr["RetriesLeft"]), 
                                Timestamp = ValueConverter.ToDateTime(dr["Timestamp"])
                            };

                            // Consolidating the row ID makes a later SaveAlarmAction on this item
                            // update the row rather than insert a new one.
                            item.PersistenceState.Consolidate(ValueConverter.ToIntOrMinusOne(dr["ID"]));
                            
                            alarmActions.Add(item);
                        }

                        return alarmActions;
                    }
                }
            }
            finally
            {
                this.ReleaseState(AlarmActivityStatus.LoadAlarmActions);
            }
        }

        /// <summary>
        /// Loads and return the alarm instance with given id. If not found, returns null.
        /// </summary>
        /// <param name="instanceId">The alarm instance identifier.</param>
        /// <returns>The alarm instance with given id. If not found, returns null.</returns>
        private AlarmInstance LoadAlarmInstanceInternal(int instanceId)
        {
            // Stays null when no row matches the ID, which is how LoadAlarmInstance detects a
            // missing instance.
            AlarmInstance result = null;

            try
            {
                this.ReopenConnection(AlarmActivityStatus.LoadAlarmInstance);

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = SelectAlarmInstanceSql;
                    cmd.Parameters.Add("@ID", SqlDbType.Int).Value = instanceId;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // At most one row is expected for an ID. If several came back, the last
                        // one would overwrite the earlier ones.
                        while (dr.Read())
                        {
                            string instanceCoords = ValueConverter.ToStringOrNull(dr["ResourceCoordinates"]);
                            // The stored coordinate string is passed straight to the constructor,
                            // unlike the other loaders, which parse it and convert it with
                            // AlarmCoordinatesHelper.ToAlarm first.
                            result = new AlarmInstance(Manager.AlarmComputer, instanceCoords);
                            result.PersistenceState.Consolidate(instanceId);
                            result.Created = ValueConverter.ToDateTime(dr["InstanceCreated"]);
                            result.End = ValueConverter.ToDateTimeOrNull(dr["InstanceEnd"]);
                            result.Begin = ValueConverter.ToDateTimeOrNull(dr["InstanceBegin"]);
                            result.Note = ValueConverter.ToStringOrNull(dr["Note"]);
                            // Uses the same default priority of 100 as LoadHistoricalAlarms.
                            result.Priority = ValueConverter.ToShortOrDefault(dr["Priority"], 100);
                        }
                    }
                }
            }
            finally
            {
                this.ReleaseState(AlarmActivityStatus.LoadAlarmInstance);
            }

            return result;

        }

        /// <summary>
        /// Sets the routing status of the alarm actions in <paramref name="targetOutcome"/> to <paramref name="finalOutcome"/>.
        /// </summary>
        /// <param name="targetOutcome">the outcome of the actions to update</param>
        /// <param name="finalOutcome">the final outcome to set</param>
        private void CloseOpenedAlarmActionsInternal(ActionOutcome targetOutcome, ActionOutcome finalOutcome)
        {
            // Updates matching rows of every instance, not just one. Exceptions reach
            // CloseAllOpenedActions after the activity is released.
            try
            {
                this.ReopenConnection(AlarmActivityStatus.CloseOpenedAlarmActions);
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = UpdateActionsRoutingStatusSql;
                    sqlCmd.Connection = connection;
                    // Both outcomes are bound as their short values, the same form SaveAlarmAction
                    // writes into RoutingStatus.
                    sqlCmd.Parameters.Add("@RoutingStatusOld", SqlDbType.SmallInt).Value = (short)targetOutcome;
                    sqlCmd.Parameters.Add("@RoutingStatusNew", SqlDbType.SmallInt).Value = (short)finalOutcome;

                    Int32 affectedRows = sqlCmd.ExecuteNonQuery();
                }
            }
            finally
            {
                this.ReleaseState(AlarmActivityStatus.CloseOpenedAlarmActions);
            }
        }
    }
}
