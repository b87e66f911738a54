/*
 * Combinable bit flags for a chunk's flags byte, using the same bits as FlagCodes.
 */
using System;

namespace Dalvato.Go.Services.DataTransfer.Common
{
    [Flags]
    public enum ChunkState
    {
        None = 0,
        IsLastChunk = 0x01,
        IsReplyCompressed = 0x02,
        IsRequestCompressed = 0x04,
        AutoAcquisitionsStopped = 0x08,
    }
}
