/*
 * Resolves and validates the cross-references inside driver condition expressions, then prunes the
 * driver. Run first checks conditions held by parameters, resources, net commands, RVD items and
 * the two bodies, stops at the first failure and tags it with its sheet. It then removes
 * VALUE-type resources and, when parameter filtering is on, drops parameters whose access classes
 * are all below the filter level and that no kept parameter references. The check reads each
 * object's properties by reflection, takes EProgram and ECondition values, and overwrites each
 * cross-reference's access coordinates with those of the parameter, resource or write operation it
 * names by label.
 */
using System;
using System.Collections.Generic;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using System.Reflection;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using App.DriverExport;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class ConditionCrossLinksProcessor : DriverBuilderProcessor
    {
        public ConditionCrossLinksProcessor() : base() { }

        /// <summary>
        /// Each step runs only while no earlier step returned an error. Both removal steps return
        /// null here, so only the expression check can fail. Because that check runs before VALUE
        /// resources are removed, those resources are still checked and can still be found by
        /// client references. Any error is reported through AddNotification and the method returns
        /// false.
        /// </summary>
        public override bool Run(ref System.Collections.Generic.Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            Dalvato.Tools.DataAcquisition.DriverGenerator.Common.Error ErrorProcess = null;

            ErrorProcess = TreatExpressionErrors(driver);

            if (ErrorProcess == null)
                ErrorProcess = RemoveInvalidResourceInDataAcquisitionInit(driver);
            if (CompilerConfiguration.AreParametersFiltered.Value && ErrorProcess == null)
                ErrorProcess = RemoveParametersNotReferencedByParametersConfigurationWhenFilterLevelIsUsed(driver);
            if (ErrorProcess != null)
            {
                AddNotification(ErrorProcess);
                return false;
            }
            else
                return true;
        }

        // must be called only by targeting program edition mode (write program, message program...) in order to fix expression references and access coordinates
        public static Error FixConditionsOnTargetProgram(EProgram eProgram, Driver driver)
        {
            // The check walks the readable properties of the object it receives, so the program is
            // placed in the carrier's AsProperty to be reached as one of them. A null result means
            // every reference in the program resolved and passed the write rule.
            PropertyCarrier<EProgram> carrier = new PropertyCarrier<EProgram>();
            carrier.AsProperty = eProgram;
            return CheckPropertiesEPRogram(carrier, driver);
        }

        /// <summary>
        /// Pairs are checked in the order BuildConditionProperyList produces them, and the scan
        /// stops at the first error. That error's sheet name is translated from the pair's sheet
        /// enum using P0435Version.
        /// </summary>
        private Error TreatExpressionErrors(Driver driver)
        {
            Error error = null;
            List<Pair<object, P0435Functions>> propertiesList = BuildConditionProperyList(driver);
            foreach (var pair in propertiesList)
            {
                error = CheckPropertiesEPRogram(pair.FirstItem, driver);
                if (error != null)
                {
                    error.SheetName = P0435Translator.GetSheet(pair.SecondItem, P0435Version);

                    break;
                }
            }
            return error;
        }

        private Error RemoveInvalidResourceInDataAcquisitionInit(Driver driver)
        {
            // Keys are gathered first and removed afterwards, because changing Resources while
            // enumerating it would break the enumeration. Entries with a null value are left in
            // place.
            List<uint> removeList = new List<uint>();
            foreach (var kvp in driver.AutoAcquisitionBody.Resources)
                if (kvp.Value != null && kvp.Value.ResourceType == Dalvato.Go.Constants.Enums.Legacy.ResourceType.VALUE)
                    removeList.Add(kvp.Key);
            foreach (var key in removeList)
                driver.AutoAcquisitionBody.Resources.Remove(key);

            return null;
        }


        /// <summary>
        /// Example with filter level 3: A has classes {1, 5}, so it is kept and its referenced IDs
        /// are recorded. B has {1} but A references it, so B stays. C has {2} and nothing kept
        /// references it, so C is removed.
        /// </summary>
        private Error RemoveParametersNotReferencedByParametersConfigurationWhenFilterLevelIsUsed(Driver driver)
        {
            List<uint> removeList = new List<uint>();
            Dictionary<uint, Object> referencedParameters = new Dictionary<uint, object>();
            foreach (KeyValuePair<uint, ParameterSpecification> kvp in driver.ParametersBody.Parameters)
            {
                bool canBeCkeared = true;
                ParameterSpecification spec = kvp.Value;
                // A parameter with null AccessClasses is never kept by its own classes, so it is
                // removed unless a kept parameter references it.
                if (spec.AccessClasses != null)
                {
                    foreach (uint accessClass in spec.AccessClasses)
                        if (CompilerConfiguration.FilterLevel.Value <= accessClass)
                        {
                            canBeCkeared = false;
                            // Referenced IDs are gathered once for each qualifying class, and the
                            // dictionary check drops duplicates. Only direct references of kept
                            // parameters are recorded; a parameter that is protected only by being
                            // referenced does not protect its own references.
                            List<uint> referencedParametersID = spec.GetReferencedParametersID();
                            foreach (var refParameter in referencedParametersID)
                            {
                                if (!referencedParameters.ContainsKey(refParameter))
                                    referencedParameters.Add(refParameter, null);
                            }
                        }
                }
                if (canBeCkeared)
                    removeList.Add(kvp.Key);
            }

            // A removal candidate survives only if some kept parameter references its ID.
            foreach (var refParameter in removeList)
                if (!referencedParameters.ContainsKey(refParameter))
                    driver.ParametersBody.Parameters.Remove(refParameter);

            return null;
        }



        /// <summary>
        /// Readable properties are scanned in reflection order. An EProgram value contributes its
        /// ConditionList and an ECondition value becomes a one-item list. Each resulting condition
        /// is resolved and checked, and the first failure is returned with its culprit row set.
        /// </summary>
        private static Error CheckPropertiesEPRogram(Object aProperty, Driver driver)
        {
            PropertyInfo[] properties = aProperty.GetType().GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                if (!pi.CanRead)
                    continue;

                List<Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition> conditionList = null;
                // Values that are neither an EProgram nor an ECondition, including nulls, fall
                // through to the continue below.
                Object obj = pi.GetValue(aProperty, null);
                EProgram eProgramProperty = obj as EProgram;
                if (eProgramProperty != null)
                    conditionList = eProgramProperty.ConditionList;
                else
                {
                    ECondition condition = obj as ECondition;
                    if (condition != null)
                    {
                        conditionList = new List<ECondition>();
                        conditionList.Add(condition);
                    }
                    else
                        continue;
                }

                List<ECondition> conditionClonedList = new List<ECondition>();
                foreach (ECondition eCondition in conditionList)
                {
                    foreach (RpnItem item in eCondition.Expression)
                    {
                        if (item is RpnOperatorCreateValue)
                        {
                            RpnOperatorCreateValue createValueItem = item as RpnOperatorCreateValue;
                            foreach (RpnOperatorAccessCoordinates accessCoordinatesItem in createValueItem.ListOfAccessCoordinates)
                            {
                                ECondition condition = new ECondition();
                                condition.Expression = new RpnItemList();
                                condition.Expression.Add(accessCoordinatesItem);
                                conditionClonedList.Add(condition);
                            }
                        }
                    }
                }
                // Each access coordinate nested in a create-value operator becomes a one-item
                // condition appended to a copy of the list, so the loop below resolves it like any
                // top-level reference while a program's own ConditionList stays as it was.
                conditionList = new List<ECondition>(conditionList);
                conditionList.AddRange(conditionClonedList);

                // For each condition, references are resolved first and the write rule is checked
                // second. A failure returns at once: text 1808 with the unresolved name, or text
                // 3607 for the write rule. The added one-item conditions have a single item, so
                // they always meet the item-count part of the rule.
                foreach (ECondition eCondition in conditionList)
                {
                    String acErrorString = CheckPropertyExpressionAccessCoordinates(aProperty, eCondition, driver);
                    if (acErrorString != null)
                    {

                        Error acError = new Error(StringTable.ReadString(1808), acErrorString);
                        SetErrorCulprit(aProperty, acError);
                        return acError;
                    }

                    if (!IsWriteConditionAfterExpressionSimplification(eCondition))
                    {
                        Error acError = new Error(StringTable.ReadString(3607));
                        SetErrorCulprit(aProperty, acError);
                        return acError;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// The row is named by the element's Id only when the object implements
        /// IDataModelCommonProperties; otherwise the error keeps no row name.
        /// </summary>
        private static void SetErrorCulprit(Object aProperty, Error error)
        {
            IDataModelCommonProperties dataModelElement = aProperty as IDataModelCommonProperties;
            if (dataModelElement != null)
                error.RowName = dataModelElement.Id.ToString();
        }
        /// <summary>
        /// The order is parameters, resources, net commands, RVD items, then the auto-acquisition
        /// body and the RVD body themselves. Resources and net commands share the resources sheet,
        /// and both bodies map to the data acquisition init sheet.
        /// </summary>
        private static List<Pair<object, P0435Functions>> BuildConditionProperyList(Driver driver)
        {
            List<Pair<object, P0435Functions>> objectList = new List<Pair<object, P0435Functions>>();
            foreach (ParameterSpecification parameterSpecification in driver.Parameters.Values)
                objectList.Add(new Pair<object, P0435Functions>(parameterSpecification, P0435Functions.SHEET_4_MAIN_PARAMETERS));
            foreach (KeyValuePair<uint, ResourceSpecification> kvp in driver.AutoAcquisitionBody.Resources)
            {
                ResourceSpecification resourceSpecification = kvp.Value;
                objectList.Add(new Pair<object, P0435Functions>(resourceSpecification, P0435Functions.SHEET_4_RESOURCES));
            }
            foreach (NetCommandSpecification netCommandSpecification in driver.AutoAcquisitionBody.NetCommands.Values)
                objectList.Add(new Pair<object, P0435Functions>(netCommandSpecification, P0435Functions.SHEET_4_RESOURCES));
            foreach (RVDItemSpecification rvdItemSpecification in driver.RVDBody.Items)
                objectList.Add(new Pair<object, P0435Functions>(rvdItemSpecification, P0435Functions.SHEET_4_RVD));
            objectList.Add(new Pair<object, P0435Functions>(driver.AutoAcquisitionBody, P0435Functions.SHEET_4_DATA_ACQUISITION_INIT));
            objectList.Add(new Pair<object, P0435Functions>(driver.RVDBody, P0435Functions.SHEET_4_DATA_ACQUISITION_INIT));
            return objectList;
        }

        private const String SET_PARAMETER_FUNCTION_FAKE_NAME = "THIS()";
        private const String UNRECOGNIZED_REFERENCE_TYPE = "Unrecognized reference type";
        /// <summary>
        /// A cross-reference item is resolved to a target by its subtype: the checked object itself
        /// for a self-reference, or a parameter, resource or write operation found by label. The
        /// item's coordinates are then replaced from the target. A write value reference gets its
        /// data value from the matching write operation instead. The returned string is the name
        /// that failed to resolve, or null when every item resolved.
        /// </summary>
        private static String CheckPropertyExpressionAccessCoordinates(Object eProgramProperty, ECondition condition, Driver driver)
        {
            RpnItemList rpnList = condition.Expression;
            foreach (RpnItem item in rpnList)
            {
                IValueAccessCoordinatesProperty valueAccessCoordinatesProperty = null;
                // The default name remains for any cross-reference subtype not matched below. Such
                // an item has no target, so this name is returned as the error.
                String referenceName = StringTable.ReadString(3799);
                RpnOperatorAccessCoordinatesCrossReference itemWithCrossReference = item as RpnOperatorAccessCoordinatesCrossReference;
                if (itemWithCrossReference != null)
                {
                    RpnOperatorSelfReference refItem = item as RpnOperatorSelfReference;
                    if (refItem != null)
                    {
                        referenceName = StringTable.ReadString(3854);
                        valueAccessCoordinatesProperty = eProgramProperty as IValueAccessCoordinatesProperty;
                    }
                    else if (item is RpnOperatorParameterReference)
                    {
                        referenceName = (item as RpnOperatorParameterReference).Reference;
                        valueAccessCoordinatesProperty = SearchPropertyByLabel(referenceName, driver);

                    }
                    else if (item is RpnOperatorClientReference)
                    {
                        referenceName = (item as RpnOperatorClientReference).Reference;
                        valueAccessCoordinatesProperty = SearchResourceByLabel(referenceName, driver);
                    }
                    else
                        if (item is RpnOperatorWriteReference)
                        {
                            referenceName = (item as RpnOperatorWriteReference).Reference;
                            valueAccessCoordinatesProperty = SearchWriteByLabel(referenceName, driver);
                        }


                    if (valueAccessCoordinatesProperty == null || valueAccessCoordinatesProperty.ValueAccessCoordinates == null) // parameter not found
                        return referenceName;

                    // The item's earlier signedness wins over the target's. For example, if the
                    // item had IsSigned true and the target's coordinates are unsigned, the cloned
                    // coordinates end up signed. An item with no coordinates takes the target's
                    // sign as cloned.
                    Boolean? oldSign = null;
                    if (itemWithCrossReference.AccessCoordinates != null)
                        oldSign = itemWithCrossReference.AccessCoordinates.IsSigned;
                    itemWithCrossReference.AccessCoordinates = BinarizationHelpers.BinaryClone(valueAccessCoordinatesProperty.ValueAccessCoordinates) as AccessCoordinates;
                    if (oldSign != null)
                        itemWithCrossReference.AccessCoordinates.IsSigned = (Boolean)oldSign;
                }
                else
                {
                    // Non-cross-reference items other than write value references are left
                    // untouched.
                    RpnValueWriteReference writeRef = item as RpnValueWriteReference;
                    if (writeRef != null)
                    {
                        String writeErrorString = SearchCoordinateInWrite(writeRef, driver);
                        if (writeErrorString != null)
                            return writeErrorString;
                    }
                }
            }
            return null; // all access coordinates OK;
        }

        /// <summary>
        /// A non-write condition always passes. A write condition passes only when its expression
        /// is a single item, so a write condition with items a, b and + yields error 3607.
        /// </summary>
        private static bool IsWriteConditionAfterExpressionSimplification(ECondition condition)
        {
            return condition.IsWriteCondition == false || condition.Expression.Count == 1;
        }

        /// <summary>
        /// Parameters are scanned in dictionary order and the first label match wins, so a
        /// duplicate label always resolves to the earlier entry.
        /// </summary>
        private static IValueAccessCoordinatesProperty SearchPropertyByLabel(String label, Driver driver)
        {
            foreach (var paramSpecKVP in driver.Parameters)
            {
                if (paramSpecKVP.Value.Label == label)
                    return paramSpecKVP.Value;
            }
            return null;
        }

        private static IValueAccessCoordinatesProperty SearchResourceByLabel(String label, Driver driver)
        {
            foreach (var resourceSpecKVP in driver.AutoAcquisitionBody.Resources)
            {
                if (resourceSpecKVP.Value.Label == label)
                    return resourceSpecKVP.Value;
            }
            return null;
        }
        /// <summary>
        /// Write operations are keyed by their label, so an exact key lookup replaces the linear
        /// scan used for parameters and resources.
        /// </summary>
        private static IValueAccessCoordinatesProperty SearchWriteByLabel(String label, Driver driver)
        {
            if (driver.AutoAcquisitionBody.WriteOperations.ContainsKey(label))
            {
                WriteSpecification writeSpecification = driver.AutoAcquisitionBody.WriteOperations[label];
                return writeSpecification;
            }
            return null;
        }

        /// <summary>
        /// The data value is requested with both arguments null. The label is returned as the error
        /// text when the write operation is missing or yields no value.
        /// </summary>
        private static String SearchCoordinateInWrite(RpnValueWriteReference writeRef, Driver driver)
        {
            String labelReference = writeRef.Reference;
            if (driver.AutoAcquisitionBody.WriteOperations.ContainsKey(labelReference))
            {
                WriteSpecification writeSpecification = driver.AutoAcquisitionBody.WriteOperations[labelReference];
                var dv = writeSpecification.GetDataValue(null, null);
                if (dv != null)
                {
                    writeRef.DataValue = dv;
                    return null;
                }
            }
            return labelReference;
        }
    }
}
