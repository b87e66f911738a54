namespace Dalvato.Go.Constants.Enums
{
    public enum DataAcquisitionStatus
    {
        /// <summary>
        /// Values are plain sequential numbers, not flags.
        /// </summary>
        None = 0,
        Running = 1,
        NotRunning = 2,
        Errors = 3,
        NotComputable = 4        // colori Verde/Rosso/Blu
    }
}
