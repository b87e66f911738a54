/*
 * Accepts TCP connections on a fixed port from a watchdogged thread and runs each one as a Session
 * held in a SessionKeeper. MainOpener creates the keeper. Each MainLoop pass brings up the
 * connection and listener, accepts at most one pending client, gives it the optional initializer
 * state and starts it, then drops closed sessions. MainCloser destroys the sessions and stops the
 * listener. Without an initializer, each session picks its protocol from the first bytes it
 * receives.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Services.Common
{
	public class Server : ClientServerCore
	{
		#region Fields
		private TcpListener _listener;
		private readonly object _mainLocker = new object();
		private WatchdoggedThread _main;
		private readonly int _port;
		private SessionKeeper _sessions;
		private readonly StateInitializer _stateInitializer;
		#endregion	// Fields

		#region Constructors
		public Server( int port, int timeoutInSeconds = DefaultSessionTimeoutInSeconds )
			: this( port, timeoutInSeconds, null )
		{
		}

		public Server( int port, int timeoutInSeconds, IConnection connection, StateInitializer initializer = null )
			: base( timeoutInSeconds, connection )
		{
			_port = port;
			_stateInitializer = initializer;
		}
		#endregion	// Constructors

		#region Methods
		public override void Dispose()
		{
			Stop();
			base.Dispose();
		}

		public List<ISessionStats> GetStats()
		{
			return _sessions.GetStats();
		}

		public void Start()
		{
			lock ( _mainLocker )
			{
				if ( _main != null )
					return;

				_main = new WatchdoggedThread( MainLoop, MainOpener, MainCloser, "Services Server" );
				_main.Start();
			}
		}

		public void Stop()
		{
			lock ( _mainLocker )
			{
				if ( _main == null )
					return;

				_main.Abort();
				_main = null;
			}
		}

		private int MainCloser()
		{
			_sessions.Destroy();

			_listener?.Stop();
			_listener = null;

			return 0;
		}

		private int MainLoop()
		{
			if ( SetUpConnectionAndTcpListener( ref _listener ) )
			{
				bool pendingListener = false;

				try
				{
					// Checking Pending avoids blocking on AcceptSocket, so each pass returns
					// promptly.
					pendingListener = _listener.Pending();
				}
				catch ( System.Exception ex )
				{
					Tracer.Trace( TraceLevel.Error.Scope( TraceScopes.Services ), "Error while retrieving pending requests. Port blocked?", ex );

					Tracer.Trace( TraceLevel.Verbose.Scope( TraceScopes.Services ), "Service listener is going to be aborted." );
					_main.Abort();
				}

				if ( pendingListener )
				{
					Session session = new Session( _listener.AcceptSocket(), this );

					// The initializer fixes the state up front; without it, the session infers its
					// protocol from incoming bytes.
					if ( _stateInitializer != null )
						session.SetState( _stateInitializer() );

					string traceMex =
						string.Format( "A services new session is going to start. There are {0} active sessions.", _sessions._sessions.Count );

					Tracer.Trace( TraceLevel.Info, traceMex );

					// The session is started before it is added to the keeper, and CleanClosed
					// removes it once IsClosed is set.
					session.Start();
					_sessions.Add( session );
				}

				_sessions.CleanClosed();
			}
			else
			{
				Tracer.Trace( TraceLevel.Verbose.Scope( TraceScopes.Services ), "Service listener is going to be aborted." );
				_main.Abort();
			}

			return (int)GenericSettings.DataTransferServerSleepTimeout;
		}

		private int MainOpener()
		{
			_sessions = new SessionKeeper();
			return 0;
		}

		/// <summary>
		/// Keeps the existing listener unless the connection was just re-established; in that case
		/// the listener is rebuilt on LocalAddress, which may have changed. If the listener fails,
		/// both the listener and the connection are closed and false is returned, so MainLoop
		/// aborts the thread.
		/// </summary>
		private bool SetUpConnectionAndTcpListener( ref TcpListener listener )
		{
			bool isConnected;
			bool isNewConnection;

			SetUpConnection( out isConnected, out isNewConnection );

			if ( !isConnected || ( !isNewConnection && listener != null ) )
				return isConnected;

			listener?.Stop();

			try
			{
				listener = new TcpListener( LocalAddress, _port );
				listener.Start();
			}
			catch ( System.Exception ex )
			{
				listener?.Stop();
				CloseConnection();

				Tracer.Trace( TraceLevel.Error.Scope( TraceScopes.Services ), "Listener couldn't be opened. Port blocked?", ex );
				return false;
			}

			return true;
		}
		#endregion	// Methods

		#region Static constructor
		static Server()
		{
			// it loads protocols in memory
			Protocol.Start();
		}
		#endregion // Static constructor
	}
}
