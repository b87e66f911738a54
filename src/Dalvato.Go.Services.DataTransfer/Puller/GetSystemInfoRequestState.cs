
/*
 * Sends the request under the GetSystemInfoRequest code, reusing DataRequestState's chunk
 * handling.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class GetSystemInfoRequestState : DataRequestState
    {
        public GetSystemInfoRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        protected override byte CommandCode => CommandCodes.GetSystemInfoRequest;
    }
}
