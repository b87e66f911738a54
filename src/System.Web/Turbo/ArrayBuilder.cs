/*
 * Collects chunks of integers copied from unmanaged buffers and joins them into one string, one
 * character per integer.
 */
using System;
using Dalvato.Go.Common.Helpers;

namespace System.Web.Turbo
{
    public unsafe class ArrayBuilder : ChainOfArrays<int>
    {
        #region PUBLIC METHODS
        /// <summary>
        /// Copies size integers starting at pBuffer into a new array, so the chunk stays valid
        /// after the caller's buffer is gone; the caller must make sure size items are readable
        /// there.
        /// </summary>
        public void Write(int* pBuffer, int size)
        {
            int[] temp = new int[size];
            
            for (int j=0;j<size;j++)
            {
                temp[j] = *pBuffer++; 
            }
            Add(temp);
        }

        public string MergeAsASCIIString()
        {
            // The buffer is sized by FullSize, and chunks are written in enumeration order.
            char[] chars = new char[FullSize];
            int offset = 0;
            fixed (char* pDest = chars)
            {
                char *pTempDest = pDest;
                 
                foreach (int[] item in this)
                {
                    fixed (int* pSource = item)
                    {
                        int *pTempSource = pSource; int len = item.Length;
                        for (int j = 0; j < len; j++)
                        {
                            *(pTempDest) = (char)*pTempSource;
                            pTempDest++; pTempSource++;
                        }
                        offset += len;
                    }
                              
                }
            }
            return new String(chars);
        }

        #endregion
    }
}
