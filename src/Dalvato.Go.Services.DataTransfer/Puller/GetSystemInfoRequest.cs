/*
 * Data request run through GetSystemInfoRequestState; the request text, compression flags and
 * collector pass straight to DataRequest.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class GetSystemInfoRequest : DataRequest
    {
        public GetSystemInfoRequest(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
            : base(request, zipRequest, zipReply, collector)
        {
        }

        public override ProtocolState GetProtocolState(AbstractDataPuller puller)
        {
            return new GetSystemInfoRequestState(puller, this);
        }
    }
}
