/*
 * Data request run through ExecuteCommandsRequestState; the request text, compression choices and
 * collector go unchanged to DataRequest.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ExecuteCommandsRequest : DataRequest
    {
        public ExecuteCommandsRequest(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
            : base(request, zipRequest, zipReply, collector)
        {
        }

        public override ProtocolState GetProtocolState(AbstractDataPuller puller)
        {
            return new ExecuteCommandsRequestState(puller, this);
        }
    }
}
