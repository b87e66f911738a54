namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Represents the database status while storing or retrieving alarms.
    /// </summary>
    enum AlarmActivityStatus
    {
        /// <summary>
        /// The <see cref="IDbAdapter"/> is ready to be used.
        /// </summary>
        KeepOpen,

        /// <summary>
        /// An alarm instance is being stored in the database.
        /// </summary>
        SaveAlarmInstance,

        /// <summary>
        /// An alarm status is being stored in the database.
        /// </summary>
        SaveAlarmStatus,

        /// <summary>
        /// Several alarm actions are being stored in the database.
        /// </summary>
        SaveAlarmActions,

        /// <summary>
        /// Loading all opened alarm instances for a given site.
        /// </summary>
        LoadOpenedAlarmInstances,

        /// <summary>
        /// Loading all actions performed on an alarm.
        /// </summary>
        LoadAlarmActions,

        /// <summary>
        /// Counting all alarm instances for a given site.
        /// </summary>
        CountAlarmInstances,

        /// <summary>
        /// Purging all alarm instances older than given timestamp for a given
        /// site.
        /// </summary>
        PurgeAlarmInstances,

        /// <summary>
        /// Getting the first timestamp among all alarm instances for a give
        /// site.
        /// </summary>
        GetFirstTimestamp,

        /// <summary>
        /// Getting the last timestamp among all alarm instances for a give
        /// site.
        /// </summary>
        GetLastTimestamp,

        /// <summary>
        /// Loading all alarm statuses from the database.
        /// </summary>
        LoadAlarmStatuses,

        /// <summary>
        /// Loading one alarm instance given its identifier
        /// </summary>
        LoadAlarmInstance,
        /// <summary>
        /// Save the unsent alarm identifier
        /// </summary>
        InsertUnsentAlarm,
        /// <summary>
        /// Delete one unsent alarm given its table identifier
        /// </summary>
        DeleteUnsentAlarm,
        /// <summary>
        /// Get all unsent alarms id
        /// </summary>
        LoadPendingAlarms,
        /// <summary>
        /// Closing all the opened alarms actions for the given event
        /// </summary>
        CloseOpenedAlarmActions,
        /// <summary>
        /// Loads business action ids from the database.
        /// </summary>
        LoadBusinessActionIds,
        /// <summary>
        /// Perform consistency checks on alarm actions.
        /// </summary>
        ConsinstencyCheck,
        DeleteAlarmSpikes
    }
}
