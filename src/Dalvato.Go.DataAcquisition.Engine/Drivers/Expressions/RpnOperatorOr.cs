using System;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions {
  using Dalvato.Go.DataAcquisition.Engine.Binarization;
  using Dalvato.Go.DataAcquisition.Engine.DataModels;
  using MemoryAddresses;
  using ProtocolCodecs;

  /// <summary>
  /// Pops two values and pushes their bitwise OR. It is registered for archiving under type code
  /// 15209.
  /// </summary>
  [Serializable]
  [ArchiveType(15209)]
  public class RpnOperatorOr : RpnOperator {
    /// <summary>
    /// Parameterless constructor kept for deserialization.
    /// </summary>
    public RpnOperatorOr() {
    }

    /// <summary>
    /// Calcola il valore della relativa macro-operazione.
    /// </summary>
    /// <param name="stack">Pila di valori e operatori.</param>
    /// <returns>Il valore booleano corrispondente all'operazione effettuata.</returns>
    public override bool Solve(RpnItemStack stack, EWorkspace workspace) {
      // Estrazione del secondo operando.
      DataValue operand = stack.PopValue();

      // Estrazione del primo operando.
      DataValue operand0 = stack.PopValue();

      // Both pops have already happened here, so on failure the operands are consumed and nothing
      // is pushed back.
      if ((operand == null) || (operand0 == null))
        // Suggerimento di errore.
        return false;

      // Esecuzione delll'operazione.
      DataValue result = operand.BitwiseOr(operand0);

      // A null result from BitwiseOr is reported as a failure, and the stack stays one value
      // shorter.
      if (result == null)
        // Suggerimento di errore.
        return false;

      // Inserimento nella pila del risultato (valore booleano).
      RpnValue boolResult = new RpnValue(result);
      stack.Push(boolResult);

      return true;
    }

    /// <summary>
    /// Specifica il criterio specifico (string) per l'inizializzazione a partire dei singoli oggetti della collezione a partire da un file di configurazione.
    /// </summary>
    /// <param name="test">Parametri specifici per la configurazione.</param>
    public override bool ConfigureFromString(string test) {
      // This operator takes no configuration text, so any call here always throws.
      throw new Exception("_INVALID_CALL");
    }
  }

  /// <summary>
  /// Reads a physical register range and a mask from configuration text.
  /// </summary>
  [Serializable]
  [ArchiveType(15210)]
  public class RpnOperatorPhysicalAccessCoordinates : RpnOperatorAccessCoordinates {
    public RpnOperatorPhysicalAccessCoordinates() {
    }

    /// <summary>
    /// Specifica il criterio per l'inizializzazione a partire dei singoli oggetti della collezione a partire da un file di configurazione.
    /// </summary>
    /// <param name="test"></param>
    public override bool ConfigureFromString(string test) {
      // The previous coordinates are replaced before parsing, so a failed parse still discards
      // them.
      _accessCoordinates = new AccessCoordinates();
      PhysicalAddress address = new PhysicalAddress();
      uint[] ints = ExtractCoordsFromString(test);

      // A null result means the text could not be parsed.
      if (ints == null)
        return false;

      // The cast keeps only the low 16 bits, so 70000 becomes 4464.
      address.StartAddress = (ushort)ints[0];
      // The register count keeps only the low 8 bits, so 300 becomes 44.
      address.NumberOfRegisters = (byte)ints[1];
      _accessCoordinates.MemoryAddress = address;

      // The third extracted value is used as the mask.
      return AddMask(ints[2], _accessCoordinates);
    }
  }
}
