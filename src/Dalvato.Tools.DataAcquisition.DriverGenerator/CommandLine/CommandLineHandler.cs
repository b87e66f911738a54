/*
 * Routes the command line: only the exact, case-sensitive four-argument form "/compile <input>
 * /outFile <options file>" starts a compilation through DllExport.StartCompilation. Any other
 * arguments are logged and answered with a message box.
 */
using System;
using Dalvato.Go.Common.Helpers;
using System.IO;
using System.Windows.Forms;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CommandLine
{
    public class CommandLineHandler
    {
        public CommandLineHandler()
        {
        }
        public static void HandleCommandLine(String[] args)
        {
            String result = null;
            if (args.Length == 4 && args[0] == "/compile" && args[2] == "/outFile")
            {
                String inFile = args[1];
                // The fourth argument names a file whose contents are the XML options of the
                // compilation; the argument itself is not them.
                String outFile = File.ReadAllText(args[3]);
                result = DllExport.StartCompilation(inFile, outFile);
            }
            else
            {
                FormConsoleWriter.Shared.WriteLine("DriverGenerator was launched with the following arguments: " + StringHelper.Listing(args));
                MessageBox.Show("This utility can't be directly launched by the user. Please access it via the dedicated ElUp option.");
            }
            // result stays null on the rejected path, so result.txt is written only after a
            // compilation returned a non-null string, and it goes into the current directory
            // rather than beside the input.
            if (result != null)
            {
                File.WriteAllText(Path.Combine(Directory.GetCurrentDirectory(), "result.txt"), result);
            }
        }
    }
}
