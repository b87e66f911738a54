namespace Dalvato.Go.DataAcquisition.Engine.Requests {
	/// <summary>
	/// This enums lists the identity of the test button commands currently
	/// supported by the system
	/// </summary>
	public enum TestButtonCommand {
		/// <summary>
		/// The first three commands are numbered implicitly 0, 1 and 2. The Modbus commands use
		/// their function numbers written as decimals, so "H10" has the value 10 and not 16.
		/// </summary>
		ModbusDalvatoFamilyAndReleaseIdentificationCommand,
		MicronetKeyVerCommandAndModbusDalvatoFamilyAndReleaseIdentificationCommand,
		MicronetPhysicalWriteCommandSendToKey,
		ModbusReadH03Command = 3,
		ModbusWriteH06Command = 6,
		ModbusWriteH10Command = 10,
		ModbusWriteH16Command = 16
	}
}
