namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
	/// <summary>
	/// Lists the kind of operations to be performed on a memory address (i.e.
	/// a FieldBus message).
	/// </summary>
	public enum OperationType {
		Reading,
		Writing
	}
}
