/*
 * Command-line entry point: it loads settings read-only, runs the option named by the first
 * argument, and returns the outcome as the process exit code. The option is matched after
 * lower-casing and trimming. Script execution, script generation and the target check all go
 * through ExecuteScriptFile.
 */
using System;
using System.Linq;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Utils.Persistence.Sql.ExecuteSql
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            if (FileSystemHelper.SemaphoreCheck("ProposeDebugAttachment", false)) System.Diagnostics.Debugger.Break();

            GenericSettings.Initialize(new GenericSettingsFilePersister { IsReadOnly = true });

            // Stays InvalidOption when there are no arguments or the option is not recognised.
            ExecuteScriptResult result = ExecuteScriptResult.InvalidOption;

            if (args.Length != 0)
            {
                switch (args[0].ToLower().Trim())
                {
                    case "-xv":
                        // Arguments after the script path, from args[2] on, are forwarded; "-xv"
                        // alone gives InvalidArguments.
                        result = args.Length >= 2 ? ExecuteScriptFile.WithVariables(args[1], ExecuteScriptFile.DbPassword, args.Skip(2).ToArray()) : ExecuteScriptResult.InvalidArguments;
                        break;
                    case "-xf":
                        result = args.Length >= 2 ? ExecuteScriptFile.WithFormat(args[1], ExecuteScriptFile.DbPassword, args.Skip(2).ToArray()) : ExecuteScriptResult.InvalidArguments;
                        break;
                    case "-g":
                        // With exactly four arguments the third parameter is null, so "-g a b c"
                        // calls Generate(a, b, null, c); a fifth argument fills it, and any
                        // further ones are ignored.
                        result = args.Length >= 4 ? (args.Length == 4 ? ExecuteScriptFile.Generate(args[1], args[2], null, args[3]) : ExecuteScriptFile.Generate(args[1], args[2], args[3], args[4])) : ExecuteScriptResult.InvalidArguments;
                        break;
                    case "-t":
                        // The result depends only on whether an instance name exists; the optional
                        // script run below does not change it.
                        result = (ExecuteScriptFile.SqlInstanceNames.Length > 0) ? ExecuteScriptResult.Success : ExecuteScriptResult.NoTarget;
                        if (args.Length > 1)
                        {
                           ExecuteScriptFile.SetHardcoded(args[1]);
                           System.IO.File.WriteAllText("Temp.tmp", "ALTER DATABASE [Televis] SET COMPATIBILITY_LEVEL = 100\r\n                                                GO ");
                           // The script runs against the first instance name, and its output is
                           // written to gosqlinfo.txt.
                           string inter = string.Format("-S {0} -U {1} -P {2} -b -V 1 -i \"{3}\" -o gosqlinfo.txt", ExecuteScriptFile.SqlInstanceNames[0], ExecuteScriptFile.DbAdmin, ExecuteScriptFile.DbPassword, "Temp.tmp");
                            Console.WriteLine("Result = " + ExecuteScriptFile.ExecuteScript("Temp.tmp", inter));
                        }
                        break;
                }
            }

            // The enum's numeric value becomes the exit code.
            return (int)result;
        }
    }
}
