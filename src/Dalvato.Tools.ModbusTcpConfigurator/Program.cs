/*
 * Chooses a console or Windows Forms front end at startup, after legacy configuration cleanup.
 * Given any arguments, it allocates a console and converts an input file to an output file through
 * WizardManager, printing the report or an error. With no arguments it runs the main form.
 */
using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Tools.ModbusTcpConfigurator.Properties;
using Dalvato.Tools.ModbusTcpConfigurator.Wizard;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
    internal static class Program
    {
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
        static extern bool AllocConsole();

        /// <summary>
        /// Every path ends by waiting for Enter, so the console window stays readable.
        /// </summary>
        private static void ConsoleMain(string[] args)
        {
            // Arguments past the first two are ignored.
            if (args.Length < 2)
            {
                Console.WriteLine("The number of arguments is not sufficient. Enter the path of the input file and the output file");
                Console.ReadLine();
                return;
            }

            try
            {
                // The field separator passed is always a comma, whatever the CsvFieldSeparator
                // setting holds.
                var wizardManager = new WizardManager();

                // Source file is on args[0]
                // Output file is on args[1]
                if (wizardManager.BuildModbus(args[0], args[1], ",") != null)
                {
                    Console.WriteLine(wizardManager.ExportReport.GetMessage());
                }
                else
                {
                    Console.WriteLine("Invalid input file.");
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is printed.
                Console.WriteLine(ex.Message);
            }

            Console.ReadLine();
        }

        [STAThread]
        static void Main(string[] args)
        {
            // CLEANS UP TOOLS LEGACY CONFIGURATION
            LegacyCleaner.ApplicationFolderCommon();

            if (args.Length > 0)
            {
                // CONSOLE APPLICATION
                // Where there is no kernel32 AllocConsole (mono off Windows) the process's own
                // console is used.
                try { AllocConsole(); }
                catch (EntryPointNotFoundException) { }
                catch (DllNotFoundException) { }
                ConsoleMain(args);
            }
            else
            {
                // GUI APPLICATION
                System.Windows.Forms.Application.Run(new FormMain());
                // Runs once the main form closes, so user-scoped settings changed through bindings
                // are saved.
                Settings.Default.Save();
            }
        }
    }
}
