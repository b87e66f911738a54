/*
 * Rebuilds a named dial-up phone book entry from scratch, dials it, and turns the wrapper's last
 * error code into readable text for the trace log. RasConnection and RasTestConn decide whether to
 * take the static lock, then hand off to ManageConnection or ManageTestConnection. Each of those
 * sleeps, logs the current status, clears the archive, deletes and recreates the entry, logs the
 * archived name and calls Connect. Connect shares one static flag with every caller in the
 * process, so only the first failing dial gets a retry. Error text goes from
 * RasManagerWrap.GetLastExceptionError through GetDunsErrorDecoded, which looks up the trailing
 * hex token in the Duns table. A separate helper prunes undetected media that have a detected
 * counterpart with the same Compatibility.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.Threading;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using System.Linq;
using Dalvato.Go.Constants;
using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// Static helpers that rebuild and dial remote-access phone book entries, decode their error
    /// codes, and prune undetected communication media.
    /// </summary>
    public class RasHelper
    {
        /// <summary>
        /// Removes from the list, in place, every undetected medium whose Compatibility matches
        /// that of some detected medium. Undetected media with no detected counterpart stay in the
        /// list.
        /// </summary>
        public static void FilterMediaByServicesDetected(List<Medium> listMediaFromPoll)
        {
            //search in the list only the media detected

            List<Medium> listMediaToRemove = new List<Medium>();
            // Starts empty, so when the first medium in the list is undetected, the Count check
            // below finds nothing to add for it. After that, each detected medium replaces this
            // reference with the list that FindAll returns.
            List<Medium> listMediaDetailedFiltered = new List<Medium>();

            // Each medium is visited once, and undetected media never collect anything themselves;
            // they are gathered only when a detected medium matches them. Example: with A
            // (detected, X), B (undetected, X) and C (undetected, Y), only the pass over A yields
            // B, so B is removed later and C stays in the list.
            foreach (Medium mediaFromPoll in listMediaFromPoll)
            {
                // This clears the list returned by the previous FindAll. Its items were already
                // copied into listMediaToRemove, so the clear does not lose anything that is still
                // needed.
                listMediaDetailedFiltered.Clear();

                // An undetected medium skips the search, so listMediaDetailedFiltered stays empty
                // after the Clear above and the block below adds nothing on its pass.
                if (mediaFromPoll.IsDetected)
                {
                    // This compares Compatibility with ==, so only exact matches count. The medium
                    // being examined is never selected here, because it is detected.
                    listMediaDetailedFiltered = listMediaFromPoll.FindAll(m => (m.Compatibility == mediaFromPoll.Compatibility) &&
                                                                           (m.IsDetected == false));
                }

                // InsertRange at index Count appends the matches after those gathered for earlier
                // media. Nothing is removed yet, so listMediaFromPoll keeps its full contents
                // until the scan has finished.
                if (listMediaDetailedFiltered.Count > 0)
                {
                    // When two detected media share a Compatibility, the same undetected media are
                    // added once for each of them. Duplicates are harmless, because a second
                    // Remove of an item already removed just returns false.
                    listMediaToRemove.InsertRange(listMediaToRemove.Count, listMediaDetailedFiltered);
                }
            }

            //remove all Media not detected if other similar ones are detected

            if (listMediaToRemove.Count > 0)
            {
                // Removal is done after the scan because changing listMediaFromPoll while it is
                // being enumerated would throw InvalidOperationException.
                foreach (Medium mediaToRemove in listMediaToRemove)
                {
                    // List.Remove matches with Equals and removes only the first match.
                    listMediaFromPoll.Remove(mediaToRemove);
                }
            }

        }

        #region public RAS methods

        /// <summary>
        /// This is shared by every caller in the process and is never set back to true. A failed
        /// dial is retried only on the very first failed Connect; every later failure gets no
        /// retry. Threads that pass useLock false read and write it without the lock.
        /// </summary>
        private static bool _firstDial = true;
        /// <summary>
        /// This is the one lock used by both RasConnection and RasTestConn, so a locked test and a
        /// locked real dial never overlap.
        /// </summary>
        private static readonly object SynchObj = new object();

        /// <summary>
        /// Formats a number as six upper-case hex digits after the prefix; for example 255 gives
        /// "TELEVIS_0000FF". It must stay consistent with ProfilePrefix.
        /// </summary>
        public const string ProfileFormat = "TELEVIS_{0:X6}";

        /// <summary>
        /// This is the literal text in front of the format item in ProfileFormat, so any name built
        /// with ProfileFormat begins with it; for example 42 gives "TELEVIS_00002A". Both constants
        /// must change together for that to keep holding.
        /// </summary>
        public const string ProfilePrefix = "TELEVIS_";


        /// <summary>
        /// Rebuilds the entry and dials it; returns true only if the dial succeeded. With useLock
        /// true, the optional sleep in ManageConnection also happens while the lock is held, so
        /// other locked callers wait through it.
        /// </summary>
        public static bool RasConnection(string rasConnectionName, string user, string password, string number, string modemRasName, string domain, bool useLock, int timeoutInMilliseconds)
        {
            // With useLock false, the delete, create and dial steps run on the calling thread with
            // no serialization against other callers of this class, including callers that do take
            // SynchObj.
            if (useLock == false)
            {
                // The flag from ManageConnection, which is the flag returned by Connect, is passed
                // straight back to the caller.
                return ManageConnection(rasConnectionName, user, password, number, modemRasName, domain, timeoutInMilliseconds);
            }

            // The lock covers the whole of ManageConnection: every wrapper call and up to two dial
            // attempts. Another locked caller therefore blocks until this one returns. The lock
            // statement releases the monitor even if an exception escapes from inside.
            lock (SynchObj)
            {
                // Returning from inside the lock block is allowed; the monitor is released as
                // control leaves the block.
                return ManageConnection(rasConnectionName, user, password, number, modemRasName, domain, timeoutInMilliseconds);
            }
        }

        /// <summary>
        /// Returns the last wrapper error followed by its decoded text, padded with spaces; for
        /// example "0x2a4" gives " 0x2a4  [676][The line is busy.] ". Returns an empty string when
        /// there is no error, so callers can append the result without a check.
        /// </summary>
        public static string RasManagerWrapGetLastExceptionError_Decoded()
        {
            // Decoding works only when this text ends with a "0x" token that is a Duns key,
            // because GetDunsErrorDecoded uses everything from the last "0x" onward as the lookup
            // key.
            string errorCode = RasManagerWrap.GetLastExceptionError();

            // Null and an empty string both count as no error and lead to the empty result below.
            if (string.IsNullOrEmpty(errorCode) == false)
            {
                // errorDecoded is either a Duns value, which begins with its own space, or an
                // empty string when there is no match. It could be null only for a null errorCode,
                // which the check above has already ruled out.
                string errorDecoded = GetDunsErrorDecoded(errorCode);

                // When the code cannot be decoded, errorDecoded is empty and only the raw code
                // appears.
                return string.Format(" {0} {1} ", errorCode, errorDecoded);
            }

            // Returning string.Empty rather than null means the concatenations and string.Format
            // calls in Connect and the two Manage methods add nothing to their messages when there
            // is no error.
            return string.Empty;
        }

        /// <summary>
        /// Same sequence as RasConnection, but it picks the first enumerated device and does not
        /// report whether the dial succeeded.
        /// </summary>
        public static void RasTestConn(string rasConnName, bool useLock, int timeoutInMsec, string user, string password, string number, string modemRasName)
        {
            // RasTestConn takes its parameters in a different order from RasConnection: the name
            // first, then useLock and the timeout, then the credentials. Callers must follow this
            // order, because several of the arguments are strings that the compiler cannot tell
            // apart.
            if (useLock == false)
            {
                // Without the lock, this test can run at the same time as a locked RasConnection,
                // because only callers that lock wait on SynchObj.
                ManageTestConnection(rasConnName, timeoutInMsec, user, password, number, modemRasName);
            }
            else
            {
                // Holding SynchObj here makes a locked test wait for, and block, any locked
                // RasConnection call, because both methods lock the same object.
                lock (SynchObj)
                {
                    // Nothing here catches exceptions; one thrown from ManageTestConnection
                    // releases the lock and propagates to the caller.
                    ManageTestConnection(rasConnName, timeoutInMsec, user, password, number, modemRasName);
                }
            }
        }

        /// <summary>
        /// Connection states as reported by GetConnectionStatus, used here only to log a readable
        /// name. Values 0 to 18 are sequential; the terminating states start at 4096 and 8192.
        /// </summary>
        public enum RASCONNSTATE : int
        {
            #region Intermediate states
            /// <summary>
            /// Open Port (nonstandard)
            /// </summary>
            RASCS_OpenPort = 0,
            /// <summary>
            /// Port Opened (nonstandard)
            /// </summary>
            RASCS_PortOpened = 1,
            /// <summary>
            /// Connect Device (nonstandard)
            /// </summary>
            RASCS_ConnectDevice = 2,
            /// <summary>
            /// Device Connected (nonstandard)
            /// </summary>
            RASCS_DeviceConnected = 3,
            /// <summary>
            /// All devices connected (nonstandard)
            /// Should correspond to <see cref="RASCS_Connected"/>
            /// </summary>
            RASCS_AllDevicesConnected = 4,
            /// <summary>
            /// Authenticate
            /// </summary>
            RASCS_Authenticate = 5,
            /// <summary>
            /// Authenticate Notify (nonstandard)
            /// </summary>
            RASCS_AuthNotify = 6,
            /// <summary>
            /// Authenticate Retry (nonstandard)
            /// </summary>
            RASCS_AuthRetry = 7,
            /// <summary>
            /// Authenticate Callback (nonstandard)
            /// </summary>
            RASCS_AuthCallback = 8,
            /// <summary>
            /// Authenticate Change Password (nonstandard)
            /// </summary>
            RASCS_AuthChangePassword = 9,
            /// <summary>
            /// Authenticate Project (nonstandard)
            /// </summary>
            RASCS_AuthProject = 10,
            /// <summary>
            /// Authenticate Link Speed (nonstandard)
            /// </summary>
            RASCS_AuthLinkSpeed = 11,
            /// <summary>
            /// Authenticate Acknowledge (nonstandard)
            /// </summary>
            RASCS_AuthAck = 12,
            /// <summary>
            /// Reauthenticate (nonstandard)
            /// </summary>
            RASCS_ReAuthenticate = 13,
            /// <summary>
            /// Authenticated (nonstandard)
            /// </summary>
            RASCS_Authenticated = 14,
            /// <summary>
            /// Prepare for Callback (nonstandard)
            /// </summary>
            RASCS_PrepareForCallback = 15,
            /// <summary>
            /// Wait for Modem Reset (nonstandard)
            /// </summary>
            RASCS_WaitForModemReset = 16,
            /// <summary>
            /// Wait for Callback (nonstandard)
            /// </summary>
            RASCS_WaitForCallback = 17,
            /// <summary>
            /// Projected (nonstandard)
            /// </summary>
            RASCS_Projected = 18,
            #endregion

            #region Terminating States
            /// <summary>
            /// Interactive (nonstandard)
            /// </summary>
            RASCS_Interactive = RascsPaused,
            /// <summary>
            /// Retry Authentication (nonstandard)
            /// </summary>
            RASCS_RetryAuthentication,
            /// <summary>
            /// Callback Set By Caller (nonstandard)
            /// </summary>
            RASCS_CallbackSetByCaller,
            /// <summary>
            /// Password Expired (nonstandard)
            /// </summary>
            RASCS_PasswordExpired,
            /// <summary>
            /// Connected
            /// </summary>
            RASCS_Connected = RascsDone,
            /// <summary>
            /// Disconnected
            /// </summary>
            RASCS_Disconnected
            #endregion
        }

        /// <summary>
        /// RASCS_Interactive is 4096, and the three members after it continue at 4097, 4098 and
        /// 4099.
        /// </summary>
        private const int RascsPaused = 4096;
        /// <summary>
        /// RASCS_Connected is 8192 and RASCS_Disconnected is 8193. Changing either constant shifts
        /// the members that follow it.
        /// </summary>
        private const int RascsDone = 8192;

        #endregion

        #region PrivateMethods
        /// <summary>
        /// Dials the entry at most twice, and twice only on the process-wide first failure. Returns
        /// the result of the last attempt.
        /// </summary>
        private static bool Connect(string rasConnectionName, string user, string password, string domain)
        {
            // dialed is assigned on every pass before it is read, so it needs no initial value.
            bool dialed;

            // The loop exits only through one of its two breaks: on a success, or on a failure
            // after the shared flag has been cleared. Example: in a fresh process, a call whose
            // first dial fails and whose retry succeeds makes two wrapper calls and returns true.
            // A later call that fails makes one call and returns false.
            do
            {
                //dial
                dialed = RasManagerWrap.SyncConnectEntry(rasConnectionName, user, password, domain);

                // A success on either pass leaves the loop with dialed true. When the first pass
                // succeeds, _firstDial is left untouched, so the one retry stays available to a
                // later call that fails.
                if (dialed)
                {
                    // Breaking here skips the flag check and goes straight to the success trace
                    // below.
                    break;
                }

                // After the first failure has been used up, any failure ends the loop at once, so
                // this loop can never run more than two times.
                if (!_firstDial)
                {
                    // A call made after the retry has been used up also ends here on its first
                    // failure, so that call dials only once and nothing extra is logged inside the
                    // loop.
                    break;
                }

                // The error from the first attempt is logged here because the retry will overwrite
                // the wrapper's last error.
                Tracer.Trace(TraceLevel.Warning, String.Format("RasManagerWrap.SyncConnectEntry (first dial) returned FALSE: errorCode={0}", RasHelper.RasManagerWrapGetLastExceptionError_Decoded()));

                // Clearing the flag before looping makes the next pass the only retry.
                _firstDial = false;
            } while (true);

            // This check looks only at the attempt that ran last. A failed first dial followed by
            // a successful retry is traced here only as a success; the earlier failure was already
            // logged inside the loop.
            if (dialed == false)
            {
                // On failure this reads the last error again. After a retry, that is the second
                // attempt's error.
                string errorDecoded = RasManagerWrapGetLastExceptionError_Decoded();

                // When the wrapper reports no error, the decoded text is empty and the message
                // ends with "errorDecoded==".
                Tracer.Trace(TraceLevel.Warning, (object)null, "RasManagerWrap.SyncConnectEntry returned FALSE: errorDecoded==" + errorDecoded);
            }
            else
            {
                // The success message is logged at Warning level. It names the entry and the user
                // but leaves out the password and the domain.
                Tracer.Trace(TraceLevel.Warning, "RasManagerWrap.SyncConnectEntry <EntryName: " + rasConnectionName
                                               + " User: " + user
                                               + "> return: <TRUE>");

            }

            // Callers get only this flag. Any error text has already been written to the trace log
            // and is not returned.
            return dialed;
        }

        /// <summary>
        /// Maps the last "0x..." token of the code to a table entry. Returns an empty string when
        /// no entry matches.
        /// </summary>
        private static string GetDunsErrorDecoded(string errorCode)
        {
            // Example: for "Error 0x2a6" the last "0x" is at index 6, so sDuns is "0x2a6" and the
            // lookup gives " [678][There is no answer.]". Exceptions from the lookup are caught
            // below rather than passed to the caller.
            try
            {
                // Everything from the last "0x" to the end is used as the key, so any trailing
                // text stops the match. When there is no "0x" at all, LastIndexOf gives -1 and
                // Substring throws; that exception is caught below.
                string sDuns = errorCode.Substring(errorCode.LastIndexOf("0x", StringComparison.Ordinal));

                // NameValueCollection keys are case-insensitive by default, so "0x2A6" and "0x2a6"
                // both match. Each access to Duns builds a new collection, so this check and the
                // return build it twice.
                if (Duns.Get(sDuns) != null)
                {
                    // A value with empty message brackets, such as the one for "0x2ea", is still
                    // non-null, so it is returned as " [746][]" and the decoded text shows only
                    // the number.
                    return Duns.Get(sDuns);
                }
            }
            catch (Exception e)
            {
                // The trace gets the original errorCode, null included, together with the full
                // exception text.
                Tracer.Trace(TraceLevel.Warning, typeof(RasHelper), "GetDunsErrorDecoded", new object[] { errorCode }, String.Format("Returned error: {0}", e), e);

                // A null errorCode fails with NullReferenceException and reaches here, so null is
                // returned instead of an empty string. A non-empty code falls through to
                // string.Empty.
                if (String.IsNullOrEmpty(errorCode))
                {
                    // An empty errorCode also reaches this point, because LastIndexOf gives -1 and
                    // Substring throws; the same empty string is then returned.
                    return errorCode;
                }
            }
            // Reached when the token is not a Duns key, such as a trailing "0x9999" or "0x2a6 "
            // with a space after it, and when a non-empty code with no "0x" made Substring throw.
            return string.Empty;
        }

        /// <summary>
        /// Order matters: the archive is cleared, then the old entry is deleted, then a fresh entry
        /// is created, and only then is it dialed. The dial always uses the newly written settings.
        /// </summary>
        private static bool ManageConnection(string rasConnectionName,
                                                                  string user,
                                                                  string password,
                                                                  string number,
                                                                  string modemRasName,
                                                                  string domain,
                                                                  int timeoutInMilliseconds)
        {
            // member serves only as a prefix for the trace messages; it has no effect on which
            // steps run.
            string member = "RasHelper.ManageConnection";

            // A timeout of zero or less skips the delay entirely.
            if (timeoutInMilliseconds > 0)
            {
                // The sleep is logged before it starts, so a gap of that length in the trace is
                // expected whenever a delay is set.
                Tracer.Trace(TraceLevel.Verbose, $"{member} - Sleeping {timeoutInMilliseconds} ms");

                // A value of 2000, for example, pauses this thread for two seconds before any
                // wrapper call. The entry is therefore deleted and rebuilt only after the delay.
                Thread.Sleep(timeoutInMilliseconds);
            }

            // ENTERING is logged after the delay, so its timestamp marks the start of the wrapper
            // work, not the moment the method was called.
            Tracer.Trace(TraceLevel.Verbose, member + " - ENTERING");

            // Filled by the out argument below. Any value that GetConnectionStatus itself returns
            // is discarded.
            int connectionStatus;

            // The status is only logged; it does not change which steps run.
            RasManagerWrap.GetConnectionStatus(rasConnectionName, out connectionStatus);

            // Casting to RASCONNSTATE prints the member name for a defined value, such as
            // RASCS_Connected for 8192. For an undefined value, enum formatting falls back to the
            // bare number.
            Tracer.Trace(TraceLevel.Verbose, $"{member} - ConnectionStatus: {connectionStatus} [{(RASCONNSTATE)connectionStatus}]");

            #region Operations

            #region Clear the archive
            // The archive is cleared before anything is created, so the enumeration near the end
            // of this method is read after this call's own CreateEntry.
            RasManagerWrap.ClearArchive();
            #endregion

            #region Delete old entry
            // Any result from DeleteEntry is discarded; the steps below run whatever it reports.
            RasManagerWrap.DeleteEntry(rasConnectionName);
            #endregion

            #region Search the device name
            // validModemName ends up either exactly equal to modemRasName or empty. No other
            // device from the list can be chosen here, unlike in ManageTestConnection.
            string validModemName = string.Empty;

            // The device list is read after the old entry is deleted and is used only for the name
            // check below.
            string[] savedDevicesName = RasManagerWrap.EnumDevices(true);

            // The modem is used only if its name exactly matches an enumerated device, compared
            // case-sensitively. Otherwise an empty device name is passed to CreateEntry.
            if (savedDevicesName.Any(s => s == modemRasName))
                validModemName = modemRasName;

            #endregion

            #region Create new entry
            // A failed CreateEntry is only logged. Dialing is still attempted afterwards.
            if (RasManagerWrap.CreateEntry(
                rasConnectionName,
                user,
                password,
                number,
                validModemName) == false)
            {
                // The error text is read right after the failure, before the dial in Connect can
                // replace the wrapper's last error.
                Tracer.Trace(TraceLevel.Warning, String.Concat(member, " - Create entry last error: ", RasManagerWrapGetLastExceptionError_Decoded()));
            }
            #endregion

            #region Get archived entry
            // The archived entries are read after CreateEntry. Only the first one is logged; the
            // rest are ignored.
            string[] archivedEntry = RasManagerWrap.EnumArchivedEntries();

            // When there is no archived entry, an empty name is logged.
            Tracer.Trace(TraceLevel.Verbose, member + " - archivedEntry[0]: <" + archivedEntry.FirstOrDefault() + ">");
            #endregion

            #region Dial up
            // The caller's domain is passed through to the dial, while ManageTestConnection passes
            // an empty string here. Connect may dial twice, but only on the first failure in the
            // process.
            bool connected = RasHelper.Connect(rasConnectionName, user, password, domain);

            // The exit trace is written only after Connect returns. An exception from any earlier
            // wrapper call skips it and leaves the method without a result.
            Tracer.Trace(TraceLevel.Verbose, member + "EXITING");
            #endregion
            #endregion

            // The returned flag comes from the dial alone. A failed CreateEntry shows up here only
            // if the dial that follows also fails.
            return connected;
        }

        /// <summary>
        /// Same steps as ManageConnection, but with a different device choice, an empty domain, and
        /// the dial result discarded.
        /// </summary>
        private static void ManageTestConnection(string rasConnectionName, int timeoutInMilliseconds, string user, string password, string number, string modemRasName)
        {
            // This trace prefix lets the test's messages be told apart from those of
            // ManageConnection, which follows the same steps.
            string member = "RasHelper.ManageTestConnection";

            // A timeout of zero or less starts the steps at once, the same rule as in
            // ManageConnection.
            if (timeoutInMilliseconds > 0)
            {
                // As in ManageConnection, the delay is announced before it begins, so the trace
                // shows when the wait started.
                Tracer.Trace(TraceLevel.Verbose, $"{member} - Sleeping {timeoutInMilliseconds} ms");

                // The delay runs before the status is read, so the status logged below is the one
                // after the wait. If RasTestConn took the lock, other locked callers wait through
                // this sleep as well.
                Thread.Sleep(timeoutInMilliseconds);
            }

            // From here on, the wrapper calls come in the same order as in ManageConnection, step
            // for step, except for how the device name is chosen.
            Tracer.Trace(TraceLevel.Verbose, member + " - ENTERING");

            // Filled by the out argument below and used only in the trace.
            int connectionStatus;

            // The status is read for the name as it stands before ClearArchive and DeleteEntry run
            // below.
            RasManagerWrap.GetConnectionStatus(rasConnectionName, out connectionStatus);

            // Undefined values, such as 19 or 4100, print as bare numbers inside the brackets
            // because they are not RASCONNSTATE members.
            Tracer.Trace(TraceLevel.Verbose, $"{member} - ConnectionStatus: {connectionStatus} [{(RASCONNSTATE)connectionStatus}]");

            #region Operations

            #region Clear the archive
            // Cleared before CreateEntry, so the archived entry logged later is read after this
            // method's own create step.
            RasManagerWrap.ClearArchive();
            #endregion

            #region Delete old entry
            // As in ManageConnection, any result from DeleteEntry is discarded and the steps
            // continue.
            RasManagerWrap.DeleteEntry(rasConnectionName);
            #endregion

            #region Create new entry
            // The devices are enumerated after the delete, and this list alone decides which
            // device name the new entry gets.
            string[] savedDevicesName = RasManagerWrap.EnumDevices(true);

            // The full list is logged before the choice below, so the trace shows which name came
            // first and was therefore used.
            Tracer.Trace(TraceLevel.Verbose, member + " - Enum devices before CreateEntry: " + StringHelper.Listing(savedDevicesName));

            // The first enumerated device wins. modemRasName is used only when no device is
            // enumerated, so the requested modem may be ignored.
            string modemNameToUse = savedDevicesName.Any() ? savedDevicesName[0] : modemRasName;

            // Example: with devices "A" and "B" and modemRasName "B", the entry is created with
            // "A"; with no devices at all, it is created with "B".
            if (RasManagerWrap.CreateEntry(
                rasConnectionName,
                user,
                password,
                number,
                modemNameToUse) == false)
            {
                // The failure is only logged, and the error text is read before Connect runs and
                // can replace it.
                Tracer.Trace(TraceLevel.Warning, String.Concat(member, " - Create entry last error: ", RasManagerWrapGetLastExceptionError_Decoded()));
            }
            #endregion

            #region Get archived entry
            // Only the first archived name is logged. An empty array gives null from
            // FirstOrDefault, which concatenates as nothing, so "<>" appears in the trace.
            string[] archivedEntry = RasManagerWrap.EnumArchivedEntries();

            // When there is no archived entry, an empty name is logged.
            Tracer.Trace(TraceLevel.Verbose, member + " - archivedEntry[0]: <" + archivedEntry.FirstOrDefault() + ">");
            #endregion

            #region Dial up
            // The empty domain goes to Connect, and its result is dropped, so a failed test shows
            // only in the trace. This call still uses the shared first-failure flag, so a failing
            // test can use up the one retry that a later RasConnection would otherwise have had.
            RasHelper.Connect(rasConnectionName, user, password, "");

            // Logged once Connect returns, whether the dial succeeded or not.
            Tracer.Trace(TraceLevel.Verbose, member + "EXITING");
            #endregion
            #endregion
        }

        /// <summary>
        /// Maps a lower-case hex key to a bracketed decimal code and message; "0x258" is 600, and
        /// the keys step by one from there. Each value starts with a space because it follows the
        /// code in the decoded text. Some entries have empty message brackets and decode to just
        /// the number.
        /// </summary>
        private static NameValueCollection Duns
        {
            // Each read of Duns runs this getter and returns a new collection, so changes a caller
            // makes to one returned collection never reach later reads.
            get
            {
                // The collection initializer calls Add for each pair. NameValueCollection.Add
                // appends to an existing key instead of replacing it, so a key repeated in this
                // table would make Get return both values joined by a comma. The keys run from
                // "0x258" for 600 up to "0x3bb" for 955.
                return new NameValueCollection
                {
                    {"0x258", " [600][An operation is pending.]"},
                    {"0x259", " [601][The port handle is invalid.]"},
                    {"0x25a", " [602][The port is already open.]"},
                    {"0x25b", " [603][Caller's buffer is too small.]"},
                    {"0x25c", " [604][Wrong information specified.]"},
                    {"0x25d", " [605][Cannot set port information.]"},
                    {"0x25e", " [606][The port is not connected.]"},
                    {"0x25f", " [607][The event is invalid.]"},
                    {"0x260", " [608][The device does not exist.]"},
                    {"0x261", " [609][The device type does not exist.]"},
                    {"0x262", " [610][The buffer is invalid.]"},
                    {"0x263", " [611][The route is not available.]"},
                    {"0x264", " [612][The route is not allocated.]"},
                    {"0x265", " [613][Invalid compression specified.]"},
                    {"0x266", " [614][Out of buffers.]"},
                    {"0x267", " [615][The port was not found.]"},
                    {"0x268", " [616][An asynchronous request is pending.]"},
                    {"0x269", " [617][The port or device is already disconnecting.]"},
                    {"0x26a", " [618][The port is not open.]"},
                    {"0x26b", " [619][The port is disconnected.]"},
                    {"0x26c", " [620][There are no endpoints.]"},
                    {"0x26d", " [621][Cannot open the phone book file.]"},
                    {"0x26e", " [622][Cannot load the phone book file.]"},
                    {"0x26f", " [623][Cannot find the phone book entry.]"},
                    {"0x270", " [624][Cannot write the phone book file.]"},
                    {"0x271", " [625][Invalid information found in the phone book.]"},
                    {"0x272", " [626][Cannot load a string.]"},
                    {"0x273", " [627][Cannot find key.]"},
                    {"0x274", " [628][The port was disconnected.]"},
                    {"0x275", " [629][The port was disconnected by the remote machine.]"},
                    {"0x276", " [630][The port was disconnected due to hardware failure.]"},
                    {"0x277", " [631][The port was disconnected by the user.]"},
                    {"0x278", " [632][The structure size is incorrect.]"},
                    {"0x279", " [633][The port is already in use or is not configured for Remote Access dialout.]"},
                    {"0x27a", " [634][Cannot register your computer on the remote network.]"},
                    {"0x27b", " [635][Unknown error.]"},
                    {"0x27c", " [636][The wrong device is attached to the port.]"},
                    {"0x27d", " [637][The string could not be converted.]"},
                    {"0x27e", " [638][The request has timed out.]"},
                    {"0x27f", " [639][No asynchronous net available.]"},
                    {"0x280", " [640][A NetBIOS error has occurred.]"},
                    {"0x281", " [641][The server cannot allocate NetBIOS resources needed to support the client.]"},
                    {"0x282", " [642][One of your NetBIOS names is already registered on the remote network.]"},
                    {"0x283", " [643][A network adapter at the server failed.]"},
                    {"0x284", " [644][You will not receive network message popups.]"},
                    {"0x285", " [645][Internal authentication error.]"},
                    {"0x286", " [646][The account is not permitted to log on at this time of day.]"},
                    {"0x287", " [647][The account is disabled.]"},
                    {"0x288", " [648][The password has expired.]"},
                    {"0x289", " [649][The account does not have Remote Access permission.]"},
                    {"0x28a", " [650][The Remote Access server is not responding.]"},
                    {"0x28b", " [651][Your modem (or other connecting device) has reported an error.]"},
                    {"0x28c", " [652][Unrecognized response from the device.]"},
                    {"0x28d", " [653][A macro required by the device was not found in the device .INF file section.]"},
                    {"0x28e", " [654][A command or response in the device .INF file section refers to an undefined macro]"},
                    {"0x28f", " [655][The <message> macro was not found in the device .INF file section.]"},
                    {"0x290", " [656][The <defaultoff> macro in the device .INF file section contains an undefined macro]"},
                    {"0x291", " [657][The device .INF file could not be opened.]"},
                    {"0x292", " [658][The device name in the device .INF or media .INI file is too long.]"},
                    {"0x293", " [659][The media .INI file refers to an unknown device name.]"},
                    {"0x294", " [660][The device .INF file contains no responses for the command.]"},
                    {"0x295", " [661][The device .INF file is missing a command.]"},
                    {"0x296", " [662][Attempted to set a macro not listed in device .INF file section.]"},
                    {"0x297", " [663][The media .INI file refers to an unknown device type.]"},
                    {"0x298", " [664][Cannot allocate memory.]"},
                    {"0x299", " [665][The port is not configured for Remote Access.]"},
                    {"0x29a", " [666][Your modem (or other connecting device) is not functioning.]"},
                    {"0x29b", " [667][Cannot read the media .INI file.]"},
                    {"0x29c", " [668][The connection dropped.]"},
                    {"0x29d", " [669][The usage parameter in the media .INI file is invalid.]"},
                    {"0x29e", " [670][Cannot read the section name from the media .INI file.]"},
                    {"0x29f", " [671][Cannot read the device type from the media .INI file.]"},
                    {"0x2a0", " [672][Cannot read the device name from the media .INI file.]"},
                    {"0x2a1", " [673][Cannot read the usage from the media .INI file.]"},
                    {"0x2a2", " [674][Cannot read the maximum connection BPS rate from the media .INI file.]"},
                    {"0x2a3", " [675][Cannot read the maximum carrier BPS rate from the media .INI file.]"},
                    {"0x2a4", " [676][The line is busy.]"},
                    {"0x2a5", " [677][A person answered instead of a modem.]"},
                    {"0x2a6", " [678][There is no answer.]"},
                    {"0x2a7", " [679][Cannot detect carrier.]"},
                    {"0x2a8", " [680][There is no dial tone.]"},
                    {"0x2a9", " [681][General error reported by device.]"},
                    {"0x2aa", " [682][ERROR WRITING SECTIONNAME]"},
                    {"0x2ab", " [683][ERROR WRITING DEVICETYPE]"},
                    {"0x2ac", " [684][ERROR WRITING DEVICENAME]"},
                    {"0x2ad", " [685][ERROR WRITING MAXCONNECTBPS]"},
                    {"0x2ae", " [686][ERROR WRITING MAXCARRIERBPS]"},
                    {"0x2af", " [687][ERROR WRITING USAGE]"},
                    {"0x2b0", " [688][ERROR WRITING DEFAULTOFF]"},
                    {"0x2b1", " [689][ERROR READING DEFAULTOFF]"},
                    {"0x2b2", " [690][ERROR EMPTY INI FILE]"},
                    {"0x2b3", " [691][Access denied because username and/or password is invalid on the domain.]"},
                    {"0x2b4", " [692][Hardware failure in port or attached device.]"},
                    {"0x2b5", " [693][ERROR NOT BINARY MACRO]"},
                    {"0x2b6", " [694][ERROR DCB NOT FOUND]"},
                    {"0x2b7", " [695][ERROR STATE MACHINES NOT STARTED]"},
                    {"0x2b8", " [696][ERROR STATE MACHINES ALREADY STARTED]"},
                    {"0x2b9", " [697][ERROR PARTIAL RESPONSE LOOPING]"},
                    {"0x2ba", " [698][A response keyname in the device .INF file is not in the expected format.]"},
                    {"0x2bb", " [699][The device response caused buffer overflow.]"},
                    {"0x2bc", " [700][The expanded command in the device .INF file is too long.]"},
                    {"0x2bd", " [701][The device moved to a BPS rate not supported by the COM driver.]"},
                    {"0x2be", " [702][Device response received when none expected.]"},
                    {"0x2bf", " [703][ERROR INTERACTIVE MODE]"},
                    {"0x2c0", " [704][ERROR BAD CALLBACK NUMBER]"},
                    {"0x2c1", " [705][ERROR INVALID AUTH STATE]"},
                    {"0x2c2", " [706][ERROR WRITING INITBPS]"},
                    {"0x2c3", " [707][X.25 diagnostic indication.]"},
                    {"0x2c4", " [708][The account has expired.]"},
                    {"0x2c5", " [709][Error changing password on domain.]"},
                    {"0x2c6", " [710][Serial overrun errors were detected while communicating with your modem.]"},
                    {"0x2c7", " [711][RasMan initialization failure. Check the event log.]"},
                    {"0x2c8", " [712][Biplex port is initializing. Wait a few seconds and redial.]"},
                    {"0x2c9", " [713][No active ISDN lines are available.]"},
                    {"0x2ca", " [714][Not enough ISDN channels are available to make the call.]"},
                    {"0x2cb", " [715][Too many errors occurred because of poor phone line quality.]"},
                    {"0x2cc", " [716][The Remote Access IP configuration is unusable.]"},
                    {"0x2cd", " [717][No IP addresses are available in the static pool of Remote Access IP addresses.]"},
                    {"0x2ce", " [718][PPP timeout.]"},
                    {"0x2cf", " [719][PPP terminated by remote machine.]"},
                    {"0x2d0", " [720][No PPP control protocols configured.]"},
                    {"0x2d1", " [721][Remote PPP peer is not responding.]"},
                    {"0x2d2", " [722][The PPP packet is invalid.]"},
                    {"0x2d3", " [723][The phone number, including prefix and suffix, is too long.]"},
                    {"0x2d4", " [724][The IPX protocol cannot dial-out on the port because the computer is an IPX router.]"},
                    {"0x2d5", " [725][The IPX protocol cannot dial-in on the port because the IPX router is not installed.]"},
                    {"0x2d6", " [726][The IPX protocol cannot be used for dial-out on more than one port at a time.]"},
                    {"0x2d7", " [727][Cannot access TCPCFG.DLL.]"},
                    {"0x2d8", " [728][Cannot find an IP adapter bound to Remote Access.]"},
                    {"0x2d9", " [729][SLIP cannot be used unless the IP protocol is installed.]"},
                    {"0x2da", " [730][Computer registration is not complete.]"},
                    {"0x2db", " [731][The protocol is not configured.]"},
                    {"0x2dc", " [732][The PPP negotiation is not converging.]"},
                    {"0x2dd", " [733][The PPP control protocol for this network protocol is not available on the server.]"},
                    {"0x2de", " [734][The PPP link control protocol terminated.]"},
                    {"0x2df", " [735][The requested address was rejected by the server.]"},
                    {"0x2e0", " [736][The remote computer terminated the control protocol.]"},
                    {"0x2e1", " [737][Loopback detected.]"},
                    {"0x2e2", " [738][The server did not assign an address.]"},
                    {"0x2e3", " [739][The remote server cannot use the Windows NT encrypted password.]"},
                    {"0x2e4", " [740][The TAPI devices configured for Remote Access failed to initialize or were not installed correctly.]"},
                    {"0x2e5", " [741][The local computer does not support encryption.]"},
                    {"0x2e6", " [742][The remote server does not support encryption.]"},
                    {"0x2e7", " [743][The remote server requires encryption.]"},
                    {"0x2e8", " [744][Cannot use the IPX net number assigned by the remote server. Check the event log.]"},
                    {"0x2e9", " [745][An essential file is missing. Re-install Dial-Up Networking]"},
                    {"0x2ea", " [746][]"},
                    {"0x2eb", " [747][]"},
                    {"0x2ec", " [748][]"},
                    {"0x2ed", " [749][]"},
                    {"0x2ee", " [750][]"},
                    {"0x2ef", " [751][The callback number contains an invalid character. Only the following characters are allowed: 0 to 9, T, P, W, (,), -, @, and space.]"},
                    {"0x2f0", " [752][A syntax error was encountered while processing a script.]"},
                    {"0x2f1", " [753][The connection could not be disconnected because it was created by the multi-protocol router.]"},
                    {"0x2f2", " [754][The system could not find the multi-link bundle.]"},
                    {"0x2f3", " [755][The system cannot perform automated dial because this entry has a custom dialer. specified.]"},
                    {"0x2f4", " [756][This connection is already being dialed.]"},
                    {"0x2f5", " [757][Remote access services could not be started automatically. Additional information is provided in the event log.]"},
                    {"0x2f6", " [758][Internet connection sharing is already enabled on the connection.]"},
                    {"0x2f7", " [759][]"},
                    {"0x2f8", " [760][An error occurred while routing capabilities were being enabled.]"},
                    {"0x2f9", " [761][An error occurred while Internet connection sharing was being enabled for the connection.]"},
                    {"0x2fa", " [762][]"},
                    {"0x2fb", " [763][Internet connection sharing cannot be enabled. There are two or more LAN connections in addition to the connection to be shared.]"},
                    {"0x2fc", " [764][No smart card reader is installed.]"},
                    {"0x2fd", " [765][Internet connection sharing cannot be enabled. A LAN connection is already configured with the IP address required for automatic IP addressing.]"},
                    {"0x2fe", " [766][The system could not find any certificate.]"},
                    {"0x2ff", " [767][Internet connection sharing cannot be enabled. The LAN connection selected on the private network has more than one IP address configured. Reconfigure the LAN connection with a single IP address before enabling Internet connection sharing.]"},
                    {"0x300", " [768][The connection attempt failed because of failure to encrypt data.]"},
                    {"0x301", " [769][The specified destination is not reachable.]"},
                    {"0x302", " [770][The remote machine rejected the connection attempt.]"},
                    {"0x303", " [771][The connection attempt failed because the network is busy.]"},
                    {"0x304", " [772][The remote computer's network hardware is incompatible with the type of call requested.]"},
                    {"0x305", " [773][The connection attempt failed because the destination number has changed.]"},
                    {"0x306", " [774][The connection attempt failed because of a temporary failure. Try connecting again.]"},
                    {"0x307", " [775][The call was blocked by the remote computer.]"},
                    {"0x308", " [776][The call could not be connected because the destination has invoked the Do Not Disturb feature.]"},
                    {"0x309", " [777][The connection attempt failed because the modem (or other connecting device) on the remote computer is out of order.]"},
                    {"0x30a", " [778][It was not possible to verify the identity of the server.]"},
                    {"0x30b", " [779][To dial out using this connection, you must use a smart card.]"},
                    {"0x30c", " [780][An attempted function is not valid for this connection.]"},
                    {"0x30d", " [781][The encryption attempt failed because no valid certificate was found.]"},
                    {"0x30e", " [782][Network Address Translation (NAT) is currently installed as a routing protocol, and must be removed before enabling Internet Connection Sharing.]"},
                    {"0x30f", " [783][Internet Connection Sharing cannot be enabled. The LAN connection selected as the private network is either not present, or is disconnected from the network. Please ensure that the LAN adapter is connected before enabling Internet Connection Sharing.]"},
                    {"0x310", " [784][You cannot dial using this connection at logon time, because it is configured to use a user name different than the one on the smart card. If you want to use it at logon time, you must configure it to use the user name on the smart card.]"},
                    {"0x311", " [785][You cannot dial using this connection at logon time, because it is not configured to use a smart card. If you want to use it at logon time, you must edit the properties of this connection so that it uses a smart card.]"},
                    {"0x312", " [786][The L2TP connection attempt failed because there is no valid machine certificate on your computer for security authentication.]"},
                    {"0x313", " [787][The L2TP connection attempt failed because the security layer could not authenticate the remote computer.]"},
                    {"0x314", " [788][The L2TP connection attempt failed because the security layer could not negotiate compatible parameters with the remote computer.]"},
                    {"0x315", " [789][The L2TP connection attempt failed because the security layer encountered a processing error during initial negotiations with the remote computer.]"},
                    {"0x316", " [790][The L2TP connection attempt failed because certificate validation on the remote computer failed.]"},
                    {"0x317", " [791][The L2TP connection attempt failed because security policy for the connection was not found.]"},
                    {"0x318", " [792][The L2TP Connection Attempt failed because security negotiation timed out.]"},
                    {"0x319", " [793][The L2TP connection attempt failed because an error occurred while negotiating security.]"},
                    {"0x31a", " [794][The Framed Protocol RADIUS attribute for this user is not PPP.]"},
                    {"0x31b", " [795][The Tunnel Type RADIUS attribute for this user is not correct.]"},
                    {"0x31c", " [796][The Service Type RADIUS attribute for this user is neither Framed nor Callback Framed.]"},
                    {"0x31d", " [797][The modem could not be found.]"},
                    {"0x31e", " [798][A certificate could not be found that can be used with this Extensible Authentication Protocol.]"},
                    {"0x31f", " [799][Internet Connection Sharing (ICS) cannot be enabled due to an IP address conflict on the network. ICS requires the host be configured to use 192.168.0.1. Please ensure that no other client on the network is configured to use 192.168.0.1.]"},
                    {"0x320", " [800][Unable to establish the VPN connection. The VPN server may be un-reachable, or security parameters may not be configured properly for this connection.]"},
                    {"0x321", " [801][This connection is configured to validate the identity of the access server, but Windows cannot verify the digital certificate sent by the server.]"},
                    {"0x322", " [802][The card supplied was not recognized. Please check that the card is inserted correctly, and fits tightly.]"},
                    {"0x323", " [803][The PEAP configuration stored in the session cookie does not match the current session configuration.]"},
                    {"0x324", " [804][The PEAP identity stored in the session cookie does not match the current identity.]"},
                    {"0x325", " [805][You cannot dial using this connection at logon time, because it is configured to use logged on user's credentials.]"},
                    {"0x326", " [806][A connection between your computer and the VPN server has been started, but the VPN connection cannot be completed. The most common cause for this is that at least one Internet device (for example, a firewall or a router) between your computer and the VPN server is not configured to allow Generic Routing Encapsulation (GRE) protocol packets. If the problem persists, contact your network administrator or Internet service provider.]"},
                    {"0x327", " [807][The network connection between your computer and the VPN server was interrupted. This can be caused by a problem in the VPN transmission and is commonly the result of internet latency or simply that your VPN server has reached capacity. Please try to reconnect to the VPN server. If this problem persists, contact the VPN administrator and analyze quality of network connectivity.]"},
                    {"0x328", " [808][The network connection between your computer and the VPN server could not be established because the remote server refused the connection. This is typically caused by a mismatch between the server's configuration and your connection settings. Please contact the remote server's Administrator to verify the server configuration and your connection settings.]"},
                    {"0x329", " [809][The network connection between your computer and the VPN server could not be established because the remote server is not responding. This could be because one of the network devices (e.g., firewalls, NAT, routers, etc.) between your computer and the remote server is not configured to allow VPN connections. Please contact your Administrator or your service provider to determine which device may be causing the problem.]"},
                    {"0x32a", " [810][A network connection between your computer and the VPN server was started, but the VPN connection was not completed. This is typically caused by the use of an incorrect or expired certificate for authentication between the client and the server. Please contact your Administrator to ensure that the certificate being used for authentication is valid.]"},
                    {"0x32b", " [811][The network connection between your computer and the VPN server could not be established because the remote server is not responding. This is typically caused by a pre-shared key problem between the client and server. A pre-shared key is used to guarantee you are who you say you are in an IP Security (IPSec) communication cycle. Please get the assistance of your administrator to determine where the pre-shared key problem is originating.]"},
                    {"0x32c", " [812][The connection was prevented because of a policy configured on your RAS/VPN server. Specifically, the authentication method used by the server to verify your username and password may not match the authentication method configured in your connection profile. Please contact the Administrator of the RAS server and notify them of this error.]"},
                    {"0x32d", " [813][You have attempted to establish a second broadband connection while a previous broadband connection is already established using the same device or port. Please disconnect the earlier connection and then re-establish the connection.]"},
                    {"0x32e", " [814][The underlying Ethernet connectivity required for the broadband connection was not found. Please install and enable the Ethernet adapter on your computer via the Network Connections folder before attempting this connection.]"},
                    {"0x32f", " [815][Failed to connect. Line is busy (for DSL the line isn't really busy, but the DSL server has a problem) || Remote Computer did not respond (there is a connectivity error) || Username or Password Error (the username and/or password specified for the DSL connection is incorrect or not recognized by the DSL server) || Destination Host Unreachable (networking or network card error)]"},
                    {"0x330", " [816][A feature or setting you have tried to enable is no longer supported by the remote access service.]"},
                    {"0x331", " [817][Cannot delete a connection while it is connected.]"},
                    {"0x332", " [818][The Network Access Protection (NAP) enforcement client could not create system resources for remote access connections. Some network services or resources might not be available. If the problem persists, disconnect and retry the remote access connection or contact the administrator for the remote access server.]"},
                    {"0x333", " [819][The Network Access Protection Agent (NAP Agent) service has been disabled or is not installed on this computer. Some network services or resources might not be available. If the problem persists, disconnect and retry the remote access connection or contact the administrator for the remote access server.]"},
                    {"0x334", " [820][The Network Access Protection (NAP) enforcement client failed to register with the Network Access Protection Agent (NAP Agent) service. Some network services or resources might not be available. If the problem persists, disconnect and retry the remote access connection or contact the administrator for the remote access server.]"},
                    {"0x335", " [821][The Network Access Protection (NAP) enforcement client was unable to process the request because the remote access connection does not exist. Retry the remote access connection. If the problem persists, make sure that you can connect to the Internet, and then contact the administrator for the remote access server.]"},
                    {"0x336", " [822][The Network Access Protection (NAP) enforcement client did not respond. Some network services or resources might not be available. If the problem persists, disconnect and retry the remote access connection or contact the administrator for the remote access server.]"},
                    {"0x337", " [823][Received Crypto-Binding TLV is invalid.]"},
                    {"0x338", " [824][Crypto-Binding TLV is not received.]"},
                    {"0x339", " [825][Point-to-Point Tunnelling Protocol (PPTP) is incompatible with IPv6. Change the type of virtual private network to Layer Two Tunnelling Protocol (L2TP)]"},
                    {"0x33a", " [826][EAPTLS validation of the cached credentials failed. Please discard cached credentials.]"},
                    {"0x33b", " [827][The L2TP/IPsec connection cannot be completed because the IKE and AuthIP IPSec Keying Modules service and/or the Base Filtering Engine service is not running. These services are required to establish an L2TP/IPSec connection. Please ensure that these services have been started before dialling the connection]"},
                    {"0x33c", " [828][]"},
                    {"0x33d", " [829][]"},
                    {"0x33e", " [830][]"},
                    {"0x33f", " [831][]"},
                    {"0x340", " [832][]"},
                    {"0x341", " [833][]"},
                    {"0x342", " [834][]"},
                    {"0x343", " [835][]"},
                    {"0x344", " [836][]"},
                    {"0x345", " [837][]"},
                    {"0x346", " [838][]"},
                    {"0x347", " [839][]"},
                    {"0x348", " [840][]"},
                    {"0x349", " [841][]"},
                    {"0x34a", " [842][]"},
                    {"0x34b", " [843][]"},
                    {"0x34c", " [844][]"},
                    {"0x34d", " [845][]"},
                    {"0x34e", " [846][]"},
                    {"0x34f", " [847][]"},
                    {"0x350", " [848][]"},
                    {"0x351", " [849][]"},
                    {"0x352", " [850][]"},
                    {"0x353", " [851][]"},
                    {"0x354", " [852][]"},
                    {"0x355", " [853][]"},
                    {"0x356", " [854][]"},
                    {"0x357", " [855][]"},
                    {"0x358", " [856][]"},
                    {"0x359", " [857][]"},
                    {"0x35a", " [858][]"},
                    {"0x35b", " [859][]"},
                    {"0x35c", " [860][]"},
                    {"0x35d", " [861][]"},
                    {"0x35e", " [862][]"},
                    {"0x35f", " [863][]"},
                    {"0x360", " [864][]"},
                    {"0x361", " [865][]"},
                    {"0x362", " [866][]"},
                    {"0x363", " [867][]"},
                    {"0x364", " [868][]"},
                    {"0x365", " [869][]"},
                    {"0x366", " [870][]"},
                    {"0x367", " [871][]"},
                    {"0x368", " [872][]"},
                    {"0x369", " [873][]"},
                    {"0x36a", " [874][]"},
                    {"0x36b", " [875][]"},
                    {"0x36c", " [876][]"},
                    {"0x36d", " [877][]"},
                    {"0x36e", " [878][]"},
                    {"0x36f", " [879][]"},
                    {"0x370", " [880][]"},
                    {"0x371", " [881][]"},
                    {"0x372", " [882][]"},
                    {"0x373", " [883][]"},
                    {"0x374", " [884][]"},
                    {"0x375", " [885][]"},
                    {"0x376", " [886][]"},
                    {"0x377", " [887][]"},
                    {"0x378", " [888][]"},
                    {"0x379", " [889][]"},
                    {"0x37a", " [890][]"},
                    {"0x37b", " [891][]"},
                    {"0x37c", " [892][]"},
                    {"0x37d", " [893][]"},
                    {"0x37e", " [894][]"},
                    {"0x37f", " [895][]"},
                    {"0x380", " [896][]"},
                    {"0x381", " [897][]"},
                    {"0x382", " [898][]"},
                    {"0x383", " [899][]"},
                    {"0x384", " [900][The router is not running.]"},
                    {"0x385", " [901][The interface is already connected.]"},
                    {"0x386", " [902][The specified protocol identifier is not known to the router.]"},
                    {"0x387", " [903][The Demand-dial Interface Manager is not running.]"},
                    {"0x388", " [904][An interface with this name is already registered with the router.]"},
                    {"0x389", " [905][An interface with this name is not registered with the router.]"},
                    {"0x38a", " [906][The interface is not connected.]"},
                    {"0x38b", " [907][The specified protocol is stopping.]"},
                    {"0x38c", " [908][The interface is connected and hence cannot be deleted.]"},
                    {"0x38d", " [909][The interface credentials have not been set.]"},
                    {"0x38e", " [910][This interface is already in the process of connecting.]"},
                    {"0x38f", " [911][An update of routing information on this interface is already in progress.]"},
                    {"0x390", " [912][The interface configuration in invalid. There is already another interface that is connected to the same interface on the remote router.]"},
                    {"0x391", " [913][A Remote Access Client attempted to connect over a port that was reserved for Routers only.]"},
                    {"0x392", " [914][A Demand Dial Router attempted to connect over a port that was reserved for Remote Access Clients only.]"},
                    {"0x393", " [915][The client interface with this name already exists and is currently connected.]"},
                    {"0x394", " [916][The interface is in a disabled state.]"},
                    {"0x395", " [917][The authentication protocol was rejected by the remote peer.]"},
                    {"0x396", " [918][There are no authentication protocols available for use.]"},
                    {"0x397", " [919][The remote computer refused to be authenticated using the configured authentication protocol. The line has been disconnected.]"},
                    {"0x398", " [920][The remote account does not have Remote Access permission.]"},
                    {"0x399", " [921][The remote account has expired.]"},
                    {"0x39a", " [922][The remote account is disabled.]"},
                    {"0x39b", " [923][The remote account is not permitted to logon at this time of day.]"},
                    {"0x39c", " [924][Access was denied to the remote peer because username and/or password is invalid on the domain.]"},
                    {"0x39d", " [925][There are no routing enabled ports available for use by this demand dial interface.]"},
                    {"0x39e", " [926][The port has been disconnected due to inactivity.]"},
                    {"0x39f", " [927][The interface is not reachable at this time.]"},
                    {"0x3a0", " [928][The Demand Dial service is in a paused state.]"},
                    {"0x3a1", " [929][The interface has been disconnected by the administrator.]"},
                    {"0x3a2", " [930][The authentication server did not respond to authentication requests in a timely fashion.]"},
                    {"0x3a3", " [931][The maximum number of ports allowed for use in the multilinked connection has been reached.]"},
                    {"0x3a4", " [932][The connection time limit for the user has been reached.]"},
                    {"0x3a5", " [933][The maximum limit on the number of LAN interfaces supported has been reached.]"},
                    {"0x3a6", " [934][The maximum limit on the number of Demand Dial interfaces supported has been reached.]"},
                    {"0x3a7", " [935][The maximum limit on the number of Remote Access clients supported has been reached.]"},
                    {"0x3a8", " [936][The port has been disconnected due to the BAP policy.]"},
                    {"0x3a9", " [937][Because another connection of your type is in use, the incoming connection cannot accept your connection request.]"},
                    {"0x3aa", " [938][No RADIUS servers were located on the network.]"},
                    {"0x3ab", " [939][An invalid response was received from the RADIUS authentication server. Make sure that the case sensitive secret password for the RADIUS server is set correctly.]"},
                    {"0x3ac", " [940][You do not have permission to connect at this time.]"},
                    {"0x3ad", " [941][You do not have permission to connect using the current device type.]"},
                    {"0x3ae", " [942][You do not have permission to connect using the selected authentication protocol.]"},
                    {"0x3af", " [943][BAP is required for this user.]"},
                    {"0x3b0", " [944][The interface is not allowed to connect at this time.]"},
                    {"0x3b1", " [945][The saved router configuration is incompatible with the current router.]"},
                    {"0x3b2", " [946][RemoteAccess has detected older format user accounts that will not be migrated automatically. To migrate these manually, run XXXX.]"},
                    {"0x3b3", " [947][]"},
                    {"0x3b4", " [948][The transport is already installed with the router.]"},
                    {"0x3b5", " [949][Received invalid signature length in packet from RADIUS server.]"},
                    {"0x3b6", " [950][Received invalid signature in packet from RADIUS server.]"},
                    {"0x3b7", " [951][Did not receive signature along with EAPMessage from RADIUS server.]"},
                    {"0x3b8", " [952][Received packet with invalid length or Id from RADIUS server.]"},
                    {"0x3b9", " [953][Received packet with attribute with invalid length from RADIUS server.]"},
                    {"0x3ba", " [954][Received invalid packet from RADIUS server.]"},
                    {"0x3bb", " [955][Authenticator does not match in packet from RADIUS server.]"}
                };
            }
        }
        #endregion

    }
}
