namespace Dalvato.Go.BusinessObjects
{
	/// <summary>
	/// Stored as short, so the numeric values must stay stable.
	/// </summary>
	public enum ActionOutcome : short
	{
		None = 0,
		Scheduled = 1,
		Started = 2,
		Retrying = 3,
		Succeeded = 4,
		Failed = 5,
		PlantPowerOff = 6,
		AlreadyDone = 7,
		ToBeDone = 8,
		IgnoredForMaintenance = 9,
		// The names the alarm action records (001) give.
		RunScheduled = Scheduled,
		Success = Succeeded,
		// An aggregated alarm action (030) holding back an alarm's rising edge, or its falling edge.
		AlarmSuppressedByAction = 10,
		AlarmIgnoredByAction = 11,
		// The names the alarm actions and their formatter (030, 014) give the outcomes above,
		// then the failures that end an action for good.
		Skipped = IgnoredForMaintenance,
		Completed = Succeeded,
		NotExecutedCauseDeviceOff = PlantPowerOff,
		QueuedPending = Scheduled,
		ExecutionStarted = Started,
		PendingMaintenance = ToBeDone,
		Aborted = 12,
		Error = 13
	}

	public enum ActionResultType
	{
		None = 0,
		Success = 1,
		Error = 2,
		Warning = 3
	}
}
