using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    /// <summary>
    /// The memory map location of one register: its address within the kind of address.
    /// </summary>
    [Serializable]
    [ArchiveType(10011)]
    public class RealMemoryMapLocationKey : MemoryMapLocationKey
    {
        public RealMemoryMapLocationKey()
        {
        }

        public RealMemoryMapLocationKey(Type typeOfMemoryAddress, int address)
        {
            TypeOfMemoryAddress = typeOfMemoryAddress;
            Address = address;
        }

        [ArchiveProperty(2)]
        public int Address { get; set; }

        protected override bool SpecializedEquals(MemoryMapLocationKey other) => ((RealMemoryMapLocationKey)other).Address == Address;

        protected override int SpecializedGetHashCode() => (TypeOfMemoryAddress?.GetHashCode() ?? 0) ^ Address;

        protected override string SpecializedToString() => TypeOfMemoryAddress?.Name + ":" + Address;
    }

    /// <summary>
    /// The memory map location of one data byte of a custom command: the command (protocol and
    /// request pattern) and the byte's index in its data.
    /// </summary>
    [Serializable]
    [ArchiveType(10012)]
    public class VirtualMemoryMapLocationKey : MemoryMapLocationKey
    {
        public VirtualMemoryMapLocationKey()
        {
        }

        public VirtualMemoryMapLocationKey(Type typeOfMemoryAddress, NetworkProtocol accessorProtocol, CustomPattern accessorPattern, int byteIndex)
        {
            TypeOfMemoryAddress = typeOfMemoryAddress;
            AccessorProtocol = accessorProtocol;
            AccessorPattern = accessorPattern;
            ByteIndex = byteIndex;
        }

        [ArchiveProperty(2)]
        public NetworkProtocol AccessorProtocol { get; set; }

        [ArchiveProperty(3)]
        public CustomPattern AccessorPattern { get; set; }

        [ArchiveProperty(4)]
        public int ByteIndex { get; set; }

        protected override bool SpecializedEquals(MemoryMapLocationKey other)
        {
            VirtualMemoryMapLocationKey key = (VirtualMemoryMapLocationKey)other;
            return key.AccessorProtocol == AccessorProtocol && key.ByteIndex == ByteIndex && Equals(key.AccessorPattern, AccessorPattern);
        }

        protected override int SpecializedGetHashCode() => (AccessorPattern?.GetHashCode() ?? 0) ^ ((int)AccessorProtocol << 16) ^ ByteIndex;

        protected override string SpecializedToString() => AccessorProtocol + ":" + AccessorPattern + ":" + ByteIndex;
    }
}
