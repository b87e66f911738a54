/*
 * Command-line entry point that loads settings read-only and dispatches on the first argument,
 * lowercased and trimmed, to ExecuteScriptFile operations: run with variables, run with format
 * arguments, stamp CRC tails, or check the instance and optionally run a fixed script against a
 * given server. The chosen ExecuteScriptResult, or InvalidOption when there is no argument or it
 * is unknown, is returned as the process exit code.
 */
using System;
using System.IO;
using System.Linq;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Persistence.Manager;

namespace Resources
{
    internal class CommandLineRunner
    {
        private static Int32 Main(String[] arguments)
        {
            FileSystemHelper.FileSemaphoreCheck(StringTable.GetString(762));

            // ExecuteScriptFile reads GenericSettings for instance, security and server values, so
            // settings must be loaded before any option runs; read-only keeps this tool from
            // changing them.
            GenericSettings.Initialize(new GenericSettingsFilePersister { IsReadOnly = true });
            Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult result = Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult.InvalidOption;
            if (arguments.Length > 0)
            {
                String option = arguments[0].ToLower().Trim();

                // Execute with "Variables" syntax:
                if (option == StringTable.GetString(807))
                {
                    // arguments[1] is the script path and everything after it becomes the
                    // variables, so "opt path a b" passes ["a", "b"].
                    result = arguments.Length < 2
                        ? Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult.InvalidArguments
                        : Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.WithVariables(arguments[1], Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.DefaultPassword, arguments.Skip(2).ToArray());
                }
                // Execute with "Format Arguments" syntax:
                else if (option == StringTable.GetString(814))
                {
                    result = arguments.Length < 2
                        ? Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult.InvalidArguments
                        : Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.WithFormat(arguments[1], Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.DefaultPassword, arguments.Skip(2).ToArray());
                }
                else if (option == StringTable.GetString(821))
                {
                    // With exactly four arguments the folder is null and AppendCrcToScripts uses
                    // its default folder; with five or more, arguments[2] is the folder and
                    // anything past arguments[4] is ignored.
                    if (arguments.Length < 4) { result = Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult.InvalidArguments; }
                    else
                    {
                        result = arguments.Length == 4
                            ? Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.AppendCrcToScripts(arguments[1], null, arguments[2], arguments[3])
                            : Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.AppendCrcToScripts(arguments[1], arguments[2], arguments[3], arguments[4]);
                    }
                }
                else if (option == StringTable.GetString(826))
                {
                    // Reading SqlInstanceNames here performs and caches the normal lookup, and
                    // result reflects only that lookup; the server override below and its run
                    // outcome do not change the exit code.
                    result = Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.SqlInstanceNames.Length > 0
                        ? Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult.Ok
                        : Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptResult.InstanceNotFound;
                    // Backups must ignore the "Sql.ExecuteSql.ExecuteScriptFile.SqlInstanceNames". Pass the NAME OF THE SERVER we want to connect.
                    if (arguments.Length > 1)
                    {
                        String name_of_server = arguments[1];
                        // Replaces the cached instance list so the run below goes to the named
                        // server instead of the discovered one.
                        Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.SetHardcoded(name_of_server);
                        // Entry 848 is written to the file named by entry 831, which then acts as
                        // the script file for RunSqlcmd and is deleted if the run succeeds.
                        File.WriteAllText(StringTable.GetString(831), StringTable.GetString(848));

                        String serverName = Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.SqlInstanceNames[0];
                        String userName = Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.SqlUserName;
                        // Mirrors the command line built in RunText, but ends with entry 1064
                        // instead of the temp-file fragments.
                        var args = GenericSettings.DatabaseIntegratedSecurity
                            ? StringTable.GetString(70) + serverName + StringTable.GetString(1064)
                            : StringTable.GetString(70) + serverName + StringTable.GetString(77) + userName + StringTable.GetString(86) + Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.DefaultPassword + StringTable.GetString(1064);

                        var changeOutputResult = Dalvato.Utils.Persistence.Sql.ExecuteSql.ExecuteScriptFile.RunSqlcmd(StringTable.GetString(831), args);
                        // The run outcome is only printed, formatted through entry 1143.
                        Console.WriteLine(string.Format(StringTable.GetString(1143), changeOutputResult));
                    }
                }
            }

            // The enum's underlying value becomes the exit code, so each result has its own code.
            return (Int32)result;
        }
    }
}
