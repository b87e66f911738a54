/*
 * Keeps a static registry of protocol instances keyed by their id and version bytes, filled by the
 * static constructor from every concrete Protocol subclass found in the backend folder's DLLs. A
 * session with no state yet reads the first two received bytes and looks the pair up through
 * GetProtocol. On a match it builds its server-side initial state via SetServerInitialState, and
 * from then on each state checks incoming frames with VerifyId. ExtractBytes makes sure those two
 * bytes sit in the first chained array, merging chunks when needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Services.Common
{
	public abstract class Protocol
	{
		#region Constants
		private const int SizeOfProtocolId = 2;
		#endregion // Constants

		#region Fields
		private static readonly Dictionary<int, Protocol> Protocols = new Dictionary<int, Protocol>();
		private readonly byte _protocolId;
		private readonly byte _version;
		#endregion // Fields

		#region Constructors
		protected Protocol( byte protocolId, byte version )
		{
			_protocolId = protocolId;
			_version = version;
		}
		#endregion // Constructors

		#region Properties
		public byte Id => _protocolId;

		public byte Version => _version;
		#endregion // Properties

		#region Methods
		public void SetInitialState( Session session, ProtocolState state )
		{
			state.SetProtocol( this );
			state.SetSession( session );

			session.SetState( state );
		}

		public void SetServerInitialState( Session session )
		{
			ProtocolState state = SpecializedGetServerInitialState();
			SetInitialState( session, state );
		}

		/// <summary>
		/// WaitForBad means fewer than two bytes have arrived yet; Discard means the leading bytes
		/// belong to another protocol or another version.
		/// </summary>
		public Validation VerifyId( ChainOfArrays<byte> rx )
		{
			byte[] rxBuffer = ExtractBytes( rx, SizeOfProtocolId );

			if ( rxBuffer == null )
				return Validation.WaitForBad;

			return ComputeKey( rxBuffer[0], rxBuffer[1] ) == ComputeKey( this ) ? Validation.OK : Validation.Discard;
		}
		#endregion // Methods

		#region InnerMethods
		private static int? ComputeKey( ChainOfArrays<byte> rx )
		{
			byte[] rxBuffer = ExtractBytes( rx, SizeOfProtocolId );

			return rxBuffer == null ? (int?)null : ComputeKey( rxBuffer[0], rxBuffer[1] );
		}

		/// <summary>
		/// Builds the key through the byte-array path, so registry keys and received keys are
		/// computed the same way. Two bytes are always supplied here, so the null branch is not
		/// reached with this input.
		/// </summary>
		private static int ComputeKey( Protocol protocol )
		{
			ChainOfArrays<byte> idBytes = new ChainOfArrays<byte>();
			idBytes.Add( new byte[] { protocol.Id, protocol.Version } );

			int? key = ComputeKey( idBytes );

			if ( !key.HasValue )
				throw new ApplicationException( "Protocol key is NULL." );

			return key.Value;
		}

		/// <summary>
		/// The id goes in the high byte and the version in the low byte: id 3 and version 1 give (3
		/// &lt;&lt; 8) + 1 = 769.
		/// </summary>
		private static int ComputeKey( int id, int version )
		{
			return ( id << 8 ) + version;
		}

		/// <summary>
		/// Returns null when the chain holds fewer than requiredMinimumSize bytes. When the first
		/// chunk is too short, all chunks are merged and the chain is replaced by that single
		/// array, so the caller can index the leading bytes directly. For chunks of 1 and 3 bytes
		/// with a minimum of 2, the chain becomes one 4-byte array. The returned array may be
		/// longer than the minimum.
		/// </summary>
		public static byte[] ExtractBytes( ChainOfArrays<byte> rxBuffer, int requiredMinimumSize )
		{
			// There aren't enough bytes to establish the source protocol,
			// Probably we have not received enough data yet.
			if ( rxBuffer.FullSize < requiredMinimumSize )
				return null;

			byte[] firstBuffer = rxBuffer[0];

			// The buffer might be composed of different chained byte arrays,
			// if the first one is smaller than the required size, we merge all the
			// chained arrays in only one.
			if ( firstBuffer.Length < requiredMinimumSize )
			{
				firstBuffer = rxBuffer.MergeAll();

				rxBuffer.Clear();
				rxBuffer.Add( firstBuffer );
			}

			return firstBuffer;
		}

		protected static Protocol GetProtocol( int id, int version )
		{
			int key = ComputeKey( id, version );

			return !Protocols.ContainsKey( key ) ? null : Protocols[key];
		}

		public static Validation GetProtocol( ChainOfArrays<byte> rx, out Protocol protocol )
		{
			protocol = null;

			int? key = ComputeKey( rx );

			if ( !key.HasValue )
				return Validation.WaitForBad;

			if ( !Protocols.ContainsKey( key.Value ) )
				return Validation.Discard;

			protocol = Protocols[key.Value];
			return Validation.OK;
		}

		/// <summary>
		/// Has no body; calling it runs the static constructor first if it has not run yet, and
		/// that fills the registry.
		/// </summary>
		public static void Start()
		{
		}
		#endregion // InnerMethods

		#region Static constructor
		static Protocol()
		{
			DirectoryInfo directory = new DirectoryInfo( Paths.BackendFolder );
			List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();

			foreach ( FileInfo file in directory.GetFiles( "*.dll" ) )
			{
				System.Reflection.Assembly assembly = null;

				try
				{
					assembly = AssemblyHelper.GetAssembly( file.FullName );
				}
				catch ( Exception ex )
				{
					// We want nothing but managed DLLs
					Tracer.Trace( new TraceScope( TraceLevel.Info ), "Unmanaged DLL detected in Protocol initialization: " + file.FullName, ex );
				}
				finally
				{
					if ( assembly != null )
						assemblies.Add( assembly );
				}
			}

			foreach ( System.Reflection.Assembly assembly in assemblies )
			{
				if ( assembly == null )
					continue;

				Type[] types;

				try
				{
					types = assembly.GetTypes();
				}
				catch ( Exception ex )
				{
					Tracer.Trace( new TraceScope( TraceLevel.Info ), "Unable to load types from assembly " + assembly.FullName, ex );
					continue;
				}

				foreach ( Type type in types )
				{
					if ( !type.IsAbstract && type.IsSubclassOf( typeof( Protocol ) ) )
					{
						// Activator.CreateInstance needs a parameterless constructor on each
						// concrete subclass.
						object obj = Activator.CreateInstance( type );
						Protocol protocol = obj as Protocol;

						if ( protocol == null )
							continue;

						int key = ComputeKey( protocol );

						// On a duplicate key the first protocol found stays registered and an
						// error is traced.
						if ( !Protocols.ContainsKey( key ) )
							Protocols.Add( key, protocol );
						else
							Tracer.Trace( TraceLevel.Error, string.Format( "Various protocols are sharing the same id [{0}].", key ) );
					}
				}
			}
		}
		#endregion // Static constructor

		#region Abstract methods
		protected abstract ProtocolState SpecializedGetServerInitialState();
		#endregion // Abstract methods
	}
}
