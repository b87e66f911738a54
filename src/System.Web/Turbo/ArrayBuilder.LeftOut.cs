using System.Runtime.CompilerServices;
using Dalvato.Go.Common.Helpers;

namespace System.Web.Turbo 
{
    /// <summary>
    /// This class works as a generic chain of integer array.
    /// This way you can have an extensible data source and use directly the int values without using casting.
    /// </summary>
    public class ArrayBuilder : ChainOfArrays<int>
    {
        /// <summary>
        /// Writes the specified size.
        /// </summary>
        /// <param name="pBuffer">The p buffer.</param>
        /// <param name="size">The size.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe void Write(int* pBuffer, int size)
        {
            // Exactly size ints are read from pBuffer, and the caller must make that many
            // readable. A size of zero adds an empty array, and a negative size throws
            // OverflowException.
            int[] buffer = new int[size];
            for (int i = 0; i < size; ++i)
            {
                buffer[i] = *(pBuffer++);
            }
            Add(buffer);
        }

        /// <summary>
        /// Merges as A ASCII string.
        /// </summary>
        /// <returns>The string with the chain of arrrays, assuming ASCII encoding.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe string MergeAsASCIIString()
        {
            char[] chars = new char[FullSize];
            int count = 0;

            fixed (char* pChars = chars)
            {
                char* p = pChars;
                foreach (int[] buffer in this)
                {
                    fixed (int* pBuffer = buffer)
                    {
                        int* pInt = pBuffer;
                        int bufferSize = buffer.Length;

                        // Each int is cut to its low 16 bits without any range check. For example,
                        // 0x10041 becomes 0x0041, 'A'.
                        for (int i = 0; i < bufferSize; ++i)
                        {
                            *(ushort*)(p++) = (ushort)*(pInt++);
                        }

                        count += bufferSize;
                    }
                }
            }

            return new string(chars);
        }
    }
}
