using System.IO;
using System.Text;

namespace Dalvato.Go.Persistence.Common
{
	/// <summary>
	/// This class allows to exchange data with a bounded text file.
	/// </summary>
	public sealed class BoundedFileHandler : ILogFileHandler
	{
		#region Fields

		private string _newLine;
		private FileStream _stream;
		private readonly object _synch = new object();

		#endregion Fields

		#region Constructors

		/// <summary>
		/// It initializes a new instance of the <see cref="BoundedFileHandler"/> class.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="maxSize">The file size limit.</param>
		public BoundedFileHandler (string filePath, int maxSize)
		{
			this.FilePath = filePath;
			this.FileSize = maxSize;
			this.Encoding = Encoding.UTF8;

			//NOTE: If file doesn't exists, initialize it
			if (!File.Exists (filePath)) {
				// Creating and disposing at once leaves an empty file, so the WritableSpace check
				// can read its length before the first write.
				File.Create (filePath).Dispose ();
			}
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// It gets the new line sequence appended by "WriteLine".
		/// </summary>
		private string NewLine
		{
			get
			{
				// Lazily fixed to CRLF; WriteLine always appends these two bytes, which count
				// against the size limit.
				return this._newLine ?? (this._newLine = "\r\n");
			}
		}

		#endregion Properties

		#region ILogFileHandler Members

		/// <summary>
		/// It gets or sets the data encoding to use on I/O operations.
		/// </summary>
		public Encoding Encoding
		{
			get;
			set;
		}

		/// <summary>
		/// It gets a value indicating whether end of bounds was reached.
		/// </summary>
		public bool IsFull
		{
			get;
			private set;
		}

		/// <summary>
		/// It gets or sets the path of log file on disk.
		/// </summary>
		public string FilePath
		{
			get;
			set;
		}

		/// <summary>
		/// It gets the bound size of file.
		/// </summary>
		/// <remarks>
		/// This value cannot change for a log file and it is fixed when the handler instance is built.
		/// </remarks>
		public long FileSize
		{
			get;
			private set;
		}

		/// <summary>
		/// It resets the file, truncating it.
		/// </summary>
		public void Reset()
		{
			lock (this._synch) {
				// Closing the cached stream first releases the handle so File.Create can truncate
				// the file.
				this.Stream = null;
				File.Create (this.FilePath).Dispose ();
				this.Modality = FileMode.Append;
			}
		}

		/// <summary>
		/// It writes on file a chunk of data.
		/// </summary>
		/// <param name="text">The string to write.</param>
		/// <returns>A boolean indicating if the write operation was successful.</returns>
		/// <remarks>
		/// If file limits has been reached, and so "IsFull" returns true, the next write truncates the handled file first, as Reset does.
		/// </remarks>
		public bool Write (string text)
		{
			return this.Write(this.Encoding.GetBytes (text)) > 0;
		}

		/// <summary>
		/// It writes on file a chunk of data.
		/// </summary>
		/// <param name="text">The string to write.</param>
		/// <returns>A boolean indicating if the write operation was successful.</returns>
		/// <remarks>
		/// If file limits has been reached, and so "IsFull" returns true, the next write truncates the handled file first, as Reset does.
		/// </remarks>
		public bool WriteLine (string text)
		{
			return this.Write (this.Encoding.GetBytes (text + this.NewLine)) > 0;
		}

		#endregion ILogFileHandler Members

		private FileMode Modality
		{
			get;
			set;
		}

		private FileStream Stream
		{
			get
			{
				lock (this._synch) {
					// Each open uses Modality: Append, or Truncate for the write that follows a
					// rejected one.
					return this._stream ?? (this._stream = new FileStream (this.FilePath, this.Modality, FileAccess.Write, FileShare.ReadWrite));
				}
			}
			set
			{
				lock (this._synch) {
					try {
						// Flush and close only when a different stream replaces an open one;
						// assigning the same stream or null over null does nothing.
						if (value != this._stream && this._stream != null) {
							this._stream.Flush ();
							this._stream.Close ();
						}
					}
					catch {
					}

					this._stream = value;
				}
			}
		}

		private long WritableSpace
		{
			get
			{
				FileInfo fileInfo = new FileInfo (this.FilePath);
				// Measured on disk each time, so bytes written by other writers sharing the file
				// also reduce the space.
				return this.FileSize - fileInfo.Length;
			}
		}

		private int Write (byte[] bytes)
		{
			lock (this._synch) {
				// The stream is reopened for each write and closed afterwards, so the file length
				// seen by WritableSpace is current.
				this.Stream = null;
				this.Modality = FileMode.Append;

				// A write after the file was reported full clears the flag, truncates the file and
				// goes ahead without a space check.
				if (this.IsFull) {
					this.Modality = FileMode.Truncate;
					this.IsFull = false;
				}
				else if (bytes.Length > this.WritableSpace) {
					this.IsFull = true;
					this.Stream = null;

					return 0;
				}

				try {
					if (this.Stream != null) {
						this.Stream.Write (bytes, 0, bytes.Length);
						this.Stream.Flush ();
					}
				}
				catch (IOException) {
					this.Stream = null;
					return 0;
				}

				this.Stream = null;
				return bytes.Length;
			}
		}
	}
}
