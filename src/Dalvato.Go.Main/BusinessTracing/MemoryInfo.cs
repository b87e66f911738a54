using System;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Main.BusinessTracing
{
    /// <summary>
    /// The memory the service uses, as the periodic memory trace of the start writes it.
    /// </summary>
    internal static class MemoryInfo
    {
        private const double MegaByte = 1024 * 1024;

        /// <summary>
        /// One line with the process's working set, private and virtual memory and the managed
        /// heap, in megabytes; traced when <paramref name="trace"/> is set.
        /// </summary>
        public static string MemoryInfoDesktop(bool trace)
        {
            string text;
            using (var process = System.Diagnostics.Process.GetCurrentProcess())
            {
                text = string.Format("MEMORY: Working set {0:0.0} MB, private {1:0.0} MB, virtual {2:0.0} MB, managed heap {3:0.0} MB",
                    process.WorkingSet64 / MegaByte, process.PrivateMemorySize64 / MegaByte, process.VirtualMemorySize64 / MegaByte, GC.GetTotalMemory(false) / MegaByte);
            }

            if (trace)
            {
                Tracer.Trace(TraceLevel.Detailed, text);
            }

            return text;
        }
    }
}
