/*
 * Reads a driver workbook's "DAQ" sheet and fills a Driver's detection sequence and lifecycle
 * programs from it. Run walks a fixed list of section names in order. For each section, TryParse
 * scans the sheet's rows, picks those whose name cell equals the section and whose protocol cell
 * fits the compiling protocol, and passes each such row to that section's handler. The
 * identification handler builds detection rules in one of two ways: from one compiled program
 * (current form), or from per-cell RPN conditions packed into a single lookup address (legacy
 * form). The other handlers compile the row into a program stored on the driver, and the first
 * handler error is reported as a notification and stops the run.
 */
using App.DriverExport;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using System;
using System.Collections.Generic;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class DataAcquisitionInitProcessor : DriverBuilderProcessor
    {
        /// <summary>
        /// A handler gets the row index found by TryParse and returns null on success, or an Error
        /// that TryParse then tags with the row and sheet.
        /// </summary>
        private delegate Error RowProcessorDelegate(ExcelSheet sheet, Driver driver, Int32 rowIdx);

        private delegate void ProgramAssignerDelegate(EProgram ep);

        /// <summary>
        /// Pairs each section name with its handler. The array order is the processing order, so
        /// identification rules are built before any program section. The array is filled per
        /// instance by the constructor because the delegates bind this instance's methods.
        /// </summary>
        private Pair<String, RowProcessorDelegate>[] _parsingMethods;

        private const String IDENTIFICATION_SECTION = "IDENTIFICATION";
        private const String PRE_AUTOACQUISITION_DISCOVERY_SECTION = "PRE_AUTOACQUISITION_DISCOVERY";
        private const String PRE_RVD_DISCOVERY_SECTION = "PRE_RVD_DISCOVERY";
        private const String PRE_PARAM_WRITE_SECTION = "PRE_PARAM_WRITE";
        private const String POST_PARAM_WRITE_SECTION = "POST_PARAM_WRITE";
        private const String PRE_AUTOACQUISITION_LOOP_SECTION = "PRE_AUTOACQUISITION_LOOP";
        private const String ON_AUTOACQUISITION_START_SECTION = "ON_AUTOACQUISITION_START";
        private const String ON_AUTOACQUISITION_STOP_SECTION = "ON_AUTOACQUISITION_STOP";

        /// <summary>
        /// These are the accepted values of a section row's protocol cell; any other value makes
        /// TryParse skip the row without an error.
        /// </summary>
        private const String ANY_PROTOCOL = "ANY";
        private const String MODBUS_PROTOCOL = "MODBUS";
        private const String MICRONET_PROTOCOL = "MICRONET";

        /// <summary>
        /// These are the output variable names that identification programs may set.
        /// </summary>
        private const String MODEL_CODE = "MODELCODE";
        private const String FAMILY_CODE = "FAMILYCODE";
        private const String REVISION_CODE = "REVISIONCODE";
        private const String POLY_CODE = "POLYCODE";

        /// <summary>
        /// Maps legacy output variable names to the identity class bits they claim; FillAutoInit
        /// rejects any output variable not listed here. FAMILYCODE maps to Select.
        /// </summary>
        private static Pair<String, IdentityCodeClass>[] _identityCodeList = new Pair<String, IdentityCodeClass>[]
        {
            new Pair<string, IdentityCodeClass>(MODEL_CODE, IdentityCodeClass.Model),
            new Pair<string, IdentityCodeClass>(FAMILY_CODE, IdentityCodeClass.Select),
            new Pair<string, IdentityCodeClass>(REVISION_CODE, IdentityCodeClass.Version),
            new Pair<string, IdentityCodeClass>(POLY_CODE, IdentityCodeClass.Polymorphism),
        };

        public DataAcquisitionInitProcessor()
        {
            InitializeParsingMethodList();
        }

        public override Boolean Run(ref Dictionary<String, ExcelSheet> sheetCollection, ref Driver driver)
        {
            // A workbook without a DAQ sheet is not an error: the driver is left unchanged and the
            // run succeeds.
            if (!sheetCollection.ContainsKey("DAQ"))
                return true;

            ExcelSheet sheet = sheetCollection["DAQ"];

            // Sections run strictly in array order, and the first failure ends the run, so later
            // sections are left unparsed.
            foreach (var method in _parsingMethods)
            {
                if (!TryParse(sheet, driver, method))
                    return false;
            }

            return true;
        }

        #region Methods

        private void InitializeParsingMethodList()
        {
            _parsingMethods = new Pair<String, RowProcessorDelegate>[]
            {
                new Pair<string, RowProcessorDelegate>(IDENTIFICATION_SECTION, CalculateIdentificationLogic),
                new Pair<string, RowProcessorDelegate>(PRE_AUTOACQUISITION_DISCOVERY_SECTION, PreAutoAcquisitionDiscovery),
                new Pair<string, RowProcessorDelegate>(PRE_RVD_DISCOVERY_SECTION, PreRVDDiscovery),
                new Pair<string, RowProcessorDelegate>(PRE_PARAM_WRITE_SECTION, PreParameterWrite),
                new Pair<string, RowProcessorDelegate>(POST_PARAM_WRITE_SECTION, PostParameterWrite),
                new Pair<string, RowProcessorDelegate>(PRE_AUTOACQUISITION_LOOP_SECTION, PreAutoAcquisitionLoop),
                new Pair<string, RowProcessorDelegate>(ON_AUTOACQUISITION_START_SECTION, OnStartAutoAcquisition),
                new Pair<string, RowProcessorDelegate>(ON_AUTOACQUISITION_STOP_SECTION, OnStopAutoAcquisition),
            };
        }

        private Boolean TryParse(ExcelSheet sheet, Driver driver, Pair<String, RowProcessorDelegate> pair)
        {
            int columnIdx = 0;

            // Despite its name, columnIdx walks the sheet's y dimension and is passed to handlers
            // as their row index. Scanning stops at YDim or at the first row with an empty name
            // cell, so rows after a gap are never seen.
            while (columnIdx < sheet.YDim)
            {
                String colName = sheet.GetElement(xIdx: COLUMN_NAME_HEADER_INDEX, yIdx: columnIdx);
                String colValue = sheet.GetElement(xIdx: COLUMN_VALUE_HEADER_INDEX, yIdx: columnIdx);

                if (String.IsNullOrEmpty(colName))
                    break;

                // Every matching row is handled, not just the first. For program sections a later
                // row replaces the program set by an earlier one, while identification rows each
                // add detection rules.
                if (colName == pair.FirstItem)
                {
                    Boolean compileProcess = false;

                    // For example, a MODBUS row is compiled only when compiling for MODBUS and is
                    // silently skipped when compiling for MICRONET.
                    if (colValue == ANY_PROTOCOL)
                        compileProcess = true;
                    else if (colValue == MODBUS_PROTOCOL && CompilerConfiguration.CompilingProtocol == NetworkProtocol.MODBUS)
                        compileProcess = true;
                    else if (colValue == MICRONET_PROTOCOL && CompilerConfiguration.CompilingProtocol == NetworkProtocol.MICRONET)
                        compileProcess = true;

                    if (compileProcess)
                    {
                        Error error = pair.SecondItem(sheet, driver, columnIdx);

                        if (error != null)
                        {
                            // The handler's error only knows the cell content, so the row index
                            // and sheet name are added here before it is reported.
                            error.RowName = columnIdx.ToString();
                            error.SheetName = sheet.SheetName;
                            AddNotification(error);
                            return false;
                        }
                    }
                }

                columnIdx++;
            }

            return true;
        }

        private Error CalculateIdentificationLogic(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            // The setting is nullable, so only an explicit true selects the legacy form; null and
            // false both use the current one.
            if (CompilerConfiguration.UseLegacyCustomAuthentication != null &&
                CompilerConfiguration.UseLegacyCustomAuthentication == true)
            {
                return ParsingLegacyCustomInit(sheet, driver, rowIdx);
            }

            return ParsingCurrentAutoInit(sheet, driver, rowIdx);
        }

        private Error ParsingCurrentAutoInit(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            Error error = null;
            int columnIdx = 0;
            String elements = String.Empty;

            #region Rebuild original expression
            // Joins the row's cells from column "0" upward until the first empty one, each
            // followed by a space: cells "A", "=", "1" give "A = 1 ". The row is one expression
            // split across cells.
            while (true)
            {
                String element = sheet.GetElement(xIdx: columnIdx.ToString(), yIdx: rowIdx);

                if (String.IsNullOrEmpty(element))
                    break;

                elements += element;
                elements += " ";
                columnIdx++;
            }
            #endregion

            EProgram expr = null;
            ConditionCompiler.CompileConditions(elements, out expr);

            if (expr == null)
            {
                error = new Error(EXPRESSION_ERROR, new string[] { elements });
                return error;
            }

            // Cross links are resolved against the driver before addresses are collected, so an
            // error here aborts without touching the detection sequence.
            error = ConditionCrossLinksProcessor.FixConditionsOnTargetProgram(expr, driver);

            if (error != null)
                return error;
            
            var memAddrCollection = new MemoryAddressCollection();
            expr.AddAddresses(memAddrCollection);
            uint rxCapacity = driver.Anagraphics.RxBufferSize.Value;
            uint txCapacity = driver.Anagraphics.TxBufferSize.Value;
            // Packs the addresses the program reads into read blocks that fit the driver's receive
            // and transmit buffer sizes. The last argument is always true here, unlike the legacy
            // path, which takes it from configuration.
            var memAddrList = memAddrCollection.GetPackedAddresses(OperationType.Read, rxCapacity, txCapacity, true);

            EProgramDetectionRule detectRule = null;

            // Appends one NoRule detection rule per packed block. Only the last one later gets the
            // program and any identity class, so earlier blocks serve only to read memory.
            foreach (MemoryAddress ma in memAddrList)
            {
                detectRule = new EProgramDetectionRule();
                detectRule.MemoryAddress = ma;
                detectRule.IdentityCodeClass = IdentityCodeClass.NoRule;
                driver.Anagraphics.DetectionSequence.Add(detectRule);
            }

            // detectRule is still null only when packing yielded no blocks, that is, when the
            // program reads no address.
            if (detectRule == null)
            {
                error = new Error(AT_LEAST_ONE_MEMADDR);
                return error;
            }

            var outputVarIdList = expr.GetOutputVariableIds();

            // RemoveAny runs with Model before the Model flag is set on the last rule, which at
            // that point still carries only NoRule.
            if (outputVarIdList.Contains(MODEL_CODE))
            {
                driver.Anagraphics.DetectionSequence.RemoveAny(IdentityCodeClass.Model);
                detectRule.IdentityCodeClass |= IdentityCodeClass.Model;
            }

            detectRule.Program = expr;
            return null;
        }

        private Error ParsingLegacyCustomInit(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            int columnIdx = 0;
            var memAddrCollection = new MemoryAddressCollection();
            var outputVariableList = new List<String>();
            var lookupKeyList = new List<uint>();

            // Unlike the current form, each cell is its own RPN condition parsed separately, and
            // their addresses, output variables and lookup keys are merged across cells.
            while (true)
            {
                String element = sheet.GetElement(xIdx: columnIdx.ToString(), yIdx: rowIdx);

                if (String.IsNullOrEmpty(element))
                    break;   

                // A cell that supplied lookup keys must be the last non-empty cell of the row; any
                // further cell gives INCORRECT_SYNTAX.
                if (lookupKeyList.Count > 0)
                {
                    Error incorrectSyntax = new Error(INCORRECT_SYNTAX);
                    return incorrectSyntax;
                }

                ECondition expr = null;
                RpnConditionParser.TryParseCondition(element, out expr);

                if (expr == null || !ExtractExpression(expr, memAddrCollection, outputVariableList, lookupKeyList))
                {
                    Error error = new Error(EXPRESSION_ERROR, new string[] { element });
                    // ColumnName pins the failing cell. An empty first cell skips the loop and
                    // passes empty lists to FillAutoInit, which then fails because it gets no
                    // single address.
                    error.ColumnName = columnIdx.ToString();
                    return error;                    
                }

                columnIdx++;
            }

            return FillAutoInit(driver, memAddrCollection, outputVariableList, lookupKeyList);
        }

        private Boolean ExtractExpression(ECondition lastExpr, MemoryAddressCollection memAddrCollection, List<String> outputVariableList, List<UInt32> lookupKeyList)
        {
            // Keys are checked before addresses are added, so a rejected condition contributes no
            // addresses. Every key must be Int32Value; a non-integer key fails the whole
            // condition, and any keys it already appended stay in the list until the caller drops
            // it with the error.
            var lookupKeys = lastExpr.GetLookupKeys();

            if (lookupKeys.Count > 0)
            {
                foreach (var key in lookupKeys)
                {
                    if (key.DataValueType == DataValueType.Int32Value)
                    {
                        // The value is read as a decimal and converted to UInt32. That decimal
                        // conversion throws OverflowException for a negative value such as -1.
                        var val = key.GetValue<Decimal>();
                        lookupKeyList.Add((UInt32)val);
                    }
                    else
                        return false;
                }
            }

            lastExpr.AddAddresses(memAddrCollection);
            var outputIds = lastExpr.GetOutputVariableIds();

            // Output ids are kept unique across cells, so a variable set in two cells is processed
            // only once by FillAutoInit.
            foreach (var id in outputIds)
            {
                if (!outputVariableList.Contains(id))
                    outputVariableList.Add(id);
            }

            return true;
        }

        private Error FillAutoInit(Driver driver, MemoryAddressCollection memAddrCollection, List<String> outputVariableList, List<UInt32> lookupKeyList)
        {
            uint rxCapacity = driver.Anagraphics.RxBufferSize.Value;
            uint txCapacity = driver.Anagraphics.TxBufferSize.Value;
            MemoryAddressList memAddrList;

            try
            {
                // Packing honours ReadingContiguousOnly, which is treated as false when any link
                // of the chain is null. If that packing throws, it is retried without the
                // restriction.
                memAddrList = memAddrCollection.GetPackedAddresses(OperationType.Read, rxCapacity, txCapacity, driver?.Anagraphics?.ConfigurationCore?.ReadingContiguousOnly ?? false);
            }
            catch (Exception)
            {
                memAddrList = memAddrCollection.GetPackedAddresses(OperationType.Read, rxCapacity, txCapacity, false);
            }

            // Legacy detection needs exactly one read block. Having no addresses, or addresses too
            // spread out to fit one block, both give INVALID_LOOKUP_MEMADDR.
            if (memAddrList.Count != 1)
            {
                Error error = new Error(INVALID_LOOKUP_MEMADDR);
                return error;
            }

            var memAddr = memAddrList[0];

            // Without lookup keys, the rule is built with a null key rather than an empty array.
            var key = lookupKeyList.Count > 0 ?
                lookupKeyList.ToArray() : null;

            var detectRule = new MemoryAddressDetectionRule(key, memAddr);

            foreach (var variable in outputVariableList)
            {
                IdentityCodeClass? icc = null;

                // Matches the name linearly against _identityCodeList; an unknown name ends in
                // INVALID_IDENTITY_VARIABLE.
                foreach (var idMap in _identityCodeList)
                {
                    if (variable == idMap.FirstItem)
                    {
                        icc = idMap.SecondItem;
                        break;
                    }
                }

                if (icc.HasValue)
                {
                    // Existing rules give up the class this rule claims. A rule is dropped only
                    // when both it and icc carry Model; otherwise the bits of icc are cleared from
                    // it. For MODELCODE, a rule with Model|Custom is removed; for REVISIONCODE, a
                    // rule with Version|Model keeps only Model.
                    for (int i = 0; i < driver.Anagraphics.DetectionSequence.Count; i++)
                    {
                        DetectionRule rule = driver.Anagraphics.DetectionSequence[i];

                        if ((icc.Value & rule.IdentityCodeClass & IdentityCodeClass.Model) == IdentityCodeClass.Model)
                        {
                            driver.Anagraphics.DetectionSequence.RemoveAt(i);
                            // Stepping back keeps the element that shifted into slot i from being
                            // skipped.
                            i--;
                            continue;
                        }

                        rule.IdentityCodeClass &= ~icc.Value;
                    }

                    detectRule.IdentityCodeClass |= icc.Value;
                }
                else
                {
                    // When this error is returned, rules already changed for earlier variables
                    // stay changed, and the new rule is not added.
                    Error error = new Error(INVALID_IDENTITY_VARIABLE, new string[] { variable });
                    return error;
                }
            }

            // Custom is set in every case, so a legacy rule carries Custom even with no identity
            // variables. The rule is appended only after the loop, so the removal pass above never
            // touches it.
            detectRule.IdentityCodeClass |= IdentityCodeClass.Custom;
            driver.Anagraphics.DetectionSequence.Add(detectRule);

            return null;
        }

        /// <summary>
        /// Each program section handler compiles its row and stores the result even on failure, so
        /// a failing row leaves the target program null.
        /// </summary>
        private Error PreAutoAcquisitionDiscovery(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            var notify = ParseProgram(sheet, rowIdx, out expr);
            driver.AutoAcquisitionBody.PreDiscoveryProgram = expr;
            return notify;
        }

        private Error PreRVDDiscovery(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            var notify = ParseProgram(sheet, rowIdx, out expr);
            driver.RVDBody.PreDiscoveryProgram = expr;
            return notify;
        }

        private Error PreParameterWrite(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            var notify = ParseProgram(sheet, rowIdx, out expr);
            driver.ParametersBody.PreWriteProgram = expr;
            return notify;
        }

        private Error PostParameterWrite(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            var notify = ParseProgram(sheet, rowIdx, out expr);
            driver.ParametersBody.PostWriteProgram = expr;
            return notify;
        }

        private Error PreAutoAcquisitionLoop(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            var notify = ParseProgram(sheet, rowIdx, out expr);
            driver.AutoAcquisitionBody.PreAcquisitionLoopProgram = expr;            
            return notify;
        }

        private Error OnStartAutoAcquisition(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            var notify = ParseProgram(sheet, rowIdx, out expr);
            driver.AutoAcquisitionBody.OnStartAcquisitionProgram = expr;            
            return notify;
        }

        private Error OnStopAutoAcquisition(ExcelSheet sheet, Driver driver, Int32 rowIdx)
        {
            EProgram expr = null;
            Error error = ParseProgram(sheet, rowIdx, out expr);
            driver.AutoAcquisitionBody.OnStopAcquisitionProgram = expr;            
            return error;
        }

        /// <summary>
        /// Uses the same row joining as the current identification path, so elements ends with a
        /// trailing space.
        /// </summary>
        private Error ParseProgram(ExcelSheet sheet, Int32 rowIdx, out EProgram @expr)
        {
            int columnIdx = 0;
            String elements = String.Empty;


            #region Rebuild original expression

            while (true)
            {
                String element = sheet.GetElement(xIdx: columnIdx.ToString(), yIdx: rowIdx);

                if (String.IsNullOrEmpty(element))
                    break;

                elements += element;
                elements += " ";
                columnIdx++;
            }

            #endregion

            ConditionCompiler.CompileConditions(elements, out @expr);

            if (@expr == null)
            {
                Error error = new Error(EXPRESSION_ERROR, new string[] { elements });
                // The error describes the whole joined row, so no single column is named.
                error.ColumnName = String.Empty;
                return error;
            }

            return null;
        }

        #endregion
    }
}
