/*
 * Packs and unpacks bit fields held in byte arrays, where bit i of a field sits at bit (Start + i)
 * % 8, counted from the least significant bit, of byte (Start + i) / 8. SplitMask turns a
 * contiguous mask into a start and a length. Append first moves the other field to bit 0 with
 * ShiftToBase, then writes its bits after this field's last bit. MergeBitFields folds a list
 * through Append.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common
{
    public static class BitConversions
    {
        /// <summary>
        /// Scans all 32 bits from the least significant end and returns {start, length} of the one
        /// run of set bits, or null if a set bit follows a gap; e.g. 0xF0 gives {4, 4}, 0x101 gives
        /// null, 0 gives {0, 0}.
        /// </summary>
        public static uint[] SplitMask(uint mask)
        {
            uint bitmask = 0x01;
            uint bitcount = 0;
            uint startpos = 0;
            uint length = 0;
            bool done = false;
            bool found = false;

            while (bitmask != 0)
            {
                if ((mask & bitmask) != 0)
                {
                    if (done)
                    {
                        return null;
                    }
                    else if (!found)
                    {
                        startpos = bitcount;
                        found = true;
                    }
                    length++;
                }
                else
                {
                    if (found)
                    {
                        done = true;
                    }
                }

                bitmask <<= 1;
                bitcount++;
            }

            return new uint[] { startpos, length };
        }

        /// <summary>
        /// An empty list gives null, and a one-item list returns that same instance rather than a
        /// copy; the result keeps the first field's Start.
        /// </summary>
        public static BitField MergeBitFields(List<BitField> bitfields)
        {
            BitField result = null;
            foreach (BitField bitfield in bitfields)
            {
                if (result == null)
                {
                    result = bitfield;
                }
                else
                {
                    result = result.Append(bitfield);
                }
            }
            return result;
        }
    }

    public class BitField
    {
        public BitField(byte[] data, int start, int size)
        {
            // The field keeps its own copy rather than sharing the caller's array.
            byte[] tmp = new byte[data.Length];
            Array.Copy(data, tmp, data.Length);
            Data = tmp;
            Start = start;
            Size = size;
        }

        public BitField(BitField copy)
            : this(copy.Data, copy.Start, copy.Size)
        {
            ;
        }

        public byte[] Data { get; set; }
        public int Start { get; set; }
        public int Size { get; set; }

        public BitField Append(BitField other)
        {
            // Invariants:
            // Size     is the actual number of bits
            // Start    is preserved in the final consolidated BitField and refers to bits used <= 0..7, irrespective of bit endianess
            // Data     spans a number of bytes > (Start + Size) / 8, it contains redundant information that SHOULD NOT be used

            BitField nBitOther = other.ShiftToBase();

            int finalSize = Size + other.Size;      // Consolidated number of bits
            int startInit = Start + Size;
            int endFinal = Start + finalSize;
            int bitOffset = startInit % 8;
            int bitOffsetCompl = 8 - bitOffset;

            // bitMask keeps this field's bits in the boundary byte; when bitOffset is 0 the shift
            // by 8 yields 0, so the whole byte comes from the other field and nothing spills over.
            byte bitMask = (byte)((byte)0xFF >> bitOffsetCompl);
            byte bitMaskCompl = (byte)~bitMask;

            byte[] data1 = nBitOther.Data;
            int length1 = data1.Length;
            int idx1 = 0;
            int size1 = nBitOther.Size;

            int idxInit = startInit / 8;
            int lengthFinal = (endFinal + 7) / 8;
            byte[] data = new byte[lengthFinal];
            // Requires Data to hold at least (Start + Size + 7) / 8 bytes; e.g. Start 0, Size 3
            // and an other Size of 7 give two result bytes, where byte 0 keeps its low 3 bits plus
            // the other's low 5 bits shifted up by 3, and byte 1 gets the other's remaining 2
            // bits.
            Array.Copy(Data, data, (startInit + 7) / 8);

            while (size1 > 0)
            {
                // Align source to base (Start = 0) bit
                if (size1 < 8)
                {
                    // Clears the unused high bits of the last source byte so they do not leak past
                    // finalSize; data1 is a new array from ShiftToBase, so other is unchanged.
                    byte trim = (byte)((byte)0xFF >> (8 - size1));
                    data1[idx1] = (byte)(trim & data1[idx1]);
                }
                size1 -= 8;

                if (idxInit < lengthFinal)
                {
                    byte b = data1[idx1];
                    b = (byte)(b << (bitOffset));
                    b &= bitMaskCompl;

                    // The += acts as a bitwise OR because the target bits were just cleared, or
                    // are still zero in the new array.
                    data[idxInit] &= (byte)bitMask;
                    data[idxInit] += b;
                }
                idxInit++;

                if (idxInit < lengthFinal)
                {
                    byte b = data1[idx1];
                    b = (byte)(b >> (bitOffsetCompl));
                    b &= bitMask;

                    data[idxInit] += b;
                }

                idx1++;
            }

            return new BitField(data, Start, finalSize);
        }

        /// <summary>
        /// Each output byte joins the source byte shifted down by Start % 8 with the next byte
        /// shifted up; e.g. Start 5, Size 6 gives (d0 &gt;&gt; 5) &amp; 0x07 plus (d1 &lt;&lt; 3)
        /// &amp; 0xF8, trimmed to 0x3F.
        /// </summary>
        public BitField ShiftToBase()
        {
            // Shift to base. Start = 0

            int bitOffset = Start % 8;
            byte bitMask = (byte)((byte)0xFF >> bitOffset);
            int bitOffsetCompl = 8 - bitOffset;
            byte bitMaskCompl = (byte)~bitMask;

            byte[] data1 = Data;
            int length1 = data1.Length;
            int idx1 = Start / 8;
            int size = Size;
            int destIdx = 0;
            byte[] data = new byte[(Size + 7) / 8];

            for (; size > 0; size -= 8)
            {
                // Source bytes past the end of Data count as zero.
                if (idx1 < length1)
                {
                    byte b = data1[idx1];
                    b = (byte)(b >> (bitOffset));
                    b &= bitMask;

                    data[destIdx] += b;
                }

                idx1++;

                if (idx1 < length1 && bitOffset != 0)
                {
                    byte b = data1[idx1];
                    b = (byte)(b << (bitOffsetCompl));
                    b &= bitMaskCompl;

                    data[destIdx] += b;
                }

                if (size < 8)
                {
                    byte trim = (byte)((byte)0xFF >> (8 - size));
                    data[destIdx] = (byte)(trim & data[destIdx]);
                }

                destIdx++;
            }

            return new BitField(data, 0, Size);
        }
    }
}
