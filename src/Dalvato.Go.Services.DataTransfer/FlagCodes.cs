namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// Each flag is a distinct bit, so several can be ORed into one byte.
    /// </summary>
    internal static class FlagCodes
    {     
        // Used in chunk that are returned to client
        public const byte ChunkRequestCompressedFlag = 0x04;
        public const byte ChunkDataCompressedFlag = 0x02;
        public const byte ChunkAcquisitionsAreStopped = 0x08;
        public const byte ChunkIsLastChunkFlag = 0x01;
    }
}
