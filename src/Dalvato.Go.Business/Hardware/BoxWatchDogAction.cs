/*
 * Keeps the machine's hardware watchdog from resetting it and, on request, lets it lapse. Refresh
 * and Farewell both go through Update. Update returns at once when BoxWatchDogManager.Enabled is
 * false; otherwise it takes one of two paths chosen by
 * BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit. On the 64-bit path it restarts the timer
 * with EApiWDogStart and traces the reported status; on the other it opens a handle, hands it to
 * WriteRefreshValue for the handshake and closes it again. The static _farewell flag is shared by
 * all of these, and hardware or interop exceptions are traced and turned into a false result.
 */
using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Hardware
{
    public static class BoxWatchDogAction
    {
        /// <summary>
        /// Set by Farewell after a successful final update and never cleared in this class; while
        /// it is true, Update, WriteRefreshValue and WriteRefreshValue_64bit return true without
        /// touching the hardware, so the watchdog is no longer refreshed.
        /// </summary>
        private static bool _farewell;

        /// <summary>
        /// Anyone who calls this method is responsible of the actual hardware
        /// resetting of the machine.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the watch dog has been successfully informed that
        /// the machine was properly shut down; <c>false</c> otherwise.
        /// </returns>
        public static bool Farewell()
        {
            // Passes 1 as the timeout argument, which only the non-64-bit path hands on; the
            // 64-bit path always starts the timer from GetWdTimeoutToSet. Because Update returns
            // true when the manager is disabled, the farewell state is entered in that case too.
            bool result = Update(1);
            //only if we are able to communicate that the program is going to be closed we switch to farewell state
            if (result)
            {
                // From here on Refresh no longer reaches the hardware, and a second Farewell call
                // also just returns true.
                _farewell = true;
            }
            return result;

        }

        /// <summary>
        /// Update the watchdog's state periodically so that it doesn't
        /// reset the machine.
        /// </summary>
        /// <returns><c>true</c> if success, <c>false</c> otherwise.</returns>
        public static bool Refresh()
        {
            // The configured timeout is cast to int and only reaches the handshake path; the
            // 64-bit branch of Update reads GetWdTimeoutToSet itself.
            return Update((int)BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet);
        }

        /// <summary>
        /// Reads the enable flag, count mode, current and configured timeout counts and timeout
        /// status through a handle the caller has already opened and still owns, and writes them as
        /// one trace line. The read calls' return codes are not checked, so a failed read shows the
        /// false or 0 default. Exceptions are traced and swallowed so that a diagnostic failure
        /// does not stop the handshake that follows.
        /// </summary>
        private static void LoadAndPrintWatchdogState(IntPtr WDHandle)
        {
            try
            {
                bool WdtCountMode = false; // false = seconds
                bool WdtTimeoutStatus = false; // false = timeout
                bool WdtEnabled = false;
                uint WatchDogCurrentTimeoutCount = 0;
                uint WatchDogTimeoutCount = 0;

                BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetEnable(WDHandle, ref WdtEnabled);
                BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetCountMode(WDHandle, ref WdtCountMode);
                BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetCurTimeoutCount(WDHandle, ref WatchDogCurrentTimeoutCount);
                BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetTimeoutCount(WDHandle, ref WatchDogTimeoutCount);
                BoxWatchDogHardwareWrapperDelegate.aaeonWdtGetTimeoutStatus(WDHandle, ref WdtTimeoutStatus);

                Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Refresh. Current state: "
                + string.Format("_bWatchDogEnable:{0} ", WdtEnabled)
                + string.Format("_bCountMinute:{0} ", WdtCountMode)
                + string.Format("_dwCurTimeoutCount:{0} ", WatchDogCurrentTimeoutCount)
                + string.Format("_dwTimeoutCount:{0} ", WatchDogTimeoutCount)
                + string.Format("_bTimeoutStatus:{0} ", WdtTimeoutStatus));

            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScope.Exception, typeof(BoxWatchDogAction), nameof(LoadAndPrintWatchdogState), ex);
            }
        }

        /// <summary>
        /// Same diagnostic for the 64-bit library, which needs no handle. EApiWDogGetStatus fills
        /// the three slots with the mode flag, count time and reload time, and 0 in the first slot
        /// is printed as seconds.
        /// </summary>
        private static void LoadAndPrintWatchdogState64bit()
        {
            try
            {
                // Elements of one array are passed by ref so the native call can write each of the
                // three values in place.
                int[] value = new int[] { 0, 0, 0 };
                BoxWatchDogHardwareWrapperDelegate.EApiWDogGetStatus(ref value[0], ref value[1], ref value[2]);

                string secondOrMinutes = (value[0] == 0) ? "Seconds" : "Minutes";

                Tracer.Trace(TraceScope.WatchDog, "[WatchDog x64] EApiWDogGetStatus. Minutes or seconds: " + secondOrMinutes + ". "
                         + string.Format("pwdtCountTime: {0}. ", value[1])
                         + string.Format("pwdtReloadTime: {0}.", value[2]));
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScope.Exception, typeof(BoxWatchDogAction), nameof(LoadAndPrintWatchdogState), ex);
            }
        }

        /// <summary>
        /// Wraps-up the measurement window update by creating and configuring
        /// the hardware watchdog.
        /// </summary>
        /// <param name="minutesOrSeconds">
        /// The timeout. If the BoxWatchDogHardwareWrapper is used with the seconds based or not present hardware,
        /// this must be a number of seconds. If the BoxWatchDogHardwareWrapper is used with the minute based
        /// hardware, this must be a number of minutes.
        /// </param>
        private static bool Update(int minutesOrSeconds)
        {

            // With the watchdog disabled there is nothing to keep alive, so the update counts as
            // successful; Farewell relies on this result as well.
            if (!BoxWatchDogManager.Enabled)
            {
                return true;
            }

            // After Farewell the timer is not restarted; returning true keeps callers from
            // treating this as a hardware failure.
            if (_farewell)
            {
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    Tracer.Trace(TraceScope.WatchDog, "[WatchDog x64] Refresh. Watchdog has been instructed to reboot the machine: not refreshing.");
                }
                else
                {
                    Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Refresh. Watchdog has been instructed to reboot the machine: not refreshing.");
                }

                return true;
            }


            // Stays IntPtr.Zero unless the open call succeeds, which is how the finally block
            // decides whether there is a handle to close.
            IntPtr handle = IntPtr.Zero;
            bool refreshed = false;

            try
            {
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    // Delay and reset timeout are 0, the second argument 1 selects minute mode,
                    // and the event timeout is GetWdTimeoutToSet multiplied by 1000 * 60, so a
                    // setting of 5 is sent as 300000.
                    UInt32 resu = BoxWatchDogHardwareWrapperDelegate.EApiWDogStart(0, Convert.ToUInt32(1), BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet * 1000 * 60, 0);
                    // 0xFFFFFFFE is accepted as well as 0, so a library that will not change the
                    // running timer does not make the refresh count as failed.
                    refreshed = resu == 0 || resu == 0xFFFFFFFE;
                    if (resu == 0)
                    {
                        Tracer.Trace(TraceScope.WatchDog, "[WatchDog x64] EApiWDogStart for Update --> Refresh: Success");
                    }
                    else
                    {
                        Tracer.Trace(TraceScope.WatchDog, string.Format("[WatchDog x64] EApiWDogStart for Update --> Refresh: {0:X}", resu));
                    }

                    // For 0xFFFFFFFE the current status is traced so the values actually in effect
                    // are visible; any other non-zero code is traced as an error, and
                    // uint.MaxValue gets its own message.
                    if (resu == 0xFFFFFFFE)
                    {
                        int[] value = BoxWatchDogHardwareWrapperDelegate.LoadWdtState();

                        string secondOrMinutes = (value[0] == 0) ? "Seconds" : "Minutes";

                        Tracer.Trace(TraceScope.WatchDog, "[WatchDog x64] EApiWDogGetStatus. Minutes or seconds: " + secondOrMinutes + ". "
                                 + string.Format("pwdtCountTime: {0}. ", value[1])
                                 + string.Format("pwdtReloadTime: {0}.", value[2]));
                    }
                    else if (resu != 0)
                    {
                        Tracer.Trace(TraceScope.Exception, resu == uint.MaxValue
                            ? "[WatchDog x64] Can't start the watchdog: EAPI status not initialized"
                            : string.Format("[WatchDog x64] Can't start the watchdog: {0:X}", resu));
                    }

                    // The status is read and traced after every start attempt, whatever the result
                    // code was.
                    int[] value2 = BoxWatchDogHardwareWrapperDelegate.LoadWdtState();

                    string secondOrMinutes2 = (value2[0] == 0) ? "Seconds" : "Minutes";

                    Tracer.Trace(TraceScope.WatchDog, "[WatchDog x64] EApiWDogGetStatus after refresh. Minutes or seconds: " + secondOrMinutes2 + ". "
                             + string.Format("pwdtCountTime: {0}. ", value2[1])
                             + string.Format("pwdtReloadTime: {0}.", value2[2]));
                }
                else
                {
                    // A handle is opened for each update and released in the finally block, so no
                    // handle outlives a single call.
                    handle = BoxWatchDogHardwareWrapperDelegate.aaeonWdtOpen(0);

                    if (handle != IntPtr.Zero)
                    {
                        refreshed = WriteRefreshValue(handle, minutesOrSeconds);

                        Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Refresh. "
                                 + string.Format("Handle: {0}. ", handle)
                                 + string.Format("Minutes or seconds: {0}. ", minutesOrSeconds)
                                 + string.Format("Result: {0}.", refreshed));
                    }
                    else
                    {
                        // The error is read right after the failed open so the traced code belongs
                        // to that call; refreshed stays false.
                        int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        Tracer.Trace(TraceScope.Exception, string.Format("[WatchDog] Error getting watchdog handler: {0}.", lastError));
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from both paths; refreshed keeps whatever value it had when
                // the exception was thrown.
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    Tracer.Trace(TraceScope.Exception, "[WatchDog x64] Error during handshake.", ex);
                }
                else
                {
                    Tracer.Trace(TraceScope.Exception, "[WatchDog] Error during handshake.", ex);
                }
            }
            finally
            {
                // Only the non-64-bit path opens a handle, so only it has one to close; a failure
                // to close is traced and does not change the result.
                if (!BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    // make sure we don't leak a file handle
                    if (handle != IntPtr.Zero)
                    {
                        try
                        {
                            BoxWatchDogHardwareWrapperDelegate.aaeonWdtClose(handle);
                            handle = IntPtr.Zero;
                            Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Watchdog properly closed.");
                        }
                        catch (Exception ex)
                        {
                            Tracer.Trace(TraceScope.Exception, "[WatchDog] Watchdog failed to close.", ex);
                        }
                    }
                }
            }

            // True only when the start call returned 0 or 0xFFFFFFFE, or when the handshake
            // reported success.
            return refreshed;
        }

        /// <exception cref="System.Runtime.InteropServices.DllNotFoundException">No DLL found during
        /// the reading operation.</exception>
        /// <exception cref="BadImageFormatException">Bad image format.</exception>
        /// <exception cref="FileNotFoundException">The specified file is not found.</exception>
        private static bool WriteRefreshValue(IntPtr handle, int watchdogTimeout)
        {
            // Repeats Update's farewell check so that any caller also skips the handshake once the
            // farewell state is set.
            if (_farewell)
            {
                if (BoxWatchDogHardwareWrapperDelegate.IsWindowsTen64Bit)
                {
                    Tracer.Trace(TraceScope.Exception, "[WatchDog x64] Refresh. Watchdog has been instructed to reboot the machine: not refreshing.");
                }
                else
                {
                    Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Refresh. Watchdog has been instructed to reboot the machine: not refreshing.");
                }

                return true;
            }

            bool success = false;

            try
            {
                // The three kind checks write at most one state dump, chosen by WrapperWDKind;
                // they only trace and do not affect the result.
                if (BoxWatchDogHardwareWrapperDelegate.WrapperWDKind == WDKind.Seconds)
                {
                    // Print out the state of a seconds based WD
                    BoxWatchDogTracer.TraceWatchDogState(handle, typeof(BoxWatchDogAction));
                }

                if (BoxWatchDogHardwareWrapperDelegate.WrapperWDKind == WDKind.AEC6614SystemOnChip)
                {
                    // Print out the state of a seconds based WD for AEC6614
                    LoadAndPrintWatchdogState(handle);
                }

                if (BoxWatchDogHardwareWrapperDelegate.WrapperWDKind == WDKind.AEC6614SystemOnChip64bit)
                {
                    // Print out the state of a seconds based WD for AEC6614 for Windows 10 64 bit
                    LoadAndPrintWatchdogState64bit();
                }

                // The handshake is the step that resets the hardware countdown. Success is judged
                // only by the absence of an exception; the Win32 error read afterwards is traced,
                // not checked.
                BoxWatchDogHardwareWrapperDelegate.aaeonWdtHandshake(handle);
                int lastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                Tracer.Trace(TraceScope.WatchDog, string.Format("[WatchDog] Refresh. Watchdog was been hand-shaken. After handshake lastError is: {0}.", lastError));
                success = true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScope.Exception, "[WatchDog] Refresh. Error while watchdog handshake.", ex);
            }

            return success;
        }

        /// <exception cref="System.Runtime.InteropServices.DllNotFoundException">No DLL found during
        /// the reading operation.</exception>
        /// <exception cref="BadImageFormatException">Bad image format.</exception>
        /// <exception cref="FileNotFoundException">The specified file is not found.</exception>
        private static bool WriteRefreshValue_64bit(int watchdogTimeout)
        {
            // Same farewell short-cut as in Update and WriteRefreshValue.
            if (_farewell)
            {
                Tracer.Trace(TraceScope.WatchDog, "[WatchDog] Refresh. Watchdog has been instructed to reboot the machine: not refreshing.");
                return true;
            }
            bool success = false;
            try
            {
                // Same start call as in Update: minute mode, with GetWdTimeoutToSet * 1000 * 60 as
                // the event timeout.
                UInt32 resu = BoxWatchDogHardwareWrapperDelegate.EApiWDogStart(0, Convert.ToUInt32(1), BoxWatchDogHardwareWrapperDelegate.GetWdTimeoutToSet * 1000 * 60, 0);

                // A result of 0 is not traced, 0xFFFFFFFE is traced together with the current
                // status, and any other code is traced as an error.
                if (resu != 0xFFFFFFFE)
                {
                    if (resu != 0)
                    {
                        //UnsupportedFunction (0xFFFFFFFE) is not an error we can't change this value
                        Tracer.Trace(TraceScope.Exception, string.Format("[WatchDog x64] WriteRefreshValue_64bit - Can't start the watchdog: {0:X}", resu));
                    }
                }
                else
                {
                    Tracer.Trace(TraceScope.Exception, string.Format("[WatchDog x64] WriteRefreshValue_64bit : {0:X}", resu));

                    int[] value = BoxWatchDogHardwareWrapperDelegate.LoadWdtState();

                    string secondOrMinutes = (value[0] == 0) ? "Seconds" : "Minutes";

                    Tracer.Trace(TraceScope.WatchDog, "[WatchDog x64] EApiWDogGetStatus. Minutes or seconds: " + secondOrMinutes + ". "
                             + string.Format("pwdtCountTime: {0}. ", value[1])
                             + string.Format("pwdtReloadTime: {0}.", value[2]));
                }

                // Reached for any result code, so only an exception makes this method return
                // false.
                success = true;
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScope.Exception, "[WatchDog x64] Refresh. Error while watchdog handshake.", ex);
            }

            return success;
        }
    }
}
