/*
 * Modbus memory-register address whose writes use ModbusRegisterWriteCommand_H10 and whose weight
 * is 6. Its write-group limit scales with the rx buffer, unlike the fixed single register of
 * ModbusRegisterAddress_H06H03. Copies keep this subclass.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(11008)]
    public class ModbusRegisterAddress_H10H03 : ModbusRegisterAddress{
        //#region Constructors
        public ModbusRegisterAddress_H10H03() {
            
        }

        public ModbusRegisterAddress_H10H03(UInt16 startAddress, UInt16 numberOfRegisters):base(startAddress,numberOfRegisters)
        {
            
        }
        //#endregion

        //#region Properties

        [XmlIgnore]
        public override Int32 AddressWeight
        {
            get { return 6; }
        }

        [XmlIgnore]
        public override ModbusRegisterType RegisterType
        {
            get { return ModbusRegisterType.Memory; }
        }

        //#endregion

        //#region Methods

        public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
            return new ModbusRegisterWriteCommand_H10(networkCoordinates, this);
        }

        //#endregion

        protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize)
        {
            // With tx below 8 bytes no write fits, so the limit is 0.
            if (txBufferSize < 8)
            {
                return 0;
            }
            // Otherwise subtract 7 from rx and halve with integer division; rx 256 gives 249 / 2 =
            // 124 registers.
            return (rxBufferSize - 7u) / 2u;
        }
        
        protected override RegisterAddress GetANewInstance(UInt16 startAddress, UInt16 numberOfRegisters) {
            // Returns the same subclass, so instances made here keep the multi-register write
            // command.
            return new ModbusRegisterAddress_H10H03(startAddress, numberOfRegisters);
        }
    }
}
