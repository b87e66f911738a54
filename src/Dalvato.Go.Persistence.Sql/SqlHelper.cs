namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// What the Dalvato.Go.Persistence.Sql classes call beside App.Persistence's DataHelper, which
    /// gives their connection, statements and reader conversions.
    /// </summary>
    internal static class SqlHelper
    {
        /// <summary>
        /// A byte count in megabytes (1 MB = 1024 * 1024 bytes), for the size traces.
        /// </summary>
        public static double MegaBytes(this long bytes) => bytes / (1024.0 * 1024.0);
    }
}
