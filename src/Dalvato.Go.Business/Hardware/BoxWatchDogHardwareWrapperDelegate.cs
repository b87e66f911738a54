/*
 * Binds a set of static delegate fields to the native watchdog calls of one hardware wrapper
 * class, chosen once in the static constructor. Windows 5.x selects the FES5120 wrapper; other
 * versions select one of two AEC6614 wrappers, depending on whether a WMI query reports a listed
 * Windows 10 LTSC 64-bit edition. Reflection then copies each same-named static method of the
 * chosen wrapper into the matching field, so callers invoke the fields without knowing which
 * native DLL sits behind them. The selection also fixes WrapperWDKind and the sleep time, and
 * GetWdTimeoutToSet derives its timeout from that kind.
 */
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using System;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security;

namespace Dalvato.Go.Business.Hardware
{
    public class BoxWatchDogHardwareWrapperDelegate
    {
        private const int BwdtThreadSleepTimeAEC6614 = 300000;
        private const int BwdtThreadSleepTimeFES5120 = 300000;
        private const int WdTimeoutToSetAEC6614 = 660;
        private const int WdTimeoutToSetAEC6614_64bit = 11;
        private const int WdTimeoutToSetFES5120 = 11;

        /// <summary>
        /// Assigned only by the static constructor, which looks the field name up as a static
        /// method on the selected wrapper type; a field whose name has no matching method stays
        /// null.
        /// </summary>
        public static readonly DelegateaaeonWdtClose aaeonWdtClose;
        public static readonly DelegateaaeonWdtForceTimeout aaeonWdtForceTimeout;
        public static readonly DelegateaaeonWdtGetCountMode aaeonWdtGetCountMode;
        public static readonly DelegateaaeonWdtGetCurTimeoutCount aaeonWdtGetCurTimeoutCount;
        public static readonly DelegateaaeonWdtGetDevID aaeonWdtGetDevID;
        public static readonly DelegateaaeonWdtGetDevName aaeonWdtGetDevName;
        public static readonly DelegateaaeonWdtGetDevVer aaeonWdtGetDevVer;
        public static readonly DelegateaaeonWdtGetEnable aaeonWdtGetEnable;
        public static readonly DelegateaaeonWdtGetKeyboardResetEnable aaeonWdtGetKeyboardResetEnable;
        public static readonly DelegateaaeonWdtGetMouseResetEnable aaeonWdtGetMouseResetEnable;
        public static readonly DelegateaaeonWdtGetTimeoutCount aaeonWdtGetTimeoutCount;
        public static readonly DelegateaaeonWdtGetTimeoutStatus aaeonWdtGetTimeoutStatus;
        public static readonly DelegateaaeonWdtHandshake aaeonWdtHandshake;
        public static readonly DelegateaaeonWdtOpen aaeonWdtOpen;
        public static readonly DelegateaaeonWdtSetCountMode aaeonWdtSetCountMode;
        public static readonly DelegateaaeonWdtSetEnable aaeonWdtSetEnable;
        public static readonly DelegateaaeonWdtSetKeyboardResetEnable aaeonWdtSetKeyboardResetEnable;
        public static readonly DelegateaaeonWdtSetMouseResetEnable aaeonWdtSetMouseResetEnable;
        public static readonly DelegateaaeonWdtSetTimeoutCount aaeonWdtSetTimeoutCount;
        public static readonly DelegateaaeonWdtSetTimeoutStatus aaeonWdtSetTimeoutStatus;
        /// <summary>
        /// Filled only if the selected wrapper declares static methods with these EApi names;
        /// otherwise invoking one throws NullReferenceException.
        /// </summary>
        public static readonly DelegateEApiLibInitialize EApiLibInitialize;
        public static readonly DelegateEApiWDogGetStatus EApiWDogGetStatus;
        public static readonly DelegateEApiWDogGetCap EApiWDogGetCap;
        public static readonly DelegateEApiWDogSetStatus EApiWDogSetStatus;
        public static readonly DelegateEApiWDogReloadTimer EApiWDogReloadTimer;
        public static readonly DelegateEApiWDogStart EApiWDogStart;
        public static readonly DelegateEApiWDogStop EApiWDogStop;
        public static readonly DelegateEApiLibUnInitialize EApiLibUnInitialize;

