/*
 * Generic block codec for Base64- and Base32-style encodings, set up by the binary block size, the
 * encoded block size, the bits per character and a character range table. ToBaseXX walks the input
 * one binary block at a time through ToQuartectConversion. FromBaseXX walks encoded input one
 * block at a time through FromQuartectConversion. Both translate single values through
 * _encodingMap, and both return null for the whole message as soon as one block fails. Pad and
 * UnPad only add or remove padding bytes.
 */
using System;

namespace Dalvato.Go.Common.Helpers
{
    public class BaseXXCodec
    {
        #region Contructors
        public BaseXXCodec(
            int binaryBasicBlockSize,
            int encodedBlockSize,
            int processingRightShift,
            int processingMask,
            byte paddingByte,
            byte[][] encodingMap)
        {
            _binaryBasicBlockSize = binaryBasicBlockSize;
            _encodedBlockSize = encodedBlockSize;
            _processingRightShift = processingRightShift;
            _processingMask = processingMask;
            _paddingByte = paddingByte;
            _encodingMap = encodingMap;
        }
        #endregion

        #region Fields

        private readonly int _binaryBasicBlockSize;

        private readonly int _encodedBlockSize;

        /// <summary>
        /// Row i pairs an exclusive upper value bound with the character code of the value range
        /// that starts at row i-1's bound; row 0 only marks value 0. Base64's rows {0,0},{26,65}
        /// thus send values 0–25 to codes 65 onward.
        /// </summary>
        private readonly byte[][] _encodingMap;

        private readonly byte _paddingByte;

        private readonly int _processingMask;

        private readonly int _processingRightShift;
        #endregion

        #region Methods

        public byte[] FromBaseXX(string baseXXMessage)
        {
            byte[] bytesEncodedMessage = StringHelper.CutStringToASCII(baseXXMessage);

            return FromBaseXX(bytesEncodedMessage);
        }

        public byte[] FromBaseXX(byte[] baseXXMessage)
        {
            var depaddedSize = DePaddedSize(baseXXMessage);
            // The output length is the count of non-padding characters scaled by the block ratio.
            // For example, Base64 "TWE=" has 3 such characters, so it decodes to 3*3/4 = 2 bytes.
            byte[] messageBytes = new byte[depaddedSize * _binaryBasicBlockSize / _encodedBlockSize];
            var index = 0;
            var resultIndex = 0;
            while (index < baseXXMessage.Length)
            {
                if (!FromQuartectConversion(messageBytes, resultIndex, baseXXMessage, index))
                {
                    messageBytes = null;
                    break;
                }
                index += _encodedBlockSize;
                resultIndex += _binaryBasicBlockSize;
            }

            return messageBytes;
        }

        public byte[] Pad(byte[] originalBytes)
        {
            // Rounds the length up to a multiple of the encoded block size. With Base32, 6 bytes
            // become 8, the last 2 being padding; an empty input stays empty.
            int paddedSize = ((originalBytes.Length + 
                _encodedBlockSize - 1) / _encodedBlockSize) * _encodedBlockSize;
            byte[] paddedBytes = new byte[paddedSize];
            Array.Copy(originalBytes, paddedBytes, originalBytes.Length);
            for (int i = originalBytes.Length; i < paddedSize; i++)
                paddedBytes[i] = _paddingByte;

            return paddedBytes;
        }

        public byte[] ToBaseXX(byte[] originalBytes)
        {
            byte[] paddedMessageBytes =
                new byte[(originalBytes.Length + _binaryBasicBlockSize - 1) /
                _binaryBasicBlockSize * _encodedBlockSize];
            int index = 0;
            int resultIndex = 0;
            while (index < originalBytes.Length)
            {
                if (!ToQuartectConversion(paddedMessageBytes, resultIndex, originalBytes, index))
                {
                    paddedMessageBytes = null;
                    break;
                }
                index += _binaryBasicBlockSize;
                resultIndex += _encodedBlockSize;
            }

            return paddedMessageBytes;
        }

        public byte[] UnPad(byte[] originalBytes)
        {
            // The count covers every non-padding byte wherever it sits, and that many bytes are
            // copied from the start, so trailing padding is what gets dropped.
            int depaddedSize = DePaddedSize(originalBytes);
            byte[] depaddedBytes = new byte[depaddedSize];
            Array.Copy(originalBytes, depaddedBytes, depaddedSize);

            return depaddedBytes;
        }

        private byte? ConvertByteFromBaseXX(byte myByte)
        {
            // Finds the row whose character range holds myByte, then maps it back to the previous
            // row's starting value. Base64 'a' (97) matches row 2, where side1 is 97, and yields
            // 26 + 97 - 97 = 26. A character outside every range yields null.
            for (int i = 1; i < _encodingMap.Length; i++)
            {
                int interval = _encodingMap[i][0] - _encodingMap[i - 1][0];
                int side1 = _encodingMap[i][1];
                int side2 = side1 + interval;
                if (myByte >= side1 && myByte < side2)
                    return (byte)(_encodingMap[i - 1][0] + myByte - side1);
            }

            return null;
        }

