/*
 * Byte-addressed register address (one byte per register) whose reads and writes go through
 * MicronetPhysicalReadCommand and MicronetPhysicalWriteCommand. Its group limits are the buffer
 * size minus a fixed frame overhead, after checks that both buffers can hold the request and reply
 * frames. It has the lowest weight of the address kinds shown.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
    [Serializable]
    [ArchiveType(11001)]
    public class PhysicalAddress : RegisterAddress {

        //#region Constants

        private const uint SIZE_OF_READ_REQUEST = 12;
        /// <summary>
        /// Bytes of the read reply's tx buffer not available for data.
        /// </summary>
        private const uint PAYLOAD_LOSS_OF_READ_REPLY = 9;
        /// <summary>
        /// Bytes of the write request's rx buffer not available for data.
        /// </summary>
        private const uint PAYLOAD_LOSS_OF_WRITE_REQUEST = 9;
        private const uint SIZE_OF_WRITE_REPLY = 7;
        private const Int32 SIZE_OF_REGISTER = 1;

        //#endregion

        //#region Properties

        [XmlIgnore]
        public override Int32 AddressWeight
        {
            get { return 1; }
        }
        //#endregion

        //#region Constructors

        public PhysicalAddress() {
        }

        /// <summary>
        /// Since SIZE_OF_REGISTER is 1, the count passed as byteCount is also the register count.
        /// </summary>
        public PhysicalAddress(UInt16 startAddress, UInt16 byteCount )
            : base(startAddress , byteCount )
        {
        }
        //#endregion

        //#region Methods

        public override CommandCodec GetReadingCommand(NetworkCoordinates networkCoordinates) {
            return new MicronetPhysicalReadCommand(networkCoordinates, this);
        }

        public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
            return new MicronetPhysicalWriteCommand(networkCoordinates, this);
        }

        //#endregion

        protected override uint ComputeReadingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) {
            uint maxAddressingSizeOfReading = 0;

            // Requires rx to hold the 12-byte read request and tx to hold at least the 9-byte
            // reply overhead; both checks come before the subtraction so it cannot wrap. Example:
            // rx 64, tx 64 gives 55; rx 11 gives 0.
            if (rxBufferSize >= SIZE_OF_READ_REQUEST) {
                if (txBufferSize >= PAYLOAD_LOSS_OF_READ_REPLY) {
                    maxAddressingSizeOfReading = txBufferSize - PAYLOAD_LOSS_OF_READ_REPLY;
                }
            }
            return maxAddressingSizeOfReading;
        }

        protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) {

            uint maxAddressingSizeOfWriting = 0;

            // Requires rx to hold at least the 9-byte request overhead and tx to hold the 7-byte
            // reply. Example: rx 64, tx 7 gives 55 bytes; tx 6 gives 0.
            if (rxBufferSize >= PAYLOAD_LOSS_OF_WRITE_REQUEST) {
                if (txBufferSize >= SIZE_OF_WRITE_REPLY) {
                    maxAddressingSizeOfWriting = rxBufferSize - PAYLOAD_LOSS_OF_WRITE_REQUEST;
                }
            }
            return maxAddressingSizeOfWriting;
        }

        protected override RegisterAddress GetANewInstance(UInt16 startAddress, UInt16 numberOfRegisters) {
            // Returns the same type, so new instances keep the Micronet commands and one-byte
            // registers.
            return new PhysicalAddress(startAddress, numberOfRegisters);
        }

        protected override Int32 SizeOfRegister {
            get { return SIZE_OF_REGISTER; }
        }
    }
}
