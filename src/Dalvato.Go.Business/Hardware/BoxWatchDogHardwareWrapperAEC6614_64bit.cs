using System.Runtime.InteropServices;
using Dalvato.Go.Trace;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Hardware
{
    /// <summary>
    /// Hardware 64bit BoxSMART N 3.5 inch wrapper functionality for Watchdog 
    /// </summary>
    public class BoxWatchDogHardwareWrapperAEC6614_64bit
    {
        #region "----------- aaeonEAPI methods -------------"
        /// <summary>
        ///  Function to initialize EAPI.dll functionality
        /// </summary>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiLibInitialize")]
        public static extern uint EApiLibInitialize();

        /// <summary>
        /// Function to get the watchdog status.
        /// The value stored in pwdtMinute, pwdtCountTime, pwdtReloadTime.
        /// </summary>
        /// <param name="pwdtMinute"></param>
        /// <param name="pwdtCountTime"></param>
        /// <param name="pwdtReloadTime"></param>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiWDogGetStatus")]
        public static extern uint EApiWDogGetStatus(ref int pwdtMinute, ref int pwdtCountTime, ref int pwdtReloadTime);

        /// <summary>
        /// Function to get the watchdog capability.
        /// The value in pMaxDelay AaeonEAPI_WDOG_MAX_DELAY.
        /// The value in pMaxEventTimeout AaeonEAPI_WDOG_MAX_EVENT_TIMEOUT.
        /// The value in pMaxResetTimeout AaeonEAPI_WDOG_MAX_RESET_TIMEOUT.
        /// </summary>
        /// <param name="pMaxDelay"></param>
        /// <param name="pMaxEventTimeout"></param>
        /// <param name="pMaxResetTimeout"></param>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiWDogGetCap")]
        public static extern uint EApiWDogGetCap(ref uint pMaxDelay, ref uint pMaxEventTimeout, ref uint pMaxResetTimeout);

        /// <summary>
        /// Function to set the watchdog status.
        /// wdtMinute below represents the boolean flag of minute-based mode. If wdtMints == 1 is minutes-based; otherwise (wdtMints == 0) is seconds-based.
        /// wdtCountTime is the time before trigger timeout event for once watchdog start counting.
        /// wdtReloadTime is time before system reset for once watchdog start reloading.
        /// For example: set wdtMinute == 1, wdtCountTime == 1 and wdtReloadTime == 2 can generate minutes-based watchdog timer. 
        /// Trigger timeout event will be once 1 minute passed once watch dog start counting. Reset will happen once 2 minute passed once watch dog reloading.
        /// All relative SIO register (for example F71869 96h~9Ah) will be reset when watchdog is activated. 
        /// It is necessary to save all relative SIO register before watchdog starting if user wants to keep all configuration when system reset.
        /// </summary>
        /// <param name="wdtMinute"></param>
        /// <param name="wdtCountTime"></param>
        /// <param name="wdtReloadTime"></param>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiWDogSetStatus")]
        public static extern uint EApiWDogSetStatus(int wdtMinute, int wdtCountTime, int wdtReloadTime);

        /// <summary>
        /// Function to reload timer
        /// </summary>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiWDogReloadTimer")]
        public static extern uint EApiWDogReloadTimer();

        /// <summary>
        /// Function to start watchdog and specify timeout value and action.
        /// Minunt above represents time out count second or minute according to the "minutebased of watchdog cap" flag. (uMinute == 1 is minutes-based; otherwise (uMinute == 0) is seconds-based.)
        /// Delay is timer to delay timeout event. (Not used on WinCE.)
        /// EventTimeout is timeout to cause watchdog event. (Not used on WinCE.)
        /// ResetTimeout is timeout to reset board when there is not event response. (Not used on WinCE.)
        /// </summary>
        /// <param name="Delay"></param>
        /// <param name="Minute"></param>
        /// <param name="EventTimeout"></param>
        /// <param name="ResetTimeout"></param>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiWDogStart")]
        public static extern uint EApiWDogStart(uint Delay, uint Minute, uint EventTimeout, uint ResetTimeout);

        /// <summary>
        /// Function to stop watchdog.
        /// </summary>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiWDogStop")]
        public static extern uint EApiWDogStop();

        /// <summary>
        /// Function to unintialize the functionality
        /// </summary>
        /// <returns></returns>
        [DllImport("aaeonEAPI.dll", EntryPoint = "EApiLibUnInitialize")]
        public static extern uint EApiLibUnInitialize();

        #endregion

    }
}
