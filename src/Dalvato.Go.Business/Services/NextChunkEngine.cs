/*
 * Base class for chunk dispensers. Next asks the subclass for a chunk, numbers the chunks from
 * zero in the order they are handed out, and calls Abort when the subclass returns null or a chunk
 * flagged as last. Abort sets the shared flag and lets subclasses stop running work through
 * StopAndClearRunningProcesses.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Trace;

#endregion

namespace Dalvato.Go.Business.Services {
    [SuppressMessage("ReSharper", "StaticMemberInGenericType")]
    public abstract class NextChunkEngine<T> : IChunkDispenser<T> where T : Chunk {
        private int ChunkCounter { get; set; }

        protected bool NoDataLeftOrOperationAborted { get; set; }

        protected NextChunkEngine() {
            ChunkCounter = 0;
        }

        protected abstract T BuildNextChunk();

        public void Abort() {
            NoDataLeftOrOperationAborted = true;
            StopAndClearRunningProcesses();
        }

        public T Next() {

            Tracer.Trace(ServiceCommon.ServicesFlowScope, this, nameof(Next), null, ">>> Enter");

            // The flag is only traced here, and BuildNextChunk is still called, so the subclass
            // has to honor the flag itself.
            if (NoDataLeftOrOperationAborted) {
                Tracer.Trace(ServiceCommon.ServicesFlowScope, this, nameof(Next), null, "NoDataLeftOrOperationAborted");
            }

            var nextChunk = BuildNextChunk();
            
            // A null chunk ends the sequence, and Abort sets the flag for later calls.
            if (Equals(nextChunk, null)) {
                Tracer.Trace(ServiceCommon.ServicesFlowScope, this, nameof(Next), null, "<<< Exiting: null");
                Abort();
                return null;
            }

            // The Id is taken before the increment, so the first chunk is 0 and the second is 1.
            // The trace shows the count after the increment.
            nextChunk.Id = ChunkCounter;
            ChunkCounter++;

            Tracer.Trace(ServiceCommon.ServicesFlowScope, this, nameof(Next), null, $"Chunk counter set to: {ChunkCounter}");
            if (nextChunk.IsLastChunk) {
                Abort();
                Tracer.Trace(ServiceCommon.ServicesFlowScope, this, nameof(Next), null, $"Was the last chunk. Aborted.");
            }

            Tracer.Trace(ServiceCommon.ServicesFlowScope, this, nameof(Next), null, $"<<< Exiting: {nextChunk}");
            return nextChunk;
        }

        protected virtual void StopAndClearRunningProcesses() {
            // to be overwritten if process to abort can be stopped outside of dispenser threads
        }
    }
}
