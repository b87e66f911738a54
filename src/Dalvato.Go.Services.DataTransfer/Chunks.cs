namespace Dalvato.Go.Services.DataTransfer
{
    using System;

    /// <summary>
	/// Representation of any chunk.
	/// </summary>
	public abstract class Chunk
	{
		/// <summary>
		/// XML data contained in the chunk.
		/// </summary>
		public string Data;
		/// <summary>
		/// Identifier of the chunked data.
		/// </summary>
		public int Id;
		/// <summary>
		/// Whether the chunk is the last.
		/// </summary>
		public bool IsLastChunk;
	}

	/// <summary>
	/// Dedicated chunk class to carry feedback.
	/// </summary>
	public sealed class FeedbackChunk : Chunk {}

	/// <summary>
	/// Dedicated chunk class to carry transferred data.
	/// </summary>
	public sealed class DataTransferChunk : Chunk
	{
		/// <summary>
		/// End date and time of the data.
		/// </summary>
		public DateTime End;

		/// <summary>
		/// Beginning date and time of the data.
		/// </summary>
		public DateTime Start;

		/// <summary>
		/// Representation of no remaining data.
		/// </summary>
		public static DataTransferChunk Void => new DataTransferChunk {Data = null, IsLastChunk = true};
	}
}
