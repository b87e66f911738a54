/*
 * Detection rule for a device family. It overrides StandardDetectionRule hooks to build a
 * family-and-release identification command and to read a match key as a big-endian unsigned
 * 32-bit value. It also marks its identity codes as family-class binary codes and selects the
 * key's first two positions for matching.
 */
using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
    [Serializable]
    [ArchiveType(20103)]
    public class MicronetFamilyRule : StandardDetectionRule
    {
        public MicronetFamilyRule() { }

        /// <summary>
        /// One-based field positions. FAMILY_HIGH_POSITION and FAMILY_LOW_POSITION give this rule
        /// its indexes, and the release pair, minus one, equals the {2, 3} used by
        /// MicronetReleaseRule.
        /// </summary>
        public const int FAMILY_HIGH_POSITION = 1;
        public const int FAMILY_LOW_POSITION = 2;
        public const int RELEASE_HIGH_POSITION = 3;
        public const int RELEASE_LOW_POSITION = 4;

        public MicronetFamilyRule(uint[] valuesToMatch) : base(valuesToMatch) { }

		/// <summary>
		/// The one-based positions minus one give zero-based indexes: 1 - 1 = 0 and 2 - 1 = 1, so
		/// {0, 1}. The array is static, so every instance shares it.
		/// </summary>
		private static int[] MATCH_KEY_POSITION_TO_MATCH = new int[2] { FAMILY_HIGH_POSITION - 1, FAMILY_LOW_POSITION - 1 };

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
			IdentityCodeClass = IdentityCodeClass.AsFamilyCode;
			IdentityCodeType = typeof(BinaryIdentityCode);
		}

		protected override int[] MatchKeyPositionsToMatch 
		{
			get { return MATCH_KEY_POSITION_TO_MATCH; }
		}

	}
}
