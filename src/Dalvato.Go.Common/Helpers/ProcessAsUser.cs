using System;
using System.Diagnostics;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Runs shell commands through the Windows command interpreter.
    /// </summary>
    public static class ProcessAsUser
    {
        /// <summary>
        /// Runs a cmd.exe command and waits for it; true when it ran and exited with 0.
        /// Where cmd.exe is absent, nothing runs and the result is false.
        /// </summary>
        public static bool ExecuteSynchronousCommand(string command, bool hidden)
        {
            string arguments = command.TrimStart().StartsWith("/C", StringComparison.OrdinalIgnoreCase) ? command : "/C " + command;
            try
            {
                var startInfo = new ProcessStartInfo("cmd.exe", arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = hidden,
                    WindowStyle = hidden ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal
                };
                using (Process process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
