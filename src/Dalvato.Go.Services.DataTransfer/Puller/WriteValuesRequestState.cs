/*
 * Sends the request under the WriteValuesRequest code like the other data requests, but expects
 * only an acknowledge back instead of data chunks.
 */
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Common;
using PairSpecializedCommandProcessor = Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>;
using PairSpecializedCommandProcessorList = System.Collections.Generic.List<Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>>;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class WriteValuesRequestState : DataRequestState
    {
        public WriteValuesRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        /// <summary>
        /// Replaces the base list, so DataChunkTransmission is not handled here. Positive and
        /// negative acknowledges alike return to AuthenticatedClient, and nothing reaches the
        /// collector.
        /// </summary>
        protected override PairSpecializedCommandProcessorList GetCommandProcessors()
        {
            return new PairSpecializedCommandProcessorList
                   {
                       new PairSpecializedCommandProcessor(CommandCodes.PositiveAcknowledge, GotAPositiveReply),
                       new PairSpecializedCommandProcessor(CommandCodes.NegativeAcknowledge, GotANegativeReply)
                   };
        }

        protected override byte CommandCode => CommandCodes.WriteValuesRequest;
    }
}
