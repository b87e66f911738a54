namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
	/// <summary>
	/// Lists the kind of register used by the Modbus protocol
	/// </summary>
	public enum ModbusRegisterType {
		Input,
		Memory
	}
}
