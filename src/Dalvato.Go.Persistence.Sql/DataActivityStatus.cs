namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Represents the database status while storing loggered data.
    /// </summary>
    enum DataActivityStatus
    {
        /// <summary>
        /// The <see cref="IDbAdapter"/> is ready to be used.
        /// </summary>
        KeepOpen,

        /// <summary>
        /// Storing logged data in the database.
        /// </summary>
        SavingData,

        /// <summary>
        /// Retrieving logged data from the database.
        /// </summary>
        LoadingData,

        /// <summary>
        /// Retrieving timestamps from the database.
        /// </summary>
        RetrievingTimestamp,

        /// <summary>
        /// Retrieving number of all historical data.
        /// </summary>
        RetrievingHistoricalDataCount,

        /// <summary>
        /// Purging data from the database.
        /// </summary>
        PurgingData,

        /// <summary>
        /// Getting the information
        /// </summary>
        RetrievingInformation
    }
}
