using System.IO;

namespace Dalvato.Utils.ZipManager.BZip2 {
    /// <summary>
    /// A helper class for <see cref="BZip2InputStream"/> and <see cref="BZip2OutputStream"/>.
    /// </summary>
    public sealed class BZip2 {
        /// <summary>
        /// Decompress the <paramref name="instream">input</paramref> writing
        /// uncompressed data to the <paramref name="outstream">output stream</paramref>
        /// </summary>
        /// <param name="instream">The readable stream containing data to decompress.</param>
        /// <param name="outstream">The output stream to receive the decompressed data.</param>
        public static void Decompress(Stream instream, Stream outstream) {
			// Neither stream is closed here. The output is only flushed, so the caller still owns
			// both streams.
			Stream o = outstream;
			Stream i = instream;
			var bos = new BZip2InputStream(i);
			var b= bos.ReadByte();
			while (b != -1) {
				o.WriteByte((byte)b);
				b= bos.ReadByte();
			}
			o.Flush();
		}

		/// <summary>
		/// Compress the <paramref name="instream">input stream</paramref> sending
		/// result data to <paramref name="outstream">output stream</paramref>
		/// </summary>
        /// <param name="instream">The readable stream containing data to compress.</param>
        /// <param name="outstream">The output stream to receive the decompressed data.</param>
		/// <param name="blockSize">The block size for compression.</param>
        /// <remarks>Both streams are closed on completion</remarks>
        public static void Compress(Stream instream, Stream outstream, int blockSize) {
			Stream o = outstream;
			Stream i = instream;
			// An empty input skips the loop, but the streams are still closed.
			int b = i.ReadByte();
			var bos = new BZip2OutputStream(o, blockSize);
			while (b != -1) {
				bos.WriteByte((byte)b);
				b= i.ReadByte();
			}
			i.Close();
			// Closing the bzip2 stream writes out its last block. Per the remarks, the output
			// stream is closed as well.
			bos.Close();
		}
    }
}
