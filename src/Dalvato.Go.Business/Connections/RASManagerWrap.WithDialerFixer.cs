/*
 * Wraps a native RAS manager library so managed code can create, dial, close and list dial-up
 * entries, devices and connections, and keep an archive of closed connections. String arguments
 * become BSTRs through Marshal.StringToBSTR and are freed after the native call. String results
 * come back through a ref IntPtr, are copied into a managed string and are then freed with
 * FreeBSTR. List results arrive as one string split on '|'. Most wrappers absorb exceptions and
 * return false or an empty array, while GetLastExceptionError gives the native error text.
 * DialerFixer instead writes dialing location values to the registry.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Dalvato.Go.Trace;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Connections
{
	public static class RASManagerWrap
	{
		/// <summary>
		/// Separates the items in list strings from the native side. Splitting an empty result
		/// gives one empty item, so "" becomes [""] and not an empty array.
		/// </summary>
		const char DEVICE_LIST_SEPARATOR = '|';
        /// <summary>
        /// Marks modem devices in the device list. EnumDevices keeps only such items and strips
        /// this prefix, so "modem=Alpha" becomes "Alpha".
        /// </summary>
        const string MODEM_PREAMBLE_IN_DEVICE = "modem=";
        #region Native code DllImport

		/// <summary>
		/// Every import reports success as a bool and takes strings as BSTR pointers. A ref IntPtr
		/// parameter receives a BSTR that the managed caller must free.
		/// </summary>
		[DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASGetLastExceptionError(ref IntPtr error);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASEnumEntries(ref IntPtr entries);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASEnumConnections(ref IntPtr connections);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASEnumDevices(ref IntPtr devices);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASGetConnectionStatus(IntPtr entryName, IntPtr status);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASCloseConnection(IntPtr entryName);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASConnectEntry(IntPtr entry, IntPtr user, IntPtr password, IntPtr domain);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASSyncConnectEntry(IntPtr entry, IntPtr user, IntPtr password, IntPtr domain);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASDeleteEntry(IntPtr entryName);

        /// <summary>
        /// CreateEntry passes one empty BSTR as both the domain and the extending settings.
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASCreateEntry(IntPtr rasEntry, IntPtr user, IntPtr password, IntPtr domain, IntPtr phoneNumber, IntPtr modemName, IntPtr extendingSettings);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASEnumArchivedEntries(ref IntPtr entries);

        /// <summary>
        /// Takes a device id, unlike RASCloseConnection, which takes an entry name.
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASCloseConnectionSkippingArchiving(IntPtr deviceId);

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASClearArchive();

        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern bool RASGetEntryDialParams(IntPtr phonebook, IntPtr entryName, ref IntPtr retParams);

        #endregion
        #region Wrapped functions
        /// <summary>
        /// Returns the native side's last error text, or an empty string if it reports none. If
        /// marshalling throws, the managed exception's text is returned instead, so callers always
        /// get a string.
        /// </summary>
        public static string GetLastExceptionError()
        {
            try
            {
                IntPtr result = IntPtr.Zero;
                if (RASGetLastExceptionError(ref result))
                {
                    // The BSTR is copied into a managed string before FreeBSTR releases it; in the
                    // reverse order the copy would read freed memory.
                    string resStr = Marshal.PtrToStringBSTR(result);
                    Marshal.FreeBSTR(result);
                    return resStr;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        /// <summary>
        /// Asks for the dial parameters of an entry in the given phonebook. A native failure or any
        /// exception leaves the result as an empty string.
        /// </summary>
        public static string GetEntryDialParam(string phoneBook, string entryName)
        {
            string ret = string.Empty;
            try
            {
                IntPtr paramsPtr = IntPtr.Zero;
                IntPtr phoneBookPtr = Marshal.StringToBSTR(phoneBook);
                IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);

                if (RASGetEntryDialParams(phoneBookPtr, entryNamePtr, ref paramsPtr))
                {
                    ret = Marshal.PtrToStringBSTR(paramsPtr);
                    Marshal.FreeBSTR(paramsPtr);
                }
            }
            catch (System.Exception)
            {
                
            }
            return ret;
        }

        /// <summary>
        /// Lists phonebook entry names: for example, "Office|Home" gives ["Office", "Home"]. A
        /// false return or an exception gives an empty array.
        /// </summary>
        public static string[] EnumEntries()
        {
            try
            {
                IntPtr result = IntPtr.Zero;
                string resStr = string.Empty;

                if (RASEnumEntries(ref result))
                {
                    resStr = Marshal.PtrToStringBSTR(result);
                    Marshal.FreeBSTR(result);
                    return resStr.Split(RASManagerWrap.DEVICE_LIST_SEPARATOR);
                }
            }
            catch (Exception)
            {
            }
            return new string[] { };
        }

        /// <summary>
        /// Works like EnumEntries but over the archived entries.
        /// </summary>
        public static string[] EnumArchivedEntries()
        {
            try
            {
                IntPtr result = IntPtr.Zero;
                string resStr = string.Empty;

                if (RASEnumArchivedEntries(ref result))
                {
                    resStr = Marshal.PtrToStringBSTR(result);
                    Marshal.FreeBSTR(result);

                    return resStr.Split(RASManagerWrap.DEVICE_LIST_SEPARATOR);
                }
            }
            catch (Exception)
            {
            }
            return new string[] { };
        }

        /// <summary>
        /// With filterModems false, every token is returned as is. With true, only modem tokens
        /// survive, with the prefix removed, so "modem=Alpha|Beta" gives ["Alpha"]. A failure or an
        /// exception gives an empty array.
        /// </summary>
        public static string[] EnumDevices(bool filterModems)
        {
            try
            {
                IntPtr result = IntPtr.Zero;
                string resStr = string.Empty;

                if (RASEnumDevices(ref result))
                {
                    resStr = Marshal.PtrToStringBSTR(result);
                    Marshal.FreeBSTR(result);

                    string[] toks = resStr.Split(RASManagerWrap.DEVICE_LIST_SEPARATOR);
                    
                    if (!filterModems)
                        return toks;
                    
                    List<string> filteringResults = new List<string>();
                    foreach (string device in toks)
                        if (device.StartsWith(MODEM_PREAMBLE_IN_DEVICE))
                            filteringResults.Add(device.Remove(0, MODEM_PREAMBLE_IN_DEVICE.Length));
                    
                    return filteringResults.ToArray();
                }
            }
            catch (Exception)
            {
            }
            return new string[] { };
        }

        /// <summary>
        /// Creates a phonebook entry that dials phoneNumber through the named modem. All BSTRs are
        /// allocated before the try and freed after it, so they are released whether the native
        /// call returns or throws. An exception becomes false.
        /// </summary>
        public static bool CreateEntry(string entryName, string user, string password, string phoneNumber, string modem)
        {
            bool result = true;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            IntPtr userPtr = Marshal.StringToBSTR(user);
            IntPtr passwordPtr = Marshal.StringToBSTR(password);
            IntPtr phoneNumberPtr = Marshal.StringToBSTR(phoneNumber);
            IntPtr modemPtr = Marshal.StringToBSTR(modem);
            IntPtr paramsPtr = Marshal.StringToBSTR(string.Empty);
            try
            {
                result = RASCreateEntry(entryNamePtr, userPtr, passwordPtr, paramsPtr, phoneNumberPtr, modemPtr, paramsPtr);
            }
            catch (Exception)
            {
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            Marshal.FreeBSTR(userPtr);
            Marshal.FreeBSTR(passwordPtr);
            Marshal.FreeBSTR(phoneNumberPtr);
            Marshal.FreeBSTR(modemPtr);
            Marshal.FreeBSTR(paramsPtr);

            return result;
        }

        /// <summary>
        /// Removes a phonebook entry and returns false on a native failure or exception. The name
        /// BSTR is freed in both cases.
        /// </summary>
        public static bool DeleteEntry(string entryName)
        {
            bool result = true;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            try
            {
                result = RASDeleteEntry(entryNamePtr);
            }
            catch (Exception)
            {
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            return result;
        }

        /// <summary>
        /// Dials an entry with the given credentials through RASConnectEntry. An exception is
        /// traced at ERROR level and turned into false, and the credential BSTRs are freed once the
        /// call ends.
        /// </summary>
        public static bool ConnectEntry(string entryName, string user, string password, string domain)
        {
            bool result = true;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            IntPtr userPtr = Marshal.StringToBSTR(user);
            IntPtr passwordPtr = Marshal.StringToBSTR(password);
            IntPtr domainPtr = Marshal.StringToBSTR(domain);

            try
            {
                result = RASConnectEntry(entryNamePtr, userPtr, passwordPtr, domainPtr);
            }
            catch (Exception exc)
            {
                Tracer.Trace(TraceLevel.ERROR, "ConnectEntry wrapper throws an Exception", exc);
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            Marshal.FreeBSTR(userPtr);
            Marshal.FreeBSTR(passwordPtr);
            Marshal.FreeBSTR(domainPtr);

            return result;
        }

        /// <summary>
        /// Follows the same pattern as ConnectEntry but calls RASSyncConnectEntry. The trace
        /// message names this wrapper so the two can be told apart in logs.
        /// </summary>
        public static bool SyncConnectEntry(string entryName, string user, string password, string domain)
        {
            bool result = true;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            IntPtr userPtr = Marshal.StringToBSTR(user);
            IntPtr passwordPtr = Marshal.StringToBSTR(password);
            IntPtr domainPtr = Marshal.StringToBSTR(domain);

            try
            {
                result = RASSyncConnectEntry(entryNamePtr, userPtr, passwordPtr, domainPtr);
            }
            catch (Exception exc)
            {
                Tracer.Trace(TraceLevel.ERROR, "SyncConnectEntry wrapper throws an Exception", exc);
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            Marshal.FreeBSTR(userPtr);
            Marshal.FreeBSTR(passwordPtr);
            Marshal.FreeBSTR(domainPtr);

            return result;
        }

        /// <summary>
        /// Closes the connection of the named entry.
        /// </summary>
        public static bool DisconnectEntry(string entryName)
        {
            bool result = true;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            try
            {
                result = RASCloseConnection(entryNamePtr);
            }
            catch (Exception)
            {
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            return result;
        }

        /// <summary>
        /// Closes a connection identified by device id, through the native export that skips
        /// archiving it.
        /// </summary>
        public static bool DisconnectEntrySkippingArchiving(string deviceId)
        {
            bool result = true;

            IntPtr deviceIdPtr = Marshal.StringToBSTR(deviceId);
            try
            {
                result = RASCloseConnectionSkippingArchiving(deviceIdPtr);
            }
            catch (Exception)
            {
                result = false;
            }

            Marshal.FreeBSTR(deviceIdPtr);
            return result;
        }

        /// <summary>
        /// Lists active connections in the same '|'-separated form as EnumEntries and returns an
        /// empty array on failure.
        /// </summary>
        public static string[] EnumConnections()
        {
            try
            {
                IntPtr result = IntPtr.Zero;
                string resStr = string.Empty;

                if (RASEnumConnections(ref result))
                {
                    resStr = Marshal.PtrToStringBSTR(result);
                    Marshal.FreeBSTR(result);

                    return resStr.Split(RASManagerWrap.DEVICE_LIST_SEPARATOR);
                }
            }
            catch (Exception)
            {
            }
            return new string[] { };
        }

        /// <summary>
        /// Reports a connection's status through the ref parameter and success through the return
        /// value.
        /// </summary>
        public static bool GetConnectionStatus(string entryName, ref int status)
        {
            bool result = false;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            // These four bytes hold the Int32 the native side writes. AllocHGlobal does not zero
            // them.
            IntPtr statusPtr = Marshal.AllocHGlobal(4);
            try
            {
                result = RASGetConnectionStatus(entryNamePtr, statusPtr);
            }
            catch (Exception)
            {
                result = false;
            }

            // The status is read before the buffer is freed, and also after a failed or throwing
            // call. It therefore carries a native value only when the method returns true.
            status = Marshal.ReadInt32(statusPtr);

            Marshal.FreeBSTR(entryNamePtr);
            Marshal.FreeHGlobal(statusPtr);

            return result;
        }

        /// <summary>
        /// Writes four values named "0" to "3" under HKEY_CURRENT_USER\ControlPanel\Dial\Locations,
        /// each holding the same ten-string array. Registry.SetValue stores a string array as
        /// REG_MULTI_SZ, creates the key if it is missing and overwrites existing values. No native
        /// call is involved, and registry exceptions are not caught.
        /// </summary>
        public static void DialerFixer()
        {
            #region Registri Rasdial
            Registry.SetValue(
                @"HKEY_CURRENT_USER\ControlPanel\Dial\Locations",
                "0",
                new string[]
            {
                "DefaultEntry", 
                "G", 
                "G", 
                "G", 
                "", 
                "", 
                "", 
                "0", 
                "", 
                ""
            });
            Registry.SetValue(
                @"HKEY_CURRENT_USER\ControlPanel\Dial\Locations",
                "1",
                new string[]
            {
                "DefaultEntry",
                "G",
                "G",
                "G",
                "",
                "", 
                "", 
                "0", 
                "", 
                ""
            });
            Registry.SetValue(
                @"HKEY_CURRENT_USER\ControlPanel\Dial\Locations",
                "2",
                new string[]
            {
                "DefaultEntry",
                "G",
                "G",
                "G",
                "", 
                "",
                "", 
                "0", 
                "", 
                ""
            });
            Registry.SetValue(
                @"HKEY_CURRENT_USER\ControlPanel\Dial\Locations",
                "3",
                new string[]
            {
                "DefaultEntry",
                "G",
                "G",
                "G",
                "",
                "", 
                "",
                "0", 
                "", 
                ""
            });
            #endregion Registri Rasdial
        }

        /// <summary>
        /// Calls the native export directly without a try/catch, so unlike the other wrappers, any
        /// load or marshalling exception reaches the caller.
        /// </summary>
        public static bool ClearArchive()
        {
            return RASClearArchive();
        }

        #endregion
    }
}
