/*
 * Builds a chunk dispenser from an XML request string.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Pull
{
    public delegate IChunkDispenser<T> DispensingDelegate<out T>(string xmlRequest) where T : Chunk;
}
