/*
 * Holds the identity codes of one instrument and finds one by class.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using BusinessObjects;
  using Dalvato.Go.DataAcquisition.Engine.DataModels;

  /// <summary>
  /// Rappresenta la collezione dei codici di identificazione di uno strumento.
  /// </summary>
  [Serializable]
  [ArchiveType(20250)]
  public class IdentityCodeCollection : List<IdentityCode> {
    public IdentityCodeCollection() {
    }

    /// <summary>
    /// Returns the first code whose class has every requested bit set, or null if none has. A zero
    /// class matches the first code.
    /// </summary>
    public IdentityCode Get(IdentityCodeClass identityCodeClass) {
      foreach (IdentityCode identityCode in this) {
        if ((identityCode.IdentityCodeClass & identityCodeClass) == identityCodeClass) {
          return identityCode;
        }
      }
      return null;
    }
  }
}
