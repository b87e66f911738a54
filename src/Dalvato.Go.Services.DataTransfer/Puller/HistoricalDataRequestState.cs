
/*
 * Uses the HistoricalDataRequest code. With serverDebugMode set, the base constructor schedules no
 * request message and leaves only reply handling.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class HistoricalDataRequestState : DataRequestState
    {
        public HistoricalDataRequestState(AbstractDataPuller puller, DataRequest request, bool serverDebugMode = false)
            : base(puller, request, serverDebugMode)
        {
        }

        protected override byte CommandCode => CommandCodes.HistoricalDataRequest;
    }
}
