using System;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    /// <summary>
    /// Reads records of a Micronet device: record index, starting row and number of records;
    /// the reply's data are the bytes after its reply code.
    /// </summary>
    public class MicronetRecordReadCommand : MicronetRecordCommand
    {
        public MicronetRecordReadCommand(NetworkCoordinates coords, RecordAddress recordAddress)
            : base(coords, recordAddress)
        {
        }

        protected override byte GetRequestCommandCode() => RECORD_READ_COMMAND_CODE;

        protected override byte[] GetReplyCommandCode() => new[] { RECORD_READ_REPLY_CODE };

        protected override byte[] GetCommandData(byte[] outgoingDatas) => new[] { RecordAddress.RecordIndex, RecordAddress.StartingRow, RecordAddress.NumberOfRecords };

        protected override byte[] ExtractData(byte[] incomingBytes)
        {
            byte[] data = new byte[incomingBytes.Length - 4 - MicronetHelper.SIZE_OF_MICRONET_CRC];
            Array.Copy(incomingBytes, 4, data, 0, data.Length);
            return data;
        }
    }

    /// <summary>
    /// Writes records of a Micronet device: the record command with the write-data option, the
    /// address and the data. Any reply acknowledges the write (one byte, 1).
    /// </summary>
    public class MicronetRecordWriteCommand : MicronetRecordCommand
    {
        public MicronetRecordWriteCommand(NetworkCoordinates coords, RecordAddress recordAddress)
            : base(coords, recordAddress)
        {
        }

        protected override byte GetRequestCommandCode() => RECORD_WRITE_COMMAND_CODE;

        protected override byte[] GetReplyCommandCode() => null;

        protected override byte[] GetCommandData(byte[] outgoingDatas)
        {
            if (outgoingDatas == null)
            {
                return null;
            }

            byte[] data = new byte[3 + outgoingDatas.Length];
            data[0] = (byte)(RecordAddress.RecordIndex | WRITE_DATA_OPTION_BYTE);
            data[1] = RecordAddress.StartingRow;
            data[2] = RecordAddress.NumberOfRecords;
            Array.Copy(outgoingDatas, 0, data, 3, outgoingDatas.Length);
            return data;
        }

        protected override byte[] ExtractData(byte[] incomingBytes) => new byte[] { 1 };
    }

    /// <summary>
    /// Reads physical memory of a Micronet device. The command codes of Micronet physical memory
    /// access are in no file of these sources, so the frame can't be built.
    /// </summary>
    public class MicronetPhysicalReadCommand : MicronetCommand
    {
        public MicronetPhysicalReadCommand(NetworkCoordinates coords, PhysicalAddress physicalAddress)
            : base(coords)
        {
            PhysicalAddress = physicalAddress;
        }

        public PhysicalAddress PhysicalAddress { get; }

        protected override byte GetRequestCommandCode() => throw new IntentionallyNotImplementedException();

        protected override byte[] GetReplyCommandCode() => throw new IntentionallyNotImplementedException();

        protected override byte[] GetCommandData(byte[] outgoingDatas) => throw new IntentionallyNotImplementedException();

        protected override byte[] ExtractData(byte[] incomingBytes) => throw new IntentionallyNotImplementedException();

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test) => PhysicalAddress.CompareTo((test as MicronetPhysicalReadCommand)?.PhysicalAddress) == 0;
    }

    /// <summary>
    /// Writes physical memory of a Micronet device; as for reading, its command codes are in no
    /// file of these sources.
    /// </summary>
    public class MicronetPhysicalWriteCommand : MicronetCommand
    {
        public MicronetPhysicalWriteCommand(NetworkCoordinates coords, PhysicalAddress physicalAddress)
            : base(coords)
        {
            PhysicalAddress = physicalAddress;
        }

        public PhysicalAddress PhysicalAddress { get; }

        protected override byte GetRequestCommandCode() => throw new IntentionallyNotImplementedException();

        protected override byte[] GetReplyCommandCode() => throw new IntentionallyNotImplementedException();

        protected override byte[] GetCommandData(byte[] outgoingDatas) => throw new IntentionallyNotImplementedException();

        protected override byte[] ExtractData(byte[] incomingBytes) => throw new IntentionallyNotImplementedException();

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test) => PhysicalAddress.CompareTo((test as MicronetPhysicalWriteCommand)?.PhysicalAddress) == 0;
    }
}
