/*
 * Base for Modbus register addresses. Registers are 2 bytes wide, and reads always go through
 * ModbusRegisterReadCommand_HXX. Subclasses supply the register type, weight, write command and
 * write-group limit.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(11006)]
    [XmlInclude(typeof(ModbusRegisterAddress_H10H03))]
    [XmlInclude(typeof(ModbusRegisterAddress_H06H03))]
    [XmlInclude(typeof(ModbusInputRegisterAddress_H04))]
    public abstract class ModbusRegisterAddress : RegisterAddress {

        //#region Constants
        private const Int32 SIZE_OF_REGISTER = 2;
        //#endregion

        //#region Constructors
        public ModbusRegisterAddress() {}

        public ModbusRegisterAddress(UInt16 startAddress, UInt16 numberOfRegisters)
            : base(startAddress, numberOfRegisters) {}

        //#endregion

        //#region Properties

        [XmlIgnore]
        public abstract ModbusRegisterType RegisterType
        {
            get;
        }

        //#endregion

        //#region Methods

        public override CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates) {
            return new ModbusRegisterReadCommand_HXX(networkCoordinates, this);
        }

        //#endregion
        protected override uint ComputeReadingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize)
        {
            // Below 8 rx bytes no group fits, so the limit is 0.
            if (rxBufferSize < 8)
            {
                return 0;
            }
            // Otherwise the register count comes from tx: subtract 5, halve and truncate; tx 256
            // gives 251 / 2 = 125.5, returned as 125.
            return (UInt32)((double)(txBufferSize - 5u) / 2.0);
        }

        protected override Int32 SizeOfRegister {
            get { return SIZE_OF_REGISTER; }
        }
    }
}
