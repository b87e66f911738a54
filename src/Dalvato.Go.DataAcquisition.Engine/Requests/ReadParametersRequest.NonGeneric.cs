using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.Trace;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
	/// <summary>
	/// ReadParametersRequest class.
	/// </summary>
	public abstract class ReadParametersRequest : MultiAddressRequest
	{
		/// <summary>
		/// The device parameters.
		/// </summary>
		protected DataModelCollection _parameters = null;

		/// <summary>
		/// Initializes a new instance of the ReadParametersRequest class.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="priorityLevel">The priority level.</param>
		public ReadParametersRequest(Device device, PriorityQueueLevel priorityLevel)
			: base(device, priorityLevel)
		{
		}

		/// <summary>
		/// Provides the addresses.
		/// </summary>
		/// <param name="driver">The driver.</param>
		/// <returns>The complete address collection to be included in the entire operation.</returns>
		protected override MemoryAddressCollection ProvideAddresses(Driver driver)
		{
			// Read all memory addresses of the parameters.
			return Driver.MemoryMapAddresses(_parameters);
		}
	}
}
