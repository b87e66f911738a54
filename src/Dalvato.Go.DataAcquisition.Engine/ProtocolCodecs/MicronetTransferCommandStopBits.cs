namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Lists the possible stop bits types that can be requested for a transfer operation.
	/// </summary>
	public enum MicronetTransferCommandStopBits {
		OneStopBit = 0,
		/// <summary>
		/// Value 128 is bit 7, which does not overlap the parity bits.
		/// </summary>
		TwoStopBits = 128
	}
}
