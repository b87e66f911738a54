namespace Dalvato.Go.DataAcquisition.Engine.Requests {
	/// <summary>
	/// This enum lists the statuses of the various Dam Requests in progress,
	/// together with a set of ordinal integers as values
	/// </summary>
	public enum DamRequestStatus {
		/// <summary>
		/// The order is meaningful: each value is an ordinal step in the lifecycle, and
		/// NotInitialized comes last with value 6.
		/// </summary>
		EmptyRequest, RequestLoaded, AwaitingReply, AwaitingReplyFromTimeout,
		AllReplyReceived, Processed, NotInitialized
	}
}
