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
		Confirmed = 4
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
		CorruptedHistorical = 7
	}
}
