namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    using System;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    /// <summary>
    /// A location in device memory and the commands that read and write it. The comparisons,
    /// containment and merging are common; each kind of address specializes them for its own
    /// kind only: two addresses of different types are never contiguous, contained or merged.
    /// </summary>
    [Serializable]
    [ArchiveType(11000)]
    public abstract class MemoryAddress : IComparable<MemoryAddress>
    {
        private const uint ALLOW_SHORTER_PACKET_PID = 1001;
        private const uint ALLOW_ADDRESS_MERGING_PID = 1002;

        protected MemoryAddress()
        {
            AllowAddressMerging = true;
        }

        /// <summary>
        /// The device may answer with fewer bytes than asked.
        /// </summary>
        [ArchiveProperty(ALLOW_SHORTER_PACKET_PID)]
        public bool AllowShorterPacket { get; set; }

        /// <summary>
        /// The address may be merged with contiguous ones into one request.
        /// </summary>
        [ArchiveProperty(ALLOW_ADDRESS_MERGING_PID)]
        public bool AllowAddressMerging { get; set; }

        /// <summary>
        /// The number of bytes the address covers.
        /// </summary>
        public abstract int DataSize { get; }

        /// <summary>
        /// Orders addresses of different types when they are packed together.
        /// </summary>
        public abstract int AddressWeight { get; }

        public abstract CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates);

        public abstract CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates);

        public abstract MemoryMapLocationKey[] GetMemoryMapLocationKeys();

        public abstract int[] GetMemoryMapLocationSizes();

        /// <summary>
        /// The bytes the address takes in a memory map: the sum of its location sizes.
        /// </summary>
        public int MemoryMapLocationSize
        {
            get
            {
                int size = 0;
                foreach (int locationSize in GetMemoryMapLocationSizes())
                {
                    size += locationSize;
                }

                return size;
            }
        }

        protected abstract uint ComputeReadingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize);

        protected abstract uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize);

        protected abstract int SpecializedCompareTo(MemoryAddress other);

        protected abstract bool SpecializedContains(MemoryAddress other);

        protected abstract bool SpecializedIsContigous(MemoryAddress other);

        protected abstract MemoryAddress SpecializedClone();

        protected abstract MemoryAddress SpecializedMerge(MemoryAddress other, OperationType opType, uint rxBufferSize, uint txBufferSize);

        protected abstract string SpecializedToString();

        /// <summary>
        /// The largest group of units one request can carry for the operation.
        /// </summary>
        protected uint ComputeBiggestAddressGroup(OperationType opType, uint rxBufferSize, uint txBufferSize)
        {
            return opType == OperationType.Reading
                ? ComputeReadingBiggestAddressGroup(rxBufferSize, txBufferSize)
                : ComputeWritingBiggestAddressGroup(rxBufferSize, txBufferSize);
        }

        public int CompareTo(MemoryAddress other)
        {
            if (other == null)
            {
                return 1;
            }

            if (other.GetType() != GetType())
            {
                int byWeight = AddressWeight.CompareTo(other.AddressWeight);
                return byWeight != 0 ? byWeight : string.CompareOrdinal(GetType().FullName, other.GetType().FullName);
            }

            return SpecializedCompareTo(other);
        }

        public bool Contains(MemoryAddress other)
        {
            return other != null && other.GetType() == GetType() && SpecializedContains(other);
        }

        public bool IsContigous(MemoryAddress other)
        {
            return other != null && other.GetType() == GetType() && SpecializedIsContigous(other);
        }

        public MemoryAddress Clone()
        {
            MemoryAddress clone = SpecializedClone();
            clone.AllowShorterPacket = AllowShorterPacket;
            clone.AllowAddressMerging = AllowAddressMerging;
            return clone;
        }

        /// <summary>
        /// Merges the other address into this one as far as one request allows. Returns null when
        /// the other is wholly taken in, otherwise the part left over (the other itself when
        /// nothing was merged).
        /// </summary>
        public MemoryAddress Merge(MemoryAddress other, OperationType opType, uint rxBufferSize, uint txBufferSize)
        {
            if (other == null)
            {
                return null;
            }

            if (other.GetType() != GetType() || !AllowAddressMerging || !other.AllowAddressMerging)
            {
                return other;
            }

            return SpecializedMerge(other, opType, rxBufferSize, txBufferSize);
        }

        public override string ToString()
        {
            return GetType().Name + SpecializedToString();
        }
    }
}
