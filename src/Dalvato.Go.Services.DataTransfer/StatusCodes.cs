/*
 * Internal single-byte status codes, held apart from the command codes.
 */
namespace Dalvato.Go.Services.DataTransfer
{
    internal static class StatusCodes
    {    
        public const byte RealTimeRequestTooClose = 0x01;
        public const byte CodeFilterDoesNotMatchAnyResource = 0x02;
        public const byte InvalidFilter = 0x03;
        public const byte CodeSystemError = 0x011;
    }
}
