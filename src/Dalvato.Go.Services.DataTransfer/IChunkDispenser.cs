/*
 * Chunk source read one chunk at a time through Next; covariant in T.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer
{
    public interface IChunkDispenser<out T> where T : Chunk
    {
        T Next();
        void Abort();
    }
}
