namespace Dalvato.Go.Services.DataTransfer
{
	using System;
	using Dalvato.Go.BusinessObjects.Connections;
	using Dalvato.Go.Services.Common;
	using Puller;

	/// <summary>
	/// Data exchanger.
	/// Can be accessed by different subnets (notification subnet and commands subnet).
	/// </summary>
	public static class DataExchangerManager
	{
		/// <summary>
		/// Synchronization object.
		/// </summary>
		private static readonly object Sync = new object();

		/// <summary>
		/// The unique exchanger.
		/// </summary>
		private static IDataExchanger _dataExchanger;

		/// <summary>
		/// Get the unique Exchanger.
		/// </summary>
		public static IDataExchanger Exchanger
		{
			// Protocol states call methods on this value directly, so Initialize must have run
			// before any session starts; until then it is null.
			get
			{
				lock (Sync)
				{
					return _dataExchanger;
				}
			}
		}

		/// <summary>
		/// Pull data remotely with server initiative.
		/// </summary>
		/// <param name="server">Remote server address.</param>
		/// <param name="port">Remote server port.</param>
		/// <param name="timeoutInSeconds">Connection and transfer timeout in seconds.</param>
		/// <param name="numberOfAttempts">Number of connection attempts intended for the server.</param>
		/// <param name="iConn">Connection to use to reach the remote server.</param>
		/// <returns>Data pull capability.</returns>
		public static ServerInitiativeClient GetInitiativeClient(string server, int port, int timeoutInSeconds, int numberOfAttempts, IConnection iConn)
		{
			// Nothing is started here, unlike the Pull overloads, which start their puller before
			// returning it; the caller gets an unstarted client.
			var settings = new ServerInitiativeSettings
			{
				Server = server,
				ServerPort = port,
				ConnectionTimeout = TimeSpan.FromSeconds(timeoutInSeconds),
				NumberOfAttempts = numberOfAttempts,
				Connection = iConn
			};
			// All initiative clients share the one protocol instance for id 68, version 1.
			return new ServerInitiativeClient(DataTransferProtocol.Protocol, settings);
		}

		/// <summary>
		/// Initialization.
		/// </summary>
		/// <param name="exchanger">Exchange mechanism.</param>
		public static void Initialize(IDataExchanger exchanger)
		{
			lock (Sync)
			{
				// A later call replaces the exchanger; every subsequent read of Exchanger,
				// including those made by states mid-session, sees the new one.
				_dataExchanger = exchanger;
			}
		}

		/// <summary>
		/// Pull data remotely with client initiative.
		/// </summary>
		/// <param name="iConn">Connection to use to reach the remote server.</param>
		/// <param name="timeoutInSeconds">Connection and transfer timeout in seconds.</param>
		/// <param name="server">Remote server address.</param>
		/// <param name="remotePort">Remote server port.</param>
		/// <param name="username">User name used for the authentication.</param>
		/// <param name="password">Password used for the authentication.</param>
		/// <returns>Data pull capability.</returns>
		public static IDataPuller Pull(IConnection iConn, int timeoutInSeconds, string server, int remotePort, string username, string password)
		{
			var puller = new DataPuller();
			// A puller whose Start fails is dropped and null is returned, so callers must check
			// the result.
			return !puller.Start(iConn, timeoutInSeconds, server, remotePort, username, password) ? null : puller;
		}

		/// <summary>
		/// Pull data remotely with client initiative.
		/// </summary>
		/// <param name="iConn">Connection to use to acknowledge incoming connections.</param>
		/// <param name="timeoutInSeconds">Connection and transfer timeout in seconds.</param>
		/// <param name="port">Remote server port.</param>
		/// <param name="username">User name used for the authentication.</param>
		/// <param name="password">Password used for the authentication.</param>
		/// <returns>Data pull capability.</returns>
		public static IDataPuller Pull(IConnection iConn, int timeoutInSeconds, int port, string username, string password)
		{
			// This overload takes no server address; as with the other one, a failed Start yields
			// null.
			var puller = new DataPullerServerMode();
			return !puller.Start(iConn, timeoutInSeconds, port, username, password) ? null : puller;
		}
	}
}
