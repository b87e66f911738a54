using System;
using System.Linq;
using App.DriverExport;
using Dalvato.Go.BusinessObjects.UDMTypes.DataAcquisition.Protocols;
using Dalvato.Go.Common.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.DataAcquisition.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.ConditionalOperators;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.LiteralsManagement;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.RealTimes;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Utils.ZipManagerWithCrc;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Base class for data value generating processors
    /// </summary>
    /// <typeparam name="T">Data values type</typeparam>
    public abstract class DataValueBasedDataModelProcessor<T> : DataModelProcessor<T>
        where T : ICompilable
    {
        #region Constants

        /// <summary>
        /// Measurement unit code of boolean values
        /// </summary>
        private const string BOOLEAN_UNIT_CODE = "VMU00032";

        /// <summary>
        /// Measurement unit code of text values
        /// </summary>
        private const string TEXT_UNIT_CODE = "VMU00021";

        #endregion

        #region Instance methods

        /// <summary>
        /// Instantiate a numeric specification
        /// </summary>
        /// <returns>The created data value</returns>
        protected abstract T InstantiateNumericSpecification();

        /// <summary>
        /// Instantiate a boolean specification
        /// </summary>
        /// <returns>The created data value</returns>
        protected abstract T InstantiateBooleanSpecification();

        /// <summary>
        /// Instantiate a string specification
        /// </summary>
        /// <returns>The created data value</returns>
        protected abstract T InstantiateStringSpecification();

        #endregion

        /// <summary>
        /// Instantiate a numeric, boolean or string object be means of the MUppAbbrev code
        /// </summary>
        /// <param name="mainSheet">The S4 sheet or similar</param>
        /// <param name="itemId">The row id</param>
        /// <param name="itemObject">The instantiated item or null in case of errors</param>
        /// <returns>true if no error was found, false otherwise</returns>
        protected bool ObjectInstantiator(ExcelSheet mainSheet, string itemId, out T itemObject)
        {
            var success = true;

            // Each version path must assign itemObject before returning. An unsupported version
            // throws instead of returning false, so a row never gets a silent numeric default for
            // an unknown version.
            switch (this.P0435Version)
            {
                case P0435Version.V3_16:
                    success &= ObjectInstantiatorV3_16(mainSheet, itemId, out itemObject);
                    break;
                case P0435Version.V4_1:
                    success &= ObjectInstantiatorV4_1(mainSheet, itemId, out itemObject);
                    break;
                default:
                    throw new Exception("P0435Version not supported");
            }

            return success;
        }

        /// <summary>
        /// v3.16 version implementation
        /// </summary>
        private bool ObjectInstantiatorV3_16(ExcelSheet mainSheet, string itemId, out T itemObject)
        {
            var specificationType = mainSheet.GetElement(P0435Translator.GetColumns(P0435Functions.COLUMN_4_MUConst), itemId);

            // In v3.16 only the exact codes "SR" and "BR" are special. Any other text, including
            // an empty cell, becomes numeric, so this path always returns true.
            switch (specificationType)
            {
                //String managed as I05 variable
                case "SR":
                    itemObject = InstantiateStringSpecification();
                    break;
                //Boolean managed as bit
                case "BR":
                    itemObject = InstantiateBooleanSpecification();
                    break;
                //Default can only be a numeric value as single values can be calibrated
                default:
                    itemObject = InstantiateNumericSpecification();
                    break;
            }

            return true;
        }

        /// <summary>
        /// v4.1 version implementation
        /// </summary>
        private bool ObjectInstantiatorV4_1(ExcelSheet mainSheet, string itemId, out T itemObject)
        {
            //Build a condition on MUppAbbr
            string muppAbbr = mainSheet.GetElement(P0435Translator.GetColumns(P0435Functions.COLUMN_4_UNITS_OF_MEASURE), itemId);

            // MUppAbbr is not mandatory, default is numeric
            itemObject = default(T);
            // An empty units cell is not an error. It falls through to the numeric default below.
            if (!string.IsNullOrEmpty(muppAbbr))
            {
                ECondition condition;
                // The parser's return value is ignored. A null condition is the only failure
                // signal checked here.
                RpnConditionParser.TryParseCondition(muppAbbr, out condition);
                if (condition != null)
                {
                    var measurementUnits = condition.GetMeasurementUnits();
                    // Only a condition naming exactly one unit can select boolean or text. Zero or
                    // several units always fall through to numeric, even if one of them is the
                    // boolean or text code.
                    if (measurementUnits.Length == 1)
                    {
                        // Verify if we must instantiate a boolean specification
                        if (measurementUnits[0] == BOOLEAN_UNIT_CODE)
                        {
                            itemObject = InstantiateBooleanSpecification();
                            return true;
                        }
                        // Verify if we must instantiate a string specification
                        if (measurementUnits[0] == TEXT_UNIT_CODE)
                        {
                            itemObject = InstantiateStringSpecification();
                            return true;
                        }
                    }
                }
                else
                {
                    // An unparsable units formula is reported against this row's units column.
                    // itemObject stays default(T), so callers must check the return value before
                    // using it.
                    var error = new Error(ErrorMessage.INVALID_FORMULA, muppAbbr);
                    error.RowName = itemId;
                    error.ColumnName = P0435Translator.GetColumns(P0435Functions.COLUMN_4_UNITS_OF_MEASURE);
                    error.SheetName = mainSheet.SheetName;
                    AddNotification(error);

                    return false;
                }
            }

            // Instantiate numeric as default in every other case
            itemObject = InstantiateNumericSpecification();

            // Reached for an empty cell, for several units, or for one unit that is neither the
            // boolean nor the text code.
            return true;
        }

        #region Specializers for numeric, boolean and string

        /// <summary>
        /// This method configures everything needed for handling a string value, it is shared with the classes for R4 and FCON registers.
        /// </summary>
        /// <typeparam name="U">Type of the data value to manage, it can be one between NumericDataValue, BooleanDataValue, StringDataValue</typeparam>
        /// <param name="sheet">The sheet containing the current shaping row</param>
        /// <param name="specification">Empty data value to build inside the method</param>
        /// <param name="id">The row identifier to process</param>
        /// <returns>A flag indicating the successful consume of the row</returns>
        protected bool SpecializedBuilderForStringSpecification<U>(ExcelSheet sheet, U specification, string id)
            where U : T, IValueAccessCoordinatesProperty, IStringLengthProperty
        {
            uint? stringLength;
            // The returned length is the character count. In v3.16 it is read from the high limit
            // column, in v4.1 from the filter column.
            var error = FilterElementUint(sheet, id, out stringLength);
            if (error != null)
            {
                error.RowName = id;
                error.SheetName = sheet.SheetName;
                AddNotification(error);
                // Returning before any assignment leaves the specification untouched when the
                // length cannot be read.
                return false;
            }

            // Shaping of the string's length data
            specification.StringLength = (int)stringLength.Value;

            // Address: Setting the string length for DRVOS address.
            // Now, since the P0435 standard, R4s are ascii instead of binary, so the code must shape the readback needed for an ascii R4.
            if (specification.ValueAccessCoordinates is null)
            {
                error = new Error("Coordinates of the value are not set.");
                error.RowName = id;
                error.SheetName = sheet.SheetName;
                AddNotification(error);
                return false;
            }
            if (specification.ValueAccessCoordinates.MemoryAddress is DRVOSAddress)
            {
                // There is one byte per character, so for example a 10-character string gives 80
                // bits. BitCount and SingleSize are then narrowed to ushort and byte.
                var stringLengthBits = stringLength.Value * 8;
                specification.ValueAccessCoordinates.BitCount = (ushort)stringLengthBits;
                var ad = specification.ValueAccessCoordinates.MemoryAddress as DRVOSAddress;
                // Lets the device return fewer bytes than the declared size for this address.
                ad.AllowShorterPacket = true;
                ad.SingleSize = (byte)stringLength.Value;
            }
            else throw new Exception("NOT CODED YET!");

            // Only reached for a DRVOS address, because the other branch throws. Merging is
            // disabled so the string is not combined with neighbouring addresses.
            specification.ValueAccessCoordinates.MemoryAddress.AllowAddressMerging = false;

            // Ensuring the possibility to skip a readback
            specification.ValueAccessCoordinates.CanISkipReadback = true;

            // Inverting the endianess
            specification.ValueAccessCoordinates.IsLittleEndian = !specification.ValueAccessCoordinates.IsLittleEndian;

            //  Must always fill with spaces when dealing with ascii strings
            byte[] filling = new byte[stringLength.Value];
            // The buffer has the same length as the string. For example, a length of 4 gives four
            // space bytes, and a length of 0 gives an empty buffer.
            for (var i = 0ul; i < stringLength.Value; i++) filling[i] = (byte)' ';
            specification.ValueAccessCoordinates.ReadbackEmulationFillingData = filling;

            return true;
        }

        /// <summary>
        /// This method configures everything needed for handling a boolean value, it is shared with the classes for R4 and FCON registers.
        /// </summary>
        /// <typeparam name="U">Type of the data value to manage, it can be one between NumericDataValue, BooleanDataValue, StringDataValue</typeparam>
        /// <param name="sheet">The sheet containing the current shaping row</param>
        /// <param name="specification">Empty data value to build inside the method</param>
        /// <param name="id">The row identifier to process</param>
        /// <returns>A flag indicating the successful consume of the row</returns>
        protected bool SpecializeBuilderForBooleanSpecification<U>(ExcelSheet sheet, U specification, string id)
            where U : T, IValueAccessCoordinatesProperty
        {
            Error error = null;

            string lowLimitSection = P0435Translator.GetColumns(P0435Functions.COLUMN_4_LOW_LIMIT, this.P0435Version);
            string highLimitSection = P0435Translator.GetColumns(P0435Functions.COLUMN_4_HIGH_LIMIT, this.P0435Version);
            string lowLimit = sheet.GetElement(lowLimitSection, id);
            string highLimit = sheet.GetElement(highLimitSection, id);

            //Low limit must be always 0 and high limit must be always 1
            if (lowLimit != "0" || highLimit != "1")
            {
                error = new Error("Boolean values require 0 as low limit and 1 as high limit.");
                error.RowName = id;
                // When both limits are wrong, only the low limit column is reported.
                error.ColumnName =
                    (lowLimit != "0") ?
                    lowLimitSection :
                highLimitSection;
                error.SheetName = sheet.SheetName;
                AddNotification(error);
                return false;
            }

            //The specification object was already initialized with a datavalue of num enclosing one bit
            //Since P0435 standard, R4s are ascii instead of binary
            if (specification.ValueAccessCoordinates.BitCount > 8)
            {
                int byteCount = (specification.ValueAccessCoordinates.BitCount + 7) / 8;
                specification.ValueAccessCoordinates.ReadbackEmulationFillingData = new byte[byteCount];
            }

            return true;
        }

        /// <summary>
        /// This method configures everything needed for handling a shaped-numeric values, it is shared with the classes for R4 and FCON registers.
        /// </summary>
        /// <typeparam name="U">Type of the data value to manage, it can be one between NumericDataValue, BooleanDataValue, StringDataValue</typeparam>
        /// <param name="sheet">The sheet containing the current shaping row</param>
        /// <param name="specification">Empty data value to build inside the method</param>
        /// <param name="id">The row identifier to process</param>
        /// <returns>A flag indicating the successful consume of the row</returns>
        protected bool SpecializedBuildForNumericSpecification<U>(ExcelSheet sheet, U specification, string id)
            where U : T, IMultiplicatoConditionProperty
        {
            // Error occurred during building the variable specification
            ECondition specificationCondition = null;
            // The builders return errors without row or sheet, and those are completed here before
            // notifying.
            var error = BuildDecimalPositionCondition(sheet, id, out specificationCondition);
            if (error != null)
            {
                error.RowName = id;
                error.SheetName = sheet.SheetName;
                AddNotification(error);
                return false;
            }

            // This can be null when the decimal position cell is empty, because an empty cell is
            // not treated as an error.
            specification.MultiplicatorCondition = specificationCondition;
            return true;
        }
        #endregion

        #region Specialized methods for P0435 conformity v3.16 and v4.1

        /// <summary>
        /// Builds the decimal position condition from the decimal position S4 column according to the version of P0435
        /// </summary>
        /// <param name="sheet">The sheet which contains the data to use for building</param>
        /// <param name="id">The row id of the row to use for id</param>
        /// <param name="condition">Out argument - the constructed condition</param>
        /// <returns>Eventual error - null if no error occurred</returns>
        private Error BuildDecimalPositionCondition(ExcelSheet sheet, string id, out ECondition condition)
        {
            Error error = null;

            // An unsupported version throws here too, keeping the same version set as
            // ObjectInstantiator.
            switch (this.P0435Version)
            {
                case P0435Version.V3_16:
                    error = BuildDecimalPositionConditionV3_16(sheet, id, out condition);
                    break;
                case P0435Version.V4_1:
                    error = BuildDecimalPositionConditionV4_1(sheet, id, out condition);
                    break;
                default:
                    throw new Exception("P0435Version not supported");
            }

            return error;
        }

        #region S4 column processing version 3.16

        /// <summary>
        /// Builds the decimal position condition from the decimal position S4 column in version 3.16
        /// </summary>
        /// <param name="sheet">The sheet which contains the data to use for building</param>
        /// <param name="id">The row id of the row to use for id</param>
        /// <param name="condition">Out argument - the constructed condition</param>
        /// <returns>Eventual error - null if no error occurred</returns>
        private Error BuildDecimalPositionConditionV3_16(ExcelSheet sheet, string id, out ECondition condition)
        {
            condition = null;

            // Load cell text
            var column = P0435Translator.GetColumns(P0435Functions.COLUMN_4_DECIMAL_POSITION, P0435Version.V3_16);
            // The v3.16 column is requested explicitly, independent of the processor's current
            // version.
            var cellText = sheet.GetElement(column, id);

            // Empty cell, then skip the condition building
            if (string.IsNullOrEmpty(cellText))
            {
                // An empty cell yields no condition and no error.
                return null;
            }

            // Convert to int
            var cellTextInt32 = StringConversions.ToInt32(cellText);
            if (!cellTextInt32.HasValue)
            {
                // Any non-integer text, such as a decimal or a formula, is rejected in v3.16.
                // Formulas are only accepted by the v4.1 path.
                var error = new Error(ErrorMessage.DECIMAL_POSITION_CELL_EXPECTED_INT);
                error.ColumnName = column;
                return error;
            }

            // Building data value
            var dataValue = new NumericDataValue(true, 0, 8);
            // The integer from the cell becomes a constant value in the data value below.
            dataValue.SetValue<decimal>(cellTextInt32.Value);

            // Building expression for expression
            condition = new ECondition();
            // The result is a single-item RPN condition that always evaluates to that constant.
            condition.AddRpnItem(new RpnValue(dataValue));

            return null;
        }

        #endregion

        #region S4 column processing version 4.1

        /// <summary>
        /// Builds the decimal position condition from the decimal position S4 column in version 4.1
        /// </summary>
        /// <param name="sheet">The sheet which contains the data to use for building</param>
        /// <param name="id">The row id of the row to use for id</param>
        /// <param name="condition">Out argument - the constructed condition</param>
        /// <returns>Eventual error - null if no error occurred</returns>
        private Error BuildDecimalPositionConditionV4_1(ExcelSheet sheet, string id, out ECondition condition)
        {
            condition = null;

            // Load cell text
            var column = P0435Translator.GetColumns(P0435Functions.COLUMN_4_DECIMAL_POSITION, P0435Version.V4_1);
            var cellText = sheet.GetElement(column, id);

            // In v4.1 the cell may hold a full RPN formula instead of a plain integer. An empty
            // cell again gives a null condition without error.
            if (!string.IsNullOrEmpty(cellText))
            {
                RpnConditionParser.TryParseCondition(cellText, out condition);
                if (condition == null)
                {
                    // The error carries the offending text. Row and sheet are filled in by the
                    // caller.
                    var error = new Error(ErrorMessage.INVALID_FORMULA, cellText);
                    error.ColumnName = column;
                    return error;
                }
            }

            return null;
        }

        #endregion

        #region S4 column processing for shared columns between versions

        /// <summary>
        /// Filter the high limit element
        /// </summary>
        /// <param name="sheet">The sheet to use for filtering</param>
        /// <param name="id">The current row id to filter</param>
        /// <param name="highLimit">Out argument - nullable unsigned integer (uint32) corresponding to the high limit value. If a failure occurs the value is null</param>
        /// <returns>An error if something wrong is occurred while filtering. If all right here the error is null</returns>
        private Error FilterElementUint(ExcelSheet sheet, string id, out uint? highLimit)
        {
            Error error = null;
            // An unsupported version throws here as well. A returned error therefore always means
            // the cell content was rejected, never the version.
            switch (this.P0435Version)
            {
                case P0435Version.V3_16:
                    error = FilterElementUintForV3_16(sheet, id, out highLimit);
                    break;
                case P0435Version.V4_1:
                    error = FilterElementUintForV4_1(sheet, id, out highLimit);
                    break;
                default:
                    throw new Exception("P0435Version not supported");
            }

            return error;
        }

        #region S4 column processing version 3.16

        /// <summary>
        /// Filter the high limit element in the version 3.16
        /// </summary>
        /// <param name="sheet">The sheet to use for filtering</param>
        /// <param name="id">The current row id to filter</param>
        /// <param name="highLimit">Out argument - nullable unsigned integer (uint32) corresponding to the high limit value. If a failure occurs the value is null</param>
        /// <returns>An error if something wrong is occurred while filtering. If all right here the error is null</returns>
        private Error FilterElementUintForV3_16(ExcelSheet sheet, string id, out uint? highLimit)
        {
            // Getting string containing high limit data
            string section = P0435Translator.GetColumns(P0435Functions.COLUMN_4_HIGH_LIMIT, this.P0435Version);
            var element = sheet.GetElement(section, id);
            // Converting from (string) to (unsigned integer)
            highLimit = StringConversions.ToUInt32(element);

            // Error occurred, setting the error as return
            if (!highLimit.HasValue)
            {
                // Only the column is set here. Row and sheet names are added by
                // SpecializedBuilderForStringSpecification.
                Error error = new Error(ErrorMessage.INVALID_HIGH_LIMIT_VALUE_S4);
                error.ColumnName = section;
                return error;
            }

            return null;
        }

        #endregion

        #region S4 column processing version 4.1

        /// <summary>
        /// Filter the high limit element in the version 4.1
        /// </summary>
        /// <param name="sheet">The sheet to use for filtering</param>
        /// <param name="id">The current row id to filter</param>
        /// <param name="highLimit">Out argument - nullable unsigned integer (uint32) corresponding to the high limit value. If a failure occurs the value is null</param>
        /// <returns>An error if something wrong is occurred while filtering. If all right here the error is null</returns>
        private Error FilterElementUintForV4_1(ExcelSheet sheet, string id, out uint? highLimit)
        {
            // Getting string containing the filter element
            string element = sheet.GetElement(P0435Translator.GetColumns(P0435Functions.COLUMN_4_FILTER, this.P0435Version), id);

            // Converting from (string) to (unsigned integer)
            highLimit = CommonProcessors.ProcessFilterElementsAsArray(element);
            if (highLimit.HasValue)
            {
                return null;
            }
            // Error occurred, setting the error as return
            Error error = new Error(ErrorMessage.INVALID_HIGH_LIMIT_VALUE_S4);
            // The same high limit message is reused, but it points at the filter column, where
            // v4.1 reads the length.
            error.ColumnName = P0435Translator.GetColumns(P0435Functions.COLUMN_4_FILTER, P0435Version.V4_1);
            return error;
        }

        #endregion

        #endregion

        #endregion
    }
}
