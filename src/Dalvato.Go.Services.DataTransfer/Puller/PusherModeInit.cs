/*
 * Starting state when the puller listens instead of dialling out. It sets the data transfer
 * protocol up front and waits for the remote side's OpenConnection command. On that command it
 * moves to AuthenticationRequest, so authentication still comes from the puller side.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Common;
using PairSpecializedCommandProcessor = Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>;
using PairSpecializedCommandProcessorList = System.Collections.Generic.List<Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>>;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class PusherModeInit : PullerState
    {
        public PusherModeInit(AbstractDataPuller puller)
            : base(puller)
        {
            SetProtocol(DataTransferProtocol.Protocol);
        }

        protected override PairSpecializedCommandProcessorList GetCommandProcessors()
        {
            return new PairSpecializedCommandProcessorList
                   {
                       new PairSpecializedCommandProcessor(CommandCodes.OpenConnection, InitializeConnection)
                   };
        }

        /// <summary>
        /// The OpenConnection payload is ignored; only the command code matters.
        /// </summary>
        private ProtocolState InitializeConnection(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            return new AuthenticationRequest(Puller);
        }
    }
}
