using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	/// <summary>
	/// Lists the types of InternalRVD that can be created so far. See GetInternalRVD
	/// for more details about this kind of RVD(s)
	/// </summary>
	public enum InternalRVDType {
		/// <summary>
		/// Not an internal RVD at all.
		/// </summary>
		None,
		/// <summary>
		/// Not an internal RVD at all, but rather a regular fully specified one.
		/// </summary>
		Public,
		/// <summary>
		/// Used to initialize the memory for the RVD(s) extracted from the RVDs
		/// </summary>
		Initialization,
		/// <summary>
		/// Used to initialize the memory for the RVD(s) extracted from the RVDs that might be impacted
		/// by a BufferDisplayRefresh operation after ReadBuffers instruction have been issued
		/// </summary>
		BufferDisplayPreread,
		/// <summary>
		/// RVDs extracted from the RVDs that might be impacted by a BufferDisplayRefresh operation
		/// </summary>
		Refresher
	}
}
