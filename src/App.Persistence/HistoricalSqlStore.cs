/*
 * Stores and reads the historical records of one resource label in a SQL table whose name is built
 * from the label. Most public operations take the instance lock, mark a data-activity state with
 * ReopenConnection, run a command on the shared connection and release that state in a finally
 * block. Commands that run often are prepared once, cached in fields, and rebuilt when their
 * connection changes. Saving links each synchronous or asynchronous record to the id of the last
 * saved All record, so an All record must be saved before the records that depend on it. Reading
 * rebuilds full states by taking an All record and replaying the later records onto it.
 * LoadCoalescences streams these states on its own connection, and EnumerateCoalescences picks one
 * of the refinement passes that consume that stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Sql;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    /// <summary>
    /// Represents the SQL storage of the historical data of one resource.
    /// </summary>
    internal sealed class HistoricalSqlStore : PersistenceBase
    {
        #region Constants

        private const int CommonResourceStatic = -1;

        private const int AddressIndex = 1;

        private const int AddressLowIndex = 3;

        private const int ResourceIdIndex = 4;

        private const int AddressHighIndex = 2;

        private const string SqlCommandTextSequentialData =
            "INSERT INTO SequentialData ([Timestamp], [InterfaceID], [Address], [AddressHigh], [AddressLow], [ResourceId], [Name], [Value]) VALUES \r\n                                         (@Timestamp,  @InterfaceId,  @Address,  @AddressHigh,  @AddressLow,  @ResourceId,  @Name,  @Value)";

        private const string TableNamePlaceholder = "#TABLE_NAME#";

        #endregion

        #region SQL Commands

        /// <summary>
        /// Per-type query texts are read once from the string table; those passed through
        /// BuildInternalSqlCommandText still hold the table placeholder, which is replaced with
        /// this instance's table name at use.
        /// </summary>
        private static readonly string InsertQuery = StringTable.Get(50540);

        private static readonly string StorageEstimateQuery = StringTable.Get(50874);

        private static readonly string PurgeQuery = StringTable.Get(51048);

        private static readonly string LatestTimestampQuery = StringTable.Get(51147);

        private static readonly string OldestTimestampQuery = StringTable.Get(51230);

        private static readonly string RangeCountQuery = StringTable.Get(51313);

        /// <summary>
        /// The format call inserts the placeholder text and the values 2 and 1 into the template,
        /// so the result still contains the placeholder until BuildInternalSqlCommandText swaps in
        /// the table name.
        /// </summary>
        private static readonly string CountQuery = string.Format(StringTable.Get(51481), StringTable.Get(50515), 2, 1);

        #endregion

        #region Fields

        /// <summary>
        /// Shared by every instance: LoadCoalescences increments it after opening its private
        /// connection and decrements it in its finally block.
        /// </summary>
        private static int openConnectionCount;

        private readonly ResourceLabel label;

        /// <summary>
        /// Cached commands are reused while their Connection matches the connection being used, and
        /// are rebuilt and prepared again otherwise.
        /// </summary>
        private SqlCommand rangeCountCommand;

        private SqlCommand countCommand;

        /// <summary>
        /// Query strings are built on first use from the table name by the matching private
        /// properties, then kept for the life of the instance.
        /// </summary>
        private string purgeLookupQuery;

        private string endRecordQuery;

        private string selectByIdQuery;

        private string startRecordQuery;

        private string synchronousRecordQuery;

        private string asynchronousRecordQuery;

        private SqlCommand saveValueCommand;

        private SqlCommand saveRecordCommand;

        private SqlCommand selectByIdCommand;

        private SqlCommand rangeCommand;

        private SqlCommand sinceCommand;

        private string rangeQuery;

        private string recordsSinceQuery;

        /// <summary>
        /// Starts at -1 and becomes the database id of the most recent All record saved through
        /// SaveRecord; SetHistoricalParameters writes it into the LastAll column of later dependent
        /// records.
        /// </summary>
        private int lastAllId = -1;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricalSqlStore"/> class.
        /// </summary>
        /// <param name="context">The persistence context.</param>
        /// <param name="label">The resource label associated to this resource's data.</param>
        internal HistoricalSqlStore(PersistenceContext context, ResourceLabel label) : base(context)
        {
            // The label fixes the table name used by every query, so one instance only ever
            // touches one table.
            this.label = label;
        }

        #region DataOperator Implementation

        /// <summary>
        /// Gets the resource label associated to this resource's data.
        /// </summary>
        internal ResourceLabel Label { get { return this.label; } }

        /// <summary>
        /// Gets the unique resource's Table's name.
        /// </summary>
        internal string TableNameForLabel { get { return StringTable.Get(47785) + Label.FileSafeCode + StringTable.Get(47816); } }

        /// <summary>
        /// Obtains the timestamp of the oldest historical data.
        /// </summary>
        /// <returns>The timestamp, or <c>null</c> if no data exists.</returns>
        internal DateTime? GetOldestTimestamp()
        {
            // Serializes with the save and purge methods, which share the same connection and
            // activity state.
            lock (this.syncRoot)
            {
                return GetOldestTimestampImplementation();
            }
        }

        /// <summary>
        /// Obtains the timestamp of the most recent historical data, or the current date if no historical data exists.
        /// </summary>
        /// <returns>The timestamp, or the current date if no historical data exists.</returns>
        internal DateTime GetLatestTimestamp()
        {
            // Same locking as GetOldestTimestamp; an empty table yields the current time, not a
            // null.
            lock (this.syncRoot)
            {
                return GetLatestTimestampImplementation();
            }
        }

        /// <summary>
        /// Gets the historical record contained by the table that has an specific id.
        /// </summary>
        /// <param name="id">The record id.</param>
        /// <param name="conn">SQL connection, already open (by default the shared one).</param>
        /// <returns>The historical record, or <c>null</c>, if not found.</returns>
        internal HistoricalRecord? GetRecordById(int id, SqlConnection conn = null)
        {
            // The lock covers the whole try block, so a failure is logged and turned into null
            // while the lock is still held; conn lets callers that stream on their own connection
            // look up records on it.
            lock (this.syncRoot)
            try
            {
                #region WRITE PREPARED COMMAND
                HistoricalRecord? record = null;
                // The cached command is reused only if IsPrepared accepts it for the target
                // connection; otherwise a new one is built and prepared for that connection.
                if (!ValueConverter.IsPrepared(this.selectByIdCommand, conn ?? this.connection))
                {
                    this.selectByIdCommand = new SqlCommand
                    {
                        Connection = conn ?? this.connection,
                        CommandType = CommandType.Text,
                        CommandText = this.SelectByIdQuery
                    };
                    // The id is set as the parameter is created, so the first call needs no
                    // separate assignment.
                    this.selectByIdCommand.Parameters.Add(StringTable.Get(47819), SqlDbType.Int).Value = id;
                    this.selectByIdCommand.Prepare();
                }
                else
                {
                    // On a reused command only the id value changes; the prepared text and
                    // parameter type stay as they were.
                    this.selectByIdCommand.Parameters[StringTable.Get(47819)].Value = id;
                }
                #endregion

                // Only the first row is read, so if the query returns several rows for one id the
                // rest are ignored.
                using (SqlDataReader reader = this.selectByIdCommand.ExecuteReader())
                {
                    // GetRecordByDataReader may itself return null for an unreadable row, which
                    // passes through as the result.
                    if (reader.Read())
                        record = GetRecordByDataReader(reader);
                    return record;
                }
            }
            catch (Exception ex)
            {
                // The failing id is included in the trace so the record can be found again.
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this,
                    StringTable.Get(47826), new object[] { id }, StringTable.Get(47863), ex);
                // Any failure, such as a closed connection, is reported to the caller the same way
                // as a missing record.
                return null;
            }
        }

        /// <summary>
        /// Estimates the number of records stored between the asked interval.
        /// </summary>
        /// <param name="timeInterval">The time interval to evaluate.</param>
        /// <returns>The estimated number of records.</returns>
        internal long EstimateStorageSize(TimeInterval timeInterval)
        {
            // The result adds two counts: an estimate from a text query and the range count
            // weighted by 16.
            long count = 0;
            lock (this.syncRoot)
            try
            {
                // Marks the retrieving-information activity before any query; the finally block
                // releases it even when the method returns 0.
                this.ReopenConnection(DataActivityStatus.RetrievingInformation);
                // Both ends are snapped with ToSqlStart and ToSqlEnd and rendered as SQL literals,
                // because this query is built by string formatting rather than with parameters.
                string since = ValueConverter.ToSqlText(ValueConverter.ToSqlStart(timeInterval.Since));
                string until = ValueConverter.ToSqlText(ValueConverter.ToSqlEnd(timeInterval.Until));

                string sql = string.Format(StorageEstimateQuery, since, until);
                using (var cmd = new SqlCommand(BuildInternalSqlCommandText(sql)))
                {
                    cmd.Connection = this.connection;
                    // The long-command timeout setting is a TimeSpan, so it is converted to whole
                    // seconds for CommandTimeout.
                    cmd.CommandTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);
                    object result = cmd.ExecuteScalar();
                    // ToInt64 turns the scalar into a number so a single value can be added onto
                    // count.
                    count += ValueConverter.ToInt64(result);
                }

                // SimulatedSynchronousRecords takes the same lock again, which the reentrant lock
                // allows; for a scalar of 100 and a range count of 5 the result is 100 + 5 × 16 =
                // 180.
                count += SimulatedSynchronousRecords(timeInterval) * 16;
            }
            catch (Exception ex)
            {
                // Any error, including one raised by SimulatedSynchronousRecords, makes the whole
                // estimate 0 rather than a partial count.
                Tracer.Trace((TraceScope)TraceLevel.Error, ex.Message);
                return 0;
            }
            finally
            {
                this.ReleaseState(DataActivityStatus.RetrievingInformation);
            }

            return count;
        }

        /// <summary>
        /// Gets the record count corresponding to <paramref name="timeInterval"/>.
        /// </summary>
        /// <param name="timeInterval">The time interval to evaluate.</param>
        /// <returns>The number of records.</returns>
        internal int CountRecords(TimeInterval timeInterval)
        {
            // The whole count runs under the lock, so the cached countCommand is never touched by
            // two threads at once.
            lock (this.syncRoot)
            {
                try
                {
                    this.ReopenConnection(DataActivityStatus.RetrievingHistoricalDataCount);

                    // The command is rebuilt when the shared connection has been replaced, because
                    // a prepared command belongs to one connection.
                    if (this.countCommand == null ||
                        this.countCommand.Connection != this.connection)
                    {
                        this.countCommand = new SqlCommand
                        {
                            Connection = this.connection,
                            CommandType = CommandType.Text,
                            CommandText = this.BuildInternalSqlCommandText(CountQuery)
                        };
                        // Parameters are declared here without values so the command can be
                        // prepared; values are set on every call below.
                        SqlParameter sqlParamTimestamp =
                            this.countCommand.Parameters.Add(StringTable.Get(45884),
                                SqlDbType.DateTime);
                        SqlParameter sqlParamTimestampEnd =
                            this.countCommand.Parameters.Add(StringTable.Get(3323),
                                SqlDbType.DateTime);
                        this.countCommand.Prepare();
                    }

                    // Start and end are snapped to SQL bounds each call, so the same prepared
                    // command serves any interval.
                    this.countCommand.Parameters[StringTable.Get(45884)].Value =
                        ValueConverter.ToSqlStart(timeInterval.Since);
                    this.countCommand.Parameters[StringTable.Get(3323)].Value =
                        ValueConverter.ToSqlEnd(timeInterval.Until);

                    this.countCommand.CommandTimeout =
                        Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);

                    // Any exception here, including a scalar that cannot be cast to int, ends in
                    // the catch block and yields 0.
                    return (int) this.countCommand.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    Tracer.Trace((TraceScope)TraceLevel.Error, ex.Message);
                    return 0;
                }
                finally
                {
                    #region CHANGE DATA ACTIVITY

                    this.ReleaseState(DataActivityStatus.RetrievingHistoricalDataCount);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets the last <see cref="HistoricalCoalescence"/> before the <paramref name="site"/> end of validity, or now.
        /// </summary>
        /// <param name="site">The <c>site</c> used to determine the time.</param>
        /// <returns>An instance of <see cref="IHistoricalCoalescence"/> corresponding to the wanted time.</returns>
        internal IHistoricalCoalescence GetLastCoalescence(CompactSite site)
        {
            // A null site returns null without taking the lock or changing the activity state.
            if (site == null)
                return null;

            lock (this.syncRoot)
            {
                try
                {
                    // The loading state is set before the read so that other work checking for an
                    // active state, such as PurgeRecordsBefore, stays away while the lookup runs.
                    this.ReopenConnection(DataActivityStatus.LoadingData);

                    var serializer = site.HistoricalSerializer;
                    // A fresh site buffer built from the label and the site's serializer receives
                    // the rebuilt state.
                    var buffer = new HistoricalSiteData((string)this.Label, serializer);
                    // The target time is the earlier of the site's end of validity and now;
                    // passing true selects AsynchronousRecordQuery as the query that finds the
                    // nearest record.
                    var data = this.CreateHistoricalCoalescenceAlongWithLastAll(
                        buffer, DateTimeHelper.Min(site.ValidEndTime, DateTime.Now), /* asynchronous */ true,
                        this.Connection);

                    // A null pair, meaning no record or one that belongs to another site, becomes
                    // a null result; otherwise only the coalescence is returned and the record is
                    // dropped.
                    return data?.FirstItem;
                }
                catch (Exception ex)
                {
                    Tracer.Trace((TraceScope)TraceLevel.Error, ex.Message);
                    return null;
                }
                finally
                {
                    #region CHANGE DATA ACTIVITY
                    this.ReleaseState(DataActivityStatus.LoadingData);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets all the <see cref="IHistoricalCoalescence"/> inside the <paramref name="site"/>, of which 
        /// their <see cref="HistoricalDataRequest"/> (and that request's profile) 
        /// indicate what data is going to be loaded.
        /// </summary>
        /// <param name="site">The <see cref="CompactSite"/> from which information is going to be loaded.</param>
        /// <param name="request">The <see cref="HistoricalDataRequest"/> from which the data will be refined after being loaded.</param>
        /// <returns>The coalescences corresponding to the wanted time.</returns>
        internal IEnumerable<IHistoricalCoalescence> EnumerateCoalescences(
            CompactSite site, HistoricalDataRequest request)
        {
            // This is an iterator, so nothing below runs, and no query is issued, until the caller
            // starts enumerating.
            DateTime minTimestamp = DateTime.MaxValue, maxTimestamp = DateTime.MinValue;
            var dataFatalError = false;

            IEnumerable<IHistoricalCoalescence> coalescences;
            // A HACCP base profile takes precedence over the requested refinement type and always
            // goes through GroupBy with the defrost latency.
            if (request.BaseProfile.IsHaccp)
            {
                coalescences = this.GroupBy(site, request, HistoricalDataProfile.DefrostLatency,
                    request.BaseProfile.HaccpProfileDefrostCheck);
            }
            else
            {
                switch (request.Options.RefinementType)
                {
                    case HistoricalDataRequestRefinementType.ByComputingResource:
                        coalescences = this.LoadCoalescences(site, request);
                        break;
                    case HistoricalDataRequestRefinementType.AllByEachTimespan:
                        coalescences = this.LoadHistoricalDataBetweenWithAvailableDataRefinement(site, request);
                        break;
                    case HistoricalDataRequestRefinementType.FirstByEachTimespan:
                        coalescences = this.LoadHistoricalDataBetweenByRefinementSpan(site, request);
                        break;
                    // An unknown refinement type yields an empty sequence rather than throwing.
                    default:
                        coalescences = null;
                        break;
                }
            }

            if (coalescences == null)
                yield break;

            foreach (var data in coalescences)
            {
                // The item is yielded before its error flag is checked, so a failing coalescence
                // still reaches the caller.
                yield return data;

                if (data != null && data.FatalError)
                {
                    // With stop-on-error enabled, the first fatal item ends the enumeration after
                    // it has been returned, and is traced on its own.
                    if (GenericSettings.HistoricalStopOnError)
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                            string.Format(StringTable.Get(107527), data.Timestamp, site.PersistenceState.Id));
                        yield break;
                    }

                    // Without stop-on-error, errors are only tallied, and one summary trace
                    // covering their time range is written after the loop.
                    dataFatalError = true;

                    // Min starts at MaxValue and max at MinValue so that the first fatal item sets
                    // both ends; for items at 10:00 and 10:20 the summary covers 10:00 to 10:20.
                    minTimestamp = DateTimeHelper.Min(minTimestamp, data.Timestamp);
                    maxTimestamp = DateTimeHelper.Max(maxTimestamp, data.Timestamp);
                }
            }

            // Only reached when the whole sequence has been enumerated; a caller that stops early
            // gets no summary trace.
            if (dataFatalError)
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(StringTable.Get(107703), minTimestamp, maxTimestamp, site.PersistenceState.Id));
        }

        /// <summary>
        /// Purges the historical data up to the record found for <paramref name="since"/>.
        /// </summary>
        /// <param name="since">The time used to find the purge limit.</param>
        internal void PurgeRecordsBefore(DateTime since)
        {
            // The check for an active state happens under the lock, so a purge is skipped rather
            // than run while another activity holds the connection.
            lock (this.syncRoot)
            {
                if (this.IsAnyStateActive)
                    return;

                try
                {
                    this.ReopenConnection(DataActivityStatus.PurgingData);
                    // The purge bound is the timestamp of the record that PurgeLookupQuery finds
                    // near since, not since itself; when no record is found nothing is deleted.
                    var completeData = this.GetProximateHistoricalRecordTo(since, this.PurgeLookupQuery, this.Connection);
                    if (!completeData.HasValue)
                        return;

                    var date = completeData.Value.Timestamp;
                    SqlCommand cmd = new SqlCommand() { Connection = this.connection, CommandType = CommandType.Text };
                    cmd.CommandText = this.BuildInternalSqlCommandText(PurgeQuery);
                    cmd.CommandTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);
                    // Only this bound is passed as a parameter; which rows are deleted relative to
                    // it is decided by PurgeQuery.
                    cmd.Parameters.Add(StringTable.Get(3323), SqlDbType.DateTime).Value = date;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Tracer.Trace((TraceScope)TraceLevel.Error, ex.Message);
                }
                finally
                {
                    this.ReleaseState(DataActivityStatus.PurgingData);
                }
            }
        }

        #region Save methods

        /// <summary>
        /// Saves historical data in this part.
        /// </summary>
        /// <param name="data">The historical data to save.</param>
        internal void SaveRecord(HistoricalRecord data)
        {
            // Saving holds the lock across the command build, the insert and the update of
            // lastAllId, so dependent records always see a consistent last All id.
            lock (this.syncRoot)
            {
                try
                {
                    #region WRITE PREPARED COMMAND
                    this.ReopenConnection(DataActivityStatus.SavingData);

                    // A VarBinary parameter keeps the size it was prepared with, so a record whose
                    // BinaryLength differs forces a new command; for example, after a 64-byte
                    // record, an 80-byte record rebuilds it.
                    if (this.saveRecordCommand == null || this.saveRecordCommand.Connection != this.connection ||
                        this.saveRecordCommand.Parameters[StringTable.Get(47964)].Size != data.BinaryLength)
                    {
                        this.saveRecordCommand = new SqlCommand()
                        {
                            Connection = this.connection,
                            CommandType = CommandType.Text,
                            CommandText = this.BuildInternalSqlCommandText(InsertQuery)
                        };
                        SqlParameter spTimestamp =
                            this.saveRecordCommand.Parameters.Add(StringTable.Get(6089),
                                SqlDbType.DateTime);
                        SqlParameter spType = this.saveRecordCommand.Parameters.Add(StringTable.Get(16047),
                            SqlDbType.SmallInt);
                        SqlParameter spLastAll = this.saveRecordCommand.Parameters.Add(StringTable.Get(47975),
                            SqlDbType.Int);
                        SqlParameter spRefId = this.saveRecordCommand.Parameters.Add(StringTable.Get(47996),
                            SqlDbType.Int);
                        SqlParameter spCrc = this.saveRecordCommand.Parameters.Add(StringTable.Get(48009),
                            SqlDbType.Int);
                        // The binary parameter is sized to this record's length, which is the size
                        // the check above compares against on the next call.
                        SqlParameter spData = this.saveRecordCommand.Parameters.Add(
                            StringTable.Get(47964), SqlDbType.VarBinary, data.BinaryLength);
                        this.saveRecordCommand.Prepare();
                    }
                    // Parameters are filled with the lastAllId value from before this insert, so
                    // an All record never points to itself.
                    SetHistoricalParameters(this.saveRecordCommand, data, this.lastAllId);

                    #endregion

                    // The insert runs first so that GetPersistenceId can read back the id produced
                    // for this record.
                    this.saveRecordCommand.ExecuteNonQuery();
                    // Only All records move lastAllId; later synchronous and asynchronous saves
                    // then link to this new id.
                    if (data.Type == HistoricalRecordType.All)
                        this.lastAllId = this.GetPersistenceId(this.saveRecordCommand);
                }
                catch (Exception generalException)
                {
                    // Failures are only traced, so a failed All insert leaves lastAllId pointing
                    // at the previous All record.
                    Tracer.Trace((TraceScope)TraceLevel.Error, generalException.Message);
                }
                finally
                {
                    #region CHANGE DATA ACTIVITY

                    this.ReleaseState(DataActivityStatus.SavingData);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Saves a single resource value in the sequential data.
        /// </summary>
        /// <param name="label">Resource label.</param>
        /// <param name="timestamp">The timestamp to save.</param>
        /// <param name="coordinates">The resource coordinates to save.</param>
        /// <param name="name">The name to save.</param>
        /// <param name="value">The value to save.</param>
        internal void SaveResourceValue(ResourceLabel label, DateTime timestamp, ResourceCoordinates coordinates, string name, decimal value)
        {
            // Uses the same lock and saving state as SaveRecord, but a separate cached command
            // with its own query text.
            lock (this.syncRoot)
            {
                try
                {
                    #region WRITE PREPARED COMMAND
                    this.ReopenConnection(DataActivityStatus.SavingData);

                    // Unlike SaveRecord, this command has no size-dependent parameter, so only a
                    // change of connection forces a rebuild.
                    if (this.saveValueCommand == null || 
                        this.saveValueCommand.Connection != this.connection)
                    {
                        this.saveValueCommand = new SqlCommand()
                        {
                            Connection = this.connection,
                            CommandType = CommandType.Text,
                            CommandText = this.BuildInternalSqlCommandText(StringTable.Get(48036))
                        };
                        SqlParameter spTimestamp =
                            this.saveValueCommand.Parameters.Add(StringTable.Get(6089),
                                SqlDbType.DateTime);
                        SqlParameter spInterface = this.saveValueCommand.Parameters.Add(StringTable.Get(48588),
                            SqlDbType.Int);
                        SqlParameter spDeviceAddress = this.saveValueCommand.Parameters.Add(StringTable.Get(48613),
                            SqlDbType.Int);
                        SqlParameter spDeviceHighAddress = this.saveValueCommand.Parameters.Add(StringTable.Get(48630),
                            SqlDbType.Int);
                        SqlParameter spDeviceLowAddress = this.saveValueCommand.Parameters.Add(StringTable.Get(48655),
                            SqlDbType.Int);
                        // The text parameters are declared with size -1, so strings of any length
                        // can be bound.
                        SqlParameter spResourceId = this.saveValueCommand.Parameters.Add(StringTable.Get(48678),
                            SqlDbType.NText, -1);
                        SqlParameter spVariableName = this.saveValueCommand.Parameters.Add(StringTable.Get(13196),
                            SqlDbType.NText, -1);
                        SqlParameter spValue = this.saveValueCommand.Parameters.Add(StringTable.Get(48701),
                            SqlDbType.Float);
                        this.saveValueCommand.Prepare();
                    }
                    // The timestamp goes through the same conversion with false as in
                    // SetHistoricalParameters, so both kinds of rows store times alike.
                    this.saveValueCommand.Parameters[StringTable.Get(6089)].Value = ValueConverter.ToSqlDateTime(timestamp, false);
                    this.saveValueCommand.Parameters[StringTable.Get(48588)].Value = coordinates.InterfaceCoordinates.Id;
                    this.saveValueCommand.Parameters[StringTable.Get(48613)].Value = coordinates.DeviceId.Address;
                    // The device family, not an address, is written to the third address-related
                    // parameter.
                    this.saveValueCommand.Parameters[StringTable.Get(48630)].Value = coordinates.DeviceId.Family;
                    this.saveValueCommand.Parameters[StringTable.Get(48655)].Value = coordinates.DeviceId.LowAddress;
                    // The resource id is stored in its string form in a text column.
                    this.saveValueCommand.Parameters[StringTable.Get(48678)].Value = coordinates.ResourceId.ToString();
                    this.saveValueCommand.Parameters[StringTable.Get(13196)].Value = name;
                    // The decimal value is bound to a Float parameter, so it is stored as a
                    // floating-point number.
                    this.saveValueCommand.Parameters[StringTable.Get(48701)].Value = value;
                    
                    #endregion

                    this.saveValueCommand.ExecuteNonQuery();
                }
                catch (Exception generalException)
                {
                    Tracer.Trace((TraceScope)TraceLevel.Error, generalException.Message);
                }
                finally
                {
                    #region CHANGE DATA ACTIVITY

                    this.ReleaseState(DataActivityStatus.SavingData);

                    #endregion
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Purges all the stored records.
        /// </summary>
        internal void PurgeAllRecords()
        {
            // This method takes no lock and does not check for an active state before running its
            // command.
            try
            {
                this.ReopenConnection(DataActivityStatus.PurgingData);
                // The statement comes from the string table as is and does not go through
                // BuildInternalSqlCommandText, so no table placeholder is replaced.
                var cmd = new SqlCommand() { Connection = this.connection, CommandType = CommandType.Text, CommandText = StringTable.Get(48714) };
                var result = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Tracer.Trace((TraceScope)TraceLevel.Error, ex.Message);
            }
            finally
            {
                this.ReleaseState(DataActivityStatus.PurgingData);
            }
        }

        #region Base

        /// <summary>
        /// Gets the type of the data activity status.
        /// </summary>
        protected override Type StateType { get { return typeof(DataActivityStatus); } }

        /// <summary>
        /// Gets the keys required by this part.
        /// </summary>
        protected override IEnumerable<string> RequiredKeys
        {
            get
            {
                // These two string-table keys are the keys the base class requires for this part.
                return new string[] { StringTable.Get(8239), StringTable.Get(48773) };
            }
        }

        /// <summary>
        /// Initializes this part.
        /// </summary>
        protected override void Initialize()
        {
            // Opening and releasing right away establishes the connection during initialization
            // without leaving the loading state active.
            this.ReopenConnection(DataActivityStatus.LoadingData);
            this.ReleaseState(DataActivityStatus.LoadingData);
        }

        /// <summary>
        /// Like the other query properties below, it is built lazily and cached; a null or empty
        /// cached value is rebuilt, and since the table name depends only on the label, the cache
        /// stays valid.
        /// </summary>
        private string PurgeLookupQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.purgeLookupQuery))
                    this.purgeLookupQuery = StringTable.Get(48802) + this.TableNameForLabel + StringTable.Get(48843);
                return this.purgeLookupQuery;
            }
        }

        private string EndRecordQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.endRecordQuery))
                    this.endRecordQuery = StringTable.Get(48802) + this.TableNameForLabel + StringTable.Get(48952);
                return this.endRecordQuery;
            }
        }

        private string StartRecordQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.startRecordQuery))
                    this.startRecordQuery = string.Format(StringTable.Get(49063), this.TableNameForLabel, 0);
                return this.startRecordQuery;
            }
        }

        private string SynchronousRecordQuery
        {
            get
            {
                // The synchronous and asynchronous templates both receive the table name plus 1
                // and 2, and differ only in the string-table entry used.
                if (string.IsNullOrEmpty(this.synchronousRecordQuery))
                    this.synchronousRecordQuery = string.Format(StringTable.Get(49253), this.TableNameForLabel, 1, 2);
                return this.synchronousRecordQuery;
            }
        }

        private string AsynchronousRecordQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.asynchronousRecordQuery))
                    this.asynchronousRecordQuery = string.Format(StringTable.Get(49471), this.TableNameForLabel, 1, 2);
                return this.asynchronousRecordQuery;
            }
        }

        private string SelectByIdQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.selectByIdQuery))
                    this.selectByIdQuery = StringTable.Get(48802) + this.TableNameForLabel + StringTable.Get(49691);
                return this.selectByIdQuery;
            }
        }

        private string RangeQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.rangeQuery))
                    this.rangeQuery = StringTable.Get(49722) + this.TableNameForLabel + StringTable.Get(49751);
                return this.rangeQuery;
            }
        }

        private string RecordsSinceQuery
        {
            get
            {
                if (string.IsNullOrEmpty(this.recordsSinceQuery))
                    this.recordsSinceQuery = string.Format(StringTable.Get(49820), this.TableNameForLabel, 4, 3);
                return this.recordsSinceQuery;
            }
        }

        #endregion

        #region Internals

        /// <summary>
        /// The command must already contain the six parameters declared in SaveRecord, or the
        /// indexer lookups fail.
        /// </summary>
        private static void SetHistoricalParameters(SqlCommand cmd, HistoricalRecord data, int lastAllId)
        {
            cmd.Parameters[StringTable.Get(6089)].Value = ValueConverter.ToSqlDateTime(data.Timestamp, false);
            // The record type enum is stored as a short to match the SmallInt column.
            cmd.Parameters[StringTable.Get(16047)].Value = (short)data.Type;
            cmd.Parameters[StringTable.Get(47996)].Value = data.RefId;
            cmd.Parameters[StringTable.Get(48009)].Value = data.BinaryLength;
            cmd.Parameters[StringTable.Get(47964)].Value = data.BinaryData;
            SqlParameter spLastAll = cmd.Parameters[StringTable.Get(47975)];
            // LastAll is set only for Synchronous, DeviceAsynchronous and Asynchronous records;
            // All, Single and Alarm records store DBNull. If no All record has been saved yet,
            // dependent records store -1.
            spLastAll.Value = data.Type == HistoricalRecordType.Synchronous
                              || data.Type == HistoricalRecordType.DeviceAsynchronous
                              || data.Type == HistoricalRecordType.Asynchronous
                ? (object)lastAllId
                : DBNull.Value;
        }

        /// <summary>
        /// Gets the record by data reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>The record, or <c>null</c> if it could not be read.</returns>
        private static HistoricalRecord? GetRecordByDataReader(IDataRecord reader)
        {
            // The column positions 0 to 6 used below must match the column order of every query
            // whose rows pass through here.
            HistoricalRecord record;
            record = new HistoricalRecord();
            try
            {
                // A null reader yields a default-initialized record, not null, so callers cannot
                // tell it apart from a real row by HasValue.
                if (reader == null)
                    return record;

                // The length is read first because it sizes the buffer that GetBytes fills.
                short len = reader.GetInt16(5 /* BinaryLength */);
                
                record.Id = reader.GetInt32(0 /* Id */);
                record.Timestamp = reader.GetDateTime(1 /* Timestamp */);
                record.Type = (HistoricalRecordType) reader.GetInt16(2 /* Type */);
                // A null LastAll column becomes -1, which GetRecordById then looks up without
                // finding a matching row.
                record.LastAllId = ValueConverter.ToInt32(reader[3 /* LastAllId */], -1);
                record.RefId = reader.GetInt32(4 /* RefId */);
                record.BinaryLength = len;
                var data = new byte[len];
                // Copies exactly len bytes from offset 0; a length of 0 gives an empty array.
                reader.GetBytes(6 /* BinaryData */, 0, data, 0, len);
                record.BinaryData = data;
                return record;
            }
            catch (Exception ex)
            {
                // Any read or cast error becomes a warning and null, which the range iterators
                // skip or use to stop, depending on the stop-on-error setting.
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence),
                    StringTable.Get(49986), ex);
                return null;
            }
        }

        /// <summary>
        /// Creates an <see cref="HistoricalCoalescence"/> for a specified data, along with its lastAll (based on the pair linked record).
        /// </summary>
        /// <param name="site">The site to retrieve historical data.</param>
        /// <param name="timestamp">The timestamp of the historical record to retrieve.</param>
        /// <param name="asynchronous">Indicates if we need an asynchronous result.</param>
        /// <param name="conn">SQL connection.</param>
        /// <returns>An <see cref="HistoricalCoalescence"/>'s instance with the mentioned features.</returns>
        private Pair<HistoricalCoalescence, HistoricalRecord> CreateHistoricalCoalescenceAlongWithLastAll(
            HistoricalSiteData site, DateTime timestamp, bool asynchronous, SqlConnection conn)
        {
            // The asynchronous flag only chooses which nearest-record query finds the target
            // record.
            var commandText = asynchronous
                ? this.AsynchronousRecordQuery
                : this.SynchronousRecordQuery;

            HistoricalRecord? diff;
            // Without a record near the timestamp there is nothing to rebuild, so the caller gets
            // null.
            if ((diff = this.GetProximateHistoricalRecordTo(timestamp, commandText, conn)) == null)
                return null;
            
            // A record stored for a different site id is not used to rebuild this site's state.
            if (diff.Value.RefId != site.Site.PersistenceState.Id)
                return null;

            // An All record is its own base; any other record fetches its LastAll record by id on
            // the same connection.
            var lastAll = (diff.Value.Type == HistoricalRecordType.All) ? diff : this.GetRecordById(diff.Value.LastAllId, conn);
            // If that lookup fails, the target record itself becomes the base, so the state is
            // built from it alone.
            lastAll = lastAll ?? diff.Value;
            // The coalescence starts as a copy of the base record's state.
            var differential = HistoricalCoalescence.CreateSynchronousBased(this.Label, site, lastAll.Value);

            // For a non-All target, the records between base and target are replayed in order and
            // the target is applied last; for base id 10 and target id 15, the rows the
            // since-query returns for 10 and 15 are added, then record 15.
            if (diff.Value.Type != HistoricalRecordType.All)
            {
                foreach (var add in this.HistoricalRecordsBetween(lastAll.Value.Id, diff.Value.Id, conn))
                    differential.Add(add, false);
                differential.Add(diff.Value, false);
            }

            // The second item is the target record, whose id LoadCoalescences uses as the lower
            // bound of its range scan.
            return new Pair<HistoricalCoalescence, HistoricalRecord>(differential, diff.Value);
        }

        /// <summary>
        /// Gets the most proximate <see cref="HistoricalRecord"/> to a specified time (<paramref name="toDateTime"/>).
        /// </summary>
        /// <param name="toDateTime">The timestamp.</param>
        /// <param name="commandText">The SQL command text.</param>
        /// <param name="conn">SQL connection.</param>
        /// <returns>An instance of <see cref="HistoricalRecord"/> if some data was matching the timestamp restrictions; otherwise, <c>null</c>.</returns>
        private HistoricalRecord? GetProximateHistoricalRecordTo(DateTime toDateTime, string commandText, SqlConnection conn)
        {
            // Which record counts as nearest, before or after the time, is decided by commandText;
            // this method only binds the time and reads the first row.
            try
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = commandText;
                    cmd.Parameters.Add(StringTable.Get(50103), SqlDbType.DateTime).Value = toDateTime;

                    SqlDataReader reader;
                    // Execution failures are traced as warnings with the query and connection,
                    // while other failures fall to the outer catch as errors.
                    try
                    {
                        reader = cmd.ExecuteReader();
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), this,
                            StringTable.Get(50122), new object[] { toDateTime, commandText, conn }, StringTable.Get(50211), ex);
                        return null;
                    }

                    // The reader is disposed here whether or not a row was read.
                    using (reader)
                        if (reader.Read()) return GetRecordByDataReader(reader);
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this,
                    StringTable.Get(50353), new object[] { toDateTime, commandText, conn }, StringTable.Get(47863), ex);
                return null;
            }
            // Reached when the query returns no rows.
            return null;
        }

        /// <summary>
        /// Counts the records of the time interval using the range count query.
        /// </summary>
        private int SimulatedSynchronousRecords(TimeInterval timeInterval)
        {
            // This method has no catch block, so a failure reaches the caller after the finally
            // block has released the state.
            lock (this.syncRoot)
            {
                try
                {
                    this.ReopenConnection(DataActivityStatus.RetrievingHistoricalDataCount);

                    // The command is rebuilt only when it is missing or the shared connection has
                    // changed.
                    if (this.rangeCountCommand == null ||
                        this.rangeCountCommand.Connection != this.connection)
                    {
                        this.rangeCountCommand = new SqlCommand
                        {
                            Connection = this.connection,
                            CommandType = CommandType.Text,
                            CommandText = this.BuildInternalSqlCommandText(RangeCountQuery)
                        };
                        SqlParameter sqlParamTimestamp =
                            this.rangeCountCommand.Parameters.Add(StringTable.Get(45884), SqlDbType.DateTime);
                        SqlParameter sqlParamTimestampEnd =
                            this.rangeCountCommand.Parameters.Add(StringTable.Get(3323), SqlDbType.DateTime);
                        this.rangeCountCommand.Prepare();
                    }

                    this.rangeCountCommand.Parameters[StringTable.Get(45884)].Value =
                        ValueConverter.ToSqlStart(timeInterval.Since);
                    this.rangeCountCommand.Parameters[StringTable.Get(3323)].Value =
                        ValueConverter.ToSqlEnd(timeInterval.Until);

                    // The scalar is cast directly to int, so a null result throws and the
                    // exception reaches the caller.
                    return (int)this.rangeCountCommand.ExecuteScalar();
                }
                finally
                {
                    this.ReleaseState(DataActivityStatus.RetrievingHistoricalDataCount);
                }
            }
        }

        /// <summary>
        /// Gets all the records between two record identifiers using the range query.
        /// </summary>
        private IEnumerable<HistoricalRecord> HistoricalRecordsInRange(int start, int end, SqlConnection conn)
        {
            // As an iterator, the command is built or reused only when enumeration starts, not
            // when the method is called.
            if (!ValueConverter.IsPrepared(this.rangeCommand, conn))
            {
                this.rangeCommand = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = this.RangeQuery
                };
                // Start and end are bound when the command is created, then only the values change
                // on later calls with the same connection.
                this.rangeCommand.Parameters.Add(StringTable.Get(107397), SqlDbType.Int).Value = start;
                this.rangeCommand.Parameters.Add(StringTable.Get(53749), SqlDbType.Int).Value = end;
                this.rangeCommand.Prepare();
            }
            else
            {
                this.rangeCommand.Parameters[StringTable.Get(107397)].Value = start;
                this.rangeCommand.Parameters[StringTable.Get(53749)].Value = end;
            }

            // The reader stays open on conn for the whole enumeration, so conn cannot run another
            // reader until the caller finishes or disposes the sequence.
            using (SqlDataReader reader = this.rangeCommand.ExecuteReader())
                while (reader.Read())
                {
                    var record = GetRecordByDataReader(reader);

                    // An unreadable row is skipped, unless stop-on-error is on, in which case one
                    // warning is traced and the sequence ends.
                    if (record.HasValue)
                    {
                        yield return record.Value;
                    }
                    else if (GenericSettings.HistoricalStopOnError)
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), StringTable.Get(107410));
                        yield break;
                    }
                }
        }

        /// <summary>
        /// Gets the records between two record identifiers needed to rebuild a synchronous state.
        /// </summary>
        private IEnumerable<HistoricalRecord> HistoricalRecordsBetween(int start, int end, SqlConnection conn)
        {
            // Follows the same pattern as HistoricalRecordsInRange but uses RecordsSinceQuery and
            // its own cached command, so both can be prepared on the same connection.
            if (!ValueConverter.IsPrepared(this.sinceCommand, conn))
            {
                this.sinceCommand = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    CommandText = this.RecordsSinceQuery
                };
                this.sinceCommand.Parameters.Add(StringTable.Get(107397), SqlDbType.Int).Value = start;
                this.sinceCommand.Parameters.Add(StringTable.Get(53749), SqlDbType.Int).Value = end;
                this.sinceCommand.Prepare();
            }
            else
            {
                this.sinceCommand.Parameters[StringTable.Get(107397)].Value = start;
                this.sinceCommand.Parameters[StringTable.Get(53749)].Value = end;
            }

            // Rows come back in the order RecordsSinceQuery defines, and
            // CreateHistoricalCoalescenceAlongWithLastAll replays them onto the base record in
            // that order.
            using (SqlDataReader reader = this.sinceCommand.ExecuteReader())
                while (reader.Read())
                {
                    var record = GetRecordByDataReader(reader);

                    if (record.HasValue)
                    {
                        yield return record.Value;
                    }
                    else if (GenericSettings.HistoricalStopOnError)
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), StringTable.Get(107410));
                        yield break;
                    }
                }
        }

        /// <summary>
        /// Obtains the timestamp of the oldest historical data.
        /// </summary>
        private DateTime? GetOldestTimestampImplementation()
        {
            // There is no catch block here, so query failures reach GetOldestTimestamp's caller;
            // the finally block still releases the state.
            try
            {
                this.ReopenConnection(DataActivityStatus.RetrievingTimestamp);
                SqlCommand cmd = new SqlCommand() { CommandType = CommandType.Text };
                cmd.CommandText = this.BuildInternalSqlCommandText(OldestTimestampQuery);

                cmd.Connection = this.connection;
                object buffer = cmd.ExecuteScalar();
                cmd.Dispose();

                // Both a missing scalar and a database null mean the table is empty, which gives
                // null.
                return buffer == null || buffer == DBNull.Value
                    ? (DateTime?)null
                    : ValueConverter.ToDateTime(buffer);
            }
            finally
            {
                #region CHANGE DATA ACTIVITY

                this.ReleaseState(DataActivityStatus.RetrievingTimestamp);

                #endregion
            }
        }

        /// <summary>
        /// Obtains the timestamp of the most recent historical data, or the current date if no historical data exists.
        /// </summary>
        private DateTime GetLatestTimestampImplementation()
        {
            try
            {
                this.ReopenConnection(DataActivityStatus.RetrievingTimestamp);
                SqlCommand cmd = new SqlCommand() { CommandType = CommandType.Text };
                cmd.CommandText = this.BuildInternalSqlCommandText(LatestTimestampQuery);
                cmd.Connection = this.connection;
                object buffer = cmd.ExecuteScalar();
                cmd.Dispose();

                // When no data exists, the current time is returned in place of a null, so callers
                // always get a date.
                return buffer == null || buffer == DBNull.Value
                    ? DateTime.Now
                    : ValueConverter.ToDateTime(buffer);
            }
            finally
            {
                #region CHANGE DATA ACTIVITY

                this.ReleaseState(DataActivityStatus.RetrievingTimestamp);

                #endregion
            }
        }

        /// <summary>
        /// Builds the internal SQL command text, automatically applying the Resource's table name.
        /// </summary>
        /// <param name="sqlCommand">The SQL command.</param>
        /// <returns>A new SQL command.</returns>
        private string BuildInternalSqlCommandText(string sqlCommand)
        {
            // Every occurrence of the placeholder text is replaced with the label's table name.
            return sqlCommand.Replace(StringTable.Get(50515), this.TableNameForLabel);
        }

        #endregion

        #region Historical

        /// <summary>
        /// Loads all the coalescences of the <paramref name="site"/> inside the interval of the request's computed profile.
        /// </summary>
        /// <param name="site">The <see cref="CompactSite"/> from which information is going to be loaded.</param>
        /// <param name="request">The <see cref="HistoricalDataRequest"/> that indicates what data is going to be loaded.</param>
        /// <returns>The coalescences in chronological order.</returns>
        private IEnumerable<IHistoricalCoalescence> LoadCoalescences(CompactSite site, HistoricalDataRequest request)
        {
            // The request interval is clamped to the site's validity; a 08:00 to 18:00 profile on
            // a site valid from 10:00 to 16:00 reads 10:00 to 16:00.
            var since = DateTimeHelper.Max(request.ComputedProfile.Interval.Since, site.ValidStartTime);
            var until = DateTimeHelper.Min(request.ComputedProfile.Interval.Until, site.ValidEndTime);
            // These id sets decide which device-asynchronous and asynchronous records belong to
            // the site.
            var resourceIds = new HashSet<int>(site.Resources.Select(resource => resource.PersistenceState.Id));
            var deviceIds = new HashSet<int>(site.Devices.Select(device => device.PersistenceState.Id));
            // When the request has asynchronous data off for this site, asynchronous records are
            // dropped before any other handling.
            var skipAsynchronous = !request.HasAsynchronousOn(site);
            var discardedCount = 0;
            var firstDiscarded = default(HistoricalRecord);
            // A private connection lets this long-running stream keep its readers open while other
            // methods use the shared connection.
            SqlConnection conn = null;

            try
            {
                conn = new SqlConnection(ConnectionString);
                conn.Open();
                openConnectionCount++;

                var siteData = new HistoricalSiteData((string)this.Label, site.HistoricalSerializer);
                // The site buffer is biased toward the coordinates of the computed profile.
                siteData.BiasOn((Set<ResourceCoordinates>)request.ComputedProfile);

                // When reading starts at or before the start of validity, the site's first stored
                // record is yielded first as a single-record coalescence.
                if (since <= site.ValidStartTime)
                {
                    var first = this.GetProximateHistoricalRecordTo(since, this.StartRecordQuery, conn);
                    if (first.HasValue)
                        yield return HistoricalCoalescence.CreateSingleRecord(this.Label, siteData, first.Value);
                }

                // False selects SynchronousRecordQuery, so the starting state is rebuilt from the
                // nearest synchronous-type record to since.
                var start = this.CreateHistoricalCoalescenceAlongWithLastAll(siteData, since, false, conn);
                if (start == null)
                    yield break;

                var startCoalescence = start.FirstItem;
                var startRecord = start.SecondItem;
                // A starting state that lies after until means the interval holds no data to
                // stream.
                if (startCoalescence == null || startCoalescence.Timestamp > until)
                    yield break;

                // The clone keeps the yielded state from changing when later records are added to
                // the running synchronous state.
                yield return startCoalescence.DeepClone();

                var synchronous = startCoalescence;
                HistoricalCoalescence variations = null;

                // The end record bounds the id range scanned below; if it lies after until,
                // nothing more is produced.
                var end = this.GetProximateHistoricalRecordTo(until, this.EndRecordQuery, conn);
                if (!end.HasValue || end.Value.Timestamp > until)
                    yield break;

                var synchronousCount = 0;
                // Records are streamed by id from the start record to the end record, so the loop
                // sees them in stored order.
                foreach (var record in this.HistoricalRecordsInRange(startRecord.Id, end.Value.Id, conn))
                {
                    // The ending condition is checked for every record, so a caller can stop a
                    // long read between two records.
                    if (request.EndingCondition != null && request.EndingCondition())
                        break;

                    if (skipAsynchronous && record.BelongsTo(HistoricalRecordType.Asynchronous))
                        continue;

                    // The start record is already part of the yielded starting state and would
                    // otherwise be applied twice.
                    if (record.Id == startRecord.Id)
                        continue;

                    // Only every SynchronousSkip-th synchronous record passes, counting from the
                    // first; with a skip of 3, the first, fourth and seventh pass. SynchronousSkip
                    // must be positive, and 1 keeps them all.
                    if (record.BelongsTo(HistoricalRecordType.Synchronous) &&
                        synchronousCount++ % request.SynchronousSkip > 0)
                        continue;

                    // A pending variation aggregation is emitted before any Single, Synchronous or
                    // All record, so output stays in time order.
                    if (record.BelongsTo(HistoricalRecordType.Single, HistoricalRecordType.Synchronous, HistoricalRecordType.All) &&
                        variations != null && variations.HasData)
                    {
                        // With VariationsOnly set, the aggregation is not filled from the running
                        // synchronous state.
                        variations.FillUpWith(request.Options.VariationsOnly ? null : synchronous);
                        yield return variations;
                        variations = null;
                    }

                    switch (record.Type)
                    {
                        case HistoricalRecordType.Single:
                        case HistoricalRecordType.Alarm:
                            // Records of another site are counted, and the first one kept, for the
                            // single warning written in the finally block.
                            if (record.RefId != site.PersistenceState.Id)
                            {
                                if (discardedCount == 0)
                                    firstDiscarded = record;
                                discardedCount++;
                                continue;
                            }
                            yield return HistoricalCoalescence.CreateSingleRecord(this.Label, siteData, record);
                            break;
                        case HistoricalRecordType.All:
                            if (record.RefId != site.PersistenceState.Id)
                            {
                                if (discardedCount == 0)
                                    firstDiscarded = record;
                                discardedCount++;
                                continue;
                            }
                            // An All record replaces the running synchronous state, so later
                            // records build on it.
                            synchronous = HistoricalCoalescence.CreateSynchronousBased(this.Label, siteData, record);
                            yield return synchronous.DeepClone();
                            break;
                        case HistoricalRecordType.Synchronous:
                            if (record.RefId != site.PersistenceState.Id)
                            {
                                if (discardedCount == 0)
                                    firstDiscarded = record;
                                discardedCount++;
                                continue;
                            }
                            // The record updates the running state, and a clone is yielded for the
                            // same reason as at the start.
                            synchronous.Add(record, false);
                            yield return synchronous.DeepClone();
                            break;
                        case HistoricalRecordType.DeviceAsynchronous:
                        case HistoricalRecordType.Asynchronous:
                            // Device-asynchronous records are matched against device ids and
                            // asynchronous ones against resource ids; records not in the matching
                            // set are discarded.
                            if ((record.Type == HistoricalRecordType.DeviceAsynchronous && !deviceIds.Contains(record.RefId)) ||
                                (record.Type == HistoricalRecordType.Asynchronous && !resourceIds.Contains(record.RefId)))
                            {
                                if (discardedCount == 0)
                                    firstDiscarded = record;
                                discardedCount++;
                                continue;
                            }

                            if (variations == null)
                                variations = HistoricalCoalescence.CreateVariationAggregation(this.Label, siteData);

                            // A record joins the current aggregation only within the aggregation
                            // window and only if CanAggregate accepts it; with a 5-second window
                            // and an aggregation timestamp of 12:00:00, a record at 12:00:03 can
                            // join, while one at 12:00:07 starts a new aggregation.
                            if (!(record.Timestamp - variations.Timestamp > (TimeSpan)GenericSettings.HistoricalVariationAggregation) &&
                                variations.CanAggregate(record))
                            {
                                variations.Add(record, true);
                            }
                            else
                            {
                                // The closed aggregation is emitted only if it holds data, then a
                                // new one is started with the current record.
                                if (variations.HasData)
                                {
                                    variations.FillUpWith(request.Options.VariationsOnly ? null : synchronous);
                                    yield return variations;
                                }

                                variations = HistoricalCoalescence.CreateVariationAggregation(this.Label, siteData);
                                variations.Add(record, false);
                            }

                            // Every accepted asynchronous record is also applied to the running
                            // synchronous state, so later synchronous snapshots include it.
                            synchronous.Add(record, false);
                            break;
                        default:
                            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), this,
                                StringTable.Get(107865),
                                new object[] { site, since, until, skipAsynchronous, request.Options.VariationsOnly, request.EndingCondition },
                                string.Format(StringTable.Get(107954), record.Type));
                            break;
                    }
                }

                // Flushes the last aggregation, which no later record triggered.
                if (variations != null && variations.HasData)
                {
                    variations.FillUpWith(request.Options.VariationsOnly ? null : synchronous);
                    yield return variations;
                }
            }
            finally
            {
                // Runs when the stream ends or when the caller disposes the enumerator early, so
                // the private connection and the static counter are always cleaned up.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                    openConnectionCount--;
                }

                // A single warning reports how many records were discarded and the first of them,
                // rather than one trace per record.
                if (discardedCount > 0)
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence),
                        string.Format(StringTable.Get(108009), discardedCount, site, site.PersistenceState, firstDiscarded, request));
            }
        }

        #region Coalescencia [HACCP]

        /// <summary>
        /// Gets the coalescences of the <paramref name="site"/> grouped by the transitory detection, keeping in
        /// the inspected package only the data inside the <paramref name="latency"/>.
        /// </summary>
        /// <param name="site">The <see cref="CompactSite"/> from which information is going to be loaded.</param>
        /// <param name="request">The <see cref="HistoricalDataRequest"/> from which the data will be refined after being loaded.</param>
        /// <param name="latency">The time kept in the inspected package.</param>
        /// <param name="detectTransitory">The detection applied to the inspected package.</param>
        /// <returns>The detected coalescences.</returns>
        private IEnumerable<IHistoricalCoalescence> GroupBy(CompactSite site, HistoricalDataRequest request, TimeSpan latency, Func<IEnumerable<IHistoricalCoalescence>, IHistoricalCoalescence> detectTransitory)
        {
            // The queue is a sliding window over the loaded coalescences, holding only those
            // within latency of the newest.
            var transitoryPackage = new Queue<IHistoricalCoalescence>();

            foreach (var data in this.LoadCoalescences(site, request))
            {
                // Entries older than the newest timestamp minus the latency leave the window; with
                // a 10-minute latency and data at 12:30, entries before 12:20 are dropped.
                var ltimestamp = data.Timestamp - latency;

                while (transitoryPackage.Count > 0 && transitoryPackage.Peek().Timestamp < ltimestamp)
                    transitoryPackage.Dequeue();

                transitoryPackage.Enqueue(data);

                // The detector sees the whole current window each time and may return a merged
                // coalescence; null means nothing is emitted for this step.
                var merged = detectTransitory(transitoryPackage);
                if (merged != null)
                    yield return merged;
            }
        }

        #endregion

        /// <summary>
        /// Combines each synchronous coalescence with the previous one once the refinement span has elapsed.
        /// </summary>
        private IEnumerable<IHistoricalCoalescence> LoadHistoricalDataBetweenWithAvailableDataRefinement(
            CompactSite site, HistoricalDataRequest request)
        {
            // Without a refinement span, this pass yields nothing at all.
            var refinementSpan = request.Options.RefinementSpan;

            #region INPUT CHECK

            if (!refinementSpan.HasValue)
                yield break;

            #endregion

            IHistoricalCoalescence savedData = null;
            var savedTimestamp = default(DateTime);
            TimeSpan minimumMargin, delta;
            // The first OffOffOn1Enabled coalescence is only stored as the reference and is never
            // yielded by itself.
            var auxFirst = false;

            minimumMargin = request.Options.RefinementSpan.Value;
            delta = request.Options.RefinementDelta;

            foreach (var data in this.LoadCoalescences(site, request))
            {
                switch (data.Type)
                {
                    case CoalescenceType.OffOffOn1Enabled:
                        {
                            if (!auxFirst)
                            {
                                savedData = data.DeepClone();
                                savedTimestamp = data.Timestamp;
                                auxFirst = true;
                                continue;
                            }
                            // A coalescence is skipped while reference + span > current + delta;
                            // with a 15-minute span, a 1-minute delta and a reference at 12:00, a
                            // coalescence at 12:10 is skipped (12:15 > 12:11), while one at 12:14
                            // is combined (12:15 > 12:15 is false).
                            if (savedTimestamp + minimumMargin > data.Timestamp + delta)
                                continue;
                            // The combination uses the stored reference and the current
                            // coalescence, and the current one then becomes the reference for the
                            // next span.
                            var combined = HistoricalCoalescence.CreateSynchronousBased(savedData, data, request.Options.Differential);
                            savedData = data;
                            savedTimestamp = data.Timestamp;
                            yield return combined;
                            break;
                        }
                    // These coalescences pass through at once; types other than the two handled
                    // here are dropped.
                    case CoalescenceType.OffOn1Enabled:
                        {
                            yield return data;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Groups the synchronous coalescences by refinement span, returning the buffered ones before each group.
        /// </summary>
        private IEnumerable<IHistoricalCoalescence> LoadHistoricalDataBetweenByRefinementSpan(
            CompactSite site, HistoricalDataRequest request)
        {
            var refinementSpan = request.Options.RefinementSpan;

            #region INPUT CHECK

            // Without a refinement span, every OffOffOn1Enabled coalescence is combined into one
            // result; other types are dropped.
            if (!refinementSpan.HasValue)
            {
                yield return HistoricalCoalescence.CreateSynchronousBased(
                    this.LoadCoalescences(site, request).Where(c => c.Type == CoalescenceType.OffOffOn1Enabled).ToList(),
                    request.Options.Operation);
                yield break;
            }

            #endregion

            // OffOn1Enabled coalescences wait in this buffer and are released just before the next
            // combined group, keeping them ahead of it in the output.
            var buffer = new List<IHistoricalCoalescence>();
            List<IHistoricalCoalescence> differential = new List<IHistoricalCoalescence>();
            TimeSpan minimumMargin, delta;

            #region DEFINE OPERATIONAL VARIABLES

            minimumMargin = request.Options.RefinementSpan.Value;
            delta = request.Options.RefinementDelta;

            #endregion

            #region REFINE DATA SET

            foreach (var data in this.LoadCoalescences(site, request))
            {
                switch (data.Type)
                {
                    case CoalescenceType.OffOffOn1Enabled:
                        differential.Add(data.DeepClone());
                        // A group closes when its first entry + span <= current + delta; with a
                        // 15-minute span, a 0 delta and a first entry at 12:00, an entry at 12:15
                        // closes the group and itself belongs to it.
                        if (differential[0].Timestamp + minimumMargin <= data.Timestamp + delta)
                        {
                            var key = HistoricalCoalescence.CreateSynchronousBased(differential, request.Options.Operation);
                            differential.Clear();

                            // Buffered coalescences come out before the group's combined result.
                            foreach (var combined in buffer)
                                yield return combined;

                            buffer.Clear();
                            yield return key;
                        }
                        break;
                    case CoalescenceType.OffOn1Enabled:
                        buffer.Add(data.DeepClone());
                        break;
                }
            }

            #endregion

            // The trailing group is combined even when empty, for example when the last loaded
            // coalescence just closed a group; any buffered items are yielded before it.
            var temp = HistoricalCoalescence.CreateSynchronousBased(differential, request.Options.Operation);
            differential.Clear();

            foreach (var data in buffer)
                yield return data;

            buffer.Clear();
            yield return temp;
        }

        #endregion
    }
}
