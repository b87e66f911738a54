/*
 * Frames and unframes remote data-acquisition requests: a two-byte preamble, then a four-byte size
 * that counts those six header bytes plus the payload, then the payload. InnerReceive decodes each
 * received frame, the payload is run through the data-acquisition module's ExecuteRemote, and the
 * result waits in Reply until the sending step encodes and clears it. The public static pair gives
 * outside callers the same framing, with the preamble added on encode.
 */
using System;
using System.Collections.Generic;

using Dalvato.Go.Services.Common;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Services.VirtualLan
{
    public class RemoteDamState : ProtocolState
    {
        /// <summary>
        /// Same two values as VirtualLANProtocol's PROTOCOL_ID and VERSION.
        /// </summary>
        private static readonly byte[] Preamble = { 0x45, 0x01 };

        private const int PositionOfSize = 2;
        /// <summary>
        /// Covers the preamble plus the size field, so it is the whole header length.
        /// </summary>
        private const int SizeOfPreamble = 6;
        private const int SizeOfSize = 4;

        public static byte[] PublicDecode(ChainOfArrays<byte> rx)
        {
            byte[] packet;

            InnerReceive(rx, out packet);

            return packet;
        }

        public static byte[] PublicEncode(byte[] data)
        {
            var encoded = InnerEncode(data);

            encoded.InsertRange(0, new ChainOfArrays<byte>(Preamble));

            return encoded.MergeAll();
        }

        private static ChainOfArrays<byte> InnerEncode(byte[] data)
        {
            ChainOfArrays<byte> encoded = new ChainOfArrays<byte>(data);

            ChainOfArrays<byte> header = new ChainOfArrays<byte>
            {
                NumberToBytes(SizeOfPreamble + data.Length, SizeOfSize)
            };

            encoded.InsertRange(0, header);

            return encoded;
        }
        
        private static Validation InnerReceive(ChainOfArrays<byte> rx, out byte[] fullPacket)
        {
            fullPacket = null;

            byte[] preambleAndSize = Protocol.ExtractBytes(rx, SizeOfPreamble);

            if (preambleAndSize == null)
            {
                return Validation.Unfinished;
            }

            // The size is read from the four bytes that follow the two-byte preamble.
            int size = (int)BytesToNumber(preambleAndSize, PositionOfSize, SizeOfSize);

            // A size below the header length cannot describe any frame, so it is rejected rather
            // than waited on.
            if (size < SizeOfPreamble)
            {
                return Validation.SizeError;
            }

            byte[] packet = Protocol.ExtractBytes(rx, size);

            if (packet == null)
            {
                return Validation.Unfinished;
            }

            // Drops the six header bytes; with a size of 16 this leaves the 10-byte payload.
            byte[] clearedPacket = new byte[packet.Length - SizeOfPreamble];

            Array.Copy(packet, SizeOfPreamble, clearedPacket, 0, clearedPacket.Length);

            fullPacket = clearedPacket;

            return Validation.Finished;
        }
        
        protected override int CrcSize => 0;

        protected override void AddCrc(byte[] bytes)
        {
            
        }

        protected override void SpecializedProcessInterruption()
        {
            
        }

        protected override Validation SpecializedProcessReceived(ChainOfArrays<byte> rx)
        {
            Validation result = InnerReceive(rx, out byte[] packet);

            // The packet is set only when a whole frame was decoded, so partial input runs
            // nothing.
            if (packet != null)
            {
                Reply = TheOneAndOnlyDam.DataAcquisitionModule.ExecuteRemote(packet);

                HasSending = true;
            }

            return result;
        }

        protected override IEnumerable<byte[]> SpecializedProcessSending()
        {
            ChainOfArrays<byte> encoded = null;

            if (Reply != null)
            {
                // Only the size header is added here; unlike PublicEncode, no preamble is
                // prepended.
                encoded = InnerEncode(Reply);
                Reply = null;
            }

            return encoded;
        }

        private byte[] Reply { get; set; }
    }
}
