using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    /// <summary>
    /// An address reached by a custom command rather than by a register: the request pattern, the
    /// reply's validation pattern and the data pattern that says where its bytes sit. Each data
    /// byte is one location of the memory map. Two addresses sent with the same request merge into
    /// one with the union of their data.
    /// </summary>
    [Serializable]
    [ArchiveType(11009)]
    [XmlInclude(typeof(ReadOnlyVirtualMemoryAddress))]
    [XmlInclude(typeof(WriteOnlyVirtualMemoryAddress))]
    public abstract class VirtualMemoryAddress : MemoryAddress
    {
        protected VirtualMemoryAddress()
        {
        }

        protected VirtualMemoryAddress(NetworkProtocol accessingProtocol, CustomPattern requestPattern, CustomPattern replyValidationPattern, CustomPattern dataPattern)
        {
            AccessingProtocol = accessingProtocol;
            RequestPattern = requestPattern;
            ReplyValidationPattern = replyValidationPattern;
            DataPattern = dataPattern;
        }

        [ArchiveProperty(100)]
        public NetworkProtocol AccessingProtocol { get; set; }

        [ArchiveProperty(101)]
        public CustomPattern RequestPattern { get; set; }

        [ArchiveProperty(102)]
        public CustomPattern ReplyValidationPattern { get; set; }

        [ArchiveProperty(103)]
        public CustomPattern DataPattern { get; set; }

        [XmlIgnore]
        public override int DataSize => DataPattern == null ? 0 : DataPattern.MaximumDataPosition() + 1;

        [XmlIgnore]
        public override int AddressWeight => 20;

        protected CommandCodec CreateCommand(NetworkCoordinates networkCoordinates, bool isWrite)
        {
            return new CustomCommand(networkCoordinates, AccessingProtocol, isWrite, RequestPattern, ReplyValidationPattern, DataPattern);
        }

        public override MemoryMapLocationKey[] GetMemoryMapLocationKeys()
        {
            MemoryMapLocationKey[] keys = new MemoryMapLocationKey[DataSize];
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i] = new VirtualMemoryMapLocationKey(GetType(), AccessingProtocol, RequestPattern, i);
            }

            return keys;
        }

        public override int[] GetMemoryMapLocationSizes()
        {
            int[] sizes = new int[DataSize];
            for (int i = 0; i < sizes.Length; i++)
            {
                sizes[i] = 1;
            }

            return sizes;
        }

        protected override uint ComputeReadingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) => 1;

        protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) => 1;

        protected override int SpecializedCompareTo(MemoryAddress other)
        {
            return string.CompareOrdinal(SpecializedToString(), ((VirtualMemoryAddress)other).SpecializedToString());
        }

        protected override bool SpecializedContains(MemoryAddress other)
        {
            VirtualMemoryAddress address = (VirtualMemoryAddress)other;
            return SameRequest(address) && DataSize >= address.DataSize;
        }

        protected override bool SpecializedIsContigous(MemoryAddress other)
        {
            return SameRequest((VirtualMemoryAddress)other);
        }

        protected override MemoryAddress SpecializedClone()
        {
            return (VirtualMemoryAddress)MemberwiseClone();
        }

        protected override MemoryAddress SpecializedMerge(MemoryAddress other, OperationType opType, uint rxBufferSize, uint txBufferSize)
        {
            VirtualMemoryAddress address = (VirtualMemoryAddress)other;
            if (!SameRequest(address))
            {
                return other;
            }

            DataPattern = CustomPattern.GetDataPatternsForVirtualMemoryAddressMerging(DataPattern, address.DataPattern);
            return null;
        }

        protected override string SpecializedToString()
        {
            return ":" + AccessingProtocol + ":" + RequestPattern;
        }

        private bool SameRequest(VirtualMemoryAddress other)
        {
            return other.AccessingProtocol == AccessingProtocol
                && Equals(other.RequestPattern, RequestPattern)
                && Equals(other.ReplyValidationPattern, ReplyValidationPattern);
        }
    }

    [Serializable]
    [ArchiveType(11010)]
    public class ReadOnlyVirtualMemoryAddress : VirtualMemoryAddress
    {
        public ReadOnlyVirtualMemoryAddress()
        {
        }

        public ReadOnlyVirtualMemoryAddress(NetworkProtocol accessingProtocol, CustomPattern requestPattern, CustomPattern replyValidationPattern, CustomPattern dataPattern)
            : base(accessingProtocol, requestPattern, replyValidationPattern, dataPattern)
        {
        }

        public override CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates) => CreateCommand(networkCoordinates, false);

        public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates)
        {
            throw new IntentionallyNotImplementedException();
        }
    }

    [Serializable]
    [ArchiveType(11011)]
    public class WriteOnlyVirtualMemoryAddress : VirtualMemoryAddress
    {
        public WriteOnlyVirtualMemoryAddress()
        {
        }

        public WriteOnlyVirtualMemoryAddress(NetworkProtocol accessingProtocol, CustomPattern requestPattern, CustomPattern replyValidationPattern, CustomPattern dataPattern)
            : base(accessingProtocol, requestPattern, replyValidationPattern, dataPattern)
        {
        }

        public override CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates)
        {
            throw new IntentionallyNotImplementedException();
        }

        public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) => CreateCommand(networkCoordinates, true);
    }
}
