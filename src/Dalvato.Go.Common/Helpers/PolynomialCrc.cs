using System;
using System.Text;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Which bytes of a packet the CRC covers; Full means all of them but the CRC itself.
    /// </summary>
    public enum CrcMode
    {
        Full
    }

    /// <summary>
    /// A reflected 32-bit CRC with a given polynomial and start value; the result is inverted, so
    /// (0xEDB88320, 0xFFFFFFFF) gives the usual CRC-32. Packets carry the CRC in their last four
    /// bytes, lowest byte first. Texts carry it as a last line "--CRC32:XXXXXXXX", computed over the
    /// UTF-8 bytes of the text before it.
    /// </summary>
    public sealed class PolynomialCrc
    {
        private const string TextTailPrefix = "\r\n--CRC32:";
        private const int SizeOfCrc = 4;

        private static readonly PolynomialCrc Crc32 = new PolynomialCrc(0xEDB88320, 0xFFFFFFFF);

        private readonly uint[] _table = new uint[256];
        private readonly uint _initial;

        public PolynomialCrc(uint polynomial, uint initial)
        {
            _initial = initial;
            for (uint index = 0; index < 256; index++)
            {
                uint value = index;
                for (int bit = 0; bit < 8; bit++)
                    value = (value & 1) != 0 ? (value >> 1) ^ polynomial : value >> 1;
                _table[index] = value;
            }
        }

        public uint Compute32bit(byte[] bytes, int offset, int count)
        {
            uint crc = _initial;
            for (int index = offset; index < offset + count; index++)
                crc = (crc >> 8) ^ _table[(crc ^ bytes[index]) & 0xFF];
            return ~crc;
        }

        /// <summary>
        /// Writes the CRC of the first <paramref name="length"/> - 4 bytes into the last four.
        /// </summary>
        public void ComputeAndAdd32bit(byte[] bytes, int length, CrcMode mode)
        {
            uint crc = Compute32bit(bytes, 0, length - SizeOfCrc);
            for (int index = 0; index < SizeOfCrc; index++)
                bytes[length - SizeOfCrc + index] = (byte)(crc >> (8 * index));
        }

        /// <summary>
        /// True if the last four of the first <paramref name="length"/> bytes hold the CRC of the
        /// bytes before them.
        /// </summary>
        public bool Verify32Bit(byte[] bytes, int length, CrcMode mode)
        {
            if (bytes == null || length < SizeOfCrc || length > bytes.Length)
                return false;
            uint crc = Compute32bit(bytes, 0, length - SizeOfCrc);
            for (int index = 0; index < SizeOfCrc; index++)
            {
                if (bytes[length - SizeOfCrc + index] != (byte)(crc >> (8 * index)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The text with its CRC line appended.
        /// </summary>
        public static string AppendCrcTail(string text)
        {
            return text + TextTailPrefix + TextCrc(text).ToString("X8");
        }

        /// <summary>
        /// Checks the CRC line at the end of the text and, if it is right, removes it.
        /// </summary>
        /// <returns>False, leaving the text as it is, if the line is missing or wrong.</returns>
        public static bool VerifyAndChopCrcTail(ref string text)
        {
            if (text == null)
                return false;
            string trimmed = text.TrimEnd('\r', '\n', ' ', '\t');
            int tail = trimmed.LastIndexOf(TextTailPrefix, StringComparison.Ordinal);
            if (tail < 0 || trimmed.Length - tail - TextTailPrefix.Length != 8)
                return false;
            string body = trimmed.Substring(0, tail);
            if (!uint.TryParse(trimmed.Substring(tail + TextTailPrefix.Length), System.Globalization.NumberStyles.HexNumber, null, out uint crc)
                || crc != TextCrc(body))
                return false;
            text = body;
            return true;
        }

        private static uint TextCrc(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Crc32.Compute32bit(bytes, 0, bytes.Length);
        }
    }
}
