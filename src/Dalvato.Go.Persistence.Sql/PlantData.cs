/*
 * Stores and reads one label's historical-data table in SQL Server, and rebuilds site states from
 * it. AllResources rows are full snapshots. SynchronousOnly and variation rows point back to the
 * latest AllResources row through IDLastAll, so saving keeps that ID in memory for the rows that
 * follow. CoalesceTo rebuilds a state from a synchronous row, its AllResources base and the
 * variations between them. LoadRawData then streams rows by ID range and yields snapshots, single
 * records and variation aggregations, and the refined and sliding-window loaders post-process that
 * stream. Most single-query methods lock ConnectionSynch and open and close the shared connection
 * around the call, while LoadRawData holds its own connection for as long as it is enumerated.
 */
#region USING DIRECTIVES

using App.Persistence;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Data.Serializers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

#endregion

namespace Dalvato.Go.Persistence.Sql
{
	// -------------------------------------------------------------------------
	internal sealed class PlantData : SectionHandler
	{
		#region SINGLETONS

		/// <summary>
		/// GetRecordSize fills {0} and {1} with date literals through string.Format rather than
		/// binding parameters, and ResolveTableName swaps the token for this label's table.
		/// </summary>
		private static readonly string HistoricalDataRecordSizeSum = "SELECT SUM(BinaryLength) FROM " +
																	 TableNameToken + " WHERE Timestamp >= {0} AND " +
																	 "Timestamp <= {1}";

		private static readonly string HistoricalDataSqlDeleteTo = "DELETE FROM " + TableNameToken +
																   " WHERE [Timestamp] <= @To";


		private static readonly string HistoricalDataSqlSelectMaxTimestamp = "SELECT MAX([Timestamp]) FROM " +
																			 TableNameToken;


		private static readonly string HistoricalDataSqlSelectMinTimestamp = "SELECT MIN([Timestamp]) FROM " +
																			 TableNameToken;


		private static readonly string RecordDataCount = "SELECT COUNT(*) FROM " + TableNameToken +
														 " WHERE " +
														 "[Timestamp] >= @From AND [Timestamp] <= @To";


		private static readonly string HistoricalDataInsert = "INSERT INTO " + TableNameToken +
															  " ([Timestamp], [Type], [IDLastAll], [IDRef], [BinaryLength], [Data]) VALUES " +
															  "(@Timestamp,  @Type,  @IDLastAll,  @IDRef,  @BinaryLength,  @Data)";


		/// <summary>
		/// SequentialData is one fixed table with no table-name token, so ResolveTableName leaves
		/// this text unchanged and every PlantData instance writes to the same table.
		/// </summary>
		private const string SequentialDataInsert = "INSERT INTO SequentialData " +
													"([Timestamp], [InterfaceID], [Address], [AddressHigh], [AddressLow], [ResourceId], [Name], [Value]) VALUES \r\n" +
													"                                         (@Timestamp,  @InterfaceId,  @Address,  @AddressHigh,  @AddressLow,  @ResourceId,  @Name,  @Value)";

		/// <summary>
		/// Counts only full snapshots (AllResources) and synchronous rows (SynchronousOnly) in the
		/// inclusive time range, leaving out state markers and variations.
		/// </summary>
		private static readonly string SnapshotRecordDataCount = "SELECT COUNT(*) FROM " + TableNameToken +
																 " WHERE ([Type] = " + RecordTypeSynchronousOnly +
																 " OR [Type] = " + RecordTypeAllResources +
																 ") AND [Timestamp] >= @From AND [Timestamp] <= @To";

		#endregion

		#region CONDIZIONI AMBIENTALI

		/// <summary>
		/// Stands for "no AllResources row known". It is the starting value of
		/// _lastAllResourcesRecordId and the fallback passed when IDLastAll is read back.
		/// </summary>
		private const int NoAllResourcesRecordId = -1;

		#endregion

		#region MEMBRI (STATIC)

		/// <summary>
		/// These integers are pasted into SQL text, while inserts write (short)record.Type. They
		/// must equal the matching HistoricalRecordType values, or the type filters in the queries
		/// select the wrong rows.
		/// </summary>
		private const int RecordTypeAllResources = 1;
		private const int RecordTypeDeviceVariation = 3;
		private const int RecordTypeResourceVariation = 4;
		private const int RecordTypeSynchronousOnly = 2;
		/// <summary>
		/// Placeholder in the SQL templates that ResolveTableName replaces with TableName before a
		/// command runs.
		/// </summary>
		private const string TableNameToken = "#TABLE_NAME#";

		// --------------------------------------------


		private string _firstRecordAfter;
		/// <summary>
		/// This and the other string fields cache SQL text that the private properties build on
		/// first use. The text depends only on TableName, and Label is set once in the constructor,
		/// so a cached string never goes stale.
		/// </summary>
		private string _firstRecordBefore;
		private string _firstRecordBeforeId;
		private string _firstSiteStateAfter;
		private string _firstSynchronousAfter;
		private string _firstSynchronousBefore;
		/// <summary>
		/// Prepared commands are kept between calls. Each method rebuilds its command when it is
		/// missing or bound to a different connection, and otherwise only rebinds the parameter
		/// values.
		/// </summary>
		private SqlCommand _insertIntoSequentialTableCommand;
		private SqlCommand _countRecordCommand;
		private SqlCommand _countSnapshotRecordCommand;
		private SqlCommand _insertRecordCommand;
		private SqlCommand _loadRecordByIdCommand;
		private SqlCommand _loadRecordsInIdRangeCommand;
		private SqlCommand _loadVariationRecordsInIdRangeCommand;
		private string _recordsInIdRange;
		private string _variationRecordsInIdRange;
		/// <summary>
		/// Shared by all instances: LoadRawData increments it after opening its private connection
		/// and decrements it in its finally block when that connection is closed.
		/// </summary>
		private static int _loadDataSessionCount;
		/// <summary>
		/// ID of the last AllResources row this instance inserted. Rows saved before any such
		/// insert carry -1 in IDLastAll.
		/// </summary>
		private int _lastAllResourcesRecordId = NoAllResourcesRecordId;

		#endregion

		#region PROPRIETA' D'ISTANZA

		internal ResourceLabel Label { get; }

		#endregion

		#region PROPRIETA'

		/// <summary>
		/// For example, a Label whose FileSafeCode is "A1" maps to "[HistoricalDataA1]", so each
		/// label has its own table.
		/// </summary>
		internal string TableName
		{
			get { return "[HistoricalData" + Label.FileSafeCode + "]"; }
		}

		#endregion

		#region METODI GLOBALI (PRIVATE)

