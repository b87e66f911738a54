using System;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Common
{
	/// <summary>Represents a handler to enable a basic cyclic sequential write managed by internal state</summary>
	public sealed class CyclicWriter
	{
		#region Messages

		const string BUFFER_END_BEYOND_FILE_SIZE = "Write buffer end has surpassed file size.";
		const string CANNOT_HEAD_FORWARD_SO_FAR = "Cannot head forward by {0} bytes (LastWritten = {1}, BufferEnd = {2}).";
		const string INCONSISTENT_INITIALIZATION_PARAMETERS = "Inconsistent start up parameters (StartsAt = {0}, LastWritten = {1}, BufferEnd = {2}).";
		const string STARTING_POINT_BEYOND_WRITING_HEAD = "Starting point has surpassed writing head.";
		const string WRITING_HEAD_BEYOND_BUFFER_END = "Writing head has surpassed write buffer end.";

		#endregion Messages

		#region Fields

		// File buffer pointer
		CyclicFilePointer _bufferEnd;
		// if LastWritten == Start then file has no data (TRUE) or is FULL (FALSE)
		bool _hasData;
		// when initializing data pointer tests are skipped
		bool _isInitializing;
		// pointer for the last written data
		CyclicFilePointer _lastWritten;
		// pointer to the file start
		CyclicFilePointer _start;

		#endregion Fields

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="CyclicWriter"/> class starting at 0 with writing head at position 0</summary>
		/// <param name="fileSize">The size of the file this writer will work with</param>
		public CyclicWriter( int fileSize )
			: this( fileSize, 0, 0 )
		{
		}

		/// <summary>Initializes a new instance of the <see cref="CyclicWriter"/> class specifying or deducing starting point of valid data and writing head</summary>
		/// <param name="fileSize">The size of the file this writer will work with</param>
		/// <param name="start">Specifies the start of the useful memory to save valid data (inclusive)</param>
		/// <param name="head">Specifies the position of last written data (inclusive)</param>
		public CyclicWriter( int fileSize, int start, int head )
		{
			// FileSize must be assigned first, because InitializePointers builds every pointer
			// with it.
			FileSize = fileSize;
			InitializePointers( start, head );
		}

		/// <summary>Initializes a new instance of the <see cref="CyclicWriter"/> class completely specifing how to manage the memory</summary>
		/// <param name="fileSize">The size of the file this writer will work with</param>
		/// <param name="start">Specifies the start of the writable memory area (inclusive)</param>
		/// <param name="head">Specifies the position of last written data (inclusive)</param>
		/// <param name="writeBufferEnd">Specifies max file position cyclic writer can write into (inclusive)</param>
		/// <exception cref="ArgumentException">Theese parameters will not allow a consistent start as file must have enough space to save at least one bytes after the file buffer ending. Head cannot be before the starting point and starting point must be in the writable buffer</exception>
		public CyclicWriter( int fileSize, int start, int head, int writeBufferEnd )
		{
			// FileSize must be assigned first, because InitializePointers builds every pointer
			// with it.
			FileSize = fileSize;
			InitializePointers( start, head, writeBufferEnd );
		}

		#endregion Constructors

		#region Properties

		/// <summary>Gets the last position where writing is allowed</summary>
		/// <value>A value indicating the position where buffer can be filled ending</value>
		public CyclicFilePointer BufferEnd 
		{
			get { return _bufferEnd; }

			private set
			{
				_bufferEnd = value;

				// buffer end cannot surpass file at any given circumstances bigger than file size
				if ( ! _isInitializing && ( _bufferEnd >= Start + FileSize ) )
				{
					var ex = new ArgumentException( BUFFER_END_BEYOND_FILE_SIZE, "value" );

					// trace & throw
					Tracer.Trace( TraceLevel.Medium, this, "set_BufferEnd", new object[] { value }, BUFFER_END_BEYOND_FILE_SIZE, ex );
					
					throw ex;
				}
			}
		}

		/// <summary>Gets the amount of bytes tracked as holding consistent data</summary>
		/// <value>Valid bytes from start up to header (inclusive, see <see cref="CyclicWriter.LastWritten" />)</value>
		/// <remarks>This does not take into consideration unreachable pointers</remarks>
		public int ConsistentDataSpace
		{
			// whenever we do not have data we do not have valid data at all
			get
			{
				if ( ! HasData )
					return 0;

				// consistent data space is from start point to one point before first available space 
				// we cannot say where data ends hence we are working with 'start of available space'
				// when writing we do not overwrite data in this way
				// to ease calculation we ignore data is ending pointer less than starting pointer
				// because we use this field for wasted space checks we do not care about lost file space (but we should)
				return NextWrite - Start;
			}
		}

		/// <summary>Gets the size in bytes for the file which is being handled</summary>
		/// <value>The bytes amount this cyclic writer works with</value>
		public int FileSize { get; protected set; }

		/// <summary>Gets a value indicating whether data has been written (data range is not empty)</summary>
		/// <value><see langword="true" /> if <see cref="CyclicWriter.Start" /> and <see cref="CyclicWriter.LastWritten" /> coincide and nothing has been written into <see langword="false" /> otherwise</value>
		public bool HasData 
		{ 
			// A head equal to the start counts as empty unless _hasData says otherwise.
			get { return ( LastWritten != Start ) || _hasData; } 
		}
	
		/// <summary>Gets a value indicating whether <see cref="CyclicWriter.Start" /> point is greater than <see cref="CyclicWriter.LastWritten" /> point</summary>
		/// <value><see langword="true" /> if last written point is pointing into iteration cycle lesser than starting point <see cref="CyclicWriter.Start" />? and <see langword="false" /> otherwise</value>
		public bool IsSaddle
		{ 
			// Only the in-file positions are compared, not iterations, so a wrapped head with a
			// smaller position reads as a saddle.
			get { return Start.Pointer > LastWritten.Pointer; } 
		}

		/// <summary>Gets a value indicating whether unformatted space is greater or equal to a block size</summary>
		/// <value><see langword="true" /> if unformatted space is greater or equal to a block size and <see langword="false" /> otherwise</value>
		public bool IsThereWastedSpace 
		{
			// Wasted space is only reported once at least a whole block is unreachable.
			get { return UnformattedSpace >= CyclicFileHandler.BlockSize; }
		}

		/// <summary>Gets or sets an invariant offset reference to latest written data</summary>
		/// <value>The latest <see cref="CyclicFilePointer" /> representing file's this writer last data</value>
		/// <exception cref="ArgumentException">No point in file can be written into which comes before <see cref="CyclicWriter.Start" /> pointer</exception>
		public CyclicFilePointer LastWritten
		{ 
			get { return _lastWritten; }
			set
			{
				_lastWritten = value; 

				// we do not want to be unable to write and point to a random different place from start pointer
				if ( ! _isInitializing && ( _lastWritten > BufferEnd ) )
				{
					var ex = new ArgumentException( WRITING_HEAD_BEYOND_BUFFER_END, "value" );
					
					// trace & throw
					Tracer.Trace( TraceLevel.Medium, this, "set_LastWritten", new object[] { value }, WRITING_HEAD_BEYOND_BUFFER_END, ex );

					throw ex;
				}
			}
		}

		/// <summary>Gets the first offset after writing head</summary>
		/// <value>The first pointer into the file where valid data can be written</value>
		public CyclicFilePointer NextWrite
		{
			// if first write happens in an empty file (has no data) then nextwrite must be equal to start
			get { return  HasData ? LastWritten + 1 : LastWritten; }
		}

		/// <summary>Gets the first position where consistent data is stored</summary>
		/// <value>A value indicating the start pointer of consistent data</value>
		public CyclicFilePointer Start 
		{ 
			get { return _start; }
			
			protected set
			{
				_start = value; 

				// we do not want to be unable to write and point to a random different place from start pointer
				if ( ! _isInitializing && ( _start > LastWritten ) )
				{
					var ex = new ArgumentException( STARTING_POINT_BEYOND_WRITING_HEAD, "value" );
					
					// trace & throw
					Tracer.Trace( TraceLevel.Medium, this, "set_Start", new object[] { value }, STARTING_POINT_BEYOND_WRITING_HEAD, ex );
					
					throw ex;
				}
			}
		}
		
		/// <summary>Gets the amount of virtual space which cannot be written in</summary>
		/// <value>The bytes amount lost under unreachable space</value>
		public int UnformattedSpace 
		{
			// unformatted space is the range which will never be used & starts at buffer end not in cycle (up to start + file size)
			// by defining where cursor is capable of writing we trac holes in file explanation
			get { return Start + FileSize - BufferEnd - 1; }
		}

		/// <summary>Gets the amount of space before <see cref="CyclicWriter.BufferEnd" /></summary>
		/// <value>The bytes number just before <see cref="CyclicWriter.BufferEnd" /> (inclusive)</value>
		public int WritableSpace
		{
			// The count is inclusive of BufferEnd. With BufferEnd 99 and NextWrite 10 it is 90.
			get { return BufferEnd - NextWrite + 1; }
		}

		#endregion Properties

		#region Methods
		
		/// <summary>Returns whether a cyclic data manager can be written into without going outside buffer end limit and guaranting last positions are not overwritten</summary>
		/// <param name="length">Specifies how much the indexer will be moved forward by</param>
		/// <returns><see langword="true" /> if <paramref name="length" /> is less than <see cref="CyclicWriter.WritableSpace" /> and <see langword="false" /> otherwise</returns>
		public bool CanWrite( int length )
		{
			// The comparison is strict, so a length equal to WritableSpace is refused. With
			// BufferEnd 99 and NextWrite 10, WritableSpace is 90, CanWrite(90) is false and
			// CanWrite(89) is true.
			return length < WritableSpace;
		}

		/// <summary>Updates <see cref="CyclicWriter.LastWritten" /> to indicate correct point to write data into</summary>
		/// <param name="offset">Specifies re-usable space in bytes (inclusive)</param>
		/// <exception cref="ArgumentException">Last written offset plus length must always be less or equal to the file buffer end</exception>
		public void HeadForward( int offset )
		{
			// move forward as just written something, fix the head on the last byte
			offset = HasData ? offset : --offset;

			// advancing the header is not allowed if it goes over the buffer end 
			if ( LastWritten + offset > BufferEnd )
			{
				string message = string.Format( CANNOT_HEAD_FORWARD_SO_FAR, offset, LastWritten, BufferEnd );
				var ex = new ArgumentException( message );

				// trace & throw
				Tracer.Trace( TraceLevel.Medium, this, "HeadForward(Int32 offset)", new object[] { offset }, message, ex );

				throw ex;
			}

			LastWritten += offset;
			_hasData = true;
		}

		/// <summary>Initializes cyclic data tracking system to manage the space between <paramref name="startsAt" /> and <paramref name="lastWritten" />, starting buffer is the fileSize in this context</summary>
		/// <param name="startsAt">Specifies the start of the memory area</param>
		/// <param name="lastWritten">Specifies last write operation compiled in the memory</param>
		public void InitializePointers( int startsAt, int lastWritten )
		{
			// The setters check each pointer against the others. While the pointers are being
			// replaced one by one those checks would compare against stale values, so they are
			// suspended until all three are set.
			_isInitializing = true;

			// When the start comes after the head, the head has wrapped, so it is placed one
			// iteration ahead of the start. That keeps Start <= LastWritten in pointer order.
			if ( startsAt <= lastWritten )
			{
				Start = new CyclicFilePointer( FileSize, 0, startsAt );
				LastWritten = new CyclicFilePointer( FileSize, 0, lastWritten );
			}
			else
			{
				Start = new CyclicFilePointer( FileSize, 0, startsAt );
				LastWritten = new CyclicFilePointer( FileSize, 1, lastWritten );
			}

			// as we have NOT specified a buffer end, maximum possible buffer is <fileSize> bytes
			BufferEnd = IsSaddle ? Start + ( FileSize - 1 ) : new CyclicFilePointer( FileSize, 0, FileSize - 1 );
			_isInitializing = false;
		}

		/// <summary>Initializes cyclic data tracking system to manage the space between <paramref name="startsAt" />, <paramref name="lastWritten" /> and <paramref name="writeBufferEnd" /></summary>
		/// <param name="startsAt">Specifies the start of the memory area</param>
		/// <param name="lastWritten">Specifies last write operation compiled in the memory</param>
		/// <param name="writeBufferEnd">Specifies max file position cyclic writer can write into (inclusive)</param>
		/// <exception cref="ArgumentException">Theese parameters will not allow a consistent start as file must have enough space to save at least one bytes after the file buffer ending</exception>
		public void InitializePointers( int startsAt, int lastWritten, int writeBufferEnd )
		{
			_isInitializing = true;

			// Only three orderings are accepted: all in order, only the buffer end wrapped, or
			// both head and buffer end wrapped. Any other combination throws.
			if ( ( startsAt <= lastWritten ) && ( lastWritten <= writeBufferEnd ) )
			{
				Start = new CyclicFilePointer( FileSize, 0, startsAt );
				LastWritten = new CyclicFilePointer( FileSize, 0, lastWritten );
				BufferEnd = new CyclicFilePointer( FileSize, 0, writeBufferEnd );
			}
			else if ( ( writeBufferEnd <= startsAt ) && ( startsAt <= lastWritten ) )
			{
				Start = new CyclicFilePointer( FileSize, 0, startsAt );
				LastWritten = new CyclicFilePointer( FileSize, 0, lastWritten );
				BufferEnd = new CyclicFilePointer( FileSize, 1, writeBufferEnd );
			}
			else if ( ( lastWritten <= writeBufferEnd ) && ( writeBufferEnd <= startsAt ) )
			{
				Start = new CyclicFilePointer( FileSize, 0, startsAt );
				LastWritten = new CyclicFilePointer( FileSize, 1, lastWritten );
				BufferEnd = new CyclicFilePointer( FileSize, 1, writeBufferEnd );
			}
			else
			{
				var ex = new ArgumentException( string.Format( INCONSISTENT_INITIALIZATION_PARAMETERS, startsAt, lastWritten, writeBufferEnd ) );
				
				// trace & throw
				Tracer.Trace( TraceLevel.Medium, this, "InitializePointers(Int32 startsAt, Int32 lastWritten, Int32 writeBufferEnd)", new object[] { startsAt, lastWritten, writeBufferEnd }, ex.Message, ex );
				
				throw ex;
			}

			_isInitializing = false;
		}

		/// <summary>Changes the file position where valid data begins</summary>
		/// <param name="newPosition">The position in file where valid data is starting</param>
		public void SetStartAt( int newPosition )
		{
			// Checks are suspended here too, so the new start is not validated against
			// LastWritten. The start keeps its current iteration.
			_isInitializing = true;
			
			Start = new CyclicFilePointer( Start.FileSize, Start.Iteration, newPosition );
			// The buffer end is recomputed from the new start, so moving the start also moves the
			// writable limit.
			SetMaximumBuffer();

			_isInitializing = false;
		}

		/// <summary>Returns how much bytes can be written without cycling to the head of the file</summary>
		/// <param name="length">The length of the data to be written in file</param>
		/// <returns>The greater amount of bytes which can be written without cycling</returns>
		/// <remarks>Data must be written in batches without cycling or allowed wasted space logic will fail</remarks>
		public int WritableSpaceToSaddle( int length )
		{
			// data can be written ontothe end of file with no cycling until <1,0> pointer exists meaning a saddle situation exists
			if ( NextWrite.Iteration > LastWritten.Iteration )
				return 0;

			// This returns the bytes left before the physical file end, capped by length. With
			// FileSize 100, NextWrite at 90 and length 30, the result is 10.
			return Math.Min( length, FileSize - NextWrite.Pointer );
		}

		void SetMaximumBuffer()
		{
			// If the start is still inside the first block, the buffer may run straight to the
			// file end.
			if ( Start.Pointer < CyclicFileHandler.BlockSize )
			{
				BufferEnd = Start.ToFileEnd();
			}
			else
			{
				// on append operations we shrink available space by only one byte avoiding filling space and so loosing start pointer
				BufferEnd = ( Start.ToBlockBase( CyclicFileHandler.BlockSize ) + ( FileSize - 1 ) ).ToBlockEnd( CyclicFileHandler.BlockSize );
			}
		}
		
		#endregion Methods
	}
}
