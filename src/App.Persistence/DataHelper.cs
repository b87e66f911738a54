/*
 * Builds SQL Server connection strings from GenericSettings and runs text queries through one-shot
 * helpers that open a connection, optionally begin a transaction, execute, then commit or roll
 * back. Each helper closes and disposes its command, transaction and connection in a finally
 * block, so no connection outlives a call. Failures are traced under the Persistence scope and
 * reported as a false result, a failure flag or a default value. A rollback that itself throws is
 * rethrown to the caller. Extension methods convert between CLR values and DBNull in both
 * directions, and a few higher-level queries compute storage size and usage cost on top of
 * ExecuteReader and ExecuteScalar.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace App.Persistence
{
    /// <summary>
    /// Stateless: every member reads GenericSettings or its arguments at call time, so a settings
    /// change takes effect on the next call.
    /// </summary>
    internal static class DataHelper
    {
        public const String LastIdentityQuery = "SELECT @@IDENTITY";

        /// <summary>
        /// Uses the same server, instance and credentials as ConnectionString but not the
        /// configured DatabaseName; the WithTimeout reader and ExecuteNonQuery connect through
        /// this.
        /// </summary>
        private static String InformationSchemaConnectionString => GetConnectionStringForDatabase("");

        /// <summary>
        /// The instance name, when set, is appended after a backslash, e.g. server "db01" with
        /// instance "SQLX" gives "db01\SQLX". Without integrated security the login is
        /// ProviderOptions and the password is decrypted anew on each call; additional options are
        /// appended verbatim at the end in both branches.
        /// </summary>
        private static String GetConnectionStringForDatabase(String dbName)
        {
            String instanceString = !String.IsNullOrEmpty(GenericSettings.DatabaseInstanceName) ? String.Format("\\{0}", GenericSettings.DatabaseInstanceName) : "";
            String serverString = String.Format("{0}{1}", GenericSettings.DatabaseServerName, instanceString);
            String additionalCommands = GenericSettings.DatabaseAdditionalConnectionOptions.Value;
            if (!GenericSettings.DatabaseIntegratedSecurity)
            {
                return "server=" + serverString + "; database=" + dbName + "; User ID=" + ProviderOptions + "; password=" + ConnectionPassword + "; " + additionalCommands;
            }
            else
            {
                return "server=" + serverString + "; database=" + dbName + "; Trusted_Connection=True;" + additionalCommands;
            }
        }

        internal static String ProviderOptions => "<USER_ID>";
        internal static String ConnectionPassword => DecryptPassword();

        /// <summary>
        /// Expression-bodied, so the string is rebuilt and the password decrypted on every read.
        /// </summary>
        public static String ConnectionString => GetConnectionStringForDatabase(GenericSettings.DatabaseName);

        /// <summary>
        /// With allowNull false a missing date becomes DateTimeHelper.MinSqlCeDate, so the value
        /// can be written to a NOT NULL column; otherwise it becomes DBNull.Value.
        /// </summary>
        public static Object ToDbValue(this DateTime? value, Boolean allowNull = true)
        {
            if (value == null)
            {

                if (!allowNull)
                    return DateTimeHelper.MinSqlCeDate;
                else
                    return DBNull.Value;
            }
            else
            {
                return ToDbValue(value.Value, allowNull);
            }
        }

        /// <summary>
        /// A value counts as empty when IsNullOrMinSqlDate matches, i.e. 0001-01-01 00:00:00 at any
        /// millisecond, so DateTime.MinValue maps to DBNull.Value or to MinSqlCeDate like a null
        /// would.
        /// </summary>
        public static Object ToDbValue(this DateTime value, Boolean allowNull = true)
        {
            if (IsNullOrMinSqlDate(value))
            {
                if (!allowNull)
                    return DateTimeHelper.MinSqlCeDate;
                else
                    return DBNull.Value;
            }
            else return value;
        }

        /// <summary>
        /// Null and empty strings are treated alike: empty when a value is required, DBNull.Value
        /// otherwise. Whitespace is passed through unchanged.
        /// </summary>
        public static Object ToDbValue(this String value, Boolean allowNull)
        {
            if (String.IsNullOrEmpty((String)value))
            {
                if (!allowNull)
                    return String.Empty;
                else
                    return DBNull.Value;
            }
            else return value;
        }

        public static Object OrDbNull(this Object value)
        {
            return (value == null) ? DBNull.Value : value;
        }

        /// <summary>
        /// Disposes the SQL Command object to free resources unless its connection is still open.
        /// </summary>
        /// <param name="connectionToBeDisposed">The <see cref="SqlCommand"/> to be disposed.</param>
        /// <returns>True if the connection is still open and the command was not disposed, otherwise false.</returns>
        public static Boolean DisposeIfClosed(SqlCommand connectionToBeDisposed)
        {
            // A null command, a command without a connection, or one whose connection is in any
            // state other than Open all count as not alive.
            Boolean isNotAlive = connectionToBeDisposed == null || connectionToBeDisposed.Connection == null || connectionToBeDisposed.Connection.State != ConnectionState.Open;
            try
            {
                if (isNotAlive)
                    connectionToBeDisposed?.Dispose();
            }
            catch (Exception ex)
            {
                // A failing Dispose is only traced; the return value still reflects the state
                // computed before the attempt.
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), typeof(DataHelper), "Failed to dispose connection: {0}", new Object[] { connectionToBeDisposed }, "Extension Method", ex);
                //Best try
            }
            return !isNotAlive;
        }

        /// <summary>
        /// Disposes the SQL Command object to free resources unless it still uses the given open SQL Connection.
        /// </summary>
        /// <param name="commandToBeDisposed">The <see cref="SqlCommand"/> to be disposed.</param>
        /// <param name="connection">The <see cref="SqlConnection"/> the command is expected to use.</param>
        /// <returns>True if the command still uses the given open connection and was not disposed, otherwise false.</returns>
        public static Boolean DisposeIfClosed(SqlCommand commandToBeDisposed, SqlConnection connection)
        {
            // A command attached to a different connection object is disposed even when that other
            // connection is open; only a reference match with an open connection keeps it.
            Boolean isNotAlive = commandToBeDisposed?.Connection == null || commandToBeDisposed.Connection != connection || commandToBeDisposed.Connection.State != ConnectionState.Open;
            try
            {
                if (isNotAlive)
                    commandToBeDisposed?.Dispose();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), typeof(DataHelper), "Failed to dispose command and connection: {0} - {1}", new Object[] { commandToBeDisposed, connection }, "Extension Method", ex);
                //Best try
            }
            return !isNotAlive;
        }

        /// <summary>
        /// Null and any time later than MaxSqlCeDate both return MaxSqlCeDate, so an open-ended
        /// upper bound becomes the largest date the database accepts.
        /// </summary>
        public static DateTime ClampToMaxSqlDate(DateTime? time)
        {
            if (time.HasValue)
            {
                if (time.Value <= DateTimeHelper.MaxSqlCeDate)
                {
                    return time.Value;
                }
            }
            return DateTimeHelper.MaxSqlCeDate;
        }

        /// <summary>
        /// Mirror of ClampToMaxSqlDate: null or anything earlier than MinSqlCeDate returns
        /// MinSqlCeDate.
        /// </summary>
        public static DateTime ClampToMinSqlDate(DateTime? time)
        {
            if (time.HasValue)
            {
                if (time.Value >= DateTimeHelper.MinSqlCeDate)
                {
                    return time.Value;
                }
            }
            return DateTimeHelper.MinSqlCeDate;
        }

        /// <summary>
        /// Builds a membership predicate instead of an IN list. Field "Code" with values "X" and
        /// "Y" gives CHARINDEX('[' + [Code] + ']', '[X],[Y],') &lt;&gt; 0, which is true for rows
        /// whose Code is X or Y. Every value must be non-null because Replace is called on each.
        /// </summary>
        public static String FormatMaxLength(String fieldName, params String[] values)
        {
            for (Int32 i = 0; i < values.Length; i++)
            {
                // Doubling ']' stops a value containing ']' from closing its bracket early; this
                // writes back into the caller's params array.
                values[i] = values[i].Replace("]", "]]");
            }
            if (fieldName == null)
                fieldName = "?column?";
            Int32 maxLength = (values.Length > 0) ? values.Max(x => x.Length) : 10;
            String listStr = "";
            foreach (var item in values)
            {
                listStr += "[" + item + "],";
            }
            // Single quotes are doubled after the list is built so it fits inside the SQL string
            // literal.
            return String.Format("CHARINDEX('[' + [{1}] + ']', '{2}') <> 0", maxLength, fieldName, listStr.Replace("'", "''"));
        }

        /// <summary>
        /// Returns an empty string for null or for any exception that is not a SqlException.
        /// </summary>
        public static String GetSqlErrorMessages(Exception ex)
        {
            SqlException sqlEx = ex as SqlException;
            if (sqlEx == null)
            {
                return String.Empty;
            }
            else
            {
                // Each SqlError becomes a block of eight CRLF-separated fields followed by a blank
                // line, and the blocks are concatenated in the order of the collection.
                IEnumerable<SqlError> errs = sqlEx.Errors.Cast<SqlError>();
                String str = "";
                Func<String, SqlError, String> func = (s, o) => s + String.Format("Class: {0}\r\nLine: {1}\r\nMessage: {2}\r\nNumber: {3}\r\nProc: {4}\r\nServer: {5}\r\nSource: {6}\r\nState: {7}\r\n\r\n",
                    o.Class, o.LineNumber, o.Message, o.Number, o.Procedure, o.Server, o.Source, o.State);
                return errs.Aggregate(str, func);
            }
        }

        /// <summary>
        /// The callback runs once per row, and an exception thrown inside it is handled like a
        /// query failure. Unlike ExecuteReader, this variant rethrows cleanup failures.
        /// </summary>
        public static Boolean ExecuteReaderWithTimeout(String query, Action<SqlDataReader> processReadAction, TimeSpan? commandTimeout)
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            SqlTransaction trans = null;
            Boolean ok = true;
            try
            {
                conn = new SqlConnection(InformationSchemaConnectionString);
                conn.Open();
                // Whether a transaction is used comes from GenericSettings, not from the caller.
                trans = GenericSettings.UseTransactions ? conn.BeginTransaction() : null;

                cmd = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    Transaction = trans,
                    CommandText = query
                };
                // Fractional seconds are rounded by Convert.ToInt32 to the nearest whole second
                // with ties to even, e.g. 90.6 s gives 91 and 2.5 s gives 2. Null keeps the
                // SqlCommand default.
                if (commandTimeout != null)
                    cmd.CommandTimeout = Convert.ToInt32(commandTimeout.Value.TotalSeconds);

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        processReadAction(dr);
                    }
                }
                // Committing only after the reader is disposed is needed, since a transaction
                // cannot commit while a reader is open on its connection.
                trans?.Commit();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Select Query Failed to run", ex);
                try
                {
                    trans?.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Transaction Rollback Failed", rollbackException);
                    // Rethrows the rollback exception, not the original one; the finally block
                    // still runs first.
                    throw;
                }
                ok = false;
            }
            finally
            {
                try
                {
                    trans?.Dispose();
                    cmd?.Dispose();
                    conn?.Close();
                    conn?.Dispose();
                }
                catch (Exception cleanupException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "An Error occurred while closing a connection or disposing objects", cleanupException);
                    // A failure while disposing or closing propagates even after a successful
                    // read, so callers must handle exceptions here as well as the false result.
                    throw;
                }
            }
            return ok;
        }

        /// <summary>
        /// Information-Schema only queries.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="useTransactions">if set to <c>true</c> [use transactions].</param>
        public static Boolean ExecuteNonQuery(String query, Boolean useTransactions)
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            SqlTransaction trans = null;
            try
            {
                conn = new SqlConnection(InformationSchemaConnectionString);
                conn.Open();
                trans = useTransactions ? conn.BeginTransaction() : null;

                cmd = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    Transaction = trans,
                    CommandText = query
                };
                Int32 result = cmd.ExecuteNonQuery();
                trans?.Commit();
                return true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Non Query Failed to run", ex);
                try
                {
                    trans?.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Transaction Rollback Failed", rollbackException);
                    throw;
                }
                return false;
            }
            finally
            {
                try
                {
                    trans?.Dispose();
                    cmd?.Dispose();
                    conn?.Close();
                    conn?.Dispose();
                }
                catch (Exception cleanupException)
                {
                    // Cleanup failures are only traced here, so the true or false already chosen
                    // is still returned.
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "An Error occurred while closing a connection or disposing objects", cleanupException);
                }
            }
        }

        /// <summary>
        /// Convenience overload that discards the failure flag, so a failed query and a NULL result
        /// are indistinguishable from the default value.
        /// </summary>
        public static T ExecuteScalar<T>(String query, T defaultValue, Boolean useLongTimeout = false) => ExecuteScalar(query, defaultValue, out Boolean _, useLongTimeout);

        /// <summary>
        /// Runs against the configured database. hasFailed is set when no row comes back, on any
        /// exception (including a wrong cast), or when cleanup fails; a NULL cell returns
        /// defaultValue without setting it.
        /// </summary>
        public static T ExecuteScalar<T>(String query, T defaultValue, out Boolean hasFailed, Boolean useLongTimeout = false)
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            SqlTransaction trans = null;
            T result;
            hasFailed = false;
            try
            {
                conn = new SqlConnection(ConnectionString);
                conn.Open();
                trans = GenericSettings.UseTransactions ? conn.BeginTransaction() : null;

                cmd = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    Transaction = trans,
                    CommandText = query
                };
                // The long timeout comes from GenericSettings.DatabaseLongCommandTimeout, rounded
                // to whole seconds like ExecuteReaderWithTimeout.
                if (useLongTimeout)
                    cmd.CommandTimeout = Convert.ToInt32(GenericSettings.DatabaseLongCommandTimeout.Value.TotalSeconds);
                Object res = cmd.ExecuteScalar();
                // ExecuteScalar gives null only when the result set is empty. Returning here skips
                // the commit, and disposing the open transaction in the finally block rolls it
                // back.
                if (res == null)
                {
                    hasFailed = true;
                    return defaultValue;
                }
                else result = (res == DBNull.Value) ? defaultValue : (T)res;
                trans?.Commit();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Reader Query Failed to run", ex);
                try
                {
                    trans?.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Transaction Rollback Failed", rollbackException);
                    throw;
                }
                hasFailed = true;
                result = defaultValue;
            }
            finally
            {
                try
                {
                    trans?.Dispose();
                    cmd?.Dispose();
                    conn?.Close();
                    conn?.Dispose();
                }
                catch (Exception cleanupException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "An Error occurred while closing a connection or disposing objects", cleanupException);
                    // The result stays as computed; only the flag reports the cleanup problem.
                    hasFailed = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow as ExecuteReaderWithTimeout but against the configured database with the
        /// default command timeout, and cleanup failures are only traced, not rethrown.
        /// </summary>
        public static Boolean ExecuteReader(String query, Action<SqlDataReader> processReadAction)
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            SqlTransaction trans = null;
            Boolean ok = true;
            try
            {
                conn = new SqlConnection(ConnectionString);
                conn.Open();
                trans = GenericSettings.UseTransactions ? conn.BeginTransaction() : null;

                cmd = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    Transaction = trans,
                    CommandText = query
                };

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        processReadAction(dr);
                    }
                }
                trans?.Commit();
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Select Query Failed to run", ex);
                try
                {
                    trans?.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Transaction Rollback Failed", rollbackException);
                    throw;
                }
                ok = false;
            }
            finally
            {
                try
                {
                    trans?.Dispose();
                    cmd?.Dispose();
                    conn?.Close();
                    conn?.Dispose();
                }
                catch (Exception cleanupException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "An Error occurred while closing a connection or disposing objects", cleanupException);
                }
            }
            return ok;
        }

        public static Boolean ExecuteNonQueryWithTimeout(String query, Int32? commandTimeout = null)
        {
            // Takes the transaction choice from GenericSettings.UseTransactions.
            return ExecuteNonQueryWithTimeout(query, GenericSettings.UseTransactions, commandTimeout);
        }

        public static Boolean ExecuteNonQueryWithTimeout(String query, Boolean useTransactionType, Int32? commandTimeout = null)
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            SqlTransaction trans = null;
            try
            {
                conn = new SqlConnection(ConnectionString);
                conn.Open();
                trans = useTransactionType ? conn.BeginTransaction() : null;

                cmd = new SqlCommand
                {
                    Connection = conn,
                    CommandType = CommandType.Text,
                    Transaction = trans,
                    CommandText = query
                };
                // The sign is dropped, so -30 becomes 30 seconds; 0 means SqlCommand waits without
                // limit. Int32.MinValue makes Math.Abs throw OverflowException, which the catch
                // turns into false.
                if (commandTimeout != null)
                    cmd.CommandTimeout = Math.Abs(commandTimeout.Value);
                Int32 result = cmd.ExecuteNonQuery();
                trans?.Commit();
                return true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Non Query Failed to run", ex);
                try
                {
                    trans?.Rollback();
                }
                catch (Exception rollbackException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Transaction Rollback Failed", rollbackException);
                    throw;
                }
                return false;
            }
            finally
            {
                try
                {
                    trans?.Dispose();
                    cmd?.Dispose();
                    conn?.Close();
                    conn?.Dispose();
                }
                catch (Exception cleanupException)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "An Error occurred while closing a connection or disposing objects", cleanupException);
                }
            }
        }

        public static Object ToDbValue(Int16? source)
        {
            if (source == null)
            {
                return DBNull.Value;
            }
            return source.Value;
        }

        /// <summary>
        /// Multiplying by 1048576 turns megabyte figures into bytes. If the query fails or returns
        /// no rows, both strings stay empty, parse to 0, and size ends up as the negated default
        /// max size.
        /// </summary>
        public static PersistenceSizeInfo GetPersistenceSizeInfo()
        {
            String sizeString = "";
            String consumedSizeString = "";
            // Each row overwrites both strings, so only the last row's Size and SpaceUsed are
            // kept.
            ExecuteReader("ff55e788-c6fc-4258-bce2-436cb1f28721", r =>
            {
                sizeString = r["Size"].ToStringOrEmpty();
                consumedSizeString = r["SpaceUsed"].ToStringOrEmpty();
            });
            sizeString = Dalvato.Go.Common.Helpers.StringHelper.DigitsOnly(sizeString, null);
            Double size = sizeString.TryParse<Double>(0) * 1048576.0;

            size -= GetDefaultMaxSize();
            consumedSizeString = Dalvato.Go.Common.Helpers.StringHelper.DigitsOnly(consumedSizeString, null);
            Double consumedSize = consumedSizeString.TryParse<Double>(0) * 1048576.0;
            // The second argument is free space, derived as size minus consumed; both byte counts
            // are rounded to Int64.
            PersistenceSizeInfo result = new PersistenceSizeInfo(Convert.ToInt64(size), Convert.ToInt64(size - consumedSize));

            return result;
        }

        /// <summary>
        /// Reads a megabyte count and converts it to bytes: 1024 MB gives 1073741824. When the
        /// query fails, returns no row or a non-Decimal value, ExecuteScalar hands back the 1024
        /// default, giving the same 1 GB.
        /// </summary>
        internal static Int64 GetDefaultMaxSize()
        {
            Decimal mega = ExecuteScalar("[sp_server_info]", new Decimal(1024), false);
            try
            {
                // Convert.ToInt64 throws for a Decimal outside the Int64 range, which sends
                // control to the fallback.
                return Convert.ToInt64(mega) * 1048576;
            }
            catch
            {
                return 1073741824; // default to 1Gb size
            }
        }

        /// <summary>
        /// Any failure, such as a NULL cell, a non-bit column or an index out of range, yields
        /// defaultIfFails instead of an exception.
        /// </summary>
        public static Boolean GetBooleanOrDefault(this SqlDataReader reader, Int32 index, Boolean defaultIfFails)
        {
            try
            {
                return reader.GetBoolean(index);
            }
            catch
            {
                return defaultIfFails;
            }
        }

        public static Decimal? GetNullableDecimal(this SqlDataReader reader, Int32 index)
        {
            if (!reader.IsDBNull(index))
                return reader.GetDecimal(index);
            else
                return null;
        }

        public static String GetNullableString(this SqlDataReader reader, Int32 index)
        {
            if (!reader.IsDBNull(index))
                return reader.GetString(index);
            else
                return null;
        }

        /// <summary>
        /// Cost is the usage rate times the counted hours. When the usage lookup finds a zero
        /// count, or fails and leaves the default record, the hours query is not run and 0 is
        /// returned.
        /// </summary>
        public static Int64 GetIntervalCost(String countingName, String currentState, TimeInterval timeInterval)
        {
            var usage = GetUsage(countingName);
            if (usage.Count == 0)
                return 0;
            Int64 count = GetHoursDuration(countingName, currentState, timeInterval);
            // Rate times count is a Single, and Convert.ToInt64 rounds it to the nearest integer
            // with ties to even, e.g. a rate of 2.5 over 3 hours gives 7.5, then 8.
            return Convert.ToInt64(usage.Rate * count);
        }

        /// <summary>
        /// Rollback exceptions are swallowed so this can be called from a catch block without
        /// masking the original error.
        /// </summary>
        public static void TryRollback(this SqlTransaction tran)
        {
            if (tran == null)
                return;
            try
            {
                tran?.Rollback();
            }
            catch
            {
                // Best try
            }
        }

        public static Boolean Exists(String countingName)
        {
            // A failed query, an empty result or a NULL all fall back to 0 and thus to false.
            return ExecuteScalar<Int32>("" + countingName + "]", 0, false) > 0;
        }

        /// <summary>
        /// Only DBNull.Value is checked here; a plain null goes to Convert, which returns the
        /// type's default for a null object in the numeric and boolean cases.
        /// </summary>
        public static Boolean ToBooleanOrFalse(this Object source)
        {
            return source == DBNull.Value ? false : Convert.ToBoolean(source);
        }

        public static Byte ToByte(this Object source)
        {
            return source == DBNull.Value ? (Byte)0 : Convert.ToByte(source);
        }

        public static Byte[] ToByteArray(this Object source)
        {
            // A direct cast, so only DBNull maps to null and any non-binary value throws
            // InvalidCastException.
            return source == DBNull.Value ? null : (Byte[])source;
        }

        public static Char ToChar(this Object source)
        {
            return source == DBNull.Value ? (Char)0 : Convert.ToChar(source);
        }

        public static DateTime ToDateTime(this Object source)
        {
            return source.ToDateTime(DateTime.MinValue);
        }

        /// <summary>
        /// An Int16 is read as an HHMM time on day 0001-01-01: 1430 gives 14:30 and 45 gives 00:45.
        /// Values whose hour part exceeds 23 or minute part exceeds 59, such as 2500 or 1275, and
        /// negative values make the DateTime constructor throw.
        /// </summary>
        public static DateTime ToDateTime(this Object source, DateTime defaultValue)
        {
            if (source == DBNull.Value)
            {
                return defaultValue;
            }

            if (source is Int16)
            {
                Int32 raw = Convert.ToInt32(source);
                return new DateTime(1, 1, 1, raw / 100, (raw >= 100) ? raw % 100 : raw, 0);
            }
            else return Convert.ToDateTime(source);
        }

        public static DateTime? ToNullableDateTime(this Object source)
        {
            // Unboxing cast: the value must already be a DateTime, so this does not handle Int16
            // times the way ToDateTime does.
            return source == DBNull.Value ? (DateTime?)null : (DateTime)source;
        }

        public static Decimal ToDecimal(this Object source)
        {
            return source == DBNull.Value ? 0M : Convert.ToDecimal(source);
        }

        public static Decimal ToDecimal(this Object source, Int32 decimals)
        {
            // Math.Round defaults to banker's rounding, so 2.345 to two decimals gives 2.34 and
            // 2.355 gives 2.36.
            return source == DBNull.Value ? 0M : Math.Round(Convert.ToDecimal(source), decimals);
        }

        public static double ToDouble(this Object source)
        {
            return source == DBNull.Value ? 0.0 : Convert.ToDouble(source);
        }

        /// <summary>
        /// The value goes through its string form, so both a Guid and a parsable GUID string work;
        /// any other text throws FormatException.
        /// </summary>
        public static Guid ToGuid(this Object source)
        {
            if (source == DBNull.Value)
            {
                return Guid.Empty;
            }
            else
            {
                return new Guid(Convert.ToString(source));
            }
        }

        public static Int16 ToInt16(this Object source, Int16 defaultValue)
        {
            if (source == DBNull.Value)
            {
                return defaultValue;
            }
            else
            {
                return Convert.ToInt16(source);
            }
        }

        public static Int32 ToInt32(this Object source)
        {
            return source == DBNull.Value ? 0 : Convert.ToInt32(source);
        }

        public static Int32 ToInt32(this Object source, Int32 defaultValue)
        {
            if (source == DBNull.Value)
            {
                return defaultValue;
            }
            else
            {
                return Convert.ToInt32(source);
            }
        }

        public static Int32? ToNullableInt32(this Object source)
        {
            return source == DBNull.Value ? (Int32?)null : Convert.ToInt32(source);
        }

        public static Int64 ToInt64(this Object source)
        {
            return source == DBNull.Value ? 0L : Convert.ToInt64(source);
        }

        public static Int64? ToNullableInt64(this Object source)
        {
            return source == DBNull.Value ? (Int64?)null : Convert.ToInt64(source);
        }

        public static Object OrNullIfDbNull(this Object source)
        {
            return source == DBNull.Value ? null : source;
        }

        public static Single ToSingle(this Object source)
        {
            return source == DBNull.Value ? 0F : Convert.ToSingle(source);
        }

        public static String ToStringOrEmpty(this Object source)
        {
            return source == DBNull.Value ? String.Empty : Convert.ToString(source);
        }

        public static UInt16 ToUInt16(this Object source)
        {
            return source == DBNull.Value ? (UInt16)0 : Convert.ToUInt16(source);
        }

        public static UInt32 ToUInt32(this Object source)
        {
            return source == DBNull.Value ? 0 : Convert.ToUInt32(source);
        }

        public static Decimal? ToNullableDecimal(this Object source)
        {
            return source == DBNull.Value ? (Decimal?)null : (Decimal?)Convert.ToDecimal(source);
        }

        /// <summary>
        /// Not an extension method, unlike its neighbours; rounding is to nearest even, like
        /// ToDecimal with decimals.
        /// </summary>
        public static Double ToRoundedDouble(Object source, Int32 decimals)
        {
            return source == DBNull.Value ? 0.0 : Math.Round(Convert.ToDouble(source), decimals);
        }

        public static Int16 ToInt16(this Object source)
        {
            return source == DBNull.Value ? (Int16)0 : Convert.ToInt16(source);
        }

        public static Int16? ToNullableInt16(this Object source)
        {
            return source == DBNull.Value ? (Int16?)null : (Int16?)Convert.ToInt16(source);
        }

        /// <summary>
        /// Produces year/month/day with no zero padding except three-digit milliseconds, e.g. March
        /// 7 at 09:05:02.045 gives "…/3/7 9:5:2.045". The text is independent of the current
        /// culture.
        /// </summary>
        public static String ToSqlDateLiteral(this DateTime date)
        {
            return String.Format("{0}/{1}/{2} {3}:{4}:{5}.{6:000}", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond);
        }

        public static String ToStringOrNull(this Object source)
        {
            // Unlike the other converters, both null and DBNull.Value map to null.
            return (source == DBNull.Value || source == null) ? null : source.ToString();
        }

        public static SqlTransaction GetTransaction(this SqlConnection sqlConnection)
        {
            return null;
        }

        /// <summary>
        /// At least one parameter is required; an empty array throws ArgumentException before any
        /// text is built.
        /// </summary>
        public static String BuildBulkStatement(String procedureName, String procedureBody, params String[] parameters)
        {
            if (parameters.Length == 0)
            {
                throw new ArgumentException("Please specifiy parameters for the stored procedure creation.", "parameters");
            }

            String fillerValue = procedureBody;

            // StringHelper.Listing joins the projected parameter strings into one list.
            String selectList = StringHelper.Listing(parameters.Select(x => "" + x + "" + x), "");
            String declareList = "" + fillerValue + "" + StringHelper.Listing(parameters.Select(x => "" + x + ""), "") + "";
            String whereList = "" + fillerValue + "" + StringHelper.Listing(parameters.Select(x => "" + x), "") + "";

            String sql = "" + procedureName + "" + fillerValue + "" + fillerValue + "" + fillerValue + "" + fillerValue + "" + selectList + "" + declareList + "" + whereList + "";

            return sql;
        }

        /// <summary>
        /// Concatenates the key, salt and hash hex strings, converts them to bytes, descrambles
        /// them, and widens each resulting byte to one char, so only code points 0 to 255 can
        /// appear. Runs on every ConnectionPassword read.
        /// </summary>
        private static String DecryptPassword()
        {
            Byte[] descrambled = HashScrambler.Descramble(StringHelper.HexStringToByteHexSequence(EncryptionKey + EncryptionSalt + PlainTextHash), true);
            Char[] chars = new Char[descrambled.Length];
            for (Int32 i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)descrambled[i];
            }
            return new String(chars);
        }

        /// <summary>
        /// Since is clamped up to MinSqlCeDate and Until down to MaxSqlCeDate before formatting, so
        /// an open interval end becomes the database limit rather than an unsupported date. If
        /// several rows come back, the last count wins; no rows or a failed query give 0.
        /// </summary>
        private static Int64 GetHoursDuration(String countingName, String currentState, TimeInterval timeInterval)
        {
            String query = "" + countingName + "" + ToSqlDateLiteral(ClampToMinSqlDate(timeInterval.Since)) + "" + currentState + "" + currentState + "" + ToSqlDateLiteral(ClampToMaxSqlDate(timeInterval.Until));
            Int64 count = 0;
            ExecuteReader(query, r => count = r[""].ToInt64());
            return count;
        }

        /// <summary>
        /// The lambda captures the local struct, so its field assignments update the same variable
        /// that is returned. With no rows or a failed query, the record stays at Count 0 and Rate
        /// 0.
        /// </summary>
        private static UsageRecord GetUsage(String countingName)
        {
            UsageRecord usage = default(UsageRecord);
            ExecuteReader("" + countingName + "", r =>
            {
                usage.Count = r[""].ToInt64();
                usage.Rate = r[""].ToSingle();
            });
            return usage;
        }

        private static String EncryptionKey => "<ENCRYPTION_KEY>";

        private static String EncryptionSalt => "<ENCRYPTION_SALT>";

#pragma warning disable IDE1006 // Padrões de nomenclatura
        /// <summary>
        /// Turns the hash bytes back into hex text so DecryptPassword can concatenate it with the
        /// key and salt.
        /// </summary>
        private static String PlainTextHash => StringHelper.ByteHexSequenceToHexString(hash, false);
#pragma warning restore IDE1006 // Padrões de nomenclatura

#pragma warning disable IDE1006 // Padrões de nomenclatura
        private static Byte[] hash => StringHelper.HexStringToByteHexSequence("<PASSWORD_HASH_HEX>");
#pragma warning restore IDE1006 // Padrões de nomenclatura

        /// <summary>
        /// Milliseconds are ignored, so any moment within the first second of 0001-01-01 counts as
        /// empty.
        /// </summary>
        private static Boolean IsNullOrMinSqlDate(DateTime value)
        {
            return value.Year == 1 && value.Month == 1 && value.Day == 1 && value.Hour == 0 && value.Minute == 0 && value.Second == 0;
        }

        /// <summary>
        /// Mutable value type filled field by field from one result row in GetUsage.
        /// </summary>
        private struct UsageRecord
        {
            public Single Rate;
            public Int64 Count;
        }
    }
}
