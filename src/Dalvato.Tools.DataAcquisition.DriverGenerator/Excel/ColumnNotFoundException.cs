namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Excel
{
  /// <summary>
  /// Rappresenta un errore avvenuto nella lettura di una colonna Excel.
  /// </summary>
    public class ColumnNotFoundException : SheetException
    {
      /// <summary>
      /// Initializes a new instance of the <see cref="ColumnNotFoundException"/> class.
      /// </summary>
      /// <param name="sheetName">
      /// Il nome del foglio di lavoro Excel.
      /// </param>
      /// <param name="columnName">
      /// Il nome della colonna Excel.
      /// </param>
      public ColumnNotFoundException(string sheetName, string columnName)
          : base(sheetName, columnName)
      {
      }
    }
}
