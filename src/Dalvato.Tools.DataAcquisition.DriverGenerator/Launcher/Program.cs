/*
 * Picks which build of the driver generator to run by asking helper executables whether Jet is
 * available. Main runs the x64 VersionSelector probe and then the x86 one, each to completion, and
 * treats only exit code SUCCESS as Jet being present. The x86 generator wins if both probes
 * succeed. The chosen generator gets the launcher's arguments rejoined into one command line, and
 * the launcher waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.Text;

using static Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector.VersionSelectorExitCodes;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Launcher
{
    internal class Program
    {
        public static void Main(string[] args)
        {
            bool is64Bit = false;

            string baseDir = AppContext.BaseDirectory;

            is64Bit = TestJetByProcess(baseDir + "\\X64App\\Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector.exe");

            // Both probes always run, even when the x64 probe has already succeeded.
            bool is32Bit = TestJetByProcess(baseDir + "\\X86App\\Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector.exe");

            Process p = null;
         
            if (is32Bit)
            {
                Console.WriteLine("Jet x86 found");
                p = Process.Start(baseDir + "\\X86DG\\Dalvato.Tools.DataAcquisition.DriverGenerator.exe", ArgsAsSingleString(args));
            }
            else if (is64Bit)
            {
                Console.WriteLine("Jet x64 found");
                p = Process.Start(baseDir + "\\X64DG\\Dalvato.Tools.DataAcquisition.DriverGenerator.exe", ArgsAsSingleString(args));
            }
            else
            {
                Console.WriteLine("Jet NOT found");
            }

            // p stays null when neither probe succeeded, so nothing is launched or awaited.
            if (p != null)
            {
                Console.WriteLine("Process ok");
                while (!p.HasExited)
                {
                }
            }
            else
            {
                Console.WriteLine("Process is null");
            }

        }

        /// <summary>
        /// Joins arguments with spaces, quoting any that contain a space. Each argument is followed
        /// by a space, and a separator is also added before every argument after the first, so
        /// ["a", "b c"] gives a, two spaces, "b c" and a trailing space.
        /// </summary>
        private static string ArgsAsSingleString(string[] args)
        {
            StringBuilder sb = new StringBuilder();

            bool first = true;
            foreach (string s in args)
            {
                bool containsSpace = s.Contains(" ");

                if (first) first = false;
                else
                {
                    sb.Append(" ");
                }

                if (containsSpace) sb.Append("\"");
                sb.Append(s);
                if (containsSpace) sb.Append("\"");

                sb.Append(" ");
            }

            return sb.ToString();
        }

        private static bool TestJetByProcess(string process)
        {
            bool jetIsAvailable = false;
            Process p = null;

            try
            {
                // A path that cannot be started lands in the catch and yields false.
                p = Process.Start(process);
            }
            catch (Exception)
            {
                Console.WriteLine("Exception starting : " + process);
                p = null;
            }

            if (p != null)
            {
                while (!p.HasExited)
                {
                }

                // Only SUCCESS counts as available; FAILURE and any other exit code give false.
                if(p.ExitCode == SUCCESS)
                {
                    jetIsAvailable = true;
                }
                else if(p.ExitCode == FAILURE)
                {
                    jetIsAvailable = false;
                }
                else
                {
                    jetIsAvailable = false;
                }              
            }

            return jetIsAvailable;
        }
    }
}
