using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Conversion
{
    #region Class(es)
    /// <summary>
    /// This helper class has a double purpose:
    /// - it gathers binarization helpers in a place easily accessible
    /// - it prevents pollution of the NET namespace with unnecessary classes
    /// </summary>
    internal static class VarIntHelper
    {
        #region Private attributes
        /// <summary>
        /// Length in bytes of an encoded value, indexed by the upper four bits of its first byte.
        /// </summary>
        private static readonly int[] pattern = { 5, 4, 3, 3, 2, 2, 2, 2,
                                                  1, 1, 1, 1, 1, 1, 1, 1,
        };
        #endregion

        #region Accessors (read-only)
        /// <summary>
        /// Converts a serialized number into an unsigned int.
        /// The memory pointer will automatically advance over the value.
        /// </summary>
        internal static unsafe uint ReadVarUInt32(UnsafeMemoryPointer pointerManager)
        {
            uint result = 0;
            // A null manager or pointer yields 0 and leaves the cursor untouched.
            if ((pointerManager != null) &&
                (pointerManager.Pointer != null))
            {
                // Determine the length of the binarized number
                int length = LengthFromFirstByte(pointerManager.Pointer);

                // Check that the length is within the sequence
                if (length <= pointerManager.Size)
                {
                    // The cursor is only moved after a full read. A length that runs past Size
                    // moves it to the end instead.
                    int* currentPointer = pointerManager.Pointer;

                    // Correct the existing element so as to incorporate the statement of length
                    byte mask = (byte)(0x7F >> (length - 1));
                    // Stripping the flag bits leaves only payload. For 0x41 0x2C, length 2 gives
                    // mask 0x3F, so the first element is 0x01.
                    int currentValue = (*currentPointer) & mask;
                    currentPointer++;
                    // Each further element is shifted in below the previous ones: (0x01 << 8) +
                    // 0x2C = 300.
                    while (--length > 0)
                    {
                        currentValue = currentValue << 8;
                        currentValue = currentValue + (*currentPointer);
                        currentPointer++;
                    }
                    result = (uint)currentValue;

                    // Reset the pointer position
                    pointerManager.Advance(currentPointer);
                }
                else
                {
                    // There is a length discrepancy with the one in the binarization
                    pointerManager.ToEnd();
                }
            }

            //Done
            return result;
        }

        /// <summary>
        /// Converts the specified number into bytes.
        /// </summary>
        internal static byte[] WriteVarUInt32(uint numberToPackage)
        {
            // Instantiate the array of bytes
            int byteCount = GetVarIntLength(numberToPackage);
            // The length flag is the highest bit that fits in the first byte: 0x80 for 1 byte,
            // 0x40 for 2, 0x20 for 3. For 300 (two bytes) the flag is 0x40.
            byte mask = (byte)(0x80 >> (byteCount - 1));
            // Big-endian puts the most significant byte first, so the flag goes into the byte that
            // the reader inspects. 300 gives 0x01 0x2C.
            byte[] serializedNumber = ByteConversions.FromUInt32(numberToPackage, byteCount, Endianness.BigEndian);

            // The first byte contains number length
            serializedNumber[0] += mask;

            //Done
            return serializedNumber;
        }

        /// <summary>
        /// Determines the length of the encoded value for the specified value.
        /// </summary>
        internal static int GetVarIntLength(uint valueToAnalyze)
        {
            // Counts 7-bit groups and never returns less than 1. 0 and 127 give 1, 128 and 300
            // give 2.
            uint calculatedNumber = valueToAnalyze;
            int result = 1;
            while (true)
            {
                calculatedNumber = calculatedNumber >> 7;
                if (calculatedNumber == 0)
                {
                    break;
                }
                result++;
            }
            return result;
        }
        #endregion

        #region Other private member function(s)
        /// <summary>
        /// Determines the length of the encoded value in the specified pointer.
        /// The pointer is NOT automatically advanced.
        /// </summary>
        private static unsafe int LengthFromFirstByte(int* currentPosition)
        {
            // Read the context from the first byte
            int firstByte = *currentPosition;

            // The upper four bits select the length. A first byte with its top bit set gives
            // length 1, and 0x4_ gives 2.
            int firstByteHeader = firstByte >> 4;
            int length = VarIntHelper.pattern[firstByteHeader];

            if ((length == 5) && ((firstByteHeader & 0x0f) != 0))
            {
                throw new Exception("Block size is too long (" + length + " bytes)");
            }

            // Finished
            return length;
        }
        #endregion
    }
    #endregion // Helper class
}
