namespace Dalvato.Go.Services.DataTransfer
{
	using Dalvato.Go.Services.Common;
	using Pull;

	/// <summary>
	/// Definition of the data transfer protocol.
	/// </summary>
	public class DataTransferProtocol : Protocol
	{
		/// <summary>
		/// Identifier of the data transfer protocol.
		/// </summary>
		private const byte DataTransferProtocolId = 68;

		/// <summary>
		/// First version of the data transfer protocol.
		/// </summary>
		private const byte DataTransferVersion1 = 1;

		/// <summary>
		/// Shared protocol instance.
		/// </summary>
		private static Protocol _protocol;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DataTransferProtocol() : base(DataTransferProtocolId, DataTransferVersion1)
		{}

		/// <summary>
		/// Gets the data transfer protocol.
		/// </summary>
		public static Protocol Protocol
		{
			// Looked up by id 68 and version 1 on first use, then cached in the static field.
			get { return _protocol ?? (_protocol = Protocol.GetProtocol(DataTransferProtocolId, DataTransferVersion1)); }
		}

		/// <summary>
		/// Gives the state of a freshly connected server session.
		/// </summary>
		/// <returns>The initial state of the protocol.</returns>
		protected override ProtocolState SpecializedGetServerInitialState()
		{
			// Every new server session starts unauthenticated, accepting only the commands
			// JustConnected lists.
			return new JustConnected();
		}
	}
}
