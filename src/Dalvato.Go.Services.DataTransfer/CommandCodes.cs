/*
 * Gathers the single-byte command codes of the data transfer protocol in one static class, so the
 * states on both sides dispatch on the same values. The acknowledge codes also get the alias names
 * that the server states reply with.
 */
namespace Dalvato.Go.Services.DataTransfer
{
    public static class CommandCodes
    {
        /// <summary>
        /// Byte width of a chunk id, matching the two bytes DataRequestState reads at the start of
        /// each data chunk.
        /// </summary>
        public const int ChunkIdSize = 2;

        // Client Request
        public const byte AuthenticationRequest = 0x41;
        public const byte AuthenticationChallenge = 0x42;
        public const byte AuthenticationResponse = 0x43;
        public const byte OpenConnection = 0x50;
        public const byte KeepAlive = 0x51;
        public const byte PositiveAcknowledge = 0x11;
        public const byte NegativeAcknowledge = 0x12;
        // The names the server's states reply with.
        public const byte Acknowledge = PositiveAcknowledge;
        public const byte Error = NegativeAcknowledge;
        public const byte ConfigurationRequest = 0x20;
        public const byte DataChunkTransmission = 0x21;
        public const byte DataChunkAbort = 0x22;
        public const byte HistoricalDataRequest = 0x23;
        public const byte RealTimeDataRequest = 0x24;
        public const byte RealTimeConfigure = 0x25;
        public const byte ReadParametersRequest = 0x26;
        public const byte WriteParametersRequest = 0x27;
        public const byte ExecuteCommandsRequest = 0x28;
        public const byte GetSystemInfoRequest = 0x29;
        public const byte UpdateClock = 0x30;
        public const byte ReadValuesRequest = 0x31;
        public const byte WriteValuesRequest = 0x32;
        public const byte ConfigurationChangeRequest = 0x33;

        /// <summary>
        /// A nullable byte cannot be const, so this null value is static readonly instead.
        /// </summary>
        public static readonly byte? NoAcknowledge = null;
    }
}
