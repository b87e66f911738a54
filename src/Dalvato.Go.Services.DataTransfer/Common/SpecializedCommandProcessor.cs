/*
 * Handles one command's payload slice and returns the next protocol state.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Common
{
    public delegate ProtocolState SpecializedCommandProcessor(byte[] dataPacket, int startOfData, int sizeOfData);
}
