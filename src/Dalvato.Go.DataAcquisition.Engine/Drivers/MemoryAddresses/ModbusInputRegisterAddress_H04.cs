/*
 * Abstract base for Modbus input register addresses that fixes RegisterType to Input. It leaves
 * the write command, weight and instance creation to subclasses such as the two it lists.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses {
	[Serializable]
	[ArchiveType(11013)]
	[XmlInclude(typeof(ModbusRegisterAddress_H16H04Workaround))]
	[XmlInclude(typeof(ModbusInputRegisterAddress_H04Orthodox))]
	public abstract class ModbusInputRegisterAddress_H04 : ModbusRegisterAddress {
		
		public ModbusInputRegisterAddress_H04() {
		}
		
		public ModbusInputRegisterAddress_H04(ushort startAddress, ushort numberOfRegisters) : base(startAddress, numberOfRegisters) {
		}
		
		[XmlIgnore]
		public override ModbusRegisterType RegisterType {
			get { return ModbusRegisterType.Input; }
		}
	}
}
