namespace Dalvato.Utils.Persistence.Sql.ExecuteSql
{
    /// <summary>
    /// How the arguments of a script run are given when no password is passed: GoFormat runs with the
    /// built-in login, and variables come as sqlcmd ":setvar" lines.
    /// </summary>
    public enum ExecuteScriptMode
    {
        GoFormat,
    }
}
