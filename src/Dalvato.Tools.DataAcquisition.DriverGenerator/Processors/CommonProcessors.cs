/*
 * Static helpers that turn spreadsheet cell text into driver definition data. They validate and
 * parse dictionary keys, type codes with an optional tiebreaker and index, bit-mask filter
 * elements, true/false flags, value-to-dictionary lookups and tool exclusion lists, and they build
 * separator-joined output strings from sheet rows. Problems are returned as an Error or Warning
 * (both handled as a Notification) rather than thrown, usually stamped with sheet, column and row
 * so the caller can find the cell; a null return means success. ProcessTypeCode builds on
 * IsDictionaryKey and GetDictionaryKeyIndex. GenerateUnambigousTypeCodeColumn parses every row
 * into DummyResource items and then hands them to GenerateUnambigousTypeCodes, which gives each
 * item a unique resource id. The class keeps no state between calls apart from static lookup
 * tables that it only reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.DriverExport;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using DriverPair = Dalvato.Go.Common.DataTypes.Pair<string, Dalvato.Go.DataAcquisition.Common.Tool>;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public static class CommonProcessors
    {
        #region Private Constants...
        #region ParametersStringGeneration data...
        private const string C_VIS_UNIQUE_PREFIX = "VIS_";
        private const string C_FUN_UNIQUE_PREFIX = "FUN_";
        private const string C_NONE = "NONE";
        private const string C_RETURN_VALUE_TEMPLATE_NONE = "Params(NONE)";
        private const string C_RETURN_VALUE_TEMPLATE = "Params({0})";
        #endregion
        #region Reverse processing data...
        private const string C_SPECIAL_REVERSE = "SPECIALREV(";
        private const string C_REVERSE = "REV(";
        private const string C_XB = "XB(";
        #endregion
        #region TypeCode separators...
        private const char C_TYPE_CODE_INDEX_SEPARATOR = '-';
        private const char C_TIEBREAKER_SEPARATOR = ':';
        #endregion
        #region ReferencedSlaveFields processing data...
        /// <summary>
        /// Separator that splits a value-lookup cell into its individual value/target entries.
        /// </summary>
        private static char[] c_StarWildcardDataValueMaskSplitterSeparator   = new char[] { ';' };
        /// <summary>
        /// Texts that ProcessTrueFalseField reads as false. They are checked after the true set, so
        /// a text present in both sets would read as true.
        /// </summary>
        private static string[] c_StarWildcardDataValueMaskNullValueSeparator = new[] { StringTable.ReadString(11833), StringTable.ReadString(24433), StringTable.ReadString(24444), "" };
        /// <summary>
        /// Texts that ProcessTrueFalseField reads as true. They must match the cell text exactly:
        /// there is no trimming and no case folding.
        /// </summary>
        private static string[] c_StarWildcardDataValueMaskAnyValueSeparator = new []{ StringTable.ReadString(11844), StringTable.ReadString(24415), StringTable.ReadString(24424) };
        #endregion
        #region ValueDictionaryLookup processing data...
        private const char C_KEY_VALUE_PAIRS_SPLITTER_CHAR = ';';
        #endregion
        #region ProcessToolCompatibility data...
        /// <summary>
        /// Compatibility table for version 3.16. Each pair links an exclusion-cell text to the Tool
        /// flag that ProcessToolCompatibility clears when that text appears.
        /// </summary>
        static DriverPair[] g_compatibily_3_16 = new[]
            {
            new DriverPair(StringTable.ReadString(24455), Tool.Matlab),
            };
        /// <summary>
        /// Compatibility table for version 4.1, with five texts, each mapped to the Tool flag it
        /// removes from the compatible set.
        /// </summary>
        static DriverPair[] g_compatibily_4_1 = new[]
            {
            new DriverPair(StringTable.ReadString(24462), Tool.Matlab),
            new DriverPair(StringTable.ReadString(24483), Tool.CpcSpv),
            new DriverPair(StringTable.ReadString(24510), Tool.LastDe),
            new DriverPair(StringTable.ReadString(24545), Tool.Simulink),
            new DriverPair(StringTable.ReadString(24566), Tool.Iot),
            };
        #endregion
        #region TypeCode data...
        private const string C_UNPERSISTED = "TLV";

        #endregion
        #region Starting and closing tag...
        public const string BEGINNING = "S[";
        public const string CLOSING = "]";
        #endregion
        #endregion

        #region Shared mehtods...

        #region Dictionary key methods...

        /// <summary>
        /// Returns null only when the candidate passes the dictionary-key syntax check and, if a
        /// processor is given, the processor also knows the key. Otherwise it returns an Error
        /// carrying the candidate. With a null processor only the syntax is checked, which is how
        /// ProcessTypeCode is called from within this class.
        /// </summary>
        public static Error IsDictionaryKey(string dictionaryKeyCandidate, DictionaryProcessor dictionaryprocessor)
        {
            if (!StringHelper.HasDictionaryKeySyntax(dictionaryKeyCandidate))
            {
                var error = new Error(StringTable.ReadString(22842), new[] { dictionaryKeyCandidate });

                return error;
            }

            if (dictionaryprocessor != null)
            {
                if (!dictionaryprocessor.HasKey(dictionaryKeyCandidate))
                {
                    var error = new Error(StringTable.ReadString(22893), new[] { dictionaryKeyCandidate });
                    
                    return error;
                }
            }

            return null;
        }

        /// <summary>
        /// A null, empty or whitespace-only candidate leaves index null. Text that parses as an
        /// Int32 after trimming becomes a numeric index. Any other text becomes a named index built
        /// from the candidate as passed. For example, " 3 " gives TypeCodeIndex(3), while "A" gives
        /// TypeCodeIndex("A").
        /// </summary>
        public static void GetDictionaryKeyIndex(string dictionaryKeyIndexCandidate, out TypeCodeIndex index)
        {
            index = null;

            if (dictionaryKeyIndexCandidate == null)
            {
                return;
            }

            var trimmedCandidate = dictionaryKeyIndexCandidate.Trim();

            if (trimmedCandidate.Length == 0)
            {
                return;
            }

            var intValueHolder = trimmedCandidate.ToInt32();
            if (intValueHolder != null)
            {
                index = new TypeCodeIndex(intValueHolder.Value);

                return;
            }

            index = new TypeCodeIndex(dictionaryKeyIndexCandidate);
        }

        #endregion

        #region Filter Element methods...

        /// <summary>
        /// Blocks the Down...
        /// </summary>
        public static Error ProcessFilterElementsFromP04353(string element, out bool reverse, out bool specialReverse, out uint startBit, out uint bitCount)
        {
            // Down variant: the element must also carry the down-block prefix and an '&' section,
            // which the shared routine checks.
            return ProcessFilterElementsFromP04353_4354(element, out reverse, out specialReverse, out startBit, out bitCount, true);
        }

        // Blocks the Up...
        public static Error ProcessFilterElementsFromP04354(string element, out bool reverse, out bool specialReverse, out uint startBit, out uint bitCount)
        {
            // Up variant: the shared routine skips the down-block prefix and '&' handling, and
            // parses the element directly.
            return ProcessFilterElementsFromP04353_4354(element, out reverse, out specialReverse, out startBit, out bitCount, false);
        }

        /// <summary>
        /// Blocks that are common between Down and Up's...
        /// </summary>
        private static Error ProcessFilterElementsFromP04353_4354(string element, out bool reverse, out bool specialReverse, out uint startBit,
            out uint bitCount, bool downBlock)
        {
            // All outputs are zeroed first so that every early error return leaves them defined.
            // Each flag prefix is removed at most once, the reverse prefix being tested before the
            // special-reverse one. An element that ends up with both flags is rejected.
            reverse = false; specialReverse = false; startBit = 0; bitCount = 0;

            if (element.StartsWith(StringTable.ReadString(24102)))
            {
                reverse = true;
                element = element.Remove(0, StringTable.ReadString(24102).Length);
            }

            if (element.StartsWith(StringTable.ReadString(24111)))
            {
                specialReverse = true;
                element = element.Remove(0, StringTable.ReadString(24111).Length);
            }

            if ((specialReverse) && (reverse))
            {
                var error = new Error(StringTable.ReadString(24134));
                return error;
            }
            
            string[] parts;
            
            // A down block must start with its prefix. Only the text after the first '&' and
            // before any second '&' is kept. With no '&' there is no second part, and the element
            // is rejected with the same format error.
            if (downBlock)
            {
                if (!element.StartsWith(StringTable.ReadString(24266)))
                {
                    var error = new Error(StringTable.ReadString(6188));
                    return error;
                }
                parts = element.Split(new[]{'&'});

                if (parts.Length < 2)
                {
                    var error = new Error(StringTable.ReadString(6188));
                    return error;
                }

                element = parts[1];
            }

            #region Special case...

            // Everything from the first ')' onward is dropped. If the remaining text is in array
            // form, the filter spans whole bytes from bit 0: an array size of 4 gives startBit 0
            // and bitCount 32. Otherwise the text has to be a numeric mask.
            parts = element.Split(new[] { ')' });
            var filterText = parts[0];
            var valueHolder = ProcessFilterElementsAsArray(filterText);
            if (valueHolder != null)
            {
                startBit = 0;
                bitCount = valueHolder.Value * 8;

                return null;
            }
            #endregion

            return ProcessFilterElements(filterText, out startBit, out bitCount);
        }

        /// <summary>
        /// Returns a byte count, or null. Null comes back when ConditionalChop does not yield a
        /// value for the element with the two table strings, or when what it yields is not a valid
        /// unsigned integer.
        /// </summary>
        public static uint? ProcessFilterElementsAsArray(string element)
        {
            uint? retval = null;

            element = Dalvato.Go.Common.Helpers.StringHelper.ConditionalChop(element, StringTable.ReadString(22707), StringTable.ReadString(22966));

            if (element != null)
            {
                retval = element.ToUInt32();
            }

            return retval;
        }

        /// <summary>
        /// The element must parse as a uint mask. BitConversions.SplitMask turns the mask into a
        /// two-item array: the start bit at index 0 and the bit count at index 1. A null result
        /// from SplitMask means the mask cannot be expressed that way, and an error is returned. On
        /// failure both outputs stay 0.
        /// </summary>
        private static Error ProcessFilterElements(string element, out uint startBit, out uint bitCount)
        {
            startBit = 0;
            bitCount = 0;

            var maskValueHolder = element.ToUInt32();
            if (maskValueHolder == null)
            {
                var error = new Error(StringTable.ReadString(6188));
                return error;
            }

            var mask = maskValueHolder.Value;

            var startStopBits = BitConversions.SplitMask(mask);

            if (startStopBits == null)
            {
                var error = new Error(StringTable.ReadString(24273));
                return error;
            }

            startBit = startStopBits[0];
            bitCount = startStopBits[1];
            
            return null;
        }
        #endregion

        #region Generic Helpers

        /// <summary>
        /// Compares the element against the true texts first, then the false texts, using exact
        /// string equality. Any unmatched text sets the output to false and returns an error naming
        /// the element.
        /// </summary>
        public static Error ProcessTrueFalseField(string element, out bool trueFalse)
        {
            foreach (var stringValue in c_StarWildcardDataValueMaskAnyValueSeparator)
            {
                if (stringValue == element)
                {
                    trueFalse = true;
                    return null;
                }
            }

            foreach (var stringValue in c_StarWildcardDataValueMaskNullValueSeparator)
            {
                if (stringValue == element)
                {
                    trueFalse = false;
                    return null;
                }
            }

            trueFalse = false;

            return new Error(StringTable.ReadString(4019), new[] { element });
        }

        /// <summary>
        /// Dispatches on the value's type flag to the Boolean or Numeric overload. Every other
        /// value type gets an error naming the type.
        /// </summary>
        public static Error ProcessParameterLegacyFormatValue(DataValue dataValue, int oldFormatValue)
        {
            switch (dataValue.DataValueType)
            {
                case DataValueType.Boolean:
                    return ProcessParameterLegacyFormatValue(dataValue as BooleanDataValue, oldFormatValue);
                case DataValueType.Numeric:
                    return ProcessParameterLegacyFormatValue(dataValue as NumericDataValue, oldFormatValue);
                default:
                    break;
            }
            return new Error(StringTable.ReadString(22969), new [] { dataValue.DataValueType.ToString() });
        }

        /// <summary>
        /// Only 0 and 1 are accepted legacy values, mapping to false and true. Any other number is
        /// an error, and the value is left untouched.
        /// </summary>
        private static Error ProcessParameterLegacyFormatValue(BooleanDataValue dataValue, int oldFormatValue)
        {
            if (oldFormatValue == 0)
            {
                // Not null, not has value...
                dataValue.SetValue(false);
                return null;
            }

            if (oldFormatValue == 1)
            {
                // Any value, not null...
                dataValue.SetValue(true);
                return null;
            }

            return new Error(StringTable.ReadString(5326));
        }

        /// <summary>
        /// Builds a type code string: the type code alone, or followed by a table separator and the
        /// index value when the resource id has an index.
        /// </summary>
        private static string MergeTypeCode(ResourceId resourceId)
        {
            var retval = resourceId.TypeCode;

            if (resourceId.Index != null)
            {
                retval = retval + StringTable.ReadString(1583) + resourceId.Index.Value.ToString();
            }

            return retval;
        }

        /// <summary>
        /// Reads the label cell of each row, in sheet order. A label's first occurrence is kept as
        /// is, with the default visibility text. Its second occurrence gets the first prefix, plus
        /// a visibility text formatted with the original label, and the original label is recorded
        /// for later. A third occurrence gets the second prefix. A fourth occurrence fails at that
        /// row. For example, rows A, A, A give the labels A, prefix1+A and prefix2+A.
        /// </summary>
        public static Error GenerateUnambigousLabelsAndVisibilityLevel(ExcelSheet sheet, string indexColum, out string labelsOutput,
            out string visibilityOutput)
        {
            labelsOutput = string.Empty;
            visibilityOutput = string.Empty;
            
            var indexerColumnList = sheet.GetIndexerColumn();
            var labelsOutputData = new List<string>();
            
            var visibilityOutputData = new Dictionary<string, string>();
            var workData         = new Dictionary<string, object>();

            var errorList = new List<string>();

            // workData is used only as a set of labels already emitted, prefixed ones included.
            // This keeps the prefixed variants from clashing with a real label that happens to
            // look the same.
            foreach (var indexerItem in indexerColumnList)
            {
                var label = sheet.GetElement(StringTable.ReadString(17784), indexerItem);

                if (!workData.ContainsKey(label))
                {
                    #region Not previously stored definition...
                    labelsOutputData.Add(label);

                    workData.Add(label, null);

                    visibilityOutputData.Add(label, StringTable.ReadString(18010));
                    #endregion
                }
                else
                {
                    #region (First) fallback approach, use the first prefixed label...
                    var defaultPrefixLabel = StringTable.ReadString(23024) + label;
                    if (!workData.ContainsKey(defaultPrefixLabel))
                    {
                        labelsOutputData.Add(defaultPrefixLabel);

                        workData.Add(defaultPrefixLabel, null);

                        visibilityOutputData.Add(defaultPrefixLabel, string.Format(StringTable.ReadString(23033), label));

                        errorList.Add(label);
                        
                        continue;
                    }
                    #endregion

                    #region (Second) and last fallback approach, use the second prefixed label...
                    var defaultPrefixLabel2 = StringTable.ReadString(23056) + label;
                    if (!workData.ContainsKey(defaultPrefixLabel2))
                    {
                        labelsOutputData.Add(defaultPrefixLabel2);
                        
                        workData.Add(defaultPrefixLabel2, null);
                        
                        visibilityOutputData.Add(defaultPrefixLabel2, StringTable.ReadString(23065));
                        continue;
                    }
                    #endregion

                    var error = new Error(StringTable.ReadString(6468), new[] { label });

                    error.SheetName = sheet.SheetName;
                    error.ColumnName = StringTable.ReadString(17784);
                    error.RowName = indexerItem;

                    return error;
                }
            }


            // Every label that repeated has the visibility text of its first, unprefixed
            // occurrence blanked. So in the A, A, A example the plain A ends up with an empty
            // visibility entry.
            foreach (var labelItem in errorList)
            {
                if (visibilityOutputData.ContainsKey(labelItem))
                {
                    visibilityOutputData[labelItem] = string.Empty;
                }
                else
                {
                    var error = new Error(StringTable.ReadString(23090));

                    error.SheetName = sheet.SheetName;
                    error.ColumnName = StringTable.ReadString(17784);
                    error.RowName = labelItem;

                    return error;
                }
            }


            // Both outputs follow the label insertion order. Every item, the last one included, is
            // followed by the table separator, so line N of one output matches line N of the
            // other.
            foreach (var item in labelsOutputData)
            {
                labelsOutput = labelsOutput + item + StringTable.ReadString(1686);
                visibilityOutput = visibilityOutput + visibilityOutputData[item] + StringTable.ReadString(1686);
            }

            return null;
        }

        /// <summary>
        /// For each row, the description cell is treated as a dictionary key and translated into
        /// the given language through the dictionary processor, which must not be null. A missing
        /// translation returns an error located at that cell. The translation then serves as a
        /// format template whose {0} is filled with the progressive cell: a template "Param {0}"
        /// with progressive "3" gives "Param 3".
        /// </summary>
        public static Error GenerateParametersStrings(ExcelSheet pmSheet,
            string descriptionColumn, string progressiveColumn, string language, DictionaryProcessor dp, out string returnValue)
        {
            returnValue = string.Empty;
            
            var indexerColumnList = pmSheet.GetIndexerColumn();
            
            foreach (var indexerItem in indexerColumnList)
            {
                var s = pmSheet.GetElement(descriptionColumn, indexerItem);
                var progressiveValue = pmSheet.GetElement(progressiveColumn, indexerItem);
                
                var closure = dp.GetString(s, language);
                
                if (closure == null)
                {
                    var error = new Error(StringTable.ReadString(22842), new[] { s });
                    
                    error.SheetName = pmSheet.SheetName;
                    error.ColumnName = descriptionColumn;
                    error.RowName = indexerItem;

                    return error;
                }

                closure = string.Format(closure, progressiveValue);
                
                // Each output entry is the row id, a table separator, the formatted text and a
                // closing separator.
                returnValue = returnValue + indexerItem + StringTable.ReadString(4519) + closure + StringTable.ReadString(1686);
            }

            return null;
        }

        /// <summary>
        /// Walks all sheets in order, and every row yields exactly one slot in dummyList. Rows
        /// whose type is in skipTypes get a null placeholder so that the output still has one entry
        /// per row. A row with an explicit type code gets a fixed resource id. A row without one
        /// has its description and progressive cells joined into a candidate, which is parsed the
        /// same way and kept as a Description so that a tiebreaker can be assigned later.
        /// </summary>
        public static Error GenerateUnambigousTypeCodeColumn(List<ExcelSheet> sheets, string typeCodeColumn, string descriptionColumn, string progressiveColumn, string typeColumn, Dictionary<string, object> skipTypes, 
            out string returnValue)
        {
            returnValue = string.Empty;

            var dummyList = new List<DummyResource>();
            
            foreach (var pmSheet in sheets)
            {
                var indexerColumnList = pmSheet.GetIndexerColumn();

                foreach (var indexerItem in indexerColumnList)
                {
                    var type = pmSheet.GetElement(typeColumn, indexerItem);

                    if (skipTypes.ContainsKey(type))
                    {
                        dummyList.Add(null);
                        continue;
                    }
                    
                    // It might go in a fallback approach...
                    var working = true;
                    
                    var dummyResource = new DummyResource();
                    
                    // This one might be null...
                    var typeCode = pmSheet.GetElement(typeCodeColumn, indexerItem);


                    ResourceId internalResourceId = null;
                    
                    if (string.IsNullOrEmpty(typeCode))
                    {
                        #region Fallback approach...
                        typeCode = pmSheet.GetElement(descriptionColumn, indexerItem);
                        typeCode += StringTable.ReadString(1583);
                        typeCode += pmSheet.GetElement(progressiveColumn, indexerItem);

                        // The description-based candidate goes through the same parser with no
                        // dictionary processor, so only key syntax is checked. A parsed tiebreaker
                        // is dropped here, because only the entry and index are copied into the
                        // Description.
                        working = ProcessTypeCode(typeCode, null, out internalResourceId);

                        if (working)
                        {
                            dummyResource.Description = new DictionaryEntry();

                            dummyResource.Description.Entry = internalResourceId.TypeCode;
                            dummyResource.Description.Index = internalResourceId.Index;
                        }

                        #endregion
                    }
                    else
                    {
                        #region Standard approach...
                        
                        working = ProcessTypeCode(typeCode, null, out internalResourceId);

                        if (working)
                        {
                            dummyResource.ResourceId = new ResourceIdProxy(internalResourceId);
                        }

                        #endregion
                    }

                    // A candidate that fails to parse, from either path, stops the whole run with
                    // an error at the type-code column of that row.
                    if (!working)
                    {
                        var error = new Error(StringTable.ReadString(23147), new[] {typeCode});

                        error.SheetName = pmSheet.SheetName;
                        error.ColumnName = typeCodeColumn;
                        error.RowName = indexerItem;

                        return error;
                    }

                    dummyList.Add(dummyResource);
                }
            }

            // After a successful uniqueness pass, every non-null item has a ResourceId, whether
            // explicit or assigned. Each row writes its id, or nothing for a skipped row, followed
            // by a separator. Errors from the uniqueness pass are returned without a sheet
            // location.
            var retval = GenerateUnambigousTypeCodes(dummyList, false);
            
            if (retval == null)
            {
                var retval2 = new FastStringBuilder();
                
                foreach (var item in dummyList)
                {
                    if (item != null)
                    {
                        retval2.Append(item.ResourceId.ResourceId.ToString());
                    }
                    
                    retval2.Append(StringTable.ReadString(1686));
                }
                
                returnValue = retval2.ToString();
            }

            return retval;
        }

        /// <summary>
        /// Works in two passes over the list, so explicit resource ids are all reserved before any
        /// generated one is chosen. The first pass registers every explicit id string. A repeat is
        /// an error, unless duplicates are allowed, in which case the repeat is simply ignored. The
        /// second pass gives each item that lacks an id one built from its Description. Null items
        /// are skipped in both passes.
        /// </summary>
        public static Error GenerateUnambigousTypeCodes<T>(List<T> source, bool allowDuplicateTypeCodes)
            where T : ITraceableSpecification, ITranslatableSpecification, IDataModelCommonProperties
        {
            var dataHolder = new Dictionary<string, object>();
            
            foreach (var item in source)
            {
                if (item == null) // This might happen
                {
                    continue;
                }
                
                if (item.ResourceId != null && item.ResourceId.ResourceId != null)
                {
                    var resourceId = item.ResourceId.ResourceId;
                
                    var resourceIdString = resourceId.ToString();

                    if (dataHolder.ContainsKey(resourceIdString))
                    {
                        if (allowDuplicateTypeCodes)
                        {
                            continue;
                        }
                        
                        var error = new Error(StringTable.ReadString(6468), new[] { resourceIdString });
                
                        return error;
                    }
                    dataHolder.Add(resourceIdString, null);
                }
            }

            foreach (var item in source)
            {
                if (item == null) // This might happen
                {
                    continue;
                }
                
                if (item.ResourceId != null && item.ResourceId.ResourceId != null)
                {
                    continue;
                }
                
                // An item with neither a resource id nor a Description cannot be named. The error
                // carries the item's Id as its row.
                if (item.Description == null)
                {
                    var error = new Error(StringTable.ReadString(23202));
                    error.RowName = item.Id.ToString();
                    return error;
                }

                var tmp = new ResourceId(item.Description.Entry, item.Description.Index);

                var tmpS = tmp.ToString();

                // On a clash, the tiebreaker starts at 1 and goes up by one until the id string is
                // free. If an explicit X and two description-only items for X exist, the first
                // generated one gets tiebreaker 1 and the second gets tiebreaker 2. The new id is
                // written back into the item itself.
                while (dataHolder.ContainsKey(tmpS))
                {
                    var counter = 1;
                    
                    if (tmp.Tiebreaker != null)
                    {
                        counter = tmp.Tiebreaker.Value + 1;
                    }

                    tmp = new ResourceId(item.Description.Entry, counter, item.Description.Index);

                    tmpS = tmp.ToString();
                }

                dataHolder.Add(tmpS, null);

                item.ResourceId = new ResourceIdProxy(tmp);
            }

            return null;
        }

        /// <summary>
        /// Parses text of the form key[:tiebreaker][-index]. The split on the first '-' sends
        /// everything after it to GetDictionaryKeyIndex. The key part may then contain at most one
        /// ':' followed by an Int32. The key must pass IsDictionaryKey. For example, "ABC:2-5"
        /// gives key ABC, tiebreaker 2 and index 5, while "ABC:x" and "ABC:1:2" return false. On
        /// false, resourceId stays null.
        /// </summary>
        public static bool ProcessTypeCode(string typeCodeCandidate, DictionaryProcessor dictionaryProcessor,
            out ResourceId resourceId)
        {
            resourceId = null;
            TypeCodeIndex index = null;
            int? tiebreaker = null;
            string extractedTypeCode = null;

            var typeCodeArray = typeCodeCandidate.Split(new[] { "-" }, 2, StringSplitOptions.None);
            if (typeCodeArray.Length > 1)
            {
                GetDictionaryKeyIndex(typeCodeArray[1], out index);
            }
                       
            typeCodeArray = typeCodeArray[0].Split(new[] { ":" }, StringSplitOptions.None);
            if (typeCodeArray.Length > 1)
            {
                tiebreaker = typeCodeArray[1].ToInt32();
                if (typeCodeArray.Length > 2 || tiebreaker == null)
                {
                    return false;
                }
            }
                       
            var isDictionaryKeyStringError = IsDictionaryKey(typeCodeArray[0], dictionaryProcessor);
            if (isDictionaryKeyStringError != null)
            {
                return false;
            }
                        
            extractedTypeCode = typeCodeArray[0];

            resourceId = new ResourceId(extractedTypeCode, tiebreaker, index);

            return true;
        }
        #endregion

        #region Protocol Discriminant

        /// <summary>
        /// The compatible set starts as the complement of 64, and each text listed in the
        /// exclude-from cell clears its tool's bits with an AND-NOT. A missing column only produces
        /// a Warning, and an empty cell returns null; both keep the initial value. The version is
        /// checked only after the cell has been read, and an unsupported version returns an error
        /// with no location.
        /// </summary>
        public static Notification ProcessToolCompatibility(IToolCompatible compatible, ExcelSheet sheet, string id, P0435Version p0435Version)
        {
            // Fallback, so that the check for 0 fails...
            compatible.CompatibleWith = (Tool)~64;

            var getColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_EXCLUDE_FROM, p0435Version);

            #region Check if columns exists...
            if (!sheet.HasColumn(getColumn))
            {
                var warning = new Warning(StringTable.ReadString(23336));
                    
                warning.SheetName = sheet.SheetName;
                warning.ColumnName = getColumn;
                warning.RowName = id;

                return warning;
            }
            #endregion

            #region Get column content. If empty, no action needs to be taken...
            var element = sheet.GetElement(getColumn, id);

            element = element.Trim();

            if (string.IsNullOrEmpty(element))
            {
                return null;
            }
            #endregion

            #region Unroll the semicolon separated values processing...
            // Empty entries, from ";;" or a trailing ';', are dropped. The values themselves are
            // not trimmed, so " X" does not match a table text of "X".
            var columnValues = element.Split(new[]{C_KEY_VALUE_PAIRS_SPLITTER_CHAR}, StringSplitOptions.RemoveEmptyEntries);

            DriverPair[] compatibility = null;

            switch (p0435Version)
            {
                case P0435Version.V3_16:
                    compatibility = g_compatibily_3_16;
                    break;
                case P0435Version.V4_1:
                    compatibility = g_compatibily_4_1;
                    break;
                default:
                    return new Error(StringTable.ReadString(3328), new[] { StringTable.ReadString(23482) });
            }
            
            // Values are handled in order, and the first unknown value returns an error at this
            // cell. Tools cleared by the values before it stay cleared.
            foreach (var columnValue in columnValues)
            {
                var columnValueIsSupported = false;

                #region for each tool in the compatibility table, remove it from the discriminant...

                foreach (var internalDriverPair in compatibility)
                {
                    if (internalDriverPair.FirstItem == columnValue)
                    {
                        columnValueIsSupported = true;

                        // This will remove the tool from the discriminant...
                        compatible.CompatibleWith = compatible.CompatibleWith & ~internalDriverPair.SecondItem;

                        break;
                    }
                }
                #endregion

                // Generate an error which will break the for statement here...
                if (!columnValueIsSupported)
                {
                    var error = new Error(StringTable.ReadString(4019), new[] { columnValue });
                    
                    error.SheetName = sheet.SheetName;
                    error.ColumnName = getColumn;
                    error.RowName = id;

                    return error;
                }
            }
            #endregion

            return null;
        }

        #endregion

        #region Value <-> Dictionary lookup...

        /// <summary>
        /// Selects the splitter text for the given version. Any other version gets an error without
        /// a sheet location.
        /// </summary>
        public static Notification GetValueDictionaryLookup<T>(ExcelSheet sheet, T specification, P0435Version p0435Version, DictionaryProcessor dictionaryProcessor)
            where T : IValueLookup, IDataModelCommonProperties
        {
            switch (p0435Version)
            {
                case P0435Version.V3_16:
                    return GetValueDictionaryLookup(sheet, specification, StringTable.ReadString(17778), dictionaryProcessor);
                case P0435Version.V4_1:
                    return GetValueDictionaryLookup(sheet, specification, StringTable.ReadString(23605), dictionaryProcessor);
                default:
                    break;
            }

            return new Error(StringTable.ReadString(20152));
        }

        /// <summary>
        /// Reads the lookup cell in a fixed column of the row named by the specification Id. The
        /// cell holds ';'-separated entries of the form number&lt;splitter&gt;target, and each
        /// entry is cut at the first occurrence of the splitter. The number must be an Int32, and
        /// it is turned into an empty data value of the specification's own type. The target is
        /// resolved to a dictionary entry. An entry that is missing the splitter, with a trailing
        /// ';' giving an empty entry, stops parsing with an error.
        /// </summary>
        public static Notification GetValueDictionaryLookup<T>(ExcelSheet sheet, T specification, string splitterSymbol, DictionaryProcessor dictionaryProcessor) where T : IValueLookup, IDataModelCommonProperties
        {
            Error retval = null;

            #region Boiler...
            var element = sheet.GetElement(StringTable.ReadString(23610), specification.Id.ToString());
            #endregion

            if (!string.IsNullOrEmpty(element))
            {
                var valueCandidates = element.Split(c_StarWildcardDataValueMaskSplitterSeparator);

                var dataLookup = new SerializableDictionary<DataValue, DictionaryEntry>();

                foreach (var valueCandidate in valueCandidates)
                {
                    var position = valueCandidate.IndexOf(splitterSymbol);
                    if (position == -1)
                    {
                        #region 4 Error

                        var template = string.Format(StringTable.ReadString(23625), splitterSymbol);
                        retval = new Error(template);
                        break;
                        #endregion
                    }

                    var tmp = new[]
                        {
                        StringHelper.Left(valueCandidate, position).Trim(),
                        StringHelper.Right(valueCandidate, valueCandidate.Length - position - splitterSymbol.Length).Trim()
                        };
                    var numericValue = tmp[0].ToInt32();
                    if (numericValue == null || tmp.Length < 2)
                    {
                        #region 5 Error

                        retval = new Error(StringTable.ReadString(6188));
                        break;

                        #endregion
                    }

                    var dataValue = specification.GetEmptyDataValue();

                    int value = numericValue.Value;

                    // For Boolean values, 0 maps to false and any other number to true, so the
                    // entries 1 and 2 both become true and the second one is reported as a
                    // duplicate. Numeric values are accepted only when PowerOfTen is 0, and are
                    // stored as that decimal. Text and all other types are rejected.
                    switch (dataValue.DataValueType)
                    {
                        case DataValueType.Boolean:
                        {
                            if (value == 0)
                            {
                                dataValue.SetValue(false);

                            }
                            else
                            {
                                dataValue.SetValue(true);
                            }
                            break;
                        }
                        case DataValueType.Numeric:
                        {
                            var potValue = ((NumericDataValue)dataValue).PowerOfTen;
                            if (potValue != 0)
                            {
                                retval = new Error(StringTable.ReadString(23670));
                                
                            }
                            else
                            {
                                dataValue.SetValue((decimal)value);
                            }
                            break;
                        }
                        case DataValueType.Text:
                            retval = new Error(StringTable.ReadString(23828));
                            break;
                        default:
                            retval = new Error(StringTable.ReadString(23828));
                            break;
                    }

                    if (retval != null)
                    {
                        break;
                    }

                    // The target is resolved in up to three stages. First the whole text is tried
                    // as a dictionary key. Next, if it has exactly one '-', the part before the
                    // '-' is tried as a key and the part after becomes the entry index. Last,
                    // StringHelper.FromCodeToMemory is tried, and its result is stored under a
                    // fixed table key. Only when all three fail is an error returned.
                    DictionaryEntry dictionaryEntry = null;

                    var isDictionaryKeyError = IsDictionaryKey(tmp[1], dictionaryProcessor);
                    if (isDictionaryKeyError == null)
                    {
                        dictionaryEntry = new DictionaryEntry(tmp[1]); // isDictionaryKeyError == null means the key exists...
                    }
                    else
                    {
                        var tmp2 = tmp[1].Split(new[] { '-' });
                        if (tmp2.Length == 2)
                        {
                            // isDictionaryKeyError must be NOT null (that's why it started from the if)
                            isDictionaryKeyError = IsDictionaryKey(tmp2[0], dictionaryProcessor);

                            if (isDictionaryKeyError == null)
                            {
                                dictionaryEntry = new DictionaryEntry(tmp2[0], tmp2[1]);
                            }
                        }
                        
                        if (dictionaryEntry == null)
                        {
                            var fromCodeToMemory = StringHelper.FromCodeToMemory(tmp[1]);

                            if (fromCodeToMemory != null)
                            {
                                dictionaryEntry = new DictionaryEntry(StringTable.ReadString(23915), fromCodeToMemory);
                            }
                            else
                            {
                                retval = new Error(StringTable.ReadString(4019), new[] { tmp[1] });
                            }
                        }
                    }
                    if (retval != null)
                    {
                        break;
                    }

                    // A data value seen before records an error naming the number. Unlike the
                    // other errors, this one does not break the loop, so later entries are still
                    // parsed and added.
                    if (dataLookup.ContainsKey(dataValue))
                    {
                        retval = new Error(StringTable.ReadString(23932), new[] { numericValue.ToString() });
                    }
                    else
                    {
                        dataLookup.Add(dataValue, dictionaryEntry);
                    }
                }

                // The lookup is assigned even after an error, so the specification keeps the
                // entries that were parsed before the failure.
                specification.ValueLookup = dataLookup;
            }

            // Every error from this method is stamped here with the sheet, the lookup column and
            // the specification's row, so the inner code never has to set a location.
            if (retval != null)
            {
                retval.SheetName = sheet.SheetName;
                retval.ColumnName = StringTable.ReadString(23610);
                retval.RowName = specification.Id.ToString();
            }

            Notification notification = retval;

            return notification;
        }
        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// A negative legacy value is accepted only by a signed numeric value. PowerOfTen is
        /// cleared while ValueFormatter.FromText parses the integer's text, and the saved exponent
        /// is restored only after a successful parse. A failed parse returns a format error.
        /// </summary>
        private static Error ProcessParameterLegacyFormatValue(NumericDataValue dataValue, int oldFormatValue)
        {
            if (oldFormatValue < 0)
            {
                // Any value, not null...
                if (!dataValue.HasSign)
                {
                    return new Error(StringTable.ReadString(23993));
                }
                
            }

            var powerOfTen = dataValue.PowerOfTen;
            dataValue.PowerOfTen = 0;


            if (!ValueFormatter.FromText(dataValue, dataValue.DataValueType, oldFormatValue.ToString()))
            {
                return new Error(StringTable.ReadString(6188));
            }

            dataValue.PowerOfTen = powerOfTen;

            return null;
        }
        #endregion
    }

}
