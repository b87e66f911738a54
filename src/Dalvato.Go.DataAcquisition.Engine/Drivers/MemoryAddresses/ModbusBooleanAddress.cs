using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses
{
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    /// <summary>
    /// Modbus coils and discrete inputs: one bit each on the wire, one byte each in the memory
    /// map. A read asks for as many bits as one reply can carry.
    /// </summary>
    [Serializable]
    [ArchiveType(11016)]
    [XmlInclude(typeof(ModbusCoilAddress_H05H01))]
    [XmlInclude(typeof(ModbusDiscreteInputAddress_H02))]
    public abstract class ModbusBooleanAddress : RegisterAddress
    {
        private const int SIZE_OF_BOOLEAN = 1;

        protected ModbusBooleanAddress()
        {
        }

        protected ModbusBooleanAddress(ushort startAddress, ushort numberOfRegisters) : base(startAddress, numberOfRegisters)
        {
        }

        [XmlIgnore]
        public abstract ModbusBooleanType BooleanType { get; }

        public override CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates)
        {
            return new ModbusBooleanReadCommand_H01H02(networkCoordinates, this);
        }

        /// <summary>
        /// 0 when the receive buffer can't hold a minimal reply; otherwise 8 bits for each byte
        /// of the transmit buffer after the 5 bytes of overhead.
        /// </summary>
        protected override uint ComputeReadingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize)
        {
            if (rxBufferSize < 8)
            {
                return 0;
            }

            return (txBufferSize - 5u) * 8u;
        }

        protected override int SizeOfRegister => SIZE_OF_BOOLEAN;
    }
}
