
/*
 * Sends the request under the ReadParametersRequest code, reusing DataRequestState's chunk
 * handling.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ReadParametersRequestState : DataRequestState
    {
        public ReadParametersRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request) { }

        protected override byte CommandCode => CommandCodes.ReadParametersRequest;
    }
}