        /// <summary>
        /// Caches the result of the edition check so the WMI query behind GetWindowsVersion runs
        /// only on the first read.
        /// </summary>
        private static bool? isWindowsTen64Bit;
        private static string windowsVersion;

        public static bool IsWindowsTen64Bit
        {
            get
            {
                // Both sides pass through RemoveBlanks and are compared case-insensitively, so the
                // test depends on that helper's output and not on letter case.
                bool MatchWindowsVersion(string test)
                {
                    return string.Equals(test.RemoveBlanks(), GetWindowsVersion().RemoveBlanks(), StringComparison.InvariantCultureIgnoreCase);
                }

                if (isWindowsTen64Bit.HasValue)
                {
                    return isWindowsTen64Bit.Value;
                }
                // GetWindowsVersion builds "Caption - OSArchitecture", so a caption of "Microsoft
                // Windows 10 Enterprise LTSC" with architecture "64-bit" matches the first entry.
                var windowsVersion64Bit = new[]
                                          {
                                              "Microsoft Windows 10 Enterprise LTSC - 64-bit",
                                              "Microsoft Windows 10 IoT Enterprise LTSC - 64-bit"
                                          };

                isWindowsTen64Bit = windowsVersion64Bit.Any(MatchWindowsVersion);
                return isWindowsTen64Bit.Value;
            }
        }

        public static uint GetWdTimeoutToSet
        {
            get
            {
                // Starts at the AEC6614 value, which is therefore also the result for any WDKind
                // not listed below; FES5120 and the 64-bit AEC6614 kind give 11, the 32-bit
                // AEC6614 kind gives 660.
                uint toReturn = WdTimeoutToSetAEC6614;
                switch (WrapperWDKind)
                {
                    case WDKind.FES5120:
                        toReturn = WdTimeoutToSetFES5120;
                        break;
                    case WDKind.AEC6614SystemOnChip:
                        toReturn = WdTimeoutToSetAEC6614;
                        break;
                    case WDKind.AEC6614SystemOnChip64bit:
                        toReturn = WdTimeoutToSetAEC6614_64bit;
                        break;
                }
                return toReturn;
            }
        }

        public static string WrapperTypeName { get; set; }
        public static WDKind WrapperWDKind { get; set; }
        public static int WrapperWDThreadSleepTime { get; set; }

