/*
 * Builds a WriteSpecification for one worksheet row by recording its id, working out how the
 * written target is addressed and compiling the value formula into a list of conditions. Access
 * uses a parsed condition when the subclass allows enhanced commands and one is produced;
 * otherwise it falls back to coordinate parsing. The formula is normalised, split on semicolons
 * into RPN conditions and then checked for consistent outputs. Problems are recorded as base-class
 * notifications and reported through boolean results.
 */
using System;
using System.Collections.Generic;
using App.DriverExport;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using static Error;
    using static Forms.FormConfiguration;

    public abstract class WriteProcessor : DataModelProcessor<WriteSpecification>
    {
#region Constants

        /// <summary>
        /// Template for a bare integer access value: "7" becomes SET(XD)=FIX(7) before parsing.
        /// </summary>
        private const string FIX_ZERO = "SET(XD)=FIX({0})";

#endregion

#region Properties

        /// <summary>
        /// Gets a value indicating whether the COP mode enhanced commands are allowed.
        /// </summary>
        protected abstract bool EnhancedCommandsAllowed { get; }

#endregion

#region Constructors
#pragma warning disable 1591

        protected WriteProcessor()
        {
        }

#pragma warning restore 1591
#endregion

#region Methods

        protected override bool SpecializedBuilItem(
            ExcelSheet mainSheet
            , WriteSpecification itemSpecification
            , string itemId)
        {
            // The &= steps do not short-circuit, so value building is still parsed and reported
            // even when access conditioning fails; the item succeeds only if both succeed.
            var result = true;

            itemSpecification.Id = mainSheet.GetElement(_SIGNATURE, itemId);

            result &= this.ParseAccessConditioning(mainSheet, itemId, itemSpecification);
            result &= this.ParseValueBuilding(mainSheet, itemId, itemSpecification);

return result;
        }

        /// <summary>
        /// Veryfies references between items.
        /// </summary>
        protected override bool CrossReferencesVerification(Driver driver)
        {
            // Write items get no cross-item checks, so this verification always succeeds.
            return true;
        }

#endregion

#region Protected properties

        protected override string MainColumnIndex => _WRITE_SPECIFICATIONS;

        protected override string[] CommonPropertiesMap
        {
            get
            {
                // Always throws at this level; only an override in a subclass can return a map.
                throw new Exception(_THIS_PROPERTY_IS_ONLY_FOR_SPECIALIZED_PROCESSORS_DERIVED_FROM_THIS_ONE);
            }
        }

#endregion

#region Private methods

        /// <summary>
        /// Parses and verifies conditions in the addresses values of the configurations.
        /// </summary>
        private bool ParseAccessConditioning(ExcelSheet mainSheet, string elementId, WriteSpecification writingSpecs)
        {
            var result = true;

            // Stays null when enhanced commands are not allowed, which makes the coordinate
            // parsing below run; a null from the condition processor has the same effect.
            ECondition /* out */ newEcondition = null;

            /// Parse the condition only if the management of the enhanced commands of Cop mode is enabled.
            ///
            if (this.EnhancedCommandsAllowed)
            {
                /// Build the condition.
                ///
                var conditionProvider = new ConditionProcessor(
                    mainSheet
                    , elementId
                    , CompilerConfiguration.CompilingProtocol,
                    CommonMaps.WRITE_VALUE_CONDITION_COLUMNS
                );

                result &= conditionProvider.Run(out newEcondition, true);

                base.AddNotificationRange(conditionProvider.NotificationList);

                // Assigned even when null or when Run failed.
                writingSpecs.AccessCondition = newEcondition;
            }

            /// Parse the coordinates if a condition is not set.
            ///
            if (newEcondition == null)
            {
                // A condition and coordinates are alternatives: this runs only when no access
                // condition was produced, and its result joins the overall flag.
                var uParser = new ValueAccessCoordinatesProcessor(
                    mainSheet
                    , elementId
                    , writingSpecs
                    , CompilerConfiguration.CompilingProtocol,
                    P0435Version,
                    CompilerConfiguration.IgnoreModbusREV.Value
                );

                result &= uParser.Run();
                // Notifications are merged whatever Run returned, so messages from a successful
                // run are kept as well.
                base.AddNotificationRange(uParser.NotificationList);
            }

            return result;
        }

        /// <summary>
        /// Reads the formula column, normalises it, turns it into a program and validates it,
        /// stopping at the first error; that error becomes a notification and the method returns
        /// false.
        /// </summary>
        private bool ParseValueBuilding(ExcelSheet mainSheet, string elementId, WriteSpecification writingSpecs)
        {
            Error error = null;

            var columnValue = mainSheet.GetElement(
                            _ADDRESS_IN_VALUE_FORMULA,
                            elementId
                        );

            // May rewrite columnValue in place; the enhanced-commands flag decides whether a
            // non-integer value is accepted.
            error = ParseValueBuildingProgram(ref columnValue, value: EnhancedCommandsAllowed);

            if (error == null)
            {
                EProgram valueBuildingProgram = null;

                error = PreprocessValueBuildingProgram(columnValue, out valueBuildingProgram);

                if (error == null)
                {
                    // Stored before validation, so an invalid program still ends up on the
                    // specification while the item is reported as failed.
                    writingSpecs.ValueBuildingProgram = valueBuildingProgram;

                    error = ValidateValueBuildingProgram(valueBuildingProgram);
                }
            }

            if (error != null)
            {
                // Whichever step failed, its error is tagged with the formula column, sheet and
                // row.
                error.ColumnName = _ADDRESS_IN_VALUE_FORMULA;
                error.SheetName = mainSheet.SheetName;
                error.RowName   = elementId;

                base.AddNotification(error);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// An integer such as "12" becomes SET(XD)=FIX(12); any other text is left unchanged when
        /// value is true and rejected when it is false.
        /// </summary>
        private static Error ParseValueBuildingProgram(ref string referenceValueString, bool value)
        {
            var convertedValue = StringConversions.ToInt32(referenceValueString);

            if (convertedValue != null)
            {
                referenceValueString = string.Format(FIX_ZERO, convertedValue);
            }
            else
            {
                if (!value)
                {
                    return new Error(
                        "The Access value must be an address."
                    );
                }
            }

            return null;
        }

        private static Error PreprocessValueBuildingProgram(string referenceValueString, out EProgram program)
        {
            program = new EProgram();

            // Each segment is one RPN condition and empty segments are skipped, so
            // "SET(XD)=FIX(5);" gives one condition, while an empty text or ";;" gives none and is
            // later reported as an empty statement.
            var briefcase = referenceValueString.Split(';');

            var conditionList = new List<ECondition>();

            foreach (var rp in briefcase)
            {
                if (rp != "")
                {
                    ECondition eC = null;

                    var pr = RpnConditionParser.TryParseCondition(rp, out eC);

                    if (eC == null)
                    {
                        // Stops at the first segment that does not parse and quotes it; the
                        // condition list is then never assigned.
                        return new Error( "Error in Dalvato condition:", rp );
                    }
                    else
                    {
                        conditionList.Add(eC);
                    }
                }
            }

            program.ConditionList = conditionList;

            return null;
        }

        private static Error ValidateValueBuildingProgram(EProgram program)
        {
            if (
                program == null
                || program.ConditionList.Count == 0
            )
            {
                var message = "The statement is empty.";

                return new Error(message);
            }
            else
            {

                /// Boolean flags
                ///
                var hasVars = false;
                // valid stays true only while every condition reads TableWithTime; hasVars records
                // that some condition writes TableWithTime.
                var valid = true;

                // XD output indices seen so far, used to reject duplicates and later to check that
                // numbering is contiguous.
                var xds = new Dictionary<uint, bool>();

                foreach (var eC in program.ConditionList)
                {
                    var hasVarsAux = false;

                    var varInIdList = eC.GetInputVariableIds();

                    foreach (var varInId in varInIdList)
                    {
                        var varInIdUpper = varInId;

                        if (varInIdUpper == "TableWithTime")
                            hasVarsAux = true;
                    }

                    valid &= hasVarsAux;

                    var varOutIdList = eC.GetOutputVariableIds();

                    foreach (var varOutId in varOutIdList)
                    {
                        var varOutIdUpper = varOutId;

                        if (varOutIdUpper == "TableWithTime")
                        {
                            // A condition may not both read and write TableWithTime, and only one
                            // condition in the program may write it.
                            if (hasVarsAux)
                            {
                                return new Error("It is forbidden to write in a dynamic, internal or temporized node");
                            }
                            else
                            {
                                if (hasVars)
                                {
                                    return new Error("Duplicated address:", varOutId);
                                }

                                hasVars = true;
                            }
                        }
                        else
                        {
                            // Only outputs for which ConditionalChop returns a value that parses
                            // as an unsigned decimal count as XD indices; other output names pass
                            // unchecked.
                            var aux = StringHelper.ConditionalChop(varOutId, "XD", string.Empty);

                            if (aux != null)
                            {
                                var idN = StringConversions.FromUnsignedDecimalToUInt32(aux);

                                if (idN != null)
                                {
                                    // A condition that reads TableWithTime may not write an
                                    // indexed XD either.
                                    if (hasVarsAux)
                                    {
                                        return new Error( "The statement is empty." );
                                    }

                                    var idM = idN.Value;

                                    // Example: XD0 written by two conditions fails here as a
                                    // duplicated address.
                                    if (!xds.ContainsKey(idM))
                                    {
                                        xds.Add(idM, true);
                                    }
                                    else
                                    {
                                        return new Error("Duplicated address:", varOutId);
                                    }
                                }
                            }
                        }
                    }
                }

                /// Result.
                ///
                if (valid)
                {
                    // Here every condition read TableWithTime, so any TableWithTime or indexed XD
                    // output would already have returned an error.
                    return null;
                }
                else
                {
                    if (hasVars && xds.Count > 0)
                    {
                        // Some condition writes TableWithTime while others write indexed XD
                        // outputs.
                        return new Error( "The statement is mixed, both XD and TableWithTime.");
                    }
                    else if (!hasVars && xds.Count == 0)
                    {
                        return new Error("The statement is empty.");
                    }
                    else
                    {
                        // Indices must run from zero without gaps: with XD0 and XD2, Count is 2,
                        // index 0 is found and index 1 is missing, so 1 is reported; with only a
                        // TableWithTime output the loop does not run.
                        for (uint a = 0; a < xds.Count; a++)
                        {
                            if (!xds.ContainsKey(a))
                            {
                                return new Error(
                                    "There are some gap in the data to write for one node",
                                    a.ToString()
                                );
                            }
                        }

                        return null;
                    }
                }
            }
        }

#endregion
    }
}