        private byte? ConvertByteToBaseXX(byte myByte)
        {
            // The first row whose bound exceeds myByte names the range, and the previous row gives
            // its start. Base64 value 62 stops at bound 63 and becomes 62 + 43 - 62 = 43 ('+').
            // Row 0 never matches, and values at or past the last bound give null.
            for (int i = 0; i < _encodingMap.Length; i++)
            {
                if (myByte < _encodingMap[i][0])
                    return (byte)(myByte + _encodingMap[i][1] - _encodingMap[i - 1][0]);
            }

            return null;
        }

        private int DePaddedSize(byte[] array)
        {
            int unpaddedSize = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != _paddingByte)
                    unpaddedSize++;
            }
            return unpaddedSize;
        }

        private bool FromQuartectConversion(byte[] targetBuffer, int targetindex,
            byte[] originalBuffer, int originalIndex)
        {
            int thisSize = 0;
            bool found_zero = false;
            long bitsFromBase = 0;
            for (int i = 0; i < _encodedBlockSize; i++)
            {
                // The shift happens before the padding check, so each '=' still occupies its slot
                // as zero bits.
                bitsFromBase <<= _processingRightShift;

                // An encoded message whose length is not a multiple of the block size fails here
                // on its last block.
                if (originalIndex + i >= originalBuffer.Length)
                    return false;
                if (originalBuffer[originalIndex + i] == _paddingByte)
                    found_zero = true;
                else
                {
                    byte? bitsOfBase = ConvertByteFromBaseXX(originalBuffer[originalIndex + i]);

                    // if we find a zero fault crazy combination then we interrupt the process
                    if (found_zero || !bitsOfBase.HasValue)
                        return false;

                    bitsFromBase += (((byte)bitsOfBase) & _processingMask);
                    thisSize++;
                }
            }

            // Converts the character count to whole bytes, e.g. 3 Base64 characters give 3*3/4 =
            // 2.
            thisSize *= _binaryBasicBlockSize;
            thisSize /= _encodedBlockSize;
            if (found_zero)
            {
                // A padded block is accepted only if it ends exactly at the buffer end, i.e. it is
                // the last block. An unpadded block must supply a full binary block.
                if (targetindex + thisSize != targetBuffer.Length)
                {
                    return false;
                }
            }
            else
            {
                if (thisSize != _binaryBasicBlockSize)
                    return false;
            }

            // Bytes come off the low end of the accumulator, last byte first. Positions at or
            // beyond thisSize hold only the leftover bits of the last character, and those must be
            // zero. For "TWE=" the 24 bits are 0x4D6100, so the 0x00 is checked and then 0x61 and
            // 0x4D are written.
            for (int i = _binaryBasicBlockSize - 1; i >= 0; i--)
            {
                byte b = (byte)(bitsFromBase & 0xFF);
                if (i < thisSize)
                    targetBuffer[targetindex + i] = b;
                else
                    if (b != 0)
                        return false;
                bitsFromBase >>= 8;
            }
            return true;
        }

        private bool ToQuartectConversion(byte[] targetBuffer, int targetindex,
            byte[] originalBuffer, int originalIndex)
        {
            long mixedBits = 0;
            int thisSize = 0;
            bool all_right = true;
            // Positions past the end of the input still shift the accumulator, so a short final
            // block is zero-filled on the right.
            for (int i = 0; i < _binaryBasicBlockSize; i++)
            {
                mixedBits <<= 8;
                if (originalIndex + i < originalBuffer.Length)
                {
                    mixedBits += originalBuffer[originalIndex + i];
                    thisSize++;
                }
            }

            if (thisSize > 0)
            {
                // Number of characters that carry data, rounded up. For example, 2 Base64 bytes
                // need 3 characters and 1 Base32 byte needs 2.
                thisSize *= _encodedBlockSize;
                if (thisSize % _binaryBasicBlockSize == 0)
                    thisSize /= _binaryBasicBlockSize;
                else
                {
                    thisSize /= _binaryBasicBlockSize;
                    thisSize++;
                }
            }

            // Characters are produced from the low bits upward and written right to left. The
            // rightmost encodedBlockSize - thisSize slots are overwritten with padding, so "Ma"
            // ends in one '='.
            for (int i = 0; i < _encodedBlockSize; i++)
            {
                byte? otherByte = ConvertByteToBaseXX((byte)(mixedBits & _processingMask));
                if (!otherByte.HasValue)
                {
                    all_right = false;
                    break;
                }
                else
                {
                    if (i < _encodedBlockSize - thisSize)
                        otherByte = _paddingByte;
                    targetBuffer[targetindex + _encodedBlockSize - 1 - i] = (byte)otherByte;
                }
                mixedBits >>= _processingRightShift;
            }

            return all_right;
        }
        #endregion
    }
}
