using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection {
  using BusinessObjects;
  using Dalvato.Go.Common.Helpers;
  using Dalvato.Go.Constants.Enums;
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using MemoryAddresses;
  using ProtocolCodecs;


  /// <summary>
  /// Rappresenta una generica regola di detection da applicare per il riconoscimento di un determinato strumento
  /// tramite parametri di protocollo.
  /// </summary>
  public class _CustomDetectionRule : StandardDetectionRule {
    /// <summary>
    /// A rule whose request, reply check and data extraction all come from configurable patterns
    /// instead of a fixed command.
    /// </summary>
    public _CustomDetectionRule() {
    }

    /// <summary>
    /// Costruttore completo.
    /// </summary>
    /// <param name="valuesToMatch">Identifica la sorgente dati da utilizzare e i parametri per la estrazione del campo di riconoscimento.</param>
    public _CustomDetectionRule(uint[] valuesToMatch, IdentityCodeClass identityCodeClass, NetworkProtocol accessingProtocol, CustomPattern requestPattern, CustomPattern replyValidationPattern, CustomPattern dataPattern) : base(valuesToMatch)
    {
      // IdentityCodeClass is set here because HardcodedInitializations always throws for this
      // type.
      IdentityCodeClass = identityCodeClass;
      AccessingProtocol = accessingProtocol;
      RequestPattern = requestPattern;
      ReplyValidationPattern = replyValidationPattern;
      DataPattern = dataPattern;
    }

    /// <summary>
    /// Indica il protocollo di comunicazione da utilizzare per la detection dello strumento.
    /// </summary>
    [ArchiveProperty(100)]
    public NetworkProtocol AccessingProtocol { get; set; }

    /// <summary>
    /// Indica il RequestPattern da utilizzare per la detection dello strumento.
    /// </summary>
    [ArchiveProperty(101)]
    public CustomPattern RequestPattern { get; set; }

    /// <summary>
    /// Indica il ReplyValidationPattern da utilizzare per la detection dello strumento.
    /// </summary>
    [ArchiveProperty(102)]
    public CustomPattern ReplyValidationPattern { get; set; }

    /// <summary>
    /// Indica il DataPattern da utilizzare per la detection dello strumento.
    /// </summary>
    [ArchiveProperty(103)]
    public CustomPattern DataPattern { get; set; }

    #region Override dei metodi astratti:

    /// <summary>
    /// Reads the key as big-endian, so the bytes 00 00 01 2C give 300.
    /// </summary>
    protected override uint? ConvertMatchKeyValueToUInt32(byte[] keyValue) {
      return ByteConversions.ToUInt32(keyValue, Endianness.BigEndian);
    }

    protected override void HardcodedInitializations() {
      // This type has no built-in defaults, and it is set up only through the full constructor or
      // archived properties.
      throw new Exception("_INVALID_CALL");
    }

    protected override CommandCodec SpecializedGenerateIdentificationCommand(NetworkCoordinates networkCoordinates) {
      // The command is built fresh on each call from the current pattern properties, so later
      // edits to them take effect.
      return new CustomCommand(networkCoordinates, this.AccessingProtocol, false, this.RequestPattern,
        this.ReplyValidationPattern, this.DataPattern);
    }

    /// <summary>
    /// This type has no fixed key positions, so any access always throws.
    /// </summary>
    protected override int[] MatchKeyPositionsToMatch {
      get { throw new Exception("_INVALID_CALL"); }
    }

    #endregion
  }
}
