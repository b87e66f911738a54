namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Excel
{
    /// <summary>
    /// Class ItemNotFoundException.
    /// Extends <see cref="SheetException"/>
    /// </summary>
    /// <seealso cref="SheetException" />
    public class ItemNotFoundException : SheetException
    {
        /// <summary>
        /// Name of the Row
        /// </summary>
        private string thisRowName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemNotFoundException"/> class.
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="rowName">Name of the row.</param>
        public ItemNotFoundException(string sheetName, string columnName, string rowName)
            : base(sheetName, columnName)
        {
            // The row name is kept next to the sheet and column names held by the base class.
            this.thisRowName = rowName;
        }

        /// <summary>
        /// Gets the name of the row for current Exception
        /// </summary>
        public string RowName => this.thisRowName;
    }
}
