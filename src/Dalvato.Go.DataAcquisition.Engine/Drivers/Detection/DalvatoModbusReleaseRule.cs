/*
 * Detects the release code by sending the same family-and-release Modbus command as
 * DalvatoModbusFamilyRule. It converts the match key bytes from ASCII hex into a number and
 * classes the result as AsRevisionCode, stored in an ASCIIIdentityCode.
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
  [ArchiveType(20110)]
  public class DalvatoModbusReleaseRule : StandardDetectionRule {
    public DalvatoModbusReleaseRule() {
    }

    public DalvatoModbusReleaseRule(uint[] valuesToMatch) : base(valuesToMatch) {
    }

    /// <summary>
    /// Indexes 5 to 8 are the match key positions, while the family rule reads indexes 0 to 3 of
    /// the same command's data.
    /// </summary>
    private static int[] MATCH_KEY_POSITION_TO_MATCH = new int[] { 5, 6, 7, 8 };

    protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates) {
      return new ModbusDalvatoFamilyAndReleaseIdentificationCommand(networkCoordinates);
    }

    protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) {
      return ByteConversions.ToUInt32FromASCIIHexBytes(keyValue);
    }

    protected override void HardcodedInitializations() {
      IdentityCodeClass = IdentityCodeClass.AsRevisionCode;
      IdentityCodeType = typeof(ASCIIIdentityCode);
    }

    protected override int[] MatchKeyPositionsToMatch {
      get { return MATCH_KEY_POSITION_TO_MATCH; }
    }
  }
}
