using System.Runtime.CompilerServices;

// The ExecuteSql tool's start (Resources.CommandLineRunner) is built in its own exe and calls the
// library's internal members: the string table, DefaultPassword, AppendCrcToScripts, RunSqlcmd.
[assembly: InternalsVisibleTo("Dalvato.Utils.ExecuteSql")]
