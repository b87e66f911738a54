using System;
using System.Diagnostics;

namespace Dalvato.Utils.Persistence.Sql.ExecuteSql
{
    /// <summary>
    /// Builds processes that run without a window.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// A process, not yet started, that runs the program with the arguments and no window; null
        /// when no program is named.
        /// </summary>
        public static Process CreateHidden(String fileName, String arguments)
        {
            if (String.IsNullOrEmpty(fileName)) return null;
            return new Process
            {
                StartInfo = new ProcessStartInfo(fileName, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                }
            };
        }
    }
}
