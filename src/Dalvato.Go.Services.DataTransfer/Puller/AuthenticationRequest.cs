/*
 * Opens the puller's authentication handshake: the constructor schedules an AuthenticationRequest
 * command with no payload, and the only command this state accepts is AuthenticationChallenge. The
 * challenge bytes are copied out of the received packet into their own array and handed to
 * AuthenticationResponse, which computes and sends the answer.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Common;
using PairSpecializedCommandProcessor = Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>;
using PairSpecializedCommandProcessorList = System.Collections.Generic.List<Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>>;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class AuthenticationRequest : PullerState
    {
        public AuthenticationRequest(AbstractDataPuller puller)
            : base(puller)

        {
            ScheduleSending(CommandCodes.AuthenticationRequest);
        }

        protected override PairSpecializedCommandProcessorList GetCommandProcessors()
        {
            return new PairSpecializedCommandProcessorList
                   {
                       new PairSpecializedCommandProcessor(CommandCodes.AuthenticationChallenge, HandleChallenge)
                   };
        }

        private ProtocolState HandleChallenge(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            var challenge = new byte[sizeOfData];
            // Copies exactly the payload slice, so the challenge does not depend on the packet
            // buffer after this handler returns.
            System.Array.Copy(dataPacket, startOfData, challenge, 0, sizeOfData);

            return new AuthenticationResponse(challenge, Puller);
        }
    }
}
