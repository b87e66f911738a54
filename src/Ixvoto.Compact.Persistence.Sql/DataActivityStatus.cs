namespace Ixvoto.Compact.Persistence.Sql {
	/// <summary>
	/// The status of a data activity.
	/// </summary>
	internal enum DataActivityStatus {
		/// <summary>
		/// KeepOpen is zero, the default. Append new members last to keep existing numbers.
		/// </summary>
		KeepOpen,
		SavingData,
		LoadingData,
		RetrievingTimestamp,
		RetrievingHistoricalDataCount,
		PurgingData,
		RetrievingInformation,
	}
}
