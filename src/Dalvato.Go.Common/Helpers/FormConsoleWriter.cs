/*
 * Lazily created shared writer that sends each line both to a StreamWriter over the process's
 * standard output and to Console. Its constructor opens that stream before calling AttachConsole
 * with -1, which the Win32 API defines as attaching to the parent process's console.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Dalvato.Go.Common.Helpers
{
    public class FormConsoleWriter
    {
        private const Int32 AttachParentProcess = -1;

        [DllImport("kernel32.dll")]
        static extern Boolean AttachConsole([In]Int32 dwProcessId);

        private static FormConsoleWriter shared;
        public static FormConsoleWriter Shared
        {
            get
            {
                return shared ?? (shared = new FormConsoleWriter());
            }
        }

        private readonly StreamWriter _stdOutWriter;

        public void WriteLine(String line = "")
        {
            _stdOutWriter.WriteLine(line);
            Console.WriteLine(line);
        }

        FormConsoleWriter()
        {
            var stdout = Console.OpenStandardOutput();
            _stdOutWriter = new StreamWriter(stdout);
            _stdOutWriter.AutoFlush = true;
            AttachConsole(AttachParentProcess);
        }

    }
}
