using System;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Common
{
	/// <summary>
	/// It handles the read pointer of a cyclic file.
	/// </summary>
	public sealed class CyclicReader
	{
		#region Fields

		private int _readPointer;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructs a new instance of <see cref="CyclicReader"/>.
		/// </summary>
		/// <param name="writer">The writer whose pointers bound the read operations.</param>
		public CyclicReader(CyclicWriter writer)
		{
			this.Writer = writer;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// It gets and sets the position of read pointer.
		/// </summary>
		public int HeadPointer
		{
			get
			{
				return _readPointer;
			}
			set
			{
				// Only positions inside the written range, or at the next write position, are
				// accepted; a wrapped range accepts both tails.
				if (!this.CanReadAt(value))
				{
					var exception = new ArgumentException ("An attempt to read out of consistent space was made.", "value");
					Tracer.Trace (TraceLevel.Error, this, "set_HeadPointer", new object[] { value }, "An attempt to read out of consistent space was made.", exception);
					throw exception;
				}
				_readPointer = value;
			}
		}

		/// <summary>
		/// It gets the next read pointer according to current read position and cyclic interpretation.
		/// </summary>
		public CyclicFilePointer NextRead
		{
			get
			{
				if(!this.CanReadAt(_readPointer))
				{
					throw new PersistenceLayerException ("CyclicReader.get_NextReader - Reading head was positioned out of consistent space.");
				}

				// A head past the write pointer lies in the previous lap, so its iteration is one
				// lower, letting the subtraction in ToWriteEnd span the wrap.
				int iteration = (Writer.NextWrite.Iteration - (this.HeadPointer > Writer.NextWrite.Pointer ? 1 : 0));

				return new CyclicFilePointer (Writer.FileSize, iteration, this.HeadPointer);
			}
		}

		/// <summary>
		/// It gets the bytes available for read operation starting from current start of file.
		/// </summary>
		public int ToWriteEnd
		{
			get
			{
				return Writer.NextWrite - this.NextRead;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// It checks whether the read pointer is consistent when positioned up to the given position.
		/// </summary>
		/// <param name="position">The position to check.</param>
		/// <returns>A value indicating whether the position can be read.</returns>
		public bool CanReadAt(int position)
		{
			// The next write position is accepted even though nothing is stored there, so the head
			// may rest at the end of the data with zero bytes to read.
			if (position == Writer.NextWrite.Pointer
			    || Writer.IsSaddle && (position >= Writer.Start.Pointer || position <= Writer.LastWritten.Pointer)
			    || !Writer.IsSaddle && (position >= Writer.Start.Pointer && position <= Writer.LastWritten.Pointer))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// It gets the read pointer ahead into file for the given offset.
		/// </summary>
		/// <param name="offset">The number of bytes to move forward.</param>
		public void HeadForward(int offset)
		{
			if (offset > this.ToWriteEnd)
			{
				throw new ArgumentOutOfRangeException ("offset", "Too many bytes to read.");
			}

			// Wraps at the file end: FileSize 100, head 90, offset 15 gives 5.
			this.HeadPointer = (this.HeadPointer + offset)%Writer.FileSize;
		}

		/// <summary>
		/// It gets the maximum readable space to the saddle point according to the cyclic file consistency.
		/// </summary>
		/// <param name="length">The number of bytes to read.</param>
		/// <returns>The number of bytes readable before the end of file.</returns>
		public int ReadableSpaceToSaddle(int length)
		{
			// With no data nothing is readable, so Read gets 0 bytes for the first part.
			return Writer.HasData ? Math.Min (length, Writer.FileSize - this.HeadPointer) : 0;
		}

		#endregion Methods

		#region Properties

		private CyclicWriter Writer
		{
			get;
			set;
		}

		#endregion Properties
	}
}