		/// <summary>
		/// Copies a record into the prepared insert parameters. The caller must have created all
		/// six parameters; otherwise the indexer lookups fail.
		/// </summary>
		private static void FillInsertionCommandParameters(SqlCommand command, HistoricalRecord record, int lastAllResourcesRecordId)
		{
			// NOTA: non servono le coordinate di risorsa perchè sono associate ai tipi
			//  di record (e salvate nella tabella delle costanti).

			command.Parameters["@Timestamp"].Value = DataHelper.ToDbValue(record.Timestamp, false);
			command.Parameters["@Type"].Value = (short) record.Type;
			command.Parameters["@IDRef"].Value = record.RefId;
			command.Parameters["@BinaryLength"].Value = record.BinaryLength;
			command.Parameters["@Data"].Value = record.BinaryData;
			// Only rows that depend on a base snapshot (SynchronousOnly, DeviceVariation,
			// ResourceVariation) get the last AllResources ID. AllResources, SiteState and other
			// types are stored with NULL.
			command.Parameters["@IDLastAll"].Value =
				(record.Type == HistoricalRecordType.SynchronousOnly ||
				 record.Type == HistoricalRecordType.DeviceVariation ||
				 record.Type == HistoricalRecordType.ResourceVariation)
					? (object) lastAllResourcesRecordId
					: DBNull.Value;
		}

		/// <summary>
		/// Turns one row into a HistoricalRecord by column position. Every query it is fed from
		/// uses SELECT *, so the table's column order must be ID, Timestamp, Type, IDLastAll,
		/// IDRef, BinaryLength, Data.
		/// </summary>
		private static HistoricalRecord? ReadHistoricalRecord(IDataRecord reader)
		{
			var record = new HistoricalRecord();

			try
			{
				// A null reader returns a default record instead of null, so callers see HasValue
				// as true for it.
				if (reader == null)
					return record;

				// The stored length sizes the buffer, and exactly that many bytes are copied from
				// the Data column.
				var length = reader.GetInt16(5);

				record.Id = reader.GetInt32(0);
				record.Timestamp = reader.GetDateTime(1);
				record.Type = (HistoricalRecordType) reader.GetInt16(2);
				record.LastAllId = reader[3].ToInt32(NoAllResourcesRecordId);
				record.RefId = reader.GetInt32(4);
				record.BinaryLength = length;

				var buffer = new byte[length];

				reader.GetBytes(6, 0, buffer, 0, length);
				record.BinaryData = buffer;

				return record;
			}
			catch (Exception exception)
			{
				// Any read failure is logged as a warning and turns into null. GetRecords and
				// GetVariationRecords then either skip the row or stop, depending on
				// HistoricalStopOnError.
				Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence),
					"Error while reading an HistoricalRecord. Request canceled?",
					exception);

