
/*
 * Sends the request under the RealTimeConfigure code, reusing DataRequestState's chunk handling.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class SetRealTimeConfigurationRequestState : DataRequestState
    {
        public SetRealTimeConfigurationRequestState(AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        protected override byte CommandCode => CommandCodes.RealTimeConfigure;
    }
}
