/*
 * Detection rule for polycarbonate codes. It builds a polycarbonate identification command and
 * reads the match key as a big-endian unsigned 32-bit value. It marks its identity codes as
 * poly-class binary codes.
 */
using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
    [Serializable]
    [ArchiveType(20105)]
	public class MicronetPolyRule : StandardDetectionRule
	{
		public MicronetPolyRule() {	}

		public MicronetPolyRule(uint[] valuesToMatch) : base(valuesToMatch) {	}

		/// <summary>
		/// Matches on key indexes 0 and 1, the same indexes as MicronetFamilyRule, but this array
		/// is an instance field, so each rule allocates its own.
		/// </summary>
		private int[] MATCH_KEY_POSITION_TO_MATCH = new int[2] { 0, 1 };

        protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates)
        {
            return new MicronetIdentificationPolycarbonateCommand(networkCoordinates);
        }

		protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) 
		{
			return ByteConversions.ToUInt32(keyValue, Endianness.BigEndian);
		}

		protected override void HardcodedInitializations() 
		{
			IdentityCodeClass = IdentityCodeClass.AsPolyCode;
			IdentityCodeType = typeof(BinaryIdentityCode);
		}

		protected override int[] MatchKeyPositionsToMatch 
		{
			get { return MATCH_KEY_POSITION_TO_MATCH; }
		}
	}
}
