using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using Dalvato.Go.Common.Helpers;

  /// <summary>
  /// An identity code that stores raw bytes and reads them as a big-endian integer.
  /// </summary>
  [Serializable]
  [ArchiveType(20203)]
  public class BinaryIdentityCode : IdentityCode {
    public BinaryIdentityCode() {
    }

    /// <summary>
    /// Costruttore.
    /// </summary>
    /// <param name="valueBytes">Valore in formato binario.</param>
    /// <param name="identityCodeClass">Classe di appartenenza del codice di identificazione.</param>
    public BinaryIdentityCode(byte[] valueBytes, IdentityCodeClass identityCodeClass) : base(valueBytes, identityCodeClass) {
    }

    /// <summary>
    /// Costruttore.
    /// </summary>
    /// <param name="value">Valore in formato binario.</param>
    /// <param name="identityCodeClass">Classe di appartenenza del codice di identificazione.</param>
    public BinaryIdentityCode(uint value, IdentityCodeClass identityCodeClass) : base(value, identityCodeClass) {
    }

    public override uint? AsUInt32 {
      get {
        // Big-endian, so the bytes 00 00 00 0A read as 10.
        return ByteConversions.ToUInt32(AsBytes, Endianness.BigEndian);
      }
      set {
        // Assigning null throws, because .Value is read without a check.
        AsBytes = ByteConversions.FromUInt32(value.Value, Endianness.BigEndian);
      }
    }
  }
}
