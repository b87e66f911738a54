/*
 * Detects the poly code with the same overrides and identification command as
 * DalvatoModbusPCHRule. It matches a different slice of the data and classes the result as
 * AsPolyCode in an ASCIIIdentityCode.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using BusinessObjects;
  using Dalvato.Go.Common.Helpers;
  using Dalvato.Go.Constants.Enums;
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using MemoryAddresses;
  using ProtocolCodecs;

  [Serializable]
  [ArchiveType(20109)]
  public class DalvatoModbusPolyRule : StandardDetectionRule {
    public DalvatoModbusPolyRule() {
    }

    public DalvatoModbusPolyRule(uint[] valuesToMatch) : base(valuesToMatch) {
    }

    /// <summary>
    /// Indexes 5 to 8 are the match key positions: four consecutive indexes that skip index 4 and
    /// the range 0 to 3 used by the PCH rule.
    /// </summary>
    private static int[] MATCH_KEY_POSITION_TO_MATCH = new int[] { 5, 6, 7, 8 };

    protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates) {
      return new ModbusDalvatoPolycarbonateAndCIMIdentificationCommand(networkCoordinates);
    }

    protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) {
      return ByteConversions.ToUInt32FromASCIIHexBytes(keyValue);
    }

    protected override void HardcodedInitializations() {
      IdentityCodeClass = IdentityCodeClass.AsPolyCode;
      IdentityCodeType = typeof(ASCIIIdentityCode);
    }

    protected override int[] MatchKeyPositionsToMatch {
      get { return MATCH_KEY_POSITION_TO_MATCH; }
    }
  }
}
