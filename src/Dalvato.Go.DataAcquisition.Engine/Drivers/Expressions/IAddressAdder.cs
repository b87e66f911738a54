namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions {
	using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
	
	/// <summary>
	/// This interface declareds the method needed to add addresses to a collection
	/// </summary>
	public interface IAddressAdder {
		void AddAddresses(MemoryAddressCollection addresses);
	}
}
