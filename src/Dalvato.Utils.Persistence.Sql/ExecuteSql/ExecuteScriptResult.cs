namespace Dalvato.Utils.Persistence.Sql.ExecuteSql
{
    /// <summary>
    /// Outcome of a script run; the ExecuteSql tool returns it as its process exit code.
    /// </summary>
    public enum ExecuteScriptResult
    {
        Ok = 0,
        /// <summary>The name the persistence callers check; the same value as Ok.</summary>
        Success = Ok,
        InvalidOption,
        InvalidArguments,
        InvalidPassword,
        InstanceNotFound,
        FileNotFound,
        InvalidCrc,
        FormatError,
        SqlcmdError,
    }
}
