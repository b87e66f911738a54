using System;
using System.IO;
using System.Text;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Common
{
	/// <summary>
	/// This class allows to handle cyclic file.
	/// </summary>
	public class CyclicFileHandler
	{
		#region Fields

		private const string BINARY_FILE_HANDLER_ALLOCATION_ERROR = "Problems arose while allocating file space.";
		private const string BINARY_FILE_HANDLER_END_OF_CYCLIC_FILE_REACHED = "An attempt to read beyond the logical end of a cyclic file was made.";
		private const string BINARY_FILE_HANDLER_FILE_CYCLIC_POINTER_INCONSISTENT_FILE_SIZE = "Passed pointers are higher than passed file size.";
		private const string BINARY_FILE_HANDLER_FILE_OPENING_ERROR = "Problem arose while opening passed file.";
		private const string BINARY_FILE_HANDLER_LESS_THAN_EXPECTED_BYTES_FOUND = "Less bytes than the expected number were loaded from cyclic file (loaded {0} out of {1} bytes).";
		private const string BINARY_FILE_HANDLER_MORE_THAN_EXPECTED_BYTES_FOUND = "More bytes than the expected number were loaded from cyclic file (loaded {0} out of {1} bytes).";
		/// <summary>
		/// Shared by all instances; changing it affects space freeing and formatting of every
		/// handler.
		/// </summary>
		private static int _blockSize = 1024;
		private static readonly string CONSTRUCTOR_NAME_BY_STRING_INT32 = typeof (CyclicFileHandler).Name + "(String fileName, Int32 fileSize)";
		private static readonly string CONSTRUCTOR_NAME_BY_STRING_INT32_INT32 = typeof (CyclicFileHandler).Name + "(String fileName, Int32 startsAt, Int32 lastWritten)";
		private static readonly string CONSTRUCTOR_NAME_BY_STRING_INT32_INT32_INT32 = typeof (CyclicFileHandler).Name + "(String fileName, Int32 startsAt, Int32 lastWritten, Int32 bufferEnd)";
		private const string METHOD_NAME_READ_BY_INT32 = "Read(Int32 length)";
		private Func<int> _calculateNewStart;
		private CyclicReader _cyclicReader;
		private CyclicWriter _cyclicWriter;

		#endregion Fields

		#region Properties

		/// <summary>
		/// It gets and sets the number of bytes that must be freed while allocating space.
		/// </summary>
		public static int BlockSize
		{
			get
			{
				return _blockSize;
			}
			set
			{
				// Non-positive values fall back to 1024 instead of throwing, so the block size
				// stays at least 1.
				if (value <= 0)
				{
					value = 1024;
				}
				_blockSize = value;
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// It initializes a new instance of the  <see cref = "CyclicFileHandler" /> class that creates a cyclic file of an arbitrary size.
		/// </summary>
		/// <param name = "fileSize">The file's size.</param>
		/// <param name = "fileName">The file name.</param>
		/// <exception cref = "ArgumentNullException">"fileName" is null.</exception>
		/// <exception cref = "ApplicationException">The file space could not be allocated.</exception>
		public CyclicFileHandler(int fileSize, string fileName)
		{
			this.Initialize();

			this.FilePath = fileName;
			// Setting the writer also builds a new reader bound to it, so both must exist before
			// FileSize or any pointer is used.
			this.CyclicWriter = new CyclicWriter(fileSize);

			// The file is recreated and zero-filled in full, so any existing content at this path
			// is lost.
			if (!CreateFile (this.FilePath, this.FileSize))
			{
				ApplicationException exception = new ApplicationException (BINARY_FILE_HANDLER_ALLOCATION_ERROR);
				Tracer.Trace (TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32, new object[] { fileName, fileSize }, BINARY_FILE_HANDLER_ALLOCATION_ERROR, exception);
				throw exception;
			}
		}

		/// <summary>
		/// It initializes a new instance of the <see cref = "CyclicFileHandler" /> class which wrapes an existing file.
		/// </summary>
		/// <param name = "fileName">The file's name.</param>
		/// <param name = "startsAt">The byte where the cyclic file is supposed to begin.</param>
		/// <param name = "lastWritten">The byte where the next write operation on this cyclic file is supposed to start from.</param>
		/// <exception cref = "ApplicationException">The file could not be opened, is empty, or <paramref name = "startsAt" /> or <paramref name = "lastWritten" /> are not lower than the file size.</exception>
		public CyclicFileHandler(string fileName, int startsAt, int lastWritten)
		{
			this.Initialize();

			try
			{
				// The logical size is taken from the existing file's length, so the file must
				// already have its final size.
				this.CyclicWriter = new CyclicWriter(FileSystemHelper.GetFileSize(fileName));
			}
			catch (Exception ex)
			{
				Exception exception = new ApplicationException (BINARY_FILE_HANDLER_ALLOCATION_ERROR, ex);
				Tracer.Trace (TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32_INT32, new object[] { fileName, startsAt, lastWritten }, BINARY_FILE_HANDLER_ALLOCATION_ERROR, exception);
				throw exception;
			}

			if (this.FileSize <= 0)
			{
				Exception exception = new ApplicationException (BINARY_FILE_HANDLER_FILE_OPENING_ERROR);
				Tracer.Trace (TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32_INT32, new object[] { fileName, startsAt, lastWritten, this.CyclicWriter }, BINARY_FILE_HANDLER_FILE_OPENING_ERROR, exception);
				throw exception;
			}

			// Pointers equal to the file size are rejected as well, since valid positions run from
			// 0 to FileSize - 1.
			if (startsAt >= this.FileSize || lastWritten >= this.FileSize)
			{
				Exception exception = new ApplicationException (BINARY_FILE_HANDLER_FILE_CYCLIC_POINTER_INCONSISTENT_FILE_SIZE);
				Tracer.Trace (TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32_INT32, new object[] { fileName, startsAt, lastWritten, this.CyclicWriter }, BINARY_FILE_HANDLER_FILE_CYCLIC_POINTER_INCONSISTENT_FILE_SIZE, exception);
				throw exception;
			}

			this.FilePath = fileName;
			this.CyclicWriter.InitializePointers (startsAt, lastWritten);
		}

		/// <summary>
		/// It initializes a new instance of the <see cref = "CyclicFileHandler" /> class which wrapes an existing file.
		/// </summary>
		/// <param name = "fileName">The file's name.</param>
		/// <param name = "startsAt">The byte where the cyclic file is supposed to begin.</param>
		/// <param name = "lastWritten">The byte where the next write operation on this cyclic file is supposed to start from.</param>
		/// <param name = "bufferEnd">The end of the write buffer.</param>
		/// <exception cref = "ApplicationException">The file could not be opened, is empty, or <paramref name = "startsAt" />, <paramref name = "lastWritten" /> or <paramref name = "bufferEnd" /> are not lower than the file size.</exception>
		public CyclicFileHandler(string fileName, int startsAt, int lastWritten, int bufferEnd)
		{
			this.Initialize();

			try
			{
				this.CyclicWriter = new CyclicWriter(FileSystemHelper.GetFileSize(fileName));
			}
			catch (Exception ex)
			{
				Exception exception = new ApplicationException (BINARY_FILE_HANDLER_ALLOCATION_ERROR, ex);
				Tracer.Trace (TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32_INT32_INT32, new object[] { fileName, startsAt, lastWritten, bufferEnd }, BINARY_FILE_HANDLER_ALLOCATION_ERROR, exception);
				throw exception;
			}

			if (this.FileSize <= 0)
			{
				Exception exception = new ApplicationException (BINARY_FILE_HANDLER_FILE_OPENING_ERROR);
				Tracer.Trace (TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32_INT32_INT32, new object[] { fileName, startsAt, lastWritten, bufferEnd, this.CyclicWriter }, BINARY_FILE_HANDLER_FILE_OPENING_ERROR, exception);
				throw exception;
			}

			if (startsAt >= this.FileSize || lastWritten >= this.FileSize || bufferEnd >= this.FileSize)
			{
				Exception exception = new ApplicationException (BINARY_FILE_HANDLER_FILE_CYCLIC_POINTER_INCONSISTENT_FILE_SIZE);
				Tracer.Trace(TraceLevel.Error, this, CONSTRUCTOR_NAME_BY_STRING_INT32_INT32_INT32, new object[] { fileName, startsAt, lastWritten, bufferEnd, this.CyclicWriter }, BINARY_FILE_HANDLER_FILE_CYCLIC_POINTER_INCONSISTENT_FILE_SIZE, exception);
				throw exception;
			}

			this.FilePath = fileName;
			this.CyclicWriter.InitializePointers(startsAt, lastWritten, bufferEnd);
		}

		/// <summary>
		/// It initializes a new instance of the <see cref = "CyclicFileHandler" /> class which wrapes an existing file.
		/// </summary>
		/// <param name = "fileName">The file's name.</param>
		/// <param name = "descriptor">The pointers value to which start reading and writing are supposed to.</param>
		public CyclicFileHandler(string fileName, CyclicFileHandlerDescriptor descriptor)
			: this (fileName, descriptor.StartsAt, descriptor.LastWritten, descriptor.WriteBufferEnd)
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// It gets and sets the delegate used to calculate the new start of file while allocating space.
		/// </summary>
		public Func<int> CalculateNewStart
		{
			get
			{
				//NOTE: Set the default method to move start of file cyclically of "BlockSize" bytes.
				return _calculateNewStart ?? (_calculateNewStart = () =>
												                   {
												                   	CyclicFilePointer calculated = this.CyclicWriter.Start.ToNextBlockBase(BlockSize);
												                   	return calculated.Pointer;
												                   });
			}
			set
			{
				_calculateNewStart = value;
			}
		}

		/// <summary>
		/// It gets and sets the byte where read operation is supposed to start from.
		/// </summary>
		/// <exception cref = "ArgumentException">Passed value is not consistent to file size.</exception>
		public int CurrentRead
		{
			get
			{
				// Setting this validates the position against the writer's pointers and throws
				// ArgumentException when it falls outside the written range.
				return this.CyclicReader.HeadPointer;
			}
			set
			{
				this.CyclicReader.HeadPointer = value;
			}
		}

		/// <summary>
		/// It gets the byte where the cyclic file currently begins.
		/// </summary>
		public int CurrentStart
		{
			get
			{
				return this.CyclicWriter.Start.Pointer;
			}
		}

		/// <summary>
		/// It gets the pointers configuration to provide a possibilty to restart writing with the same settings.
		/// </summary>
		public CyclicFileHandlerDescriptor Descriptor
		{
			get
			{
				return new CyclicFileHandlerDescriptor(this.CyclicWriter.Start.Pointer, this.CyclicWriter.LastWritten.Pointer, this.CyclicWriter.BufferEnd.Pointer);
			}
		}

		/// <summary>
		/// It gets and sets the data encoding to use on I/O operations.
		/// </summary>
		public Encoding Encoding
		{
			get;
			set;
		}

		/// <summary>
		/// It gets the path into hardware where the cyclic file is located.
		/// </summary>
		public string FilePath
		{
			get;
			protected set;
		}

		/// <summary>
		/// It gets the size of file.
		/// </summary>
		public long FileSize
		{
			get
			{
				return this.CyclicWriter.FileSize;
			}
		}

		/// <summary>
		/// It gets a value indicating whether file contains data.
		/// </summary>
		/// <remarks>
		/// If file is empty, any read operation will execute an empty array and 0 bytes will be ever read.
		/// </remarks>
		public bool HasData
		{
			get
			{
				return this.CyclicWriter.HasData;
			}
		}

		/// <summary>
		/// It gets the byte where last write operation finished to.
		/// </summary>
		/// <remarks>
		/// If file has no data, the value returned is -1;
		/// </remarks>
		public int LastWritten
		{
			get
			{
				return this.CyclicWriter.LastWritten.Pointer;
			}
		}

		/// <summary>
		/// It gets the number of bytes available for read operation starting from current start of file.
		/// </summary>
		public int MaximumReadableBytes
		{
			get
			{
				return this.CyclicReader.ToWriteEnd;
			}
		}

		/// <summary>
		/// It gets the byte where next write operation is supposed to start from.
		/// </summary>
		public int NextWrite
		{
			get
			{
				return this.CyclicWriter.NextWrite.Pointer;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// It returns a value indicating whether a read operation can be executed into a file of a passed length.
		/// </summary>
		/// <param name="length">The number of bytes to read.</param>
		/// <returns>A value indicating whether an operation is allowed.</returns>
		public bool CanRead(int length)
		{
			return length <= this.CyclicReader.ToWriteEnd;
		}

		/// <summary>
		/// It reads from the cyclic file a number of bytes.
		/// </summary>
		/// <param name="length">The number of bytes to read.</param>
		/// <returns>An array of bytes with the data read.</returns>
		/// <remarks>
		/// If calling this method in logic is made too that more bytes than the maximum readable ones should be read, the operation will raise an exception.
		/// <br/>
		/// If "length" is 0, the returned array is empty.
		/// </remarks>
		public byte[] Read(int length)
		{
			// Locking on the instance serialises reads with writes and space allocation on the
			// same handler.
			lock (this)
			{
				if (length == 0)
				{
					return new byte[] { };
				}

				byte[] result = new byte[length];

				using (FileStream stream = new FileStream (this.FilePath, FileMode.Open))
				using (BinaryReader binaryReader = new BinaryReader (stream, this.Encoding))
				{
					int totalBytes = 0;

					// Checked before any byte is read, so an oversized request leaves the read
					// pointer unchanged.
					if (length > this.CyclicReader.ToWriteEnd)
					{
						Exception exception = new ApplicationException (BINARY_FILE_HANDLER_END_OF_CYCLIC_FILE_REACHED);
						Tracer.Trace (TraceLevel.Error, this, METHOD_NAME_READ_BY_INT32, new object[] { length }, BINARY_FILE_HANDLER_END_OF_CYCLIC_FILE_REACHED, exception);
						throw exception;
					}

					binaryReader.BaseStream.Seek (this.CyclicReader.HeadPointer, SeekOrigin.Begin);
					// A read that crosses the physical end is split: e.g. FileSize 100, head 90,
					// length 30 gives 10 bytes from offset 90, then 20 from offset 0.
					int firstBlock = this.CyclicReader.ReadableSpaceToSaddle(length);
					int secondBlock = length - firstBlock;
					binaryReader.Read (result, 0, firstBlock);
					this.CyclicReader.HeadForward(firstBlock);
					totalBytes += firstBlock;

					if (secondBlock > 0)
					{
						binaryReader.BaseStream.Seek (0, SeekOrigin.Begin);
						binaryReader.Read (result, firstBlock, secondBlock);
						this.CyclicReader.HeadForward(secondBlock);
						totalBytes += secondBlock;
					}

					// BinaryReader.Read return values are ignored, so totalBytes counts requested
					// bytes and the short and long branches below are reached only if the counting
					// changes.
					if (totalBytes == length)
					{
						return result;
					}
					string message;
					if (totalBytes < length)
					{
						message = String.Format (BINARY_FILE_HANDLER_LESS_THAN_EXPECTED_BYTES_FOUND, totalBytes, length);
						Exception exception = new ApplicationException (message);
						Tracer.Trace (TraceLevel.Error, this, METHOD_NAME_READ_BY_INT32, new object[] { length }, message, exception);
						byte[] trimmedResult = new byte[totalBytes];
						for (int i = 0; i < trimmedResult.Length; i++)
						{
							trimmedResult[i] = result[i];
						}
						return trimmedResult;
					}
					message = String.Format (BINARY_FILE_HANDLER_MORE_THAN_EXPECTED_BYTES_FOUND, totalBytes, length);
					Exception ex = new ApplicationException (message);
					Tracer.Trace (TraceLevel.Error, this, METHOD_NAME_READ_BY_INT32, new object[] { length }, message, ex);
					return result;
				}
			}
		}

		/// <summary>
		/// It writes into the cyclic file data from the given array of bytes.
		/// </summary>
		/// <param name="bytes">An array of bytes representing the data to write into file.</param>
		/// <returns>The number of bytes written into the file.</returns>
		public int Write(byte[] bytes)
		{
			lock (this)
			{
				// Only one allocation is tried; if the freed block still leaves too little room,
				// the write goes ahead anyway.
				if (bytes.Length > this.CyclicWriter.WritableSpace && !this.AllocateSpace())
				{
					return 0;
				}

				using (FileStream stream = new FileStream (this.FilePath, FileMode.Open))
				using (BinaryWriter binaryWriter = new BinaryWriter (stream, this.Encoding))
				{
					int bytesWritten = 0;

					// The write pointer moves only after each part is written, matching the read
					// split at the physical end.
					binaryWriter.Seek (this.CyclicWriter.NextWrite.Pointer, SeekOrigin.Begin);
					int firstBlock = this.CyclicWriter.WritableSpaceToSaddle(bytes.Length);
					int secondBlock = bytes.Length - firstBlock;

					binaryWriter.Write (bytes, 0, firstBlock);
					this.CyclicWriter.HeadForward(firstBlock);
					bytesWritten += firstBlock;

					if (secondBlock > 0)
					{
						binaryWriter.Seek (0, SeekOrigin.Begin);
						binaryWriter.Write (bytes, firstBlock, secondBlock);
						this.CyclicWriter.HeadForward(secondBlock);
						bytesWritten += secondBlock;
					}

					return bytesWritten;
				}
			}
		}

		/// <summary>
		/// It creates and/or formats a stream interpreting it like cyclic file.
		/// </summary>
		/// <param name="fileSize">The consistency limit of file.</param>
		/// <param name="from">The beginning of the space that must be formatted (included).</param>
		/// <param name="to">The end of the space that must be formatted (included).</param>
		/// <param name="stream">The stream to format.</param>
		/// <param name="blockSize">The number of bytes that must be handled during formatting process.</param>
		/// <returns>A value indicating whether the method was successful.</returns>
		public static bool Format(long fileSize, long from, long to, FileStream stream, int blockSize)
		{
			bool result;
			// A wrapped range is formatted as two parts: from the start to the last byte of the
			// file, then from 0 to the end.
			if (from > to)
			{
				result = CyclicFileHandler.Format (fileSize, from, fileSize - 1, stream, blockSize);

				result &= CyclicFileHandler.Format(fileSize, 0, to, stream, blockSize);
			}
			else
			{
				stream.Seek (from, SeekOrigin.Begin);
				// Disposing the writer leaves the passed stream open, so a wrapped format can go
				// on to the second part.
				using (BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII, true))
				{
					// Both bounds are inclusive: from 10 to 19 clears 10 bytes.
					long bytesLeft = to - from + 1;

					// One zero buffer of at most blockSize bytes is reused for every chunk, so
					// memory stays bounded for large files.
					byte[] formattingBlock = new byte[Math.Min(blockSize, bytesLeft)];
					for (int i = 0; i < formattingBlock.Length; i++)
					{
						formattingBlock[i] = 0;
					}

					while (bytesLeft > 0)
					{
						long blockLength = Math.Min(blockSize, bytesLeft);
						writer.Write (formattingBlock, 0, System.Convert.ToInt32 (blockLength));
						bytesLeft -= blockLength;
					}
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// It creates a new file not exceeding a size big passed file system's available logical size.
		/// </summary>
		/// <param name="fileSize">The file size.</param>
		/// <param name="fileName">The file path.</param>
		/// <returns>A value indicating whether the method is successful.</returns>
		protected static bool CreateFile(string fileName, long fileSize)
		{
			using (FileStream fileStream = new FileStream (fileName, FileMode.Create))
			{
				// The whole file, bytes 0 to fileSize - 1, is written as zeros, which fixes the
				// file length on disk.
				return CyclicFileHandler.Format (fileSize, 0, fileSize - 1, fileStream, BlockSize);
			}
		}

		/// <summary>
		/// It allocates space up to block size reinitializing write pointer.
		/// </summary>
		/// <returns>A value indicating whether allocation was completed.</returns>
		protected virtual bool AllocateSpace()
		{
			int calculatedStart = this.CalculateNewStart.Invoke();

			int lastFreeByte = this.CyclicWriter.Start.Pointer;
			// An unchanged start means no space could be freed, so the caller's write is refused.
			if (calculatedStart == lastFreeByte)
			{
				return false;
			}

			// The start moves before the freed range is cleared, so a failed format still leaves
			// the space counted as free.
			this.CyclicWriter.SetStartAt(calculatedStart);

			try
			{
				using (FileStream stream = new FileStream (this.FilePath, FileMode.Open))
				{
					// Clears the old start up to just before the new one, e.g. old 1024 and new
					// 2048 zero bytes 1024 to 2047.
					CyclicFileHandler.Format(this.FileSize, lastFreeByte, calculatedStart - 1, stream, BlockSize);
				}
			}
			catch (ArgumentException)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// It initializes the handler providing an UTF8 encoding.
		/// </summary>
		protected void Initialize()
		{
			this.Encoding = Encoding.UTF8;
		}

		#endregion Methods

		private CyclicReader CyclicReader
		{
			get { return this._cyclicReader; }
		}

		private CyclicWriter CyclicWriter
		{
			get { return this._cyclicWriter; }
			set
			{
				this._cyclicWriter = value;
				if (value != null)
				{
					// The reader keeps a reference to this writer, so it is rebuilt whenever the
					// writer is replaced and its read position returns to the default.
					this._cyclicReader = new CyclicReader(this._cyclicWriter);
				}
			}
		}
	}
}
