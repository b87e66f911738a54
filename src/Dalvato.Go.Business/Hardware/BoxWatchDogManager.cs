#region Namespaces

using System;
using System.Threading;
using Dalvato.Go.Common.Watchdog;

using Dalvato.Go.Trace;

#endregion

namespace Dalvato.Go.Business.Hardware
{
    /// <summary>
    /// WatchDog manager for hardware hybrid televigilancer (platform with hardware WD)
    /// 
    /// generic
    /// </summary>
    public static class BoxWatchDogManager
    {
        /// <summary>
        /// WatchDog handler (behind TokenList)
        /// </summary>
        private static readonly BoxWatchDogHandler Handler;

        #region BWDT section

        /// <summary>
        /// Is hardware WithDog activating ?
        /// </summary>
        public static bool Enabled { get; set; } = true;
        private static bool _isEnabled;

        /// <summary>
        /// Is this WatchDog manager thread ?
        /// </summary>
        private static bool _isRunning;

        /// <summary>
        /// Current refreshing cycle
        /// </summary>
        internal static uint CurrentCycle { get; private set; } = 0;

        /// <summary>
        /// The time to wait in ms between each refreshing cycle
        /// </summary>
        internal static int BwdtThreadSleepTime => BoxWatchDogHardwareWrapperDelegate.WrapperWDThreadSleepTime;

        /// <summary>
        /// A reboot is programmed
        /// </summary>
        private static bool _scheduledReboot;

        #endregion

        /// <summary>
        /// Initialize memory and hardware structures required for the services management.
        /// Start refreshing if not done.
        /// </summary>
        static BoxWatchDogManager()
        {
            // Both flags are set before the hardware is touched so the refresh loop starts active
            // even when enabling fails; the failure is only traced.
            _isEnabled = true;
            _isRunning = true;  // we start it now as enabled.

            // A false result leaves the hardware watchdog in whatever state it already had, but
            // the refresh thread is still started below.
            if (!EnableAndInitialize())
            {
                Tracer.Trace(TraceLevel.Warning, typeof(BoxWatchDogManager), "Watchdog has default settings and is not enabled");
            }

            // The Handler is the list of tokens which reflects the services status.
            Handler = new BoxWatchDogHandler();

            // Create the task that will be responsible to refresh watchdog for the box
            Thread refreshThread = new Thread(MainLoopFunction) { Priority = ThreadPriority.Highest };
            // The thread runs at highest priority so refreshes keep up under load, since a delayed
            // refresh lets the hardware timer expire and reboot the box. It runs until Stop clears
            // _isEnabled.
            refreshThread.Start();
        }

        /// <summary>
        /// Returns public interface to watchdog token manager
        /// </summary>
        /// <returns></returns>
        public static IWatchdogHandler GetPublicHandler()
        {
            // Handler is assigned in the static constructor, so by the time any caller reaches
            // this method the refresh thread is already running.
            return Handler;
        }

        /// <summary>
        /// Declares that watchdog handler has failed
        /// </summary>
        public static void Reset()
        {
            // Actually restart refreshing
            if (!_scheduledReboot)
            {
                // One last refresh gives the hardware a full timeout before expiry. After
                // _isRunning is cleared, the loop stops refreshing and the box reboots.
                BoxWatchDogAction.Refresh();
            }

            // For the next cycle
            _isRunning = false;
        }


        /// <summary>
        /// No action is taken here; refreshing starts from the static constructor on first use of
        /// the class.
        /// </summary>
        public static void Start()
        {
        }

        /// <summary>
        /// Definitively stops whatdog.
        /// DOES NOT REBOOT !
        /// </summary>
        public static void Stop()
        {   // stop all.
            // Clearing this flag ends the refresh loop after its current sleep. If the hardware is
            // not disabled afterwards, it will expire and reboot the box.
            _isEnabled = false;

            DisableAndInitialize();
        }

