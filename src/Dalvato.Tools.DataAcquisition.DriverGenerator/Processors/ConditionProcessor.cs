/*
 * Reads one condition cell for a single item row and turns it into an ECondition through
 * RpnConditionParser. The constructor picks the condition column from the protocol being compiled.
 * Run then validates the cell: a blank cell may be accepted as no condition, a plain number is
 * rejected, and anything else must parse as a formula. Each failure shown is reported through
 * AddNotification with the sheet, row and column filled in, and Run returns false.
 */
using System;
using App.DriverExport;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class ConditionProcessor : Processor
    {
        #region members
        private ExcelSheet _excelSheet;
        private String _itemId;
        private String _columnName;
        #endregion
        #region constructors
        public ConditionProcessor(ExcelSheet excelSheet, String itemId, NetworkProtocol compilingProtocol, String[] columns)
        {
            _excelSheet = excelSheet;
            _itemId = itemId;
            // The column is resolved once, here. For an unsupported protocol it is null, so every
            // later Run returns false without reading the sheet, and the protocol error is already
            // queued by GetTargetColumn.
            _columnName = GetTargetColumn(columns, compilingProtocol, excelSheet);
        }
        #endregion
        #region methods
        /// <summary>
        /// The caller gets a non-null condition only when the cell held a parsable formula; a true
        /// result with a null condition means a blank cell was accepted.
        /// </summary>
        public Boolean Run(out ECondition condition, Boolean allowBlankItem)
        {
            condition = null;
            if (_columnName == null) return false;

            var conditionExpressionValue = _excelSheet.GetElement(_columnName, _itemId);

            if (String.IsNullOrEmpty(conditionExpressionValue))
            {
                if (allowBlankItem)
                {
                    // explicitly allow the null condition
                    condition = null;
                    return true;
                }
                else
                {
                    var error = new Error(CommonErrors.EMPTY_OR_INVALID_STRING);
                    error.RowName = _itemId;
                    error.ColumnName = _columnName;
                    error.SheetName = _excelSheet.SheetName;
                    AddNotification(error);
                    return false;
                }
            }

            // numeric parts cannot make up for conditions, so return an error
            if (StringConversions.ToInt32(conditionExpressionValue) != null ||
                StringConversions.FromUnsignedDecimalToUInt32(conditionExpressionValue) != null)
            {
                // For example, a cell holding "12" parses as an Int32 and is rejected here, so it
                // never reaches the formula parser.
                var error = new Error("CONDITION_CAN_ONLY_BE_FORMULA");
                error.RowName = _itemId;
                error.ColumnName = _columnName;
                error.SheetName = _excelSheet.SheetName;
                AddNotification(error);
                return false;
            }

            return TryExpressionValue(conditionExpressionValue, out condition);
        }

        private Boolean TryExpressionValue(String formula, out ECondition conditionModel)
        {
            // Success is decided by whether a model came back, not by the parser's returned flag;
            // a null model produces EXPRESSION_INVALID_SYNTAX with the formula text as its
            // argument.
            var conditionBuildResult = RpnConditionParser.TryParseCondition(formula, out conditionModel);

            String operationError = null;

            if (conditionModel == null)
            {
                operationError = "EXPRESSION_INVALID_SYNTAX";
            }

            if (operationError != null)
            {
                var error = new Error(operationError, new String[] { formula });
                error.RowName = _itemId;
                error.ColumnName = _columnName;
                error.SheetName = _excelSheet.SheetName;
                AddNotification(error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The position in arguments is fixed by protocol: index 0 for Micronet and index 1 for
        /// Modbus. Any other protocol queues a sheet-level error with empty row and column names
        /// and yields null.
        /// </summary>
        private String GetTargetColumn(String[] arguments, NetworkProtocol compilingProtocol, ExcelSheet excelSheetlet)
        {
            switch (compilingProtocol)
            {
                case NetworkProtocol.Micronet:
                    return arguments[0];
                case NetworkProtocol.Modbus:
                    return arguments[1];
                default:
                    var error = new Error("GENERIC_PROTOCOL_NOT_VALID", new String[] { MakeProtocolsAvailableString(arguments) });
                    error.SheetName = excelSheetlet.SheetName;
                    error.ColumnName = "";
                    error.RowName = "";
                    AddNotification(error);
                    return null;
            }
        }

        /// <summary>
        /// Joins the entries with ", ", so {"A", "B"} gives "A, B" and an empty array gives an
        /// empty string.
        /// </summary>
        private static String MakeProtocolsAvailableString(String[] arguments)
        {
            var result = "";
            var separator = "";
            foreach (var argument in arguments)
            {
                result += separator + argument;
                separator = ", ";
            }
            return result;
        }
        #endregion
    }
}
