using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    /// <summary>
    /// Represents a group of Records (each 16 bit) present in the external device.
    /// </summary>
    [Serializable]
    [ArchiveType(11012)]
    public class RecordAddress : MemoryAddress
    {
        #region Constants
        /// <summary>
        /// The maximum number of records readable per address
        /// </summary>
        private const int MAXIMUM_NUMBER_OF_READABLE_RECORDS_PER_ADDRESS = 8;

        /// <summary>
        /// The maximum number of records writable per address
        /// </summary>
        private const int MAXIMUM_NUMBER_OF_WRITABLE_RECORDS_PER_ADDRESS = 1;

        /// <summary>
        /// Highest row possible
        /// </summary>
        private const int HIGHEST_ROW_POSSIBLE = 0xff;

        /// <summary>
        /// Byte size of a record
        /// </summary>
        private const int BYTE_SIZE_OF_RECORD = 2;
        #endregion

        #region Default and Other Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public RecordAddress()
        {
        }

        /// <summary>
        /// Creates a RecordAddress with
        /// </summary>
        /// <param name="recordIndex">the record number</param>
        /// <param name="startingRow">the starting row</param>
        public RecordAddress(byte recordIndex, byte startingRow)
            : this(recordIndex, startingRow, DEFAULT_NUMBER_OF_RECORDS)
        {
        }

        /// <summary>
        /// Creates a RecordAddress with
        /// </summary>
        /// <param name="recordIndex">the record number</param>
        /// <param name="startingRow">the starting row</param>
        /// <param name="numberOfRecords">the number of records</param>
        public RecordAddress(byte recordIndex, byte startingRow, byte numberOfRecords)
        {
            _recordIndex = recordIndex;
            _startingRow = startingRow;
            _numberOfRecords = numberOfRecords;
        }
        #endregion

        #region Serializable Properties
        /// <summary>
        /// The record number
        /// </summary>
        [ArchiveProperty(RECORD_INDEX_PID)]
        public byte RecordIndex
        {
            get
            {
                return _recordIndex;
            }
            set
            {
                _recordIndex = value;
            }
        }

        /// <summary>
        /// The starting row
        /// </summary>
        [ArchiveProperty(STARTING_ROW_PID)]
        public byte StartingRow
        {
            get
            {
                return _startingRow;
            }
            set
            {
                _startingRow = value;
            }
        }

        /// <summary>
        /// The number of records that need to be read.
        /// </summary>
        [ArchiveProperty(NUMBER_OF_RECORDS_PID)]
        public byte NumberOfRecords
        {
            get
            {
                return _numberOfRecords;
            }
            set
            {
                _numberOfRecords = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The number of bytes taken from memory map
        /// </summary>
        [XmlIgnore]
        public override int DataSize
        {
            get
            {
                return NumberOfRecords * BYTE_SIZE_OF_RECORD;
            }
        }

        /// <summary>
        /// The page of the last of the records
        /// </summary>
        [XmlIgnore]
        public byte HighestRow
        {
            get
            {
                // Widening to int lets StartingRow + NumberOfRecords - 1 exceed 255 without
                // wrapping; e.g. row 250 with 10 records gives 259, which is clamped to 255.
                int highestRow = _startingRow;
                highestRow += _numberOfRecords - 1;

                // The clamp keeps the cast below from wrapping, so a block running past the last
                // row reports row 255 rather than a small row number.
                if (highestRow > HIGHEST_ROW_POSSIBLE)
                {
                    highestRow = HIGHEST_ROW_POSSIBLE;
                }

                return (byte)highestRow;
            }
        }
        #endregion

        #region Abstract and Virtual Methods

        /// <summary>
        /// Computes the biggest number of records supported while reading to an external device
        /// </summary>
        protected override uint ComputeReadingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize)
        {
            return MAXIMUM_NUMBER_OF_READABLE_RECORDS_PER_ADDRESS;
        }

        /// <summary>
        /// Computes the biggest number of records supported while writing to an external device
        /// </summary>
        protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize)
        {
            return MAXIMUM_NUMBER_OF_WRITABLE_RECORDS_PER_ADDRESS;
        }

        /// <summary>
        /// Checks whether two addresses are contigous or not
        /// </summary>
        protected override bool SpecializedIsContigous(MemoryAddress xeno)
        {
            // The cast yields null for any other address type, so callers must only pass another
            // RecordAddress.
            RecordAddress other = xeno as RecordAddress;

            // Records with different indexes never join, whatever their rows are.
            if (RecordIndex != other.RecordIndex)
            {
                return false;
            }

            // Blocks that touch count as contiguous, not just overlapping ones: rows 0..3 and a
            // block starting at row 4 give 3 + 1 >= 4.
            return HighestRow + 1 >= other.StartingRow;
        }

        /// <summary>
        /// Merges two addresses together
        /// </summary>
        protected override MemoryAddress SpecializedMerge(MemoryAddress xeno, OperationType opType, uint rxBufferSize, uint txBufferSize)
        {
            RecordAddress other = xeno as RecordAddress;
            // For writes this is 1 and for reads 8, independent of the buffer sizes.
            uint biggestGroup = ComputeBiggestAddressGroup(opType, rxBufferSize, txBufferSize);

            if (RecordIndex != other.RecordIndex)
            {
                // Returning the other address unchanged means nothing was merged and it must be
                // kept as its own request.
                return xeno;
            }
            // The other block starts beyond the largest group that can begin at this start row, so
            // it cannot be folded in. E.g. start 0, group 8, other starting at row 8.
            if (StartingRow + biggestGroup <= other.StartingRow)
            {
                return xeno;
            }
            // Returning null means the other block is already fully covered by this one and can be
            // dropped.
            if (HighestRow >= other.HighestRow)
            {
                return null;
            }
            // Everything fits in one request, so this block grows to reach the other's last row.
            // E.g. rows 0..1 and rows 2..5 become rows 0..5, 6 records.
            if (StartingRow + biggestGroup > other.HighestRow)
            {
                NumberOfRecords = (byte)(other.HighestRow - StartingRow + 1);
                return null;
            }
            // Only the first biggestGroup rows fit; the leftover tail is handed back as a new
            // address to be merged or kept later. E.g. group 8, rows 0..3 and rows 2..12 give rows
            // 0..7 plus a new block of rows 8..12.
            NumberOfRecords = (byte)biggestGroup;
            // HighestRow is read after NumberOfRecords has changed, so the remainder begins just
            // after the enlarged block.
            return new RecordAddress(RecordIndex, (byte)(HighestRow + 1), (byte)(other.HighestRow - HighestRow));
        }

        /// <summary>
        /// Check if the address contains another address. Used for communication protocol check test.
        /// </summary>
        protected override bool SpecializedContains(MemoryAddress xeno)
        {
            RecordAddress other = xeno as RecordAddress;

            if (RecordIndex != other.RecordIndex)
            {
                return false;
            }

            // Checking only the first and last rows is enough because both blocks are contiguous
            // ranges of the same record.
            int[] bounds = new int[] { other.StartingRow, other.HighestRow };
            int startingRow = StartingRow;
            int highestRow = HighestRow;

            for (int i = 0; i < bounds.Length; i++)
            {
                if (bounds[i] < startingRow || bounds[i] > highestRow)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// comparing both addresses ,
        /// </summary>
        protected override int SpecializedCompareTo(MemoryAddress xeno)
        {
            // the most important field to compare is the record index, then the starting row
            // and finally the number of records.
            return
               RecordIndex > (xeno as RecordAddress).RecordIndex ? 1 :
               RecordIndex < (xeno as RecordAddress).RecordIndex ? -1 :
               StartingRow > (xeno as RecordAddress).StartingRow ? 1 :
               StartingRow < (xeno as RecordAddress).StartingRow ? -1 :
               NumberOfRecords > (xeno as RecordAddress).NumberOfRecords ? 1 :
               NumberOfRecords < (xeno as RecordAddress).NumberOfRecords ? -1 :
               0;
        }

        /// <summary>
        /// Cloning method
        /// </summary>
        protected override MemoryAddress SpecializedClone()
        {
            return new RecordAddress(_recordIndex, _startingRow, _numberOfRecords);
        }

        /// <summary>
        /// Method to know the various memory locations occupied by the
        /// registers represented by this instance of MemoryAddress.
        /// </summary>
        public override MemoryMapLocationKey[] GetMemoryMapLocationKeys()
        {
            MemoryMapLocationKey[] memoryMapLocationKeys = new MemoryMapLocationKey[NumberOfRecords];
            // The key packs the record index into the high byte and the row into the low byte.
            // E.g. index 3, row 5 gives 0x0305, and each later record adds 1.
            int memoryMapAddress = RecordIndex;
            memoryMapAddress <<= 8;
            memoryMapAddress += StartingRow;

            for (int subscript = 0; subscript < NumberOfRecords; subscript++)
            {
                memoryMapLocationKeys[subscript] = new RealMemoryMapLocationKey(GetType(), memoryMapAddress + subscript);
            }
            return memoryMapLocationKeys;
        }

        /// <summary>
        /// Method to know the various sizes in building various memory locations occupied by this MemoryAddress.
        /// </summary>
        public override int[] GetMemoryMapLocationSizes()
        {
            int[] sizes = new int[NumberOfRecords];

            for (int subscript = 0; subscript < NumberOfRecords; subscript++)
            {
                sizes[subscript] = BYTE_SIZE_OF_RECORD;
            }
            return sizes;
        }

        /// <summary>
        /// type specific ToString
        /// </summary>
        protected override string SpecializedToString()
        {
            // Row comes first here, before the record index, which differs from the constructor's
            // argument order.
            return _startingRow.ToString() + ":" + _recordIndex.ToString() + ":" + _numberOfRecords.ToString();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the Reading command
        /// </summary>
        public override CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates)
        {
            return new MicronetRecordReadCommand(networkCoordinates, this);
        }

        /// <summary>
        /// Returns the Writing command
        /// </summary>
        public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates)
        {
            return new MicronetRecordWriteCommand(networkCoordinates, this);
        }

        /// <summary>
        /// Returns the address weight of the command. Used when packing addresses together
        /// </summary>
        public override int AddressWeight
        {
            get
            {
                // A fixed weight that the packing of addresses into requests uses; it does not
                // depend on the record count.
                return 4;
            }
        }
        #endregion

        #region Explicit or Private Fields
        private byte _recordIndex;
        private byte _startingRow;
        private byte _numberOfRecords;

        /// <summary>
        /// The default number of records
        /// </summary>
        private const int DEFAULT_NUMBER_OF_RECORDS = 1;

        /// <summary>
        /// The record number in its serialization
        /// </summary>
        private const uint RECORD_INDEX_PID = 1;

        /// <summary>
        /// The starting row in its serialization
        /// </summary>
        private const uint STARTING_ROW_PID = 2;

        /// <summary>
        /// The number of records in its serialization
        /// </summary>
        private const uint NUMBER_OF_RECORDS_PID = 3;
        #endregion
    }
}
