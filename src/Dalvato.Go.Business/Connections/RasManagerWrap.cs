using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// It provides methods that allow the interoperability with the managed part of product.
    /// To avoid Non-Reversibility during the unmanaged exception for .Net Framework 3.0 
    /// this class use a RASManager.dll (C un-managed code) as interface of RAS Services.
    /// </summary>
    public static class RasManagerWrap
    {
        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASClearArchive();

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASCloseConnection(IntPtr entryName);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASCloseConnectionSkippingArchiving(IntPtr deviceId);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASConnectEntry(IntPtr entry, IntPtr user, IntPtr password, IntPtr domain);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASCreateEntry(IntPtr rasEntry, IntPtr user, IntPtr password, IntPtr domain, IntPtr phoneNumber, IntPtr modemName, IntPtr extendingSettings);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASDeleteEntry(IntPtr entryName);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASEnumArchivedEntries(ref IntPtr entries);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASEnumConnections(ref IntPtr connections);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASEnumDevices(ref IntPtr devices);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASEnumEntries(ref IntPtr entries);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASGetConnectionStatus(IntPtr entryName, IntPtr status);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASGetEntryDialParams(IntPtr phoneBook, IntPtr entryName, ref IntPtr returnParameters);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASGetLastExceptionError(ref IntPtr error);

        /// <summary>
        /// Imported function, see appropriate section inside Dalvato.Go.RasManager.h
        /// </summary>
        [DllImport("Dalvato.Go.RASManager.dll")]
        private static extern Boolean RASSyncConnectEntry(IntPtr entry, IntPtr user, IntPtr password, IntPtr domain);

        #region protected constant
        /// <summary>
        /// Separator of a list returned by RASManager devices.
        /// </summary>
        private const char DeviceListSeparator = '|';

        /// <summary>
        /// Preamble of a string that represents a modem in Device List.
        /// </summary>
        private const string ModemPreambleInDevice = "modem=";
        #endregion



        #region public methods


       /// <summary>
       /// Calls into the native helper with no try/catch, so an exception raised by the native call
       /// reaches the caller instead of becoming false, unlike the other wrappers in this class.
       /// </summary>
       public static bool ClearArchive()
        {
            return RASClearArchive();
        }

         /// <summary>
         /// Connect to an existent RAS entry with managed string parameters.
         /// </summary>
         /// <param name="entryName">The entry name.</param>
         /// <param name="user">The user.</param>
         /// <param name="password">The password.</param>
         /// <param name="domain">The domain.</param>
         /// <returns></returns>
        public static bool ConnectEntry(string entryName, string user, string password, string domain)
        {
            bool result;

            // Each string is copied into a native BSTR that this method owns, and each copy must
            // be freed after the call. The frees come after the catch, so they still run when the
            // native call throws. Any other exception between allocation and free leaks them.
            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            IntPtr userPtr = Marshal.StringToBSTR(user);
            IntPtr passwordPtr = Marshal.StringToBSTR(password);
            IntPtr domainPtr = Marshal.StringToBSTR(domain);

            try
            {
                // Blocks are handled the same way throughout: a native call that throws is traced
                // and reported as false, so callers only ever see a boolean.
                result = RASConnectEntry(entryNamePtr, userPtr, passwordPtr, domainPtr);
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.TRACE_ERROR, "ConnectEntry wrapper throws an Exception", e);
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            Marshal.FreeBSTR(userPtr);
            Marshal.FreeBSTR(passwordPtr);
            Marshal.FreeBSTR(domainPtr);

            return result;
        }

        /// <summary>
        /// Creates an entry without a domain and without extended settings. One empty BSTR fills
        /// both of those native arguments and is freed once.
        /// </summary>
        public static bool CreateEntry(string entryName, string user, string password, String phoneNumber, string modem)
        {
            bool result;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            IntPtr userPtr = Marshal.StringToBSTR(user);
            IntPtr passwordPtr = Marshal.StringToBSTR(password);
            IntPtr phoneNumberPtr = Marshal.StringToBSTR(phoneNumber);
            IntPtr modemPtr = Marshal.StringToBSTR(modem);
            // A single empty BSTR is shared by the domain and extending-settings arguments. It
            // must be freed exactly once, in the block below.
            IntPtr stringEmpty = Marshal.StringToBSTR(string.Empty);

            try
            {
                // The argument order follows the native signature: entry, user, password, domain,
                // phone number, modem name, extending settings.
                result = RASCreateEntry(entryNamePtr, userPtr, passwordPtr, stringEmpty, phoneNumberPtr, modemPtr, stringEmpty);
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
            Marshal.FreeBSTR(stringEmpty);

            return result;
        }



        /// <summary>
        /// Returns false if the native call reports failure or throws. The entry name BSTR is freed
        /// in both cases.
        /// </summary>
        public static bool DeleteEntry(string entryName)
        {
            bool result;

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
        /// Closes the connection for the named entry through the archiving path. Use
        /// DisconnectEntrySkippingArchiving to bypass archiving.
        /// </summary>
        public static bool DisconnectEntry(string entryName)
        {
            bool result;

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
        /// The entry name is passed to a native parameter named deviceId. Whatever the native side
        /// expects there is whatever callers supply as entryName.
        /// </summary>
        public static bool DisconnectEntrySkippingArchiving(string entryName)
        {
            bool result;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);

            try
            {
                result = RASCloseConnectionSkippingArchiving(entryNamePtr);
            }
            catch (Exception)
            {
                result = false;
            }

            Marshal.FreeBSTR(entryNamePtr);
            return result;
        }
        /// <summary>
        /// The native side hands back one '|' separated BSTR that this code takes ownership of. It
        /// is freed right after being copied into a managed string. Any failure or exception gives
        /// an empty array, never null.
        /// </summary>
        public static string[] EnumArchivedEntries()
        {
            try
            {
                IntPtr archivedEntriesPtr = IntPtr.Zero;
                if (RASEnumArchivedEntries(ref archivedEntriesPtr))
                {
                    string archivedEntries = Marshal.PtrToStringBSTR(archivedEntriesPtr);
                    Marshal.FreeBSTR(archivedEntriesPtr);
                    // An empty native string still splits into one element holding the empty
                    // string, not into an empty array.
                    return archivedEntries.Split(DeviceListSeparator);
                }
            }
            catch (Exception)
            {
                // This is necessary because devices on COM1 can throw access denied exceptions 
            }
            return new string[0];
        }
        public static string[] EnumConnections()
        {
            try
            {
                IntPtr connectionsPtr = IntPtr.Zero;
                if (RASEnumConnections(ref connectionsPtr))
                {
                    string connections = Marshal.PtrToStringBSTR(connectionsPtr);
                    Marshal.FreeBSTR(connectionsPtr);
                    return connections.Split(DeviceListSeparator);
                }
            }
            catch (Exception)
            {
                // This is necessary because devices on COM1 can throw access denied exceptions 
            }
            return new string[0];
        }



        /// <summary>
        /// With filterModems set, only entries that start with "modem=" are kept, with that prefix
        /// removed. For example, "modem=USB Modem|isdn=X" gives { "USB Modem" }.
        /// </summary>
        public static string[] EnumDevices(bool filterModems)
        {
            try
            {
                IntPtr retrievedDevicesPtr = IntPtr.Zero;
                if (RASEnumDevices(ref retrievedDevicesPtr))
                {
                    string retrievedDevices = Marshal.PtrToStringBSTR(retrievedDevicesPtr);
                    Marshal.FreeBSTR(retrievedDevicesPtr);

                    string[] retrievedDevicesNameList = retrievedDevices.Split(DeviceListSeparator);

                    // no filter required: return the list as it is
                    if (!filterModems)
                    {
                        return retrievedDevicesNameList;
                    }

                    // filter is required: extract modems from retrieved devices list
                    List<string> modemsList = new List<string>();
                    foreach (string device in retrievedDevicesNameList)
                    {
                        // StartsWith here uses culture-sensitive, case-sensitive comparison, so
                        // "Modem=" entries are not kept.
                        if (device.StartsWith(ModemPreambleInDevice))
                        {
                            modemsList.Add(device.Remove(0, ModemPreambleInDevice.Length));
                        }
                    }

                    return modemsList.ToArray();
                }
            }
            catch (Exception)
            {
                // This is necessary because devices on COM1 can throw access denied exceptions 
            }
            return new string[0];
        }

        public static string[] EnumEntries()
        {
            try
            {
                IntPtr entriesPtr = IntPtr.Zero;
                if (RASEnumEntries(ref entriesPtr))
                {
                    string entries = Marshal.PtrToStringBSTR(entriesPtr);
                    Marshal.FreeBSTR(entriesPtr);
                    return entries.Split(DeviceListSeparator);
                }
            }
            catch (Exception)
            {
                /* This is necessary because devices on COM1 can throw access denied exceptions */
            }
            return new string[0];
        }

        /// <summary>
        /// Get status of connection with MANAGED parameter.
        /// </summary>
        /// <param name="entryName">Name of entry</param>
        /// <param name="status">Status allocated to 4 bytes</param>
        /// <returns>True if the status was retrieved.</returns>
        public static bool GetConnectionStatus(string entryName, out int status)
        {
            bool result;

            IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
            // The buffer comes from AllocHGlobal and starts with undefined contents. If the native
            // call fails or throws, the value read back into status is not meaningful, and callers
            // must check the returned bool first.
            IntPtr stateConnectionPtr = Marshal.AllocHGlobal(4);

            try
            {
                result = RASGetConnectionStatus(entryNamePtr, stateConnectionPtr);
            }
            catch (Exception)
            {
                result = false;
            }

            // The read happens before the buffer is freed. Moving it below FreeHGlobal would read
            // freed memory.
            status = Marshal.ReadInt32(stateConnectionPtr);

            Marshal.FreeBSTR(entryNamePtr);
            Marshal.FreeHGlobal(stateConnectionPtr);

            return result;
        }

        /// <summary>
        /// Returns an empty string when the native call fails or anything throws.
        /// </summary>
        public static string GetEntryDialParam(string phoneBook, string entryName)
        {
            string result = string.Empty;

            try
            {
                IntPtr returnParametersPtr = IntPtr.Zero;
                IntPtr phoneBookPtr = Marshal.StringToBSTR(phoneBook);
                IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);

                // The phone book and entry name BSTRs are freed only on the normal path. If an
                // exception occurs after they are allocated, they are not freed.
                if (RASGetEntryDialParams(phoneBookPtr, entryNamePtr, ref returnParametersPtr))
                {
                    result = Marshal.PtrToStringBSTR(returnParametersPtr);
                    Marshal.FreeBSTR(returnParametersPtr);
                }

                Marshal.FreeBSTR(phoneBookPtr);
                Marshal.FreeBSTR(entryNamePtr);
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when the native side reports no error. If reading the error
        /// itself throws, the text of that managed exception is returned instead.
        /// </summary>
        public static string GetLastExceptionError()
        {
            try
            {
                IntPtr errorPtr = IntPtr.Zero;
                if (!RASGetLastExceptionError(ref errorPtr))
                {
                    return string.Empty;
                }

                string error = Marshal.PtrToStringBSTR(errorPtr);

                Marshal.FreeBSTR(errorPtr);

                return error;
            }
            catch(Exception exception)
            {
                return exception.ToString();
            }
        }
        
         /// <summary>
         /// Connect to an existent RAS entry with managed string parameters.
         /// </summary>
         /// <param name="entryName">The entry name.</param>
         /// <param name="user">The user.</param>
         /// <param name="password">The password.</param>
         /// <param name="domain">The domain.</param>
         /// <returns></returns>
         public static bool SyncConnectEntry(string entryName, string user, string password, string domain)
         {
             bool result;

             IntPtr entryNamePtr = Marshal.StringToBSTR(entryName);
             IntPtr userPtr = Marshal.StringToBSTR(user);
             IntPtr passwordPtr = Marshal.StringToBSTR(password);
             IntPtr domainPtr = Marshal.StringToBSTR(domain);

             try
             {
                 // Same contract as ConnectEntry but uses the native synchronous connect. The
                 // password is masked as "***" in the trace arguments so it is never logged.
                 result = RASSyncConnectEntry(entryNamePtr, userPtr, passwordPtr, domainPtr);
             }
             catch (Exception e)
             {
                 Tracer.Trace(TraceLevel.TRACE_ERROR, typeof(RasManagerWrap), "SyncConnectEntry", new object[]{entryName, user, "***", domain}, "An error has occured.", e);
                 result = false;
             }

             Marshal.FreeBSTR(entryNamePtr);
             Marshal.FreeBSTR(userPtr);
             Marshal.FreeBSTR(passwordPtr);
             Marshal.FreeBSTR(domainPtr);

             return result;
         }
        #endregion
    }
}
