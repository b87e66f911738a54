using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using BusinessObjects;
  using Dalvato.Go.Common.Helpers;
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using MemoryAddresses;
  using ProtocolCodecs;

  /// <summary>
  /// Rappresenta una generica regola di detection da applicare per il riconoscimento di un determinato strumento
  /// tramite indirizzo di memoria.
  /// </summary>
  [Serializable]
  [ArchiveType(20112)]
  public class MemoryAddressDetectionRule : StandardDetectionRule {
    /// <summary>
    /// Setting this field directly bypasses the setter and leaves the positions and key builder
    /// stale.
    /// </summary>
    private MemoryAddress _memoryAddress;
    // Pre-calcolati i valori di posizione nel DataBuffer su cui applicare la regola:
    // l'informazione viene ricavata dalle informazioni sulla dimensione del buffer contenute dalla query (FindMemory).
    private int[] _positionToMatch;
    private const uint MODBUS_REGISTER_PID = 100;

    /// <summary>
    /// Parameterless constructor used when the rule is restored from the archive.
    /// </summary>
    public MemoryAddressDetectionRule() {
    }

    /// <summary>
    /// Costruttore completo.
    /// </summary>
    /// <param name="memoryAddress">Indirizzo di memoria associato alla regola.</param>
    /// <param name="valuesToMatch">Identifica la sorgente dati da utilizzare e i parametri per la estrazione del campo di riconoscimento.</param>
    public MemoryAddressDetectionRule(uint[] valuesToMatch, MemoryAddress memoryAddress) : base(valuesToMatch) {
      // The setter already rebuilds the positions and the key builder.
      MemoryAddress = memoryAddress;
      _positionToMatch = BuildMatchPositions(memoryAddress);
      MatchKeyBuilder = new DetectionMatchKeyBuilder(MatchKeyPositionsToMatch);
    }

    #region Properties:

    [ArchiveProperty(MODBUS_REGISTER_PID)]
    public MemoryAddress MemoryAddress {
      get { return _memoryAddress; }
      // Every assignment rebuilds the match positions and the key builder so they follow the new
      // address's DataSize. A null value throws inside BuildMatchPositions.
      set {
        _memoryAddress = value;

        _positionToMatch = BuildMatchPositions(value);
        MatchKeyBuilder = new DetectionMatchKeyBuilder(MatchKeyPositionsToMatch);
      }
    }

    #endregion

    #region override dei metodi ereditati:

    protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) {
      // The bytes are read as big-endian, so register bytes 00 00 01 2C give 300.
      return ByteConversions.ToUInt32(keyValue, Endianness.BigEndian);
    }

    protected override void HardcodedInitializations() {
      // Codes produced by this rule are raw binary and not ASCII.
      IdentityCodeType = typeof(BinaryIdentityCode);
    }

    protected override int[] MatchKeyPositionsToMatch {
      get { return _positionToMatch; }
    }

    protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates) {
      // Identification reads the configured memory address directly.
      return _memoryAddress.GetReadingCommand(networkCoordinates);
    }

    #endregion

    #region Metodi privati di supporto:

    /// <summary>
    /// Costruisce una collection di indici da utilizzare successivamente per scandire il buffer e ricavare il valore di detection
    /// </summary>
    private static int[] BuildMatchPositions(MemoryAddress address) {
      // Returns the indexes 0 to DataSize-1, so DataSize 4 gives {0,1,2,3}. A DataSize of 0 gives
      // an empty array.
      int dimension = (int)address.DataSize;
      int[] positions = new int[dimension];

      for (int i = 0; i < dimension; i++) {
        positions[i] = i;
      }

      return positions;
    }

    #endregion
  }
}
