/*
 * Immutable pair of an offset and a length; ToString prints it as "+offset (length)", for example
 * "+16 (4)".
 */
using System;

namespace Dalvato.Go.Business.Data.Historical
{
    internal struct ChunkInfo
    {
        public readonly int Length;
        public readonly int Offset;

        public ChunkInfo(Int32 offset, Int32 length)
        {
            Offset = offset;
            Length = length;
        }
        public override string ToString()
        {
            return $"+{Offset} ({Length})";
        }
    }
}
