using System;

namespace Dalvato.Go.DataAcquisition.Engine {
	/// <summary>
	/// Enumerates the possible delay policies in requests.
	/// When doing a lot of logically identical FieldBus operations, we may want
	/// to encode different commands based on the type of device that is being
	/// driven; e.g. for some instruments it is OK not to use the most secure
	/// (but also very time-consuming) RS485 Lincus, and we can use the 'faster'
	/// Televis (RS232 based).
	/// For other instrument types, on the contrary, we cannot avoid using
	/// specific commands without running into timeouts or communication error.
	/// </summary>
	[Flags]
	public enum TimingPolicy {
		/// <summary>
		/// Flags values that can be combined. All sets all four bits, which is 15.
		/// </summary>
		None = 0,
		InstrumentWins = 1,
		NetworkWins = 2,
		SmartAdapterOnMicronetPolicy = 4,
		EnableHeuristicPolling = 8,
		All = InstrumentWins | NetworkWins | SmartAdapterOnMicronetPolicy | EnableHeuristicPolling
	}
}
