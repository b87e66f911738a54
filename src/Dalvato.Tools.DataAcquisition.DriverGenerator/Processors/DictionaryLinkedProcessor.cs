/*
 * Fills the description and traceability fields of one object whose row the caller has already
 * located, reading each value from the row named by the data model id. Run checks which interfaces
 * the object implements. For ITranslatableSpecification it builds a DictionaryEntry from the key
 * and progressive columns and validates how they combine. For ITraceableSpecification it resolves
 * an optional resource id, but only when that column exists. Column names come from positions 2, 3
 * and 4 of the column map passed in, and each problem is reported as an error pinned to the data
 * model row and the offending column.
 */
using System;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Run a single dictionary linked object inside ParametersBody.
    /// DictionaryLinked may implement two interfaces: ITranslatableSpecification and ITraceableSpecification. Notice all the column names have the same row
    /// that indexes this object.
    ///
    /// Note this Processor is not iterating the passed sheet, this must be made outside.
    /// </summary>
    public class DictionaryLinkedProcessor : Processor
    {
        #region defines
        private const Int32 KEY_COLUMN_INDEX = 2;
        private const Int32 DESCRIPTION_COLUMN_INDEX = 3;
        private const Int32 TRACEABLE_COLUMN_INDEX = 4;
        #endregion
        #region members
        /// <summary>
        /// The properties below read positions 2, 3 and 4 of this array, so it needs at least five
        /// entries.
        /// </summary>
        private readonly String[] _columnMap;
        private readonly String _dataModelId;
        private readonly IDictionaryLinked _dictionaryLinked;
        private readonly DictionaryProcessor _dictionaryProcessor;
        /// <summary>
        /// When true, CheckDictionaryKeyProgressive accepts every entry, including keys whose
        /// numeric part cannot be read.
        /// </summary>
        private readonly Boolean _ignoreMissingProgressive;
        private readonly ExcelSheet _sheet;
        #endregion
        #region constructors
        public DictionaryLinkedProcessor(ExcelSheet sheet, String dataModelId, IDictionaryLinked dictionaryLinked,
            String[] columnMap, DictionaryProcessor dictionaryProcessor, Boolean ignoreMissingProgressive)
        {
            _columnMap = columnMap;
            _sheet = sheet;
            _dataModelId = dataModelId;
            _dictionaryLinked = dictionaryLinked;
            _dictionaryProcessor = dictionaryProcessor;
            _ignoreMissingProgressive = ignoreMissingProgressive;
        }
        #endregion

        private String KeyIndexColumnName
        {
            get
            {
                return _columnMap[2];
            }
        }

        private String DescriptionIndexColumnName
        {
            get
            {
                return _columnMap[3];
            }
        }

        private String TraceableIndexColumnName
        {
            get
            {
                return _columnMap[4];
            }
        }


        #region methods
        private void AddError(Error error, String columnName)
        {
            // instead of replicating many fields on the dictionary linked sheet, those are stored in the Error object.
            error.RowName = _dataModelId;
            error.ColumnName = columnName;
            error.SheetName = _sheet.SheetName;
            AddNotification(error);
        }

        private void AddError(String message, String columnName)
        {
            var error = new Error(message);
            AddError(error, columnName);
        }

        /// <summary>
        /// Keeps a track of pages, to ensure progressives are kept consistent.
        /// </summary>
        /// <returns></returns>
        private Boolean CheckDictionaryKeyProgressive(DictionaryEntry sourceModel)
        {
            if (_ignoreMissingProgressive) return true;

            // A key whose numeric part cannot be read fails without an error being added here.
            // From 40000 upward a progressive is required: a key with numeric part 40012 and no
            // Index is reported on the key column, while 39999 passes without one.
            var key = StringHelper.GetDictionaryKeyNumericPart(sourceModel.Entry);
            if (key == null) return false;

            if (key.Value >= 40000)
            {
                if (sourceModel.Index == null)
                {
                    // now the progressive must be specified
                    AddError("DICTIONARY_KEY_MISSING_PROGRESSIVE", KeyIndexColumnName);
                    return false;
                }
            }

            return true;
        }

        private Boolean TryBuildDictionaryKey(DictionaryEntry sourceModel)
        {
            var dictionaryKeyValue = _sheet.GetElement(KeyIndexColumnName, _dataModelId);

            // The key must pass IsDictionaryKey against the dictionary processor. On failure Entry
            // stays unset and the error returned by that check is reported on the key column.
            var operationError = CommonProcessors.IsDictionaryKey(dictionaryKeyValue, _dictionaryProcessor);
            if (operationError != null)
            {
                AddError(operationError, KeyIndexColumnName);
                return false;
            }

            sourceModel.Entry = dictionaryKeyValue;

            return true;
        }

        private Boolean TryBuildProgressive(DictionaryEntry sourceModel)
        {
            // The progressive is read from the column at map position 3 and stored as whatever
            // GetDictionaryKeyIndex produces. This step always reports success and leaves the
            // consistency check to CheckDictionaryKeyProgressive.
            var progressiveValue = _sheet.GetElement(DescriptionIndexColumnName, _dataModelId);

            TypeCodeIndex progressive;
            CommonProcessors.GetDictionaryKeyIndex(progressiveValue, out progressive);

            sourceModel.Index = progressive;

            return true;
        }

        private Boolean TryBuildTraceableItem(out ResourceId traceableConstraint)
        {
            var traceableValue = _sheet.GetElement(TraceableIndexColumnName, _dataModelId);


            // it is nullable
            if (String.IsNullOrEmpty(traceableValue))
            {
                traceableConstraint = null;
                return true;
            }

            // the type code procesor refers to typecodes and progressives.
            if (!CommonProcessors.ProcessTypeCode(traceableValue, _dictionaryProcessor, out traceableConstraint))
            {
                AddError("ANAGRAPHIC_SOURCE_RESOURCEID_INVALID", TraceableIndexColumnName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the field values
        /// </summary>
        /// <returns></returns>
        public Boolean Run()
        {
            Boolean operationReturn = true;

            if (_dictionaryLinked is ITranslatableSpecification)
            {
                var description = new DictionaryEntry();
                // The &= operator does not short-circuit, so all three steps run and report their
                // errors even after one fails, and Description is assigned even when the result is
                // false.
                operationReturn &= TryBuildDictionaryKey(description);
                operationReturn &= TryBuildProgressive(description);
                operationReturn &= CheckDictionaryKeyProgressive(description);

                ((ITranslatableSpecification)_dictionaryLinked).Description = description;
            }

            // the drivers may not be traceable, or have that column, or even have it filled up.
            if (_dictionaryLinked is ITraceableSpecification && TraceableIndexColumnName != null && _sheet.HasColumn(TraceableIndexColumnName))
            {
                // This block needs a traceable column name that the sheet actually has; otherwise
                // ResourceId is left untouched. When the cell is blank, the proxy wraps a null id.
                ResourceId resourceId = null;

                operationReturn &= TryBuildTraceableItem(out resourceId);

                ((ITraceableSpecification)_dictionaryLinked).ResourceId = new ResourceIdProxy(resourceId);
            }

            return operationReturn;
        }
        #endregion
    }
}
