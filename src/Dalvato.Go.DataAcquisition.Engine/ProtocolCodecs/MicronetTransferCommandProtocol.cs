namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs {
	/// <summary>
	/// Lists the possible protocol types that can be requested for a transfer operation.
	/// </summary>
	public enum MicronetTransferCommandProtocol {
		Micronet = 0,
		Modbus = 1,
		Televis = 2,
		Lincus = 3
	}
}
