/*
 * Detects the PCH code through the StandardDetectionRule hooks. It sends the same Modbus command
 * as DalvatoModbusPolyRule, turns the match key bytes from ASCII hex into a number, and records
 * the result as an AsPCHCode ASCIIIdentityCode.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using Dalvato.Go.Common.Helpers;
  using Dalvato.Go.Constants.Enums;
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using ProtocolCodecs;


  [Serializable]
  [ArchiveType(20108)]
  public class DalvatoModbusPCHRule : StandardDetectionRule {
    public DalvatoModbusPCHRule() {
    }

    public DalvatoModbusPCHRule(uint[] valuesToMatch) : base(valuesToMatch) {
    }

    /// <summary>
    /// Indexes 0 to 3 are the match key positions, which keep this rule apart from
    /// DalvatoModbusPolyRule, since that rule reads indexes 5 to 8 of the same command.
    /// </summary>
    private static int[] MATCH_KEY_POSITION_TO_MATCH = new int[] { 0, 1, 2, 3 };

    protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates) {
      return new ModbusDalvatoPolycarbonateAndCIMIdentificationCommand(networkCoordinates);
    }

    protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) {
      return ByteConversions.ToUInt32FromASCIIHexBytes(keyValue);
    }

    protected override void HardcodedInitializations() {
      IdentityCodeClass = IdentityCodeClass.AsPCHCode;
      IdentityCodeType = typeof(ASCIIIdentityCode);
    }

    protected override int[] MatchKeyPositionsToMatch {
      get { return MATCH_KEY_POSITION_TO_MATCH; }
    }
  }
}
