/*
 * Connects out to a server and runs a single Session over that socket, using the Protocol given at
 * construction and the initial ProtocolState chosen by a subclass. Start brings up the optional
 * connection, opens the socket, builds the session, calls the SessionCreated hook, binds the
 * initial state, then starts the session thread. Start and Destroy both lock _sessionLocker, so
 * they cannot race over _session.
 */
using System.Net.Sockets;
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Services.Common
{
	public abstract class Client : ClientServerCore
	{
		#region Constructors
		protected Client( Protocol protocol, int sessionTimeoutInSeconds, IConnection connection )
			: base( sessionTimeoutInSeconds, connection )
		{
			_protocol = protocol;
		}
		#endregion // Constructors

		#region Methods
		public void Destroy()
		{
			lock ( _sessionLocker )
				if ( _session != null && !_session.IsClosed )
					_session.Destroy();
		}

		/// <summary>
		/// Returns false when a session already exists, when the connection cannot be brought up,
		/// or when no connected socket is obtained. _session is never cleared here, so a second
		/// Start on the same instance returns false.
		/// </summary>
		public bool Start( string serverName, int remotePort )
		{
			// Session locking to avoid multiple instances
			lock ( _sessionLocker )
			{
				// Double check
				if ( _session != null )
					return false;

				bool isConnected, isNewConnection;

				// Set up dedicated connection if an instance is available
				SetUpConnection( out isConnected, out isNewConnection );

				if ( isConnected )
				{
					Socket socket =	ConnectionHelper.CreateConnectedSocket( Connection, serverName, remotePort, true );

					if ( socket != null )
					{
						_session = new Session( socket, this );

						SessionCreated();

						// Customized entry point for the client
						ProtocolState state = GetClientInitialState();
						_protocol.SetInitialState( _session, state );

						_session.Start();

						return true;
					}
				}
			}

			return false;
		}

		protected virtual void SessionCreated()
		{
		}

		public override void Dispose()
		{
			Destroy();
			base.Dispose();
		}
		#endregion // Methods

		#region Abstract methods
		protected abstract ProtocolState GetClientInitialState();
		#endregion // Abstract methods

		#region Members
		protected Session _session;
		private readonly object _sessionLocker = new object();
		private readonly Protocol _protocol;
		#endregion // Members
	}
}
