namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Excel
{
    using System;

    /// <summary>
    /// Represents an exception that can come from a Sheet.
    /// </summary>
    public abstract class SheetException : Exception
    {
        /// <summary>
        /// Name of the sheet
        /// </summary>
        private string thisSheetName;

        /// <summary>
        /// Name of the column
        /// </summary>
        private string thisColumnName;

        /// <summary>
        /// Initializes a new instance of the <see cref="SheetException"/> class.
        /// </summary>
        /// <param name="sheetName">
        /// Name of the sheet.
        /// </param>
        /// <param name="columnName">
        /// Name of the column.
        /// </param>
        public SheetException(string sheetName, string columnName)
        {
            // Both values are only stored; the exception message is left as the base Exception
            // default, so callers read these properties to learn where the lookup failed.
            this.thisSheetName = sheetName;
            this.thisColumnName = columnName;
        }

        /// <summary>
        /// Gets the name of the sheet of current exception.
        /// </summary>
        public string SheetName => this.thisSheetName;

        /// <summary>
        /// Gets the name of the column of current exception.
        /// </summary>
        public string ColumnName => this.thisColumnName;
    }
}
