/*
 * List of arrays treated as one logical sequence. Single items are wrapped in one-element arrays,
 * and FullSize sums the lengths again on every read. MergeAll copies all arrays, in list order,
 * into one new array of that size.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.Helpers
{
    public class ChainOfArrays<T> : List<T[]>
    {
        public ChainOfArrays()
        {
        }

        public ChainOfArrays(T[] initializer)
        {
            Add(initializer);
        }

        public int FullSize
        {
            get
            {
                var size = 0;
                foreach (var t in this)
                    size += t.Length;

                return size;
            }
        }

        public void Add(T singleItem)
        {
            Add(new[] { singleItem });
        }

        public T[] MergeAll()
        {
            var resultArray = new T[FullSize];
            var offset = 0;
            foreach (var sourceArray in this)
            {
                Array.Copy(sourceArray,
                    0, resultArray, offset, sourceArray.Length);
                offset += sourceArray.Length;
            }

            return resultArray;
        }
    }
}
