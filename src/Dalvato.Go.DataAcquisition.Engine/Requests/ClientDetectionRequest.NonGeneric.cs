using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
	/// <summary>
	/// ClientDetectionRequest request
	/// </summary>
	public abstract class ClientDetectionRequest : MultiAddressRequest
	{
		/// <summary>
		/// Initializes a new instance of the ClientDetectionRequest class.
		/// </summary>
		/// <param name="device">The device.</param>
		public ClientDetectionRequest(Device device)
			: base(device, Common.PriorityQueueLevel.High)
		{
		}

		/// <summary>
		/// Provides the addresses.
		/// </summary>
		/// <param name="driver">The driver.</param>
		/// <returns>The complete address collection to be included in the entire operation.</returns>
		protected override MemoryAddressCollection ProvideAddresses(Driver driver)
		{
			// One collection gathers the addresses of all three detection kinds, so the request
			// reads them together as a single operation.
			MemoryAddressCollection mmas = new MemoryAddressCollection();
			// Each driver call adds its addresses to mmas; the order here is resources, then
			// network commands, then RVD.
			driver.GetResourceDetectionAddresses(mmas);
			driver.GetNetworkCommandsDetectionAddresses(mmas);
			driver.GetRVDDetectionAddresses(mmas);
			return mmas;
		}

		/// <summary>
		/// Manages the memory map.
		/// </summary>
		/// <param name="memoryMap">The memory map.</param>
		/// <returns>The reply.</returns>
		protected abstract DamReply ManageMemoryMap(MemoryMap memoryMap);

		/// <summary>
		/// Multis the address request finalizer.
		/// </summary>
		/// <param name="map">The map.</param>
		/// <returns>The reply.</returns>
		protected override Replies.DamReply MultiAddressRequestFinalizer(Drivers.MemoryAddresses.MemoryMap map)
		{
			// The finalizer hands the collected map to ManageMemoryMap, so derived classes only
			// turn the map into a reply.
			return ManageMemoryMap(map);
		}
	}
}