        static BoxWatchDogHardwareWrapperDelegate()
        {
            Type type;
            // A major version of 5 is the Windows XP/Server 2003 family; every later major version
            // goes to an AEC6614 wrapper.
            if (Environment.OSVersion.Version.Major == 5)
            {
                type = typeof(BoxWatchDogHardwareWrapperFES5120);
            }
            else
            {
                type = IsWindowsTen64Bit ? typeof(BoxWatchDogHardwareWrapperAEC6614_64bit) : typeof(BoxWatchDogHardwareWrapperAEC6614);
            }
            WrapperTypeName = type.Name;

            // The kind is read back from the chosen type's name: any name containing "5120" is
            // FES5120, the exact AEC6614 name is the 32-bit kind, and any other name falls to the
            // 64-bit kind. Both AEC6614 kinds use the same sleep time.
            if (WrapperTypeName.Contains("5120"))
            {
                WrapperWDKind = WDKind.FES5120;
                WrapperWDThreadSleepTime = BwdtThreadSleepTimeFES5120;
            }
            else
            {
                if (WrapperTypeName.Equals(nameof(BoxWatchDogHardwareWrapperAEC6614)))
                {
                    WrapperWDKind = WDKind.AEC6614SystemOnChip;
                    WrapperWDThreadSleepTime = BwdtThreadSleepTimeAEC6614;
                }
                else
                {
                    WrapperWDKind = WDKind.AEC6614SystemOnChip64bit;
                    WrapperWDThreadSleepTime = BwdtThreadSleepTimeAEC6614;
                }
            }

            // Also returns the constants, the cache fields and the auto-property backing fields;
            // none of them has a same-named method on the wrapper, so the null check below skips
            // them.
            var fieldInfos = typeof(BoxWatchDogHardwareWrapperDelegate).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            foreach (var field in fieldInfos)
            {
                var methodToLoad = type.GetMethod(field.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                if (methodToLoad == null)
                {
                    continue;
                }
                // CreateDelegate throws if the method's signature differs from the field's
                // delegate type, so each delegate type below must match the wrapper method
                // exactly.
                var delegateMethod = Delegate.CreateDelegate(field.FieldType, methodToLoad);
                field.SetValue(null, delegateMethod);
            }
        }

        /// <summary>
        /// Load the actual Wdt state and return it
        /// </summary>
        public static int[] LoadWdtState()
        {
            // Slots hold, in order, the minute flag, count time and reload time that
            // EApiWDogGetStatus writes through its ref parameters.
            var toReturn = new int[3];
            uint pMaxDelay = 0, pMaxEventTimeout = 0, pMaxResetTimeout = 0;

            // The three capability values are read into locals and not used afterwards. Neither
            // call's uint result is checked, so the array keeps its initial zeros for any slot the
            // call does not write.
            EApiWDogGetCap(ref pMaxDelay, ref pMaxEventTimeout, ref pMaxResetTimeout);

            // Get the actual WD configuration
            EApiWDogGetStatus(ref toReturn[0], ref toReturn[1], ref toReturn[2]);

            var pwdtMinute = toReturn[0];
            var pwdtCountTime = toReturn[1];
            var pwdtReloadTime = toReturn[2];

            return toReturn;
        }

        /// <summary>
        /// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each unmanaged
        /// call made through these delegate types.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiLibInitialize();

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiLibUnInitialize();

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiWDogGetCap(ref uint pMaxDelay, ref uint pMaxEventTimeout, ref uint pMaxResetTimeout);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiWDogGetStatus(ref int pwdtMinute, ref int pwdtCountTime, ref int pwdtReloadTime);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiWDogReloadTimer();

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiWDogSetStatus(int wdtMinute, int wdtCountTime, int wdtReloadTime);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiWDogStart(uint Delay, uint Minute, uint EventTimeout, uint ResetTimeout);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateEApiWDogStop();

        [SuppressUnmanagedCodeSecurity]
        public delegate bool DelegateaaeonWdtClose(IntPtr hInst);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtForceTimeout(IntPtr hInst);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetCountMode(IntPtr hInst, ref bool pbMinute);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetCurTimeoutCount(IntPtr hInst, ref uint ptTimeout);

        [SuppressUnmanagedCodeSecurity]
        public delegate short DelegateaaeonWdtGetDevID(IntPtr hInst);

        /// <summary>
        /// Returns string, so it binds to the managed aaeonWdtGetDevName helper of each wrapper,
        /// which converts the native pointer with PtrToStringAnsi, and not to the raw IntPtr
        /// import.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        public delegate string DelegateaaeonWdtGetDevName(IntPtr hInst);

        [SuppressUnmanagedCodeSecurity]
        public delegate short DelegateaaeonWdtGetDevVer(IntPtr hInst);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetEnable(IntPtr hInst, ref bool pbEnable);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetKeyboardResetEnable(IntPtr hInst, ref bool pbEnable);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetMouseResetEnable(IntPtr hInst, ref bool pbEnable);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetTimeoutCount(IntPtr hInst, ref uint ptTimeout);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtGetTimeoutStatus(IntPtr hInst, ref bool bTimeout);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtHandshake(IntPtr hInst);

        [SuppressUnmanagedCodeSecurity]
        public delegate IntPtr DelegateaaeonWdtOpen(uint reserved);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtSetCountMode(IntPtr hInst, bool bMinute);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtSetEnable(IntPtr hInst, bool bEnable);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtSetKeyboardResetEnable(IntPtr hInst, bool bEnable);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtSetMouseResetEnable(IntPtr hInst, bool bEnable);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtSetTimeoutCount(IntPtr hInst, uint tTimeout);

        [SuppressUnmanagedCodeSecurity]
        public delegate uint DelegateaaeonWdtSetTimeoutStatus(IntPtr hInst, bool bTimeout);

        public static string GetWindowsVersion()
        {
            // A null, empty or whitespace-only cache counts as not yet read, so a query that found
            // nothing runs again on the next call.
            if (!string.IsNullOrWhiteSpace(windowsVersion))
            {
                return windowsVersion;
            }
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                // If WMI returns several objects, the last one wins; if it returns none, the
                // method returns null. A missing property contributes an empty string, giving for
                // example " - 64-bit".
                foreach (var win32_OperatingSystem in searcher.Get())
                {
                    windowsVersion = win32_OperatingSystem["Caption"]?.ToString() + " - " + win32_OperatingSystem["OSArchitecture"]?.ToString();
                }
                return windowsVersion;
            }
        }
    }
}
