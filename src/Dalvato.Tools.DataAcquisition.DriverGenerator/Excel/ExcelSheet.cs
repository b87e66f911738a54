namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Excel
{
    using System.Collections.Generic;
    using System.Data;

    using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

    /// <summary>
    /// Represents an Excel sheet
    /// </summary>
    public class ExcelSheet
    {
        /// <summary>
        /// Dictionary with column names and matching indexes
        /// </summary>
        private Dictionary<string, int> columnMaps;

        /// <summary>
        /// Dictionary with row names and matching indexes
        /// </summary>
        private Dictionary<string, int> idMaps;

        /// <summary>
        /// 2D array with data
        /// </summary>
        private string[,] myContent;

        /// <summary>
        /// Horizzontal extension
        /// </summary>
        private int thisXDim;

        /// <summary>
        /// Vertical extension
        /// </summary>
        private int thisYDim;

        /// <summary>
        /// Name of this sheet
        /// </summary>
        private string thisSheetName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelSheet"/> class.
        /// </summary>
        public ExcelSheet()
        {
        }

        /// <summary>
        /// Build the current sheet from a DataTable
        /// </summary>
        /// <param name="dataTable">
        /// The data table to be used to build current Excel Sheet.
        /// </param>
        public void BuildFromDataTable(DataTable dataTable)
        {
            var rCnt = dataTable.Rows.Count;
            var cCnt = dataTable.Columns.Count;

            // The array is indexed column first, then row: myContent[column, row].
            this.myContent = new string[cCnt, rCnt];
            for (var rIt = 0; rIt < rCnt; rIt++)
            {
                var tmp = dataTable.Rows[rIt];
                for (var cIt = 0; cIt < cCnt; cIt++)
                {
                    var length = tmp.ItemArray.Length;
                    // ToString turns DBNull cells into empty strings, so no cell is ever null
                    // after this.
                    this.myContent[cIt, rIt] = tmp.ItemArray[cIt].ToString();
                    this.myContent[cIt, rIt] = this.myContent[cIt, rIt].Trim();
                }
            }

            // Build column maps.
            this.columnMaps = new Dictionary<string, int>();
            for (var colIt = 0; colIt < cCnt; colIt++)
            {
                // Row 0 is read as the header row, so it must exist; a table with columns but no
                // rows would fail here.
                if (string.IsNullOrEmpty(this.myContent[colIt, 0]))
                {
                    this.myContent[colIt, 0] = $"Unnamed_column_{colIt}";
                }

                var tentative = 1;

                var nameW = this.myContent[colIt, 0];
                while (this.columnMaps.ContainsKey(nameW))
                {
                    // Duplicate headers get a numbered suffix, for example a second "Name" becomes
                    // "Name(1)" and a third "Name(2)", so every column name in the map is unique.
                    nameW = $"{this.myContent[colIt, 0]}({tentative++})";
                }

                // The renamed header is written back into the content so row 0 and the column map
                // stay in step.
                this.myContent[colIt, 0] = nameW;
                this.columnMaps.Add(this.myContent[colIt, 0], colIt);
            }

            // Set dimensions
            this.thisXDim = cCnt;
            this.thisYDim = rCnt;
        }

        /// <summary>
        /// Builds up a fast row search mechanism.
        /// </summary>
        /// <param name="columnName">
        /// Column name on which to index this sheet.
        /// </param>
        public Notification BuildFastRowSearch(string columnName)
        {
            var columnIndex = this.TryGetColumnIndex(columnName);

            Error err = null;
            if (columnIndex.HasValue)
            {
                this.idMaps = new Dictionary<string, int>();
                // Starts at 1 to skip the header row kept in row 0.
                for (var rIt = 1; rIt < this.thisYDim; rIt++)
                {
                    var key = this.myContent[columnIndex.Value, rIt];
                    // Rows with an empty key are left out of the index and cannot be found by
                    // name.
                    if (key == string.Empty)
                    {
                        continue;
                    }

                    if (this.idMaps.ContainsKey(key))
                    {
                        err = new Error("Duplicated unique ID", new[] { key });
                        err.RowName = key;
                        // On a duplicate key the whole index is dropped, so name-based lookups
                        // return null until a later build succeeds.
                        this.idMaps = null;
                        break;
                    }

                    this.idMaps.Add(key, rIt);
                }
            }
            else
            {
                err = new Error("ColumnName not found");
            }

            if (err != null)
            {
                err.SheetName = this.SheetName;
                err.ColumnName = columnName;
            }

            // Returns null on success; otherwise the Error carries the sheet and column name.
            return err;
        }

        /// <summary>
        /// Return list of the indexer column
        /// </summary>
        /// <returns>
        /// List of the indexer column
        /// </returns>
        public List<string> GetIndexerColumn()
        {
            var ret = new List<string>();
            // Throws if BuildFastRowSearch has not succeeded, since idMaps is then null.
            foreach (var keys in this.idMaps.Keys)
            {
                ret.Add(keys);
            }

            return ret;
        }

        /// <summary>
        /// Check if sheet has a specific column
        /// </summary>
        /// <param name="columnName">
        /// Column name.
        /// </param>
        /// <returns>
        /// True if column exists; False otherwise.
        /// </returns>
        public bool HasColumn(string columnName)
        {
            return this.TryGetColumnIndex(columnName).HasValue;
        }

        /// <summary>
        /// Check if sheet has a specific column
        /// </summary>
        /// <param name="columnIndex">
        /// Column name.
        /// </param>
        /// <returns>
        /// True if column exists; False otherwise.
        /// </returns>
        public bool HasColumn(int columnIndex)
        {
            // Negative indexes are not rejected here.
            return columnIndex < this.thisXDim;
        }

        /// <summary>
        /// Check if sheet has a specific row.
        /// </summary>
        /// <param name="rowName">
        /// Column name.
        /// </param>
        /// <returns>
        /// True if row exists; False otherwise.
        /// </returns>
        public bool HasRow(string rowName)
        {
            // Throws if the row index has not been built, because GetRowId reads idMaps directly.
            return this.GetRowId(rowName).HasValue;
        }

        /// <summary>
        /// Return a specific cell content
        /// </summary>
        /// <param name="columnName">
        /// Column name.
        /// </param>
        /// <param name="rowName">
        /// Row name
        /// </param>
        /// <returns>
        /// Cell content
        /// </returns>
        /// <exception cref="ColumnNotFoundException">
        /// Thrown if internal Fast Search Map is not initialized or if given column do not exist
        /// </exception>
        /// <exception cref="ItemNotFoundException">
        /// Thrown if row do not exist
        /// </exception>
        public string GetElement(string columnName, string rowName)
        {
            if ((this.idMaps == null) || (this.columnMaps == null))
            {
                // An index that is not built gives null here instead of the
                // ColumnNotFoundException named in the documentation.
                return null;
            }

            var colId = this.TryGetColumnIndex(columnName);
            var rowId = this.GetRowId(rowName);
            if (!colId.HasValue)
            {
                throw new ColumnNotFoundException(this.SheetName, columnName);
            }

            if (!rowId.HasValue)
            {
                throw new ItemNotFoundException(this.SheetName, columnName, rowName);
            }

            return this.GetElement(colId.Value, rowId.Value);
        }

        /// <summary>
        /// Return a specific cell content
        /// </summary>
        /// <param name="columnIndex">
        /// Column index.
        /// </param>
        /// <param name="rowIndex">
        /// Row index
        /// </param>
        /// <returns>
        /// Cell content
        /// </returns>
        /// <exception cref="ColumnNotFoundException">
        /// Thrown if column do not exists
        /// </exception>
        /// <exception cref="ItemNotFoundException">
        /// Thrown if rows do not exists
        /// </exception>
        public string GetElement(int columnIndex, int rowIndex)
        {
            // Only upper bounds are checked; a negative index falls through to the array access
            // and throws IndexOutOfRangeException.
            if ((columnIndex >= this.thisXDim) || (rowIndex >= this.thisYDim))
            {
                var colString = $"Column index: {columnIndex}";
                var rowString = $"Row index: {rowIndex}";
                throw new ItemNotFoundException(this.SheetName, colString, rowString);
            }
            // Row 0 holds the header, so rowIndex 0 returns the column name, and the first data
            // row is 1.
            return this.myContent[columnIndex, rowIndex].Trim();
        }

        /// <summary>
        /// Return a specific cell content
        /// </summary>
        /// <param name="columnIndex">
        /// Column index.
        /// </param>
        /// <param name="rowName">
        /// Row name
        /// </param>
        /// <returns>
        /// Cell content
        /// </returns>
        /// <exception cref="ColumnNotFoundException">
        /// Thrown if internal Fast Search Map is not initialized
        /// </exception>
        /// <exception cref="ItemNotFoundException">
        /// Thrown if row do not exist
        /// </exception>
        public string GetElement(int columnIndex, string rowName)
        {
            if (this.idMaps == null)
            {
                return null;
            }

            var rowId = this.GetRowId(rowName);
            if (!rowId.HasValue)
            {
                throw new ItemNotFoundException(this.SheetName, string.Empty, rowName);
            }

            return this.GetElement(columnIndex, rowId.Value);
        }

        /// <summary>
        /// Return a specific cell content
        /// </summary>
        /// <param name="columnName">
        /// Column name.
        /// </param>
        /// <param name="rowIndex">
        /// Row index
        /// </param>
        /// <returns>
        /// Cell content
        /// </returns>
        /// <exception cref="ColumnNotFoundException">
        /// Thrown if internal Fast Search Map is not initialized
        /// </exception>
        /// <exception cref="ItemNotFoundException">
        /// Thrown if row do not exist
        /// </exception>
        public string GetElement(string columnName, int rowIndex)
        {
            if (this.columnMaps == null)
            {
                return null;
            }

            var colId = this.TryGetColumnIndex(columnName);
            if (!colId.HasValue)
            {
                throw new ColumnNotFoundException(this.SheetName, columnName);
            }

            return this.GetElement(colId.Value, rowIndex);
        }

        /// <summary>
        /// Convet to string
        /// </summary>
        /// <returns>
        /// String for current object
        /// </returns>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.thisSheetName))
            {
                return this.GetType().ToString();
            }
            return this.thisSheetName;
        }

        /// <summary>
        /// Gets or sets the sheet name for current object
        /// </summary>
        public string SheetName { get => this.thisSheetName;
            set => this.thisSheetName = value; }

        /// <summary>
        /// Get x axis dimension for current sheet
        /// </summary>
        public int XDim => this.thisXDim;

        /// <summary>
        /// Get y axis dimension for current sheet
        /// </summary>
        public int YDim => this.thisYDim;

        /// <summary>
        /// Get column index based on column name if present
        /// </summary>
        /// <param name="columnName">
        /// Column name
        /// </param>
        /// <returns>
        /// Column index found
        /// </returns>
        private int? TryGetColumnIndex(string columnName)
        {
            // Throws if BuildFromDataTable has not run yet, because columnMaps is then null.
            if (!this.columnMaps.ContainsKey(columnName))
            {
                return null;
            }

            return this.columnMaps[columnName];
        }

        /// <summary>
        /// Get row id for specific row name
        /// </summary>
        /// <param name="rowName">
        /// Row name
        /// </param>
        /// <returns>
        /// Numeric row index
        /// </returns>
        private int? GetRowId(string rowName)
        {
            if (!this.idMaps.ContainsKey(rowName))
            {
                return null;
            }

            return this.idMaps[rowName];
        }
    }
}
