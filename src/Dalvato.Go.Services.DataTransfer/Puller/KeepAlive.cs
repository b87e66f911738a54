/*
 * State that sends a KeepAlive command with an empty payload and accepts no incoming command. It
 * returns to AuthenticatedClient once the message is no longer pending.
 */
using System.Collections.Generic;

using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Common;
using PairSpecializedCommandProcessorList = System.Collections.Generic.List<Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>>;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class KeepAlive : PullerRequestState<KeepAliveRequest>
    {
        public KeepAlive(AbstractDataPuller puller, KeepAliveRequest request)
            : base(puller, request)
        {
            ScheduleSending(CommandCodes.KeepAlive, new byte[0]);
        }

        protected override PairSpecializedCommandProcessorList GetCommandProcessors()
        {
            return new PairSpecializedCommandProcessorList();
        }

        /// <summary>
        /// Returns null while HasSending shows the message still pending. Afterwards the new
        /// AuthenticatedClient receives this state's session and protocol.
        /// </summary>
        public override ProtocolState Next()
        {
            if (HasSending)
                return null;

            var next = new AuthenticatedClient(Puller);
            next.SetSession(Session);
            next.SetProtocol(Protocol);
            return next;
        }
    }
}