        /// <summary>
        /// Stops refreshing therefore will trigger restart.
        /// DOES NOT REBOOT !
        /// </summary>
        public static void StopRefreshing()
        {
            // Stop refreshing
            _scheduledReboot = true;
            // _scheduledReboot is never cleared in this class, so after this call neither the loop
            // nor Reset refreshes the timer again.
            BoxWatchDogAction.Farewell();
        }

        /// <summary>
        /// Disable and initialize WatchDog module
        /// </summary>
        /// 
        /// <returns>
        /// True if disable and initialisation succeeded else false.
        /// </returns>
        private static bool DisableAndInitialize()
        {
            try
            {
                // stop 64bit watchdog using Win_Dio_EventWDog dll
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    Tracer.Trace(TraceLevel.Info, "[WatchDog x64] Disable and initialize.");

                    // Both return codes are kept so that a failure in either step is reported,
                    // rather than only the first.
                    uint eApiWDogStop = BoxWatchDogHardwareWrapperDelegate.EApiWDogStop();

                    uint eApiLibUnInitialize = BoxWatchDogHardwareWrapperDelegate.EApiLibUnInitialize();

                    String watchDogProperlyStopped = "Yes";
                    if (eApiWDogStop != 0 || eApiLibUnInitialize != 0)
                    {
                        watchDogProperlyStopped = "No";
                    }
                    // This is traced at Error level even when the stop succeeded. The status call
                    // below still runs whatever the result.
                    Tracer.Trace(TraceLevel.Error, "[WatchDog x64] Watchdog properly stopped: " + watchDogProperlyStopped + ".");
                    BoxWatchDogHardwareWrapperDelegate.EApiWDogSetStatus(1, (byte) BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet, 0);
                }
                else
                {   // stop 32bit watchdog using PIO_Watchdog dll
                    Tracer.Trace(TraceLevel.Info, "[WatchDog] Disable and initialize.");

                    // The handle is not checked for IntPtr.Zero here, unlike the enable path.
                    IntPtr hWatchdog = BoxWatchDogHardwareWrapperDelegate.aaeonWdtOpen(0);

                    StoreWatchdogState(hWatchdog, false, false);
                }
                return true;
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.Error, "[WatchDog] Error during disable and initialize.", e);
                return false;
            }
        }

        /// <summary>
        /// Enable and initialize WatchDog module
        /// </summary>
        /// 
        /// <returns>
        /// True if enable and initialisation succeeded else false.
        /// </returns>
        private static bool EnableAndInitialize()
        {
            bool r = false;
            try
            {
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {   // start 64bit watchdog using Win_Dio_EventWDog dll
                    Tracer.Trace(TraceLevel.Info, "[WatchDog x64] Enable and initialize.");

                    // 0xfffffffe is the only status treated as success here; any other value skips
                    // starting the watchdog and leaves r false.
                    uint uiEAPIStatus = BoxWatchDogHardwareWrapperDelegate.EApiLibInitialize();
                    if (uiEAPIStatus != 0xfffffffe)
                    {
                        Tracer.Trace(TraceLevel.Error, "[WatchDog x64] Error initializing watchdog. " + string.Format("Can't initialize the application (Hi-Safe): {0:X}", uiEAPIStatus));
                    }
                    else
                    {
                        int[] satusList = BoxWatchDogHardwareWrapperDelegate.LoadWdtState();
                        // 0 in the first slot means the timer counts in seconds; any other value
                        // means minutes.
                        var MinuteOrSeconds = satusList[0] == 0 ? "Seconds" : "Minutes";

                        Tracer.Trace(TraceLevel.Info, "[WatchDog x64] EApiWDogGetStatus. Minutes or seconds: " + MinuteOrSeconds + ". " + string.Format("pwdtCountTime: {0}. ", satusList[1]) + string.Format("pwdtReloadTime: {0}.", satusList[2]));

                        bool nRebootImmediatly = true;
                        // true converts to 1, so the second argument passed to EApiWDogStart is 1.
                        uint nCountTime = Convert.ToUInt32(nRebootImmediatly);
                        // The timeout value is multiplied by 1000 * 60, so the start call receives
                        // minutes expressed in milliseconds. For example, a timeout of 5 is passed
                        // as 300000.
                        uint wWDogStart = BoxWatchDogHardwareWrapperDelegate.EApiWDogStart(0x0, nCountTime, BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet * 1000 * 60, 0x0);
                        if (wWDogStart != 0)
                        {
                            Tracer.Trace(TraceLevel.Error, string.Format("[WatchDog x64] Can't start the watchdog: {0:X}", wWDogStart));
                        }

                        // The cast to byte truncates any timeout above 255; for example, 300
                        // becomes 44.
                        int[] statusList = { 1, (byte) BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet, 0 };// seconds, timeout, reboot
                        BoxWatchDogHardwareWrapperDelegate.EApiWDogSetStatus(statusList[0], statusList[1], statusList[2]);
                        r = true;
                    }
                }
                else
                {   // start 32bit watchdog using PIO_Watchdog dll
                    Tracer.Trace(TraceLevel.Info, "[WatchDog] Enable and initialize.");
                    IntPtr hWatchdog = BoxWatchDogHardwareWrapperDelegate.aaeonWdtOpen(0);
                    if (hWatchdog == IntPtr.Zero)
                    {
                        int lastWin32Error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        Tracer.Trace(TraceLevel.Error, string.Format("[WatchDog] Error while getting watchdog handler: {0}.", lastWin32Error));
                    }
                    else
                    {
                        StoreWatchdogState(hWatchdog, true, false);
                        r = true;
                    }
                }
            }
            catch (Exception e)
            {
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    // This path traces at Info without the exception, while the 32-bit path traces
                    // at Error with it.
                    Tracer.Trace(TraceLevel.Info, "[WatchDog x64] Error during enable and initialize.");

                }
                else
                {
                    Tracer.Trace(TraceLevel.Error, "[WatchDog] Error during enable and initialize.", e);
                }

                r = false;
            }

            return r;
        }


        /// <summary>
        /// Refresh hardware watchdog, if watchdog is running.
        /// </summary>
        private static void MainLoopFunction()
        {
            while (_isEnabled)
            {
                // CurrentCycle is a uint and wraps to 0 after 4294967295 cycles. Tokens measure
                // their age against this counter.
                CurrentCycle++;
                // Test if watchdog has to be refreshed
                if (_isRunning)
                {
                    IWatchdogToken failure, resurrection;
                    // Tokens are polled every cycle, including cycles where the refresh is
                    // suppressed by a scheduled reboot.
                    var kickMyDog = Handler.MayIKickTheDog(out failure, out resurrection);
                    var failureDescription = failure == null ? "---" : failure.Description;
                    var resurrectionDescription = resurrection == null ? "---" : resurrection.Description;

                    Tracer.Trace(TraceLevel.Info, string.Format("[WatchDog] All clear: {0}. ", kickMyDog) +
                        "Token of failure: " + failureDescription + ". " +
                        "Token of resurrection: " + resurrectionDescription + ".");

                    // A scheduled reboot always overrides a healthy result, so the hardware timer
                    // is left to expire.
                    if (kickMyDog && !_scheduledReboot)
                    {
                        BoxWatchDogAction.Refresh();
                    }

                    if (resurrection != null)
                    {
                        var traceMessage = "[WatchDog] Watchdog resurrection @ \"" + resurrection.Description + "\". The reboot is canceled.";
                        Tracer.Trace(TraceLevel.Info, traceMessage);
                    }

                    if (failure != null)
                    {
                        var traceMessage = "[WatchDog] Watchdog failure @ \"" + failure.Description + "\". A reboot is imminent.";
                        Tracer.Trace(TraceLevel.Error, traceMessage);

                        var testament = String.IsNullOrEmpty(failure.Testament) ? "(no testament)" : failure.Testament;
                        Tracer.Trace(TraceLevel.Info, "[WatchDog] Token of failure's testament is: " + testament);
                    }
                }
                else
                {
                    // This is reached after Reset; the loop keeps running and tracing until the
                    // hardware reboots the box or Stop is called.
                    Tracer.Trace(TraceLevel.Error, "[WatchDog] Watchdog was stopped. A reboot is imminent.");
                }


                // Next refreshing cycle
                Thread.Sleep(BwdtThreadSleepTime);
            }
        }

        /// <summary>
        /// Stores watchdog state using provided wrapper
        /// </summary>
        /// <param name="wdHandle">Handle to watchdog</param>
        /// <param name="bWatchDogEnable">Is watchdog enable ?</param>
        /// <param name="bCountMinute">Whether watchdog timeout is expressed in seconds or minutes</param>
        private static void StoreWatchdogState(IntPtr wdHandle, bool bWatchDogEnable, bool bCountMinute)
        {
            // The configured timeout is written as is; its unit depends on the count mode chosen
            // below.
            uint dwTimeoutCount = BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet;
            switch (BoxWatchDogHardwareWrapperDelegate.WrapperWDKind)
            {
                // The vendor overrides the caller's bCountMinute, so the argument only matters for
                // other watchdog kinds.
                case WDKind.Advantech:
                    bCountMinute = true;
                    break;

                case WDKind.IEI:
                case WDKind.AAEON:
                    bCountMinute = false;
                    break;

                default:
                    break;
            }

            Tracer.Trace(TraceLevel.Info, $"[WatchDog] Store watchdogs state. Handle: {wdHandle}. Enabled: {bWatchDogEnable}. Count minute: {bCountMinute}. Timeout count: {dwTimeoutCount}.");

            BoxWatchDogHardwareWrapperDelegate.aaeonWdtSetEnable(wdHandle, bWatchDogEnable);
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtSetCountMode(wdHandle, bCountMinute);
            BoxWatchDogHardwareWrapperDelegate.aaeonWdtSetTimeoutCount(wdHandle, dwTimeoutCount);

            // The read-back is traced only on OS major version 5; see BoxWatchDogTracer.
            BoxWatchDogTracer.TraceWatchDogState(wdHandle, typeof(BoxWatchDogManager));
        }

        /// <summary>
        /// Stores watchdog state using provided wrapper
        /// </summary>
        /// <param name="bWatchDogEnable">Is watchdog enable ?</param>
        /// <param name="bCountMinute">Whether watchdog timeout is expressed in seconds or minutes</param>
        private static void StoreWatchdogState_64bit(bool bWatchDogEnable, bool bCountMinute)
        {
            // This mirrors the 32-bit version, but the count mode computed below is only traced,
            // never sent to the hardware.
            uint dwTimeoutCount = BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet;
            switch (BoxWatchDogHardwareWrapperDelegate.WrapperWDKind)
            {
                case WDKind.Advantech:
                    bCountMinute = true;
                    break;

                case WDKind.IEI:
                case WDKind.AAEON:
                    bCountMinute = false;
                    break;

                default:
                    break;
            }

            Tracer.Trace(TraceLevel.Info, "[WatchDog x64] Store watchdogs state. " +
                string.Format("Enabled: {0}. ", bWatchDogEnable) +
                string.Format("Count minute: {0}. ", bCountMinute) +
                string.Format("Timeout count: {0}.", dwTimeoutCount));


            // The same byte truncation applies here as in EnableAndInitialize.
            int[] satuseList = { 1, (byte) BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet, 0 }; // seconds, timeout, reboot
            BoxWatchDogHardwareWrapperDelegate.EApiWDogSetStatus(satuseList[0], satuseList[1], satuseList[2]);
        }
    }
}
