
/*
 * Sends under the WriteParametersRequest code, reusing DataRequestState's chunk handling.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class WriteParametersRequestState : DataRequestState
    {
        public WriteParametersRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        protected override byte CommandCode => CommandCodes.WriteParametersRequest;
    }
}
