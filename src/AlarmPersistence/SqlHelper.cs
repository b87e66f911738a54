/*
 * Static helpers for talking to a SQL Server database. They build connection strings from
 * GenericSettings, run text commands, and turn column values that may be DBNull into plain .NET
 * values. ExecuteReader, ExecuteScalar, ExecuteNonQuery, ReadRows and ExecuteNonQueryOnMaster all
 * follow one pattern: open a fresh connection, optionally begin a transaction, run the command,
 * commit, and always dispose everything. On failure they trace, roll back and report false or a
 * default instead of throwing; only rollback or cleanup failures escape. GetPersistenceSize and
 * GetUsedBytes build on ExecuteReader, and the date helpers clamp and format values into the range
 * the SQL helpers write.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixvoto.BusinessObjects;
using Ixvoto.Common;
using Ixvoto.Compact.Persistence;
using Ixvoto.Constants;
using Ixvoto.Trace;

namespace AlarmPersistence
{
    /// <summary>
    /// Every member is static and the class keeps no mutable state. Each database call rebuilds its
    /// connection string, so setting changes apply to the next call, and each call owns its
    /// connection, transaction and command only for its own duration.
    /// </summary>
    internal sealed class SqlHelper
    {
        //http://msdn.microsoft.com/en-US/library/0k1fas3k(v=VS.100).aspx and look at the Connection.ConnectionString Property information. For a list of valid values with examples: http://msdn.microsoft.com/en-US/library/windows/desktop/ms723308(v=vs.100).aspx
        //MultipleActiveResultSets=True allows multiple concurrent access to the same connection.
        private const string MASTER_CONNECTION_STRING_SQL_SERVER = "Server={0}\\{1};Database={2};User={3};Password={4};MultipleActiveResultSets=True;{5}";
        /// <summary>
        /// Same layout as the instance format above but without the backslash segment, so the
        /// placeholders shift down by one: {0} server, {1} database, {2} user, {3} password, {4}
        /// extra options appended verbatim after the last semicolon.
        /// </summary>
        private const string MASTER_CONNECTION_STRING_SQL_SERVER_WITHOUT_INSTANCE_NAME = "Server={0};Database={1};User={2};Password={3};MultipleActiveResultSets=True;{4}";
        public const string SelectIdentityQuery = "SELECT @@IDENTITY";

        /// <summary>
        /// Builds the connection string for the configured application database. ReadRows and
        /// ExecuteNonQueryOnMaster use MasterConnectionString instead; the two differ only in the
        /// Database value.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                string result;
                // The extra options are appended after MultipleActiveResultSets=True; an empty
                // value just leaves the string ending in a semicolon.
                var databaseAdditionalConnectionOptions = GenericSettings.DatabaseAdditionalConnectionOptions.Value;
                // A non-empty instance name selects the Server=server\instance form. For example,
                // server "host" with instance "inst" gives Server=host\inst. Otherwise the server
                // name is used alone.
                if (!string.IsNullOrEmpty(GenericSettings.DatabaseInstanceName))
                {
                    var format = MASTER_CONNECTION_STRING_SQL_SERVER;
                    result = string.Format(format
                        , GenericSettings.DatabaseServerName
                        , GenericSettings.DatabaseInstanceName
                        , GenericSettings.DatabaseName
                        , DatabaseUser
                        , DatabasePassword
                        , databaseAdditionalConnectionOptions);
                }
                else
                {
                    var format = MASTER_CONNECTION_STRING_SQL_SERVER_WITHOUT_INSTANCE_NAME;
                    result = string.Format(format
                        , GenericSettings.DatabaseServerName
                        , GenericSettings.DatabaseName
                        , DatabaseUser
                        , DatabasePassword
                        , databaseAdditionalConnectionOptions);
                }
                return result;
            }
        }


        internal static string DatabaseUser
        {
            get
            {
                return "sa";
            }
        }

        /// <summary>
        /// Fixed value substituted as the password into both connection strings, together with
        /// DatabaseUser, so it affects every connection this class opens.
        /// </summary>
        internal static string DatabasePassword
        {
            get
            {
                return "<database-password>";
            }
        }

        /// <summary>
        /// Mirrors ConnectionString but hard-codes the database name master, for commands that must
        /// run outside the application database.
        /// </summary>
        private static string MasterConnectionString
        {
            get
            {
                string result;
                var databaseAdditionalConnectionOptions = GenericSettings.DatabaseAdditionalConnectionOptions.Value;
                if (!string.IsNullOrEmpty(GenericSettings.DatabaseInstanceName))
                {
                    var format = MASTER_CONNECTION_STRING_SQL_SERVER;
                    result = string.Format(format
                        , GenericSettings.DatabaseServerName
                        , GenericSettings.DatabaseInstanceName
                        , "master"
                        , DatabaseUser
                        , DatabasePassword
                        , databaseAdditionalConnectionOptions);
                }
                else
                {
                    var format = MASTER_CONNECTION_STRING_SQL_SERVER_WITHOUT_INSTANCE_NAME;
                    result = string.Format(format
                        , GenericSettings.DatabaseServerName
                        , "master"
                        , DatabaseUser
                        , DatabasePassword
                        , databaseAdditionalConnectionOptions);
                }
                return result;
            }
        }

        /// <summary>
        /// Turns the text read back from the size query into a number. Empty or unparseable text
        /// yields 0 instead of throwing. Both the formatting (through GetString) and this parse use
        /// the current culture, so they agree on the decimal separator.
        /// </summary>
        private static double ParseMegabytes(string value)
        {
            double result;
            return double.TryParse(value, out result) ? result : 0.0d;
        }

        /// <summary>
        /// Reports the primary data size minus a fixed 1 GB allowance as the first value, and that
        /// adjusted size minus the SpaceUsed figure as the second.
        /// </summary>
        public static PersistenceSizeInfo GetPersistenceSize()
        {
            var databaseCurrentSize = string.Empty;
            var databaseFreeSize = string.Empty;

            // sysfiles sizes are counted in 8 KB pages, so multiplying by 8.0 and dividing by
            // 1024.0 turns them into megabytes. Only rows whose groupid equals 1 are read.
            ExecuteReader(@"   Select ( Convert(Decimal(38,5),size) * 8.0) / 1024.0 as size , 
                                                     ( CONVERT(Decimal(38,5),FILEPROPERTY(name,'SpaceUsed')) * 8.0) / 1024.0 as SpaceUsed 
                                                FROM dbo.sysfiles
                                               WHERE groupid=0x1"
                , r =>
                {
                    // The callback runs once per row and overwrites both strings, so if several
                    // rows match, the last one wins. If no row matches, both stay empty and later
                    // parse as 0.
                    databaseCurrentSize = GetString(r["size"]);
                    databaseFreeSize = GetString(r["SpaceUsed"]);

                });



            // Megabytes to bytes, then 1073741824 bytes is subtracted. Worked example: size 2048
            // MB gives 2147483648 bytes, minus 1 GB gives 1073741824. With no row read, the result
            // is -1073741824.
            var databaseCurrentSizeInBytes = ParseMegabytes(databaseCurrentSize) * (1024.0d * 1024.0d);  //1MB

            //DEFAULT SQL SPACE 1GB
            databaseCurrentSizeInBytes = databaseCurrentSizeInBytes - 1073741824.0d; //1GB

            // SpaceUsed in bytes. Continuing the example, 512 MB is 536870912 bytes.
            var databaseFreeSizeInBytes = ParseMegabytes(databaseFreeSize) * (1024.0d * 1024.0d);  //1MB

            // Convert.ToInt64 rounds the doubles to the nearest integer. With the example values
            // the pair is 1073741824 and 536870912.
            return new PersistenceSizeInfo(Convert.ToInt64(databaseCurrentSizeInBytes), Convert.ToInt64(databaseCurrentSizeInBytes - databaseFreeSizeInBytes));
        }

        /// <summary>
        /// Gets the estimated number of bytes used by the records of the specified table within a date range
        /// </summary>
        /// <param name="historyTableName">The History table whose records are measured</param>
        /// <param name="timeStampFieldName">The TimestampUTCIn field that needs to be used as the date filter field</param>
        /// <param name="timeInterval">The TimeInterval object that includes start and end dates</param>
        /// <returns>Average record size multiplied by the number of records matching the filtering criteria</returns>
        public static Int64 GetUsedBytes(string historyTableName, string timeStampFieldName, TimeInterval timeInterval)
        {
            // sp_spaceused supplies the table's row count and a per-row size figure. The table
            // name is quoted inside GetTableSizeInfo.
            var currentTableSizeInformation = GetTableSizeInfo(historyTableName);
            // An empty table skips the COUNT query entirely and reports zero bytes.
            if (currentTableSizeInformation.RowCount == 0) return 0;

            var currentPeriodRecordCount = GetNumberOfRecordsOnSpecificTimeframe(historyTableName, timeStampFieldName, timeInterval);
            // float times long is computed as float. Example: a row size of 200 and 1500 matching
            // records gives 300000, which is then converted to Int64.
            var averageSizeOfAllRecords = currentTableSizeInformation.AverageRowSize * currentPeriodRecordCount;

            return Convert.ToInt64(averageSizeOfAllRecords);
        }



        /// <summary>
        /// Counts the rows whose timestamp column lies within the interval, with both ends
        /// inclusive. A missing Since or Until falls back to the SQL minimum or maximum date, so an
        /// open-ended interval counts everything on that side.
        /// </summary>
        private static Int64 GetNumberOfRecordsOnSpecificTimeframe(string historyTableName, string timeStampFieldName, TimeInterval timeInterval)
        {
            // Table and column names are inserted as given, and the two dates are written as
            // string literals through FormatDateTimeLiteral after clamping.
            var sql = string.Format(@"SELECT COUNT(*) NbRecord 
                                      FROM {0} WITH(NOLOCK) 
                                      WHERE {1} >= '{2}' AND {1} <= '{3}'"
                                                , historyTableName
                                                , timeStampFieldName
                                                , FormatDateTimeLiteral(ClampToSqlMinDate(timeInterval.Since))
                                                , FormatDateTimeLiteral(ClampToSqlMaxDate(timeInterval.Until)));

            var currentPeriodRecordCount = 0L;
            // COUNT(*) returns one row, so the callback runs once. If the query fails,
            // ExecuteReader returns false and the count stays 0.
            ExecuteReader(sql, record =>
            {
                currentPeriodRecordCount = GetInt64(record["NbRecord"]);
            });

            return currentPeriodRecordCount;
        }

        /// <summary>
        /// Runs sp_spaceused for one table with TRUE as its second argument and reads two of its
        /// result columns. The column names come from StringTable.
        /// </summary>
        private static UsageInfo GetTableSizeInfo(string tableName)
        {
            // Single quotes in the name are doubled so it stays a single quoted literal inside the
            // procedure call.
            var sql = string.Format(@"sp_spaceused '{0}', TRUE", tableName == null ? null : tableName.Replace("'", "''"));

            var tableSizeInfo = new UsageInfo();
            // The lambda captures the local struct variable itself, so its field writes land in
            // the value returned below. If no row arrives or the call fails, both fields stay 0.
            ExecuteReader(sql, r =>
            {
                tableSizeInfo.RowCount = GetInt64(r[StringTable.Get(63561)]);
                tableSizeInfo.AverageRowSize = GetSingle(r[StringTable.Get(63570)]);
            });

            return tableSizeInfo;
        }

        public static bool TableExists(string tableName)
        {
            // The query text comes from StringTable with the quote-escaped name substituted. The
            // table counts as existing when the scalar result is a positive int.
            var sql = string.Format(StringTable.Get(41210), tableName == null ? null : tableName.Replace("'", "''"));
            // Any failure, a DBNull result or a result that does not unbox to int goes through
            // ExecuteScalar's default path and gives 0, so the answer is false rather than an
            // exception.
            return ExecuteScalar<int>(sql, 0) > 0;
        }

        /// <summary>
        /// Disposes the command only when it has no open connection. Returns true when the
        /// connection is still open and the command was therefore left alive for the caller.
        /// </summary>
        public static bool DisposeCommand(SqlCommand command)
        {
            // isClosed is true for a null command, a command without a connection, or any
            // connection state other than Open.
            var isClosed = !(command != null && command.Connection != null && command.Connection.State == ConnectionState.Open);
            try
            {
                if (isClosed && command != null)
                    command.Dispose();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), typeof(SqlHelper), "DatabaseManager.IsConnectionClosed(SqlCommand command)", new object[] { command }, StringTable.Get(41415), ex);
            }
            return !isClosed;
        }

        /// <summary>
        /// Same as the single-argument overload, but the command is also treated as closed when its
        /// connection is not this exact connection object (reference comparison).
        /// </summary>
        public static bool DisposeCommand(SqlCommand command, SqlConnection connection)
        {
            var isClosed = !(command != null && command.Connection != null && command.Connection == connection && command.Connection.State == ConnectionState.Open);
            try
            {
                if (isClosed && command != null)
                    command.Dispose();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), typeof(SqlHelper), "DatabaseManager.IsConnectionClosed(SqlCommand command, SqlConnection connection)", new object[] { command, connection }, StringTable.Get(41415), ex);
            }
            return !isClosed;
        }

        /// <summary>
        /// Returns an empty string for anything that is not a SqlException. Otherwise it
        /// concatenates one labelled block per SqlError, with labels and the number format taken
        /// from StringTable.
        /// </summary>
        public static string FormatSqlErrors(Exception exception)
        {
            if (!(exception is SqlException))
                return string.Empty;

            var errors = ((SqlException)exception).Errors;
            var builder = new StringBuilder();
            foreach (SqlError error in errors)
            {
                builder.Append(StringTable.Get(41605));
                builder.Append(StringTable.Get(41632) + error.Class);
                builder.Append(StringTable.Get(41661) + error.LineNumber);
                builder.Append(StringTable.Get(41690) + error.Message);
                builder.Append(StringTable.Get(41719) + error.Number.ToString(StringTable.Get(41748)));
                builder.Append(StringTable.Get(41751) + error.Procedure);
                builder.Append(StringTable.Get(41780) + error.Server);
                builder.Append(StringTable.Get(41809) + error.Source);
                builder.Append(StringTable.Get(41838) + error.State);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Null and any date after the maximum both map to the maximum, so callers can pass an
        /// open-ended upper bound.
        /// </summary>
        public static DateTime ClampToSqlMaxDate(DateTime? date)
        {
            return date.HasValue && date.Value <= DateTimeHelper.MAX_SQL_CE_DATE ? date.Value : DateTimeHelper.MAX_SQL_CE_DATE;
        }

        /// <summary>
        /// Null and any date before the minimum both map to the minimum.
        /// </summary>
        public static DateTime ClampToSqlMinDate(DateTime? date)
        {
            return date.HasValue && date.Value >= DateTimeHelper.MIN_SQL_CE_DATE ? date.Value : DateTimeHelper.MIN_SQL_CE_DATE;
        }

        public static object ToDbValue(DateTime? date, bool useDBNullValue)
        {
            // A null date follows the same choice as an empty date: DBNull when useDBNullValue is
            // set, otherwise the minimum SQL date. A non-null value goes to the DateTime overload.
            return !date.HasValue ? useDBNullValue ? (object)DBNull.Value : (object)DateTimeHelper.MIN_SQL_CE_DATE : ToDbValue(date.Value, useDBNullValue);
        }

        public static object ToDbValue(DateTime date, bool useDBNullValue)
        {
            // Dates judged empty by IsEmptyDate become DBNull or the minimum SQL date; every other
            // date is passed through unchanged.
            return IsEmptyDate(date) ? (useDBNullValue ? (object)DBNull.Value : (object)DateTimeHelper.MIN_SQL_CE_DATE) : (object)date;
        }

        /// <summary>
        /// DBNull maps to DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(object o)
        {
            return ToDateTime(o, DateTime.MinValue);
        }

        public static DateTime ToDateTime(object o, DateTime defaultValue)
        {
            if (o != DBNull.Value)
            {
                // A short is read as an hhmm time on the first day of year 1. For example, 1430
                // gives 14:30 and 45 gives 00:45. A value with minutes above 59, an hour above 23
                // or a negative sign makes the DateTime constructor throw.
                if (o is short)
                {
                    var time = Convert.ToInt32(o);
                    return new DateTime(1, 1, 1, time / 100, time >= 100 ? time % 100 : time, 0);
                }
                // Any other non-DBNull value goes through Convert.ToDateTime, which parses strings
                // with the current culture.
                return Convert.ToDateTime(o);
            }
            return defaultValue;
        }

        /// <summary>
        /// Writes year-month-day hour:minute:second.millisecond, padding every part except the year
        /// to a fixed width. Years below 1000 therefore come out with fewer than four digits.
        /// </summary>
        public static string FormatDateTimeLiteral(DateTime date)
        {
            return string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond); //http://msdn.microsoft.com/en-us/library/ms180878(v=sql.90).aspx
        }

        /// <summary>
        /// Seconds are the finest unit checked, so a year-1 midnight value with non-zero
        /// milliseconds still counts as empty.
        /// </summary>
        private static bool IsEmptyDate(DateTime date)
        {
            return date.Year == 1 && date.Month == 1 && date.Day == 1 && date.Hour == 0 && date.Minute == 0 && date.Second == 0;
        }

        /// <summary>
        /// Maps a CLR null to DBNull for parameter values and leaves every other value as it is.
        /// </summary>
        public static object ToDbNull(object o)
        {
            return o == null ? DBNull.Value : o;
        }

        /// <summary>
        /// The Get* readers below map DBNull to the type's zero, empty or null value. Any other
        /// value goes through the matching Convert method, which fails on values it cannot convert.
        /// </summary>
        public static bool GetBoolean(object o)
        {
            return o != DBNull.Value && Convert.ToBoolean(o);
        }

        public static byte GetByte(object o)
        {
            return o != DBNull.Value ? Convert.ToByte(o) : (byte)0;
        }

        /// <summary>
        /// A direct cast, so a non-DBNull value must already be a byte array.
        /// </summary>
        public static byte[] GetBytes(object o)
        {
            return o != DBNull.Value ? (byte[])o : null;
        }

        public static char GetChar(object o)
        {
            return o != DBNull.Value ? Convert.ToChar(o) : '\0';
        }

        public static decimal GetDecimal(object o)
        {
            return o != DBNull.Value ? Convert.ToDecimal(o) : new decimal(0);
        }

        /// <summary>
        /// Math.Round on decimal uses banker's rounding by default. For example, 2.345 rounded to 2
        /// places gives 2.34, not 2.35.
        /// </summary>
        public static decimal GetDecimal(object o, int decimalPlaces)
        {
            return o != DBNull.Value ? Math.Round(Convert.ToDecimal(o), decimalPlaces) : new decimal(0);
        }

        public static double GetDouble(object o)
        {
            return o != DBNull.Value ? Convert.ToDouble(o) : 0.0d;
        }

        /// <summary>
        /// Also rounds half to even, but on a binary double, so a midpoint written in decimal may
        /// not be exactly representable and can round either way.
        /// </summary>
        public static double GetDouble(object o, int decimalPlaces)
        {
            return o != DBNull.Value ? Math.Round(Convert.ToDouble(o), decimalPlaces) : 0.0d;
        }

        /// <summary>
        /// The value is converted to text and parsed as a Guid. Text that is not a valid Guid makes
        /// the constructor throw.
        /// </summary>
        public static Guid GetGuid(object o)
        {
            return o != DBNull.Value ? new Guid(Convert.ToString(o)) : Guid.Empty;
        }

        public static short GetInt16(object o)
        {
            return o != DBNull.Value ? Convert.ToInt16(o) : (short)0;
        }

        public static int GetInt32(object o)
        {
            return o != DBNull.Value ? Convert.ToInt32(o) : 0;
        }

        public static int GetInt32(object o, int defaultValue)
        {
            return o != DBNull.Value ? Convert.ToInt32(o) : defaultValue;
        }

        public static long GetInt64(object o)
        {
            return o != DBNull.Value ? Convert.ToInt64(o) : 0L;
        }

        /// <summary>
        /// Unlike ToDateTime, this unboxes directly, so a non-DBNull value must already be a
        /// DateTime. Strings or other types throw.
        /// </summary>
        public static DateTime? GetNullableDateTime(object o)
        {
            DateTime? result;

            if (o == DBNull.Value)
            {
                DateTime? dateTime = new DateTime?();
                result = dateTime;

            }
            else
                result = new DateTime?((DateTime)o);
            return result;
        }

        public static short? GetNullableInt16(object o)
        {
            short? result;

            if (o == DBNull.Value)
            {
                short? nullable = new short?();
                result = nullable;
            }
            else
                result = new short?(Convert.ToInt16(o));
            return result;
        }

        public static int? GetNullableInt32(object o)
        {
            int? result;

            if (o == DBNull.Value)
            {
                int? nullable = new int?();
                result = nullable;
            }
            else
                result = new int?(Convert.ToInt32(o));
            return result;
        }

        public static float GetSingle(object o)
        {
            return o != DBNull.Value ? Convert.ToSingle(o) : 0.0f;
        }

        public static string GetString(object o)
        {
            return o != DBNull.Value ? Convert.ToString(o) : string.Empty;
        }

        public static ushort GetUInt16(object o)
        {
            return o != DBNull.Value ? Convert.ToUInt16(o) : (ushort)0;
        }

        public static uint GetUInt32(object o)
        {
            // The uint is cast to int and back. In an unchecked context, values above int.MaxValue
            // wrap on the way through and come back unchanged.
            return (uint)(o != DBNull.Value ? (int)Convert.ToUInt32(o) : 0);
        }

        /// <summary>
        /// Runs a query against the master database and calls actionOnRecord once per row. Returns
        /// true only if the whole read and the commit succeed.
        /// </summary>
        public static bool ReadRows(string sqlString, Action<SqlDataReader> actionOnRecord, TimeSpan? commandTimeout)
        {
            SqlCommand sqlCommand = null;
            SqlConnection sqlConnection = null;
            SqlTransaction sqlTransaction = null;
            bool ok = true;
            try
            {
                sqlConnection = new SqlConnection(MasterConnectionString);
                sqlConnection.Open();
                // Whether a transaction wraps the read depends on GenericSettings.UseTransactions;
                // when it is null, the commit and rollback steps are skipped.
                sqlTransaction = GenericSettings.UseTransactions ? sqlConnection.BeginTransaction() : null;
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text,
                    Transaction = sqlTransaction,
                    CommandText = sqlString
                };
                // The timeout is rounded to whole seconds, so 90.6 seconds becomes 91. Without a
                // value, the command's default timeout is kept.
                if (commandTimeout.HasValue)
                    sqlCommand.CommandTimeout = Convert.ToInt32(commandTimeout.Value.TotalSeconds);
                // The reader is closed by the using block before Commit runs. An exception thrown
                // by actionOnRecord ends the loop and takes the rollback path, and rows already
                // handed to it are not undone.
                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                {
                    while (sqlDataReader.Read())
                        actionOnRecord(sqlDataReader);
                }
                if (sqlTransaction != null)
                    sqlTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A failure is traced and reported through the false return rather than rethrown.
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "DatabaseManager.ReadRows(String sqlString, Action<SqlDataReader> actionOnRecord, TimeSpan? commandTimeout)", ex);
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to rollback SQL transaction.", rollbackException);
                    // Only a rollback failure propagates; the bare throw rethrows the rollback
                    // exception, not the original one.
                    throw;
                }
                ok = false;
            }
            finally
            {
                // Cleanup runs on success and failure alike, in order: transaction, command, then
                // connection. A cleanup exception is traced and rethrown, and it replaces any
                // return value.
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Dispose();
                    if (sqlCommand != null)
                        sqlCommand.Dispose();
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to dispose SQL connection, transaction or command.", ex);
                    throw;
                }
            }
            return ok;
        }

        /// <summary>
        /// Same open/run/commit/cleanup pattern as ExecuteNonQuery, but against the master
        /// database, and the caller decides on the transaction instead of GenericSettings.
        /// </summary>
        public static bool ExecuteNonQueryOnMaster(string sqlString, bool useTransaction)
        {
            SqlCommand sqlCommand = null;
            SqlConnection sqlConnection = null;
            SqlTransaction sqlTransaction = null;
            bool ok;
            try
            {
                sqlConnection = new SqlConnection(MasterConnectionString);
                sqlConnection.Open();
                sqlTransaction = useTransaction ? sqlConnection.BeginTransaction() : null;
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text,
                    Transaction = sqlTransaction,
                    CommandText = sqlString
                };
                sqlCommand.ExecuteNonQuery();
                if (sqlTransaction != null)
                    sqlTransaction.Commit();
                ok = true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), StringTable.Get(42257), ex);
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), StringTable.Get(42350), rollbackException);
                    throw;
                }
                ok = false;
            }
            finally
            {
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Dispose();
                    if (sqlCommand != null)
                        sqlCommand.Dispose();
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), StringTable.Get(42471), ex);
                    throw;
                }
            }
            return ok;
        }

        /// <summary>
        /// Runs the query on the application database and returns its first column of the first row
        /// as T. defaultValue is returned for DBNull and for any failure.
        /// </summary>
        public static T ExecuteScalar<T>(string sqlString, T defaultValue)
        {
            SqlCommand sqlCommand = null;
            SqlConnection sqlConnection = null;
            SqlTransaction sqlTransaction = null;
            T result;
            try
            {
                sqlConnection = new SqlConnection(ConnectionString);
                sqlConnection.Open();
                sqlTransaction = GenericSettings.UseTransactions ? sqlConnection.BeginTransaction() : null;
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text,
                    Transaction = sqlTransaction,
                    CommandText = sqlString
                };
                object o = sqlCommand.ExecuteScalar();
                // (T)o unboxes, so the stored type must match T exactly; for example, a bigint
                // result cannot become int. A mismatch or a null result with no rows throws here
                // and takes the catch path, yielding defaultValue.
                result = o == DBNull.Value ? defaultValue : (T)o;
                if (sqlTransaction != null)
                    sqlTransaction.Commit();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "DatabaseManager.ExecuteQueryInInformativeModeWithTransaction<T>(String sqlString, T defaultValue)", ex);
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to rollback SQL transaction.", rollbackException);
                    throw;
                }
                // The rollback happens before the result is set, so a rollback failure escapes
                // without reaching this assignment.
                result = defaultValue;
            }
            finally
            {
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Dispose();
                    if (sqlCommand != null)
                        sqlCommand.Dispose();
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to dispose SQL connection, transaction or command.", ex);
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// Application-database counterpart of ReadRows, without a timeout parameter.
        /// GetPersistenceSize, GetNumberOfRecordsOnSpecificTimeframe and GetTableSizeInfo read
        /// their results through this method.
        /// </summary>
        public static bool ExecuteReader(string sqlString, Action<SqlDataReader> actionOnRecord)
        {
            SqlCommand sqlCommand = null;
            SqlConnection sqlConnection = null;
            SqlTransaction sqlTransaction = null;
            bool ok = true;
            try
            {
                sqlConnection = new SqlConnection(ConnectionString);
                sqlConnection.Open();
                sqlTransaction = GenericSettings.UseTransactions ? sqlConnection.BeginTransaction() : null;
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text,
                    Transaction = sqlTransaction,
                    CommandText = sqlString
                };
                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                {
                    while (sqlDataReader.Read())
                        actionOnRecord(sqlDataReader);
                }
                if (sqlTransaction != null)
                    sqlTransaction.Commit();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "DatabaseManager.ExecuteQuery(string sqlString, Action<SqlDataReader> actionOnRecord)", ex);
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to rollback SQL transaction.", rollbackException);
                    throw;
                }
                ok = false;
            }
            finally
            {
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Dispose();
                    if (sqlCommand != null)
                        sqlCommand.Dispose();
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to dispose SQL connection, transaction or command.", ex);
                    throw;
                }
            }
            return ok;
        }

        /// <summary>
        /// Uses GenericSettings.UseTransactions to decide whether the command runs inside a
        /// transaction.
        /// </summary>
        public static bool ExecuteNonQuery(string sqlString)
        {
            return ExecuteNonQuery(sqlString, GenericSettings.UseTransactions);
        }

        /// <summary>
        /// Returns true once the command and any commit have succeeded, and false after a traced
        /// failure with rollback. The number of affected rows is discarded.
        /// </summary>
        public static bool ExecuteNonQuery(string sqlString, bool useTransaction)
        {
            SqlCommand sqlCommand = null;
            SqlConnection sqlConnection = null;
            SqlTransaction sqlTransaction = null;
            bool ok;
            try
            {
                sqlConnection = new SqlConnection(ConnectionString);
                sqlConnection.Open();
                sqlTransaction = useTransaction ? sqlConnection.BeginTransaction() : null;
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text,
                    Transaction = sqlTransaction,
                    CommandText = sqlString
                };
                sqlCommand.ExecuteNonQuery();
                if (sqlTransaction != null)
                    sqlTransaction.Commit();
                ok = true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "DatabaseManager.ExecuteQueryWithNoResult(String sqlString, bool useTransaction)", ex);
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to rollback SQL transaction.", rollbackException);
                    throw;
                }
                ok = false;
            }
            finally
            {
                try
                {
                    if (sqlTransaction != null)
                        sqlTransaction.Dispose();
                    if (sqlCommand != null)
                        sqlCommand.Dispose();
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                        sqlConnection.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.Persistence), "Trying to dispose SQL connection, transaction or command.", ex);
                    throw;
                }
            }
            return ok;
        }

        /// <summary>
        /// Mutable holder filled by the sp_spaceused callback. Both fields stay 0 when no row is
        /// read.
        /// </summary>
        private struct UsageInfo
        {
            public float AverageRowSize;
            public long RowCount;
        }
    }
}
