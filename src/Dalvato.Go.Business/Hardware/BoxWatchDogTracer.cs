/*
 * Reads back the state of a hardware watchdog through its handle and writes each value to the
 * trace under the caller's type. It does nothing unless the operating system major version is 5.
 * Each getter fills a static field by reference, so the fields keep the last values read between
 * calls. BoxWatchDogManager calls it after storing a new watchdog state.
 */
#region Namespaces

using System;
using Dalvato.Go.Trace;
#endregion

namespace Dalvato.Go.Business.Hardware
{
    public static class BoxWatchDogTracer
    {
        private const string WD_COUNT_MODE_MINUTE = "Minute";
        private const string WD_COUNT_MODE_SECOND = "Second";
        private const string WD_DISABLE = "Disable";
        private const string WD_ENABLE = "Enable";
        private const string WD_TIMEOUT_STATUS_DOWNCOUNTING = "Down Counting";
        private const string WD_TIMEOUT_STATUS_TIMEOUT = "Timeout";

        private static bool _bCountMinute;

        private static bool _bTimeoutStatus;

        private static bool _bWatchDogEnable;

        private static uint _dwCurTimeoutCount;

        private static uint _dwTimeoutCount;

        public static void TraceWatchDogState(IntPtr WDHandle, Type typeOfCaller)
        {
            // Any other major version returns before the handle is used, so nothing is read or
            // traced.
            if (Environment.OSVersion.Version.Major != 5)
            {
                return;
            }

            Tracer.Trace(TraceLevel.Info, typeOfCaller, $"WDHandle: {WDHandle}");

            // Get status of watchdog state: Enable or Disable
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetEnable(WDHandle, ref _bWatchDogEnable);
            // The constant pairs turn each boolean into a readable word. For the timeout status,
            // true means timed out and false means still counting down.
            Tracer.Trace(TraceLevel.Info, typeOfCaller, "_bWatchDogEnable: " + (_bWatchDogEnable ? WD_ENABLE : WD_DISABLE));
            
            // bool used to determine WD count mode between minute and second
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetCountMode(WDHandle, ref _bCountMinute);
            Tracer.Trace(TraceLevel.Info, typeOfCaller, "_bCountMinute: " + (_bCountMinute ? WD_COUNT_MODE_MINUTE : WD_COUNT_MODE_SECOND));

            // Get watchdog total counter
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetTimeoutCount(WDHandle, ref _dwTimeoutCount);
            // The configured total is traced first and the remaining count next, so the trace
            // shows how far the countdown has run.
            Tracer.Trace(TraceLevel.Info, typeOfCaller, $"_dwTimeoutCount: {_dwTimeoutCount}");

            // Get current timeout counter
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetCurTimeoutCount(WDHandle, ref _dwCurTimeoutCount);
            Tracer.Trace(TraceLevel.Info, typeOfCaller, $"_dwCurTimeoutCount: {_dwCurTimeoutCount}");

            // Get down count status: Down Counting or Timeout
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetTimeoutStatus(WDHandle, ref _bTimeoutStatus);
            Tracer.Trace(TraceLevel.Info, typeOfCaller, "_bTimeoutStatus: " + (_bTimeoutStatus ? WD_TIMEOUT_STATUS_TIMEOUT : WD_TIMEOUT_STATUS_DOWNCOUNTING));
        }
    }
}
