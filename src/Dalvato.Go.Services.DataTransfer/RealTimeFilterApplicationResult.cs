/*
 * Outcome flags returned by IDataExchanger.ConfigureRealTimeData.
 */
namespace Dalvato.Go.Services.DataTransfer
{
    public struct RealTimeFilterApplicationResult
    {
        public bool ErrorSavingFilter;
        public bool IsEmpty;
        public bool IsWellFormed;
    }
}
