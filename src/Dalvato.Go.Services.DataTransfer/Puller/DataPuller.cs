using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
	/// <summary>
	/// generic dataTransfer receiving protocol.
	/// </summary>
	public class DataPuller : AbstractDataPuller
	{
		#region Private member variables
		/// <summary>
		/// Null until Start; Destroy does nothing before then.
		/// </summary>
		private PullerClient _pullerClient;
		#endregion

		#region Public methods

		/// <summary>
		/// Virtual destructor, to be called when top-level object is destroyed.
		/// </summary>
		public override void Destroy()
		{
			if(_pullerClient != null)
				_pullerClient.Destroy();
		}

		/// <summary>
		/// Provide puller with connection and Authentication.
		/// </summary>
		/// <param name="iConn">Connection.</param>
		/// <param name="timeoutInSeconds"></param>
		/// <param name="serverName">Server name.</param>
		/// <param name="remotePort">Server connection port.</param>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <returns>True if puller started.</returns>
		public bool Start(IConnection iConn, int timeoutInSeconds, string serverName, int remotePort, string username, string password)
		{
			// Credentials are stored before the client starts so authentication states can read
			// them.
			User = username;
			Password = password;
			// Each Start replaces the previous client without destroying it.
			_pullerClient = new PullerClient(DataTransferProtocol.Protocol, timeoutInSeconds, iConn, this);
			return _pullerClient.Start(serverName, remotePort);
		}
		#endregion
	}
}
