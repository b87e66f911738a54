using System;
using System.Runtime.InteropServices;
using System.Threading;
using Dalvato.Go.Common;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Hardware
{
    public class BoxWatchDogHardwareWrapperAEC6614
    {
        /// <summary>
        /// The function aaeonWdtOpen() is invoked to create and initializes a session to access WDT. 
        /// The Unique ID is returned in case of success, or the NULL value is returned when error.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] reserved 
        /// Reserved. 
        /// 
        /// Return values:
        /// NULL or INVALID_UID 
        /// The operation failed. To obtain extended error information, call GetLastError. 
        /// 
        /// Others or non-NULL 
        /// The operation is successful. The return value is a valid UID.
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr aaeonWdtOpen(uint reserved);

        /// <summary>
        /// The function aaeonWdtClose() is invoked to terminate a session to access WDT. 
        /// A TRUE value is returned in case of success, or FALSE is returned when error occurs.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// Return values:
        /// TRUE or FALSE 
        /// The operation returned in case of success or error. 
        /// 
        /// To obtain extended error information, call GetLastError. 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern bool aaeonWdtClose(IntPtr hInst);

        /// <summary>
        /// The function aaeonWdtGetDevID() is invoked to get the device ID of the open WDT device. 
        /// The device ID is returned in case of success, or the 0 is returned when error.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// Return values:
        /// 0 
        /// The operation failed. To obtain extended error information, call GetLastError. 
        /// 
        /// Others
        /// The function returns the device ID of the open WDT device. 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern short aaeonWdtGetDevID(IntPtr hInst);

        /// <summary>
        /// The function aaeonWdtGetDevVer() is invoked to get the device version of the open WDT device. 
        /// The device version is returned in case of success, or the 0 is returned when error.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// Return values:
        /// 0 
        /// Operation failed. To obtain extended error information, call GetLastError. 
        /// 
        /// Others
        /// Returns device version of the open WDT device. 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern short aaeonWdtGetDevVer(IntPtr hInst);

        /// <summary>
        /// The function aaeonWdtGetDevName() is invoked to get the device name of the open WDT device. 
        /// The device name is returned in case of success, or the NULL is returned when error.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// Return values:
        /// NULL 
        /// Operation failed. To obtain extended error information, call GetLastError. 
        /// 
        /// Others
        /// The funciton returns device name of the open WDT device.
        /// </value>
        public static string aaeonWdtGetDevName(IntPtr hInst)
        {
            IntPtr name = aaeonWdtGetDevNamePtr(hInst);
            return name == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(name);
        }

        [DllImport("AaeonWdt.dll", SetLastError = true, EntryPoint = "aaeonWdtGetDevName")]
        private static extern IntPtr aaeonWdtGetDevNamePtr(IntPtr hInst);

        /// <summary>
        /// This function aaeonWdtSetEnable() is invoked to enable the open WDT device. 
        /// Only the enabled WDT device can cause the system timeout event.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in] bEnable
        /// Chose enable or disable WDT device. True or False.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtSetEnable(IntPtr hInst, bool bEnable);

        /// <summary>
        /// The function aaeonWdtGetEnable() is invoked to get the enable setting of open WDT device. 
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] pbEnable
        /// Return True or False for WDT device enable status. True is enable, False is disable.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetEnable(IntPtr hInst, ref bool pbEnable);

        /// <summary>
        /// The function aaeonWdtSetCountMode() is invoked to set WDT timeout count mode.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in] bMinute
        /// Chose countdown unit. True is minute, False is second.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtSetCountMode(IntPtr hInst, bool bMinute);

        /// <summary>
        /// The function aaeonWdtGetCountMode() is invoked to get current WDT timeout count mode.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] pbMinute
        /// Return True or False for WDT timeout count mode. True is minute, False is second.
        /// 
        /// Return values: 
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetCountMode(IntPtr hInst, ref bool pbMinute);

        /// <summary>
        /// The function aaeonWdtSetTimeoutCount() is invoked to set WDT timeout count.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in] tTimeout
        /// Timeout count, 0 ~ 65536 meamingful range from WDT device.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtSetTimeoutCount(IntPtr hInst, uint tTimeout);

        /// <summary>
        /// The function aaeonWdtGetTimeoutCount() is invoked to get current WDT timeout count.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] ptTimeout
        /// Return current timeout count.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetTimeoutCount(IntPtr hInst, ref uint ptTimeout);

        /// <summary>
        /// The function aaeonWdtGetCurTimeoutCount() is invoked to get current countdown WDT timeout count.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] ptTimeout
        /// Return current countdown timeout count.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetCurTimeoutCount(IntPtr hInst, ref uint ptTimeout);

        /// <summary>
        /// The function aaeonWdtSetMouseResetEnable() is invoked to enable or disable mouse reset feature of WDT timeout event.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in] bEnable
        /// Chose to enable or disable mouse reset feature of WDT timeout event. True is enable, False is disable.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtSetMouseResetEnable(IntPtr hInst, bool bEnable);

        /// <summary>
        /// The function aaeonWdtGetMouseResetEnable() is invoked to get current setting of mouse reset feature of WDT timeout event.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] pbEnable
        /// Return True or False for mouse reset feature of WDT timeout event. True is enable, False is disable.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetMouseResetEnable(IntPtr hInst, ref bool pbEnable);

        /// <summary>
        /// The function aaeonWdtGetKeyboardResetEnable() is invoked to get current setting of keyboard reset feature of WDT timeout event.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] pbEnable
        /// Return True or False for keyboard reset feature of WDT timeout event. True is enable, False is disable.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetKeyboardResetEnable(IntPtr hInst, ref bool pbEnable);

        /// <summary>
        /// The function aaeonWdtSetKeyboardResetEnable() is invoked to enable or disable keyboard reset feature of WDT timeout event.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in] bEnable
        /// Chose to enable or disable keyboard reset feature of WDT timeout event. True is enable, False is disable.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtSetKeyboardResetEnable(IntPtr hInst, bool bEnable);

        /// <summary>
        /// The function aaeonWdtSetTimeoutStatus() is invoked to set the timeout status flag of the open WDT device.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in] bTimeout
        /// Ture or False to set timeout status flag.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtSetTimeoutStatus(IntPtr hInst, bool bTimeout);

        /// <summary>
        /// The function aaeonWdtGetTimeoutStatus() is invoked to get current WDT timeout status.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// [in/out] bTimeout
        /// Return True or False for WDT timeout.
        /// 
        /// Return values:
        /// WatchDogResult
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtGetTimeoutStatus(IntPtr hInst, ref bool bTimeout);

        /// <summary>
        /// The function aaeonWdtHandshake() is invoked to do the handshake with the open WDT device.
        /// This function works after the timeout event occurs but it still alive.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtHandshake(IntPtr hInst);

        /// <summary>
        /// The function aaeonWdtForceTimeout() is invoked to force system trasnfer into WDT timeout state.
        /// </summary>
        /// <value>
        /// 
        /// Parameters:
        /// [in] hInst
        /// UID handle to access WDT.
        /// 
        /// Return values:
        /// WatchDogResult
        /// 
        /// </value>
        [DllImport("AaeonWdt.dll", SetLastError = true)]
        public static extern uint aaeonWdtForceTimeout(IntPtr hInst);
    }
}
