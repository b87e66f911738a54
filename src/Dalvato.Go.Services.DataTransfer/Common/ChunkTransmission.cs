using System;
using System.Collections.Generic;
using System.Text;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Services.DataTransfer.Pull;
using Dalvato.Go.Services.Common;

namespace Dalvato.Go.Services.DataTransfer.Common
{
    /// <summary>
    /// This class implements the data request answer protocol.
    /// The idea is to set a simple state before request the data state,
    /// Then put that class which will send the answers.
    /// </summary>
    internal sealed class ChunkTransmission<T> : DataTransferState, IDisposable
        where T : Chunk
    {
        #region Member variables

        /// <summary>
        /// True means a final positive acknowledge returns to an authenticated idle state instead
        /// of disconnecting.
        /// </summary>
        private readonly bool _authenticated;
        /// <summary>
        /// Set once the current chunk has been framed and scheduled; cleared after each positive
        /// acknowledge so the next chunk gets built.
        /// </summary>
        private bool _computed;
        private readonly ChunkState _enforcedState;
        private readonly DataTransferCarrierManager<T> _manager;

        #endregion
        #region Constructors

        /// <summary>
        /// Wraps the dispenser in a carrier manager that this instance owns and aborts on dispose.
        /// </summary>
        public ChunkTransmission(IChunkDispenser<T> carrier, ChunkState enforcedState, bool authenticated) : this(new DataTransferCarrierManager<T>(carrier), enforcedState, authenticated)
        {
        }

        private ChunkTransmission(DataTransferCarrierManager<T> manager, ChunkState enforcedState, bool authenticated)
        {
            _manager = manager;
            _enforcedState = enforcedState;
            _authenticated = authenticated;
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Abort receiving/transmitting.
        /// </summary>
        /// <param name="dataPacket">Data.</param>
        /// <param name="startOfData">Data position.</param>
        /// <param name="sizeOfData">Data size.</param>
        /// <returns>Next protocol state.</returns>
        private static ProtocolState Abort(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            // Any abort command ends the session, whatever payload it carries.
            return new Disconnect();
        }

        /// <summary>
        /// Build chunk data for transmission.
        /// </summary>
        /// <param name="chunk">Chunk.</param>
        /// <param name="isCompressed">Whether to compress.</param>
        /// <returns>Chunk data.</returns>
        private static byte[] BuildData(T chunk, bool isCompressed)
        {
            // The chunk text is always sent as UTF-8; compression, when asked, runs on those
            // bytes.
            var data = Encoding.UTF8.GetBytes(chunk.Data);
            if (isCompressed)
            {
                data = Compress(data);
            }
            return data;
        }

        #endregion
        #region Public methods

        public void Dispose()
        {
            _manager.Abort();
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Compute whether sending can happen in the next schedule and create sending data, so that no timeout refresh is done.
        /// </summary>
        public override bool EnforceTimeoutRefresh
        {
            // While no chunk has been framed yet, the timeout refresh is skipped so the first
            // HasSending check can build the data.
            get { return !_computed; }
        }

        /// <summary>
        /// Does the protocol have sending to do?
        /// </summary>
        public override bool HasSending
        {
            get
            {
                // Framing is lazy: the first query after a new chunk builds and schedules it, and
                // later queries reuse that result.
                if (!_computed)
                {
                    _computed = ScheduleChunkSending();
                }
                // False when the manager has no current chunk, so nothing is sent.
                return _computed && base.HasSending;
            }
            set { base.HasSending = value; }
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// Get the command processors list.
        /// </summary>
        /// <returns>Command processors list.</returns>
        protected override List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
        {
            return new List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>>
            {
                new Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>(0x11, PositiveAcknowledge),
                new Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>(0x12, NegativeAcknowledge),
                new Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>(0x22, Abort)
            };
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Manage the negative acknowledge.
        /// </summary>
        /// <param name="dataPacket">Data.</param>
        /// <param name="startOfData">Data position.</param>
        /// <param name="sizeOfData">Data size.</param>
        /// <returns>Next protocol state.</returns>
        private ProtocolState NegativeAcknowledge(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            // Only the sending flag is raised again; the already framed data for the same chunk is
            // resent unchanged.
            ScheduleRetry();
            return this;
        }

        /// <summary>
        /// Manage the positive acknowledge.
        /// </summary>
        /// <param name="dataPacket">Data.</param>
        /// <param name="startOfData">Data position.</param>
        /// <param name="sizeOfData">Data size.</param>
        /// <returns>Next protocol state.</returns>
        private ProtocolState PositiveAcknowledge(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            var chunk = _manager.CurrentChunk;
            if (chunk == null)
            {
                // Tracing only; with no chunk the flow falls through to the end-of-transfer
                // handling below.
                Trace.Tracer.Trace(Trace.TraceScopeExtender.Scope(Trace.TraceLevel.S3, Constants.TraceScopes.Services), "A next chunk request has been sent beyond the last chunk response.");
            }
            if ((chunk != null) && (!chunk.IsLastChunk))
            {
                // Advance before clearing the flag so the next HasSending frames the new chunk,
                // not the acknowledged one.
                _manager.Next();
                _computed = false;
                return this;
            }
            if (_authenticated)
            {
                // Release the dispenser before handing the link back to the idle state.
                _manager.Abort();
                return new AuthenticatedIdle(null);
            }
            return new Disconnect();
        }

        /// <summary>
        /// Schedule sending of a chunk.
        /// </summary>
        /// <returns>Whether a chunk was scheduled.</returns>
        private bool ScheduleChunkSending()
        {
            // No current chunk means nothing to send; HasSending stays false and _computed stays
            // unset, so it is asked again next time.
            if (_manager.CurrentChunk == null)
            {
                return false;
            }
            var chunk = _manager.CurrentChunk;
            // Payload layout: 2-byte chunk id, 1 flag byte, 7-byte start date, 7-byte end date,
            // then the chunk data.
            var data = new ChainOfArrays<byte>
            {
                NumberToBytes(chunk.Id, 2)
            };
            var cmd = (byte)0;
            // Flag bits: 0x01 last chunk, 0x02 compressed reply, 0x08 automatic acquisitions
            // stopped; they can combine, e.g. last and compressed gives 0x03.
            if (chunk.IsLastChunk)
            {
                cmd |= 0x01;
            }
            if ((_enforcedState & ChunkState.IsReplyCompressed) == ChunkState.IsReplyCompressed)
            {
                cmd |= 0x02;
            }
            if ((_enforcedState & ChunkState.AutoAcquisitionsStopped) == ChunkState.AutoAcquisitionsStopped)
            {
                cmd |= 0x08;
            }
            data.Add(new byte[] { cmd });
            var daChunk = chunk as DataTransferChunk;
            if (daChunk != null)
            {
                data.Add(DateToBytes(daChunk.Start));
                data.Add(DateToBytes(daChunk.End));
            }
            else
            {
                // Chunks without a time range carry the current local time as both start and end
                // so the payload layout stays fixed.
                var now = DateTime.Now;
                data.Add(DateToBytes(now));
                data.Add(DateToBytes(now));
            }
            // If compression fails, Compress returns null.
            data.Add(BuildData(chunk, (_enforcedState & ChunkState.IsReplyCompressed) == ChunkState.IsReplyCompressed));
            ScheduleSending(0x21, data.MergeAll());
            return true;
        }

        #endregion
    }
}
