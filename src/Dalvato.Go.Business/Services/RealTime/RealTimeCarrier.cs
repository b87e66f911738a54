namespace Dalvato.Go.Business.Services.RealTime
{
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Services.DataTransfer;

    /// <summary>
    /// The class that responds to the request for a real time data snapshot.
    /// </summary>
    public sealed class RealTimeCarrier : NextChunkEngine<FeedbackChunk>, IRealTimeCarrier
    {
        /// <summary>
        /// Gets a value indicating whether data acquisitions is running.
        /// </summary>
        public bool AreAcquisitionsRunning
        {
            // Reads the global setting on every call, so the value is current at the moment it is
            // asked for.
            get { return GenericSettings.AcquisitionsRunning; }
        }
        
        /// <summary>
        /// Builds the last chunk of data relative to this sequence of chunks. Do not dispense the chunk; simply construct it.
        /// </summary>
        /// <remarks>
        /// This method can return null to indicate that it is not possible to send a response to a request; for example, in case of 
        /// a malformed request.
        /// </remarks>
        protected override FeedbackChunk BuildNextChunk()
        {
            FeedbackChunk chunk = new FeedbackChunk();
            // A single chunk carries the whole snapshot built from the current filter.
            chunk.Data = RealTimeService.GetData();
            chunk.IsLastChunk = true;
            return chunk;
        }

        /// <summary>
        /// Called when a ChunkCessation occurs; the implemention must stop and clear all running processes.
        /// </summary>
        protected override void StopAndClearRunningProcesses()
        {
            // do nothing.
        }
    }
}
