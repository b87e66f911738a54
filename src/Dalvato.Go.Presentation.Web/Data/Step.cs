namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// The historical data session's steps (HistoricalDataSession.Step, 1 to 3; written from its caller, HistoricalChartInvocation):
    /// at the third the results are shown (HistoricalDataSession.CurrentPage's HistoricalTable_03/HistoricalChart_03).
    /// </summary>
    public static class Step
    {
        public const int ResultsAreAvailable = 3;
    }
}
