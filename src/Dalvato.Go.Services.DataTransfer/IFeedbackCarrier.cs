namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// Gives the answer to a request (configuration, parameters, commands, values, system info)
    /// chunk by chunk.
    /// </summary>
    public interface IFeedbackCarrier : IChunkDispenser<FeedbackChunk>
    {
    }
}
