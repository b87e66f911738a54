/*
 * Enumerates alarm persistence operations; members take implicit values from zero in declaration
 * order.
 */
namespace Ixvoto.Compact.Persistence.Sql {
	/// <summary>
	/// The status of an alarm activity.
	/// </summary>
	internal enum AlarmActivityStatus {
		/// <summary>
		/// Value zero, so KeepOpen is the default of an unassigned field.
		/// </summary>
		KeepOpen,
		SaveAlarmInstance,
		SaveAlarmStatus,
		SaveAlarmActions,
		LoadOpenedAlarmInstances,
		LoadAlarmActions,
		CountAlarmInstances,
		PurgeAlarmInstances,
		GetFirstTimestamp,
		GetLastTimestamp,
		LoadAlarmStatuses,
		LoadAlarmInstance,
		InsertUnsentAlarm,
		DeleteUnsentAlarm,
		LoadPendingAlarms,
		CloseOpenedAlarmActions,
		LoadBusinessActionIds,
		DeleteAlarmSpikes,
	}
}
