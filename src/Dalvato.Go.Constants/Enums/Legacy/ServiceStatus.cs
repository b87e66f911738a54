using System.ComponentModel;

namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// ENUM _ Service Status for DAM, AllarmsManager, PrintManager (deprecated)
    /// </summary>
    public enum ServiceStatus
    {
        /// <summary>
        /// Labels with spaces come from DescriptionAttribute.
        /// </summary>
        None = 0,
        Stopped = 1,
        Started = 2,
        [Description("Started (Busy)")]
        StartedBusy = 3,
        [Description("Started (With Errors)")]
        StartedWithErrors = 4
    }
}
