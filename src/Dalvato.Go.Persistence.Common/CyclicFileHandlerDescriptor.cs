using System;
using Dalvato.Go.Common.Exceptions;

namespace Dalvato.Go.Persistence.Common
{
	/// <summary>
	/// It provides a structure that describes a cyclic file in runtime.
	/// </summary>
	public struct CyclicFileHandlerDescriptor
	{
		#region Fields

		/// <summary>
		/// Must match the '|' used by Serialize so that Create can parse its output.
		/// </summary>
		private static readonly char[] Separator = { '|' };
		private int _lastWritten;
		private int _startsAt;
		private int _writeBufferEnd;

		#endregion Fields

		#region Methods

		/// <summary>
		/// It initializes and returns a new instance of <see cref="CyclicFileHandlerDescriptor"/> strucutre providing a serialized representation.
		/// </summary>
		/// <param name="pattern">The serialized representation.</param>
		/// <returns>The described structure.</returns>
		/// <exception cref="PersistenceLayerException">
		///	<paramref name="pattern"/> hasn't the expected structure.
		/// </exception>
		public static CyclicFileHandlerDescriptor Create(string pattern)
		{
			// Exactly three fields are required; empty pieces or non-numeric text make Int32.Parse
			// throw FormatException instead of PersistenceLayerException.
			string[] pieces = pattern.Split (Separator);
			if (pieces.Length == 3)
			{
				Int32 startsAt = Int32.Parse (pieces[0]);
				Int32 lastWritten = Int32.Parse (pieces[1]);
				Int32 writeBufferEnd = Int32.Parse(pieces[2]);

				// Values are not checked against any file size here; the handler constructor
				// validates them.
				return new CyclicFileHandlerDescriptor (startsAt, lastWritten, writeBufferEnd);
			}

			throw new PersistenceLayerException ("CyclicFileHandlerDescriptor.Create(String) - Given string hasn't the expected pattern.", new ArgumentException ());
		}

		#endregion Methods

		#region Constructors

		/// <summary>
		/// It initializes a new instance of <see cref="CyclicFileHandlerDescriptor"/> structure.
		/// </summary>
		/// <param name="startsAt">The byte where the cyclic file begins.</param>
		/// <param name="lastWritten">The byte where the last write operation finished.</param>
		/// <param name="writeBufferEnd">The end of write buffer.</param>
		public CyclicFileHandlerDescriptor(int startsAt, int lastWritten, int writeBufferEnd)
		{
			_startsAt = startsAt;
			_lastWritten = lastWritten;
			_writeBufferEnd = writeBufferEnd;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		///	It gets and sets the byte where the last write operation finished.
		/// </summary>
		public int LastWritten
		{
			get { return _lastWritten; }
			set { _lastWritten = value; }
		}

		/// <summary>
		///	It gets and sets the byte where the cyclic file is supposed to begin.
		/// </summary>
		public int StartsAt
		{
			get { return _startsAt; }
			set { _startsAt = value; }
		}

		/// <summary>
		///	It gets and sets the end of write buffer.
		/// </summary>
		public int WriteBufferEnd
		{
			get { return _writeBufferEnd; }
			set { _writeBufferEnd = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// It serializes the structure.
		/// </summary>
		/// <returns>The serialized representation based on <see cref="Separator"/>.</returns>
		public string Serialize()
		{
			// Order is start, last written, buffer end, the same order Create reads back; e.g.
			// "0|511|1023".
			return String.Format ("{0}|{1}|{2}", this.StartsAt, this.LastWritten, this.WriteBufferEnd);
		}

		#endregion Methods
	}
}
