/*
 * Rate-limits logging: AddMessage forwards its messages to EngineLog only when more than
 * ReportTimeCap has passed since the last forwarded call, and silently drops calls in between.
 * Each forwarded batch is followed by a SensibleInfo notice giving the defer interval. The first
 * call always gets through because LastReport starts unset.
 */
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.DataAcquisition.Common
{
    public class DeferredLogger
    {
        private const uint DEFAULT_REPORT_TIME_CAP = 600000;

        #region Constructor
        public DeferredLogger() : this(DEFAULT_REPORT_TIME_CAP)
        {
        }

        public DeferredLogger(uint milliseconds)
        {
            ReportTimeCap = milliseconds;
        }
        #endregion

        #region Public methods
        public void AddMessage(EngineLogClass logClass, params string[] messages)
        {
            TimeTicks now = TimeTicks.Now;

            uint elapsed = 0;
            // With no previous report, elapsed is forced just past the cap so the first call is
            // logged.
            if (LastReport == null)
                elapsed = ReportTimeCap + 1;
            else
                elapsed = now - LastReport;

            if (elapsed > ReportTimeCap)
            {
                EngineLog.AddMessage(logClass, messages);
                EngineLog.AddMessage(logClass | EngineLogClass.SensibleInfo,
                    new string[] { "Next one will be deferred by " + ReportTimeCap + " ms" });
                // Updated only when a report goes out, so dropped calls do not push the next
                // allowed report further away.
                LastReport = now;
            }
        }
        #endregion

        #region Private properties
        private TimeTicks LastReport { get; set; }

        private uint ReportTimeCap { get; set; }
        #endregion
    }
}
