/*
 * Turns the rows of a main Excel sheet into resource specifications and then links those resources
 * to each other inside the finished driver. For each row, GetItemObject creates the boolean,
 * numeric or string item and applies client-type data. SpecializedBuilItem then fills in the
 * item's category, conditions, error reference, access coordinates, dictionary lookup,
 * type-specific data and tags, adding up a success flag and notifications as it goes. Error
 * references met during row processing are only recorded in two instance dictionaries keyed by
 * item Id. CrossReferencesVerification later resolves them over the whole driver, so it needs the
 * same instance to have processed the rows first.
 */
#region

using App.DriverExport;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.Common.Helpers;
using System;
using System.Collections.Generic;

#endregion

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Keeps per-row error references between the row-building phase and the cross-reference phase,
    /// so one instance must serve both phases for a driver.
    /// </summary>
    public abstract class ResourcesProcessor : DataValueBasedDataModelProcessor<ResourceSpecification>
    {
        private const char CharOpenParenthese = '(';
        private const string StringCloseParenthese = ")";
        private const char CharComa = ',';
        private const int Column0_ConditionType = 2;
        private const int Column0_Existence = 0;
        private const int Column0_MeasurementUnit = 1;
        /// <summary>
        /// Maps an item Id to the resource label read from a V4_1 error-condition cell; the label
        /// is resolved to an Id only in CrossReferencesVerification. Dictionary.Add throws if the
        /// same item Id is recorded twice.
        /// </summary>
        private Dictionary<uint, string> _forwardErrorReferences = new Dictionary<uint, string>();
        /// <summary>
        /// Maps an item Id to the resource Id read directly from a V3_16 error-condition cell; no
        /// label lookup is needed.
        /// </summary>
        private Dictionary<uint, uint> _specificForwardErrorReferences = new Dictionary<uint, uint>();

        protected ResourcesProcessor()
        {
        }

        #region Implémentation du common

        /// <summary>
        /// Each step is combined with &amp;= rather than returning early, so every later step still
        /// runs and reports its notifications after a failure. ProcessConditions must come before
        /// ProcessErrorCondition and before the ValueEvaluationCondition test below, because both
        /// read the conditions it assigns.
        /// </summary>
        protected override bool SpecializedBuilItem(ExcelSheet mainSheet, ResourceSpecification item, string itemId)
        {
            bool success = true;
            success &= ProcessTypeClientProfileOS(mainSheet, itemId, item);
            success &= ProcessConditions(mainSheet, itemId, item);
            success &= ProcessErrorCondition(mainSheet, itemId, item);

            // The coordinates processor always runs. On failure the item's coordinates are set to
            // null so no partially built value remains on the item.
            ValueAccessCoordinatesProcessor valueAccessCoordinatesProcessor = new ValueAccessCoordinatesProcessor(mainSheet, itemId, item, CompilerConfiguration.CompilingProtocol, P0435Version, CompilerConfiguration.IgnoreModbusREV.Value);
            bool valueAccessCoordinateValidProcessor = valueAccessCoordinatesProcessor.Run();
            if (!valueAccessCoordinateValidProcessor)
            {
                item.ValueAccessCoordinates = null;
            }

            // A coordinate failure, and the processor's notifications, only count when the
            // resource has no value evaluation condition. With such a condition present,
            // coordinate problems are dropped without any message.
            if (item.ValueEvaluationCondition == null)
            {
                success &= valueAccessCoordinateValidProcessor;

                AddNotificationRange(valueAccessCoordinatesProcessor.NotificationList);
            }

            // Skipped for third-party simplified models. A returned notification that is not an
            // error is still reported, but it leaves success unchanged.
            if (!CompilerConfiguration.IsThirdPartySimplifiedModel.Value)
            {
                Notification notification = CommonProcessors.GetValueDictionaryLookup<ResourceSpecification>(mainSheet,
                                                                                                              item,
                                                                                                              P0435Version,
                                                                                                              DictionaryProcessor);
                if (notification != null)
                {
                    AddNotification(notification);
                    success &= !notification.IsError;
                }
            }

            // String items get the string builder and boolean items get no extra step. Any other
            // item is cast to NumericResourceSpecification, and that cast throws if the item is of
            // some other type.
            if (item is StringResourceSpecification)
            {
                success &= SpecializedBuilderForStringSpecification<StringResourceSpecification>(mainSheet, (StringResourceSpecification)item, itemId);
            }
            else
            {
                if (!(item is BooleanResourceSpecification))
                {
                    success &= SpecializedBuildForNumericSpecification<NumericResourceSpecification>(mainSheet, (NumericResourceSpecification)item, itemId);
                }
            }

            // The tag is only added when every earlier step succeeded.
            if (success)
            {
                success &= TagsProcessor.AddTag(mainSheet, itemId, item, P0435Version);
            }

            return success;
        }

        /// <summary>
        /// ObjectInstantiator selects the concrete subtype. The client-type processor receives the
        /// item by ref and may replace it; its second output is discarded.
        /// </summary>
        protected override bool GetItemObject(ExcelSheet mainSheet, string itemId, out ResourceSpecification itemObject)
        {
            bool success = ObjectInstantiator(mainSheet, itemId, out itemObject);

            ClientTypeProcessor<ResourceSpecification> clientTypeProcessor = new ClientTypeProcessor<ResourceSpecification>(mainSheet, P0435Version, itemId, ClientClassification.Resource);
            bool unused;
            success &= clientTypeProcessor.Run(ref itemObject, out unused);
            AddNotificationRange(clientTypeProcessor.NotificationList);

            return success;
        }

        protected override ResourceSpecification InstantiateBooleanSpecification()
        {
            return new BooleanResourceSpecification();
        }

        protected override ResourceSpecification InstantiateNumericSpecification()
        {
            return new NumericResourceSpecification();
        }

        protected override ResourceSpecification InstantiateStringSpecification()
        {
            return new StringResourceSpecification();
        }

        /// <summary>
        /// Runs three passes over the driver's resources: fill in missing descriptions, build a
        /// label-to-Id map, then resolve the error references recorded during row processing.
        /// </summary>
        protected override bool CrossReferencesVerification(Driver driver)
        {
            bool success = true;

            SerializableDictionary<uint, ResourceSpecification> resources = driver.AutoAcquisitionBody.Resources;
            foreach (uint id in resources.Keys)
            {
                ResourceSpecification resource = resources[id];
                // Only AI_AO_AV resources without a description get one. The description takes its
                // text from the string table and has a null Index.
                if ((resource.ResourceType == ResourceType.AI_AO_AV) && (resource.Description == null))
                {
                    resource.Description = new DictionaryEntry();
                    resource.Description.Entry = StringTable.ReadString(24720);
                    resource.Description.Index = null; // Doit être vide pour un Naked description
                }
            }

            // Ids are fixed before the label map is built, so the map holds the Ids produced by
            // FixResourceId. Its result is folded into success without stopping the pass.
            success &= FixResourceId(driver.AutoAcquisitionBody.Resources);

            // Construit le dictionnaire du nom de ressources
            Dictionary<string, uint> forwardResourcesLabels = new Dictionary<string, uint>();
            // The first resource carrying a label owns it in the map, and any later duplicate
            // marks the label as discarded. Example: ids 5 and 9 both labeled "Temp" give Temp→5
            // in the map and Temp in discardedLabel, so a reference to "Temp" resolves to nothing.
            Dictionary<string, bool> discardedLabel = new Dictionary<string, bool>();
            foreach (uint id in resources.Keys)
            {
                ResourceSpecification resource = resources[id];
                if (!forwardResourcesLabels.ContainsKey(resource.Label))
                    forwardResourcesLabels.Add(resource.Label, resource.Id);
                else
                {
                    if (!discardedLabel.ContainsKey(resource.Label))
                        discardedLabel.Add(resource.Label, true);
                }
            }

            // The numeric reference is checked first and the label reference second. If both exist
            // and the label resolves, the label's Id wins. Example: id 7 with a numeric reference
            // to 12 and an unknown label keeps referredId 12.
            foreach (uint id in resources.Keys)
            {
                ResourceSpecification resource = resources[id];
                
                //---------------------------------------------------------------
                // Résolution des références arrières (error & specifique)
                //---------------------------------------------------------------
                uint? referredId = null;
                bool referenceFound = false;
                if (_specificForwardErrorReferences.ContainsKey(id))
                {
                    referenceFound = true;
                    referredId = _specificForwardErrorReferences[id];
                }
                if (_forwardErrorReferences.ContainsKey(id))
                {
                    referenceFound = true;
                    string errorReference = _forwardErrorReferences[id];
                    if (forwardResourcesLabels.ContainsKey(errorReference))
                    {
                        // An ambiguous label leaves referredId unchanged; unless a numeric
                        // reference set it, the resource is reported as unresolved below.
                        if (discardedLabel.ContainsKey(errorReference) && discardedLabel[errorReference])
                        {
                            //Il existe plusieurs ressources qui portent le même référence, on ne peux pas
                            //désigner une ressource particulière.
                        }
                        else
                        {
                            referredId = forwardResourcesLabels[errorReference];
                        }
                    }
                }

                // Resources with no recorded reference are left alone. A recorded reference that
                // yields no Id, because the label is unknown or ambiguous, is an error.
                if (referenceFound)
                {
                    if (!referredId.HasValue)
                    {
                        success = false;

                        Error error = new Error(StringTable.ReadString(24737));
                        error.RowName = id.ToString();
                        error.SheetName = MainSheetName;

                        AddNotification(error);
                    }
                    else
                    {
                        // A resolved Id may still be absent from the resources, for example a
                        // mistyped numeric Id from a V3_16 sheet; that case reports the missing
                        // Id.
                        if (resources.ContainsKey(referredId.Value))
                        {
                            ResourceSpecification referredResource = resources[referredId.Value];

                            // Une référence nommée devient un ClientCrossReference
                            ReferencedResources(resource, referredResource);
                        }
                        else
                        {
                            success = false;

                            Error error = new Error(StringTable.ReadString(1808), referredId.ToString());
                            error.RowName = id.ToString();
                            error.SheetName = MainSheetName;

                            AddNotification(error);
                        }
                    }
                }
            }

            return success;
        }

        #endregion

        /// <summary>
        /// The name of the index column depends on P0435Version, so the same processor serves
        /// several sheet layouts.
        /// </summary>
        protected override string MainColumnIndex
        {
            get
            {
                return P0435Translator.GetColumns(P0435Functions.COLUMN_4_STANDARD_INDEX, P0435Version);
            }
        }

        /// <summary>
        /// The client properties table is also chosen by P0435Version.
        /// </summary>
        protected override string[] CommonPropertiesMap
        {
            get
            {
                return P0435Translator.GetTable(P0435Functions.TABLE_4_CLIENT, P0435Version);
            }
        }

        /// <summary>
        /// Reads the ';'-separated flags cell and ORs the matching ResourceCategory values into
        /// Category after resetting it to 0. Matching ignores case and skips empty segments, so
        /// "a;;B;" is treated like "A;B". If A maps to flag X and B to flag Y, Category becomes
        /// X|Y. The first unknown flag reports an error and returns false at once, which leaves
        /// Category holding only the flags read before it.
        /// </summary>
        private bool ProcessTypeClientProfileOS(ExcelSheet excelSheet, string itemId, ResourceSpecification item)
        {
            string literalOsProfileFlags = excelSheet.GetElement(StringTable.ReadString(24804), itemId);
            string[] splittedOsProfileFlags = literalOsProfileFlags.Split(';');
            // On commence par mettre cette resource à 0 => elle sera exclus de tout
            item.Category = 0;

            MapItem<string, ResourceCategory>[] resourceCategories = ResourceCategories.GetMap(P0435Version);
            foreach (string literalCategoryFlag in splittedOsProfileFlags)
            {
                if (!string.IsNullOrEmpty(literalCategoryFlag))
                {
                    bool foundResourceCategory = false;
                    foreach (MapItem<string, ResourceCategory> resourceCategory in resourceCategories)
                    {
                        string recForTest = literalCategoryFlag.ToUpper();
                        string mapItemForTest = resourceCategory.APart.ToUpper();
                        if (recForTest == mapItemForTest)
                        {
                            item.Category |= resourceCategory.BPart;
                            foundResourceCategory = true;
                            break;
                        }
                    }
                    if (!foundResourceCategory)
                    {
                        Error error = new Error(StringTable.ReadString(4019), literalCategoryFlag);
                        error.SheetName = excelSheet.SheetName;
                        error.ColumnName = StringTable.ReadString(24804);
                        error.RowName = itemId;
                        AddNotification(error);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Chargement des conditions de la feuille centrale
        /// </summary>
        private bool ProcessConditions(ExcelSheet excelSheet, string itemId, ResourceSpecification item)
        {
            bool success = true;
            // One table per condition kind. A null table means that kind does not exist for this
            // P0435Version.
            string[][] filter = new string[][]
                                    {
                                        P0435Translator.GetTable(P0435Functions.TABLE_4_EXISTENCE, P0435Version), // 0 Existence Condition
                                        P0435Translator.GetTable(P0435Functions.TABLE_4_MEASUREMENT_UNIT, P0435Version), // 1 Measurement Unit Condition
                                        P0435Translator.GetTable(P0435Functions.TABLE_4_VALUE_CONDITION, P0435Version), // 2 Value Evaluation Condition
                                        P0435Translator.GetTable(P0435Functions.TABLE_4_ERROR_CONDITION, P0435Version) // 3 Error Condition
                                    };
            // Holds the per-kind "must have a result" flag passed to each condition processor.
            // Existence never requires one, measurement unit only does for AI_AO_AV resources, and
            // value evaluation and error conditions always do.
            bool[] conditionMustHaveAResult = new[] { false, item.ResourceType == ResourceType.AI_AO_AV, true, true };
            System.Collections.Generic.List<ECondition> conditions = new System.Collections.Generic.List<ECondition>();
            for (int i = 0; i < filter.Length; i++)
            {
                // A null placeholder keeps the list indexes aligned with the four assignments
                // below, so a kind missing from this version leaves that condition null.
                if (filter[i] == null)
                {
                    conditions.Add(null);
                    continue;
                }

                ECondition econdition;
                ConditionProcessor condititonProcessor = new ConditionProcessor(excelSheet, itemId, CompilerConfiguration.CompilingProtocol, filter[i]);
                // Every table is processed even after a failure, so notifications for all four
                // conditions are collected.
                success &= condititonProcessor.Run(out econdition, conditionMustHaveAResult[i]);
                AddNotificationRange(condititonProcessor.NotificationList);
                conditions.Add(econdition);
            }

            item.ExistenceCondition = conditions[0];
            item.MeasurementUnitCondition = conditions[1];
            item.ValueEvaluationCondition = conditions[2];
            item.ErrorCondition = conditions[3];

            return success;
        }

        /// <summary>
        /// Records the error-condition cell as a forward reference for CrossReferencesVerification,
        /// since the referenced resource may not have been built yet. An empty cell is accepted
        /// with nothing recorded.
        /// </summary>
        private bool ProcessErrorCondition(ExcelSheet excelSheet, string itemId, ResourceSpecification item)
        {
            string columnName = P0435Translator.GetColumns(P0435Functions.COLUMN_4_ERROR_CONDITION, P0435Version);
            string errorLiteralReference = excelSheet.GetElement(columnName, itemId);
            string unrecognizedErrorMessageId = null;

            if (string.IsNullOrEmpty(errorLiteralReference))
                return true;

            switch (P0435Version)
            {
                case P0435Version.V3_16:

                    // La cellule doit contenir un identifiant de resource
                    uint? specificResourceReference = StringConversions.FromUnsignedDecimalToUInt32(errorLiteralReference);
                    if (specificResourceReference != null)
                    {
                        _specificForwardErrorReferences.Add(item.Id, specificResourceReference.Value);
                        return true;
                    }
                    else
                    {
                        unrecognizedErrorMessageId = StringTable.ReadString(2866);
                    }

                    break;

                case P0435Version.V4_1:
                    
                    // La cellule doit contenir le literal d'une resource ou sa mise en forme {Label}
                    string forwardReference = StringHelper.ConditionalChop(errorLiteralReference, StringTable.ReadString(24817), StringTable.ReadString(1517));
                    if (!string.IsNullOrEmpty(forwardReference))
                    {
                        _forwardErrorReferences.Add(item.Id, forwardReference);
                        return true;
                    }
                    else if ((errorLiteralReference.Contains(StringTable.ReadString(24832))) &&
                             (errorLiteralReference.Contains(StringTable.ReadString(24845))))
                    {
                        // Car déjà traité dans un autre passe
                        break;
                    }
                    unrecognizedErrorMessageId = StringTable.ReadString(4522);
                    break;

                // Versions other than V3_16 and V4_1 do not support this cell, so a non-empty
                // value is always reported.
                default :
                    unrecognizedErrorMessageId = StringTable.ReadString(20152);
                    break;
            }

            // Reached only when no reference was recorded. The method succeeds only when an
            // ErrorCondition exists and no message was selected; otherwise the cell is reported as
            // an error.
            if ((item.ErrorCondition != null) && (string.IsNullOrEmpty(unrecognizedErrorMessageId)))
            {
                return true;
            }
            else
            {
                Error error = new Error(unrecognizedErrorMessageId, errorLiteralReference);
                error.RowName = itemId;
                error.ColumnName = columnName;
                error.SheetName = excelSheet.SheetName;

                AddNotification(error);

                return false;
            }
        }

        /// <summary>
        /// Parses a cell of the form "key=entry,key=entry" into a map from the item's data value to
        /// a dictionary entry. Example for a boolean item: "0=Off,1=On" gives {false: Off, true:
        /// On}.
        /// </summary>
        private bool ProcessValueLookup(ExcelSheet excelSheet, string itemId, ResourceSpecification item)
        {
            bool success = true;
            Error error = null;

            string value = excelSheet.GetElement(StringTable.ReadString(23610), itemId);

            if (!string.IsNullOrEmpty(value))
            {
                string[] duplets = value.Split(CharComa);
                SerializableDictionary<DataValue, DictionaryEntry> valueLookup = new SerializableDictionary<DataValue, DictionaryEntry>();

                foreach (string duplet in duplets)
                {
                    string[] split = duplet.Split('=');
                    int? valueType = StringConversions.ToInt32(split[0]);
                    // split always has at least one element, so split[0] is safe; a missing '=' or
                    // a non-integer key stops parsing at that pair.
                    if ((valueType == null) || (split.Length < 2))
                    {
                        error = new Error(StringTable.ReadString(6188));
                        break;
                    }

                    // The entry text must be a dictionary key known to DictionaryProcessor,
                    // otherwise parsing stops at that pair.
                    error = CommonProcessors.IsDictionaryKey(split[1], DictionaryProcessor);
                    if (error != null)
                    {
                        break;
                    }

                    // On initialise la dataValue sans lui fixer de valeur, on ne va pas s'en servir avant
                    // car elle peut pas servir en tant que clef.
                    DataValue currentKey = item.GetEmptyDataValue();
                    int currentType = valueType.Value;

                    switch (currentKey.DataValueType)
                    {
                        case DataValueType.BOOLEAN:
                            // For booleans, 0 means false and any other integer means true. So
                            // "1=On,2=Also" maps both keys to true and raises the duplicate error.
                            if (currentType == 0)
                                currentKey.SetValue(false);
                            else
                                currentKey.SetValue(true);

                            break;
                        case DataValueType.NUMERIC:
                            // Numeric keys keep the integer value exactly as a decimal.
                            currentKey.SetValue(new decimal(currentType));
                            break;

                        case DataValueType.STRING:
                        case DataValueType.NONE:
                        default:
                            error = new Error(StringTable.ReadString(23828));
                            break;
                    }

                    if (error != null)
                    {
                        break;
                    }

                    DictionaryEntry currentValue = new DictionaryEntry(split[1],null);

                    // A duplicate key records an error but parsing continues, so a later error can
                    // replace this one.
                    if (valueLookup.ContainsKey(currentKey))
                        error = new Error(StringTable.ReadString(23932), valueType.ToString());
                    else
                        valueLookup.Add(currentKey, currentValue);
                }

                // The map is assigned even after a break, so it holds the pairs parsed before the
                // first bad one.
                item.ValueLookup = valueLookup;
            }
            else
            {
                // ValueLookup peut être null
                item.ValueLookup = null;

                // An empty cell is not a failure. Boolean items only get a warning about it.
                if (item is BooleanResourceSpecification)
                {
                    Warning warning = new Warning(StringTable.ReadString(24854));
                    warning.SheetName = excelSheet.SheetName;
                    warning.ColumnName = StringTable.ReadString(23610);
                    warning.RowName = itemId;
                    AddNotification(warning);
                }
            }

            // All parse errors are reported against the lookup column of this row and make the
            // method return false.
            if (error != null)
            {
                error.SheetName = excelSheet.SheetName;
                error.ColumnName = StringTable.ReadString(23610);
                error.RowName = itemId;
                AddNotification(error);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Méthode de résolution des operators clientReferences à partir des références nommées dans le Native Lang.
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="sender"></param>
        private static void ReferencedResources(ResourceSpecification receiver, ResourceSpecification sender)
        {
            RpnOperatorClientReference rpnOperatorClientReference = new RpnOperatorClientReference();
            rpnOperatorClientReference.Reference = sender.Label;

            if (sender.ValueEvaluationCondition != null)
            {
                // Clone deep
                ECondition errorCondition = BinarizationHelpers.BinaryClone(sender.ValueEvaluationCondition) as ECondition;

                // Je boucle sur la list et je remplace les auto-références
                RpnItemList list = errorCondition.Expression;
                for (int i = 0; i < list.Count; i++)
                {
                    RpnOperatorSelfReference selfRef = list[i] as RpnOperatorSelfReference;
                    if (selfRef != null)
                    {
                        // Each replaced slot gets its own clone of the reference and of the
                        // sender's access coordinates, so slots never share one object with each
                        // other or with the sender.
                        RpnOperatorClientReference auxRef = BinarizationHelpers.BinaryClone(rpnOperatorClientReference) as RpnOperatorClientReference;
                        AccessCoordinates ac = sender.ValueAccessCoordinates;
                        if (ac != null)
                        {
                            auxRef.AccessCoordinates = BinarizationHelpers.BinaryClone(ac) as AccessCoordinates;
                        }
                        list[i] = auxRef;
                    }
                }
                receiver.ErrorCondition = errorCondition;
            }
            else
            {
                // On construit une ECondition contenant seulement le RpnOperator
                ECondition eCondition = new ECondition();
                // Without a sender expression, the error condition consists of the client
                // reference alone.
                eCondition.AddRpnItem(rpnOperatorClientReference);
                receiver.ErrorCondition = eCondition;
            }
        }
    }
}
