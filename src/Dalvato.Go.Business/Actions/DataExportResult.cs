namespace Dalvato.Go.Business.Actions
{
    using System;

    /// <summary>
    /// Indicates the result of a data export operation.
    /// </summary>
    public struct DataExportResult
    {
        #region Properties

        /// <summary>
        /// Gets the <see cref="Exception"/> that caused the export to fail, or null if no error has occurred.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets whether the operation returned nothing (no row to come).
        /// </summary>
        public bool IsEmpty => Exception == null && RowCount == 0;

        /// <summary>
        /// Gets whether the operation returned an error.
        /// </summary>
        public bool IsError => Exception != null;

        /// <summary>
        /// Gets whether the operation has successfully returned data.
        /// </summary>
        public bool IsSuccessful => (Exception == null) && (RowCount > 0);

        /// <summary>
        /// Gets the total number of rows returned by the operation.
        /// </summary>
        public int RowCount { get; private set; }
        #endregion

        /// <summary>
        /// Indicates that the operation has successfully ended (returning the provided number of rows).
        /// </summary>
        /// <param name="rowCount">The total number of rows returned by the export.</param>
        public static DataExportResult Done(int rowCount) => new DataExportResult
        {
            RowCount = rowCount
        };

        /// <summary>
        /// Indicates that the operation has ended, but ran into an error.
        /// </summary>
        /// <param name="exception">Had an exception been thrown, please pass it here.</param>
        public static DataExportResult Failed(Exception exception) => new DataExportResult
        {
            Exception = exception
        };
    }
}
