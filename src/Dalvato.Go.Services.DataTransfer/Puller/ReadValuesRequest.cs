/*
 * Data request run through ReadValuesRequestState; the request text, compression flags and
 * collector go unchanged to DataRequest.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ReadValuesRequest : DataRequest
    {
        public ReadValuesRequest(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
            : base(request, zipRequest, zipReply, collector) { }

        public override ProtocolState GetProtocolState(AbstractDataPuller puller)
        {
            return new ReadValuesRequestState(puller, this);
        }
    }
}
