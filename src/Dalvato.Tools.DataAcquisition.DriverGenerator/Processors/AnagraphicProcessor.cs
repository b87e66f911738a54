/*
 * Reads the mask number and the model list from a P0435 workbook and turns them into a driver's
 * anagraphic data. That data is the mask, the model lookup table, the detection sequence and the
 * network protocol; when a driver file is being created it also includes the compiler version, a
 * timestamp and a file name. Run calls the handlers in a fixed order because they pass results
 * through the shared CompilerConfiguration: HandleMask stores Msk and IsCustomDriver, HandleModels
 * stores RetrievedAnagraphicRecords, and HandleDetectionSequence reads both. Bad cell contents are
 * reported as notifications and make the result false, while a missing column is caught once in
 * Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.Helpers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Configuration;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Views.Controls;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
  public class AnagraphicProcessor : DriverBuilderProcessor
  {
    #region Private Constants

    /// <summary>
    /// Row and column of the mask cell for each P0435 layout version, picked by
    /// GetAnagraphicParameterPosition.
    /// </summary>
    private const int ANAGRAPHIC_PARAMETER_ROW_V3_16 = 5;
    private const int ANAGRAPHIC_PARAMETER_ROW_V4_1 = 1;
    private const int ANAGRAPHIC_PARAMETER_COLUMN_V3_16 = 8;
    private const int ANAGRAPHIC_PARAMETER_COLUMN_V4_1 = 11;

    private const int MODEL_NAME_ROW_V3_16 = 5;
    private const int MODEL_NAME_COLUMN_V3_16 = 9;

    private const int DRIVER_MICRONET_NAME_ROW_V4_1 = 1;
    private const int DRIVER_MICRONET_NAME_COLUMN_V4_1 = 12;

    private const string BUILD_PROTOCOL_METHOD = "AnagraphicProcessor.BuildProtocol()";

    #endregion

    public AnagraphicProcessor()
      : base()
    { }

    public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
    {
      // An unset (zero) or unrecognized layout version gives no way to locate sheets or columns,
      // so nothing is read.
      if ((P0435Version == 0) || (P0435Version == P0435Version.Unrecognized))
        return false;

      try
      {
        bool retval = true;

        // The mask has to succeed first: HandleModels (in its duplicate error) and
        // HandleDetectionSequence read CompilerConfiguration.Msk.Value, and the custom-driver flag
        // set here decides whether a detection sequence is built.
        retval &= HandleMask(sheetCollection, driver);

        if (!retval)
        {
          return false;
        }

        // The remaining handlers all run even after one fails, so every problem in the sheet is
        // notified in one pass; &= keeps the overall result false once any of them returns false.
        retval &= HandleModels(sheetCollection, driver);
        retval &= HandleDetectionSequence(driver);
        retval &= HandleProtocol(driver);

        // The version stamp and the file name are written only when a driver file is actually
        // being produced.
        if (CompilerConfiguration.CreateDriver)
        {
          retval &= HandleCompilerVersion(driver);
          retval &= HandleFilename(driver);
        }

        return retval;
      }
      catch (ColumnNotFoundException notFoundEx)
      {
        // A column looked up through the translator was absent from a sheet; the exception carries
        // the sheet and column names so the error can point at them. Other exceptions, such as an
        // unsupported protocol, propagate to the caller.
        Error error = new Error(Messages.NOTFOUND_COLUMN_IN_SHEET);
        error.SheetName = notFoundEx.SheetName;
        error.ColumnName = notFoundEx.ColumnName;

        this.AddNotification(error);

        return false;
      }
    }

    protected override bool CheckAnagraphics
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Builds a three-step full identity check for the compiling protocol: a family rule from the
    /// mask, a poly rule from the codes collected by HandleModels, and a release rule built with
    /// null. Custom drivers get an empty sequence. The sequence is attached to the driver only when
    /// one is being created, and protocols other than Micronet and Modbus throw.
    /// </summary>
    private bool HandleDetectionSequence(Driver driver)
    {
      DetectionSequence sequence = new DetectionSequence();

      NetworkProtocol protocol = CompilerConfiguration.CompilingProtocol;

      if (!CompilerConfiguration.IsCustomDriver)
      {

        DetectionRule familyRule, polyRule, releaseRule;

        // Flattens the model codes stored by HandleModels into the array the poly rule expects; if
        // every model row failed, the array is empty.
        int size = CompilerConfiguration.RetrievedAnagraphicRecords.Count;
        uint[] codes = new uint[size];
        int i = 0;

        foreach (IdentityCode code in CompilerConfiguration.RetrievedAnagraphicRecords.Keys)
          codes[i++] = code.AsUInt32.Value;

        switch (protocol)
        {
          case NetworkProtocol.Micronet:

            familyRule = new MicronetFamilyRule(new uint[] { CompilerConfiguration.Msk.Value });
            polyRule = new MicronetPolyRule(codes);
            releaseRule = new MicronetReleaseRule(null);

            break;
          case NetworkProtocol.Modbus:

            familyRule = new DalvatoModbusFamilyRule(new uint[] { CompilerConfiguration.Msk.Value });
            polyRule = new DalvatoModbusPolyRule(codes);
            releaseRule = new DalvatoModbusReleaseRule(null);

            break;
          default:
            throw new Exception(Messages.DRIVER_BUILDER_PROTOCOL_ERROR);
        }

        // Adds the PM flag to the poly rule's identity class, the same class HandleModels gives
        // every model key.
        polyRule.IdentityCodeClass |= IdentityCodeClass.PM;
        sequence.Add(familyRule);
        sequence.Add(polyRule);
        sequence.Add(releaseRule);

        sequence.SequenceType = DetectionSequenceType.FullIdentityCheck;
      }

      if (CompilerConfiguration.CreateDriver)
      {
        driver.Anagraphics.DetectionSequence = sequence;
      }

      return true;
    }

    /// <summary>
    /// Maps the P0435 layout version to the mask cell's row and column. Any other version throws,
    /// so whenever the method returns, it returns true.
    /// </summary>
    private bool GetAnagraphicParameterPosition(out int row, out int column)
    {
      switch (this.P0435Version)
      {
        case P0435Version.V3_16:
          row = ANAGRAPHIC_PARAMETER_ROW_V3_16;
          column = ANAGRAPHIC_PARAMETER_COLUMN_V3_16;
          break;

        case P0435Version.V4_1:
          row = ANAGRAPHIC_PARAMETER_ROW_V4_1;
          column = ANAGRAPHIC_PARAMETER_COLUMN_V4_1;
          break;

        default:
          throw new Exception(Messages.INVALID_P0435_VERSION);
      }

      return true;
    }

    /// <summary>
    /// Reads the mask cell and decides whether the driver is custom. A non-null result from
    /// ConditionalChop with the custom indicator and prefix marks a custom driver, and that result
    /// replaces the text that is parsed. The parsed mask goes into the shared configuration for
    /// later handlers and onto the driver.
    /// </summary>
    private bool HandleMask(Dictionary<string, ExcelSheet> sheetCollection, Driver driver)
    {
      ExcelSheet sheet = sheetCollection[P0435Translator.GetSheet(P0435Functions.MASK_NUMBER, P0435Version)];

      int row, column;

      if (!GetAnagraphicParameterPosition(out row, out column))
        return false;

      string maskCellValue = sheet.GetElement(row, column);

      string customDriverIndicator = Messages.MASKNUMBER_CUSTOMDRIVER_INDICATOR;
      string customDriverPrefix = SystemConstants.CUSTOM_MASK_PREFIX;

      string chopped = StringHelper.ConditionalChop(maskCellValue, customDriverIndicator, customDriverPrefix);
      if (chopped != null)
      {
        maskCellValue = chopped;
        CompilerConfiguration.IsCustomDriver = true;
      }
      else
        CompilerConfiguration.IsCustomDriver = false;

      // Text that is not a valid unsigned 32-bit number is reported with the cell's numeric row
      // and column, and Msk is left unchanged.
      uint? parsed = StringConversions.ToUInt32(maskCellValue);

      if (!parsed.HasValue)
      {
        Error error = new Error(Messages.ANAGRAPHIC_MASK_MALFORMED_ERROR, new string[] { maskCellValue });
        error.RowName = row.ToString();
        error.ColumnName = column.ToString();
        error.SheetName = sheet.SheetName;

        this.AddNotification(error);

        return false;
      }

      CompilerConfiguration.Msk = parsed;
      driver.Anagraphics.MaskNumber = parsed;

      return true;
    }

    /// <summary>
    /// Walks every key in the models sheet's indexer column, each expected to be a numeric model
    /// code, and maps its PM identity code to the model name and the protocol-specific driver name.
    /// Faulty rows are notified and skipped with continue, so later rows are still checked. The
    /// table is stored in the configuration even when some rows failed.
    /// </summary>
    private bool HandleModels(Dictionary<string, ExcelSheet> sheetCollection, Driver driver)
    {
      bool retval = true;

      ExcelSheet sheet = sheetCollection[P0435Translator.GetSheet(P0435Functions.MODELS_LIST, P0435Version)];
      SerializableDictionary<IdentityCode, AnagraphicRecord> anagraphicLookupTable
        = new SerializableDictionary<IdentityCode, AnagraphicRecord>();

      List<string> iterationKeys = sheet.GetIndexerColumn();
      foreach (string iterationKey in iterationKeys)
      {
        uint? modelCode = StringConversions.ToUInt32(iterationKey);
        if (!modelCode.HasValue)
        {
          Error error = new Error(Messages.ANAGRAPHIC_MASK_MALFORMED_ERROR, new string[] { iterationKey });
          error.RowName = iterationKey;
          error.SheetName = sheet.SheetName;

          this.AddNotification(error);

          retval = false;

          continue;
        }

        IdentityCode reference = new BinaryIdentityCode(modelCode.Value, IdentityCodeClass.PM);

        string modelColumn = P0435Translator.GetColumns(P0435Functions.MODEL_NAME, this.P0435Version);
        string modelName = sheet.GetElement(modelColumn, iterationKey);
        modelName = modelName.Trim();

        if (string.IsNullOrEmpty(modelName)) // if model name is empty
        {
          Error error = new Error(Messages.MODELS_MODEL_NAME_MISSING_ERROR);
          error.RowName = iterationKey;
          error.SheetName = sheet.SheetName;

          this.AddNotification(error);

          retval = false;

          continue;
        }

        // The driver name column depends on the compiling protocol; a protocol other than Micronet
        // or Modbus aborts the whole run with an exception.
        string driverName = null;
        switch (CompilerConfiguration.CompilingProtocol)
        {
          case NetworkProtocol.Micronet:
            string DRIVER_MICRONET_NAME_COLUMN = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MICRONET_PM_NAME, this.P0435Version);
            driverName = sheet.GetElement(DRIVER_MICRONET_NAME_COLUMN, iterationKey);
            break;
          case NetworkProtocol.Modbus:
            string DRIVER_MODBUS_NAME_COLUMN = P0435Translator.GetColumns(P0435Functions.COLUMN_4_MODBUS_PM_NAME, this.P0435Version);
            driverName = sheet.GetElement(DRIVER_MODBUS_NAME_COLUMN, iterationKey);
            break;
          default:
            throw new Exception(Messages.DRIVER_BUILDER_INVALID_PROTOCOL_ERROR);
        }

        driverName = driverName.Trim();
        // A driver name containing the MessagesDB marker text is an error and the row is skipped.
        if (driverName.Contains(MessagesDB.IL_NOME_CON_SPAZI_PIENI))
        {
          Error error = new Error(Messages.GENERICO);
          error.RowName = iterationKey;
          error.SheetName = sheet.SheetName;

          AddNotification(error);
          retval = false;

          continue;
        }

        // An empty driver name is only a warning: the row falls through and is still added to the
        // table.
        if (string.IsNullOrEmpty(driverName))
        {
          Warning error = new Warning(Messages.WARNING_MISSING_MODELDRIVERNAME);
          error.RowName = iterationKey;
          error.SheetName = sheet.SheetName;

          this.AddNotification(error);
        }

        // A repeated model code is an error; the first row with that code stays in the table.
        if (anagraphicLookupTable.ContainsKey(reference))
        {
          Error error = new Error(Messages.MODELS_MODEL_ALREADY_EXISTING_ERROR, new string[]
          {
            CompilerConfiguration.Msk.Value.ToString(),
            modelCode.Value.ToString()
          });

          error.RowName = iterationKey;
          error.SheetName = sheet.SheetName;

          this.AddNotification(error);

          retval = false;

          continue;
        }

        AnagraphicRecord record = new AnagraphicRecord(modelName, driverName);
        anagraphicLookupTable.Add(reference, record);
      }

      CompilerConfiguration.RetrievedAnagraphicRecords = anagraphicLookupTable;

      // The driver gets the table, plus a separate array of its keys, only when a driver is being
      // created.
      if (CompilerConfiguration.CreateDriver)
      {
        driver.Anagraphics.AnagraphicLookup = anagraphicLookupTable;
        IdentityCode[] modelCodes = new IdentityCode[anagraphicLookupTable.Count];
        int ii = 0;

        foreach (KeyValuePair<IdentityCode, AnagraphicRecord> entry in anagraphicLookupTable)
          modelCodes[ii++] = entry.Key;

        driver.Anagraphics.Models = modelCodes;
      }

      return retval;
    }

    private bool HandleProtocol(Driver driver)
    {
      // With no driver being created there is nothing to set; otherwise a missing compiling
      // protocol is an error.
      if (!CompilerConfiguration.CreateDriver)
        return true;

      NetworkProtocol? protocol = CompilerConfiguration.CompilingProtocol;

      if (!protocol.HasValue)
      {
        Error error = new Error(Messages.ANAGRAPHIC_PROTOCOL_PARAMETER_MISSING_ERROR, new string[] { Messages.PROTOCOL });

        this.AddNotification(error);

        return false;
      }

      driver.Anagraphics.NetworkProtocol = protocol.Value;

      return true;
    }

    private bool HandleCompilerVersion(Driver driver)
    {
      driver.Anagraphics.CompilerVersion = VersionAndRelease.GetVersion();
      // Stamps local wall-clock time as ticks.
      driver.Anagraphics.GenerationDateAsTicks = DateTime.Now.Ticks;

      return true;
    }

    /// <summary>
    /// A forced name is used only when ConditionalChop with the driver extension returns non-null.
    /// Otherwise the name falls back to KRXX plus the mask as eight uppercase hex digits, so mask
    /// 4660 gives KRXX_00001234, or plain KRXX when no mask is set.
    /// </summary>
    private bool HandleFilename(Driver driver)
    {
      string filename = null;

      // if the driver name is specified we take it
      if (!string.IsNullOrEmpty(CompilerConfiguration.ForceDriverName))
      {
        filename = StringHelper.ConditionalChop(CompilerConfiguration.ForceDriverName, string.Empty, ProgramConstants.DRIVER_EXTENSION);
      }

      if (filename == null)
      {
        filename = "KRXX";

        if (CompilerConfiguration.Msk.HasValue)
          filename += string.Format("_{0:X08}", CompilerConfiguration.Msk);
      }

      driver.Anagraphics.OriginalFilename = filename;

      return true;
    }
  }
}
