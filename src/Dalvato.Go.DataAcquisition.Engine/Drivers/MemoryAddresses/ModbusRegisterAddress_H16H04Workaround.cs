/*
 * Input register address whose writes are sent with ModbusRegisterMaskWriteCommand_H16, while its
 * RegisterType stays Input from the base class. Write groups are limited to one address, and its
 * weight is 12.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
	[Serializable]
	[ArchiveType(11015)]
	public class ModbusRegisterAddress_H16H04Workaround : ModbusInputRegisterAddress_H04 {
		
		public ModbusRegisterAddress_H16H04Workaround() {
		}
		
		public ModbusRegisterAddress_H16H04Workaround(ushort startAddress, ushort numberOfRegisters) : base(startAddress, numberOfRegisters) {
		}
		
		public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
			return new ModbusRegisterMaskWriteCommand_H16(networkCoordinates, this);
		}
		
		[XmlIgnore]
		public override int AddressWeight {
			get { return 12; }
		}
		
		/// <summary>
		/// Copies made here keep this class, and so they keep the mask write command.
		/// </summary>
		protected override RegisterAddress GetANewInstance(ushort startAddress, ushort numberOfRegisters) {
			return new ModbusRegisterAddress_H16H04Workaround(startAddress, numberOfRegisters);
		}

		/// <summary>
		/// Returns 1 regardless of either buffer size, so each write covers a single address.
		/// </summary>
		protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) {
			return 1;
		}
	}
}
