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
        NotComputable = 4,        // colori Verde/Rosso/Blu
        // The per-interface and per-site acquisition states the hierarchies (030) report.
        Disabled = 10,
        PermissionDenied = 11,
        NoInterfaces = 12,
        Together = 13,
        Signin = 14,
        Standalone = 15,
        Stopping = 16,
        DAENGINE_NOT_RUNNING = 17,
        UPDATED = 18,
        CONFIGURATION_NOT_COMPLETE = 19,
        NEW_CONFIGURATION_LOADING = 20,
        WORK_CHANGE_COMPLETED = 21,
        // The states the composite hierarchy (030) sums its interfaces' into.
        Failed = 22,
        Faulty = 23,
        Slow = 24,
        Active = 25,
        Off = 26
    }
}
