/*
 * Concrete input register address that can only be read, with weight 11. Asking it for a write
 * command or a write group size throws IntentionallyNotImplementedException.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
	[Serializable]
	[ArchiveType(11014)]
	public class ModbusInputRegisterAddress_H04Orthodox : ModbusInputRegisterAddress_H04 {
		
		/// <summary>
		/// Parameterless constructor for XmlSerializer.
		/// </summary>
		public ModbusInputRegisterAddress_H04Orthodox() {
		}
		
		public ModbusInputRegisterAddress_H04Orthodox(ushort startAddress, ushort numberOfRegisters) : base(startAddress, numberOfRegisters) {
		}
		
		public override CommandCodec GetWritingCommand(NetworkCoordinates networkCoordinates) {
			throw new IntentionallyNotImplementedException();
		}
		
		[XmlIgnore]
		public override int AddressWeight {
			get { return 11; }
		}

		/// <summary>
		/// Returns the same concrete class for the given start and count, so any copy built through
		/// this hook also stays read-only.
		/// </summary>
		protected override RegisterAddress GetANewInstance(ushort startAddress, ushort numberOfRegisters) {
			return new ModbusInputRegisterAddress_H04Orthodox(startAddress, numberOfRegisters);
		}

		protected override uint ComputeWritingBiggestAddressGroup(uint rxBufferSize, uint txBufferSize) {
			throw new IntentionallyNotImplementedException();
		}
	}
}
