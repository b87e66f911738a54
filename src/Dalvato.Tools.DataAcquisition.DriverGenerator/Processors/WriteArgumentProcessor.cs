using System;
using System.Collections.Generic;
using App.DriverExport;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;


namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors {
    /// <summary>
    /// Turns each row of the write-argument sheet into a numeric, boolean or time argument.
    /// Condition bounds are attached to the argument built from an earlier entry in the same cell.
    /// </summary>
    public class WriteArgumentProcessor
    : DataModelProcessor<WriteArgumentSpecification> {


    #region Attributes


    private const string TIME_VARIABLE = "LIVE";
    private const string VARIABLE_TYPE = "variable";
    private const string VARIABLE_TYPE_SIGNED = "SIGNED";
    private const string VARIABLE_TYPE_UNSIGNED = "UNSIGNED";

    /// <summary>
    /// First-level rules, tried in order, and the first rule whose prefix and suffix both match
    /// wins. An empty suffix matches any ending, so only the leading letter chooses the rule.
    /// </summary>
    private static ArgumentRule[] s_timeNomenclature = {
        new ArgumentRule("A", "", ProcessArgumentTypeTimeNoDateNoSeconds),
        new ArgumentRule("B", "", ProcessMultiArgumentTypeHighBound),
        new ArgumentRule("C", "", ProcessMultiArgumentTypeLowBound)
    };

    /// <summary>
    /// Second-level rules, reached through the "A" prefix. They share the prefix "ARGO1", so the
    /// trailing character alone picks the argument kind.
    /// </summary>
    private static ArgumentRule[] s_multiArgumentNomenclature = {
        new ArgumentRule("ARGO1", "<", ProcessArgumentTypeTimeNoDateWithSeconds),
        new ArgumentRule("ARGO1", ">", ProcessArgumentTypeTimeWithDateNoSeconds),
        new ArgumentRule("ARGO1", "^", ProcessArgumentTypeTimeWithDateWithSeconds),
        new ArgumentRule("ARGO1", "*", ProcessMultiArgumentTypeTimeCondition)
    };

    private const int NOMENCLATURE_SIGNED_FOR_PROCESS = 0;
    private const int NOMENCLATURE_UNSIGNED_FOR_PROCESS = 1;
    private const int NOMENCLATURE_VARIABLE_FOR_PROCESS = 2;

    /// <summary>
    /// Tokens are matched by exact, case-sensitive equality. The "LIVE" entry is never reached,
    /// because that token is handled before this table is searched.
    /// </summary>
    private static EncodingEntry[] s_timeCharValues = {
        new EncodingEntry("C", TimeEncode.TimeDateNoSeconds),
        new EncodingEntry("S", TimeEncode.TimeDateWithSeconds),
        new EncodingEntry("D", TimeEncode.DateTimeNoSeconds),
        new EncodingEntry("LIEC", TimeEncode.DateTimeWithSeconds),
        new EncodingEntry("D-1", TimeEncode.DateMinOne),
        new EncodingEntry("D1", TimeEncode.DatePlusOne),
        new EncodingEntry("D2", TimeEncode.DatePlusTwo),
        new EncodingEntry("LIVE", TimeEncode.TimeWithoutDate)
    };
    #endregion


    #region Constructors


    public WriteArgumentProcessor()
        {
        }


    #endregion


    /// <summary>
    /// Builds a specific item from Excel information.
    /// </summary>
    /// <remarks>The specific item is a part of the information that builds an item.</remarks>
    /// <param name="mainSheet">Main sheet.</param>
    /// <param name="item">Item built.</param>
    /// <param name="itemId">Item ID.</param>
    /// <returns>True if the specific item has been built successfully. False otherwise.</returns>
    protected override bool SpecializedBuilItem(ExcelSheet mainSheet, WriteArgumentSpecification item, string itemId) {
            bool result = true;

            item.Id = mainSheet.GetElement("LibéllédelaVariable", itemId);

            return result;
        }

    /// <summary>
    /// Gets the item object from Excel information.
    /// </summary>
    /// <param name="mainSheet">Main sheet.</param>
    /// <param name="itemId">Item ID.</param>
    /// <param name="itemObject">Item object corresponding to the Excel information.</param>
    /// <returns>True if the item object has been created successfully from Excel information, false otherwise.</returns>
    protected override bool GetItemObject(ExcelSheet mainSheet, string itemId, out WriteArgumentSpecification itemObject) {
            // A row whose type is anything other than "variable" is accepted with no argument built, so
            // it produces no error.
            string argType = mainSheet.GetElement("TypeVariable", itemId);
            if (argType != VARIABLE_TYPE){
                itemObject = null;
                return true;
            }

            return ProcessArgumentTypeVariable(mainSheet, out itemObject, itemId);
        }

    /// <summary>
    /// Checks the cross references between objects defined within the Excel.
    /// </summary>
    /// <param name="driver">Driver associated to the resources.</param>
    /// <returns>True if the cross references are good, false otherwise.</returns>
    protected override bool CrossReferencesVerification(Driver driver) {
            return true;
        }


    protected override string MainSheetName {
            get { return "ArgsEnEcriture"; }
        }

    protected override string MainColumnIndex {
            get { return "A"; }
        }

    protected override string[] CommonPropertiesMap {
            get { return CommonMaps.WRITE_ARGUMENTS_PROPERTIES_MAP; }
        }


#region Process methods


        /// <summary>
        /// Processes the argument values written in the sheet.
        /// </summary>
        /// <param name="mainSheet">Excel sheet were its get information from.</param>
        /// <param name="argument">Object created from the excel information.</param>
        /// <param name="itemId">Id of the argument.</param>
        /// <returns>True if success, false otherwise.</returns>
        private bool ProcessArgumentTypeVariable(ExcelSheet mainSheet, out WriteArgumentSpecification argument, string itemId) {
            bool result = true;

            string valueWType = mainSheet.GetElement("VariableEnvoyée", itemId);
            // Entries are separated by ';'. Empty pieces, such as the one after a trailing ';',
            // are skipped.
            string[] valueWTypeSplit = valueWType.Split(new []{';'});
            argument = null;

            foreach (string v in valueWTypeSplit) {
                if (v.Length == 0) {
                    continue;
                }

                // The same argument is passed to every entry, so the order inside the cell
                // matters. An "A" entry creates the argument, and later "B" or "C" entries add
                // bounds to it. A bound that comes before any numeric entry fails.
                result &= IterateTroughNomenclature(s_timeNomenclature, v, ref argument);

                // Only the first failing entry is reported. The rest of the cell is not examined.
                if (!result) {
                    Error error = new Error("unknownArgument", new [] { v });
                    error.SheetName = mainSheet.SheetName;
                    error.ColumnName = "VariableEnvoyée";
                    error.RowName = itemId;

                    AddNotification(error);
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Iterates through a nomenclature list, testing each one of them with a simple value.
        /// </summary>
        /// <param name="processSpecials">List of nomenclatures to test.</param>
        /// <param name="val">Value to test.</param>
        /// <param name="outerArgument">Output writting argument.</param>
        /// <returns>True if a nomenclature matched and produced an argument, false otherwise.</returns>
        private static bool IterateTroughNomenclature(ArgumentRule[] processSpecials, string val, ref WriteArgumentSpecification outerArgument) {
            // True only when a rule matched and its handler left a non-null argument. A matching
            // rule whose handler clears the argument counts as a failure.
            bool result = false;

            foreach (ArgumentRule time in processSpecials) {
                if (time.TryApply(val, ref outerArgument)) {
                    if (outerArgument != null){
                        result = true;
                    }
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Processes the value against the multi argument nomenclatures.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessArgumentTypeTimeNoDateNoSeconds(string val, ref WriteArgumentSpecification outerArgument) {
            // Clears any earlier argument, so an "A" entry always starts a new argument. Example:
            // "AARGO112,SIGNED,-2<" loses "A", then "ARGO1" and "<", leaving "12,SIGNED,-2" for
            // the numeric handler.
            outerArgument = null;
            IterateTroughNomenclature(s_multiArgumentNomenclature, val, ref outerArgument);
            return;
        }

        /// <summary>
        /// Processes a numeric argument.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessArgumentTypeTimeNoDateWithSeconds(string val, ref WriteArgumentSpecification outerArgument) {
            // Expects exactly three comma-separated fields. For example, "12,SIGNED,-2" gives a
            // signed argument with a power of ten of -2.
            string[] sValTotal = val.Split(new[] {','});            // Split the strings

            outerArgument = null;
            //Only works if there is 3 elements
            if (sValTotal.Length != 3){
                return;
            }

            // Integer part is in [0]
            uint? resultInteger = sValTotal[0].FromUnsignedDecimalToUInt32();
            if (!resultInteger.HasValue){
                return;
            }

            // Variable coding are in [1]
            if ((sValTotal[1] != VARIABLE_TYPE_SIGNED) && (sValTotal[1] != VARIABLE_TYPE_UNSIGNED)){
                return;
            }

            bool hasSign = sValTotal[1] == VARIABLE_TYPE_SIGNED;

            // Power of Ten is in [2]
            int? powerOfTen = sValTotal[2].ToInt32();
            if (!powerOfTen.HasValue){
                return;
            }

            // The cast keeps only the low byte when unchecked. A power of ten outside -128..127
            // wraps, so 200 becomes -56.
            outerArgument = new NumericWriteArgumentSpecification {HasSign = hasSign, PowerOfTen = (sbyte) powerOfTen.Value };
        }


        /// <summary>
        /// Processes a boolean argument.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessArgumentTypeTimeWithDateNoSeconds(string val, ref WriteArgumentSpecification outerArgument) {
            // Any non-empty remainder is accepted. Its content is not read.
            if (val.Length == 0){
                outerArgument = null;
                return;
            }
            outerArgument = new BooleanWriteArgumentSpecification();
        }

        /// <summary>
        /// Processes the argument type time with date with seconds.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessArgumentTypeTimeWithDateWithSeconds(string val, ref WriteArgumentSpecification outerArgument) {
            throw new Exception("Not yet implemented.");
        }

        /// <summary>
        /// Processes the time condition.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessMultiArgumentTypeTimeCondition(string val, ref WriteArgumentSpecification outerArgument) {
            outerArgument = null;
            // An empty list after the prefix and suffix are removed yields no argument.
            if (val.Length == 0){
                return;
            }

            TimeWriteArgumentSpecification arg = new TimeWriteArgumentSpecification();

            // Example: "C,LIVE,D1" gives TimeDateNoSeconds followed by DatePlusOne, with LiveTime
            // set. Order and duplicates are kept.
            string[] timesTotal = val.Split(new []{ ','});
            List<TimeEncode> timeEncode = new List<TimeEncode>(timesTotal.Length);
            bool timeIsLive = false;
            foreach (string t in timesTotal) {
                bool tHadSuccess = false;
                // "LIVE" only sets the flag and adds nothing to the encoding list.
                if (t == TIME_VARIABLE) {
                    timeIsLive = true;
                    continue;
                }
                foreach (EncodingEntry v in s_timeCharValues) {
                    if (v.Key == t) {
                        timeEncode.Add(v.Encoding);
                        tHadSuccess = true;
                        break;
                    }
                }

                // One unknown token rejects the whole time argument, even if other tokens matched.
                if (!tHadSuccess) {
                    outerArgument = null;
                    return;
                }
            }
            arg.LiveTime = timeIsLive;
            arg.EncodingPattern = timeEncode;
            outerArgument = arg;
        }

        /// <summary>
        /// Processes the argument type low bound.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessMultiArgumentTypeLowBound(string val, ref WriteArgumentSpecification outerArgument) {
            // Works only when the current argument is numeric. Otherwise the argument is cleared
            // and the entry is reported as unknown. A later low bound replaces an earlier one.
            ECondition cond = ConcrecteProcessMultiArgumentType(val, ref outerArgument);
            if (cond == null){
                outerArgument = null;
                return;
            }

            outerArgument.LowBound = cond;
        }

        /// <summary>
        /// Processes the argument type high bound.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        private static void ProcessMultiArgumentTypeHighBound(string val, ref WriteArgumentSpecification outerArgument) {
            // Same rule as the low bound. A later high bound replaces an earlier one.
            ECondition cond = ConcrecteProcessMultiArgumentType(val, ref outerArgument);
            if (cond == null){
                outerArgument = null;
                return;
            }

            outerArgument.HighBound = cond;
        }

        /// <summary>
        /// Parses a condition that applies to a numeric argument.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <param name="outerArgument">The outer argument.</param>
        /// <returns>The condition, or null if the argument is not numeric.</returns>
        private static ECondition ConcrecteProcessMultiArgumentType(string val, ref WriteArgumentSpecification outerArgument) {
            ECondition cond;
            // The result of the parse is not checked. Whatever the parser leaves in the out value
            // is returned whenever the argument is numeric.
            RpnConditionParser.TryParseCondition(val, out cond);
            ECondition res = outerArgument is NumericWriteArgumentSpecification ? cond : null;
            return res;
        }
#endregion
    }
}

namespace App.DriverExport {
    internal struct ArgumentRule {
        public ArgumentRule(string prefix, string suffix, SubStringWriteHandler handler){
            Prefix = prefix;
            Suffix = suffix;
            Handler = handler;
        }

        public bool TryApply(string valueStr, ref WriteArgumentSpecification outerArgument) {
            // The prefix and suffix are checked on the full string, before anything is removed.
            if (!valueStr.StartsWith(Prefix) || !valueStr.EndsWith(Suffix)){
                return false;
            }

            // Remove the prefix and the suffix from the string
            valueStr = valueStr.Remove(0, Prefix.Length);
            // This removes the suffix from the string that is left after the prefix was removed.
            // With an empty suffix nothing is removed.
            valueStr = valueStr.Remove(valueStr.Length - Suffix.Length, Suffix.Length);

            this.Handler.Invoke(valueStr, ref outerArgument);

            return true;
        }

        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public SubStringWriteHandler Handler { get; set; }
    }

    internal struct EncodingEntry {
        public EncodingEntry(string key, TimeEncode encoding) {
            Key = key;
            Encoding = encoding;
        }

        public string Key { get; }
        public TimeEncode Encoding { get; }
    }
}
