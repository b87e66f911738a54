
/*
 * Internal state that sends under the RealTimeDataRequest code, with DataRequestState's chunk
 * parsing and collection.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    internal class RealTimeDataRequestState : DataRequestState
    {
        public RealTimeDataRequestState (AbstractDataPuller puller, DataRequest request)
            : base(puller, request)
        {
        }

        protected override byte CommandCode => CommandCodes.RealTimeDataRequest;
    }
}
