using System;
using System.Diagnostics;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Hooks for a developer: breaks into an attached debugger and notes exceptions that the code
    /// swallows.
    /// </summary>
    public static class DebugHelper
    {
        /// <summary>
        /// True when a debugger is attached to the program.
        /// </summary>
        public static bool IsDevEnvironment => Debugger.IsAttached;

        /// <summary>
        /// Breaks into the debugger, if one is attached; otherwise does nothing.
        /// </summary>
        public static void Break()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        /// <summary>
        /// Writes the exception to the exception dump, then breaks as <see cref="Break()"/> does.
        /// </summary>
        public static void Break(Exception exception)
        {
            if (exception != null)
                FileSystemHelper.DumpException(exception);
            Break();
        }

        public static void WriteLine(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
