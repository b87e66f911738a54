/*
 * Real-time configuration request whose reply is never compressed. It runs through
 * SetRealTimeConfigurationRequestState, and the request text, request compression and collector go
 * to DataRequest.
 */
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class SetRealTimeConfigurationRequest : DataRequest
    {
        public SetRealTimeConfigurationRequest(string request, bool zipRequest, IDataTransferCollector collector)
            : base(request, zipRequest, false, collector)
        {
        }

        public override ProtocolState GetProtocolState(AbstractDataPuller puller)
        {
            return new SetRealTimeConfigurationRequestState(puller, this);
        }
    }
}
