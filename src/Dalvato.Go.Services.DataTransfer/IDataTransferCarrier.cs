namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// Gives the historical data of a request chunk by chunk, each with the time span it covers.
    /// </summary>
    public interface IDataTransferCarrier : IChunkDispenser<DataTransferChunk>
    {
    }
}
