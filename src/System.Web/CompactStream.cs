/*
 * Wraps a file or network stream behind a 102400-byte buffer and offers reads by byte count, by
 * line, by tag, by boundary and by decoded character block. Every read goes through ReloadBuffer,
 * which refills only once the buffer is used up, so _bufferPosition and _bytesRead together mark
 * the unread part. EndOfStream compares position to length for files. For network streams it polls
 * through TheCompactNetworkStream, which must be set first, and then checks DataAvailable.
 */
using System.Collections.Generic;
using System.Threading;
using Dalvato.Go.Trace;

namespace System.Web
{
	public class CompactStream : IO.Stream
	{
		private const int SIZE_OF_BUFFER = 102400;

		private const int STARTING_OLD_BITE = 0;

		private const int TAG_STARTING_SIZE = 128;

		private const int CR = 13;
		private const int LF = 10;
		private const int LT = 60;
		private const int GT = 62;

		private const int READ_BLOCK_SLEEP_TIME = 100;
		private const int READ_BLOCK_INACTIVITY_TIMEOUT_IN_MILLISECONDS = 5000;
		private const int READ_BLOCK_INACTIVITY_STEPS = 50;

		/// <summary>
		/// Result of comparing the queued bytes with a boundary. Yes is a full match, Maybe is a
		/// proper prefix so far, NoButLastMaybe is a mismatch whose last byte could start the
		/// boundary, and NotAtAll is a plain mismatch.
		/// </summary>
		private enum Corresponding
		{
			Yes,
			NotAtAll,
			NoButLastMaybe,
			Maybe
		}

		private readonly IO.Stream _baseStream;
		private readonly byte[] _buffer;
		public readonly bool IsFile;

		private readonly IO.MemoryStream _arrayBuilder = new IO.MemoryStream();
		private readonly Text.StringBuilder _lineBuilder = new Text.StringBuilder();
		private readonly Text.Decoder _decoder = Text.Encoding.UTF8.GetDecoder();

		private int _bufferPosition;
		private int _bytesRead;
		/// <summary>
		/// SetLength stores value + _bytesRead - _bufferPosition, and Length subtracts those same
		/// terms, so Length reads back exactly the value last set. ReloadBuffer then subtracts each
		/// chunk it reads.
		/// </summary>
		private long _length;
		private static int _endOfStreamSleepTimeout;

		static CompactStream()
		{
			EndOfStreamSleepTimeout = 1000;
		}

