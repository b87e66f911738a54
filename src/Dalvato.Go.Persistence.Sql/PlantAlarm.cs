/*
 * Stores and reads alarm history in SQL Server tables for alarm instances, their statuses, the
 * actions taken on them and alarms still waiting to be sent. Most public methods take the
 * ConnectionSynch lock, call OpenConnection with an AlarmActivityStatus value, run SqlCommand text
 * built from the constants below, and call CloseConnection in a finally block. The Internal
 * helpers open and close the connection the same way but take no lock themselves. Loaders rebuild
 * AlarmInstance objects from rows and then attach statuses and actions through further queries.
 * Savers pick INSERT or UPDATE from the item's PersistenceState and, after an insert, consolidate
 * the item with the identity read back.
 */
using App.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Dalvato.Go.Alarms;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Gestione della persistenza dati degli allarmi.
    /// </summary>
    internal sealed class PlantAlarm : SectionHandler
    {
        #region | Nomi di tabelle e colonne |

        /// <summary>
        /// Read only by LoadOpenedAlarmInstances, which returns an empty list without touching the
        /// database while this is null; the getter is private, so other code can only assign it.
        /// </summary>
        internal CompactSite Configuration { private get; set; }

        protected override IEnumerable<string> TableNames
        {
            // A new array is built on each read. DbProperties is among the five names, although no
            // statement in this class reads or writes that table.
            get { return new[] { "DbProperties", "AlarmActions", "AlarmInstances", "AlarmStatuses", "UnsentAlarms" }; }
        }

        #endregion

        #region | SQL Creation |

        #region [» Constants - AlarmActions «]
        /// <summary>
        /// Run once per old status by InternalCloseOpenedAlarmActions, moving every action row in
        /// one routing status to another in a single statement; RoutingStatus holds an
        /// ActionOutcome cast to short.
        /// </summary>
        private const string AlarmActionsSqlCloseByState = @"UPDATE [AlarmActions]
                 SET [RoutingStatus] = @RoutingStatusNew
               WHERE [RoutingStatus] = @RoutingStatusOld";
        /// <summary>
        /// No ID column is listed, because the server assigns it; SaveAlarmAction reads it back
        /// with GetLastIdentity and gives it to the item's PersistenceState.
        /// </summary>
        private const string AlarmActionsSqlInsert = @"INSERT INTO [AlarmActions] ([IDAlarmInstances], [IDAlarmCategory], [IDBusinessAction], [Transition], [RoutingStatus], [RetryCount], [RetriesLeft], [Timestamp])
                                  VALUES (@IDAlarmInstances,  @IDAlarmCategory,  @IDBusinessAction,  @Transition,  @RoutingStatus,  @RetryCount,  @RetriesLeft,  @Timestamp)";
        /// <summary>
        /// The owning instance ID is the only filter, so every action recorded for that instance is
        /// returned, in no guaranteed order since there is no ORDER BY.
        /// </summary>
        private const string AlarmActionsSqlSelectByAlarmId = @"SELECT [ID], [IDAlarmInstances], [IDAlarmCategory], [IDBusinessAction], [Transition], [RoutingStatus], [RetryCount], [RetriesLeft], [Timestamp]
                FROM [AlarmActions]
               WHERE [IDAlarmInstances] = @IDAlarmInstances";
        /// <summary>
        /// DISTINCT makes each business action ID appear once, however many alarm action rows
        /// reference it.
        /// </summary>
        private const string AlarmActionsSqlSelectDistinctBusinessactionids = "SELECT DISTINCT [IDBusinessAction] FROM [AlarmActions]";
        /// <summary>
        /// Every column is rewritten, including the owning instance, so the item passed to
        /// SaveAlarmAction must carry complete values, not only the changed ones.
        /// </summary>
        private const string AlarmActionsSqlUpdateById = @"UPDATE [AlarmActions]
                 SET [IDAlarmInstances] = @IDAlarmInstances,
                     [IDAlarmCategory]  = @IDAlarmCategory,
                     [IDBusinessAction] = @IDBusinessAction,
                     [Transition]       = @Transition,
                     [RoutingStatus]    = @RoutingStatus,
                     [RetryCount]       = @RetryCount,
                     [RetriesLeft]      = @RetriesLeft,
                     [Timestamp]        = @Timestamp
               WHERE [ID]               = @ID";
        #endregion

        #region [» Constants - AlarmInstances «]
        /// <summary>
        /// ActiveOnly applies the same two windows to InstanceBegin instead of
        /// InstanceCreated. Rows whose InstanceBegin is NULL are never returned.
        /// </summary>
        private const string AlarmInstancesActiveOnlySqlSelectByDates = @"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]
                FROM [AlarmInstances]
               WHERE ([InstanceBegin] IS NOT NULL AND [InstanceBegin] <= @From1 AND ([InstanceEnd] IS NULL OR [InstanceEnd] >= @From2))
                  OR ([InstanceBegin] IS NOT NULL AND [InstanceBegin] >= @From3 AND [InstanceBegin] <= @To)";
        private const string AlarmInstancesSqlDeleteTo = @"DELETE [AlarmInstances]
               WHERE [InstanceCreated] <= @To";
        private const string AlarmInstancesSqlInsert = @"INSERT INTO [AlarmInstances] ([ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note])
                                    VALUES (@ResourceCoordinates,  @InstanceBegin,  @InstanceEnd,  @InstanceCreated,  @Note)";
        /// <summary>
        /// An instance counts as open only while InstanceEnd is NULL; InstanceBegin and
        /// InstanceCreated play no part in this test.
        /// </summary>
        private const string AlarmInstancesSqlSelectActive = @"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]
                FROM [AlarmInstances]
               WHERE [InstanceEnd] IS NULL";
		/// <summary>
		/// Returns instances that overlap the window: the first branch takes those created at or
		/// before the start and still running then (no end, or ended at or after it), the second
		/// those created inside the window. Example with window 10:00 to 12:00: created 09:30 and
		/// ended 10:20 matches the first branch, created 11:00 matches the second, created 09:00
		/// and ended 09:50 matches neither.
		/// </summary>
		private const string AlarmInstancesSqlSelectByDates = @"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]
                FROM [AlarmInstances]
               WHERE ([InstanceCreated] <= @From1 AND ([InstanceEnd] IS NULL OR [InstanceEnd] >= @From2))
                  OR ([InstanceCreated] >= @From3 AND [InstanceCreated] <= @To)";
        /// <summary>
        /// Used by InternalLoadAlarmInstance; the ID is the table key in every other lookup here,
        /// so at most one row is expected.
        /// </summary>
        private const string AlarmInstancesSqlSelectById = @"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]
                FROM [AlarmInstances]
               WHERE [ID] = @ID";
        /// <summary>
        /// MIN over an empty table still returns one row holding NULL, which GetFirstTimestamp
        /// passes to DataHelper.ToDateTime together with DateTime.Now as its second argument.
        /// </summary>
        private const string AlarmInstancesSqlSelectMinCreationDate = "SELECT MIN([InstanceCreated]) FROM [AlarmInstances]";
        private const string AlarmInstancesSqlUpdateById = @"UPDATE [AlarmInstances]
                 SET [InstanceBegin]   = @InstanceBegin,
                     [InstanceEnd]     = @InstanceEnd,
                     [InstanceCreated] = @InstanceCreated,
                     [Note] = @Note
               WHERE [ID] = @ID";
        #endregion

        #region [» Constants - AlarmStatuses «]
        /// <summary>
        /// Both status values are stored as SMALLINT; InternalLoadAlarmInstanceStatus narrows them
        /// through sbyte back to AlarmInternalState and ResourceExternalState.
        /// </summary>
        private const string AlarmStatusesSqlInsert = @"INSERT INTO [AlarmStatuses] ([IDAlarmInstances], [Timestamp], [InternalStatus], [ExternalStatus])
                                   VALUES (@IDAlarmInstances,  @Timestamp,  @InternalStatus,  @ExternalStatus)";
        /// <summary>
        /// Filtered only by owning instance, so every status ever written for the instance comes
        /// back on each load.
        /// </summary>
        private const string AlarmStatusesSqlSelectByAlarmInstanceId = @"SELECT [ID], [IDAlarmInstances], [Timestamp], [InternalStatus], [ExternalStatus]
                FROM [AlarmStatuses]
               WHERE [IDAlarmInstances] = @IDAlarmInstances";
        private const string AlarmStatusesSqlUpdateById = @"UPDATE [AlarmStatuses]
                 SET [IDAlarmInstances] = @IDAlarmInstances,
                     [Timestamp]        = @Timestamp,
                     [InternalStatus]   = @InternalStatus,
                     [ExternalStatus]   = @ExternalStatus
               WHERE [ID] = @ID";
        #endregion

        #region [» Constants - SpikeAlarmInstances «]
        /// <summary>
        /// {0} is filled by string.Format with an int rather than bound as a parameter. DATEDIFF in
        /// seconds counts second boundaries crossed, so an instance created at 10:00:00.900 and
        /// ended at 10:00:01.100 measures 1 second. Only ended instances can match; open ones stay
        /// whatever their age.
        /// </summary>
        private const string SpikeAlarmInstancesSqlDelete = "DELETE FROM [AlarmInstances] WHERE [InstanceEnd] IS NOT NULL AND DATEDIFF (s, [InstanceCreated], [InstanceEnd]) <= {0}";
        #endregion

        #region [» Constants - UnsentAlarms «]
        /// <summary>
        /// The row is identified only by the ID that SavePendingAlarm or LoadPendingAlarms
        /// consolidated into the pending state.
        /// </summary>
        private const string UnsentAlarmsSqlDelete = @"DELETE [UnsentAlarms]
              WHERE [ID] = @ID";
        private const string UnsentAlarmsSqlDeleteAll = "DELETE FROM [UnsentAlarms];";
        /// <summary>
        /// No ID column is listed: the server assigns it and SavePendingAlarm reads it back with
        /// GetLastIdentity.
        /// </summary>
        private const string UnsentAlarmsSqlInsert = @"INSERT INTO [UnsentAlarms] ([BusinessActionId], [AlarmInstanceId], [Timestamp], [BeforeExternal], [BeforeInternal], [AfterExternal], [AfterInternal])
                                  VALUES (@BusinessActionId,  @AlarmInstanceId,  @Timestamp,  @BeforeExternal,  @BeforeInternal,  @AfterExternal,  @AfterInternal)";
        /// <summary>
        /// Reads the whole table with no filter or ordering; LoadPendingAlarms maps every row into
        /// a PendingAlarmState.
        /// </summary>
        private const string UnsentAlarmsSqlSelect = @"SELECT [ID], [BusinessActionId], [AlarmInstanceId], [Timestamp], [BeforeExternal], [BeforeInternal], [AfterExternal], [AfterInternal]
                FROM [UnsentAlarms]";
        #endregion

        #region [» Member »]
        /// <summary>
        /// Cached prepared commands, each built lazily by the one method that uses it and then
        /// reused with only parameter values changed; a command is rebuilt whenever
        /// DataHelper.DisposeIfClosed returns false for it.
        /// </summary>
        private SqlCommand _statusAlarmInstanceCommand;
        private SqlCommand _unsentAlarmDeleteCommand;
        private SqlCommand _unsentAlarmInsertCommand;
        #endregion
        #endregion

        #region | Public methods |

        /// <summary>
        /// Inizializza un oggetto instanza di allarme indicandone la chiusura.
        /// </summary>
        /// <param name="instance">Istanza da chiudere.</param>
        public void CloseAlarmInstance(AlarmInstance instance)
        {
            // Gli stati prevedono close e ack come uniche variabili interne;

            var alarmStatus = instance.CreateStatus(
                new AlarmValue(AlarmInternalState.Acknowledged, ResourceExternalState.None),
                DateTime.Now);

            // The Acknowledged/None status, stamped with local DateTime.Now, is written through
            // InternalSaveAlarmStatus directly; this method takes no lock itself and does not set
            // the instance's End.
            InternalSaveAlarmStatus(new AlarmStatusPersistenceItem(AlarmComputer, alarmStatus));
        }

        /// <summary>
        /// Chiude tutti gli stati di azione aperti sugli allarmi.
        /// </summary>
        /// <param name="closingState">Stato di chiusura.</param>
        public void CloseOpenedAlarmActions(ActionOutcome closingState)
        {
            // The three updates run one after another under a single hold of the lock, with no
            // transaction set on the commands; each opens and closes the connection on its own,
            // and an exception from one stops the ones after it.
            lock (ConnectionSynch)
            {
                // Scheduled, Retrying and Started are the outcomes treated as still open; rows in
                // any other ActionOutcome are left untouched. Example: with closingState X, every
                // Scheduled, Retrying or Started row ends up as X.
                InternalCloseOpenedAlarmActions(closingState, ActionOutcome.Scheduled);
                InternalCloseOpenedAlarmActions(closingState, ActionOutcome.Retrying);
                InternalCloseOpenedAlarmActions(closingState, ActionOutcome.Started);
            }
        }

        /// <summary>
        /// The check consists only of deleting alarm instances that have no status row, the same
        /// instances the loaders drop from their results when statuses are loaded.
        /// </summary>
        public override void ConsistencyCheck()
        {
            DeleteEmptyAlarmInstances();
        }

        /// <summary>
        /// Delete all the pending alarm data.
        /// </summary>
        public void DeleteAllPendingAlarms()
        {
            lock (ConnectionSynch)
            {
                try
                {
                    // Any failure is traced and swallowed, so the caller gets no signal that
                    // UnsentAlarms may still hold rows.
                    OpenConnection(AlarmActivityStatus.DeleteUnsentAlarm);
                    using (var command = new SqlCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandText = UnsentAlarmsSqlDeleteAll;
                        command.Connection = _connection;
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(
                        TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                        this, "DeleteAllPendingAlarms()", null,
                        "Unable to delete all pending alarms.",
                        ex);
                    DebugHelper.Break();
                }
                finally
                {
                    // CloseConnection receives null here rather than the DeleteUnsentAlarm value
                    // passed to OpenConnection, as in the other pending-alarm methods.
                    CloseConnection(null);
                }
            }
        }

        /// <summary>
        /// Deletes every AlarmInstances row that has no matching AlarmStatuses row; failures are
        /// traced and swallowed rather than thrown.
        /// </summary>
        public void DeleteEmptyAlarmInstances()
        {
            lock (ConnectionSynch)
            {
                try
                {
                    OpenConnection(AlarmActivityStatus.ConsinstencyCheck);
                    using (var command = new SqlCommand())
                    {
                        command.CommandType = CommandType.Text;
                        // The subquery counts statuses per instance row, so an instance with one
                        // or more statuses survives and only those with a count of zero are
                        // removed.
                        command.CommandText = @"DELETE [AlarmInstances] 
WHERE (SELECT COUNT(*) FROM [AlarmStatuses] WHERE [AlarmStatuses].IDAlarmInstances = [AlarmInstances].ID) = 0";
                        command.Connection = _connection;
                        var affected = command.ExecuteNonQuery();
                        // Nothing is traced when no instance was removed.
                        if (affected > 0)
                            T("Consistency check. Removed {0} alarm instances that had no status.", affected);
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(
                        TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                        this, "ConsinstencyCheck()", null,
                        "Unable to delete empty alarm instances.",
                        ex);
                    DebugHelper.Break();
                }
                finally
                {
                    // The same activity value is passed to OpenConnection and CloseConnection, the
                    // pairing every method here keeps except the pending-alarm ones.
                    CloseConnection(AlarmActivityStatus.ConsinstencyCheck);
                }
            }
        }

        /// <summary>
        /// Deletes a pending alarm from the store.
        /// </summary>
        /// <param name="pendingAlarmState">State of the pending alarm to delete.</param>
        public void DeletePendingAlarm(PendingAlarmState pendingAlarmState)
        {
            lock (ConnectionSynch)
            {
                // Five attempts in all, two seconds apart. A successful attempt returns from
                // inside try, and the finally still closes the connection. After each failed
                // attempt the counter drops and the thread sleeps while still holding
                // ConnectionSynch, so other calls on this handler wait; the fifth failure also
                // sleeps before the warning, so the worst case blocks for about ten seconds plus
                // the attempts themselves.
                var maxRetries = 5;
                var timeBetween = TimeSpan.FromSeconds(2.0);

                do
                {
                    try
                    {
                        OpenConnection(AlarmActivityStatus.DeleteUnsentAlarm);
                        // When DisposeIfClosed returns true the cached command is reused as it is;
                        // otherwise a new one is built on the current _connection, given its
                        // single parameter and prepared once.
                        if (!DataHelper.DisposeIfClosed(_unsentAlarmDeleteCommand))
                        {
                            _unsentAlarmDeleteCommand = new SqlCommand
                            {
                                Connection = _connection,
                                CommandType = CommandType.Text,
                                CommandText = UnsentAlarmsSqlDelete
                            };
                            _unsentAlarmDeleteCommand.Parameters.Add("@ID", SqlDbType.Int);
                            _unsentAlarmDeleteCommand.Prepare();
                        }
                        _unsentAlarmDeleteCommand.Parameters["@ID"].Value = pendingAlarmState.PersistenceState.Id;
                        _unsentAlarmDeleteCommand.ExecuteNonQuery();
                        return;
                    }
                    catch (Exception ex)
                    {
                        // The count in the message is taken before the decrement, so five failures
                        // report 5, 4, 3, 2 and 1 in turn.
                        Tracer.Trace(
                            TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                            this, "DeletePendingAlarm(PendingAlarmState)", new object[] { pendingAlarmState },
                            "Unable to delete pending alarm. Retries left: " + maxRetries, ex);
                        DebugHelper.Break();
                    }
                    finally
                    {
                        CloseConnection(null);
                    }
                    maxRetries--;
                    // DateTimeHelper.Abs keeps the delay non-negative; with the fixed two seconds
                    // the sleep is 2000 ms.
                    Thread.Sleep((int)DateTimeHelper.Abs(timeBetween).TotalMilliseconds);
                } while (maxRetries > 0);
                // Reached only when all five attempts failed; the message formats the literal 5,
                // while maxRetries is 0 by now.
                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence),
                    this, "DeletePendingAlarm(PendingAlarmState)", new object[] { pendingAlarmState },
                    string.Format("Can't be able to delete a pending alarm state in {0} retries.", 5));
            }
        }

        /// <summary>
        /// Cancella tutti gli spike di allarme storicizzati
        /// </summary>
        public void DeleteSpikeAlarmInstances(TimeSpan spikeWidth)
        {
            // Runs outside both the lock and the try: negative widths are made positive and
            // fractional seconds dropped, so -90.7 s and 90.7 s both give 90 and instances lasting
            // up to 90 DATEDIFF seconds are deleted. A width beyond int.MaxValue seconds makes
            // Convert.ToInt32 throw OverflowException straight to the caller.
            var seconds = Convert.ToInt32(Math.Floor(DateTimeHelper.Abs(spikeWidth).TotalSeconds));

            lock (ConnectionSynch)
            {
                try
                {
                    OpenConnection(AlarmActivityStatus.DeleteAlarmSpikes);
                    using (var command = new SqlCommand())
                    {
                        command.CommandType = CommandType.Text;
                        // The value is an int made non-negative above, so only digits reach the
                        // statement text.
                        command.CommandText = string.Format(SpikeAlarmInstancesSqlDelete, seconds);
                        command.Connection = _connection;
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(
                        TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                        this, "DeleteSpikeAlarmInstances()", null,
                        "Unable to delete spike alarm instances.",
                        ex);
                    DebugHelper.Break();
                }
                finally
                {
                    // Errors are traced and swallowed above, so the caller cannot tell whether any
                    // spike was deleted.
                    CloseConnection(AlarmActivityStatus.DeleteAlarmSpikes);
                }
            }
        }

        public DateTime GetFirstTimestamp()
        {
            // Without braces the lock covers only the try/finally statement; the fallback return
            // after it runs once the lock is released.
            lock (ConnectionSynch)
            try
            {
                OpenConnection(AlarmActivityStatus.GetFirstTimestamp);
                using (var command = new SqlCommand())
                {
                    command.Connection = _connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = AlarmInstancesSqlSelectMinCreationDate;
                    using (var reader = command.ExecuteReader())
                    {
                        // A null reader returns DateTime.Now at once; otherwise the first row
                        // decides the result.
                        if (reader == null)
                            return DateTime.Now;
                        while (reader.Read())
                        {
                            // The body returns on the first row, so the loop never repeats; MIN
                            // always yields a single row.
                            return DataHelper.ToDateTime(reader[0], DateTime.Now);
                        }
                    }
                }
            }
            finally
            {
                // No catch is present, so a failed query reaches the caller after the connection
                // is closed.
                CloseConnection(AlarmActivityStatus.GetFirstTimestamp);
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Takes the lock and delegates; every returned item carries the alarmInstanceId argument
        /// as its AlarmInstanceId.
        /// </summary>
        public List<AlarmActionPersistenceItem> LoadAlarmActions(int alarmInstanceId)
        {
            lock (ConnectionSynch)
            {
                return InternalLoadAlarmActions(alarmInstanceId);
            }
        }

        /// <summary>
        /// Returns null when no row has the ID. Otherwise three queries run under one hold of the
        /// lock, in order: the instance row, its statuses, then its actions, each opening and
        /// closing the connection separately.
        /// </summary>
        public AlarmInstance LoadAlarmInstance(int instanceId)
        {
            lock (ConnectionSynch)
            {
                var instance = InternalLoadAlarmInstance(instanceId);
                if (instance != null)
                {
                    InternalLoadAlarmInstanceStatus(instance);
                    // Actions are appended without any duplicate check; the instance was just
                    // built, so ActionsTaken holds only what was loaded here.
                    instance.ActionsTaken.AddRange(InternalLoadAlarmActions(instanceId));
                }
                return instance;
            }
        }

        /// <summary>
        /// Carica le istanze di allarme relative a un certo periodo di tempo.
        /// </summary>
        /// <param name="from">
        /// Dal quando estrarre le istanze di allarme. Viene
        /// usato il parametro anche per tornare indietro il
        /// valore del timestamp più vecchio trovato.
        /// </param>
        /// <param name="to">Usque quando.</param>
        /// <param name="queryType">Tipologia di periodo temporale.</param>
        /// <param name="queryLevel">Dettaglio delle istanze richieste.</param>
        /// <returns>Collezione di istanze di allarme inerenti un certo periodo.</returns>
        public List<AlarmInstance> LoadAlarmInstances(ref DateTime from, DateTime to, HistoricalAlarmQueryType queryType, HistoricalAlarmQueryLevel queryLevel, ICollection<ResourceCoordinates> coordinates = null)
        {
            lock (ConnectionSynch)
            {
                try
                {
                    OpenConnection(AlarmActivityStatus.LoadOpenedAlarmInstances);

                    var instances = new List<AlarmInstance>();
                    using (var command = new SqlCommand())
                    {
                        command.Connection = _connection;
                        command.CommandType = CommandType.Text;
                        // Only All and ActiveOnly set CommandText; each of their statements has
                        // the same four placeholders bound below.
                        switch (queryType)
                        {
                            case HistoricalAlarmQueryType.All:
                                command.CommandText = AlarmInstancesSqlSelectByDates;
                                break;
                            case HistoricalAlarmQueryType.ActiveOnly:
                                command.CommandText = AlarmInstancesActiveOnlySqlSelectByDates;
                                break;
                        }
                        // The start value is bound to three names because each statement uses it
                        // three times. Every bound date first goes through DataHelper's clamp
                        // helpers, since SqlDbType.DateTime covers a narrower range than DateTime.
                        command.Parameters.Add("@From1", SqlDbType.DateTime).Value = DataHelper.ClampToMinSqlDate(from);
                        command.Parameters.Add("@From2", SqlDbType.DateTime).Value = DataHelper.ClampToMinSqlDate(from);
                        command.Parameters.Add("@From3", SqlDbType.DateTime).Value = DataHelper.ClampToMinSqlDate(from);
                        command.Parameters.Add("@To", SqlDbType.DateTime).Value = DataHelper.ClampToMaxSqlDate(to);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                // Rows are mapped in reader order; the statements have no ORDER
                                // BY, so the returned list has no guaranteed order.
                                while (reader.Read())
                                {
                                    // Create a new instance. We need coordinates to make it.
                                    var instanceCoordinates = ResourceCoordinates.Parse(DataHelper.ToStringOrEmpty(reader["ResourceCoordinates"]));
                                    // A null filter takes every resource; rows filtered out do not move from.
                                    if (coordinates != null && !coordinates.Contains(instanceCoordinates))
                                        continue;
                                    // The stored text goes through ResourceCoordinates.Parse and
                                    // AlarmCoordinatesHelper.ToAlarm before the constructor,
                                    // whereas InternalLoadAlarmInstance passes the stored string
                                    // as it is.
                                    var instance = new AlarmInstance(AlarmComputer, AlarmCoordinatesHelper.ToAlarm(instanceCoordinates));

                                    // Map database row into alarm instance.
                                    instance.PersistenceState.Consolidate(DataHelper.ToInt32(reader["ID"]));
                                    // Created, Begin, End and Note are copied from the row, so
                                    // these instances, unlike the ones from
                                    // LoadOpenedAlarmInstances, carry their stored dates.
                                    instance.Created = DataHelper.ToDateTime(reader["InstanceCreated"]);
                                    instance.Begin = DataHelper.ToNullableDateTime(reader["InstanceBegin"]);
                                    instance.End = DataHelper.ToNullableDateTime(reader["InstanceEnd"]);
                                    instance.Note = DataHelper.ToStringOrEmpty(reader["Note"]);

                                    // If needed: Load statuses.
                                    if (queryLevel == HistoricalAlarmQueryLevel.InstanceAndStatuses)
                                        InternalLoadAlarmInstanceStatus(instance);

                                    // Add instance to collection to be returned.
                                    instances.Add(instance);

                                    // Check if "from" value should be changed.
                                    if (from <= instance.Created) continue;
                                    // Moves from back to the earliest creation time among included
                                    // rows. Example: from is 10:00 and included rows were created
                                    // at 09:30 and 10:15; from ends at 09:30. A row created at or
                                    // after from leaves it alone, so from never moves forward.
                                    from = instance.Created;
                                }
                            }
                        }
                    }
                    // The no-status filter runs only when statuses were loaded; at other levels
                    // LastStatus is not filled here, so nothing is dropped. Instances removed here
                    // may already have lowered from.
                    if (queryLevel == HistoricalAlarmQueryLevel.InstanceAndStatuses)
                        instances.RemoveAll((AlarmInstance i) => i.LastStatus == null);

                    return instances;
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.LoadOpenedAlarmInstances);
                }
            }
        }

        /// <summary>
        /// This calls the internal loader under ConnectionSynch.
        /// </summary>
        public void LoadAlarmInstanceStatuses(AlarmInstance instance)
        {
            lock (ConnectionSynch)
            {
                InternalLoadAlarmInstanceStatus(instance);
            }
        }

        /// <summary>
        /// Cerca gli id delle azioni di business comprese negli allarmi storici già salvati
        /// </summary>
        public List<int> LoadBusinessActionIdsInHistoricalAlarms()
        {
            lock (ConnectionSynch)
            {
                try
                {
                    // No catch is present: a query error reaches the caller after the connection
                    // is closed.
                    var ret = new List<int>();
                    OpenConnection(AlarmActivityStatus.LoadBusinessActionIds);
                    using (var command = new SqlCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandText = AlarmActionsSqlSelectDistinctBusinessactionids;
                        command.Connection = _connection;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader != null && reader.Read())
                            {
                                // GetInt32 is read from the first column with no DBNull check, so
                                // the value must be a non-null int.
                                ret.Add(reader.GetInt32(0));
                            }
                        }
                        command.Dispose();
                        return ret;
                    }
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.LoadBusinessActionIds);
                }
            }
        }

        /// <summary>
        /// Carica tutti gli allarmi validi (non chiusi).
        /// </summary>
        /// <returns>Collezione di allarmi attivi.</returns>
        public List<AlarmInstance> LoadOpenedAlarmInstances()
        {
            lock (ConnectionSynch)
            {
                // No database access happens until Configuration has been assigned.
                if (Configuration == null)
                    return new List<AlarmInstance>();

                try
                {
                    OpenConnection(AlarmActivityStatus.LoadOpenedAlarmInstances);
                    var instances = new List<AlarmInstance>();

                    using (var command = new SqlCommand())
                    {
                        command.Connection = _connection;
                        command.CommandType = CommandType.Text;
                        command.CommandText = AlarmInstancesSqlSelectActive;
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // Only the coordinates and the ID are mapped from the row;
                                    // Created, Begin, End and Note are not read here and keep
                                    // whatever the AlarmInstance constructor gives them.
                                    var instanceCoordinates = ResourceCoordinates.Parse(DataHelper.ToStringOrEmpty(reader["ResourceCoordinates"]));
                                    var instance = new AlarmInstance(AlarmComputer, AlarmCoordinatesHelper.ToAlarm(instanceCoordinates));
                                    instance.PersistenceState.Consolidate(DataHelper.ToInt32(reader["ID"]));

                                    // One status query per open instance, run while the outer
                                    // reader is still open.
                                    InternalLoadAlarmInstanceStatus(instance);
                                    instances.Add(instance);
                                }
                            }
                        }
                    }
                    // Open instances with no stored status are left out; these are the rows
                    // DeleteEmptyAlarmInstances deletes.
                    instances.RemoveAll((AlarmInstance i) => i.LastStatus == null);

                    return instances;
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.LoadOpenedAlarmInstances);
                }
            }
        }

        /// <summary>
        /// Carica gli stati di allarme pendenti dal dato store.
        /// </summary>
        /// <returns>Stati di allarme pendenti.</returns>
        public List<PendingAlarmState> LoadPendingAlarms()
        {
            lock (ConnectionSynch)
            {
                try
                {
                    var list = new List<PendingAlarmState>();
                    // No catch is present: an error here or while reading reaches the caller after
                    // CloseConnection.
                    OpenConnection(AlarmActivityStatus.LoadPendingAlarms);
                    using (var command = new SqlCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandText = UnsentAlarmsSqlSelect;
                        command.Connection = _connection;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Status columns are read as Int16 and narrowed through sbyte
                                // before the enum cast, mirroring SavePendingAlarm, which writes
                                // each enum as short. Example: a stored BeforeInternal of 2
                                // becomes (AlarmInternalState)2.
                                var unsentAlarmsRecord = new PendingAlarmState
                                {
                                    BusinessActionId = DataHelper.ToInt32(reader["BusinessActionId"]),
                                    AlarmInstanceId = DataHelper.ToInt32(reader["AlarmInstanceId"]),
                                    Timestamp = DataHelper.ToDateTime(reader["Timestamp"]),
                                    BeforeExternal = (ResourceExternalState)(sbyte)DataHelper.ToInt16(reader["BeforeExternal"]),
                                    BeforeInternal = (AlarmInternalState)(sbyte)DataHelper.ToInt16(reader["BeforeInternal"]),
                                    AfterExternal = (ResourceExternalState)(sbyte)DataHelper.ToInt16(reader["AfterExternal"]),
                                    AfterInternal = (AlarmInternalState)(sbyte)DataHelper.ToInt16(reader["AfterInternal"])
                                };
                                // Consolidate records the row ID so that DeletePendingAlarm can
                                // later remove this exact row.
                                unsentAlarmsRecord.PersistenceState.Consolidate(DataHelper.ToInt32(reader["ID"]));
                                list.Add(unsentAlarmsRecord);
                            }
                        }
                        command.Dispose();
                        return list;
                    }
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.LoadPendingAlarms);
                }
            }
        }

        /// <summary>
        /// Elimina gli allarmi storici datati fino alla data indicata compresa.
        /// </summary>
        /// <param name="to">Data fino alla quale, compresa, cancellare gli allarmi.</param>
        public void PurgeAlarmInstances(DateTime to)
        {
            lock (ConnectionSynch)
            {
                // When IsThereSomeActivityOtherThanKeepOpen is true the purge is skipped with only
                // a debug break, and the caller is not told.
                if (IsThereSomeActivityOtherThanKeepOpen)
                {
                    DebugHelper.Break();
                    return;
                }
                try
                {
                    OpenConnection(AlarmActivityStatus.PurgeAlarmInstances);
                    using (var command = new SqlCommand())
                    {
                        command.CommandType = CommandType.Text;
                        command.CommandText = AlarmInstancesSqlDeleteTo;
                        command.Connection = _connection;
                        // Unlike LoadAlarmInstances, @To is bound without clamping, so a value
                        // outside the SQL DATETIME range makes the command fail and the exception
                        // reach the caller.
                        command.Parameters.Add("@To", SqlDbType.DateTime).Value = to;
                        command.ExecuteNonQuery();
                    }
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.PurgeAlarmInstances);
                }
            }
        }

        public void SaveAlarmAction(AlarmActionPersistenceItem action)
        {
            // A null or unchanged item is rejected before the lock is taken, with only a debug
            // break to mark it.
            if (action == null || !action.PersistenceState.IsDirty)
            {
                DebugHelper.Break();
                return;
            }
            lock (ConnectionSynch)
            {
                try
                {
                    OpenConnection(AlarmActivityStatus.SaveAlarmActions);
                    using (var command = new SqlCommand())
                    {
                        command.Connection = _connection;
                        command.CommandType = CommandType.Text;
                        // IsNew selects INSERT or UPDATE; @ID is bound only for UPDATE, because
                        // the INSERT text has no such placeholder.
                        command.CommandText = (action.PersistenceState.IsNew ? AlarmActionsSqlInsert : AlarmActionsSqlUpdateById);
                        command.Parameters.Add("@IDAlarmInstances", SqlDbType.Int).Value = action.AlarmInstanceId;
                        // A null category is stored as DBNull; InternalLoadAlarmActions reads it
                        // back with ToNullableInt32.
                        command.Parameters.Add("@IDAlarmCategory", SqlDbType.Int).Value = action.AlarmCategoryId != null ? (object)action.AlarmCategoryId : DBNull.Value;
                        command.Parameters.Add("@IDBusinessAction", SqlDbType.Int).Value = action.BusinessActionId;
                        command.Parameters.Add("@Transition", SqlDbType.SmallInt).Value = action.TransitionEdge;
                        // Outcome is stored as its short value, the same encoding
                        // InternalCloseOpenedAlarmActions matches on.
                        command.Parameters.Add("@RoutingStatus", SqlDbType.SmallInt).Value = (short)action.Outcome;
                        command.Parameters.Add("@RetryCount", SqlDbType.SmallInt).Value = action.RetryCount;
                        command.Parameters.Add("@RetriesLeft", SqlDbType.SmallInt).Value = action.RetriesLeft;
                        command.Parameters.Add("@Timestamp", SqlDbType.DateTime).Value = action.Timestamp;
                        if (!action.PersistenceState.IsNew)
                        {
                            command.Parameters.Add("@ID", SqlDbType.Int).Value = action.PersistenceState.Id;
                        }
                        command.ExecuteNonQuery();
                        if (action.PersistenceState.IsNew)
                        {
                            // GetLastIdentity is called with the same command after
                            // ExecuteNonQuery, and its result becomes the item's ID, so later
                            // saves of this item take the UPDATE path.
                            action.PersistenceState.Consolidate(GetLastIdentity(command));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception is traced and not rethrown. If the insert fails, the action
                    // stays new and a later save inserts it again instead of updating.
                    Tracer.Trace(
                        TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                        this, "SaveAlarmAction(AlarmActionPersistenceItem)", new object[] { action },
                        "Unable to save alarm action.", ex);
                    DebugHelper.Break();
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.SaveAlarmActions);
                }
            }
        }

        public void SaveAlarmInstance(AlarmInstancePersistenceItem instance)
        {
            lock (ConnectionSynch)
            {
                // The dirty check happens inside the lock; a null item throws here, and with no
                // catch in this method SQL errors also reach the caller after the connection is
                // closed.
                if (!instance.PersistenceState.IsDirty)
                    return;
                try
                {
                    OpenConnection(AlarmActivityStatus.SaveAlarmInstance);
                    using (var command = new SqlCommand())
                    {
                        command.Connection = _connection;
                        command.CommandType = CommandType.Text;
                        command.CommandText = (instance.PersistenceState.IsNew ? AlarmInstancesSqlInsert : AlarmInstancesSqlUpdateById);
                        if (instance.PersistenceState.IsNew)
                        {
                            // L'istanza dell’allarme è insostituibile.
                            command.Parameters.Add("@ResourceCoordinates", SqlDbType.NText).Value = AlarmCoordinatesHelper.ToResource(instance.Coordinates).ToString();
                        }
                        // Alcuni campi possono cambiare nel tempo quindi vado in update forzato su ognuno. Yeah!.
                        command.Parameters.Add("@InstanceBegin", SqlDbType.DateTime).Value = DataHelper.ToDbValue(instance.Begin, true);
                        // Begin and End may be null and are passed through DataHelper.ToDbValue
                        // before binding, as Created is.
                        command.Parameters.Add("@InstanceEnd", SqlDbType.DateTime).Value = DataHelper.ToDbValue(instance.End, true);
                        command.Parameters.Add("@InstanceCreated", SqlDbType.DateTime).Value = DataHelper.ToDbValue(instance.Created, true);
                        // A null note is stored as an empty string, so this path never writes NULL
                        // into Note.
                        command.Parameters.Add("@Note", SqlDbType.NVarChar).Value = instance.Note ?? string.Empty;
                        if (!instance.PersistenceState.IsNew)
                        {
                            command.Parameters.Add("@ID", SqlDbType.Int).Value = instance.PersistenceState.Id;
                        }
                        command.ExecuteNonQuery();
                        if (instance.PersistenceState.IsNew)
                        {
                            // As with actions, a new instance takes the identity read back after
                            // the insert and is updated from then on.
                            instance.PersistenceState.Consolidate(GetLastIdentity(command));
                        }
                    }
                }
                finally
                {
                    CloseConnection(AlarmActivityStatus.SaveAlarmInstance);
                }
            }
        }

        /// <summary>
        /// Persiste uno stato di allarme.
        /// </summary>
        /// <param name="status">Stato di allarme da salvare.</param>
        public void SaveAlarmStatus(AlarmStatusPersistenceItem status)
        {
            lock (ConnectionSynch)
            {
                InternalSaveAlarmStatus(status);
            }
        }

        /// <summary>
        /// Saves a pending alarm into the store.
        /// </summary>
        /// <param name="pendingAlarmState">state of the pending alarm to save.</param>
        public int SavePendingAlarm(PendingAlarmState pendingAlarmState)
        {
            lock (ConnectionSynch)
            {
                // Same retry scheme as DeletePendingAlarm: five attempts two seconds apart, all
                // while holding ConnectionSynch.
                var maxRetries = 5;
                var timeBetween = TimeSpan.FromSeconds(2.0);

                do
                {
                    try
                    {
                        OpenConnection(AlarmActivityStatus.InsertUnsentAlarm);
                        // The cached insert command is reused when DisposeIfClosed returns true;
                        // otherwise it is rebuilt on the current _connection with its seven
                        // parameters and prepared once.
                        if (!DataHelper.DisposeIfClosed(_unsentAlarmInsertCommand))
                        {
                            _unsentAlarmInsertCommand = new SqlCommand
                            {
                                Connection = _connection,
                                CommandType = CommandType.Text,
                                CommandText = UnsentAlarmsSqlInsert
                            };
                            _unsentAlarmInsertCommand.Parameters.Add("@BusinessActionId", SqlDbType.Int);
                            _unsentAlarmInsertCommand.Parameters.Add("@AlarmInstanceId", SqlDbType.Int);
                            _unsentAlarmInsertCommand.Parameters.Add("@Timestamp", SqlDbType.DateTime);
                            _unsentAlarmInsertCommand.Parameters.Add("@BeforeExternal", SqlDbType.SmallInt);
                            _unsentAlarmInsertCommand.Parameters.Add("@BeforeInternal", SqlDbType.SmallInt);
                            _unsentAlarmInsertCommand.Parameters.Add("@AfterExternal", SqlDbType.SmallInt);
                            _unsentAlarmInsertCommand.Parameters.Add("@AfterInternal", SqlDbType.SmallInt);
                            _unsentAlarmInsertCommand.Prepare();
                        }
                        _unsentAlarmInsertCommand.Parameters["@BusinessActionId"].Value = pendingAlarmState.BusinessActionId;
                        _unsentAlarmInsertCommand.Parameters["@AlarmInstanceId"].Value = pendingAlarmState.AlarmInstanceId;
                        _unsentAlarmInsertCommand.Parameters["@Timestamp"].Value = pendingAlarmState.Timestamp;
                        // Each enum state is written as short; LoadPendingAlarms reads it back as
                        // Int16 and narrows it through sbyte.
                        _unsentAlarmInsertCommand.Parameters["@BeforeExternal"].Value = (short)pendingAlarmState.BeforeExternal;
                        _unsentAlarmInsertCommand.Parameters["@BeforeInternal"].Value = (short)pendingAlarmState.BeforeInternal;
                        _unsentAlarmInsertCommand.Parameters["@AfterExternal"].Value = (short)pendingAlarmState.AfterExternal;
                        _unsentAlarmInsertCommand.Parameters["@AfterInternal"].Value = (short)pendingAlarmState.AfterInternal;
                        // Success needs both a reported row and an identity other than
                        // UnassignedPersistenceId; otherwise the pass falls through to the
                        // decrement and sleep exactly as an exception would, and the insert runs
                        // again.
                        if (_unsentAlarmInsertCommand.ExecuteNonQuery() > 0)
                        {
                            var unsentAlarmsId = GetLastIdentity(_unsentAlarmInsertCommand);
                            if (unsentAlarmsId != Integer1BasedPersistenceState.UnassignedPersistenceId)
                            {
                                pendingAlarmState.PersistenceState.Consolidate(unsentAlarmsId);
                                return unsentAlarmsId;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace(
                            TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                            this, "InternalSavePendingAlarm(PendingAlarmState)", new object[] { pendingAlarmState },
                            "Unable to save pending alarm. Retries left: " + maxRetries, ex);
                        DebugHelper.Break();
                    }
                    finally
                    {
                        CloseConnection(null);
                    }
                    maxRetries--;
                    Thread.Sleep((int)DateTimeHelper.Abs(timeBetween).TotalMilliseconds);
                } while (maxRetries > 0);

                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence),
                    this, "InternalSavePendingAlarm(PendingAlarmState)", new object[] { pendingAlarmState },
                    string.Format("Can't be able to save a pending alarm state in {0} retries.", 5));
                // After five failed passes the caller gets UnassignedPersistenceId and the pending
                // state is left unconsolidated.
                return Integer1BasedPersistenceState.UnassignedPersistenceId;
            }
        }

        /// <summary>
        /// Checks the connection by opening and closing it under the LoadPendingAlarms activity; no
        /// command runs and no lock is taken here.
        /// </summary>
        protected override void CheckConnection()
        {
            OpenConnection(AlarmActivityStatus.LoadPendingAlarms);
            CloseConnection(AlarmActivityStatus.LoadPendingAlarms);
        }

        #endregion

        #region | Internal methods |

        /// <summary>
        /// Runs one UPDATE moving rows from oldState to newState, while CloseOpenedAlarmActions
        /// holds ConnectionSynch. There is no catch, so an error reaches that caller after the
        /// connection is closed.
        /// </summary>
        private void InternalCloseOpenedAlarmActions(ActionOutcome newState, ActionOutcome oldState)
        {
            try
            {
                OpenConnection(AlarmActivityStatus.CloseOpenedAlarmActions);
                using (var command = new SqlCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = AlarmActionsSqlCloseByState;
                    command.Connection = _connection;
                    command.Parameters.Add("@RoutingStatusNew", SqlDbType.SmallInt).Value = (short)newState;
                    command.Parameters.Add("@RoutingStatusOld", SqlDbType.SmallInt).Value = (short)oldState;
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
            }
            finally
            {
                CloseConnection(AlarmActivityStatus.CloseOpenedAlarmActions);
            }
        }

        /// <summary>
        /// Reads every action row of one instance. AlarmInstanceId comes from the argument, not the
        /// row, which the WHERE clause makes equal; each row ID is consolidated so a later
        /// SaveAlarmAction updates that row in place.
        /// </summary>
        private List<AlarmActionPersistenceItem> InternalLoadAlarmActions(int alarmInstanceId)
        {
            try
            {
                OpenConnection(AlarmActivityStatus.LoadAlarmActions);
                var list = new List<AlarmActionPersistenceItem>();
                using (var command = new SqlCommand())
                {
                    command.Connection = _connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = AlarmActionsSqlSelectByAlarmId;
                    command.Parameters.Add("@IDAlarmInstances", SqlDbType.Int).Value = alarmInstanceId;
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                var item = new AlarmActionPersistenceItem(AlarmComputer)
                                {
                                    AlarmInstanceId = alarmInstanceId,
                                    AlarmCategoryId = DataHelper.ToNullableInt32(reader["IDAlarmCategory"]),
                                    BusinessActionId = DataHelper.ToInt32(reader["IDBusinessAction"]),
                                    TransitionEdge = DataHelper.ToInt16(reader["Transition"]),
                                    Outcome = (ActionOutcome)DataHelper.ToInt16(reader["RoutingStatus"]),
                                    RetryCount = DataHelper.ToInt16(reader["RetryCount"]),
                                    RetriesLeft = DataHelper.ToInt16(reader["RetriesLeft"]),
                                    Timestamp = DataHelper.ToDateTime(reader["Timestamp"])
                                };
                                item.PersistenceState.Consolidate(DataHelper.ToInt32(reader["ID"]));
                                list.Add(item);
                            }
                        }
                    }
                }
                return list;
            }
            finally
            {
                CloseConnection(AlarmActivityStatus.LoadAlarmActions);
            }
        }

        /// <summary>
        /// Returns null when no row matches. The constructor receives the stored coordinates string
        /// unparsed, and Created, End, Begin and Note are copied from the row; statuses and actions
        /// are left to the caller, as LoadAlarmInstance does.
        /// </summary>
        private AlarmInstance InternalLoadAlarmInstance(int instanceId)
        {
            AlarmInstance instance = null;
            try
            {
                OpenConnection(AlarmActivityStatus.LoadAlarmInstance);
                using (var command = new SqlCommand())
                {
                    command.Connection = _connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = AlarmInstancesSqlSelectById;
                    command.Parameters.Add("@ID", SqlDbType.Int).Value = instanceId;
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                var resourceId = DataHelper.ToStringOrEmpty(reader["ResourceCoordinates"]);
                                instance = new AlarmInstance(AlarmComputer, resourceId);
                                instance.PersistenceState.Consolidate(instanceId);
                                instance.Created = DataHelper.ToDateTime(reader["InstanceCreated"]);
                                instance.End = DataHelper.ToNullableDateTime(reader["InstanceEnd"]);
                                instance.Begin = DataHelper.ToNullableDateTime(reader["InstanceBegin"]);
                                instance.Note = DataHelper.ToStringOrEmpty(reader["Note"]);
                            }
                        }
                    }
                }
            }
            finally
            {
                CloseConnection(AlarmActivityStatus.LoadAlarmInstance);
            }
            return instance;
        }
        /// <summary>
        /// Adds an instance's stored statuses to it through CreateStatus, each with the row's own
        /// timestamp. The instance's persistence ID is the only filter value, so the instance must
        /// already hold its database ID. Uses the cached prepared command and takes no lock itself.
        /// </summary>
        private void InternalLoadAlarmInstanceStatus(AlarmInstance alarmInstance)
        {
            try
            {
                OpenConnection(AlarmActivityStatus.LoadAlarmStatuses);
                if (!DataHelper.DisposeIfClosed(_statusAlarmInstanceCommand))
                {
                    _statusAlarmInstanceCommand = new SqlCommand
                    {
                        Connection = _connection,
                        CommandType = CommandType.Text,
                        CommandText = AlarmStatusesSqlSelectByAlarmInstanceId
                    };
                    _statusAlarmInstanceCommand.Parameters.Add("@IDAlarmInstances", SqlDbType.Int);
                    _statusAlarmInstanceCommand.Prepare();
                }
                // Only the parameter value changes between calls; the prepared command and its
                // parameter object are kept.
                _statusAlarmInstanceCommand.Parameters["@IDAlarmInstances"].Value = alarmInstance.PersistenceState.Id;
                using (var reader = _statusAlarmInstanceCommand.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            // Loading an instance that already holds its statuses reads them again;
                            // those are not added twice.
                            var statusId = DataHelper.ToInt32(reader["ID"]);
                            if (alarmInstance.Statuses.Exists(s => s.PersistenceState.Id == statusId))
                                continue;
                            // Status columns are converted to Int32 and narrowed through sbyte
                            // before the enum cast, whereas the pending-alarm loader reads Int16.
                            var value = new AlarmValue((AlarmInternalState)(sbyte)DataHelper.ToInt32(reader["InternalStatus"]),
                                                       (ResourceExternalState)(sbyte)DataHelper.ToInt32(reader["ExternalStatus"]));
                            var alarmStatus = alarmInstance.CreateStatus(value, DataHelper.ToDateTime(reader["Timestamp"]));
                            // Consolidating with the row ID gives the status its stored identity,
                            // as an insert would.
                            alarmStatus.PersistenceState.Consolidate(statusId);
                        }
                    }
                }
            }
            finally
            {
                CloseConnection(AlarmActivityStatus.LoadAlarmStatuses);
            }
        }

        private void InternalSaveAlarmStatus(AlarmStatusPersistenceItem status)
        {
            try
            {
                OpenConnection(AlarmActivityStatus.SaveAlarmStatus);
                using (var command = new SqlCommand())
                {
                    command.Connection = _connection;
                    command.CommandType = CommandType.Text;
                    command.CommandText = (status.PersistenceState.IsNew ? AlarmStatusesSqlInsert : AlarmStatusesSqlUpdateById);
                    command.Parameters.Add("@IDAlarmInstances", SqlDbType.Int).Value = status.InstanceId;
                    command.Parameters.Add("@Timestamp", SqlDbType.DateTime).Value = DataHelper.ToDbValue(status.Timestamp, false);
                    // Internal and External are bound as SMALLINT, the form the status loader
                    // converts back through sbyte.
                    command.Parameters.Add("@InternalStatus", SqlDbType.SmallInt).Value = status.Internal;
                    command.Parameters.Add("@ExternalStatus", SqlDbType.SmallInt).Value = status.External;
                    if (!status.PersistenceState.IsNew)
                    {
                        command.Parameters.Add("@ID", SqlDbType.Int).Value = status.PersistenceState.Id;
                    }
                    command.ExecuteNonQuery();
                    if (status.PersistenceState.IsNew)
                    {
                        status.PersistenceState.Consolidate(GetLastIdentity(command));
                    }
                }
            }
            catch (SqlException ex)
            {
                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence),
                    this, "InternalSaveAlarmStatus(AlarmStatusPersistenceItem)", new object[] { status },
                    "Chance of inconsistent database.", ex);
            }
            finally
            {
                CloseConnection(AlarmActivityStatus.SaveAlarmStatus);
            }
        }
        #endregion

        /// <summary>
        /// Names the enum whose values this class passes to OpenConnection and CloseConnection.
        /// </summary>
        protected override Type ActivityEnumerationType
        {
            get { return typeof(AlarmActivityStatus); }
        }
    }
}
