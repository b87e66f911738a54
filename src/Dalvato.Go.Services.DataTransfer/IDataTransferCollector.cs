using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// Interface used by Collector in DataTranferState to give chunks of info
    /// </summary>
    public interface IDataTransferCollector
    {
        /// <summary>
        /// Every puller DataRequest carries a collector that receives its chunks through this call.
        /// </summary>
        void Collect(DataTransferChunk chunk);
    }
}
