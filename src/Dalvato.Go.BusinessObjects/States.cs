namespace Dalvato.Go.BusinessObjects
{
	/// <summary>
	/// Stored as sbyte, so values must stay within -128 to 127 and keep their numbers.
	/// </summary>
	public enum AlarmInternalState : sbyte
	{
		Unknown = 0,
		Sleeping = 1,
		Suppressed = 2,
		Active = 3,
		Confirmed = 4,
		// The names the alarm computer (001) gives: the states above under its names, then the
		// states of its own machine (waiting for acquisition, awaking from suppression, ...).
		Inactive = Sleeping,
		AckReset = Confirmed,
		Acknowledged = Confirmed,
		InAlarm = Active,
		Disabled = Sleeping,
		PhysicalReset = 5,
		InAcquisition = 6,
		Awaking = 7,
		Reposed = 8,
		// The names the living alarm values (030) give: active not yet acknowledged, active and
		// acknowledged, back to rest.
		NotConfirmedActive = Active,
		ConfirmedActive = AckReset,
		NotConfirmedIdle = Inactive,
		Normal = Inactive
	}

	/// <summary>
	/// Stored as sbyte, so values must stay within -128 to 127 and keep their numbers.
	/// </summary>
	public enum ResourceExternalState : sbyte
	{
		None = 0,
		AcquisitionStopped = 1,
		Running = 2,
		Maintenance = 3,
		NoLink = 4,
		PlantPowerOff = 5,
		OutOfNetwork = 6,
		CorruptedHistorical = 7,
		// The names the alarm computer (001) gives.
		Unknown = None,
		// The alarm values' name for a resource whose acquisition is off.
		Off = AcquisitionStopped,
		// The names the alarm messages, data transfer and templates (030, 014) give: acquisition
		// stopped, running (started, operational), the plant's power gone.
		Stopped = AcquisitionStopped,
		PowerOff = AcquisitionStopped,
		PowerOn = Running,
		Operational = Running,
		DeviceOn = Running,
		Failure = PlantPowerOff,
		Offline = 8,
		Recognized = 9,
		Consolidated = 10,
		Quality = 11,
		Disabled = 12,
		Suppressed = 13
	}
}
