/*
 * Framing helpers for the Micronet protocol. The checksum is the 16-bit wrapping sum of the data
 * bytes, bit-inverted, and is appended high byte first. PadXX and PurgeXX are inverse escaping
 * steps: PadXX starts the frame with two padding bytes and follows every later padding byte with a
 * zero, while PurgeXX checks that layout and removes the zeros.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Common
{
    public class MicronetHelper
    {
        public const int SIZE_OF_MICRONET_CRC = 2;

        public static ushort ComputeCRC(byte[] inputStream, int length)
        {
            // Fewer than three bytes, or a length beyond the array, gives 0 instead of a checksum.
            if (length < 3 || length > inputStream.Length)
            {
                return 0;
            }

            ushort crc = 0;
            for (int i = 0; i < length; ++i)
            {
                crc += inputStream[i];
            }
            // Example: bytes 01 02 03 sum to 0x0006, inverted to 0xFFF9.
            crc = (ushort) ~crc;

            return crc;
        }

        public static bool CheckCRC(byte[] inputStream, int length)
        {
            if (length < 3 || length > inputStream.Length)
                return false;

            // length includes the two trailing checksum bytes, read high byte first; the sum
            // covers length-2 bytes, so for length 3 or 4 the computed value is 0.
            ushort crc2Add = (ushort)(inputStream[length-2]*256 + inputStream[length-1]);

            return (ComputeCRC(inputStream, length - 2) == crc2Add);
        }

        public static bool addCRC(byte[] inputStream, int length)
        {
            if (length > (inputStream.Length - 2))
                return false;

            ushort crc = ComputeCRC(inputStream, length);
            byte crc1 = (byte)(crc & 0xff);
            byte crc2 = (byte)(crc >> 8);

            // High byte goes first, matching the order CheckCRC reads back.
            inputStream[length] = crc2;
            inputStream[length+1] = crc1;

            return true;
        }

        public static byte[] PurgeXX(byte[] array, int dataLength, byte paddingByteXX)
        {
            // The input must start with two padding bytes, which collapse to one in the output.
            if ((dataLength < 2) || (array.Length < dataLength) || (array[0] != paddingByteXX) || (array[1] != paddingByteXX))
                return null;
            byte[] tmpArray = new byte[dataLength];

            int j = 0;
            tmpArray[j++] = paddingByteXX;
            for (int i = 2; i < dataLength; i++)
            {
                tmpArray[j++] = array[i];
                if (array[i] == paddingByteXX)
                {
                    i++;
                    // A padding byte inside the data must be followed by 0; that zero is skipped.
                    // Anything else, or the data ending there, rejects the frame.
                    if ((i >= dataLength) || (array[i] != 0))
                    {
                        return null;
                    }
                }
            }

            byte[] purgedArray = new byte[j];
            Array.Copy(tmpArray, purgedArray, j);
            return purgedArray;
        }

        /// <summary>
        /// array[0] is replaced by two padding bytes. Example: XX 05 XX 07 becomes XX XX 05 XX 00
        /// 07, and PurgeXX turns that back into XX 05 XX 07.
        /// </summary>
        public static byte[] PadXX(byte[] array, int dataLength, byte paddingByteXX)
        {
            if ((dataLength < 1) || (array.Length < dataLength))
                return null;
            // Twice the length is the worst case, when every byte is a padding byte followed by a
            // zero.
            byte[] tmpArray = new byte[dataLength*2];

            int j = 0;
            tmpArray[j++] = paddingByteXX;
            tmpArray[j++] = paddingByteXX;
            for (int i = 1; i < dataLength; i++)
            {
                tmpArray[j++] = array[i];
                if (array[i] == paddingByteXX)
                {
                    tmpArray[j++] = 0;
                }
            }

            byte[] paddedArray = new byte[j];
            Array.Copy(tmpArray, paddedArray, j);
            return paddedArray;
        }
    }
}
