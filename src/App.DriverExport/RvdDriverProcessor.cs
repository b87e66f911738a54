/*
 * Builds RVD item specifications from one spreadsheet sheet, one row per item. For each row the
 * category cell is matched against the processors in BACKGROUND_SPEC_PROCESSORS: GetItemObject
 * uses the match to create the specification object, then SpecializedBuilItem reads the existence
 * condition and runs the matched table function to fill the object. Each table function reads
 * fixed lists of column names through GetItems, which converts every cell with one of the
 * converter methods at the bottom. Conversion failures come back as Error objects tagged with row,
 * column and sheet, and are reported through AddNotification.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;

namespace App.DriverExport
{
    /// <summary>
    /// Supplies the sheet, column and table names and the per-row build steps for RVD items; the
    /// row loop that calls these overrides lives in the DataModelProcessor base.
    /// </summary>
    class RvdDriverProcessor : DataModelProcessor<RVDItemSpecification>
    {
        #region HELPER FUNCTIONS

        /// <summary>
        /// Each adapter pairs a category name with the table function that fills that specification
        /// type. GetSpecProcessor walks this array in order and takes the first adapter whose
        /// SourceName equals the row's category, so if two names were equal only the earlier
        /// adapter would ever be used.
        /// </summary>
        private static readonly ItemProcessorBase[] BACKGROUND_SPEC_PROCESSORS =
            new ItemProcessorBase[]
            {
                new SpecProcessorAdapter<BackgroundItemSpecification>(StringTable.ReadString(1423), new SpecProcessor<BackgroundItemSpecification>(StandardBackgroundSpec_Table)),
                new SpecProcessorAdapter<RvdInitializationItemSpecification>(StringTable.ReadString(21656), new SpecProcessor<RvdInitializationItemSpecification>(StandardInizialitationSpec_Table)),
                new SpecProcessorAdapter<ButtonItemSpecification>(StringTable.ReadString(1459), new SpecProcessor<ButtonItemSpecification>(StandardButtonSpec_Table)),
                new SpecProcessorAdapter<GraphicItemSpecification>(StringTable.ReadString(1586), new SpecProcessor<GraphicItemSpecification>(StandardGraphicSpec_Table)),
                new SpecProcessorAdapter<BufferDisplayPrereadSpecification>(StringTable.ReadString(21685), new SpecProcessor<BufferDisplayPrereadSpecification>(StandardBufferDisplayPrereadSpec_Table)),
                new SpecProcessorAdapter<GeneralInfoSpecification>(StringTable.ReadString(1444), new SpecProcessor<GeneralInfoSpecification>(StandardGeneralInfoSpec_Table)),
                new SpecProcessorAdapter<RVDRefresherItemSpecification>(StringTable.ReadString(21712), new SpecProcessor<RVDRefresherItemSpecification>(StandardRefresherSpec_Table))
            };

        /// <summary>
        /// The narrower column arrays below are built from entries of these arrays, so the order of
        /// names here matters. For example, POSITION_COLUMNS takes entries 0 and 1 of
        /// GEOMETRY_COLUMNS, and the table functions read results back by the same indexes.
        /// </summary>
        private static string[] GEOMETRY_COLUMNS = new string[] { StringTable.ReadString(21731), StringTable.ReadString(21742), StringTable.ReadString(21753), StringTable.ReadString(21764) };
        private static string[] POSITION_COLUMNS = new string[] { GEOMETRY_COLUMNS[0], GEOMETRY_COLUMNS[1] };
        private static string[] TIMING_COLUMNS = new string[] { GEOMETRY_COLUMNS[0], GEOMETRY_COLUMNS[1] };
        private static string[] REFRESH_TIME_COLUMNS = new string[] { GEOMETRY_COLUMNS[0] };
        private static string[] IMAGE_COLUMNS = new string[] { StringTable.ReadString(21775), StringTable.ReadString(21808) };
        private static string[] BACKGROUND_IMAGE_COLUMNS = new string[] { IMAGE_COLUMNS[0] };
        private static string[] EXPRESSION_COLUMNS = new string[] { StringTable.ReadString(21839), StringTable.ReadString(21888) };
        private static string[] PREREAD_PROGRAM_COLUMNS = new string[] { EXPRESSION_COLUMNS[0] };
        private static string[] REFRESH_PROGRAM_COLUMNS = new string[] { EXPRESSION_COLUMNS[0] };

        private const string ELEMENT_CATEGORY_BACKGROUND_INDEX = "background";
        private const string ELEMENT_CATEGORY_BUFFER_DISPLAY_INDEX = "bufferdisplay";
        private const string ELEMENT_CATEGORY_BUTTON_INDEX = "button";
        private const string ELEMENT_CATEGORY_Element_INDEX = "element";
        private const string ELEMENT_CATEGORY_INIZIALITATION_INDEX = "initialization";
        private const string ELEMENT_CATEGORY_GENERAL_INDEX = "general";
        private const string ELEMENT_CATEGORY_REFRESHER_INDEX = "refresher";

        #endregion

        #region SPECIALIZED METHODS

        /// <summary>
        /// Runs after GetItemObject has created the object, and looks up the processor again for
        /// the same row. Returns false without filling anything when the category is unknown, when
        /// the existence condition cannot be read, or when the table function reports an error.
        /// </summary>
        protected override bool SpecializedBuilItem(ExcelSheet mainSheet, RVDItemSpecification item, string itemId)
        {
            var specProcessor = GetSpecProcessor(mainSheet, itemId);
            if (specProcessor != null)
            {
                // The existence condition is read before any type-specific column, so a row with a
                // bad condition never reaches the table function.
                item.Existence = GetCondition(mainSheet, itemId, StringTable.ReadString(21612), true);
                if (item.Existence == null) return false;

                // ProcessItem returns null on success or the first Error the table function met;
                // the object may already be partly filled when an error comes back.
                var error = specProcessor.ProcessItem(mainSheet, itemId, item);
                if (error != null)
                {
                    AddNotification(error);
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// When RemoveRVD is set, every row reports success with a null object before the category
        /// cell is read, so no category errors are raised for any row.
        /// </summary>
        protected override bool GetItemObject(ExcelSheet mainSheet, string itemId, out RVDItemSpecification itemObject)
        {
            if (CompilerConfiguration.RemoveRVD.Value == true)
            {
                itemObject = null;
                return true;
            }

            // An unknown category gives false here, and GetSpecProcessor has already added a
            // notification for it.
            var specProcessor = GetSpecProcessor(mainSheet, itemId);
            if (specProcessor != null)
            {
                itemObject = specProcessor.CreateSpecification();
                return true;
            }

            itemObject = null;
            return false;
        }

        /// <summary>
        /// Always true: no cross-reference checks are made between RVD items and the rest of the
        /// driver.
        /// </summary>
        protected override bool CrossReferencesVerification(Driver driver)
        {
            return true;
        }

        protected override string MainSheetName
        {
            // The sheet name depends on P0435Version, so the same code reads sheets whose names
            // vary by version.
            get { return P0435Translator.GetSheet (P0435Functions.SHEET_4_RVD, P0435Version); }
        }

        protected override string MainColumnIndex
        {
            get { return P0435Translator.GetColumns(P0435Functions.COLUMN_4_STANDARD_INDEX, P0435Version); }
        }

        /// <summary>
        /// Gets the element-specific properties map.
        /// </summary>
        protected override string[] CommonPropertiesMap
        {
            get { return P0435Translator.GetTable(P0435Functions.TABLE_4_RVD, P0435Version); }
        }

        #endregion

        /// <summary>
        /// Reads the category cell of the row and compares it with each SourceName using ordinary
        /// string equality, which is case-sensitive. If nothing matches, an Error holding the
        /// category value, row, column and sheet is added as a notification and null is returned.
        /// </summary>
        private ItemProcessorBase GetSpecProcessor(ExcelSheet excelSheet, string itemId)
        {
            string elementCategoryColumn = StringTable.ReadString(21631);
            string elementCategory = excelSheet.GetElement(elementCategoryColumn, itemId);

            foreach (var specProcessor in BACKGROUND_SPEC_PROCESSORS)
            {
                if (specProcessor.SourceName == elementCategory)
                {
                    return specProcessor;
                }
            }

            var error = new Error(StringTable.ReadString(4019), elementCategory) { RowName = itemId, ColumnName = elementCategoryColumn, SheetName = MainSheetName };
            AddNotification(error);
            return null;
        }

        #region STANDARD MAPS

        /// <summary>
        /// Like the other table functions, this returns at the first failing group of columns,
        /// leaving earlier assignments already made on the specification.
        /// </summary>
        private static Error StandardBackgroundSpec_Table(ExcelSheet excelSheet, string itemId, BackgroundItemSpecification spec)
        {
            Error error = null;
            error = GetItems(excelSheet, itemId, BACKGROUND_IMAGE_COLUMNS, GetString, out string[] imgs);
            if (error != null) return error;
            spec.OnOrDownImage = imgs[0];

            error = GetItems(excelSheet, itemId, GEOMETRY_COLUMNS, GetInt, out int[] ints);
            if (error != null) return error;
            spec.XPos = ints[0];
            spec.YPos = ints[1];
            // For backgrounds the third and fourth geometry columns are stored as offsets; buttons
            // store the same columns as dimensions.
            spec.XOffset = ints[2];
            spec.YOffset = ints[3];

            return null;
        }

        private static Error StandardInizialitationSpec_Table(ExcelSheet excelSheet, string itemId, RvdInitializationItemSpecification spec)
        {
            Error error = null;

            // Both expression columns are compiled as programs: the first sets RvdEnable and the
            // second sets RvdDisable.
            error = GetItems(excelSheet, itemId, EXPRESSION_COLUMNS, GetEProgram, out EProgram[] programs);
            if (error != null) return error;
            spec.RvdEnable = programs[0];
            spec.RvdDisable = programs[1];

            return null;
        }

        private static Error StandardButtonSpec_Table(ExcelSheet excelSheet, string itemId, ButtonItemSpecification spec)
        {
            Error error = null;
            error = GetItems(excelSheet, itemId, IMAGE_COLUMNS, GetString, out string[] imgs);
            if (error != null) return error;
            spec.OnOrDownImage = imgs[0];
            spec.OffOrUpImage = imgs[1];

            error = GetItems(excelSheet, itemId, GEOMETRY_COLUMNS, GetInt, out int[] ints);
            if (error != null) return error;
            spec.XPos = ints[0];
            spec.YPos = ints[1];
            spec.XDim = ints[2];
            spec.YDim = ints[3];

            // The first expression column becomes DownProgram and the second UpProgram; both must
            // compile or the button is rejected.
            error = GetItems (excelSheet, itemId, EXPRESSION_COLUMNS, GetEProgram, out EProgram[] programs);
            if (error != null) return error;
            spec.DownProgram = programs[0];
            spec.UpProgram = programs[1];

            return null;
        }

        private static Error StandardGraphicSpec_Table(ExcelSheet excelSheet, string itemId, GraphicItemSpecification spec)
        {
            Error error = null;
            error = GetItems(excelSheet, itemId, IMAGE_COLUMNS, GetString, out string[] imgs);
            if (error != null) return error;
            spec.OnOrDownImage = imgs[0];
            spec.OffOrUpImage = imgs[1];

            error = GetItems(excelSheet, itemId, POSITION_COLUMNS, GetInt, out int[] ints);
            if (error != null) return error;
            spec.XPos = ints[0];
            spec.YPos = ints[1];

            // Graphics parse the same two expression columns as conditions rather than programs,
            // through GetECondition.
            error = GetItems (excelSheet, itemId, EXPRESSION_COLUMNS, GetECondition, out ECondition[] conditions);
            if (error != null) return error;
            spec.OnCondition = conditions[0];
            spec.BlinkCondition = conditions[1];

            return null;
        }

        private static Error StandardBufferDisplayPrereadSpec_Table(ExcelSheet excelSheet, string itemId, BufferDisplayPrereadSpecification spec)
        {
            Error error = null;
            // Only the first expression column is read, so the second may be empty for this
            // category.
            error = GetItems(excelSheet, itemId, PREREAD_PROGRAM_COLUMNS, GetEProgram, out EProgram[] programs);
            if (error != null) return error;
            spec.PrereadProgram = programs[0];

            return null;
        }

        private static Error StandardGeneralInfoSpec_Table(ExcelSheet excelSheet, string itemId, GeneralInfoSpecification spec)
        {
            Error error = null;

            // TIMING_COLUMNS holds the same names as the first two geometry columns, so BlinkTime
            // and KeyPressedTime come from those two cells.
            error = GetItems (excelSheet, itemId, TIMING_COLUMNS, GetInt, out int[] timings);
            if (error != null) return error;
            spec.BlinkTime = timings[0];
            spec.KeyPressedTime = timings[1];

            return null;
        }

        private static Error StandardRefresherSpec_Table(ExcelSheet excelSheet, string itemId, RVDRefresherItemSpecification spec)
        {
            Error error = null;
            error = GetItems(excelSheet, itemId, REFRESH_TIME_COLUMNS, GetInt, out int[] timings);
            if (error != null) return error;
            // The cast is not range checked here; in an unchecked context a value of -1 would
            // become 4294967295.
            spec.RefreshTime = (uint)timings[0];

            error = GetItems(excelSheet, itemId, REFRESH_PROGRAM_COLUMNS, GetEProgram, out EProgram[] programs);
            if (error != null) return error;
            spec.RefreshProgram = programs[0];

            return null;
        }

        #endregion

        #region HELPER METHODS

        /// <summary>
        /// Allocates one slot per column name and converts the cells in that order, so result index
        /// i always matches referenceRows[i]. On the first failure it stamps the error with row,
        /// column and sheet and returns at once; later slots keep their default values. An empty
        /// column list gives an empty array and null.
        /// </summary>
        private static Error GetItems<TItem>(ExcelSheet excelSheet, string itemId, string[] referenceRows, ErrorProducingParser<TItem> converter, out TItem[] objectElements)
        {
            objectElements = new TItem[referenceRows.Length];
            for (int i = 0; i < referenceRows.Length; i++)
            {
                string xElement = excelSheet.GetElement(referenceRows[i], itemId);
                TItem objectElement;
                var error = converter(xElement, out objectElement);
                if (error != null)
                {
                    error.RowName = itemId;
                    error.ColumnName = referenceRows[i];
                    error.SheetName = excelSheet.SheetName;
                    return error;
                }
                objectElements[i] = objectElement;
            }
            return null;
        }

        #endregion

        #region CONVERTER & DELEGATES

        /// <summary>
        /// On failure the result is 0 and the Error carries the original text, so the notification
        /// can show the cell content.
        /// </summary>
        private static Error GetInt(string value, out int result)
        {
            int? conversionResult = Dalvato.Go.Common.Helpers.StringConversions.ToInt32(value);

            if (conversionResult == null)
            {
                result = 0;
                return new Error(StringTable.ReadString(5539), value);
            }

            result = conversionResult.Value;
            return null;
        }

        private static Error GetString(string value, out string result)
        {
            // The result is set before the check, so callers get the raw value even when an error
            // is returned; both null and "" count as missing.
            result = value;

            if (string.IsNullOrEmpty(value))
            {
                return new Error(StringTable.ReadString(3867));
            }

            return null;
        }

        private static Error GetEProgram(string strProgram, out EProgram program)
        {
            // Failure is judged only by whether the compiled program is null.
            ConditionCompiler.CompileConditions(strProgram, out program);

            if (program == null)
            {
                return new Error(StringTable.ReadString(4522), strProgram);
            }

            return null;
        }

        private static Error GetECondition(string str, out ECondition cond)
        {
            // As with GetEProgram, failure is judged by whether cond is null, and the same error
            // text is used for both.
            bool valid = RpnConditionParser.TryParseCondition(str, out cond);

            if (cond == null)
            {
                return new Error(StringTable.ReadString(4522), str);
            }

            return null;
        }

        #endregion

    }
}
