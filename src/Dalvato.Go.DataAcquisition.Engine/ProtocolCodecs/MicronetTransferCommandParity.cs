namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Lists the possible parity types that can be requested for a transfer operation.
	/// </summary>
	public enum MicronetTransferCommandParity {
		/// <summary>
		/// The values 0, 32, 64 and 96 occupy bits 5 and 6, so the parity can be ORed with the
		/// stop-bit value.
		/// </summary>
		Micronet = 0,
		None = 32,
		Even = 64,
		Odd = 96
	}
}
