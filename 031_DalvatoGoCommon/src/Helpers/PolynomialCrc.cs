using System;
using System.Globalization;
using System.Text;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// What a CRC covers: Full is the whole buffer before the CRC's own four bytes.
    /// </summary>
    public enum CrcMode
    {
        Full,
    }

    /// <summary>
    /// Table-driven 32-bit CRC over a reflected polynomial (0xEDB88320 with initial value 0xFFFFFFFF is
    /// the common CRC-32); the result is complemented. Also stamps and checks the CRC tail of text files
    /// such as the SQL scripts.
    /// </summary>
    public class PolynomialCrc
    {
        /// <summary>Starts the tail line: a SQL comment, then the CRC of the text before it in 8 hex digits.</summary>
        private const string TailMarker = "\r\n--CRC:";
        private const int SizeOfCrc = 4;
        private static readonly PolynomialCrc TextCrc = new PolynomialCrc(0xEDB88320, 0xFFFFFFFF);

        private readonly uint[] _table = new uint[256];
        private readonly uint _initialValue;

        public PolynomialCrc(uint polynomial, uint initialValue)
        {
            _initialValue = initialValue;
            for (uint i = 0; i < _table.Length; i++)
            {
                uint value = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? (value >> 1) ^ polynomial : value >> 1;
                }
                _table[i] = value;
            }
        }

        public uint Compute32bit(byte[] buffer, int offset, int count)
        {
            uint crc = _initialValue;
            for (int i = offset; i < offset + count; i++)
            {
                crc = (crc >> 8) ^ _table[(crc ^ buffer[i]) & 0xFF];
            }
            return ~crc;
        }

        /// <summary>
        /// Writes the CRC of the first length - 4 bytes into the last four (low byte first).
        /// </summary>
        public void ComputeAndAdd32bit(byte[] buffer, int length, CrcMode mode)
        {
            uint crc = Compute32bit(buffer, 0, length - SizeOfCrc);
            for (int i = 0; i < SizeOfCrc; i++)
            {
                buffer[length - SizeOfCrc + i] = (byte)(crc >> (8 * i));
            }
        }

        /// <summary>
        /// True when the last four of length bytes hold the CRC of the bytes before them.
        /// </summary>
        public bool Verify32Bit(byte[] buffer, int length, CrcMode mode)
        {
            uint crc = Compute32bit(buffer, 0, length - SizeOfCrc);
            uint stored = 0;
            for (int i = 0; i < SizeOfCrc; i++)
            {
                stored |= (uint)buffer[length - SizeOfCrc + i] << (8 * i);
            }
            return stored == crc;
        }

        /// <summary>
        /// The text with its CRC tail line added.
        /// </summary>
        public static string AppendCrcTail(string text)
        {
            return text + TailMarker + TextCrc.ComputeText(text).ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when the text ends with a tail whose CRC matches the text before it; the text is then
        /// left without its tail. Otherwise the text is unchanged.
        /// </summary>
        public static bool VerifyAndChopCrcTail(ref string text)
        {
            int position = text.LastIndexOf(TailMarker, StringComparison.Ordinal);
            if (position < 0) return false;
            uint crc;
            if (!uint.TryParse(text.Substring(position + TailMarker.Length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out crc)) return false;
            string body = text.Substring(0, position);
            if (TextCrc.ComputeText(body) != crc) return false;
            text = body;
            return true;
        }

        private uint ComputeText(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Compute32bit(bytes, 0, bytes.Length);
        }
    }
}
