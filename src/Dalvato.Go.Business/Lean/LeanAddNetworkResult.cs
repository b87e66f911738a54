namespace Dalvato.Go.Business.Lean
{
	/// <summary>
	/// Both flags start false; LimitOfModbusTcpInterfaces is 0 unless set.
	/// </summary>
	public sealed class LeanAddNetworkResult : LeanResult
	{
		/// <summary>
		/// if true the choosen settings are invalid
		/// </summary>
		public bool InvalidSettings { get; set; } = false;

		/// <summary>
		/// The limit of Modbus TCP interfaces acceptable by this device has been exceeded
		/// </summary>
		public bool LimitOfModbusTcpInterfacesExceeded { get; set; } = false;

		/// <summary>
		/// Indicates the number of modbus interfaces which is possible to add.
		/// </summary>
		public int LimitOfModbusTcpInterfaces { get; set; }
	}
}
