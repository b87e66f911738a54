/*
 * Reads and writes alarm instances, their status history, their routed actions and a queue of
 * unsent alarm notifications in SQL tables, over the Connection supplied by the PersistenceContext
 * base. All public methods except PersistNewStatus enter the base's SyncRoot monitor before using
 * the connection. Each statement is bracketed by BeginStatement and EndStatement with an
 * AlarmActivityStatus value. The private Core methods take no lock of their own. Their locked
 * public callers, such as GetAlarmInstance and QueryHistoricalAlarms, chain instance, status and
 * action reads under one lock. New rows are inserted without an ID, and the database-assigned
 * identifier is read back with ReadAssignedIdentifier and recorded with
 * PersistenceState.Consolidate; existing rows are updated by ID.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using Ixvoto.AlarmProvider;
using Ixvoto.BusinessObjects;
using Ixvoto.Common;
using Ixvoto.Compact.Business;
using Ixvoto.Compact.Common;
using Ixvoto.Constants;
using Ixvoto.Trace;
using AlarmActivityStatus = Ixvoto.Compact.Persistence.Sql.AlarmActivityStatus;

namespace AlarmPersistence
{
	/// <summary>
	/// Persistence of AlarmActivityStatus.
	/// </summary>
	internal sealed class SqlAlarmActivityStore : PersistenceContext
	{
		#region Constants

		/// <summary>
		/// Despite the delete-style name, this statement deletes nothing. It rewrites RoutingStatus
		/// from one outcome to another on every AlarmActions row that matches, with no filter by
		/// instance. CloseOpenedAlarmActionsCore supplies both values.
		/// </summary>
		private const string DeleteStatusAlarmCommandText =
			"UPDATE [AlarmActions]\r\n" +
			"\t             SET [RoutingStatus] = @RoutingStatusNew\r\n" +
			"               WHERE [RoutingStatus] = @RoutingStatusOld";

		/// <summary>
		/// No ID column is listed, so the database assigns the row ID; SaveAlarmAction reads it
		/// back after executing.
		/// </summary>
		private const string InsertAlarmActionCommandText =
			"INSERT INTO [AlarmActions] ([IDAlarmInstances], [IDAlarmCategory], [IDBusinessAction], [Transition], [RoutingStatus], [RetryCount], [RetriesLeft], [Timestamp])\r\n" +
			"                                  VALUES (@IDAlarmInstances,  @IDAlarmCategory,  @IDBusinessAction,  @Transition,  @RoutingStatus,  @RetryCount,  @RetriesLeft,  @Timestamp)";

		private const string SelectActionsByInstanceIdCommandText =
			"SELECT [ID], [IDAlarmInstances], [IDAlarmCategory], [IDBusinessAction], [Transition], [RoutingStatus], [RetryCount], [RetriesLeft], [Timestamp]\r\n" +
			"                FROM [AlarmActions]\r\n" +
			"               WHERE [IDAlarmInstances] = @IDAlarmInstances";

		private const string SelectBusinessActionIdsCommandText =
			"SELECT DISTINCT [IDBusinessAction] FROM [AlarmActions]";

		private const string UpdateAlarmActionCommandText =
			"UPDATE [AlarmActions]\r\n" +
			"\t             SET [IDAlarmInstances] = @IDAlarmInstances,\r\n" +
			"\t                 [IDAlarmCategory]  = @IDAlarmCategory,\r\n" +
			"                     [IDBusinessAction] = @IDBusinessAction,\r\n" +
			"                     [Transition]       = @Transition,\r\n" +
			"                     [RoutingStatus]    = @RoutingStatus,\r\n" +
			"                     [RetryCount]       = @RetryCount,\r\n" +
			"                     [RetriesLeft]      = @RetriesLeft,\r\n" +
			"                     [Timestamp]        = @Timestamp\r\n" +
			"               WHERE [ID]               = @ID";

		private const string SelectAlarmInstanceByPeriodCommandText =
			"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]\r\n" +
			"                FROM [AlarmInstances]\r\n" +
			"               WHERE ([InstanceBegin] IS NOT NULL AND [InstanceBegin] <= @From1 AND ([InstanceEnd] IS NULL OR [InstanceEnd] >= @From2))\r\n" +
			"                  OR ([InstanceBegin] IS NOT NULL AND [InstanceBegin] >= @From3 AND [InstanceBegin] <= @To)";

		/// <summary>
		/// Deletes by creation time only, whether or not the instance has ended.
		/// </summary>
		private const string PurgeAlarmInstancesCommandText =
			"DELETE [AlarmInstances]\r\n" +
			"               WHERE [InstanceCreated] <= @To";

		private const string InsertAlarmInstanceCommandText =
			"INSERT INTO [AlarmInstances] ([ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note])\r\n" +
			"                                    VALUES (@ResourceCoordinates,  @InstanceBegin,  @InstanceEnd,  @InstanceCreated,  @Note)";

		private const string SelectOpenedInstancesCommandText =
			"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]\r\n" +
			"                FROM [AlarmInstances]\r\n" +
			"               WHERE [InstanceEnd] IS NULL";

		/// <summary>
		/// Same shape as the period query but keyed on InstanceCreated. For From = 10:00 and To =
		/// 12:00, three cases apply. An instance created at 09:00 that ended at 10:30 matches the
		/// first branch. One created at 11:00 matches the second. One created at 09:00 that ended
		/// at 09:45 matches neither.
		/// </summary>
		private const string SelectAlarmInstanceByCreationCommandText =
			"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]\r\n" +
			"                FROM [AlarmInstances]\r\n" +
			"               WHERE ([InstanceCreated] <= @From1 AND ([InstanceEnd] IS NULL OR [InstanceEnd] >= @From2))\r\n" +
			"                  OR ([InstanceCreated] >= @From3 AND [InstanceCreated] <= @To)";

		private const string SelectAlarmInstanceCommandText =
			"SELECT [ID], [ResourceCoordinates], [InstanceBegin], [InstanceEnd], [InstanceCreated], [Note]\r\n" +
			"                FROM [AlarmInstances]\r\n" +
			"               WHERE [ID] = @ID";

		/// <summary>
		/// ResourceCoordinates is not in the SET list, so an instance's coordinates are fixed when
		/// it is inserted.
		/// </summary>
		private const string UpdateAlarmInstanceCommandText =
			"UPDATE [AlarmInstances]\r\n" +
			"\t             SET [InstanceBegin]   = @InstanceBegin,\r\n" +
			"\t                 [InstanceEnd]     = @InstanceEnd,\r\n" +
			"                     [InstanceCreated] = @InstanceCreated,\r\n" +
			"                     [Note] = @Note\r\n" +
			"               WHERE [ID] = @ID";

		/// <summary>
		/// MIN over an empty table still yields one row, holding NULL.
		/// </summary>
		private const string GetFirstTimestampCommandText =
			"SELECT MIN([InstanceCreated]) FROM [AlarmInstances]";

		/// <summary>
		/// Although named as an update, this is an INSERT; PersistStatusCore uses it for statuses
		/// whose persistence state is new.
		/// </summary>
		private const string UpdateAlarmStatusCommandText =
			"INSERT INTO [AlarmStatuses] ([IDAlarmInstances], [Timestamp], [InternalStatus], [ExternalStatus])\r\n" +
			"                                   VALUES (@IDAlarmInstances,  @Timestamp,  @InternalStatus,  @ExternalStatus)";

		private const string SelectAlarmStatusesCommandText =
			"SELECT [ID], [IDAlarmInstances], [Timestamp], [InternalStatus], [ExternalStatus]\r\n" +
			"                FROM [AlarmStatuses]\r\n" +
			"               WHERE [IDAlarmInstances] = @IDAlarmInstances";

		/// <summary>
		/// The UPDATE by ID, used by PersistStatusCore for statuses that are already stored.
		/// </summary>
		private const string UpdateAlarmStatusStatusCommandText =
			"UPDATE [AlarmStatuses]\r\n" +
			"\t             SET [IDAlarmInstances] = @IDAlarmInstances,\r\n" +
			"\t                 [Timestamp]        = @Timestamp,\r\n" +
			"\t                 [InternalStatus]   = @InternalStatus,\r\n" +
			"\t                 [ExternalStatus]   = @ExternalStatus\r\n" +
			"               WHERE [ID] = @ID";

		private const string DeleteUnsentAlarmCommandText =
			"DELETE [UnsentAlarms]\r\n" +
			"              WHERE [ID] = @ID";

		/// <summary>
		/// No WHERE clause: this empties the whole UnsentAlarms table.
		/// </summary>
		private const string DeleteUnsentAlarmsCommandText =
			"DELETE FROM [UnsentAlarms];";

		/// <summary>
		/// {0} is a String.Format placeholder filled by DeleteAlarmSpikes with a whole number of
		/// seconds; it is not a SQL parameter. Only ended instances whose span from creation to end
		/// is at most that many seconds are deleted. DATEDIFF counts the second boundaries crossed,
		/// not elapsed fractions.
		/// </summary>
		private const string DeleteSpikeAlarmsCommandText =
			"DELETE FROM [AlarmInstances] WHERE [InstanceEnd] IS NOT NULL AND DATEDIFF (s, [InstanceCreated], [InstanceEnd]) <= {0}";

		/// <summary>
		/// ID is omitted, so InsertUnsentAlarm reads the assigned identifier back after executing.
		/// </summary>
		private const string InsertUnsentAlarmCommandText =
			"INSERT INTO [UnsentAlarms] ([BusinessActionId], [AlarmInstanceId], [Timestamp], [BeforeExternal], [BeforeInternal], [AfterExternal], [AfterInternal])\r\n" +
			"                                  VALUES (@BusinessActionId,  @AlarmInstanceId,  @Timestamp,  @BeforeExternal,  @BeforeInternal,  @AfterExternal,  @AfterInternal)";

		private const string SelectUnsentAlarmCommandText =
			"SELECT [ID], [BusinessActionId], [AlarmInstanceId], [Timestamp], [BeforeExternal], [BeforeInternal], [AfterExternal], [AfterInternal]\r\n" +
			"                FROM [UnsentAlarms]";

		#endregion


		#region Fields

		/// <summary>
		/// Cached prepared command that selects the statuses of one instance. ReadAlarmStatusesCore
		/// builds it on demand and rebinds only its IDAlarmInstances value on later calls.
		/// </summary>
		private SqlCommand _dropStatusAlarmCommand;
		/// <summary>
		/// Cached prepared single-row delete from UnsentAlarms, used only by
		/// DeleteUnsentAlarmWithRetry.
		/// </summary>
		private SqlCommand _deleteUnsentAlarmCommand;
		/// <summary>
		/// Cached prepared insert into UnsentAlarms, used only by InsertUnsentAlarm.
		/// </summary>
		private SqlCommand _insertUnsentAlarmCommand;
		/// <summary>
		/// Only ever tested for null: GetOpenedAlarmInstances returns an empty list while it is
		/// unset.
		/// </summary>
		private CompactSite _configuration;

		#endregion

		#region Properties

		/// <summary>
		/// Settable from within the assembly, but readable only inside this class because the
		/// getter is private.
		/// </summary>
		internal CompactSite Configuration
		{
			private get { return _configuration; }
			set { _configuration = value; }
		}

		/// <summary>
		/// The type of the values this class passes to BeginStatement and EndStatement.
		/// </summary>
		protected override Type StatusType
		{
			get { return typeof(AlarmActivityStatus); }
		}

		protected override IEnumerable<String> TraceScopeNames
		{
			get
			{
				// The same field-name constants that SaveAlarmInstance uses as its SQL parameter
				// names.
				return new String[] { PersistenceState<Int32>.IdField, ResourcePresenter.CoordinatesFieldName, ResourcePresenter.BeginFieldName, ResourcePresenter.EndFieldName, AlarmInstance.CreatedFieldName };
			}
		}
		#endregion


		#region Methods
		#region Members

		/// <summary>
		/// Builds a Dropped/Forced status on the alarm, stamped with local DateTime.Now, and hands
		/// it to PersistStatusCore. That method inserts or updates depending on whether the
		/// status's persistence state is new.
		/// </summary>
		public void PersistNewStatus(AlarmInstance alarm)
		{
			var status = alarm.CreateStatus(new AlarmValue(AlarmInternalState.Dropped, ResourceExternalState.Forced), DateTime.Now);
			PersistStatusCore(new AlarmStatusPersistenceItem(status));
		}

		/// <summary>
		/// Closes any opened actions of the alarm.
		/// </summary>
		/// <param name="mechanicalValidity">A <see cref="ActionOutcome"/>.</param>
		public void CloseOpenedAlarmActions(ActionOutcome mechanicalValidity)
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// The three UPDATEs run in this fixed order under one lock, each over the whole
				// table. The first moves every row holding mechanicalValidity to PartialSucceeded.
				// The second and third match only rows that still hold mechanicalValidity after
				// the earlier statements. No catch is present, so a SQL error propagates after the
				// lock is released.
				CloseOpenedAlarmActionsCore(mechanicalValidity, ActionOutcome.PartialSucceeded);
				CloseOpenedAlarmActionsCore(mechanicalValidity, ActionOutcome.Failed);
				CloseOpenedAlarmActionsCore(mechanicalValidity, ActionOutcome.Successful);
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public void DeleteAlarmSpikes(TimeSpan maximumLength)
		{
			// The span's absolute value is floored to whole seconds, so 90.7 s and -90.7 s both
			// become 90. Convert.ToInt32 throws OverflowException for a span longer than Int32
			// seconds, before the lock is taken.
			var duration = Convert.ToInt32(Math.Floor(DateTimeHelper.Abs(maximumLength).TotalSeconds));

			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				try
				{
					BeginStatement(AlarmActivityStatus.DeleteAlarmSpikes);
					using (var command = new SqlCommand())
					{
						command.CommandType = System.Data.CommandType.Text;
						// The integer is formatted into the SQL text, so this command is neither
						// prepared nor parameterized.
						command.CommandText = String.Format(DeleteSpikeAlarmsCommandText, duration);
						command.Connection = Connection;
						command.ExecuteNonQuery();
					}
				}
				catch (Exception error)
				{
					// Failures are traced and not rethrown; the caller cannot tell that nothing
					// was deleted.
					Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, DeleteSpikeAlarmsCommandText, null, StringTable.Get(52106), error);
					DebugHelper.Break();
				}
				finally
				{
					EndStatement(AlarmActivityStatus.DeleteAlarmSpikes);
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public void DeleteUnsentAlarm()
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				try
				{
					// The method takes no argument and runs the unfiltered DELETE, clearing every
					// pending alarm at once. DeleteUnsentAlarmWithRetry removes a single row
					// instead.
					BeginStatement(AlarmActivityStatus.DeleteUnsentAlarm);

					using (var command = new SqlCommand())
					{
						command.CommandType = System.Data.CommandType.Text;
						command.CommandText = DeleteUnsentAlarmsCommandText;
						command.Connection = Connection;
						command.ExecuteNonQuery();
					}
				}
				catch (Exception error)
				{
					Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, DeleteUnsentAlarmsCommandText, null, StringTable.Get(52240), error);
					DebugHelper.Break();
				}
				finally
				{
					EndStatement(null);
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public void DeleteUnsentAlarmWithRetry(PendingAlarmState alarm)
		{
			// Allows up to five attempts to delete one UnsentAlarms row by the alarm's persistence
			// ID. SyncRoot stays held throughout, including during the two-second sleeps between
			// attempts.
			var retryCount = 5;
			var retryDelay = TimeSpan.FromSeconds(2);
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				do
				{
					try
					{
						BeginStatement(AlarmActivityStatus.DeleteUnsentAlarm);

						// When SqlHelper.DisposeCommand returns false for the cached command, a
						// new one is built and prepared. Otherwise the existing prepared command
						// is reused with just a new ID value.
						if (!SqlHelper.DisposeCommand(_deleteUnsentAlarmCommand))
						{
							_deleteUnsentAlarmCommand = new SqlCommand();
							_deleteUnsentAlarmCommand.Connection = Connection;
							_deleteUnsentAlarmCommand.CommandType = System.Data.CommandType.Text;
							_deleteUnsentAlarmCommand.CommandText = DeleteUnsentAlarmCommandText;
							var iDAlarmInstancesParameter = _deleteUnsentAlarmCommand.Parameters.Add("ID", System.Data.SqlDbType.Int);
							_deleteUnsentAlarmCommand.Prepare();
						}
						_deleteUnsentAlarmCommand.Parameters["ID"].Value = alarm.PersistenceState.Id;
						var affectedRowCount = _deleteUnsentAlarmCommand.ExecuteNonQuery();

						// Any completed execution counts as success, even when affectedRowCount is
						// zero because no row had that ID.
						return;
					}
					catch (Exception error)
					{
						Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, DeleteUnsentAlarmCommandText, new[] { alarm }, "Retry = " + retryCount, error);
						DebugHelper.Break();
					}
					finally
					{
						EndStatement(null);
					}

					// The sleep follows every failed attempt, including the last. Starting at 5,
					// failures occur at counts 5, 4, 3, 2 and 1, and the loop ends at 0. That is
					// five sleeps, about ten seconds with the lock held, before the fatal trace
					// below.
					retryCount--;
					Thread.Sleep((Int32)DateTimeHelper.Abs(retryDelay).TotalMilliseconds);
				} while (retryCount > 0);
				// The 5 in this message is a literal; it does not follow retryCount's starting
				// value if that is changed.
				Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Fatal, TraceScopes.Persistence), this, DeleteUnsentAlarmCommandText, new[] { alarm }, String.Format(StringTable.Get(52588), 5));
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Reads all the actions currently associated with an alarm.
		/// </summary>
		/// <param name="id">The alarm ID.</param>
		/// <returns>A <see cref="List{T}">List</see> of <see cref="AlarmActionPersistenceItem"/>s.</returns>
		public List<AlarmActionPersistenceItem> GetAlarmActions(Int32 id)
		{
			// Delegates to ReadAlarmActionsCore under SyncRoot; an ID with no stored actions
			// yields an empty list.
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				return ReadAlarmActionsCore(id);
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public AlarmInstance GetAlarmInstance(Int32 instanceId)
		{
			AlarmInstance alarm;
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// Returns null when no row has this ID, and in that case statuses and actions are
				// not read.
				alarm = ReadAlarmInstanceCore(instanceId);
				if (alarm != null)
				{
					ReadAlarmStatusesCore(alarm);
					// Actions are appended to ActionsTaken after the statuses are loaded, all
					// under the same lock.
					alarm.ActionsTaken.AddRange(ReadAlarmActionsCore(instanceId));
				}

				return alarm;
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public List<AlarmInstance> QueryHistoricalAlarms(ref DateTime leastCreationTime, DateTime greatestCreationTime, HistoricalAlarmQueryType alarmQueryType, HistoricalAlarmQueryLevel queryLevel)
		{
			AlarmInstance alarm;
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// The statement is recorded under LoadOpenedAlarmInstances, the same status
				// GetOpenedAlarmInstances uses.
				BeginStatement(AlarmActivityStatus.LoadOpenedAlarmInstances);

				var alarms = new List<AlarmInstance>();

				using (var command = new SqlCommand())
				{
					command.Connection = Connection;
					command.CommandType = System.Data.CommandType.Text;

					// Period filters on InstanceBegin, Creation on InstanceCreated; both queries
					// take the same four parameters.
					switch (alarmQueryType)
					{
						case HistoricalAlarmQueryType.Period:
							{
								command.CommandText = SelectAlarmInstanceByPeriodCommandText;
								break;
							}
						case HistoricalAlarmQueryType.Creation:
							{
								command.CommandText = SelectAlarmInstanceByCreationCommandText;
								break;
							}
					}

					// Both bounds pass through SqlHelper clamping before binding as
					// SqlDbType.DateTime. The lower bound is bound three times, once for each
					// placeholder that compares against it.
					command.Parameters.Add("From1", System.Data.SqlDbType.DateTime).Value = SqlHelper.ClampToSqlMinDate(leastCreationTime);
					command.Parameters.Add("From2", System.Data.SqlDbType.DateTime).Value = SqlHelper.ClampToSqlMinDate(leastCreationTime);
					command.Parameters.Add("From3", System.Data.SqlDbType.DateTime).Value = SqlHelper.ClampToSqlMinDate(leastCreationTime);
					command.Parameters.Add("To", System.Data.SqlDbType.DateTime).Value = SqlHelper.ClampToSqlMaxDate(greatestCreationTime);

					using (var reader = command.ExecuteReader())
					{
						if (reader != null)
						{
							while (reader.Read())
							{
								var coordinates = ResourceCoordinates.Parse(SqlHelper.GetString(reader[StringDataRecordDeserializer.ResourceCoordinates]));
								alarm = new AlarmInstance(AlarmCoordinatesHelper.ToAlarm(coordinates));
								// Consolidate gives the new object its stored row ID, which
								// ReadAlarmStatusesCore then uses as its filter.
								alarm.PersistenceState.Consolidate(SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.IdField]));

								alarm.Created = SqlHelper.ToDateTime(reader[DateTimeDataRecordDeserializer.InstanceCreatedField]);
								alarm.Begin = SqlHelper.GetNullableDateTime(reader[DateTimeDataRecordDeserializer.InstanceBeginField]);
								alarm.End = SqlHelper.GetNullableDateTime(reader[DateTimeDataRecordDeserializer.InstanceEndField]);
								alarm.Note = SqlHelper.GetString(reader[StringDataRecordDeserializer.NoteField]);

								// At Full level each instance's statuses are also read, costing
								// one extra query per row. Actions are never loaded by this
								// method.
								if (queryLevel == HistoricalAlarmQueryLevel.Full)
								{
									ReadAlarmStatusesCore(alarm);
								}

								alarms.Add(alarm);
								// leastCreationTime is passed by ref and lowered to the earliest
								// Created among the results. For example, a query from 10:00 that
								// returns an instance created at 09:30 and still open leaves it at
								// 09:30. If nothing earlier matches, it is unchanged.
								if (leastCreationTime > alarm.Created)
								{
									leastCreationTime = alarm.Created;
								}
							}
						}
					}
				}

				return alarms;
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadOpenedAlarmInstances);
				Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// This method reads through the shared prepared command while holding SyncRoot, like
		/// the other readers.
		/// </summary>
		public void RefreshAlarmInstance(AlarmInstance alarm)
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// Only the status list can grow here; Begin, End, Created, Note and the actions
				// are not reread.
				ReadAlarmStatusesCore(alarm);
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public List<Int32> GetBusinessActionIds()
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// Each business action ID referenced by any stored action appears once, in no
				// guaranteed order since the query has no ORDER BY. An empty table yields an empty
				// list.
				var iDs = new List<Int32>();

				BeginStatement(AlarmActivityStatus.LoadBusinessActionIds);
				using (var selectCommand = new SqlCommand())
				{
					selectCommand.CommandType = System.Data.CommandType.Text;
					selectCommand.CommandText = SelectBusinessActionIdsCommandText;
					selectCommand.Connection = Connection;
					using (var reader = selectCommand.ExecuteReader())
					{
						while (reader != null && reader.Read())
						{
							iDs.Add(reader.GetInt32(0));
						}
					}
					selectCommand.Dispose();
				}

				return iDs;
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadBusinessActionIds);
				Monitor.Exit(lockObject);
			}
		}

		public List<AlarmInstance> GetOpenedAlarmInstances()
		{
			List<AlarmInstance> alarms;
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// With no configuration set, the method returns an empty list without running a
				// query.
				if (Configuration == null) return new List<AlarmInstance>();

				BeginStatement(AlarmActivityStatus.LoadOpenedAlarmInstances);
				alarms = new List<AlarmInstance>();

				using (var command = new SqlCommand())
				{
					command.Connection = Connection;
					command.CommandType = System.Data.CommandType.Text;
					// An instance counts as open when its InstanceEnd is NULL.
					command.CommandText = SelectOpenedInstancesCommandText;

					using (SqlDataReader reader = command.ExecuteReader())
					{
						if (reader != null)
						{
							while (reader.Read())
							{
								var coordinates = ResourceCoordinates.Parse(SqlHelper.GetString(reader[StringDataRecordDeserializer.ResourceCoordinates]));
								var alarm = new AlarmInstance(AlarmCoordinatesHelper.ToAlarm(coordinates));
								// Only coordinates, ID and statuses are loaded for these
								// instances; Created, Begin, End, Note and actions are not read.
								alarm.PersistenceState.Consolidate(SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.IdField]));

								ReadAlarmStatusesCore(alarm);
								alarms.Add(alarm);
							}
						}
					}
				}

				return alarms;
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadOpenedAlarmInstances);
				Monitor.Exit(lockObject);
			}
		}

		public List<PendingAlarmState> GetPendingAlarms()
		{
			List<PendingAlarmState> unsents;
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// Loads the whole UnsentAlarms queue. The four state columns are read as Int16 and
				// cast back to their enum types, mirroring the Int16 casts in InsertUnsentAlarm.
				unsents = new List<PendingAlarmState>();

				BeginStatement(AlarmActivityStatus.LoadPendingAlarms);
				using (var selectCommand = new SqlCommand())
				{
					selectCommand.CommandType = System.Data.CommandType.Text;
					selectCommand.CommandText = SelectUnsentAlarmCommandText;
					selectCommand.Connection = Connection;

					using (var reader = selectCommand.ExecuteReader())
					{
						while (reader != null && reader.Read())
						{
							PendingAlarmState unsent;
							unsents.Add(unsent = new PendingAlarmState
							{
								BusinessActionId = SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.BusinessActionId]),
								AlarmInstanceId = SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.AlarmInstanceId]),
								Timestamp = SqlHelper.ToDateTime(reader[DateTimeDataRecordDeserializer.TimestampField]),
								BeforeExternal = (ResourceExternalState)SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.BeforeExternal]),
								BeforeInternal = (AlarmInternalState)SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.BeforeInternal]),
								AfterExternal = (ResourceExternalState)SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.AfterExternal]),
								AfterInternal = (AlarmInternalState)SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.AfterInternal])
							});
							// The row ID becomes the persistence ID, which
							// DeleteUnsentAlarmWithRetry later binds to remove this row.
							unsent.PersistenceState.Consolidate(SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.IdField]));
						}
					}
				}
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadPendingAlarms);
				Monitor.Exit(lockObject);
			}

			return unsents;
		}

		public void PurgeAlarmInstances(DateTime time)
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// IsPurgingEnabled comes from the base class; when it is false, nothing is deleted
				// and the call returns without an error.
				if (!IsPurgingEnabled)
				{
					DebugHelper.Break();
					return;
				}

				// There is no catch here, so a failing DELETE propagates to the caller after
				// EndStatement and Monitor.Exit have run.
				try
				{
					BeginStatement(AlarmActivityStatus.PurgeAlarmInstances);
					using (var command = new SqlCommand())
					{
						command.CommandType = System.Data.CommandType.Text;
						command.CommandText = PurgeAlarmInstancesCommandText;
						command.Connection = Connection;
						command.Parameters.Add("To", System.Data.SqlDbType.DateTime).Value = time;
						command.ExecuteNonQuery();
					}
				}
				finally
				{
					EndStatement(AlarmActivityStatus.PurgeAlarmInstances);
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public void SaveAlarmAction(AlarmActionPersistenceItem action)
		{
			// A null or unchanged action is ignored before the lock is even taken.
			if (action == null || !action.PersistenceState.IsDirty)
			{
				DebugHelper.Break();
				return;
			}

			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				try
				{
					BeginStatement(AlarmActivityStatus.SaveAlarmActions);
					using (var command = new SqlCommand())
					{
						command.Connection = Connection;
						command.CommandType = System.Data.CommandType.Text;
						// A new persistence state chooses the INSERT. Otherwise the UPDATE by ID
						// is used, which also needs the ID parameter added below.
						command.CommandText = action.PersistenceState.IsNew ?
							InsertAlarmActionCommandText :
							UpdateAlarmActionCommandText;
						command.Parameters.Add("IDAlarmInstances", System.Data.SqlDbType.Int).Value = action.AlarmInstanceId;
						// A null category is sent as DBNull, so the column stores NULL and
						// ReadAlarmActionsCore reads it back as a null Int32.
						command.Parameters.Add("IDAlarmCategory", System.Data.SqlDbType.Int).Value = (Object)action.AlarmCategoryId ?? DBNull.Value;
						command.Parameters.Add("IDBusinessAction", System.Data.SqlDbType.Int).Value = action.BusinessActionId;
						command.Parameters.Add("Transition", System.Data.SqlDbType.SmallInt).Value = action.TransitionEdge;
						// Outcome is stored as its Int16 value. CloseOpenedAlarmActionsCore
						// matches on the same representation, and ReadAlarmActionsCore casts it
						// back.
						command.Parameters.Add("RoutingStatus", System.Data.SqlDbType.SmallInt).Value = (Int16)action.Outcome;
						command.Parameters.Add("RetryCount", System.Data.SqlDbType.SmallInt).Value = action.RetryCount;
						command.Parameters.Add("RetriesLeft", System.Data.SqlDbType.SmallInt).Value = action.RetriesLeft;
						command.Parameters.Add("Timestamp", System.Data.SqlDbType.DateTime).Value = action.Timestamp;
						if (!action.PersistenceState.IsNew)
						{
							command.Parameters.Add("ID", System.Data.SqlDbType.Int).Value = action.PersistenceState.Id;
						}
						var affectedRowCount = command.ExecuteNonQuery();

						if (action.PersistenceState.IsNew)
						{
							// After an insert, the identifier the database assigned is read back
							// and recorded on the item.
							action.PersistenceState.Consolidate(ReadAssignedIdentifier(command));
						}
					}
				}
				catch (Exception error)
				{
					// Errors are traced and not rethrown; this method then leaves the action's
					// persistence state as it was.
					Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, action.PersistenceState.IsNew ? InsertAlarmActionCommandText : UpdateAlarmActionCommandText, new[] { action }, "Cannot write the alarm action.", error);
					DebugHelper.Break();
				}
				finally
				{
					EndStatement(AlarmActivityStatus.SaveAlarmActions);
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public void SaveAlarmInstance(AlarmInstancePersistenceItem alarm)
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				// An unchanged instance returns early, inside the lock, without running any
				// statement.
				if (!alarm.PersistenceState.IsDirty)
				{
					return;
				}

				try
				{
					BeginStatement(AlarmActivityStatus.SaveAlarmInstance);
					using (var command = new SqlCommand())
					{
						command.Connection = Connection;
						command.CommandType = System.Data.CommandType.Text;
						command.CommandText = alarm.PersistenceState.IsNew ?
							InsertAlarmInstanceCommandText :
							UpdateAlarmInstanceCommandText;
						if (alarm.PersistenceState.IsNew)
						{
							// Coordinates are sent only on insert, since the update statement does
							// not set that column.
							command.Parameters.Add(ResourcePresenter.CoordinatesFieldName, System.Data.SqlDbType.NText).Value = AlarmCoordinatesHelper.ToResource(alarm.Coordinates).ToString();
						}
						command.Parameters.Add(ResourcePresenter.BeginFieldName, System.Data.SqlDbType.DateTime).Value = SqlHelper.ToDbValue(alarm.Begin, true);
						command.Parameters.Add(ResourcePresenter.EndFieldName, System.Data.SqlDbType.DateTime).Value = SqlHelper.ToDbValue(alarm.End, true);
						command.Parameters.Add(AlarmInstance.CreatedFieldName, System.Data.SqlDbType.DateTime).Value = SqlHelper.ToDbValue(alarm.Created, true);
						// A null note is stored as an empty string.
						command.Parameters.Add(DataRecordDeserializer.Note, System.Data.SqlDbType.NVarChar).Value = alarm.Note ?? String.Empty;
						if (!alarm.PersistenceState.IsNew)
						{
							command.Parameters.Add(PersistenceState<Int32>.IdField, System.Data.SqlDbType.Int).Value = alarm.PersistenceState.Id;
						}
						// No catch: SQL errors propagate to the caller once both finally blocks
						// have run.
						var affectedRowCount = command.ExecuteNonQuery();

						if (alarm.PersistenceState.IsNew)
						{
							alarm.PersistenceState.Consolidate(ReadAssignedIdentifier(command));
						}
					}
				}
				finally
				{
					EndStatement(AlarmActivityStatus.SaveAlarmInstance);
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public void SaveAlarmStatus(AlarmStatusPersistenceItem status)
		{
			// Locked entry point to PersistStatusCore, which inserts a new status or updates a
			// stored one by ID.
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				PersistStatusCore(status);
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		public Int32 InsertUnsentAlarm(PendingAlarmState unsent)
		{
			// Returns the new row's ID, or UnassignedPersistenceId after five failed attempts.
			// SyncRoot stays held through every attempt and every two-second sleep.
			var retryCount = 5;
			var retryDelay = TimeSpan.FromSeconds(2);
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				do
				{
					try
					{
						BeginStatement(AlarmActivityStatus.InsertUnsentAlarm);

						if (!SqlHelper.DisposeCommand(_insertUnsentAlarmCommand))
						{
							_insertUnsentAlarmCommand = new SqlCommand();
							_insertUnsentAlarmCommand.Connection = Connection;
							_insertUnsentAlarmCommand.CommandType = System.Data.CommandType.Text;
							_insertUnsentAlarmCommand.CommandText = InsertUnsentAlarmCommandText;
							var businessActionIdParameter = _insertUnsentAlarmCommand.Parameters.Add("BusinessActionId", System.Data.SqlDbType.Int);
							var alarmInstanceIdParameter = _insertUnsentAlarmCommand.Parameters.Add("AlarmInstanceId", System.Data.SqlDbType.Int);
							var timestampParameter = _insertUnsentAlarmCommand.Parameters.Add("Timestamp", System.Data.SqlDbType.DateTime);
							var beforeExternalParameter = _insertUnsentAlarmCommand.Parameters.Add("BeforeExternal", System.Data.SqlDbType.SmallInt);
							var beforeInternalParameter = _insertUnsentAlarmCommand.Parameters.Add("BeforeInternal", System.Data.SqlDbType.SmallInt);
							var afterExternalParameter = _insertUnsentAlarmCommand.Parameters.Add("AfterExternal", System.Data.SqlDbType.SmallInt);
							var afterInternalParameter = _insertUnsentAlarmCommand.Parameters.Add("AfterInternal", System.Data.SqlDbType.SmallInt);
							_insertUnsentAlarmCommand.Prepare();
						}
						_insertUnsentAlarmCommand.Parameters["BusinessActionId"].Value = unsent.BusinessActionId;
						_insertUnsentAlarmCommand.Parameters["AlarmInstanceId"].Value = unsent.AlarmInstanceId;
						_insertUnsentAlarmCommand.Parameters["Timestamp"].Value = unsent.Timestamp;
						_insertUnsentAlarmCommand.Parameters["BeforeExternal"].Value = (Int16)unsent.BeforeExternal;
						_insertUnsentAlarmCommand.Parameters["BeforeInternal"].Value = (Int16)unsent.BeforeInternal;
						_insertUnsentAlarmCommand.Parameters["AfterExternal"].Value = (Int16)unsent.AfterExternal;
						_insertUnsentAlarmCommand.Parameters["AfterInternal"].Value = (Int16)unsent.AfterInternal;
						var affectedRowCount = _insertUnsentAlarmCommand.ExecuteNonQuery();

						// An attempt fails, and is retried after the delay, in three cases: no row
						// was affected, the identifier read back is still unassigned, or an
						// exception was thrown.
						if (affectedRowCount > 0)
						{
							var id = ReadAssignedIdentifier(_insertUnsentAlarmCommand);
							if (id != Integer1BasedPersistenceState.UnassignedPersistenceId)
							{
								unsent.PersistenceState.Consolidate(id);
								return id;
							}
						}
					}
					catch (Exception error)
					{
						Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, InsertUnsentAlarmCommandText, new[] { unsent }, "Retry = " + retryCount, error);
						DebugHelper.Break();
					}
					finally
					{
						EndStatement(null);
					}

					retryCount--;
					Thread.Sleep((Int32)DateTimeHelper.Abs(retryDelay).TotalMilliseconds);
				} while (retryCount > 0);
				Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Fatal, TraceScopes.Persistence), this, InsertUnsentAlarmCommandText, new[] { unsent }, String.Format(StringTable.Get(59285), 5));

				// Callers must check for this sentinel; in this case the unsent item's persistence
				// state has not been consolidated.
				return Integer1BasedPersistenceState.UnassignedPersistenceId;
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		protected override void WarmUpPendingAlarms()
		{
			// Opens and closes a LoadPendingAlarms statement without running any SQL and without
			// taking SyncRoot.
			BeginStatement(AlarmActivityStatus.LoadPendingAlarms);
			EndStatement(AlarmActivityStatus.LoadPendingAlarms);
		}

		#endregion


		#region Implementation of AlarmsController

		#region Members

		/// <summary>
		/// Closes any opened actions of the alarm.
		/// </summary>
		/// <param name="mechanicalValidity">A <see cref="ActionOutcome"/>.</param>
		/// <param name="logicalValidity">A <see cref="ActionOutcome"/>.</param>
		private void CloseOpenedAlarmActionsCore(ActionOutcome mechanicalValidity, ActionOutcome logicalValidity)
		{
			try
			{
				// Runs one table-wide UPDATE per call. The caller holds SyncRoot, and exceptions
				// propagate because only a finally block is present.
				BeginStatement(AlarmActivityStatus.CloseOpenedAlarmActions);

				using (var command = new SqlCommand())
				{
					command.CommandType = System.Data.CommandType.Text;
					command.CommandText = DeleteStatusAlarmCommandText;
					command.Connection = Connection;
					// Both values are the Int16 form of ActionOutcome, the same form
					// SaveAlarmAction writes into RoutingStatus.
					command.Parameters.Add("RoutingStatusOld", System.Data.SqlDbType.SmallInt).Value = (Int16)mechanicalValidity;
					command.Parameters.Add("RoutingStatusNew", System.Data.SqlDbType.SmallInt).Value = (Int16)logicalValidity;
					command.ExecuteNonQuery();
				}
			}
			finally
			{
				EndStatement(AlarmActivityStatus.CloseOpenedAlarmActions);
			}
		}

		/// <summary>
		/// Reads all the actions currently associated with an alarm.
		/// </summary>
		/// <param name="alarmInstanceId">The alarm ID.</param>
		/// <returns>A <see cref="List{T}">List</see> of <see cref="AlarmActionPersistenceItem"/>s.</returns>
		private List<AlarmActionPersistenceItem> ReadAlarmActionsCore(Int32 alarmInstanceId)
		{
			try
			{
				// Builds a fresh command on each call; the caller holds SyncRoot.
				BeginStatement(AlarmActivityStatus.LoadAlarmActions);

				var actions = new List<AlarmActionPersistenceItem>();

				using (var command = new SqlCommand())
				{
					command.Connection = Connection;
					command.CommandType = System.Data.CommandType.Text;
					command.CommandText = SelectActionsByInstanceIdCommandText;
					command.Parameters.Add("IDAlarmInstances", System.Data.SqlDbType.Int).Value = alarmInstanceId;
					using (var reader = command.ExecuteReader())
					{
						if (reader != null)
						{
							while (reader.Read())
							{
								AlarmActionPersistenceItem action;
								// AlarmInstanceId is taken from the argument rather than the row;
								// the row's own ID is attached afterwards through Consolidate.
								actions.Add(action = new AlarmActionPersistenceItem
								{
									AlarmInstanceId = alarmInstanceId,
									AlarmCategoryId = SqlHelper.GetNullableInt32(reader[Int32DataRecordDeserializer.AlarmCategoryIdField]),
									BusinessActionId = SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.BusinessActionId]),
									TransitionEdge = SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.TransitionEdgeField]),
									Outcome = (ActionOutcome)SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.MechanicalValidityField]),
									RetryCount = SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.RetryCountField]),
									RetriesLeft = SqlHelper.GetInt16(reader[SByteDataRecordDeserializer.RetriesLeftField]),
									Timestamp = SqlHelper.ToDateTime(reader[DateTimeDataRecordDeserializer.TimestampField])
								});
								action.PersistenceState.Consolidate(SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.IdField]));
							}
						}
					}
				}

				return actions;
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadAlarmActions);
			}
		}

		/// <summary>
		/// Reads the stored state of an alarm instance.
		/// </summary>
		/// <param name="instanceId">The instance ID.</param>
		/// <returns>An <see cref="AlarmInstance"/>, or null.</returns>
		private AlarmInstance ReadAlarmInstanceCore(Int32 instanceId)
		{
			// Stays null when no row matches, which GetAlarmInstance relies on to skip the status
			// and action reads.
			AlarmInstance alarm = null;

			try
			{
				BeginStatement(AlarmActivityStatus.LoadAlarmInstance);

				using (var command = new SqlCommand())
				{
					command.Connection = Connection;
					command.CommandType = System.Data.CommandType.Text;
					command.CommandText = SelectAlarmInstanceCommandText;
					command.Parameters.Add("ID", System.Data.SqlDbType.Int).Value = instanceId;
					using (var reader = command.ExecuteReader())
					{
						if (reader != null)
						{
							// Each row overwrites the alarm, so with several rows the last one
							// wins. The persistence ID comes from the argument rather than the
							// row.
							while (reader.Read())
							{
								var coordinates = ResourceCoordinates.Parse(SqlHelper.GetString(reader[StringDataRecordDeserializer.ResourceCoordinates]));
								// As in the query methods, the stored coordinates are parsed and
								// converted with AlarmCoordinatesHelper.ToAlarm.
								alarm = new AlarmInstance(AlarmCoordinatesHelper.ToAlarm(coordinates));
								alarm.PersistenceState.Consolidate(instanceId);
								alarm.Created = SqlHelper.ToDateTime(reader[DateTimeDataRecordDeserializer.InstanceCreatedField]);
								alarm.End = SqlHelper.GetNullableDateTime(reader[DateTimeDataRecordDeserializer.InstanceEndField]);
								alarm.Begin = SqlHelper.GetNullableDateTime(reader[DateTimeDataRecordDeserializer.InstanceBeginField]);
								alarm.Note = SqlHelper.GetString(reader[StringDataRecordDeserializer.NoteField]);
							}
						}
					}
				}
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadAlarmInstance);
			}

			return alarm;
		}

		/// <summary>
		/// Reads all stored alarm statuses, if any.
		/// </summary>
		/// <param name="alarm">An <see cref="AlarmInstance"/>.</param>
		private void ReadAlarmStatusesCore(AlarmInstance alarm)
		{
			try
			{
				BeginStatement(AlarmActivityStatus.LoadAlarmStatuses);

				// The shared command field is rebuilt and prepared only when
				// SqlHelper.DisposeCommand returns false. Every caller of this method holds
				// SyncRoot, so two threads cannot rebind the field at once.
				if (!SqlHelper.DisposeCommand(_dropStatusAlarmCommand))
				{
					_dropStatusAlarmCommand = new SqlCommand();
					_dropStatusAlarmCommand.Connection = Connection;
					_dropStatusAlarmCommand.CommandType = System.Data.CommandType.Text;
					_dropStatusAlarmCommand.CommandText = SelectAlarmStatusesCommandText;
					var iDAlarmInstancesParameter = _dropStatusAlarmCommand.Parameters.Add("IDAlarmInstances", System.Data.SqlDbType.Int);
					_dropStatusAlarmCommand.Prepare();
				}
				_dropStatusAlarmCommand.Parameters["IDAlarmInstances"].Value = alarm.PersistenceState.Id;
				using (var reader = _dropStatusAlarmCommand.ExecuteReader())
				{
					if (reader != null)
					{
						while (reader.Read())
						{
							// A refresh (RefreshAlarmInstance) reads the statuses the alarm already
							// holds as well; those are not added again.
							var statusId = SqlHelper.GetInt32(reader[Int32DataRecordDeserializer.IdField]);
							if (alarm.Statuses.Exists(s => s.PersistenceState.Id == statusId))
								continue;
							// The state columns are read as Int32 here, while GetPendingAlarms
							// reads its state columns with GetInt16.
							var value = new AlarmValue
							(
								(AlarmInternalState)SqlHelper.GetInt32(reader[SByteDataRecordDeserializer.InternalStatusField]),
								(ResourceExternalState)SqlHelper.GetInt32(reader[SByteDataRecordDeserializer.ExternalStatusField])
							);
							// Each status is created through alarm.CreateStatus with its stored
							// timestamp. It then receives its row ID, which the duplicate check
							// above matches on the next read.
							var status = alarm.CreateStatus(value, SqlHelper.ToDateTime(reader[DateTimeDataRecordDeserializer.TimestampField]));
							status.PersistenceState.Consolidate(statusId);
						}
					}
				}
			}
			finally
			{
				EndStatement(AlarmActivityStatus.LoadAlarmStatuses);
			}
		}

		private void PersistStatusCore(AlarmStatusPersistenceItem status)
		{
			// Takes no lock itself: SaveAlarmStatus enters SyncRoot before calling, while
			// PersistNewStatus calls it directly.
			try
			{
				BeginStatement(AlarmActivityStatus.SaveAlarmStatus);
				using (var command = new SqlCommand())
				{
					command.Connection = Connection;
					command.CommandType = System.Data.CommandType.Text;
					// For a new status this selects the INSERT text (held in
					// UpdateAlarmStatusCommandText). For a stored status it selects the UPDATE
					// keyed by ID.
					command.CommandText = status.PersistenceState.IsNew ?
						UpdateAlarmStatusCommandText :
						UpdateAlarmStatusStatusCommandText;
					command.Parameters.Add("IDAlarmInstances", System.Data.SqlDbType.Int).Value = status.InstanceId;
					command.Parameters.Add("Timestamp", System.Data.SqlDbType.DateTime).Value = SqlHelper.ToDbValue(status.Timestamp, false);
					command.Parameters.Add("InternalStatus", System.Data.SqlDbType.SmallInt).Value = status.Internal;
					command.Parameters.Add("ExternalStatus", System.Data.SqlDbType.SmallInt).Value = status.External;
					if (!status.PersistenceState.IsNew)
					{
						command.Parameters.Add("ID", System.Data.SqlDbType.Int).Value = status.PersistenceState.Id;
					}
					var affectedRowCount = command.ExecuteNonQuery();

					if (status.PersistenceState.IsNew)
					{
						// After an insert, the assigned identifier is read back and recorded on
						// the status.
						status.PersistenceState.Consolidate(ReadAssignedIdentifier(command));
					}
				}
			}
			catch (SqlException error)
			{
				// Only SqlException is caught and traced as fatal. Other exceptions propagate, and
				// a failed insert leaves the status's persistence state unchanged.
				Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Fatal, TraceScopes.Persistence), this, "Cannont write the alarm status {0}", new Object[] { status }, "Possible data profile action.", error);
			}
			finally
			{
				EndStatement(AlarmActivityStatus.SaveAlarmStatus);
			}
		}

		#endregion
		#endregion
		#endregion


		#region Queries

		/// <summary>
		/// Like the other public members, this query runs while holding SyncRoot, so it does not
		/// overlap a statement issued by another thread on the same connection.
		/// </summary>
		public DateTime GetFirstTimestamp()
		{
			Object lockObject;
			Monitor.Enter(lockObject = SyncRoot);
			try
			{
				BeginStatement(AlarmActivityStatus.GetFirstTimestamp);

				using (var command = new SqlCommand())
				{
					command.Connection = Connection;
					command.CommandType = System.Data.CommandType.Text;
					command.CommandText = GetFirstTimestampCommandText;
					using (var reader = command.ExecuteReader())
					{
						if (reader != null)
						{
							while (reader.Read())
							{
								// Returns from inside the loop, so only the first row is used.
								// DateTime.Now is passed as SqlHelper.ToDateTime's second
								// argument.
								return SqlHelper.ToDateTime(reader[0], DateTime.Now);
							}
						}
					}
				}
			}
			finally
			{
				EndStatement(AlarmActivityStatus.GetFirstTimestamp);
				Monitor.Exit(lockObject);
			}

			// Reached only when the reader yields no row at all.
			return DateTime.Now;
		}

		#endregion
	}
}
