namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs  {
	/// <summary>
	/// Lists the possible Physical Layer Transfer Commands implemented by the tools.
	/// </summary>
	public enum MicronetTransferCommandType {
		OldTransferCommand = 0,
		NewTransferCommand = 1
	}
}
