/*
 * Detection rule for PCH codes. It builds a PCH identification command, converts a match key from
 * big-endian bytes to an unsigned 32-bit value, and marks its identity codes as PCH-class binary
 * codes. Unlike the other Micronet rules, it offers no match key positions.
 */
using System;
using Conversion;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
	[Serializable]
	[ArchiveType(20104)]
	public class MicronetPCHRule : StandardDetectionRule
	{
		public MicronetPCHRule() {	}

		public MicronetPCHRule(uint[] valuesToMatch) : base(valuesToMatch) {	}

        protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates)
        {
            return new MicronetIdentificationPCHCommand(networkCoordinates);
        }

		protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) 
		{
			return ByteConversions.ToUInt32(keyValue, Endianness.BigEndian);
		}

		protected override void HardcodedInitializations() 
		{
			IdentityCodeClass = IdentityCodeClass.AsPCHCode;
			IdentityCodeType = typeof(BinaryIdentityCode);
		}

		protected override int[] MatchKeyPositionsToMatch 
		{
			// Every read of this property throws. The exception message comes from the embedded
			// string table.
			get { throw new Exception(EmbeddedStringTable.ReadString(6303)); }
		}

	}
}
