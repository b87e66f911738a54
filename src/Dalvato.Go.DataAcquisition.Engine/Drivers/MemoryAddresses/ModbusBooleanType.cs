namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
	/// <summary>
	/// Lists the kind of boolean variable provided by the Modbus protocol, when it
	/// is not being encoded in an Input or Memory register (which is what ModbusRegisterType
	/// is for).
	/// </summary>
	public enum ModbusBooleanType {
		Coil,
		Dirscrete
	}
}
