using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;

    /// <summary>
    /// Turns a command into the frame sent on the field bus and a reply frame back into its
    /// data. Cascaded codecs (a smart adapter's transfer command, a padder) wrap the frame in the
    /// order they are added, and unwrap the reply in the reverse order.
    /// </summary>
    public abstract class CommandCodec
    {
        private readonly List<CommandCodec> _cascadedCodecs = new List<CommandCodec>();

        protected CommandCodec(NetworkCoordinates networkCoordinates)
        {
            NetworkCoordinates = networkCoordinates;
        }

        public NetworkCoordinates NetworkCoordinates { get; }

        /// <summary>
        /// The protocol family of the frame, the key of the codec modifiers.
        /// </summary>
        public abstract NetworkProtocol RoutingClass { get; }

        public void AddCascadedCodec(CommandCodec codec)
        {
            _cascadedCodecs.Add(codec);
        }

        /// <summary>
        /// True when both commands are of one kind and address the same data, so one access can
        /// serve both.
        /// </summary>
        public bool IsTheSameCommandType(CommandCodec test)
        {
            return test != null && test.GetType() == GetType() && SpecializedIsTheSameCommandType(test);
        }

        protected abstract bool SpecializedIsTheSameCommandType(CommandCodec test);

        /// <summary>
        /// The whole request frame for the given data (the data written, or none for a read).
        /// </summary>
        public byte[] EncodeRequest(byte[] outgoingDatas)
        {
            byte[] frame = BuildFrame(outgoingDatas ?? new byte[0]);
            foreach (CommandCodec codec in _cascadedCodecs)
            {
                if (frame == null)
                {
                    return null;
                }

                frame = codec.EncodeRequest(frame);
            }

            return frame;
        }

        /// <summary>
        /// The data a reply frame carries, or null when the frame is not a valid reply.
        /// </summary>
        public byte[] DecodeReply(byte[] incomingBytes)
        {
            for (int i = _cascadedCodecs.Count - 1; i >= 0 && incomingBytes != null; i--)
            {
                incomingBytes = _cascadedCodecs[i].DecodeReply(incomingBytes);
            }

            return incomingBytes == null ? null : ParseFrame(incomingBytes);
        }

        protected abstract byte[] BuildFrame(byte[] outgoingDatas);

        protected abstract byte[] ParseFrame(byte[] incomingBytes);
    }

    /// <summary>
    /// A Modbus RTU command: address, function code, data, CRC (low byte first). A reply whose
    /// function code has the exception bit set, or whose CRC is wrong, carries no data.
    /// </summary>
    public abstract class ModBusCommand : CommandCodec
    {
        private const int HEADER_SIZE = 2;
        private const byte EXCEPTION_FLAG = 0x80;

        protected ModBusCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates)
        {
        }

        public override NetworkProtocol RoutingClass => NetworkProtocol.Modbus;

        protected abstract byte CommandCode { get; }

        protected abstract byte[] GetCommandData(byte[] outgoingDatas);

        /// <summary>
        /// The data of a checked reply; idx is the position after the address and function code.
        /// </summary>
        protected abstract byte[] ExtractData(byte[] incomingBytes, int idx);

        protected override byte[] BuildFrame(byte[] outgoingDatas)
        {
            byte[] data = GetCommandData(outgoingDatas);
            if (data == null)
            {
                return null;
            }

            byte[] frame = new byte[HEADER_SIZE + data.Length + ModbusHelper.SIZE_OF_MODBUS_CRC];
            frame[0] = (byte)NetworkCoordinates.TargetAddress;
            frame[1] = CommandCode;
            Array.Copy(data, 0, frame, HEADER_SIZE, data.Length);
            ModbusHelper.AddCRC(frame, HEADER_SIZE + data.Length);
            return frame;
        }

        protected override byte[] ParseFrame(byte[] incomingBytes)
        {
            if (incomingBytes.Length < HEADER_SIZE + ModbusHelper.SIZE_OF_MODBUS_CRC || !ModbusHelper.CheckCRC(incomingBytes, incomingBytes.Length))
            {
                return null;
            }

            if (incomingBytes[0] != (byte)NetworkCoordinates.TargetAddress || incomingBytes[1] != CommandCode || (incomingBytes[1] & EXCEPTION_FLAG) != 0)
            {
                return null;
            }

            return ExtractData(incomingBytes, HEADER_SIZE);
        }
    }

    /// <summary>
    /// A Micronet command: target, sender, length (the bytes after it but the CRC), command code,
    /// data, CRC (high byte first). The reply carries its own reply code.
    /// </summary>
    public abstract class MicronetCommand : CommandCodec
    {
        private const int HEADER_SIZE = 4;
        private const int SIZE_OF_MICRONET_CRC = 2;

        protected MicronetCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates)
        {
        }

        public override NetworkProtocol RoutingClass => NetworkProtocol.Micronet;

        protected abstract byte GetRequestCommandCode();

        protected abstract byte[] GetReplyCommandCode();

        protected abstract byte[] GetCommandData(byte[] outgoingDatas);

        /// <summary>
        /// The data of a checked reply frame (the whole frame, header and CRC included).
        /// </summary>
        protected abstract byte[] ExtractData(byte[] incomingBytes);

        /// <summary>
        /// Codecs that speak to the adapter itself rather than to the device keep their own target.
        /// </summary>
        protected virtual void ByPassTargetAddress()
        {
        }

        private byte SenderAddress => (byte)((NetworkCoordinates as MicronetNetworkCoordinates)?.SenderAddress ?? 0);

        protected override byte[] BuildFrame(byte[] outgoingDatas)
        {
            ByPassTargetAddress();
            byte[] data = GetCommandData(outgoingDatas);
            if (data == null)
            {
                return null;
            }

            byte[] frame = new byte[HEADER_SIZE + data.Length + SIZE_OF_MICRONET_CRC];
            frame[0] = (byte)NetworkCoordinates.TargetAddress;
            frame[1] = SenderAddress;
            frame[2] = (byte)(1 + data.Length);
            frame[3] = GetRequestCommandCode();
            Array.Copy(data, 0, frame, HEADER_SIZE, data.Length);
            MicronetHelper.addCRC(frame, HEADER_SIZE + data.Length);
            return frame;
        }

        protected override byte[] ParseFrame(byte[] incomingBytes)
        {
            if (incomingBytes.Length < HEADER_SIZE + SIZE_OF_MICRONET_CRC || !MicronetHelper.CheckCRC(incomingBytes, incomingBytes.Length))
            {
                return null;
            }

            byte[] replyCodes = GetReplyCommandCode();
            if (replyCodes != null && Array.IndexOf(replyCodes, incomingBytes[3]) < 0)
            {
                return null;
            }

            return ExtractData(incomingBytes);
        }
    }

    /// <summary>
    /// The Micronet identification command: asks the device for one kind of identification
    /// information; the reply's data are the bytes after the reply code.
    /// </summary>
    public abstract class MicronetIdentificationCommand : MicronetCommand
    {
        private const byte IDENTIFICATION_COMMAND_CODE = 0x10;
        private const byte IDENTIFICATION_REPLY_CODE = 0x20;

        protected MicronetIdentificationCommand(NetworkCoordinates networkCoordinates, MicronetIdentificationCommandInfoType infoType)
            : base(networkCoordinates)
        {
            InfoType = infoType;
        }

        public MicronetIdentificationCommandInfoType InfoType { get; }

        protected override byte GetRequestCommandCode() => IDENTIFICATION_COMMAND_CODE;

        protected override byte[] GetReplyCommandCode() => new[] { IDENTIFICATION_REPLY_CODE };

        protected override byte[] GetCommandData(byte[] outgoingDatas) => new[] { (byte)InfoType };

        protected override byte[] ExtractData(byte[] incomingBytes)
        {
            int length = incomingBytes.Length - 4 - 2;
            byte[] data = new byte[length];
            Array.Copy(incomingBytes, 4, data, 0, length);
            return data;
        }

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test)
        {
            return ((MicronetIdentificationCommand)test).InfoType == InfoType;
        }
    }

    /// <summary>
    /// The Micronet serial transfer settings of a smart adapter: baud rate and parity, coded in
    /// one mode byte.
    /// </summary>
    public class MicronetTransferCommandArgs
    {
        private static readonly KeyCommandBaudRateLookup BaudRateCodes = new KeyCommandBaudRateLookup();

        public MicronetTransferCommandArgs(int baudRate, MicronetTransferCommandParity parity)
        {
            BaudRate = baudRate;
            Parity = parity;
        }

        public int BaudRate { get; }

        public MicronetTransferCommandParity Parity { get; }

        /// <summary>
        /// The baud rate code plus the parity bits; an unknown baud rate counts as 9600.
        /// </summary>
        public byte ModeByte()
        {
            byte baudRateCode;
            if (!BaudRateCodes.TryGetValue(BaudRate, out baudRateCode))
            {
                baudRateCode = BaudRateCodes[9600];
            }

            return (byte)(baudRateCode + (byte)Parity);
        }
    }

    /// <summary>
    /// Pads a Micronet frame for the adapter: the frame starts with two padding bytes, and a 0x00
    /// follows each padding byte inside it (MicronetHelper.PadXX/PurgeXX).
    /// </summary>
    public class MicronetXXPadderUnpadder : CommandCodec
    {
        private readonly byte _paddingByte;

        public MicronetXXPadderUnpadder(byte paddingByte) : base(null)
        {
            _paddingByte = paddingByte;
        }

        public override NetworkProtocol RoutingClass => NetworkProtocol.Micronet;

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test) => true;

        protected override byte[] BuildFrame(byte[] outgoingDatas)
        {
            byte[] withLead = new byte[outgoingDatas.Length + 1];
            Array.Copy(outgoingDatas, 0, withLead, 1, outgoingDatas.Length);
            return MicronetHelper.PadXX(withLead, withLead.Length, _paddingByte);
        }

        protected override byte[] ParseFrame(byte[] incomingBytes)
        {
            byte[] purged = MicronetHelper.PurgeXX(incomingBytes, incomingBytes.Length, _paddingByte);
            if (purged == null)
            {
                return null;
            }

            byte[] frame = new byte[purged.Length - 1];
            Array.Copy(purged, 1, frame, 0, frame.Length);
            return frame;
        }
    }
}
