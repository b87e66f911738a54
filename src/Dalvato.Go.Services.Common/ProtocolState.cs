/*
 * Base for one step of a protocol conversation owned by a Session. Incoming bytes pass through
 * ProcessReceived, which checks the protocol header before the subclass parses them. Outgoing
 * frames come from ProcessSending, which wraps the subclass payload with the id/version header and
 * a CRC computed by the subclass. Next hands the session loop the following state, already bound
 * to the same session and protocol.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Services.Common
{
	public abstract class ProtocolState
	{
		#region Members
		private ProtocolState _next;
		private Protocol _protocol;
		private Session _session;
		#endregion // Members

		#region Protected properties
		protected abstract int CrcSize { get; }
		#endregion // Protected properties

		#region Public properties
		public virtual bool EnforceTimeoutRefresh => false;

		public virtual bool HasSending { get; set; }
		#endregion // Public properties

		#region Methods
		/// <summary>
		/// Returning null keeps the session in the current state.
		/// </summary>
		public virtual ProtocolState Next()
		{
			if ( _next != null )
			{
				_next.SetSession( Session );
				_next.SetProtocol( Protocol );
			}

			return _next;
		}

		public void ProcessInterruption()
		{
			SpecializedProcessInterruption();
		}

		/// <summary>
		/// When the header matches, the buffer is emptied only if the subclass accepts the frame,
		/// so a partial frame stays buffered for the next receive. Any failed header check empties
		/// the buffer.
		/// </summary>
		public Validation ProcessReceived( ChainOfArrays<byte> rx )
		{
			Validation validation = Protocol.VerifyId( rx );

			if ( validation == Validation.OK )
			{
				validation = SpecializedProcessReceived( rx );

				if ( validation == Validation.OK )
					rx.Clear();
			}
			else
				rx.Clear();

			return validation;
		}

		/// <summary>
		/// The frame is laid out as id, version, payload, then CrcSize placeholder bytes that
		/// AddCrc fills in place; a 5-byte payload with a 2-byte CRC gives 9 bytes.
		/// </summary>
		public byte[] ProcessSending()
		{
			IEnumerable<byte[]> outMessage = SpecializedProcessSending();

			if ( outMessage == null )
				return null;

			ChainOfArrays<byte> tx = new ChainOfArrays<byte>();

			tx.AddRange( outMessage );
			tx.Insert( 0, new[] { Protocol.Id, Protocol.Version } );
			tx.Add( new byte[CrcSize] );

			byte[] stx = tx.MergeAll();

			AddCrc( stx );

			return stx;
		}

		public void SetProtocol( Protocol value )
		{
			_protocol = value;
		}

		public void SetSession( Session value )
		{
			_session = value;
		}
		#endregion // Methods

		#region Protected methods
		/// <summary>
		/// Reads size bytes big-endian: {0x01, 0x02} gives 258. With more than four bytes, the high
		/// bytes are shifted out.
		/// </summary>
		protected static uint BytesToNumber( byte[] array, int start, int size )
		{
			uint number = 0;

			for ( int i = start; i < ( start + size ); i++ )
			{
				number <<= 8;
				number += array[i];
			}

			return number;
		}

		protected static byte[] NumberToBytes( int number, int size )
		{
			return NumberToBytes( (uint)number, size );
		}

		private static byte[] NumberToBytes( uint number, int size )
		{
			byte[] array = new byte[size];

			for ( int i = size - 1; i >= 0; i-- )
			{
				array[i] = (byte)( number & 0xFF );
				number >>= 8;
			}

			return array;
		}
		#endregion // Protected methods

		#region Protected properties
		protected Protocol Protocol => _protocol;

		protected Session Session => _session;
		#endregion // Protected properties

		#region Protected methods
		protected void SetNext( ProtocolState next )
		{
			_next = next;
		}

		protected ProtocolState()
		{
		}
		#endregion // Protected methods

		#region Abstract methods
		protected abstract void AddCrc( byte[] bytes );

		protected abstract void SpecializedProcessInterruption();

		protected abstract Validation SpecializedProcessReceived( ChainOfArrays<byte> rx );

		protected abstract IEnumerable<byte[]> SpecializedProcessSending();
		#endregion // Abstract methods
	}
}
