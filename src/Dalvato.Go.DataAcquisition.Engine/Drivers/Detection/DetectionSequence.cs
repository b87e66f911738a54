/*
 * A list of detection rules plus a SequenceType, which is And by default and archived as property
 * 1.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using System.Collections.Generic;
  using Dalvato.Go.DataAcquisition.Engine.Binarization;

  /// <summary>
  /// Specializzazione di una collezione di regole di detection.
  /// </summary>
  [Serializable]
  [ArchiveType(20100)]
  public class DetectionSequence : List<DetectionRule> {
    private DetectionSequenceType _sequenceType;

    private const uint DETECTION_SEQUENCE_TYPE_PID = 1;
    private const int DEFAULT_CAPACITY = 2;

    public DetectionSequence() : this(DEFAULT_CAPACITY) {
    }

    public DetectionSequence(int capacity) : base(capacity) {
      _sequenceType = DetectionSequenceType.And;
    }

    /// <summary>
    /// Removes every rule whose IdentityCodeClass has all bits of idClass set. i only advances when
    /// nothing is removed, because RemoveAt shifts the next rule into slot i. With [A, A|B, B] and
    /// A, [B] remains. A zero idClass removes every rule.
    /// </summary>
    public void RemoveAny(IdentityCodeClass idClass) {
      for (int i = 0; i < this.Count;) {
        if ((this[i].IdentityCodeClass & idClass) == idClass) {
          this.RemoveAt(i);
        }
        else {
          ++i;
        }
      }
    }

    #region Properties

    [ArchiveProperty(DETECTION_SEQUENCE_TYPE_PID)]
    public DetectionSequenceType SequenceType {
      get { return _sequenceType; }
      set { _sequenceType = value; }
    }

    #endregion
  }
}
