namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Lists the possible CRC check types that can be requested for a transfer operation
	/// operation to a Micronet device.
	/// </summary>
	public enum MicronetTransferCommandCrcCheck {
		EnableModuleInterfaceCrcCheck = 0,
		DisableModuleInterfaceCrcCheck = 1
	}
}
