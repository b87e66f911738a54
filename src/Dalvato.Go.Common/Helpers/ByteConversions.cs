/*
 * Static helpers for byte arrays: comparison, right-aligned copying, concatenation, splitting, and
 * conversion between UInt32 and raw or ASCII-hex bytes in either byte order. GetStart and
 * RemoveStart both go through Split. The hex routines pair ToASCIIHexDigit with
 * StringConversions.FromASCIIHexDigit.
 */
using Dalvato.Go.Common.DataTypes;
using System;
using System.Linq;

namespace Dalvato.Go.Common.Helpers
{
    public static class ByteConversions
    {
        public static bool Compare(byte[] first, byte[] second)
        {
            // Two null arrays count as different.
            if (first == null || second == null)
                return false;

            if (first.Length != second.Length)
                return false;

            return !(first.Where((t, i) => t != second[i])).Any();
        }

        public static bool Fill(byte[] target, byte[] source)
        {
            if (target == null || source == null)
                return false;

            // Copies backward from the right ends, so source ends up right-aligned. A target of 4
            // bytes and source {1,2} give {0,0,1,2}. If source is longer, only its last
            // target.Length bytes fit, and the method returns false.
            var targetLength = target.Length;
            var sourceLength = source.Length;
            while (targetLength > 0)
            {
                targetLength--;
                if (sourceLength > 0)
                {
                    sourceLength--;
                    target[targetLength] = source[sourceLength];
                }
                else
                    target[targetLength] = 0;
            }

            if (sourceLength > 0)
                return false;

            return true;
        }

        public static byte[] FromUInt32(UInt32 value, int size, Endianness endianness)
        {
            if (size < 1)
                return null;

            byte[] result = new byte[size];
            // Little-endian writes the low byte at index 0, and big-endian mirrors the index to
            // size-1-i. For example, 0x1234 with size 3 and BigEndian gives {0x00,0x12,0x34}. High
            // bytes beyond size are dropped, and sizes over 4 add zero bytes. Any value other than
            // BigEndian is treated as little-endian.
            int step = 1;
            int ridx = 0;
            if (endianness == Endianness.BigEndian)
            {
                step = -1;
                ridx = result.Length - 1;
            }
            for (int i = 0; i < size; i++)
            {
                result[i * step + ridx] = (byte)(value & 0xff);
                value >>= 8;
            }
            return result;
        }

        public static byte[] FromUInt32(UInt32 value, Endianness endianness)
        {
            var testValue = value;
            var size = 0;
            // Finds the smallest byte count that holds value, at least 1. So 0 gives one zero byte
            // and 0x1234 gives 2 bytes.
            do
            {
                size++;
                testValue >>= 8;
            } while (testValue != 0);

            return FromUInt32(value, size, endianness);
        }

        public static byte[] FromUInt32ToASCIIHexBytes(UInt32 value)
        {
            var testValue = value;
            var size = 0;
            // Counts hex digits (at least 1), then fills them from the right with uppercase
            // digits. For example, 255 gives the ASCII bytes of "FF" and 0 gives "0".
            do
            {
                size++;
                testValue /= 16;
            } while (testValue > 0);

            byte[] result = new byte[size];
            testValue = value;
            do
            {
                size--;
                char? asciiHexDigit = ToASCIIHexDigit(testValue % 16);
                result[size] = Convert.ToByte(asciiHexDigit);
                testValue /= 16;
            } while (testValue > 0);
            return result;
        }

        public static byte[] GetStart(byte[] array, int n)
        {
            return Split(array, n).FirstItem;
        }

        public static byte[] Merge(params byte[][] arrays)
        {
            int totalSize = 0;
            for (int idx = 0; idx < arrays.Length; idx++)
                totalSize += arrays[idx].Length;
            byte[] mergedArray = new byte[totalSize];
            int offset = 0;
            for (int idx = 0; idx < arrays.Length; idx++)
            {
                arrays[idx].CopyTo(mergedArray, offset);
                offset += arrays[idx].Length;
            }

            return mergedArray;
        }

        public static byte[] RemoveStart(byte[] array, int n)
        {
            return Split(array, n).SecondItem;
        }

        public static UInt32 ToUInt32(byte[] array, Endianness endianness)
        {
            UInt32 result = 0;
            int step = 1;
            int ridx = 0;
            // Big-endian reads the array front to back and little-endian back to front.
            // {0x12,0x34} gives 0x1234 big-endian and 0x3412 little-endian. With more than 4 bytes
            // only the last 4 read remain, and an empty array gives 0.
            if (endianness == Endianness.LittleEndian)
            {
                step = -1;
                ridx = array.Length - 1;
            }
            for (int i = 0; i < array.Length; i++)
            {
                result <<= 8;
                result += array[i * step + ridx];
            }
            return result;
        }

        public static UInt32? ToUInt32FromASCIIHexBytes(byte[] bytes)
        {
            UInt32 result = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                UInt32? asciiHexDigit = StringConversions.FromASCIIHexDigit((char)bytes[i]);
                // Any byte that is not a hex digit makes the whole result null. An empty array
                // gives 0, and more than 8 digits lose their leading ones.
                if (asciiHexDigit == null)
                    return null;
                result <<= 4;
                result += (UInt32)asciiHexDigit;
            }
            return result;
        }

        private static Pair<byte[], byte[]> Split(byte[] array, int n)
        {
            // n must lie between 0 and array.Length, or one allocation gets a negative size and
            // throws.
            byte[] head = new byte[n];
            byte[] tail = new byte[array.Length - n];
            for (int i = 0; i < array.Length; i++)
            {
                if (i < n)
                    head[i] = array[i];
                else
                    tail[i - n] = array[i];
            }

            return new Pair<byte[], byte[]>(head, tail);
        }

        private static char? ToASCIIHexDigit(uint value)
        {
            if (value > 0xf)
                return null;
            return (char)((value < 0xa) ? (value + '0') : (value - 0xa + 'A'));
        }
    }
}
