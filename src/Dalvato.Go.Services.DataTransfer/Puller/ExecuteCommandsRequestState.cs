
/*
 * Sends its request under the ExecuteCommandsRequest code; DataRequestState parses and collects
 * the chunk replies.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ExecuteCommandsRequestState : DataRequestState
    {
        public ExecuteCommandsRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        protected override byte CommandCode => CommandCodes.ExecuteCommandsRequest;
    }
}
