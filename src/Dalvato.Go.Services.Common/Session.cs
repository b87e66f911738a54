/*
 * Drives one socket conversation on its own watchdogged thread, polling the socket on each pass. A
 * pass checks expiry, drains available bytes into a chained buffer for the current ProtocolState
 * (first picking a protocol from the leading bytes if needed), advances to the next state, sends
 * one pending frame asynchronously, and applies any enforced keep-alive. Real traffic resets the
 * inactivity clock and raises KeptAlive. Enforced refreshes also reset the clock but are capped.
 * Closing marks IsClosed, raises Closed and aborts the thread, whose closer releases the state,
 * the socket and, for non-server cores, the core.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Delegates;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Services.Common
{
	public class Session
	{
		#region Events
		public event EventHandler<EventArgs<SessionClosingRationale>> Closed;

		public event SignalEventHandler KeptAlive;
		#endregion // Events

		#region Constants
		/// <summary>
		/// Sessions kept up only by enforced refreshes are cut off once ten minutes pass without
		/// real traffic. Warnings start after five minutes and repeat after each extra minute.
		/// </summary>
		private const int AbnormalEnforcementStepInMilliseconds = 60000;
		private const int AbnormalEnforcementThresholdStartInMilliseconds = 300000;
		private const int DefaultThreadSleepInMilliseconds = 100;
		private const int ThreadSleepWithDetectedActivityInMilliseconds = 5;
		private const int NoMatterWhatHappensIKillTheSessionAnywayTimeout = 600000;
		#endregion // Constants

		#region Static fields
		private static readonly object IdSync = new object();
		private static ushort _idMaster;
		#endregion // Static fields

		#region Fields
		private readonly ClientServerCore _core;
		private readonly ushort _lockedId;
		private readonly SessionStats _stats = new SessionStats();
		private readonly Socket _sock;
		DateTime _birth;
		/// <summary>
		/// ShouldSessionExpire times out against this value, and both real and enforced activity
		/// update it.
		/// </summary>
		private TimeTicks _lastActivityTime = TimeTicks.Now;
		// we should not refresh session life on enforced activities,
		// but we need a safety feature
		private TimeTicks _lastNotEnforcedActivityTime = TimeTicks.Now;
		private bool _isSending;
		private int _abnormalTimeoutEnforcementThreshold = AbnormalEnforcementThresholdStartInMilliseconds;
		private WatchdoggedThread _main;
		private ProtocolState _state;
		#endregion // Fields

		#region Constructors
		public Session( Socket sock, ClientServerCore csCore )
		{
			_birth = System.DateTime.Now;
			_lockedId = GetNewSessionId();

			_sock = sock;
			_core = csCore;

			_stats.Id = _lockedId;
			_stats.RemoteIp = _sock.RemoteEndPoint as IPEndPoint;
		}
		#endregion // Constructors

		#region Properties
		private ushort? Id { get; set; }

		public bool IsClosed { get; private set; }

		public IConnection ServerInitiative { get; set; }

		private readonly ChainOfArrays<byte> _rxBuffer = new ChainOfArrays<byte>();

		private ProtocolState State => _state;
		#endregion // Properties

		#region Methods
		public void Destroy()
		{
			Close( SessionClosingRationale.Requested );
		}

		public ISessionStats GetStats()
		{
			return _stats;
		}

		public void Refresh()
		{
			OnKeptAlive();
		}

		public void SetState( ProtocolState value )
		{
			_state = value;
		}

		public void Start()
		{
			string sessionCaption = string.Format( "Service session on socket: {0} - locked Id:{1}", _sock.LocalEndPoint, _lockedId );
			_main = new WatchdoggedThread( MainLoop, ThreadOpener, ThreadCloser, sessionCaption );
			_main.Start();
		}
		#endregion // Methods

		#region InnerMethods
		/// <summary>
		/// A process-wide counter guarded by IdSync, so each session gets a distinct id until the
		/// ushort wraps.
		/// </summary>
		private static ushort GetNewSessionId()
		{
			lock ( IdSync )
			{
				_idMaster++;
				return _idMaster;
			}
		}

		private void AbnormalSessionTermination( Exception ex )
		{
			FastStringBuilder fsb = new FastStringBuilder();

			fsb.Append( "Abnormal session termination.\r\n" );

			SocketException socketException = ex as SocketException;

			if ( socketException != null )
				fsb.Append( string.Format( "This is a SOCKET EXCEPTION\r\nError Code:{0}\r\nNative Error Code:{1}\r\n",
																		socketException.ErrorCode, socketException.NativeErrorCode ) );
			else
			{
				fsb.Append( "[Message Start]\r\n" );
				fsb.Append( ex.Message );
				fsb.Append( "\r\n[Message End]\r\n" );
			}

			if ( ex.StackTrace != null )
			{
				fsb.Append( "[Stack Trace Start]\r\n" );
				fsb.Append( ex.StackTrace );
				fsb.Append( "\r\n[Stack Trace End]\r\n" );
			}

			string traceMessage = fsb.ToString();
			SessionTrace( TraceLevel.Error, traceMessage );

			Close( SessionClosingRationale.Abnormal );
		}

		/// <summary>
		/// Example with only enforced refreshes: at an age of 300,001 ms a warning is traced and
		/// the threshold rises to 360,000, so the next warning waits another minute. Once the age
		/// passes 600,000 ms the session is closed as Expired. Any real activity resets the
		/// threshold to 300,000.
		/// </summary>
		private void ActivityDetected( bool isEnforced )
		{
			_lastActivityTime = TimeTicks.Now;

			if ( !isEnforced )
			{
				_lastNotEnforcedActivityTime = TimeTicks.Now;
				_abnormalTimeoutEnforcementThreshold = AbnormalEnforcementThresholdStartInMilliseconds;
				OnKeptAlive();
			}
			else
			{
				var age = (uint)( TimeTicks.Now - _lastNotEnforcedActivityTime );

				// the more I try, the less I get
				if ( age > _abnormalTimeoutEnforcementThreshold )
				{
					SessionTrace( TraceLevel.Warning, "Session timeout is enforced to {0} ms", age );
					_abnormalTimeoutEnforcementThreshold += AbnormalEnforcementStepInMilliseconds;
				}

				if ( age > NoMatterWhatHappensIKillTheSessionAnywayTimeout )
				{
					SessionTrace( TraceLevel.Error, "Too much enforcement, KILLING the session after {0} ms.", age );
					Close( SessionClosingRationale.Expired );
				}
			}
		}

		/// <summary>
		/// IsClosed is set before Closed is raised, so handlers and SessionKeeper.CleanClosed
		/// already see the session as closed.
		/// </summary>
		private void Close( SessionClosingRationale rationale )
		{
			IsClosed = true;
			OnClosed( rationale );

			DestroyThread();
		}

		private void DestroyThread()
		{
			_main?.Abort();
		}

		private string GetRemoteEndPointDescriptionSafe()
		{
			EndPoint ep = GetRemoteEndPointSafe();

			if ( ep == null )
				return "UNKNOWN";

			return ep.ToString();
		}

		/// <summary>
		/// Reading RemoteEndPoint can throw once the socket is closed or disposed, so any failure
		/// yields null.
		/// </summary>
		private EndPoint GetRemoteEndPointSafe()
		{
			EndPoint ep = null;

			try
			{
				ep = _sock.RemoteEndPoint;
			}
			catch
			{
			}

			return ep;
		}

		/// <summary>
		/// The order matters: expiry is checked before reading, receiving may create the first
		/// state, and the state switch happens before sending, so a new state can send in the same
		/// pass. Returns 5 ms when bytes arrived and 100 ms otherwise.
		/// </summary>
		private int MainLoop()
		{
			int sleepTime = DefaultThreadSleepInMilliseconds;

			ShouldSessionExpire();

			ManageReceivingStep( ref sleepTime );

			ManageStateUpdate();

			ManageSendingStep();

			ManageEnforcedTimeoutRefresh();

			return sleepTime;
		}

		private void ManageEnforcedTimeoutRefresh()
		{
			if ( State != null && State.EnforceTimeoutRefresh )
				ActivityDetected( true );
		}

		/// <summary>
		/// Reads everything available, possibly over several iterations. With no state yet, Discard
		/// drops the buffer, a found protocol installs its server initial state, and WaitForBad
		/// keeps the bytes until at least two have arrived. Only an OK validation counts as
		/// activity and increments RxPackets.
		/// </summary>
		private void ManageReceivingStep( ref int sleepTime )
		{
			while ( _sock.Available > 0 )
			{
				sleepTime = ThreadSleepWithDetectedActivityInMilliseconds;

				byte[] rxBuffer = new byte[_sock.Available];
				_sock.Receive( rxBuffer );

				_rxBuffer.Add( rxBuffer );

				Tracer.Trace( TraceLevel.Verbose.Scope( TraceScopes.Services ), string.Format( "Recieved {0} bytes: {{{1}}}", rxBuffer.Length, ToHex( rxBuffer ) ) );

				if ( State == null )
				{
					Protocol prot;
					Validation valProt = Protocol.GetProtocol( _rxBuffer, out prot );

					if ( valProt == Validation.Discard )
						_rxBuffer.Clear();
					else if ( prot != null )
						prot.SetServerInitialState( this );
				}

				if ( State != null )
				{
					Validation val = State.ProcessReceived( _rxBuffer );

					if ( val == Validation.OK )
					{
						ActivityDetected( false );

						_stats.RxPackets++;
					}
					else
						Tracer.Trace( TraceLevel.Warning.Scope( TraceScopes.Services ), string.Format( "Validation failed: {0}.", val ) );
				}
				else
					Tracer.Trace( TraceLevel.Warning.Scope( TraceScopes.Services ), "No current State defined." );
			}
		}

		/// <summary>
		/// Only one asynchronous send runs at a time: while _isSending is set, each pass counts as
		/// activity and nothing new is sent, and SendAsyncCallback clears the flag. HasSending is
		/// reset before ProcessSending, so a state must set it again for each frame.
		/// </summary>
		private void ManageSendingStep()
		{
			if ( _isSending )
			{
				ActivityDetected( false );
				return;
			}

			if ( State == null || !State.HasSending )
				return;

			State.HasSending = false;
			byte[] stx = State.ProcessSending();

			if ( stx == null )
				return;

			ActivityDetected( false );

			_stats.TxPackets++;

			try
			{
				_isSending = true;
				string traceMex = string.Format( "Sending... State: {0}, Socket: {1}, Length: {2}, Bytes: {3}", State, _sock.RemoteEndPoint, stx.Length, ToHex( stx ) );
				Tracer.Trace( TraceLevel.Verbose.Scope( TraceScopes.Services ), traceMex );

				// A failure here or in the callback ends the session as Abnormal.
				_sock.BeginSend( stx, 0, stx.Length, SocketFlags.None, SendAsyncCallback, _sock );
			}
			catch ( Exception ex )
			{
				Tracer.Trace( TraceLevel.Verbose.Scope( TraceScopes.Services ), this, "Exception thrown by the BeginSend call", ex );

				AbnormalSessionTermination( ex );
			}
		}

		private void ManageStateUpdate()
		{
			if ( State == null )
				return;

			ProtocolState nextState = State.Next();

			if ( nextState != null )
				SetState( nextState );
		}

		private void OnClosed( SessionClosingRationale rationale )
		{
			Closed?.Invoke( this, new EventArgs<SessionClosingRationale>( rationale ) );
		}

		private void OnKeptAlive()
		{
			KeptAlive?.Invoke();
		}

		private void SendAsyncCallback( IAsyncResult ar )
		{
			try
			{
				_sock.EndSend( ar );
			}
			catch ( Exception ex )
			{
				Tracer.Trace( TraceLevel.Verbose, this, string.Format( "Exception in SendAsyncCallback context. Is Socket connected ? Locked Id is {0}", _lockedId ) );

				AbnormalSessionTermination( ex );
			}
			finally
			{
				_isSending = false;
			}
		}

		/// <summary>
		/// The id is assigned on the first trace. msg may contain format placeholders, because the
		/// whole header plus msg is formatted with args; null args are printed as NULL.
		/// </summary>
		private void SessionTrace( TraceLevel level, string msg, params object[] args )
		{
			if ( !Id.HasValue )
				UnlockId();

			FastStringBuilder sb = new FastStringBuilder();

			sb.Append( ( "[SessionId:" ) );
			sb.Append( Id.Value.ToString( CultureInfo.InvariantCulture ) );
			sb.Append( "]\r\n[Created on:" );
			sb.Append( _birth.ToString( CultureInfo.InvariantCulture ) );
			sb.Append( "]\r\n[Remote:" );
			sb.Append( GetRemoteEndPointDescriptionSafe() );
			sb.Append( "]\r\n[Reason:" );
			sb.Append( msg );
			sb.Append( "]\r\n" );

			for ( int i = 0; i < args.Length; i++ )
				if ( args[i] != null )
					args[i] = args[i].ToString();
				else
					args[i] = "NULL";

			msg = string.Format( sb.ToString(), args );

			Tracer.Trace( level, msg );
		}

		/// <summary>
		/// A null or disconnected socket closes the session at once. Example with a 120 s timeout:
		/// 30,500 ms of silence gives SecondsToTimeout = 120 - 30 = 90, and at 120,000 ms the
		/// session closes as Expired.
		/// </summary>
		private void ShouldSessionExpire()
		{
			if ( _sock != null && _sock.Connected )
			{
				var age = (uint)( TimeTicks.Now - _lastActivityTime );
				int timeoutInSeconds = _core.TimeoutInSeconds;

				_stats.SecondsToTimeout = timeoutInSeconds - (int)( age / 1000 );

				if ( age < timeoutInSeconds * 1000 )
					return;
			}

			SessionTrace( TraceLevel.Info, "Session expired due to timeout" );
			Close( SessionClosingRationale.Expired );
		}

		/// <summary>
		/// Notifies and disposes the state, then closes the socket. The core is disposed only when
		/// it is not a Server, because a Server core is shared by all of its sessions.
		/// </summary>
		private int ThreadCloser()
		{
			if ( State != null )
			{
				State.ProcessInterruption();

				( State as IDisposable )?.Dispose();

				SetState( null );
			}

			_sock?.Close();

			if ( _core != null && !( _core is Server ) )
				_core.Dispose();

			Close( SessionClosingRationale.Expired );
			return 0;
		}

		private int ThreadOpener()
		{
			ActivityDetected( false );
			return 0;
		}

		/// <summary>
		/// Keeps traces short: arrays over 100 bytes show the first 50 and the last 50 bytes joined
		/// by "...".
		/// </summary>
		private string ToHex( byte[] bytes )
		{
			if ( bytes.Length <= 100 )
				return StringHelper.ByteHexSequenceToHexString( bytes, false );

			byte[] sendBytes1 = new byte[50];
			byte[] sendBytes2 = new byte[50];

			Array.Copy( bytes, 0, sendBytes1, 0, 50 );
			Array.Copy( bytes, bytes.Length - 50, sendBytes2, 0, 50 );

			return StringHelper.ByteHexSequenceToHexString( sendBytes1, false ) + "..." + StringHelper.ByteHexSequenceToHexString( sendBytes2, false );
		}

		private void UnlockId()
		{
			Id = _lockedId;
		}
		#endregion // InnerMethods
	}
}
