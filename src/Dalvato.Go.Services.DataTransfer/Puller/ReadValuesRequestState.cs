/*
 * Sends the request under the ReadValuesRequest code, reusing DataRequestState's chunk handling.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ReadValuesRequestState : DataRequestState
    {
        public ReadValuesRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        protected override byte CommandCode => CommandCodes.ReadValuesRequest;
    }
}
