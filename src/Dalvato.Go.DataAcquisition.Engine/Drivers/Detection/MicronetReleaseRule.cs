/*
 * Detection rule for revision codes. It sends the same family-and-release command as
 * MicronetFamilyRule but matches on the key's third and fourth positions instead of the first two.
 * It reads values as big-endian unsigned 32-bit numbers and marks identity codes as revision-class
 * binary codes.
 */
using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
    [Serializable]
    [ArchiveType(20106)]
	public class MicronetReleaseRule : StandardDetectionRule
	{
		public MicronetReleaseRule() {	}

		public MicronetReleaseRule(uint[] valuesToMatch) : base(valuesToMatch) {	}

		/// <summary>
		/// Zero-based indexes matching MicronetFamilyRule's RELEASE_HIGH_POSITION and
		/// RELEASE_LOW_POSITION: 3 - 1 = 2 and 4 - 1 = 3.
		/// </summary>
		private int[] MATCH_KEY_POSITION_TO_MATCH = new int[2] {2, 3};

        protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates)
        {
            return new MicronetIdentificationFamilyAndReleaseCommand(networkCoordinates);
        }

		protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) 
		{
			return ByteConversions.ToUInt32(keyValue, Endianness.BigEndian);
		}

		protected override void HardcodedInitializations() 
		{
			IdentityCodeClass = IdentityCodeClass.AsRevisionCode;
			IdentityCodeType = typeof(BinaryIdentityCode);
		}

		protected override int[] MatchKeyPositionsToMatch 
		{
			get { return MATCH_KEY_POSITION_TO_MATCH; }
		}
		
	}
}
