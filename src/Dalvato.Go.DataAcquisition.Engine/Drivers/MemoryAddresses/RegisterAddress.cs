using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    /// <summary>
    /// Represents a group of registers present in the external device.
    /// </summary>
    [Serializable]
    [ArchiveType(11005)]
    [XmlInclude(typeof(ModbusBooleanAddress))]
    [XmlInclude(typeof(PhysicalAddress))]
    [XmlInclude(typeof(ModbusRegisterAddress))]
    public abstract class RegisterAddress : MemoryAddress
    {
        #region Constructors

        /// <summary>
        /// Default empty constructor
        /// </summary>
        public RegisterAddress()
        {
        }

        /// <summary>
        /// Constructor given start address and number of vars
        /// </summary>
        public RegisterAddress(ushort startAddress, ushort numberOfRegisters)
        {
            StartAddress = startAddress;
            NumberOfRegisters = numberOfRegisters;
        }

        #endregion

        #region Serializable Properties
        /// <summary>
        /// The start address
        /// </summary>
        [ArchiveProperty(START_ADDRESS_PID)]
        public ushort StartAddress
        {
            get
            {
                return _startAddress;
            }
            set
            {
                _startAddress = value;
            }
        }

        /// <summary>
        /// The number of registers
        /// </summary>
        [ArchiveProperty(NUMBER_OF_REGISTERS_PID)]
        public ushort NumberOfRegisters
        {
            get
            {
                return _numberOfRegisters;
            }
            set
            {
                _numberOfRegisters = value;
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
                return _numberOfRegisters * SizeOfRegister;
            }
        }

        /// <summary>
        /// The address of the last register
        /// </summary>
        [XmlIgnore]
        public ushort HigherBound
        {
            get
            {
                // The ushort cast wraps: with 0 registers the bound is StartAddress - 1, and near
                // 0xFFFF the sum rolls over.
                return (ushort)(_startAddress + _numberOfRegisters - 1);
            }
        }
        #endregion

        #region Virtual and Abstract Methods
        /// <summary>
        /// comparing both addresses ,
        /// </summary>
        protected override int SpecializedCompareTo(MemoryAddress other)
        {
            if (StartAddress > (other as RegisterAddress).StartAddress)
            {
                return 1;
            }

            if (StartAddress < (other as RegisterAddress).StartAddress)
            {
                return -1;
            }

            if (NumberOfRegisters > (other as RegisterAddress).NumberOfRegisters)
            {
                return 1;
            }

            if (NumberOfRegisters < (other as RegisterAddress)._numberOfRegisters)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Is contained 
        /// </summary>
        protected override bool SpecializedContains(MemoryAddress other)
        {
            ushort[] swbArray = new ushort[] { (other as RegisterAddress).StartAddress, (other as RegisterAddress).HigherBound };
            ushort startAddress = StartAddress;
            ushort higherBound = HigherBound;

            for (int i = 0; i < swbArray.Length; i++)
            {
                if (swbArray[i] < startAddress)
                {
                    return false;
                }
                if (swbArray[i] > higherBound)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// is contigous
        /// </summary>
        protected override bool SpecializedIsContigous(MemoryAddress other)
        {
            // Adjacent ranges count as contiguous: 10..19 and a range starting at 20 give 19 + 1
            // >= 20. The start address is not checked against this one's start.
            return (HigherBound + 1) >= (other as RegisterAddress).StartAddress;
        }

        /// <summary>
        /// Cloning method
        /// </summary>
        protected override MemoryAddress SpecializedClone()
        {
            return GetANewInstance(StartAddress, NumberOfRegisters);
        }

        /// <summary>
        /// Method to get a new instance of RegisterAddress depending upon the addresses
        /// being used currently.
        /// </summary>
        protected abstract RegisterAddress GetANewInstance(ushort startAddress, ushort numberOfRegisters);

        /// <summary>
        /// Method to merge a memory address overlapping its limits
        /// </summary>
        protected override MemoryAddress SpecializedMerge(MemoryAddress other, OperationType opType, uint rxBufferSize, uint txBufferSize)
        {
            uint num = ComputeBiggestAddressGroup(opType, rxBufferSize, txBufferSize);

            // The merge assumes the other range does not start before this one; if it does, it is
            // returned untouched and not merged.
            if ((other as RegisterAddress).StartAddress < StartAddress)
            {
                return other;
            }
            // The other range begins beyond the largest request that can start here, so it stays
            // separate. E.g. start 100, group 16, other starting at 116.
            if (StartAddress + num <= (other as RegisterAddress).StartAddress)
            {
                return other;
            }
            // Null means this range already covers the other and it can be discarded.
            if (HigherBound >= (other as RegisterAddress).HigherBound)
            {
                return null;
            }
            // All of it fits in one request: e.g. 100..103 and 102..110 become 100..110, 11
            // registers.
            if (StartAddress + num > (other as RegisterAddress).HigherBound)
            {
                NumberOfRegisters = (ushort)((other as RegisterAddress).HigherBound - StartAddress + 1);
                return null;
            }
            // The count is set to the group limit;
            // the remainder after the new HigherBound comes back as a new address.
            NumberOfRegisters = (ushort)num;
            return GetANewInstance((ushort)(HigherBound + 1), (ushort)((other as RegisterAddress).HigherBound - HigherBound));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the various memory locations occupied by the
        /// registers represented by this instance of MemoryAddress.
        /// </summary>
        public override MemoryMapLocationKey[] GetMemoryMapLocationKeys()
        {
            MemoryMapLocationKey[] memoryMapLocationKeys = new MemoryMapLocationKey[_numberOfRegisters];

            for (int subscript = 0; subscript < _numberOfRegisters; subscript++)
            {
                // Each register gets one key, keyed by its type plus its absolute address, so the
                // same address in different subclasses stays distinct.
                memoryMapLocationKeys[subscript] = new RealMemoryMapLocationKey(GetType(), _startAddress + subscript);
            }
            return memoryMapLocationKeys;
        }

        /// <summary>
        /// Returns the various sizes in building various memory locations occupied by this MemoryAddress.
        /// </summary>
        public override int[] GetMemoryMapLocationSizes()
        {
            int[] sizes = new int[_numberOfRegisters];

            for (int subscript = 0; subscript < _numberOfRegisters; subscript++)
            {
                sizes[subscript] = SizeOfRegister;
            }
            return sizes;
        }

        /// <summary>
        /// Returns the size of the registers.  The actual size of the register depends upon
        /// the underlying communication protocol and this method is an abstraction of that concept.
        /// </summary>
        protected abstract int SizeOfRegister { get; }

        /// <summary>
        /// type specific ToString
        /// </summary>
        protected override string SpecializedToString()
        {
            return _startAddress.ToString() + ":" + _numberOfRegisters.ToString();
        }
        #endregion

        #region Private Fields
        private ushort _startAddress;
        private ushort _numberOfRegisters;

        /// <summary>
        /// Ids for serialization
        /// </summary>
        private const uint START_ADDRESS_PID = 1;

        /// <summary>
        /// Ids for serialization
        /// </summary>
        private const uint NUMBER_OF_REGISTERS_PID = 2;
        #endregion
    }
}
