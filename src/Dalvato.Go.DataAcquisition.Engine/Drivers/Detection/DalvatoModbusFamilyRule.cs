/*
 * Plugs family-code detection into the StandardDetectionRule hooks. It supplies the Modbus command
 * that reads family and release, converts the match key bytes from ASCII hex text into a number,
 * and classes the result as a family code held in an ASCIIIdentityCode.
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
  [ArchiveType(20107)]
  public class DalvatoModbusFamilyRule : StandardDetectionRule {
    public DalvatoModbusFamilyRule() {
    }

    public DalvatoModbusFamilyRule(uint[] valuesToMatch) : base(valuesToMatch) {
    }

    /// <summary>
    /// Indexes 0 to 3 are the match key positions. DalvatoModbusReleaseRule uses the same command
    /// but reads indexes 5 to 8.
    /// </summary>
    private static int[] MATCH_KEY_POSITION_TO_MATCH = new int[] { 0, 1, 2, 3 };

    protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates) {
      return new ModbusDalvatoFamilyAndReleaseIdentificationCommand(networkCoordinates);
    }

    protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) {
      return ByteConversions.ToUInt32FromASCIIHexBytes(keyValue);
    }

    protected override void HardcodedInitializations() {
      IdentityCodeClass = IdentityCodeClass.AsFamilyCode;
      IdentityCodeType = typeof(ASCIIIdentityCode);
    }

    protected override int[] MatchKeyPositionsToMatch {
      get { return MATCH_KEY_POSITION_TO_MATCH; }
    }
  }
}
