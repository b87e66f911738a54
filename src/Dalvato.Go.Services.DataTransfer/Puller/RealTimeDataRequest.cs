/*
 * Real-time data request with no request text and an uncompressed request, so the message sent is
 * just the flags byte.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class RealTimeDataRequest : DataRequest
    {
        public RealTimeDataRequest(bool zipReply, IDataTransferCollector collector)
            : base(null, false, zipReply, collector)
        {
        }

        public override ProtocolState GetProtocolState(AbstractDataPuller puller)
        {
            return new RealTimeDataRequestState(puller, this);
        }
    }
}
