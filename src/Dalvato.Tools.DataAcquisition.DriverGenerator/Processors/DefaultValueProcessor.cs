using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// This processor runs excel sheets that define <code>DefaultValues</code>.
    /// 
    /// This function allows for an architecture where several different identity codes, supported by the same driver base, may differ
    /// in their default values, because of limitations or enhancements each one provides. Every identity code has one and exactly
    /// one column in the DefaultValues sheet, which contains the value of that identity code and the parameters it relates to.
    /// 
    /// Additionally the column of each model code in the sheet must live on the same row as the identity code it references, as defined
    /// in the IdentityCode sheet.
    /// </summary>
    public class DefaultValueProcessor : IdentityCodeIteratorProcessor
    {
        #region defines
        /// <summary>
        /// Give-up threshold for the column scan: after this many consecutive columns without a
        /// readable identity code header the search stops, even if the sheet is wider.
        /// </summary>
        private const Int32 MODEL_CODE_MAX_RETRIES = 10;
        private const Int32 MODEL_CODE_MIN_DONE = 0;
        private const Int32 MODEL_CODE_MIN_FOR_CMM = 1;

        // modbus specific
        private const String PROTOCOL_MICRONET = "MICRONET";
        private const String PROTOCOL_MODBUS = "MODBUS";
        #endregion
        #region members
        #endregion
        #region constructors
        public DefaultValueProcessor()
        {
            #region methods
            #endregion
        }

        #endregion

        /// <summary>
        /// Header protocol strings are matched exactly, case included; a header naming any other
        /// protocol makes its column unreadable for the scan.
        /// </summary>
        private static MapItem<String, NetworkProtocol>[] NETWORK_PROTOCOLS_MAP = new MapItem<String, NetworkProtocol>[] {
            new MapItem<String, NetworkProtocol>(PROTOCOL_MICRONET, NetworkProtocol.Micronet),
            new MapItem<String, NetworkProtocol>(PROTOCOL_MODBUS, NetworkProtocol.Modbus)
        };

        protected override bool RunSingleIdentityCode(IdentityCode modelCode, ExcelSheet sheet, Driver driver)
        {
            // A null argument is a failure, while a missing column below only warns and still
            // reports success.
            if (modelCode == null || sheet == null || driver == null) return false;

            Int32? dataModelIndex = GetDataModelIndex(modelCode, sheet);
            Boolean result = true;

            // Model code not found, cannot go one.
            if (dataModelIndex == null)
            {
                // The identity code has no column for this protocol, so it warns and returns true;
                // its default values are simply left unset.
                var warning = new Warning("MODELCODE_MISSING", new String[] { modelCode.AsUInt32.ToString(), CompilerConfiguration.CompilingProtocol.ToString() });
                warning.SheetName = sheet.SheetName;
                warning.ColumnName = "";
                warning.RowName = "";
                AddNotification(warning);
                return true;
            }

            // Every parameter of the driver is looked up by its id as a row name, so a sheet row
            // whose id matches no parameter is never read.
            foreach (var parameterSpecification in driver.ParametersBody.Parameters.Values)
            {
                var parameterId = parameterSpecification.Id.ToString();

                if (!sheet.HasRow(parameterId))
                {
                    var warning = new Warning("MODELCODE_PARAMETER_MISSING", new String[] { parameterId, modelCode.AsUInt32.ToString(), CompilerConfiguration.CompilingProtocol.ToString() });
                    warning.SheetName = sheet.SheetName;
                    warning.ColumnName = "";
                    warning.RowName = "";
                    AddNotification(warning);
                    continue;
                }

                Error operationError = null;

                String stringValue = sheet.GetElement(dataModelIndex.Value, parameterId);
                DataValue convertedValue = null;

                // this will set operationError and value null
                if (String.IsNullOrEmpty(stringValue))
                {
                    // An empty cell is an error, not a blank default; the parameter's slot is left
                    // untouched.
                    operationError = new Error(CommonErrors.EMPTY_OR_INVALID_STRING);
                }
                else
                {
                    convertedValue = parameterSpecification.GetEmptyDataValue();

                    // setup a nicer value
                    if (convertedValue.DataValueType == DataValueType.Unknown)
                    {
                        // Unknown-typed values keep the cell text as it is; typed values must
                        // parse as a 32-bit integer and go through the legacy format conversion.
                        convertedValue.SetValue(stringValue);
                    }
                    else
                    {
                        Int32? rawValue = StringConversions.ToInt32(stringValue);
                        if (rawValue == null)
                        {
                            operationError = new Error("DEFAULT_VALUE_RAW_VALUE_INVALID_INTEGER");
                        }
                        else
                        {
                            operationError = CommonProcessors.ProcessParameterLegacyFormatValue(convertedValue, rawValue.Value);
                        }
                    }
                }

                Int32 parameterArrayIndex = 0;

                // The slot in DefaultValues is the position of the identity code in the driver,
                // not the sheet column; a code unknown to the driver overrides any conversion
                // error above.
                if (modelCode != null)
                {
                    Int32? safeParameterArrayIndex = driver.GetIdentityCodeIndex(modelCode);
                    if (safeParameterArrayIndex == null)
                    {
                        operationError = new Error("GENERIC_MODELCODE_NOTFOUND", new String[] { modelCode.ToString() });
                    }
                    else
                    {
                        parameterArrayIndex = safeParameterArrayIndex.Value;
                    }
                }

                if (operationError != null)
                {
                    operationError.SheetName = sheet.SheetName;
                    // The column is reported as the numeric sheet column index, since the header
                    // cells hold code and protocol rather than a name.
                    operationError.ColumnName = dataModelIndex.ToString();
                    operationError.RowName = parameterId;
                    AddNotification(operationError);

                    result = false;
                }
                else
                {
                    // if this is the first time, prepare the array with the default values. This must be made with all the parameters
                    // defined in the metamodel otherwise load fails
                    if (parameterSpecification.DefaultValues == null)
                    {
                        // Sized to reach this identity code's slot, so codes processed later may
                        // grow it further; slots of codes without a value stay null.
                        parameterSpecification.DefaultValues = new DataValue[parameterArrayIndex + 1];
                    }
                    

                    // reinitialize the object and make more space for the new identity code. We cannot rely on default values length only, because keys may have null
                    // defaults if they do not make sense in this context, and that would puzzle the length of the array. In a sense DefaultValues = DefaultValues[MAX] where
                    // MAX is modelCodeIndex. This is inefficient but cannot be solved until legacy format exists.
                    if(!(parameterArrayIndex < parameterSpecification.DefaultValues.Length))
                    {
                        // Grow to exactly index + 1, keeping earlier slots: e.g. length 2 and
                        // index 4 gives length 5 with slots 2 and 3 null.
                        DataValue[] newDefaultValue = new DataValue[ parameterArrayIndex + 1];
                        Array.Copy(parameterSpecification.DefaultValues, newDefaultValue, parameterSpecification.DefaultValues.Length);
                        parameterSpecification.DefaultValues = newDefaultValue;
                    }        

                    parameterSpecification.DefaultValues[parameterArrayIndex] = convertedValue;
                }
            }
            return result;
        }

        protected override String SheetName
        {
            get { return P0435Translator.GetSheet(P0435Functions.SHEET_4_DEFAULT_VALUE, this.P0435Version); }
        }

        protected override String IndexColumn
        {
            get { return "IDENTITY_CODE"; }
        }

        /// <summary>
        /// Returns the column where this data model lives, null on failure
        /// </summary>
        /// <param name="dataModelId">The identity code of the requested data model</param>
        /// <param name="sheet">The DefaultValues excel sheet</param>
        /// <returns></returns>
        private Int32? GetDataModelIndex(IdentityCode dataModelId, ExcelSheet sheet)
        {
            var surplusEmptyColumns = 0;
            var currentColumns = 0;
            var datamodelNumericPart = dataModelId.AsUInt32;

            // since it can't be null within this context, but the value still needs to be checked
            if (datamodelNumericPart == null)  return null;

            // Scans left to right and returns the first column whose code matches and whose
            // protocol is the one being compiled, or any protocol when the header is ignored.
            while (surplusEmptyColumns < MODEL_CODE_MAX_RETRIES && currentColumns < sheet.XDim)
            {
                // is this a valid column to check?
                UInt32? headerCodeValue;
                NetworkProtocol networkProtocol;

                if (GetSheetColumnModelCodeValues(sheet, currentColumns, out headerCodeValue, out networkProtocol))
                {
                    // Only consecutive unreadable columns count towards the give-up limit; a
                    // readable header resets it.
                    surplusEmptyColumns = 0;

                    if (datamodelNumericPart == headerCodeValue)
                    {
                        if (CompilerConfiguration.IgnoreProtocolHeader || CompilerConfiguration.CompilingProtocol == networkProtocol)
                        {
                            return currentColumns;
                        }
                    }
                }
                else
                {
                    surplusEmptyColumns++;
                }

                currentColumns++;
            }

            return null;
        }

        private Boolean GetSheetColumnModelCodeValues(ExcelSheet sheet, int columnNumber, out UInt32? modelCodeNumericPart, out NetworkProtocol requestedProtocol)
        {
            modelCodeNumericPart = null;
            requestedProtocol = 0; // default value

            String modelCodeNumericPartString;
            String modelCodeProtocolString;

            switch (this.P0435Version)
            {
                case P0435Version.V3_16:
                    // In this layout code and protocol sit side by side on header row 1, so the
                    // next column must exist too.
                    if(sheet.HasColumn(columnNumber + 1))
                    {
                        modelCodeNumericPartString = sheet.GetElement(columnNumber, 1);
                        modelCodeProtocolString = sheet.GetElement(columnNumber + 1, 1);
                    }
                    else
                    {
                        return false;
                    }
                    
                    break;
                case P0435Version.V4_1:
                    if(sheet.HasColumn(columnNumber))
                    {
                        // In this layout code and protocol share a column, on header rows 0 and 1.
                        modelCodeNumericPartString = sheet.GetElement(columnNumber, 0);
                        modelCodeProtocolString = sheet.GetElement(columnNumber, 1);
                    }
                    else
                    {
                        return false;
                    }
                    break;
                default:
                    // Reached for any other sheet layout, including an unrecognized one.
                    throw new Exception("default_values_specs_unrecognized_protocol");
            }

            modelCodeNumericPart = StringConversions.ToUInt32(modelCodeNumericPartString);

            if (modelCodeNumericPart == null)
                return false;

            foreach (var networkProtocol in NETWORK_PROTOCOLS_MAP)
            {
                if (networkProtocol.APart == modelCodeProtocolString)
                {
                    requestedProtocol = networkProtocol.BPart;
                    return true;
                }
            }

            // A numeric code with an unlisted protocol still counts as an unreadable column.
            return false;
        }
    }
}
