/*
 * Modbus memory-register address whose writes use ModbusRegisterWriteCommand_H06 and whose weight
 * is 5. Writes are limited to one register per group. Copies keep this subclass.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(11007)]
    public class ModbusRegisterAddress_H06H03 : ModbusRegisterAddress{
        //#region Constructors
        public ModbusRegisterAddress_H06H03() {
        }

        public ModbusRegisterAddress_H06H03(UInt16 startAddress, UInt16 numberOfRegisters):base(startAddress,numberOfRegisters)
        {
            
        }
        //#endregion

        //#region Properties

        [XmlIgnore]
        public override Int32 AddressWeight {
            // Weight 5, against 6 for ModbusRegisterAddress_H10H03 and 1 for PhysicalAddress.
            get { return 5; }
        }

        [XmlIgnore]
        public override ModbusRegisterType RegisterType
        {
            get { return ModbusRegisterType.Memory; }
        }

        //#endregion

        //#region Methods
        public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
            return new ModbusRegisterWriteCommand_H06(networkCoordinates, this);
        }

        //#endregion

        protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize)
        {
            // Fixed at one register for any buffer sizes, so each write group holds a single
            // register.
            return 1; 
        }

        /// <summary>
        /// Creates a new instance with the requested start address and register count.
        /// </summary>
        protected override RegisterAddress GetANewInstance(UInt16 startAddress, UInt16 numberOfRegisters) {
            // Returning this subclass keeps the single-register write command on every new
            // instance.
            return new ModbusRegisterAddress_H06H03(startAddress, numberOfRegisters);
        }
    }
}
