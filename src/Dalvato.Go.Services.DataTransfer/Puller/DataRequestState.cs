using System;

using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Common;
using PairSpecializedCommandProcessor = Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>;
using PairSpecializedCommandProcessorList = System.Collections.Generic.List<Dalvato.Go.Common.DataTypes.Pair<byte, Dalvato.Go.Services.DataTransfer.Common.SpecializedCommandProcessor>>;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public abstract class DataRequestState : PullerRequestState<DataRequest>
    {
        // chunk id (2) + flags (1) + start time (7) + end time (7)
        private const int ChunkHeaderSize = 2 + 1 + 7 + 7;

        protected DataRequestState(AbstractDataPuller puller, DataRequest request, bool serverDebugMode = false)
            : base(puller, request)
        {
            // If puller is in server debug mode, do not build any request message
            if (serverDebugMode)
                return;

            BuildRequestMessage();
        }

        private void BuildNegativeAcknowledge()
        {
            ScheduleSending(CommandCodes.NegativeAcknowledge);
        }

        private void BuildPositiveAcknowledge()
        {
            ScheduleSending(CommandCodes.PositiveAcknowledge);
        }

        private void BuildRequestMessage()
        {
            var data = Request.Request != null ? System.Text.Encoding.UTF8.GetBytes(Request.Request) : new byte[0];
            byte flags = 0;
            if (Request.ZipRequest)
            // if request is compressed
            {
                // message is compressed
                flags |= FlagCodes.ChunkRequestCompressedFlag;

                // compress request
                data = Compress(data);
            }

            // if chunk must be compressed
            if (Request.ZipReply)
            {
                // reply must be compressed
                flags |= FlagCodes.ChunkDataCompressedFlag;
            }

            // Set compress flags (0x04 and 0x02) as byte 
            var message = (new ChainOfArrays<byte> {new[] {flags}, data}).MergeAll();

            ScheduleSending(CommandCode, message);
        }

        protected ProtocolState DataReceived(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            // Send negative acknowledge if the chunk is too short to hold its header
            if (dataPacket == null || startOfData < 0 || sizeOfData < ChunkHeaderSize
                || startOfData > dataPacket.Length - sizeOfData)
            {
                BuildNegativeAcknowledge();
                return this;
            }

            var pos = startOfData;

            var chunkId = BytesToNumber(dataPacket, pos, 2);
            pos += 2;

            var flags = dataPacket[pos++];

            var timeOfStart = BytesToDateTime(dataPacket, pos);
            pos += 7;

            var timeOfEnd = BytesToDateTime(dataPacket, pos);
            pos += 7;

            var dataFromPos = new byte[startOfData + sizeOfData - pos];
            Array.Copy(dataPacket, pos, dataFromPos, 0, dataFromPos.Length);

            // if chunk is compressed
            if ((flags & FlagCodes.ChunkDataCompressedFlag) == FlagCodes.ChunkDataCompressedFlag)
                dataFromPos = Decompress(dataFromPos);

            // if times are valid and dataFromPos is not null
            if (timeOfStart.HasValue && timeOfEnd.HasValue && dataFromPos != null)
            {
                // get string from DataFromPos[]
                var xml = BytesToString(dataFromPos, 0, out int bytesRead);

                // if this is the last chunk of message
                var isLastChunk = (flags & FlagCodes.ChunkIsLastChunkFlag) == FlagCodes.ChunkIsLastChunkFlag;
                // if string has been correctly converted
                if (xml != null && bytesRead == dataFromPos.Length)
                {
                    // Instantiate new DataTransferChunk 
                    var chunk = new DataTransferChunk
                    {
                        Data = xml,
                        Start = timeOfStart.Value,
                        End = timeOfEnd.Value,
                        Id = (int) chunkId,
                        IsLastChunk = isLastChunk
                    };

                    // Collect chunk
                    Request.Collector.Collect(chunk);
                }

                // if this is the last chunk of message
                if (isLastChunk) return new AuthenticatedClient(Puller, CommandCodes.PositiveAcknowledge);
                // maintain channel open
                BuildPositiveAcknowledge();
            }
            else
            {
                // Send negative acknowledge if times or data are missing
                BuildNegativeAcknowledge();
            }

            return this;
        }

        protected abstract byte CommandCode { get; }

        protected override PairSpecializedCommandProcessorList GetCommandProcessors()
        {
            return new PairSpecializedCommandProcessorList
                   {
                       new PairSpecializedCommandProcessor(CommandCodes.DataChunkTransmission, DataReceived),
                       new PairSpecializedCommandProcessor(CommandCodes.NegativeAcknowledge, GotANegativeReply)
                   };
        }

        protected ProtocolState GotANegativeReply(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            return new AuthenticatedClient(Puller);
        }

        protected ProtocolState GotAPositiveReply(byte[] dataPacket, int startOfData, int sizeOfData)
        {
            return new AuthenticatedClient(Puller);
        }
    }
}