		public CompactStream(IO.Stream baseStream)
		{
			_baseStream = baseStream;
			// The test is for the exact type, so a FileStream subclass takes the network path in
			// EndOfStream.
			IsFile = baseStream.GetType() == typeof (IO.FileStream);
			_buffer = new byte[SIZE_OF_BUFFER];
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override long Length
		{
			get { return _length - _bytesRead + _bufferPosition; }
		}

		public override long Position
		{
			// This is the offset within the current buffer, not within the whole stream.
			get { return _bufferPosition; }
			set { throw new NotImplementedException(); }
		}

		public bool EndOfStream
		{
			get
			{
				// End is reported only once the buffer is drained. The network branch casts the
				// base stream to NetworkStream, and the poll before it can block for up to a
				// second.
				if (_bufferPosition >= _bytesRead)
					if (IsFile)
						return _baseStream.Position >= _baseStream.Length;
					else
					{
						TheCompactNetworkStream.PollSocket();
						return !((Net.Sockets.NetworkStream)_baseStream).DataAvailable;
					}
				
				return false;
			}
		}

		private CompactNetworkStream _compactNetworkStream;

		public CompactNetworkStream TheCompactNetworkStream
		{
			get { return _compactNetworkStream; }
			set { _compactNetworkStream = value; }
		}

		public string Name
		{
			get { return (IsFile ? ((IO.FileStream) _baseStream).Name : string.Empty); }
		}

		public override void Flush()
		{
			throw new NotImplementedException();
		}

		public override void SetLength(long value)
		{
			_length = value + _bytesRead - _bufferPosition;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// read starts at offset, so read - offset is the number of bytes copied. For example,
			// asking for 10 bytes with 4 left in the buffer copies 4, refills, then copies 6.
			int read = offset;

			while (!EndOfStream && count > 0)
			{
				ReloadBuffer();

				while (_bufferPosition < _bytesRead && count-- > 0)
					buffer[read++] = _buffer[_bufferPosition++];
			}
			return read - offset;
		}

		public override long Seek(long offset, IO.SeekOrigin origin)
		{
			switch (origin)
			{
				case IO.SeekOrigin.Begin:
					throw new NotImplementedException();
				case IO.SeekOrigin.Current:
					// A target inside the current buffer only moves the pointer, and the return
					// value is buffer-relative. Otherwise _bufferPosition is reset to 0 first, so
					// the base stream is moved by offset minus _bytesRead.
					int possible_offset = _bufferPosition + (int)offset;
					if (possible_offset < 0 || possible_offset > _bytesRead)
					{
						_bufferPosition = 0;
						Int64 newOffset = _baseStream.Seek((offset - (_bytesRead + _bufferPosition)), IO.SeekOrigin.Current);
						return newOffset;
					}
					_bufferPosition = possible_offset;
					return possible_offset;

				case IO.SeekOrigin.End:
					throw new NotImplementedException();
				default:
					throw new NotImplementedException();
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Bytes are gathered across refills until a CR or LF, and the whole line is then decoded
		/// as UTF-8, so a multi-byte character split between chunks still decodes correctly. The
		/// result is null only at end of stream with nothing gathered.
		/// </summary>
		public string ReadLine()
		{
			_arrayBuilder.SetLength(0);

			while (true)
			{
				int read;

				// ReloadBuffer returns the current position, so scanning starts at the first
				// unread byte.
				read = ReloadBuffer();
				
				if (_bytesRead == 0) return _arrayBuilder.Length > 0 ? Text.Encoding.UTF8.GetString(_arrayBuilder.GetBuffer(), 0, (int)_arrayBuilder.Length) : null;

				// The scan stops just past the first CR or LF, or at the end of the buffered data.
				while (read < _bytesRead && _buffer[read++] != CR && _buffer[read - 1] != LF) 
					;
				// scorre fino a trovare un fine linea

				if (read > 0 && read <= _buffer.Length)
				{
					// When the last scanned byte is a terminator, the line ends there and the
					// terminator is left out of the result.
					byte b = _buffer[read - 1];
					if ((b == CR) || (b == LF))
					{
						_arrayBuilder.Write(_buffer, _bufferPosition, read - _bufferPosition - 1);
						_bufferPosition = read;
						// A CR followed by LF is consumed as a single break, refilling first if
						// the LF is in the next chunk. For example, "ab\r\ncd" returns "ab" and
						// leaves the position on 'c'.
						if ((b == CR) && (ReloadBuffer() < _bytesRead) && (_buffer[_bufferPosition] == LF))
						{
							_bufferPosition++;
						}
						return Text.Encoding.UTF8.GetString(_arrayBuilder.GetBuffer(), 0, (int)_arrayBuilder.Length);
					}
				}

				// No terminator was found in this chunk, so everything is kept and the loop
				// refills.
				_arrayBuilder.Write(_buffer, _bufferPosition, read - _bufferPosition);
				_bufferPosition = read;
			}
		}

		/// <summary>
		/// Bytes are appended until '&gt;', and the text from the first '&lt;' onward is returned,
		/// so " x &lt;a b&gt;" gives "&lt;a b&gt;". Each byte is cast to char on its own, so
		/// multi-byte UTF-8 is not decoded. At end of stream, whatever was gathered is returned.
		/// </summary>
		public string ReadTag()
		{

			_lineBuilder.Length = 0;

			while (!EndOfStream)
			{
				ReloadBuffer();

				while (_bufferPosition < _bytesRead)
				{
					byte b = _buffer[_bufferPosition++];

					_lineBuilder.Append((char)b);
					if (b == GT)
					{
						string tag = _lineBuilder.ToString();

						if (tag.IndexOf("<") >= 0)
						{
							tag = tag.Substring(tag.IndexOf("<"));
						}

						return tag;
					}
				}
			}

			return _lineBuilder.ToString();
		}

		/// <summary>
		/// The base stream is read only when every buffered byte is consumed. An IOException counts
		/// as zero bytes read, and the return value is the current position.
		/// </summary>
		private int ReloadBuffer()
		{
			if (_bufferPosition == _bytesRead)
			{
                try
                {
                    _bytesRead = _baseStream.Read(_buffer, 0, SIZE_OF_BUFFER);
                }
                catch (IO.IOException)
                {
                    _bytesRead = 0; // Mimic EOF
                }
                _length -= _bytesRead;
				_bufferPosition = 0;
			}

            return _bufferPosition;
		}

		/// <summary>
		/// Counts matching leading bytes. With boundary "--ab", buffer "x--ac" and start 1, the
		/// result is 3.
		/// </summary>
		private static int PrefixCompare(byte[] boundary, byte[] buffer, int start)
		{
			int count = 0;
			while (start + count < buffer.Length && count < boundary.Length && buffer[start + count] == boundary[count])
			{
				count++;
			}

			return count;
		}

		/// <summary>
		/// With boundary "--b": "-" and "--" give Maybe, "--b" gives Yes, and "-x" gives NotAtAll.
		/// "---" gives NoButLastMaybe, because its last '-' could begin a new match.
		/// </summary>
		private static Corresponding Correspond(Queue<byte> queue, byte[] boundary)
		{
			byte[] q = queue.ToArray();
			if (q.Length > boundary.Length)
				return (q[q.Length - 1] == boundary[0] ? Corresponding.NoButLastMaybe : Corresponding.NotAtAll);
			for (int i = 0; i < q.Length; i++)
			{
				if (boundary[i] != q[i])
				{
					return (q[q.Length - 1] == boundary[0] ? Corresponding.NoButLastMaybe : Corresponding.NotAtAll);
				}
			}

			return q.Length == boundary.Length ? Corresponding.Yes : Corresponding.Maybe;		
		}

		/// <summary>
		/// Bytes before the boundary are copied to output, and the boundary bytes are consumed
		/// without being written. If the wait for more data gives up, any bytes held in the queue
		/// are not written. output is rewound at the end, so it must allow setting Position.
		/// </summary>
		public void ReadStream(byte[] boundary, IO.Stream output)
		{
			bool match = false;
			Queue<byte> queue = new Queue<byte>(boundary.Length + 1);

			while (match == false)
			{
				match = WaitEndOfStream();

				if (match == true)
					continue;

				ReloadBuffer();

				// One byte is taken per pass and checked against the boundary through the queue.
				byte b = _buffer[_bufferPosition];
				queue.Enqueue(b);

				switch (Correspond(queue, boundary))
				{
					case Corresponding.NotAtAll:
						byte[] q = queue.ToArray();
						output.Write(q, 0, q.Length);
						queue.Clear();
						break;
					case Corresponding.Maybe:
						break;
					case Corresponding.NoButLastMaybe:
						q = queue.ToArray();
						output.Write(q, 0, q.Length - 1);
						queue.Clear();
						queue.Enqueue(b);
						break;
					case Corresponding.Yes:
						match = true;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

				_bufferPosition++;
			}

			// Start position of stream
			output.Position = 0;
		}

		/// <summary>
		/// Specifies the default timeout waiting for a socket termination
		/// </summary>
		public static int EndOfStreamSleepTimeout 
		{ 
			get { return CompactStream._endOfStreamSleepTimeout; }
			set { CompactStream._endOfStreamSleepTimeout = value; }
		}


		/// <summary>
		/// At end of stream this sleeps EndOfStreamSleepTimeout ms, up to three times, rechecking
		/// after each sleep. It returns true only if the stream is still at its end after all
		/// three, which with the 1000 ms default means about 3 s, plus any time spent polling.
		/// </summary>
		private bool WaitEndOfStream()
		{
			if (EndOfStream)
			{
				int i = 0;
				bool abort = true;

				do
				{
					Thread.Sleep(CompactStream.EndOfStreamSleepTimeout);

					if (EndOfStream == true)
						continue;

					abort = false;
					break;
				} while (++i < 3);

				if (abort == true)
					return true;
			}

			return false;
		}

		/// <summary>
		/// _decoder keeps state between calls, so a multi-byte character split across chunks is
		/// completed later. charCount is reduced by bytes consumed rather than chars produced,
		/// while the return value counts chars decoded. Idle passes sleep 100 ms, and the 51st idle
		/// pass in a row gives up, so about 5 s in total.
		/// </summary>
		public int ReadBlock(char[] chars, int charIndex, int charCount)
		{
			int read = 0;
			int inactivitySteps = 0;
			while (charCount > 0)
			{
				ReloadBuffer();
				int byteCount = Math.Min(charCount, _bytesRead - _bufferPosition);
				var charsDecoded = _decoder.GetChars(_buffer,
												   _bufferPosition,
                                                   byteCount,
                                                   chars, charIndex);

				if (byteCount != 0)
				{
					_bufferPosition += byteCount;
					charIndex += charsDecoded;
					charCount -= byteCount;
					read += charsDecoded;
					inactivitySteps = 0;
				}
				else
				{
					// No data to read
					inactivitySteps++;
					if (inactivitySteps > READ_BLOCK_INACTIVITY_STEPS)
					{
						Tracer.Trace(TraceScope.Connection, "Infinite loop in CompactStream.ReadBlock detected. Forcing loop exit");
						break;
					}
					Thread.Sleep(READ_BLOCK_SLEEP_TIME);
				}
			}
			return read;
		}
	}
}