				return null;
			}
		}

		#endregion

		#region METODI (OVERRIDE)

		/// <summary>
		/// Checks connectivity by opening and closing the shared connection once under the
		/// LoadingData activity.
		/// </summary>
		protected override void CheckConnection()
		{
			this.OpenConnection(DataActivityStatus.LoadingData);

			this.CloseConnection(DataActivityStatus.LoadingData);
		}

		#endregion

		#region COSTRUTTORI

		internal PlantData(ResourceLabel label)
		{
			Label = label;
		}

		#endregion

		#region METODI PRIVATI (INTERNAL)

		/// <summary>
		/// The lock covers the internal method, which opens and closes the connection itself, so
		/// concurrent callers cannot interleave on the shared connection.
		/// </summary>
		internal DateTime GetFirstTimestamp()
		{
			lock (this.ConnectionSynch)
			{
				return InternalGetFirstTimestamp();
			}
		}

		internal DateTime GetLastTimestamp()
		{
			lock (this.ConnectionSynch)
			{
				return InternalGetLastTimestamp();
			}
		}

		/// <summary>
		/// Takes ConnectionSynch but opens no connection, so the given connection (by default the
		/// shared one) must already be open.
		/// </summary>
		internal HistoricalRecord? GetRecordAt(int id, SqlConnection connection = null)
		{
			lock (ConnectionSynch)
			try
			{
				HistoricalRecord? record = null;

				// The prepared command is reused while it is healthy and bound to that
				// connection, and only the ID is rebound.
				if (!DataHelper.DisposeIfClosed(_loadRecordByIdCommand, connection ?? this._connection))
				{
					_loadRecordByIdCommand = new SqlCommand
											 {
												 Connection = connection ?? this._connection,
												 CommandType = CommandType.Text,
												 CommandText = RecordAt
											 };

					// The ID is set while the command is built here, and rebound on each later
					// call.
					_loadRecordByIdCommand.Parameters.Add("@Id", SqlDbType.Int).Value = id;
					_loadRecordByIdCommand.Prepare();
				}
				else
					_loadRecordByIdCommand.Parameters["@Id"].Value = id;

				// Only the first row is read. When no row has that ID the method returns null, the
				// same result as a failure.
				using (var reader = _loadRecordByIdCommand.ExecuteReader())
				{
					if (reader.Read())
					{
						record = ReadHistoricalRecord(reader);
					}
				}

				return record;
			}
			catch (Exception exception)
			{
				Tracer.Trace((TraceLevel.Error).Scope(TraceScopes.Persistence),
					this,
					nameof(GetRecordAt) + "(Int32)",
					new object[] { id },
					"Error while retrieving the record. Returning null.",
					exception);

				return null;
			}
		}

		/// <summary>
		/// Estimates storage for an interval as the sum of BinaryLength plus 16 bytes per row. For
		/// example, 3 rows holding 100 payload bytes in total give 100 + 3*16 = 148. Any failure
		/// yields 0.
		/// </summary>
		internal long GetRecordSize(TimeInterval interval)
		{
			var size = 0L;


			lock (ConnectionSynch)
			try
			{
				OpenConnection(DataActivityStatus.RetrievingInformation);

				// Both ends are clamped into the SQL date range before they are formatted, so
				// DateTime.MinValue or MaxValue bounds do not break the query.
				var query = ResolveTableName(string.Format(HistoricalDataRecordSizeSum,
					DataHelper.ClampToMinSqlDate(interval.Since).ToSqlDateLiteral(),
					DataHelper.ClampToMaxSqlDate(interval.Until).ToSqlDateLiteral()));

				using (var command = new SqlCommand(query))
				{
					command.Connection = this._connection;
					command.CommandTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);
					var temp = command.ExecuteScalar();
					size += temp.ToInt64();
				}

				// GetRecordCount takes the same lock again, which C# lock allows on the same
				// thread. It has no catch of its own, so a failing count lands here and makes the
				// whole result 0.
				size += GetRecordCount(interval)*16;
			}
			catch (Exception exception)
			{
				Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);

				return 0;
			}
			finally
			{
				this.CloseConnection(DataActivityStatus.RetrievingInformation);
			}

			return size;
		}

		/// <summary>
		/// Counts snapshot rows in the interval, with both ends clamped into the SQL date range.
		/// Any failure is logged and yields 0.
		/// </summary>
		internal int GetSnapshotRecordCount(TimeInterval interval)
		{
			lock (ConnectionSynch)
			{
				try
				{
					OpenConnection(DataActivityStatus.RetrievingHistoricalDataCount);

					// The prepared command is reused across calls unless the shared connection
					// object has been replaced since it was built.
					if ((_countSnapshotRecordCommand == null) || (_countSnapshotRecordCommand.Connection != this._connection))
					{
						_countSnapshotRecordCommand = new SqlCommand
													  {
														  Connection = this._connection,
														  CommandType = CommandType.Text,
														  CommandText = ResolveTableName(SnapshotRecordDataCount)
													  };

						_countSnapshotRecordCommand.Parameters.Add("@From", SqlDbType.DateTime);
						_countSnapshotRecordCommand.Parameters.Add("@To", SqlDbType.DateTime);
						_countSnapshotRecordCommand.Prepare();
					}

					_countSnapshotRecordCommand.Parameters["@From"].Value = DataHelper.ClampToMinSqlDate(interval.Since);
					_countSnapshotRecordCommand.Parameters["@To"].Value = DataHelper.ClampToMaxSqlDate(interval.Until);

					_countSnapshotRecordCommand.CommandTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);
					var result = _countSnapshotRecordCommand.ExecuteScalar();

					// The cast expects COUNT(*) to come back as an int scalar.
					return (int) result;
				}
				catch (Exception exception)
				{
					Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);

					return 0;
				}
				finally
				{
					CloseConnection(DataActivityStatus.RetrievingHistoricalDataCount);
				}
			}
		}

		/// <summary>
		/// Returns the site state in effect at the site's end of validity, or at now if that is
		/// earlier. It searches backward for the nearest synchronous row and rebuilds the state
		/// from it. A null site, no matching row or a failure returns null.
		/// </summary>
		internal HistoricalCoalescence LoadLastData(CompactSite site)
		{
			if (site == null)
				return null;

			lock (ConnectionSynch)
			{
				try
				{
					OpenConnection(DataActivityStatus.LoadingData);

					var serializer = site.HistoricalSerializer;

					var siteData = new HistoricalSiteData((string) Label, serializer);

					var coalescence = CoalesceTo(siteData,
						DateTimeHelper.Min(site.ValidEndTime, DateTime.Now), true, this.Connection);

					return coalescence?.FirstItem;
				}
				catch (Exception exception)
				{
					Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);

					return null;
				}
				finally
				{
					CloseConnection(DataActivityStatus.LoadingData);
				}
			}
		}

		/// <summary>
		/// Deletes old history up to a target time. It does nothing while any activity other than
		/// keep-open is in progress; in that case DebugHelper.Break only halts under a debugger.
		/// </summary>
		internal void PurgeHistoricalData(DateTime toTimestamp)
		{
			lock (this.ConnectionSynch)
			{
				if (this.IsThereSomeActivityOtherThanKeepOpen)
				{
					DebugHelper.Break();

					return;
				}

				try
				{
					this.OpenConnection(DataActivityStatus.PurgingData);


					// The cut point moves forward to the first row at or after the target. If no
					// such row exists, nothing is deleted.
					var siteState = GetRecordAt(toTimestamp, this.FirstRecordAfter, this.Connection);
					if (!siteState.HasValue)
						return;

					var actualToTimestamp = siteState.Value.Timestamp;

					using (var command = new SqlCommand())
					{
						command.Connection = this._connection;
						command.CommandType = CommandType.Text;
						command.CommandText = ResolveTableName(HistoricalDataSqlDeleteTo);
						command.CommandTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);

						// Since the delete uses <=, the row found above is removed as well as
						// everything earlier.
						command.Parameters.Add("@To", SqlDbType.DateTime).Value = actualToTimestamp;
						command.ExecuteNonQuery();
					}
				}
				catch (Exception exception)
				{
					Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);
				}
				finally
				{
					this.CloseConnection(DataActivityStatus.PurgingData);
				}
			}
		}

		/// <summary>
		/// Inserts one record, and remembers the new ID when the record is a full snapshot so later
		/// dependent rows can reference it. Errors are logged and the record is dropped.
		/// </summary>
		internal void SaveHistoricalRecord(HistoricalRecord record)
		{
			lock (ConnectionSynch)
			{
				try
				{
					OpenConnection(DataActivityStatus.SavingData);

					// @Data is prepared with a fixed size, so the command is rebuilt whenever the
					// payload length differs from the prepared size, as well as when it is missing
					// or the connection changed.
					if ((this._insertRecordCommand == null) ||
						(this._insertRecordCommand.Connection != this._connection) ||
						(this._insertRecordCommand.Parameters["@Data"].Size != record.BinaryLength))
					{
						this._insertRecordCommand = new SqlCommand
													{
														Connection = this._connection,
														CommandType = CommandType.Text,
														CommandText = ResolveTableName(HistoricalDataInsert)
													};

						this._insertRecordCommand.Parameters.Add("@Timestamp", SqlDbType.DateTime);
						this._insertRecordCommand.Parameters.Add("@Type", SqlDbType.SmallInt);
						this._insertRecordCommand.Parameters.Add("@IDLastAll", SqlDbType.Int);
						this._insertRecordCommand.Parameters.Add("@IDRef", SqlDbType.Int);
						this._insertRecordCommand.Parameters.Add("@BinaryLength", SqlDbType.Int);
						this._insertRecordCommand.Parameters.Add("@Data", SqlDbType.VarBinary, record.BinaryLength);

						this._insertRecordCommand.Prepare();
					}

					FillInsertionCommandParameters(this._insertRecordCommand, record, this._lastAllResourcesRecordId);

					this._insertRecordCommand.ExecuteNonQuery();

					// The insert must finish before the identity is read. SynchronousOnly and
					// variation rows saved afterwards through this instance then point at this
					// snapshot.
					if (record.Type == HistoricalRecordType.AllResources)
						this._lastAllResourcesRecordId = GetLastIdentity(this._insertRecordCommand);
				}
				catch (Exception exception)
				{
					Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);
				}
				finally
				{
					CloseConnection(DataActivityStatus.SavingData);
				}
			}
		}

		/// <summary>
		/// Writes one named value for a resource into the shared SequentialData table. The device
		/// family goes to AddressHigh and LowAddress to AddressLow, and the resource ID is stored
		/// as its string form.
		/// </summary>
		internal void SaveInSequentialTable(ResourceLabel label, DateTime timestamp, ResourceCoordinates coordinates, string name, decimal value)
		{
			lock (ConnectionSynch)
			{
				try
				{
					OpenConnection(DataActivityStatus.SavingData);

					if ((this._insertIntoSequentialTableCommand == null) ||
						(this._insertIntoSequentialTableCommand.Connection != this._connection))
					{
						this._insertIntoSequentialTableCommand = new SqlCommand
													{
														Connection = this._connection,
														CommandType = CommandType.Text,
														CommandText = ResolveTableName(SequentialDataInsert)
													};

						this._insertIntoSequentialTableCommand.Parameters.Add("@Timestamp", SqlDbType.DateTime);
						this._insertIntoSequentialTableCommand.Parameters.Add("@InterfaceId", SqlDbType.Int);
						this._insertIntoSequentialTableCommand.Parameters.Add("@Address", SqlDbType.Int);
						this._insertIntoSequentialTableCommand.Parameters.Add("@AddressHigh", SqlDbType.Int);
						this._insertIntoSequentialTableCommand.Parameters.Add("@AddressLow", SqlDbType.Int);
						this._insertIntoSequentialTableCommand.Parameters.Add("@ResourceId", SqlDbType.NText, -1);
						this._insertIntoSequentialTableCommand.Parameters.Add("@Name", SqlDbType.NText, -1);
						this._insertIntoSequentialTableCommand.Parameters.Add("@Value", SqlDbType.Float);

						this._insertIntoSequentialTableCommand.Prepare();
					}

					this._insertIntoSequentialTableCommand.Parameters["@Timestamp"].Value = DataHelper.ToDbValue(timestamp, false);
					this._insertIntoSequentialTableCommand.Parameters["@InterfaceId"].Value = coordinates.InterfaceCoordinates.Id;
					this._insertIntoSequentialTableCommand.Parameters["@Address"].Value = coordinates.DeviceId.Address;
					this._insertIntoSequentialTableCommand.Parameters["@AddressHigh"].Value = coordinates.DeviceId.Family;
					this._insertIntoSequentialTableCommand.Parameters["@AddressLow"].Value = coordinates.DeviceId.LowAddress;
					this._insertIntoSequentialTableCommand.Parameters["@ResourceId"].Value = coordinates.ResourceId.ToString();
					this._insertIntoSequentialTableCommand.Parameters["@Name"].Value = name;
					this._insertIntoSequentialTableCommand.Parameters["@Value"].Value = value;

					this._insertIntoSequentialTableCommand.ExecuteNonQuery();
				}
				catch (Exception exception)
				{
					Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);
				}
				finally
				{
					CloseConnection(DataActivityStatus.SavingData);
				}
			}
		}


		/// <summary>
		/// Empties SequentialData as a whole. Since the table is not per label, this removes rows
		/// written by every PlantData instance.
		/// </summary>
		internal void TruncateSequentialData()
		{
			lock (ConnectionSynch)
			try
			{
				OpenConnection(DataActivityStatus.PurgingData);

				using (SqlCommand sqlCommand = new SqlCommand
				{
					Connection = this._connection,
					CommandType = CommandType.Text,
					CommandText = "TRUNCATE TABLE SequentialData"
				})
					sqlCommand.ExecuteNonQuery();	
			}
			catch (Exception exception)
			{
				Tracer.Trace((TraceScope) TraceLevel.Error, exception.Message);
			}
			finally
			{
				CloseConnection(DataActivityStatus.PurgingData);
			}
		}


		#endregion

		#region METODI PRIVATI

		/// <summary>
		/// Rebuilds the site state at a synchronous row found at or before start (backward) or at
		/// or after it (forward). It returns null when there is no such row or when it belongs to
		/// another site configuration. Otherwise it returns the rebuilt coalescence paired with the
		/// row it was built at.
		/// </summary>
		private Pair<HistoricalCoalescence, HistoricalRecord> CoalesceTo(HistoricalSiteData siteData, DateTime start,
			bool searchBackward, SqlConnection connection)
		{
			var startPoint = GetRecordAt(start, searchBackward ? this.FirstSynchronousBefore : this.FirstSynchronousAfter,
				connection);

			if (!startPoint.HasValue)
			{
				return null;
			}

			// A synchronous row whose RefId is another site configuration cannot seed this site's
			// state.
			if (startPoint.Value.RefId != siteData.Site.PersistenceState.Id)
			{
				return null;
			}

			// A non-AllResources start record is rebuilt from the base record named by its
			// LastAllId. If that base cannot be loaded, the start record itself becomes the base.
			var allResourcesBase =
				startPoint.Value.Type == HistoricalRecordType.AllResources ? startPoint : GetRecordAt(startPoint.Value.LastAllId, connection);

			if (allResourcesBase == null)
			{
				allResourcesBase = startPoint;
			}
			var coalescence = HistoricalCoalescence.CreateSynchronousBased(Label, siteData, allResourcesBase.Value);

			if (startPoint.Value.Type != HistoricalRecordType.AllResources)
			{
				// The ID range includes both ends, but the variation query keeps only variation
				// types, so the base and start rows (synchronous types) are not applied twice. For
				// example, base 10, variations 12 and 13, and start 15 give base+12+13+15.
				foreach (var record in GetVariationRecords(allResourcesBase.Value.Id, startPoint.Value.Id, connection))
				{
					coalescence.Add(record, false);
				}

				coalescence.Add(startPoint.Value, false);
			}

			return new Pair<HistoricalCoalescence, HistoricalRecord>(coalescence, startPoint.Value);
		}

		private HistoricalRecord? GetRecordAt(DateTime timestamp, string selectorCommand, SqlConnection connection)
		{
			try
			{
				using (var infoCommand = new SqlCommand())
				{
					infoCommand.Connection = connection;
					infoCommand.CommandType = CommandType.Text;
					infoCommand.CommandText = selectorCommand;
					infoCommand.Parameters.Add("@dateTime", SqlDbType.DateTime).Value = timestamp;

					SqlDataReader infoReader = null;

					// A failure while creating the reader is caught separately and logged as a
					// warning, since it can come from a cancelled operation. Later errors reach
					// the outer catch and are logged as errors.
					try
					{
						infoReader = infoCommand.ExecuteReader();
					}
					catch (Exception ex)
					{
						infoReader?.Dispose();


						Tracer.Trace(
							TraceLevel.Warning.Scope(TraceScopes.Persistence),
							this,
							nameof(GetRecordAt) + "(DateTime, String, SqlConnection)",
							new object[] { timestamp, selectorCommand, connection },
							"Error while creating the reader (operation canceled?). Returning null.",
							ex);

						return null;
					}

					using (infoReader)
					{
						// The loop body returns on the first row, so at most one row is read.
						while (infoReader.Read())
						{
							return ReadHistoricalRecord(infoReader);
						}
					}
				}
			}
			catch (Exception exception)
			{
				Tracer.Trace(
					TraceLevel.Error.Scope(TraceScopes.Persistence),
					this,
					nameof(GetRecordAt) + "(DateTime, Predicate<HistoricalRecord>, BeforeOptions, SqlConnection)",
					new object[] { timestamp, selectorCommand, connection },

					"Error while retrieving the record. Returning null.",
					exception);
			}


			return null;
		}

		/// <summary>
		/// Counts all rows in the clamped interval. Exceptions are not caught here; they propagate
		/// after the connection is closed.
		/// </summary>
		private int GetRecordCount(TimeInterval interval)
		{
			lock (ConnectionSynch)
			{
				try
				{
					OpenConnection(DataActivityStatus.RetrievingHistoricalDataCount);

					if ((this._countRecordCommand == null) || (this._countRecordCommand.Connection != this._connection))
					{
						this._countRecordCommand = new SqlCommand
												   {
													   Connection = this._connection,
													   CommandType = CommandType.Text,
													   CommandText = ResolveTableName(RecordDataCount)
												   };

						this._countRecordCommand.Parameters.Add("@From", SqlDbType.DateTime);
						this._countRecordCommand.Parameters.Add("@To", SqlDbType.DateTime);

						this._countRecordCommand.Prepare();
					}

					this._countRecordCommand.Parameters["@From"].Value = DataHelper.ClampToMinSqlDate(interval.Since);
					this._countRecordCommand.Parameters["@To"].Value = DataHelper.ClampToMaxSqlDate(interval.Until);

					return
						(int) this._countRecordCommand.ExecuteScalar();
				}
				finally
				{
					CloseConnection(DataActivityStatus.RetrievingHistoricalDataCount);
				}
			}
		}

		/// <summary>
		/// An iterator: the command is built and run only when enumeration starts, so the
		/// connection must be open at that time, not just when the method is called. It reuses the
		/// prepared command in the same way GetRecordAt(int) does.
		/// </summary>
		private IEnumerable<HistoricalRecord> GetRecords(int startId, int endId, SqlConnection connection)
		{
			if (!DataHelper.DisposeIfClosed(_loadRecordsInIdRangeCommand, connection))
			{
				_loadRecordsInIdRangeCommand = new SqlCommand
											   {
												   Connection = connection,
												   CommandType = CommandType.Text,
												   CommandText = RecordsInIdRange
											   };

				_loadRecordsInIdRangeCommand.Parameters.Add("@Start", SqlDbType.Int).Value = startId;
				_loadRecordsInIdRangeCommand.Parameters.Add("@End", SqlDbType.Int).Value = endId;
				_loadRecordsInIdRangeCommand.Prepare();
			}
			else
			{
				_loadRecordsInIdRangeCommand.Parameters["@Start"].Value = startId;
				_loadRecordsInIdRangeCommand.Parameters["@End"].Value = endId;
			}

			using (var reader = _loadRecordsInIdRangeCommand.ExecuteReader())
			{
				while (reader.Read())
				{
					var record = ReadHistoricalRecord(reader);

					// Unreadable rows are skipped, unless HistoricalStopOnError is set, in which
					// case the whole enumeration ends at the first one.
					if (record.HasValue)
						yield return record.Value;
					else if (GenericSettings.HistoricalStopOnError)
					{
						Tracer.Trace(
							TraceLevel.Warning.Scope(TraceScopes.Persistence),
							"A NULL historical record has been returned. Query stopped.");

						break;
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as GetRecords, but the SQL keeps only DeviceVariation and ResourceVariation
		/// rows inside the inclusive ID range.
		/// </summary>
		private IEnumerable<HistoricalRecord> GetVariationRecords(int startId, int endId, SqlConnection connection)
		{
			if (!DataHelper.DisposeIfClosed(_loadVariationRecordsInIdRangeCommand, connection))
			{
				_loadVariationRecordsInIdRangeCommand = new SqlCommand
														{
															Connection = connection,
															CommandType = CommandType.Text,
															CommandText = VariationRecordsInIdRange
														};

				_loadVariationRecordsInIdRangeCommand.Parameters.Add("@Start", SqlDbType.Int).Value = startId;
				_loadVariationRecordsInIdRangeCommand.Parameters.Add("@End", SqlDbType.Int).Value = endId;
				_loadVariationRecordsInIdRangeCommand.Prepare();
			}
			else
			{
				_loadVariationRecordsInIdRangeCommand.Parameters["@Start"].Value = startId;
				_loadVariationRecordsInIdRangeCommand.Parameters["@End"].Value = endId;
			}

			using (var reader = _loadVariationRecordsInIdRangeCommand.ExecuteReader())
			{
				while (reader.Read())
				{
					var record = ReadHistoricalRecord(reader);

					if (record.HasValue)
						yield return record.Value;
					else if (GenericSettings.HistoricalStopOnError)
					{
						Tracer.Trace(
							TraceLevel.Warning.Scope(TraceScopes.Persistence),
							"A NULL historical record has been returned. Query stopped.");

						break;
					}
				}
			}
		}

		/// <summary>
		/// Callers hold ConnectionSynch. An empty table makes MIN return NULL, and the method then
		/// answers with the current time instead of throwing.
		/// </summary>
		private DateTime InternalGetFirstTimestamp()
		{
			try
			{
				OpenConnection(DataActivityStatus.RetrievingTimestamp);

				SqlCommand command = new SqlCommand
									 {
										 CommandType = CommandType.Text,
										 CommandText = ResolveTableName(HistoricalDataSqlSelectMinTimestamp),
										 Connection = this._connection
									 };

				object result = command.ExecuteScalar();
				command.Dispose();

				return
					(result == null || result == DBNull.Value)
						? DateTime.Now
						: result.ToDateTime();
			}
			finally
			{
				CloseConnection(DataActivityStatus.RetrievingTimestamp);
			}
		}

		/// <summary>
		/// Mirrors InternalGetFirstTimestamp with MAX, so an empty table also yields the current
		/// time.
		/// </summary>
		private DateTime InternalGetLastTimestamp()
		{
			try
			{
				OpenConnection(DataActivityStatus.RetrievingTimestamp);

				SqlCommand command = new SqlCommand
									 {
										 CommandType = CommandType.Text,
										 CommandText = ResolveTableName(HistoricalDataSqlSelectMaxTimestamp),
										 Connection = this._connection
									 };

				object result = command.ExecuteScalar();

				command.Dispose();

				return
					(result == null || result == DBNull.Value)
						? DateTime.Now
						: result.ToDateTime();
			}
			finally
			{
				CloseConnection(DataActivityStatus.RetrievingTimestamp);
			}
		}

		/// <summary>
		/// Applied to every template that uses TableNameToken, so one class serves any label's
		/// table.
		/// </summary>
		private string ResolveTableName(string sql) { return sql.Replace(TableNameToken, this.TableName); }

		#endregion

		#region PROPRIETA' (OVERRIDE)

		protected override Type ActivityEnumerationType
		{
			get { return typeof (DataActivityStatus); }
		}

		#endregion

		#region PROPRIETA' PRIVATE

		private string FirstRecordAfter
		{
			get
			{
				if (string.IsNullOrEmpty(this._firstRecordAfter))
					this._firstRecordAfter =
						$"SELECT TOP 1 * FROM {this.TableName} WHERE [Timestamp]>=@dateTime ORDER BY [Timestamp] ASC";

				return this._firstRecordAfter;
			}
		}

		private string FirstRecordBefore
		{
			get
			{
				if (string.IsNullOrEmpty(this._firstRecordBefore))
					this._firstRecordBefore =
						$"SELECT TOP 1 * FROM {this.TableName} WHERE [Timestamp]<=@dateTime ORDER BY [Timestamp] DESC";

				return this._firstRecordBefore;
			}
		}

		private string FirstSiteStateAfter
		{
			get
			{
				if (string.IsNullOrEmpty(this._firstSiteStateAfter))
					this._firstSiteStateAfter = string.Format(
						"SELECT TOP 1 * FROM {0} WHERE [Timestamp]>=@dateTime AND ([Type]={1}) ORDER BY [Timestamp] ASC", this.TableName,
						(int) HistoricalRecordType.SiteState);

				return this._firstSiteStateAfter;
			}
		}

		private string FirstSynchronousAfter
		{
			get
			{
				if (string.IsNullOrEmpty(this._firstSynchronousAfter))
				{
					this._firstSynchronousAfter = string.Format("SELECT TOP 1 * FROM {0} WHERE [Timestamp]>=@dateTime AND " +
																"([Type]={1} OR [Type]={2}) ORDER BY [Timestamp] ASC", this.TableName,
						RecordTypeAllResources, RecordTypeSynchronousOnly);
				}

				return this._firstSynchronousAfter;
			}
		}

		private string FirstSynchronousBefore
		{
			get
			{
				if (string.IsNullOrEmpty(this._firstSynchronousBefore))
				{
					this._firstSynchronousBefore = string.Format("SELECT TOP 1 * FROM {0} WHERE [Timestamp]<=@dateTime " +
																 "AND ([Type]={1} OR [Type]={2}) ORDER BY [Timestamp] DESC", this.TableName,
						RecordTypeAllResources, RecordTypeSynchronousOnly);
				}

				return this._firstSynchronousBefore;
			}
		}

		private string RecordAt
		{
			get
			{
				if (string.IsNullOrEmpty(this._firstRecordBeforeId))
					return this._firstRecordBeforeId = string.Format("SELECT TOP 1 * FROM {0} " + "WHERE [ID]=@ID", this.TableName);
				return this._firstRecordBeforeId;
			}
		}

		private string RecordsInIdRange
		{
			get
			{
				if (string.IsNullOrEmpty(this._recordsInIdRange))
					this._recordsInIdRange = string.Format("SELECT * FROM {0} WHERE " + "[ID]>=@Start AND [ID]<=@End",
						this.TableName);

				return this._recordsInIdRange;
			}
		}

		protected override IEnumerable<string> TableNames
		{
			get
			{
				return new[]
					   {
						   "DbProperties",
						   "HistoricalData"
					   };
			}
		}

		/// <summary>
		/// Used by CoalesceTo and, through it, by LoadRawData and LoadLastData to collect the
		/// variations that sit between a base snapshot and a synchronous row.
		/// </summary>
		private string VariationRecordsInIdRange
		{
			get
			{
				if (string.IsNullOrEmpty(this._variationRecordsInIdRange))
					this._variationRecordsInIdRange = string.Format(
						"SELECT * FROM {0} " + "WHERE [ID]>=@Start AND [ID]<=@End AND ([Type]={1} OR [Type]={2})",
						this.TableName, RecordTypeResourceVariation,
						RecordTypeDeviceVariation);

				return this._variationRecordsInIdRange;
			}
		}

		#endregion

		#region METODI PUBBLICI (INTERNAL)

		/// <summary>
		/// Picks a loader from the request and passes its coalescences through. Because this is an
		/// iterator, an unknown refinement type throws only when enumeration starts, not when
		/// LoadData is called.
		/// </summary>
		internal IEnumerable<IHistoricalCoalescence> LoadData(CompactSite site, HistoricalDataRequest request)
		{
			var minimumTimestamp = DateTime.MaxValue;
			var maximumTimestamp = DateTime.MinValue;
			var incongruencyFound = false;

			IEnumerable<IHistoricalCoalescence> source;

			// HACCP profiles ignore the refinement type and always use a sliding window of
			// DefrostLatency with the profile's defrost check as the operation.
			if (request.BaseProfile.IsHaccp)
			{
				source = LoadSlidingWindowDataOperation(site, request, HistoricalDataProfile.DefrostLatency,
					request.BaseProfile.HaccpProfileDefrostCheck);
			}
			else
			{
				switch (request.Options.RefinementType)
				{
					case HistoricalDataRequestRefinementType.None:
						source = LoadRawData(site, request);
						break;

					case HistoricalDataRequestRefinementType.Differential:
						source = LoadRefinedDataDifferential(site, request);
						break;

					case HistoricalDataRequestRefinementType.Operation:
						source = LoadRefinedDataOperation(site, request);
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			if (source == null)
				yield break;

			foreach (var coalescence in source)
			{
				// A faulty coalescence is still yielded before it is checked. With
				// HistoricalStopOnError set, retrieval ends right after it; otherwise only its
				// timestamp is recorded for one summary trace.
				yield return coalescence;

				if (coalescence == null || !coalescence.FatalError)
					continue;

				if (GenericSettings.HistoricalStopOnError)
				{
					Tracer.Trace(
						TraceLevel.Error.Scope(TraceScopes.Persistence),
						$"A record near {coalescence.Timestamp} is faulty. Stopping retrieval for the site configuration with ID {site.PersistenceState.Id}.");

					yield break;
				}

				incongruencyFound = true;

				minimumTimestamp = DateTimeHelper.Min(minimumTimestamp, coalescence.Timestamp);
				maximumTimestamp = DateTimeHelper.Max(maximumTimestamp, coalescence.Timestamp);
			}

			// The summary is logged only if the consumer enumerates to the end. Breaking out early
			// skips it.
			if (incongruencyFound)
			{
				Tracer.Trace(
					TraceLevel.Error.Scope(TraceScopes.Persistence),
					$"Error retrieving records from {minimumTimestamp} to {maximumTimestamp} for the site configuration with ID {site.PersistenceState.Id}.");
			}
		}

		/// <summary>
		/// Streams the site's history in order, from one private connection. It yields an optional
		/// SiteState row, the rebuilt state at the start, a fresh snapshot for each later
		/// synchronous row, and variation aggregations. Rows from outside the site are counted and
		/// skipped.
		/// </summary>
		private IEnumerable<HistoricalCoalescence> LoadRawData(CompactSite site, HistoricalDataRequest request)
		{
			// The request interval is narrowed to the site's validity. For example, a request from
			// 08:00 on a site valid from 09:00 starts at 09:00.
			var minimumTimestamp = DateTimeHelper.Max(request.ComputedProfile.Interval.Since, site.ValidStartTime);
			var maximumTimestamp = DateTimeHelper.Min(request.ComputedProfile.Interval.Until, site.ValidEndTime);

			var resourceIds = new HashSet<int>(site.Resources.Select(resource => resource.PersistenceState.Id));
			var deviceIds = new HashSet<int>(site.Devices.Select(device => device.PersistenceState.Id));

			// When the request does not cover the site's asynchronous data, ResourceVariation rows
			// are dropped, while DeviceVariation rows are kept.
			var skipResourceVariations = !request.HasAsynchronousOn(site);

			// Record fuori dal dominio del sito corrente.
			var anomalyCount = 0;
			var firstAnomaly = default(HistoricalRecord);

			SqlConnection connection = null;

			try
			{
				// A separate connection lets a long enumeration run without holding
				// ConnectionSynch or the shared connection. It stays open until the finally block
				// runs at the end of enumeration or when the enumerator is disposed.
				connection = new SqlConnection(ConnectionString);
				connection.Open();

				_loadDataSessionCount++;

				var siteData = new HistoricalSiteData((string) Label, site.HistoricalSerializer);

				siteData.BiasOn(request.ComputedProfile);

				// Since minimumTimestamp is at least ValidStartTime, this holds only when the
				// request starts at or before the site's start. The first SiteState row from there
				// on is then yielded ahead of the data.
				if (minimumTimestamp <= site.ValidStartTime)
				{
					var previousSiteState = GetRecordAt(minimumTimestamp, FirstSiteStateAfter, connection);
					if (previousSiteState.HasValue)
					{
						yield return HistoricalCoalescence.CreateSingleRecord(Label, siteData, previousSiteState.Value);
					}
				}

				// Searches forward for the first synchronous row at or after the start. Without
				// one, or when it lies past the end of the interval, nothing further is yielded.
				var firstBasePoint = CoalesceTo(siteData, minimumTimestamp, false, connection);
				if (firstBasePoint == null)
				{
					yield break;
				}

				var firstCoalescence = firstBasePoint.FirstItem;
				var firstBaseRecord = firstBasePoint.SecondItem;

				if (firstCoalescence == null || firstCoalescence.Timestamp > maximumTimestamp)
				{
					yield break;
				}

				// synchronousState starts as this coalescence and changes as later records arrive,
				// so a deep copy is yielded.
				yield return firstCoalescence.DeepClone();

				var synchronousState = firstCoalescence;
				HistoricalCoalescence variationAggregation = null;

				// The last row of any type at or before the end bounds the ID range read below.
				// Rows between the two IDs are taken as the requested span.
				var lastRecord = GetRecordAt(maximumTimestamp, FirstRecordBefore, connection);

				if (!lastRecord.HasValue || lastRecord.Value.Timestamp > maximumTimestamp)
				{
					yield break;
				}

				var synchronousCount = 0;

				foreach (var record in GetRecords(firstBaseRecord.Id, lastRecord.Value.Id, connection))
				{
					// The request can stop the stream early through EndingCondition. It is checked
					// before each row, and the finally block still runs.
					if (request.EndingCondition != null && request.EndingCondition())
					{
						break;
					}

					if (skipResourceVariations && record.BelongsTo(HistoricalRecordType.ResourceVariation))
					{
						continue;
					}

					// The start row is already part of the first yielded coalescence, so it is
					// skipped in the range.
					if (record.Id == firstBaseRecord.Id)
					{
						continue;
					}

					// Keeps one SynchronousOnly row in every SynchronousSkip. For example, with 3
					// the counter values 0 and 3 pass while 1 and 2 are skipped. The counter
					// advances before the RefId check, and SynchronousSkip must be at least 1
					// because the modulo by zero throws.
					if (record.BelongsTo(HistoricalRecordType.SynchronousOnly) &&
						(synchronousCount++%request.SynchronousSkip > 0))
					{
						continue;
					}

					// Un record non asincrono chiude l'aggregazione delle variazioni in corso.
					if (record.BelongsTo(HistoricalRecordType.SiteState, HistoricalRecordType.SynchronousOnly,
						HistoricalRecordType.AllResources))
					{
						// This flush happens before the RefId check, so even a row from another
						// site closes the pending aggregation. With VariationsOnly set, the
						// aggregation is filled up with nothing instead of the current synchronous
						// state.
						if (variationAggregation != null && variationAggregation.HasData)
						{
							variationAggregation.FillUpWith(request.Options.VariationsOnly ? null : synchronousState);

							yield return variationAggregation;

							variationAggregation = null;
						}
					}

					switch (record.Type)
					{
						case HistoricalRecordType.SiteState:
						case HistoricalRecordType.SystemTimeChange:

							// Only the first foreign row is kept for the final warning; the rest
							// are just counted.
							if (record.RefId != site.PersistenceState.Id)
							{
								if (anomalyCount == 0)
									firstAnomaly = record;

								anomalyCount++;

								continue;
							}

							yield return HistoricalCoalescence.CreateSingleRecord(Label, siteData, record);

							break;

						case HistoricalRecordType.AllResources:

							if (record.RefId != site.PersistenceState.Id)
							{
								if (anomalyCount == 0)
									firstAnomaly = record;

								anomalyCount++;

								continue;
							}

							// A new full snapshot replaces the running state entirely. A clone is
							// yielded because later rows keep changing synchronousState.
							synchronousState = HistoricalCoalescence.CreateSynchronousBased(Label, siteData, record);

							yield return synchronousState.DeepClone();

							break;

						case HistoricalRecordType.SynchronousOnly:

							if (record.RefId != site.PersistenceState.Id)
							{
								if (anomalyCount == 0)
									firstAnomaly = record;

								anomalyCount++;

								continue;
							}

							synchronousState.Add(record, false);

							yield return synchronousState.DeepClone();

							break;

						case HistoricalRecordType.DeviceVariation:
						case HistoricalRecordType.ResourceVariation:

							// Variations are checked against the site's own device and resource ID
							// sets rather than the site's persistence ID.
							if ((record.Type == HistoricalRecordType.DeviceVariation && !deviceIds.Contains(record.RefId)) ||
								(record.Type == HistoricalRecordType.ResourceVariation && !resourceIds.Contains(record.RefId)))
							{
								if (anomalyCount == 0)
									firstAnomaly = record;

								anomalyCount++;

								continue;
							}

							if (variationAggregation == null)
								variationAggregation = HistoricalCoalescence.CreateVariationAggregation(Label, siteData);

							// A variation joins the current aggregation only when it lies within
							// the threshold of the aggregation's timestamp and CanAggregate
							// accepts it. For example, with a 2 s threshold and an aggregation at
							// 10:00:00, a row at 10:00:01 joins while one at 10:00:03 flushes it
							// and starts a new one.
							var beyondThreshold = record.Timestamp - variationAggregation.Timestamp >
												  (TimeSpan) GenericSettings.AsynchronousValuesAggregationThreshold;

							if (!beyondThreshold && variationAggregation.CanAggregate(record))
							{
								variationAggregation.Add(record, true);
							}
							else
							{
								if (variationAggregation.HasData)
								{
									variationAggregation.FillUpWith(request.Options.VariationsOnly ? null : synchronousState);

									yield return variationAggregation;
								}

								variationAggregation = HistoricalCoalescence.CreateVariationAggregation(Label, siteData);
								variationAggregation.Add(record, false);
							}

							// Every accepted variation also updates the running state, so the next
							// synchronous snapshot or fill-up includes it.
							synchronousState.Add(record, false);

							break;

						// Unknown record types are logged with the request context and ignored.
						default:
							Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence),
											this,
											nameof(LoadData) + "(CompactSite, HistoricalDataRequest)",
											new object[]
											{
												site,
												minimumTimestamp,
												maximumTimestamp,
												skipResourceVariations,
												request.Options.VariationsOnly,
												request.EndingCondition
											},
											$"Unexpected record type: {record.Type}");

							break;
					}
				}

				// An aggregation still open when the rows run out is flushed, so trailing
				// variations are not lost.
				if (variationAggregation != null && variationAggregation.HasData)
				{
					variationAggregation.FillUpWith(request.Options.VariationsOnly ? null : synchronousState);

					yield return variationAggregation;
				}
			}
			finally
			{
				// The counter is decremented only if a connection object was created. The anomaly
				// summary is logged once, whether the enumeration finished normally, broke off or
				// failed.
				if (connection != null)
				{
					connection.Close();
					connection.Dispose();

					_loadDataSessionCount--;
				}

				if (anomalyCount > 0)
				{
					Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Persistence),
						string.Format(
							"LoadData(CompactSite, HistoricalDataRequest): {0} record(s) out of the current site domain have been found.\n\t             Site is: {1} (persistence ID = {2})\n\tThe first anomaly is: {3}\n\t          Request is: {4}",
							anomalyCount, site, site.PersistenceState, firstAnomaly, request));
				}
			}
		}

		/// <summary>
		/// Thins the raw stream to one differential per refinement span. It yields nothing when no
		/// span is set. Regular coalescences pass through unchanged, and other types are dropped.
		/// </summary>
		private IEnumerable<IHistoricalCoalescence> LoadRefinedDataDifferential(CompactSite site, HistoricalDataRequest request)
		{
			if (request.Options.RefinementSpan == null)
			{
				yield break;
			}

			var timestamp = default(DateTime);

			var refinementSpan = (TimeSpan) request.Options.RefinementSpan;
			var refinementDelta = request.Options.RefinementDelta;

			var started = false;
			IHistoricalCoalescence localState = null;

			foreach (var localInterval in LoadRawData(site, request) ?? null)
			{
				switch (localInterval.Type)
				{
					case CoalescenceType.None:
						if (!started)
						{
							localState = localInterval.DeepClone();
							timestamp = localInterval.Timestamp;

							started = true;

							break;
						}

						// RefinementDelta acts as a tolerance. For example, with a 15 min span and
						// 1 min delta and the last state at 10:00, a state at 10:14 emits (10:15
						// <= 10:15), while one at 10:13:30 is skipped and the reference stays at
						// 10:00.
						if ((timestamp + refinementSpan) <= (localInterval.Timestamp + refinementDelta))
						{
							var differential = HistoricalCoalescence.CreateSynchronousBased(localState, localInterval, request.Options.Differential);
							localState = localInterval;
							timestamp = localInterval.Timestamp;

							yield return differential;
						}

						break;

					case CoalescenceType.Regular:
						yield return localInterval;

						break;

					default:
						break;
				}
			}
		}

		/// <summary>
		/// Keeps a window of recent coalescences and applies operation to it after each arrival.
		/// Results that come back null are not yielded.
		/// </summary>
		private IEnumerable<IHistoricalCoalescence> LoadSlidingWindowDataOperation(CompactSite site, HistoricalDataRequest request,
			TimeSpan slidingWindow, Func<IEnumerable<IHistoricalCoalescence>, IHistoricalCoalescence> operation)
		{
			var queue = new Queue<IHistoricalCoalescence>();

			foreach (var r in LoadRawData(site, request) ?? null)
			{
				var searchDate = r.Timestamp - slidingWindow;

				// Entries strictly older than the current time minus the window are dropped, so
				// one exactly at the edge stays. For example, with a 30 min window at 10:40,
				// entries before 10:10 leave the queue.
				while (queue.Count > 0 && queue.Peek().Timestamp < searchDate)
				{
					queue.Dequeue();
				}

				queue.Enqueue(r);

				// The live queue is passed to operation, so the operation sees every window member
				// up to and including the newest one.
				var calcState = operation(queue);
				if (calcState == null)
				{
					continue;
				}

				yield return calcState;
			}
		}

		/// <summary>
		/// Combines synchronous coalescences per refinement span with request.Options.Operation.
		/// Regular coalescences are held back and emitted just before the combined state of the
		/// span they arrived in.
		/// </summary>
		private IEnumerable<IHistoricalCoalescence> LoadRefinedDataOperation(CompactSite site, HistoricalDataRequest request)
		{
			// Without a span, all type-None coalescences are gathered into one list and combined
			// into a single result.
			if (request.Options.RefinementSpan == null)
			{
				yield return HistoricalCoalescence.CreateSynchronousBased(
					LoadRawData(site, request).Where(coalescence => coalescence.Type == CoalescenceType.None).ToList<IHistoricalCoalescence>(),
					request.Options.Operation);

				yield break;
			}

			var synchronousStates = new List<IHistoricalCoalescence>();
			var accumulatedStates = new List<IHistoricalCoalescence>();

			var refinementSpan = (TimeSpan) request.Options.RefinementSpan;
			var refinementDelta = request.Options.RefinementDelta;

			foreach (var localInterval in LoadRawData(site, request) ?? null)
			{
				switch (localInterval.Type)
				{
					case CoalescenceType.None:
						synchronousStates.Add(localInterval.DeepClone());

						// A bucket closes when its first state plus the span is within the delta
						// of the newest state. The closing state belongs to that bucket, and the
						// next bucket starts empty.
						if (synchronousStates[0].Timestamp + refinementSpan <=
							(localInterval.Timestamp + refinementDelta))
						{
							var newState = HistoricalCoalescence.CreateSynchronousBased(synchronousStates, request.Options.Operation);
							synchronousStates.Clear();

							foreach (var acc in accumulatedStates)
							{
								yield return acc;
							}

							accumulatedStates.Clear();

							yield return newState;
						}

						break;

					case CoalescenceType.Regular:
						accumulatedStates.Add(localInterval.DeepClone());

						break;

					default:
						break;
					}
			}

			// The final, possibly partial bucket is always combined and yielded after any held
			// Regular coalescences, even when it holds no states.
			var newState2 = HistoricalCoalescence.CreateSynchronousBased(synchronousStates, request.Options.Operation);
			synchronousStates.Clear();

			foreach (var acc in accumulatedStates)
			{
				yield return acc;
			}

			accumulatedStates.Clear();

			yield return newState2;
		}

		#endregion
	}
} // namespace Dalvato.Go.Persistence.Sql
