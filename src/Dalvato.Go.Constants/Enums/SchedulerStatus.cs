namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Enumeration telling scheduler status (application monitoring purposes)
    /// </summary>
    public enum SchedulerStatus
    {
        /// <summary>
        /// The numbers differ from DataAcquisitionStatus: here NotComputable is 3, not 4.
        /// </summary>
        None = 0,
        Running = 1,
        NotRunning = 2,
        NotComputable = 3,
        Paused = 4
    }
}
