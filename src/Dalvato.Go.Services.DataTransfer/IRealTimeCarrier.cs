using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// Interface used to create Simple carrier object for real time data
    /// </summary>
    public interface IRealTimeCarrier : IChunkDispenser<FeedbackChunk>
    {
        /// <summary>
        /// Acquisition state is exposed here, apart from the chunks the carrier dispenses.
        /// </summary>
        bool AreAcquisitionsRunning { get; }
    }
}
