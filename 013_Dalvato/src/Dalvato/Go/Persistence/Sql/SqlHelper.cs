using System;
using System.Data.SqlClient;
using App.Persistence;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// The SQL helper of the Dalvato.Go.Persistence.Sql classes: connection, plain statements and
    /// the conversions between reader values and parameters. It goes to App.Persistence's
    /// <see cref="DataHelper"/>, which does the same work under other names.
    /// </summary>
    internal static class SqlHelper
    {
        public static string ConnectionString => DataHelper.ConnectionString;

        public static string DbPassword => DataHelper.ConnectionPassword;

        #region Statements

        /// <summary>
        /// Runs a statement on the product's database; false when it fails (the error is traced).
        /// </summary>
        public static bool ExecuteSqlScript(string sql) => DataHelper.ExecuteNonQueryWithTimeout(sql);

        /// <summary>
        /// Calls the action for each row read; false when the query fails.
        /// </summary>
        public static bool ExecuteSqlQuery(string sql, Action<SqlDataReader> action) => DataHelper.ExecuteReader(sql, action);

        public static bool ExecuteSqlQuery(string sql, Action<SqlDataReader> action, TimeSpan timeout) => DataHelper.ExecuteReaderWithTimeout(sql, action, timeout);

        /// <summary>
        /// The first column of the first row, or the default value when there is none or the query fails.
        /// </summary>
        public static T ExecuteScalar<T>(string sql, T defaultValue) => DataHelper.ExecuteScalar(sql, defaultValue);

        public static bool TableExists(string tableName) => DataHelper.Exists(tableName);

        public static long GetSizeOnInterval(string tableName, string timestampField, TimeInterval interval) => DataHelper.GetIntervalCost(tableName, timestampField, interval);

        public static PersistenceSizeInfo GetDatabaseSize() => DataHelper.GetPersistenceSizeInfo();

        /// <summary>
        /// True when the command is still bound to an open connection and may be reused; otherwise
        /// it is disposed and the caller builds a new one.
        /// </summary>
        public static bool CheckCommandHealth(SqlCommand command) => DataHelper.DisposeIfClosed(command);

        public static bool CheckCommandHealth(SqlCommand command, SqlConnection connection) => DataHelper.DisposeIfClosed(command, connection);

        public static string DisplaySqlErrors(Exception exception) => DataHelper.GetSqlErrorMessages(exception);

        #endregion Statements

        #region Parameters

        public static DateTime CheckMinimum(DateTime? time) => DataHelper.ClampToMinSqlDate(time);

        public static DateTime CheckMaximum(DateTime? time) => DataHelper.ClampToMaxSqlDate(time);

        public static object AsDbValue(object value) => DataHelper.OrDbNull(value);

        public static object AsDbParameter(DateTime value, bool allowNull) => DataHelper.ToDbValue(value, allowNull);

        public static object AsDbParameter(DateTime? value, bool allowNull) => DataHelper.ToDbValue(value, allowNull);

        public static object AsDbParameter(string value, bool allowNull) => DataHelper.ToDbValue(value, allowNull);

        /// <summary>
        /// The date as a literal for the SQL text.
        /// </summary>
        public static string ToSqlDate(this DateTime value) => DataHelper.ToSqlDateLiteral(value);

        #endregion Parameters

        #region Reader values

        public static bool ToDbBoolean(this object value) => DataHelper.ToBooleanOrFalse(value);

        public static byte[] ToDbByteArray(this object value) => DataHelper.ToByteArray(value);

        public static DateTime ToDbDateTime(this object value) => DataHelper.ToDateTime(value);

        public static DateTime ToDbDateTime(this object value, DateTime defaultValue) => DataHelper.ToDateTime(value, defaultValue);

        public static DateTime? ToDbDateTimeNullable(this object value) => DataHelper.ToNullableDateTime(value);

        public static Guid ToDbGuid(this object value) => DataHelper.ToGuid(value);

        public static int ToDbInt32(this object value) => DataHelper.ToInt32(value);

        public static int ToDbInt32(this object value, int defaultValue) => DataHelper.ToInt32(value, defaultValue);

        public static int? ToDbInt32Nullable(this object value) => DataHelper.ToNullableInt32(value);

        public static long ToDbInt64(this object value) => DataHelper.ToInt64(value);

        public static uint ToDbUInt32(this object value) => DataHelper.ToUInt32(value);

        public static string ToDbString(this object value) => DataHelper.ToStringOrEmpty(value);

        public static decimal? ToDecimalNullable(this object value) => DataHelper.ToNullableDecimal(value);

        public static short ToInt16(object value) => DataHelper.ToInt16(value);

        /// <summary>
        /// A byte count in megabytes (1 MB = 1024 * 1024 bytes), for the size traces.
        /// </summary>
        public static double MegaBytes(this long bytes) => bytes / (1024.0 * 1024.0);

        #endregion Reader values
    }
}
