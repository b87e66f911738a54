/*
 * Describes a writable Modbus coil address range. Writes go through a ModbusCoilWriteCommand_H05
 * built from the network coordinates and this address. Each write group is capped at one address,
 * whatever the buffer sizes.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
	[Serializable]
	[ArchiveType(11018)]
	public class ModbusCoilAddress_H05H01 : ModbusBooleanAddress {
		
		/// <summary>
		/// Parameterless constructor kept because XmlSerializer needs one to rebuild instances.
		/// </summary>
		public ModbusCoilAddress_H05H01() {
		}
		
		public ModbusCoilAddress_H05H01(ushort startAddress, ushort numberOfRegisters) : base(startAddress, numberOfRegisters) {
		}
		
		public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
			return new ModbusCoilWriteCommand_H05(networkCoordinates, this);
		}
		
		[XmlIgnore]
		public override int AddressWeight {
			get { return 13; }
		}

		[XmlIgnore]
		public override ModbusBooleanType BooleanType {
			get { return ModbusBooleanType.Coil; }
		}
		
		protected override RegisterAddress GetANewInstance(ushort startAddress, ushort numberOfRegisters) {
			return new ModbusCoilAddress_H05H01(startAddress, numberOfRegisters);
		}

		/// <summary>
		/// Both buffer sizes are ignored, so the result is 1 for every input.
		/// </summary>
		protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) {
			return 1;
		}
	}
}
