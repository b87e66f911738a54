/*
 * Stores and reads historical records in a SQL Server table whose name is built from this
 * instance's label, and rebuilds coalescences from those records. SaveRecord writes rows and
 * remembers the id of the last Master row, so that later differential rows can point back to it.
 * Reads rebuild a coalescence by loading that Master base and replaying the typed rows up to a
 * target record. CoalesceSite is the streaming read path: it picks a record, span or merged query
 * from the profile and refinement settings, and traces fatal-error ranges. Several entry points
 * hold the SYNCHRONIZATION lock, mark a DataActivityStatus while they run, and reuse SqlCommand
 * objects cached in fields until the connection changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Ixvoto.BusinessObjects;
using Ixvoto.Common;
using Ixvoto.Compact.Business;
using Ixvoto.Compact.Persistence.Sql;
using Ixvoto.Constants;
using Ixvoto.Trace;

namespace AlarmPersistence
{
    internal sealed partial class SqlHistoricalStore : PersistenceContext
    {
        /// <summary>
        /// Sums BinaryLength over an inclusive timestamp range; the bounds are composite-format
        /// placeholders spliced in as text, not SQL parameters.
        /// </summary>
        const string SQL_HISTORICAL_BINARYLENGTH_SELECT_COMMAND_SPEC = "SELECT SUM(BinaryLength) FROM " + SQL_TABLE_NAME + " WHERE Timestamp >= {0} AND Timestamp <= {1}";

        const string SQL_HISTORICAL_TIMESTAMP_PURGE_COMMAND_SPEC = "DELETE FROM " + SQL_TABLE_NAME + " WHERE [Timestamp] <= @To";

        const string SQL_HISTORICAL_LATEST_TIMESTAMP_SELECT_COMMAND_SPEC = "SELECT MAX([Timestamp]) FROM " + SQL_TABLE_NAME;

        const string SQL_HISTORICAL_EXTENT_TIMESTAMP_SELECT_COMMAND_SPEC = "SELECT MIN([Timestamp]) FROM " + SQL_TABLE_NAME;

        /// <summary>
        /// Sentinel for "no Master base id". It is the starting value of lastAllId and the fallback
        /// FromReader passes when reading the LastAllId column.
        /// </summary>
        const int NO_LAST_ALL_ID = -1;

        const string SQL_HISTORICAL_TIMESTAMP_RANGE_SELECT_COMMAND_SPEC = "SELECT COUNT(*) FROM " + SQL_TABLE_NAME + " WHERE [Timestamp] >= @From AND [Timestamp] <= @To";

        const string SQL_TABLE_NAME = "#TABLE_NAME#";

        static int openConnectionCount;

        /// <summary>
        /// Cached count commands. Each is rebuilt and re-prepared when it is null or bound to a
        /// connection other than historicalStoreConnection.
        /// </summary>
        SqlCommand historicalCountCommand;
        SqlCommand historicalRangeCountCommand;

        /// <summary>
        /// Query texts formatted on first access by the matching properties below; an empty or null
        /// value triggers the formatting, so each is built once per instance.
        /// </summary>
        string pointQueryCommandText;
        string recordQueryCommandText;
        string idLookupCommandText;
        string firstRecordQueryCommandText;
        string masterRecordQueryCommandText;
        string differentialRecordQueryCommandText;

        /// <summary>
        /// Cached commands reused across calls; each method below checks whether its command must
        /// be rebuilt before setting parameter values.
        /// </summary>
        SqlCommand historicalStoreInsertCommand;
        SqlCommand historicalIdLookupSelectCommand;
        SqlCommand historicalRangeSelectCommand;
        SqlCommand historicalTypedRangeSelectCommand;

        string rangeQueryCommandText;
        string typedRangeQueryCommandText;

        ResourceLabel label;

        /// <summary>
        /// Id of the most recent Master row this instance inserted, read back through
        /// GetLastIdentity after the insert. SaveRecord writes it into the LastAllId column of
        /// differential rows; until a Master is saved here it stays -1.
        /// </summary>
        int lastAllId = NO_LAST_ALL_ID;

        internal SqlHistoricalStore(ResourceLabel label)
        {
            Label = label;
        }

        /// <summary>
        /// The insert statement keeps the placeholder text from entry 13225, so Finish can later
        /// swap it for TableName.
        /// </summary>
        static readonly string SQL_HISTORICAL_INSERT_COMMAND_SPEC = string.Format(StringTable.Get(13250), StringTable.Get(13225));

        static readonly string SQL_HISTORICAL_COUNT_COMMAND_SPEC = string.Format(StringTable.Get(13566), StringTable.Get(13225), 2, 1);

        /// <summary>
        /// Lazy iterator, so nothing is queried until the caller enumerates. A HACCP profile always
        /// uses the defrost-window combiner; otherwise the refinement type selects a record, span
        /// or merged query. An unmatched refinement type leaves the source null, and the sequence
        /// is empty.
        /// </summary>
        internal IEnumerable<HistoricalCoalescence> CoalesceSite(CompactSite site, HistoricalDataRequest request)
        {
            DateTime firstErrorTimestamp = DateTime.MaxValue;
            DateTime lastErrorTimestamp = DateTime.MinValue;
            bool hasErrors = false;
            IEnumerable<HistoricalCoalescence> sourceCoalescences = null;

            HistoricalDataProfile profile = request.BaseProfile;
            if (profile.IsHaccp)
            {
                sourceCoalescences = CombineCoalescenceQueries(site, request, HistoricalDataProfile.DefrostLatency, request.BaseProfile.HaccpProfileDefrostCheck);
            }
            else switch (request.Options.RefinementType)
                {
                    case RefinementType.None:
                        sourceCoalescences = QueryRecordCoalescences(site, request);
                        break;

                    case RefinementType.Undersampling:
                        sourceCoalescences = QuerySpanCoalescences(site, request);
                        break;

                    case RefinementType.Oversampling:
                        sourceCoalescences = QueryMergedCoalescences(site, request);
                        break;
                }

            // Null source means no branch applied, so the sequence ends without tracing anything.
            if (sourceCoalescences == null) yield break;

            foreach (HistoricalCoalescence item in sourceCoalescences)
            {
                // The item is yielded before its FatalError flag is checked, so the caller always
                // receives the failing coalescence itself, even when enumeration stops right
                // after.
                yield return item;

                if (item != null && item.FatalError)
                {
                    // With stop-on-error set, one error is traced with its timestamp and the site
                    // id, and the sequence ends. Otherwise errors are only collected for the
                    // summary below.
                    if (GenericSettings.HistoricalStopOnError)
                    {
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                            string.Format(StringTable.Get(62439), item.Timestamp, site.PersistenceState.Id));
                        yield break;
                    }

                    hasErrors = true;
                    // Widens the running error window. For example, errors at 10:05 then 09:50
                    // give first 09:50 and last 10:05.
                    firstErrorTimestamp = DateTimeHelper.Min(new DateTime[] { firstErrorTimestamp, item.Timestamp });
                    lastErrorTimestamp = DateTimeHelper.Max(new DateTime[] { lastErrorTimestamp, item.Timestamp });
                }
            }

            // This summary runs only if the caller enumerates to the end. Abandoning the iterator
            // early skips it.
            if (hasErrors)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence),
                    string.Format(StringTable.Get(62613), firstErrorTimestamp, lastErrorTimestamp, site.PersistenceState.Id));
            }
        }

        /// <summary>
        /// Undersamples Begin coalescences to roughly one per RefinementSpan; Log coalescences pass
        /// through unchanged, and any other type is dropped. Without a RefinementSpan the sequence
        /// is empty.
        /// </summary>
        IEnumerable<HistoricalCoalescence> QuerySpanCoalescences(CompactSite site, HistoricalDataRequest request)
        {
            //
            // Get refinement span
            //
            var options = request.Options;
            var refinementSpan = options.RefinementSpan;
            if (!refinementSpan.HasValue) yield break;

            HistoricalCoalescence baseCoalescence = null;
            DateTime baseCoalescenceTimestamp = default(DateTime);

            //
            // Retrieve values from options
            //
            TimeSpan refinementSpanTimeSpan = request.Options.RefinementSpan.Value;
            TimeSpan refinementDelta = request.Options.RefinementDelta;

            bool firstConsumed = false;

            foreach (HistoricalCoalescence childCoalescence in QueryRecordCoalescences(site, request))
            {
                HistoricalCoalescence resultCoalescence;

                resultCoalescence = childCoalescence;
                switch (resultCoalescence.Type)
                {
                    case CoalescenceType.Begin:
                        {
                            if (!firstConsumed)
                            {
                                // The first Begin is deep-cloned, so later merges into the base
                                // cannot alter the object already handed to the caller's source.
                                baseCoalescence = resultCoalescence.DeepClone();
                                baseCoalescenceTimestamp = resultCoalescence.Timestamp;
                                firstConsumed = true;
                            }
                            else
                            {
                                // A new span is emitted once base + span reaches current + delta,
                                // so delta lets a slightly early sample count. With span 10 min,
                                // delta 1 min and base 12:00, a Begin at 12:09 qualifies (12:10 <=
                                // 12:10), but one at 12:08 is discarded (12:10 > 12:09).
                                if ((baseCoalescenceTimestamp + refinementSpanTimeSpan) <= (resultCoalescence.Timestamp + refinementDelta))
                                {
                                    HistoricalCoalescence combinedCoalescence;
                                    combinedCoalescence = HistoricalCoalescence.CreateSynchronousBased(Label, baseCoalescence, resultCoalescence, request.Options.Differential);
                                    // The current Begin becomes the next base without cloning.
                                    // Discarded Begins never become a base.
                                    baseCoalescence = resultCoalescence;
                                    baseCoalescenceTimestamp = resultCoalescence.Timestamp;
                                    yield return combinedCoalescence; // yield the combined coalescence
                                }
                            }
                        }
                        break;

                    case CoalescenceType.Log:
                        yield return resultCoalescence;
                        break;
                }
            }
        }

        /// <summary>
        /// Sliding-window combiner. Each incoming coalescence joins a queue trimmed to those no
        /// older than its timestamp minus maxTimeDifference, and replacementSelect picks an output
        /// from that window. A null pick emits nothing for that input.
        /// </summary>
        private IEnumerable<HistoricalCoalescence> CombineCoalescenceQueries(CompactSite vacantInstance, HistoricalDataRequest request, TimeSpan maxTimeDifference, Func<IEnumerable<HistoricalCoalescence>, HistoricalCoalescence> replacementSelect)
        {
            Queue<HistoricalCoalescence> queue;

            queue = new Queue<HistoricalCoalescence>();

            foreach (HistoricalCoalescence coalescence in QueryRecordCoalescences(vacantInstance, request))
            {
                DateTime maxTimestamp;

                maxTimestamp = coalescence.Timestamp - maxTimeDifference;

                // Trimming stops at the first queued item inside the window, so it depends on
                // records arriving in timestamp order. With a 30-minute difference and a new item
                // at 12:40, items before 12:10 are dropped.
                while (queue.Count > 0 && queue.Peek().Timestamp < maxTimestamp)
                {
                    queue.Dequeue();
                }

                queue.Enqueue(coalescence);

                HistoricalCoalescence output;

                // The live queue is passed, not a copy, so the selector sees it change on later
                // iterations and should not keep a reference to it.
                output = replacementSelect(queue);
                if (output != null)
                {
                    yield return output;
                }
            }
        }

        /// <summary>
        /// Copies a record into the prepared insert command. The type enum goes through int to
        /// short to fit the SmallInt parameter.
        /// </summary>
        static void SetInsertParameters(SqlCommand command, HistoricalRecord record, int lastAllId)
        {
            SqlParameterCollection sqlParameterCollection = command.Parameters;

            sqlParameterCollection[StringTable.Get(10553)].Value = SqlHelper.ToDbValue(record.Timestamp, false);
            sqlParameterCollection[StringTable.Get(6180)].Value = (short)(int)record.Type;
            sqlParameterCollection[StringTable.Get(10574)].Value = record.RefId;
            sqlParameterCollection[StringTable.Get(10587)].Value = record.BinaryLength;
            sqlParameterCollection[StringTable.Get(10614)].Value = record.BinaryData;

            SqlParameter sqlParameter = sqlParameterCollection[StringTable.Get(10625)];
            // Only the three differential types store the base Master id. All other types,
            // including Master, get NULL in that column.
            if (record.Type == HistoricalRecordType.Differential || record.Type == HistoricalRecordType.DifferentialWithTimestampMask || record.Type == HistoricalRecordType.DifferentialWithValueMask)
            {
                sqlParameter.Value = lastAllId;
            }
            else
            {
                sqlParameter.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Maps a reader row by ordinal: 0 Id, 1 Timestamp, 2 Type, 3 LastAllId, 4 RefId, 5
        /// BinaryLength, 6 BinaryData. A null dataRecord yields a default record that still has a
        /// value. Any read failure is traced as a warning and returns null, which the range readers
        /// treat as a bad row.
        /// </summary>
        static Nullable<HistoricalRecord> FromReader(IDataRecord dataRecord)
        {
            HistoricalRecord record = default(HistoricalRecord);

            try
            {
                if (dataRecord == null)
                {
                    return record;
                }

                // The length is read first because it sizes the buffer that GetBytes fills from
                // column 6.
                short binaryLength = dataRecord.GetInt16(5);
                record.Id = dataRecord.GetInt32(0);
                record.Timestamp = dataRecord.GetDateTime(1);
                record.Type = (HistoricalRecordType)dataRecord.GetInt16(2);
                record.LastAllId = SqlHelper.GetInt32(dataRecord[3], NO_LAST_ALL_ID);
                record.RefId = dataRecord.GetInt32(4);
                record.BinaryLength = binaryLength;
                byte[] binaryData = new byte[binaryLength];
                dataRecord.GetBytes(6, 0L, binaryData, 0, binaryLength);
                record.BinaryData = binaryData;
                return record;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), StringTable.Get(10646), ex);
                return null;
            }
        }

        internal ResourceLabel Label
        {
            get { return label; }
            private set { label = value; }
        }

        internal string TableName
        {
            get
            {
                // Rebuilt on every access from Label.FileSafeCode between two string-table
                // fragments. The cached query texts capture it at first use, and Label is set only
                // in the constructor.
                return StringTable.Get(10763) + Label.FileSafeCode + StringTable.Get(10794);
            }
        }

        /// <summary>
        /// Returns the oldest stored timestamp, or the current local time when the table is empty.
        /// </summary>
        internal DateTime GetServerTime()
        {
            lock (SYNCHRONIZATION)
            {
                return HistoricalQueryOldestTimestamp();
            }
        }

        /// <summary>
        /// Returns the newest stored timestamp, or the current local time when the table is empty.
        /// </summary>
        internal DateTime GetServerTimeOrNow()
        {
            lock (SYNCHRONIZATION)
            {
                return HistoricalQueryLatestTimestamp();
            }
        }

        /// <summary>
        /// Byte estimate for an interval: the summed BinaryLength plus 16 bytes for each record
        /// counted in the interval. For example, 5000 bytes over 100 records gives 5000 + 1600 =
        /// 6600. The bounds are clamped and formatted as date literals into the SQL text.
        /// </summary>
        internal long EstimateStorageBytes(TimeInterval timeIntervalReference)
        {
            this.SetDataActivityStatus(DataActivityStatus.RetrievingInformation);
            long result = 0;
            string resultantCommandSpecific = Finish(string.Format(StringTable.Get(10797),
                SqlHelper.FormatDateTimeLiteral(SqlHelper.ClampToSqlMinDate(timeIntervalReference.Since)),
                SqlHelper.FormatDateTimeLiteral(SqlHelper.ClampToSqlMaxDate(timeIntervalReference.Until))));
            SqlCommand sc = new SqlCommand(resultantCommandSpecific);
            try
            {
                sc.Connection = historicalStoreConnection;
                Object o = sc.ExecuteScalar();

                result += SqlHelper.GetInt64(o);
            }
            finally
            {
                if (sc != null) sc.Dispose();
            }
            // CountRecordsInInterval takes the SYNCHRONIZATION lock itself, and Monitor locks are
            // re-entrant, so this works whether or not the caller holds it.
            result += CountRecordsInInterval(timeIntervalReference) * 16;
            this.ClearDataActivityStatus(DataActivityStatus.RetrievingInformation);
            return result;
        }

        /// <summary>
        /// Returns the row count for the clamped interval. The result is unboxed straight to int,
        /// so a non-int scalar throws after the status is cleared.
        /// </summary>
        internal int CountHistoricalRecords(TimeInterval timeIntervalReference)
        {
            lock (SYNCHRONIZATION)
            {
                try
                {
                    this.SetDataActivityStatus(DataActivityStatus.RetrievingHistoricalDataCount);

                    // The prepared command is reused until the store connection object changes,
                    // then rebuilt with both DateTime parameters and prepared again.
                    if (historicalRangeCountCommand == null || historicalRangeCountCommand.Connection != historicalStoreConnection)
                    {
                        SqlCommand countCommand = new SqlCommand();
                        countCommand.Connection = historicalStoreConnection;
                        countCommand.CommandType = CommandType.Text;
                        countCommand.CommandText = Finish(SQL_HISTORICAL_COUNT_COMMAND_SPEC);
                        historicalRangeCountCommand = countCommand;
                        historicalRangeCountCommand.Parameters.Add(StringTable.Get(10971), SqlDbType.DateTime);
                        historicalRangeCountCommand.Parameters.Add(StringTable.Get(10982), SqlDbType.DateTime);
                        historicalRangeCountCommand.Prepare();
                    }

                    historicalRangeCountCommand.Parameters[StringTable.Get(10971)].Value = SqlHelper.ClampToSqlMinDate(timeIntervalReference.Since);
                    historicalRangeCountCommand.Parameters[StringTable.Get(10982)].Value = SqlHelper.ClampToSqlMaxDate(timeIntervalReference.Until);
                    return (int)historicalRangeCountCommand.ExecuteScalar();
                }
                finally
                {
                    this.ClearDataActivityStatus(DataActivityStatus.RetrievingHistoricalDataCount);
                }
            }
        }

        /// <summary>
        /// Rebuilds the most recent coalescence for the site, up to the earlier of its ValidEndTime
        /// and now, using the differential query. Any exception, or no matching record, returns
        /// null instead of throwing.
        /// </summary>
        internal HistoricalCoalescence LoadLatestCoalescence(CompactSite c)
        {
            if (c == null) return null;

            IHistoricalSerializer historicalSerializer;
            HistoricalSiteData historicalSiteData;
            Pair<HistoricalCoalescence, HistoricalRecord> result;

            lock (SYNCHRONIZATION)
            {
                try
                {
                    this.SetDataActivityStatus(DataActivityStatus.LoadingData);
                    historicalSerializer = c.HistoricalSerializer;
                    historicalSiteData = new HistoricalSiteData((string)Label, historicalSerializer);

                    result = ReconstituteLatestRecords(historicalSiteData, DateTimeHelper.Min(new DateTime[] { c.ValidEndTime, DateTime.Now }), StoreConnection, true);

                    // Only the coalescence is returned; the anchoring record in the pair is
                    // discarded.
                    return result == null ? null : result.FirstItem;
                }
                catch
                {
                    return null;
                }
                finally
                {
                    this.ClearDataActivityStatus(DataActivityStatus.LoadingData);
                }
            }
        }

        /// <summary>
        /// Deletes history up to the record the point query finds for the threshold. The delete
        /// uses that record's own timestamp as the upper bound, not the threshold passed in.
        /// Exceptions from the delete propagate to the caller.
        /// </summary>
        internal void PurgeRecordsBefore(DateTime timetampThreshold)
        {
            lock (SYNCHRONIZATION)
            {
                // On a read-only store this breaks into the debugger and returns without deleting
                // anything.
                if (IsReadOnly)
                {
                    DebugHelper.Break();
                    return;
                }

                try
                {
                    this.SetDataActivityStatus(DataActivityStatus.PurgingData);

                    Nullable<HistoricalRecord> firstRecord = FindRecordByTimestamp(timetampThreshold, PointQueryCommandText, StoreConnection);

                    // No anchor record means nothing is deleted.
                    if (!firstRecord.HasValue) return;

                    DateTime timestamp = firstRecord.Value.Timestamp;

                    SqlCommand purgeCommand;
                    purgeCommand = new SqlCommand();
                    purgeCommand.Connection = historicalStoreConnection;
                    purgeCommand.CommandType = CommandType.Text;

                    purgeCommand.CommandText = Finish(StringTable.Get(10989));
                    purgeCommand.Parameters.Add(StringTable.Get(10982), SqlDbType.DateTime).Value = timestamp;
                    purgeCommand.ExecuteNonQuery();
                }
                finally
                {
                    this.ClearDataActivityStatus(DataActivityStatus.PurgingData);
                }
            }
        }

        /// <summary>
        /// Inserts one record. Exceptions are traced and swallowed, so the caller cannot detect a
        /// failed save, and lastAllId is left unchanged on failure.
        /// </summary>
        internal void SaveRecord(HistoricalRecord record)
        {
            lock (SYNCHRONIZATION)
            {
                try
                {
                    try
                    {
                        this.SetDataActivityStatus(DataActivityStatus.SavingData);

                        // The VarBinary parameter is sized to the record's length, so a record of
                        // a different length forces a rebuild and fresh Prepare. For example,
                        // lengths 40, 40, 64 rebuild only on the third save.
                        if (historicalStoreInsertCommand == null || historicalStoreInsertCommand.Connection != historicalStoreConnection || historicalStoreInsertCommand.Parameters[StringTable.Get(10614)].Size != record.BinaryLength)
                        {
                            historicalStoreInsertCommand = new SqlCommand();
                            historicalStoreInsertCommand.Connection = historicalStoreConnection;
                            historicalStoreInsertCommand.CommandType = CommandType.Text;

                            historicalStoreInsertCommand.CommandText = Finish(SQL_HISTORICAL_INSERT_COMMAND_SPEC);
                            historicalStoreInsertCommand.Parameters.Add(StringTable.Get(10553), SqlDbType.DateTime);
                            historicalStoreInsertCommand.Parameters.Add(StringTable.Get(6180), SqlDbType.SmallInt);
                            historicalStoreInsertCommand.Parameters.Add(StringTable.Get(10625), SqlDbType.Int);
                            historicalStoreInsertCommand.Parameters.Add(StringTable.Get(10574), SqlDbType.Int);
                            historicalStoreInsertCommand.Parameters.Add(StringTable.Get(10587), SqlDbType.Int);
                            historicalStoreInsertCommand.Parameters.Add(StringTable.Get(10614), SqlDbType.VarBinary, record.BinaryLength);

                            historicalStoreInsertCommand.Prepare();
                        }

                        SetInsertParameters(historicalStoreInsertCommand, record, lastAllId);

                        historicalStoreInsertCommand.ExecuteNonQuery();

                        // Only a successful Master insert moves lastAllId forward; differential
                        // rows saved afterwards reference it.
                        if (record.Type == HistoricalRecordType.Master) lastAllId = GetLastIdentity(historicalStoreInsertCommand);
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace((TraceScope)TraceLevel.Error, ex.Message);
                    }
                }
                finally
                {
                    this.ClearDataActivityStatus(DataActivityStatus.SavingData);
                }
            }
        }

        protected override Type ActivityStatusType { get { return typeof(DataActivityStatus); } }

        /// <summary>
        /// Returns a new array with the same two string-table statements on each access.
        /// </summary>
        protected override IEnumerable<string> SetupStatements { get { return new string[] { StringTable.Get(11088), StringTable.Get(11113) }; } }

        /// <summary>
        /// Sets and immediately clears LoadingData, producing a single status pulse.
        /// </summary>
        protected override void ReportLoadingStatus()
        {
            this.SetDataActivityStatus(DataActivityStatus.LoadingData);
            this.ClearDataActivityStatus(DataActivityStatus.LoadingData);
        }

        /// <summary>
        /// Each query-text property formats its string-table template with TableName once per
        /// instance, then returns the cached string.
        /// </summary>
        string PointQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(pointQueryCommandText)) pointQueryCommandText = string.Format(StringTable.Get(11142), TableName);
                return pointQueryCommandText;
            }
        }

        string RecordQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(recordQueryCommandText)) recordQueryCommandText = string.Format(StringTable.Get(11298), TableName);
                return recordQueryCommandText;
            }
        }

        string IdLookupCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(idLookupCommandText)) idLookupCommandText = string.Format(StringTable.Get(11456), TableName);
                return idLookupCommandText;
            }
        }

        string FirstRecordQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(firstRecordQueryCommandText)) firstRecordQueryCommandText = string.Format(StringTable.Get(11533), TableName, 0);
                return firstRecordQueryCommandText;
            }
        }

        string MasterRecordQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(masterRecordQueryCommandText)) masterRecordQueryCommandText = string.Format(StringTable.Get(11723), TableName, 1, 2);
                return masterRecordQueryCommandText;
            }
        }

        string DifferentialRecordQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(differentialRecordQueryCommandText)) differentialRecordQueryCommandText = string.Format(StringTable.Get(11941), TableName, 1, 2);
                return differentialRecordQueryCommandText;
            }
        }

        string RangeQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(rangeQueryCommandText)) rangeQueryCommandText = string.Format(StringTable.Get(12161), TableName);
                return rangeQueryCommandText;
            }
        }

        string TypedRangeQueryCommandText
        {
            get
            {
                if (string.IsNullOrEmpty(typedRangeQueryCommandText)) typedRangeQueryCommandText = string.Format(StringTable.Get(12264), TableName, 4, 3);
                return typedRangeQueryCommandText;
            }
        }

        /// <summary>
        /// Rebuilds the state at a given time. It finds the record the chosen query returns for
        /// that time, and uses it only if its RefId matches the site's persistence id. A non-Master
        /// record is replayed on top of its Master base, fetched by LastAllId. The result pairs the
        /// coalescence with that anchoring record, or is null on no match.
        /// </summary>
        Pair<HistoricalCoalescence, HistoricalRecord> ReconstituteLatestRecords(HistoricalSiteData historicalSiteData, DateTime time, SqlConnection connection, bool differential)
        {
            string queryCommandText = differential ? DifferentialRecordQueryCommandText : MasterRecordQueryCommandText;

            Nullable<HistoricalRecord> hypertableRecord = FindRecordByTimestamp(time, queryCommandText, connection);

            if (hypertableRecord.HasValue && (hypertableRecord.Value.RefId == historicalSiteData.Site.PersistenceState.Id))
            {
                //
                // Get actual base record, which might or might not be the same record
                //
                Nullable<HistoricalRecord> baseRecord = hypertableRecord.Value.Type != HistoricalRecordType.Master ? FindRecordById(hypertableRecord.Value.LastAllId) : hypertableRecord;

                // If the base Master cannot be loaded, the anchoring record itself serves as the
                // base, so a coalescence is still produced.
                if (!baseRecord.HasValue)
                {
                    baseRecord = hypertableRecord.Value;
                }

                HistoricalCoalescence baseCoalescence = HistoricalCoalescence.CreateSynchronousBased(this.Label, historicalSiteData, baseRecord.Value);

                //
                // Apply base if necessary
                //

                if (hypertableRecord.Value.Type != HistoricalRecordType.Master)
                {
                    // Replays the typed rows between the base id and the anchor id, then the
                    // anchor itself, in that order. Master anchors skip this because they already
                    // are their own base.
                    foreach (HistoricalRecord record in ReadRecordsByType(baseRecord.Value.Id, hypertableRecord.Value.Id, connection))
                    {
                        baseCoalescence.Add(record, false);
                    }

                    baseCoalescence.Add(hypertableRecord.Value, false);
                }

                return new Pair<HistoricalCoalescence, HistoricalRecord>(baseCoalescence, hypertableRecord.Value);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Loads one row by id through historicalStoreConnection, whatever connection the caller is
        /// using. Errors are traced and return null, as does a missing row.
        /// </summary>
        internal Nullable<HistoricalRecord> FindRecordById(int recordId)
        {
            try
            {
                Nullable<HistoricalRecord> result = null;

                // When SqlHelper.DisposeCommand returns false, the command is built and prepared
                // with the id already set. Otherwise only the parameter value is replaced.
                if (!SqlHelper.DisposeCommand(historicalIdLookupSelectCommand))
                {
                    historicalIdLookupSelectCommand = new SqlCommand();
                    historicalIdLookupSelectCommand.Connection = historicalStoreConnection;
                    historicalIdLookupSelectCommand.CommandType = CommandType.Text;
                    historicalIdLookupSelectCommand.CommandText = IdLookupCommandText;
                    historicalIdLookupSelectCommand.Parameters.Add(StringTable.Get(10110), SqlDbType.Int).Value = recordId;
                    historicalIdLookupSelectCommand.Prepare();
                }
                else
                {
                    historicalIdLookupSelectCommand.Parameters[StringTable.Get(10110)].Value = recordId;
                }

                using (SqlDataReader reader = historicalIdLookupSelectCommand.ExecuteReader())
                {
                    if (reader != null && reader.Read())
                    {
                        result = FromReader(reader);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, StringTable.Get(12430), new object[] { recordId }, StringTable.Get(12467), ex);
                return null;
            }
        }

        /// <summary>
        /// Runs a one-off query with a single DateTime parameter and maps only the first row. An
        /// execution failure is traced as a warning; any other failure is traced as an error. Both,
        /// and an empty result, return null.
        /// </summary>
        Nullable<HistoricalRecord> FindRecordByTimestamp(DateTime timestamp, string command, SqlConnection connection)
        {
            try
            {
                using (SqlCommand queryCommand = new SqlCommand())
                {
                    queryCommand.Connection = connection;
                    queryCommand.CommandType = CommandType.Text;
                    queryCommand.CommandText = command;
                    queryCommand.Parameters.Add(StringTable.Get(12568), SqlDbType.DateTime).Value = timestamp;

                    SqlDataReader reader = null;
                    try
                    {
                        reader = queryCommand.ExecuteReader();
                    }
                    catch (Exception ex)
                    {
                        if (reader != null) reader.Dispose();
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), this, StringTable.Get(12587),
                            new object[] { timestamp, command, connection }, StringTable.Get(12749), ex);
                        return null;
                    }

                    using (reader)
                    {
                        if (reader != null && reader.Read())
                        {
                            return FromReader(reader);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Persistence), this, StringTable.Get(12587),
                    new object[] { timestamp, command, connection }, StringTable.Get(12467), x);
                return null;
            }

            return null;
        }

        /// <summary>
        /// Counts rows for the clamped interval using its own cached command, built from
        /// string-table entry 12891. It follows the same rebuild-on-connection-change pattern as
        /// CountHistoricalRecords.
        /// </summary>
        int CountRecordsInInterval(TimeInterval timeIntervalReference)
        {
            lock (SYNCHRONIZATION)
            {
                try
                {
                    this.SetDataActivityStatus(DataActivityStatus.RetrievingHistoricalDataCount);

                    if (historicalCountCommand == null || historicalCountCommand.Connection != historicalStoreConnection)
                    {
                        SqlCommand countCommand = new SqlCommand();
                        countCommand.Connection = historicalStoreConnection;
                        countCommand.CommandType = CommandType.Text;
                        countCommand.CommandText = Finish(StringTable.Get(12891));
                        historicalCountCommand = countCommand;
                        historicalCountCommand.Parameters.Add(StringTable.Get(10971), SqlDbType.DateTime);
                        historicalCountCommand.Parameters.Add(StringTable.Get(10982), SqlDbType.DateTime);
                        historicalCountCommand.Prepare();
                    }

                    historicalCountCommand.Parameters[StringTable.Get(10971)].Value = SqlHelper.ClampToSqlMinDate(timeIntervalReference.Since);
                    historicalCountCommand.Parameters[StringTable.Get(10982)].Value = SqlHelper.ClampToSqlMaxDate(timeIntervalReference.Until);
                    return (int)historicalCountCommand.ExecuteScalar();
                }
                finally
                {
                    this.ClearDataActivityStatus(DataActivityStatus.RetrievingHistoricalDataCount);
                }
            }
        }

        /// <summary>
        /// Lazy iterator over rows between two ids. The command is set up and executed on the first
        /// MoveNext, not at call time, and the reader is disposed when enumeration ends or the
        /// enumerator is disposed.
        /// </summary>
        IEnumerable<HistoricalRecord> ReadRecordRange(int from, int to, SqlConnection connection)
        {
            // The command is rebuilt and prepared when SqlHelper.DisposeCommand returns false for
            // it and this connection. Otherwise its two id parameters are updated in place.
            if (!SqlHelper.DisposeCommand(historicalRangeSelectCommand, connection))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = RangeQueryCommandText;
                historicalRangeSelectCommand = cmd;

                historicalRangeSelectCommand.Parameters.Add(StringTable.Get(63343), SqlDbType.Int).Value = from;
                historicalRangeSelectCommand.Parameters.Add(StringTable.Get(63356), SqlDbType.Int).Value = to;
                historicalRangeSelectCommand.Prepare();
            }
            else
            {
                historicalRangeSelectCommand.Parameters[StringTable.Get(63343)].Value = from;
                historicalRangeSelectCommand.Parameters[StringTable.Get(63356)].Value = to;
            }

            using (SqlDataReader dr = historicalRangeSelectCommand.ExecuteReader())
            {
                if (dr == null)
                {
                    yield break;
                }

                while (dr.Read())
                {
                    // A row FromReader cannot map is skipped, unless stop-on-error is set, in
                    // which case a warning is traced and the sequence ends there.
                    Nullable<HistoricalRecord> historicalRecord = FromReader(dr);
                    if (historicalRecord.HasValue)
                    {
                        yield return historicalRecord.Value;
                    }
                    else
                    {
                        if (GenericSettings.HistoricalStopOnError)
                        {
                            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), StringTable.Get(63365));
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ReadRecordRange, but uses the typed range query text.
        /// ReconstituteLatestRecords relies on it to replay rows between a Master base and its
        /// anchor.
        /// </summary>
        IEnumerable<HistoricalRecord> ReadRecordsByType(int from, int to, SqlConnection connection)
        {
            if (!SqlHelper.DisposeCommand(historicalTypedRangeSelectCommand, connection))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = TypedRangeQueryCommandText;
                historicalTypedRangeSelectCommand = cmd;

                historicalTypedRangeSelectCommand.Parameters.Add(StringTable.Get(63343), SqlDbType.Int).Value = from;
                historicalTypedRangeSelectCommand.Parameters.Add(StringTable.Get(63356), SqlDbType.Int).Value = to;
                historicalTypedRangeSelectCommand.Prepare();
            }
            else
            {
                historicalTypedRangeSelectCommand.Parameters[StringTable.Get(63343)].Value = from;
                historicalTypedRangeSelectCommand.Parameters[StringTable.Get(63356)].Value = to;
            }

            using (SqlDataReader dr = historicalTypedRangeSelectCommand.ExecuteReader())
            {
                if (dr == null)
                {
                    yield break;
                }

                while (dr.Read())
                {
                    Nullable<HistoricalRecord> historicalRecord = FromReader(dr);
                    if (historicalRecord.HasValue)
                    {
                        yield return historicalRecord.Value;
                    }
                    else
                    {
                        if (GenericSettings.HistoricalStopOnError)
                        {
                            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Persistence), StringTable.Get(63365));
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the string-table 13059 scalar against the store. A null or DBNull result, for
        /// example an empty table, falls back to DateTime.Now.
        /// </summary>
        DateTime HistoricalQueryOldestTimestamp()
        {
            try
            {
                this.SetDataActivityStatus(DataActivityStatus.RetrievingTimestamp);

                SqlCommand queryCommand = new SqlCommand();
                queryCommand.CommandType = CommandType.Text;
                queryCommand.CommandText = Finish(StringTable.Get(13059));
                queryCommand.Connection = this.historicalStoreConnection;

                SqlCommand selectTimestampCommand = queryCommand;
                Object result = selectTimestampCommand.ExecuteScalar();
                selectTimestampCommand.Dispose();
                return result == null || result == DBNull.Value ? DateTime.Now : SqlHelper.ToDateTime(result);
            }
            finally
            {
                this.ClearDataActivityStatus(DataActivityStatus.RetrievingTimestamp);
            }
        }

        /// <summary>
        /// Mirror of the oldest-timestamp query using string-table entry 13142, with the same
        /// DateTime.Now fallback for an empty result.
        /// </summary>
        DateTime HistoricalQueryLatestTimestamp()
        {
            try
            {
                this.SetDataActivityStatus(DataActivityStatus.RetrievingTimestamp);

                SqlCommand queryCommand = new SqlCommand();
                queryCommand.CommandType = CommandType.Text;
                queryCommand.CommandText = Finish(StringTable.Get(13142));
                queryCommand.Connection = this.historicalStoreConnection;

                SqlCommand selectTimestampCommand = queryCommand;
                Object result = selectTimestampCommand.ExecuteScalar();
                selectTimestampCommand.Dispose();
                return result == null || result == DBNull.Value ? DateTime.Now : SqlHelper.ToDateTime(result);
            }
            finally
            {
                this.ClearDataActivityStatus(DataActivityStatus.RetrievingTimestamp);
            }
        }

        /// <summary>
        /// Replaces every occurrence of the string-table 13225 placeholder with the current
        /// TableName.
        /// </summary>
        string Finish(string source) { return source.Replace(StringTable.Get(13225), TableName); }

        /// <summary>
        /// Each helper reads one value and throws NullReferenceException if its argument or its
        /// PersistenceState is null.
        /// </summary>
        static int ResourceId(CompactResource r) { return r.PersistenceState.Id; }
        static int DeviceTypeId(CompactDevice d) { return d.PersistenceState.Id; }
        static bool IsBeginCoalescence(HistoricalCoalescence c) { return c.Type == CoalescenceType.Begin; }
    }
}
