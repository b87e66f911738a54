namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement {
	/// <summary>
	/// This enum defines the possible kinds of answers coming from UDP_Rx. 
	/// Matched and Unmatched indicate that the OperationDispatcher was able
	/// to receive something, but could not understand whether it is the expected
	/// answer. Timed out simply indicates that a timeout has happened: there is
	/// no need for additional data in this case and actually failing the attempt
	/// to recover those data caused serious inefficiency problems
	/// </summary>
	public enum UDPReplyType { 
			Matched,
			Unmatched,
			Timeout,
			/// <summary>
			/// NumOf is not a reply kind; it counts the values above it and is 3.
			/// </summary>
			NumOf
	}
}
