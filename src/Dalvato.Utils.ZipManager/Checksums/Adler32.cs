using System;


namespace Dalvato.Utils.ZipManager.Checksums
{
	/// <summary>
	/// Keeps two sums modulo BASE packed in one uint: s1 in the low 16 bits, s2 in the high 16
	/// bits.
	/// </summary>
	public sealed class Adler32 : IChecksum
	{
		private static readonly uint BASE = 65521u; // largest prime smaller than 65536

		private uint checksum;

		/// <summary>
		/// Returns the Adler32 data checksum computed so far.
		/// </summary>
		public long Value {
			get {
				return (long)checksum;
			}
		}

		/// <summary>
		/// Creates a new instance of the <code>Adler32</code> class.
		/// The checksum starts off with a value of 1.
		/// </summary>
		public Adler32() {
			Reset();
		}
		
		/// <summary>
		/// Resets the Adler32 checksum to the initial value.
		/// </summary>
		public void Reset()
		{
			checksum = 1;
		}

		/// <summary>
		/// Updates the checksum with the byte b.
		/// </summary>
		/// <param name="bval">
		/// the data value to add. The high byte of the int is ignored.
		/// </param>
		public void Update(int bval)
		{
			uint s1 = checksum & 0xFFFF;
			uint s2 = checksum >> 16;
			// From the initial value 1, adding byte 97 gives s1 = 98 and s2 = 98, so checksum = 98
			// * 65536 + 98 = 6422626.
			s1 = (s1 + ((uint)bval & 0xFF)) % BASE;
			s2 = (s1 + s2) % BASE;
			checksum = (s2 << 16) + s1;
		}

		/// <summary>
		/// Updates the checksum with the bytes taken from the array.
		/// </summary>
		/// <param name="buffer">
		/// buffer an array of bytes
		/// </param>
		public void Update(byte[] buffer) {
			Update(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Adds the byte array to the data checksum.
		/// </summary>
		/// <param name="buf">
		/// the buffer which contains the data
		/// </param>
		/// <param name="off">
		/// the offset in the buffer where the data starts
		/// </param>
		/// <param name="len">
		/// the length of the data
		/// </param>
		public void Update(byte[] buf, int off, int len)
		{
			if (buf == null) {
				throw new ArgumentNullException("buf");
			}

			// A zero length is allowed and leaves the checksum unchanged.
			if (off < 0 || len < 0 || off + len > buf.Length) {
				throw new ArgumentOutOfRangeException();
			}

			uint s1 = checksum & 0xFFFF;
			uint s2 = checksum >> 16;

			while (len > 0) {
				// We can defer the modulo operation:
				// s1 maximally grows from 65521 to 65521 + 255 * 3800
				// s2 maximally grows by 3800 * median(s1) = 2090079800 < 2^31
				int n = 3800;
				if (n > len) {
					n = len;
				}
				len -= n;
				while (--n >= 0) {
					s1 = s1 + (uint)(buf[off++] & 0xFF);
					s2 = s2 + s1;
				}
				// Reducing after each chunk keeps both sums below BASE, so the next chunk starts
				// within the bound stated above.
				s1 %= BASE;
				s2 %= BASE;
			}

			checksum = (s2 << 16) | s1;
		}
	}
}
