/*
 * Shared base for Client and Server that holds the session timeout and an optional IConnection;
 * sessions read the timeout through TimeoutInSeconds, and Dispose disconnects the connection.
 */
using System;
using System.Net;
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Services.Common
{
	public class ClientServerCore : IDisposable
	{
		#region Constants
		protected const int DefaultSessionTimeoutInSeconds = 120;
		#endregion // Constants

		#region Constructors
		public ClientServerCore( int timeoutInSeconds, IConnection iConnection )
		{
			TimeoutInSeconds = timeoutInSeconds;
			Connection = iConnection;
		}
		#endregion // Constructors

		#region Public properties
		public bool AcceptOnlyFromLocalAddress { get; set; }

		public int TimeoutInSeconds { get; }
		#endregion // Public properties

		#region Methods
		public virtual void Dispose()
		{
			CloseConnection();
		}

		protected void CloseConnection()
		{
			Connection?.Disconnect( true );
		}

		/// <summary>
		/// A null Connection counts as connected and not new. Otherwise isNewConnection is true
		/// only when the link was down and Connect succeeded, which is the signal Server uses to
		/// rebuild its listener.
		/// </summary>
		protected void SetUpConnection( out bool isConnected, out bool isNewConnection )
		{
			isConnected = true;
			isNewConnection = false;

			if ( Connection == null )
				return;

			isConnected = Connection.IsConnected;

			if ( !isConnected && Connection.Connect() )
			{
				isConnected = true;
				isNewConnection = true;
			}
		}
		#endregion // Methods

		#region Protected properties
		protected IConnection Connection { get; }

		protected IPAddress LocalAddress
		{
			get
			{
				return AcceptOnlyFromLocalAddress ? IPAddress.Loopback : Connection == null ? IPAddress.Any : Connection.IPs.Address;
			}
		}
		#endregion // Protected properties
	}
}
