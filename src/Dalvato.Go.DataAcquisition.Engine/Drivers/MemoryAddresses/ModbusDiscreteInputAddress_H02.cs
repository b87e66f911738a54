/*
 * Describes a read-only Modbus discrete input address range that reports the Dirscrete boolean
 * type and weight 15. Both write-related overrides throw IntentionallyNotImplementedException, so
 * it has no write command and no write group size.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common; // Eccezioni
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
	[Serializable]
	[ArchiveType(11017)]
	public class ModbusDiscreteInputAddress_H02 : ModbusBooleanAddress {
		
		public ModbusDiscreteInputAddress_H02() {
		}
		
		public ModbusDiscreteInputAddress_H02(ushort startAddress, ushort numberOfRegisters) : base(startAddress, numberOfRegisters) {
		}
		
		/// <summary>
		/// Any caller asking for a write command here gets an exception instead of a codec.
		/// </summary>
		public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
			throw new IntentionallyNotImplementedException();
		}
		
		[XmlIgnore]
		public override int AddressWeight {
			get { return 15; }
		}

		[XmlIgnore]
		public override ModbusBooleanType BooleanType {
			get { return ModbusBooleanType.Dirscrete; }
		}
		
		/// <summary>
		/// Builds the same concrete type, so copies made through this hook keep the throwing write
		/// behaviour.
		/// </summary>
		protected override RegisterAddress GetANewInstance(ushort startAddress, ushort numberOfRegisters) {
			return new ModbusDiscreteInputAddress_H02(startAddress, numberOfRegisters);
		}

		protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) {
			throw new IntentionallyNotImplementedException();
		}
	}
}
