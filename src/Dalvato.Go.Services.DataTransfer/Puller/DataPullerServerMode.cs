using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
	/// <summary>
	/// Creates connection, handles authentication and initial protocol state for data transfer
	/// server mode.
	/// </summary>
	public class DataPullerServerMode : AbstractDataPuller
	{
		#region Private member variables
		private PullerServer _pullerServer;
		#endregion

		#region Public properties
		/// <summary>
		/// Exposes the server for debugging; null before Start and after Destroy.
		/// </summary>
		public Server ServerForDebugOnly
		{
			get
			{
				return _pullerServer;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Virtual destructor, to be called when top-level object is destroyed.
		/// </summary>
		public override void Destroy()
		{
			if (_pullerServer != null)
			{
				// Stop before dispose, then clear the field so a second Destroy does nothing.
				_pullerServer.Stop();
				((ClientServerCore)_pullerServer).Dispose();
				_pullerServer = null;
			}
		}

		/// <summary>
		/// Provide puller with connection and Authentication.
		/// </summary>
		/// <param name="iConn">Connection.</param>
		/// <param name="timeoutInSeconds"></param>
		/// <param name="port">Listening port.</param>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <returns>True if puller started.</returns>
		public bool Start(IConnection iConn, int timeoutInSeconds, int port, string username, string password)
		{
			// Credentials are stored before the server starts listening.
			User = username;
			Password = password;
			_pullerServer = new PullerServer(port, timeoutInSeconds, iConn, this);
			_pullerServer.Start();
			// Always true; the server start result is not checked.
			return true;
		}
		#endregion
	}
}
