using System;
using System.Data.SqlClient;

namespace App.Persistence
{
    /// <summary>
    /// The SQL helper of the App.Persistence stores and upgrade steps: connection, plain
    /// statements and the conversions of reader values. It goes to <see cref="DataHelper"/>, which
    /// does the same work under other names.
    /// </summary>
    internal static class ValueConverter
    {
        public static string ConnectionString => DataHelper.ConnectionString;

        /// <summary>
        /// The statement that reads the identity the last insert gave.
        /// </summary>
        public static string InsertCommandText => DataHelper.LastIdentityQuery;

        public static bool CheckTable(string tableName) => DataHelper.Exists(tableName);

        /// <summary>
        /// Runs a statement that checks or mends the schema; false when it fails (the error is traced).
        /// </summary>
        public static bool ExecuteCheck(string sql) => DataHelper.ExecuteNonQueryWithTimeout(sql);

        /// <summary>
        /// Runs a script with the given command timeout (null: the default one); false when it fails.
        /// </summary>
        public static bool ExecuteScript(string sql, int? commandTimeout) => DataHelper.ExecuteNonQueryWithTimeout(sql, commandTimeout);

        public static bool ExecuteReader(string sql, Action<SqlDataReader> action) => DataHelper.ExecuteReader(sql, action);

        public static T ExecuteScalar<T>(string sql, T defaultValue, bool useLongTimeout) => DataHelper.ExecuteScalar(sql, defaultValue, useLongTimeout);

        /// <summary>
        /// The script text with its placeholders ({0}, {1}, ...) filled by the arguments.
        /// </summary>
        public static string FormatScript(string script, string[] arguments) => string.Format(script, arguments);

        public static string ToErrorMessage(Exception exception) => DataHelper.GetSqlErrorMessages(exception);

        public static int ToInt(object value) => DataHelper.ToInt32(value);

        public static int ToInt32(object value) => DataHelper.ToInt32(value);
    }
}
