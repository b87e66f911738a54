/*
 * Drives the modem link through named dial-up entries. The status is queried only for an entry
 * found among the enumerated entries, and the link counts as connected when the reported code
 * equals _connectedStatus. Connecting dials the entry with the stored user, password and number or
 * APN; on failure the code logs the archived entries and disconnects the entry. Disconnecting
 * succeeds only if the entry closes and its adapter is no longer found.
 */
using System.Linq;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Connections
{
    public class RasConnection : ModemConnection
    {
        protected override bool GetConnectionStatus()
        {
            // An entry that is missing is reported as disconnected without querying its status.
            if(!RasManagerWrap.EnumEntries().Any(entry => entry == EntryName))
            {
                return false;
            }

            int connectionStatus;
            RasManagerWrap.GetConnectionStatus(EntryName, out connectionStatus);

            return connectionStatus == _connectedStatus;
        }

        protected override bool SpecializedConnect()
        {
            var connection = RasHelper.RasConnection(EntryName, User, Password, PhoneOrAPN, IpName, string.Empty, false, 1000);

            if (connection) return true;

            var errorMessage = "Failed connection. EntryName : [" + EntryName + "] vs. "
                               + RasManagerWrap.EnumArchivedEntries().Listing()
                               + "\nUser : [" + User + "]\n"
                               + string.Format("Modem : [{0}]", Modem.Compatibility);
            LogError(errorMessage);

            // The entry is disconnected after a failed dial, and the decoded last error is logged
            // whatever that call returns.
            RasManagerWrap.DisconnectEntry(EntryName);
            LogError("SpecializedConnect RasManagerWrap.DisconnectEntry return error: " + RasHelper.RasManagerWrapGetLastExceptionError_Decoded());
            return false;
        }

        protected override bool SpecializedDisconnect()
        {
            Tracer.Trace(TraceScope.InformationLow, "Closing RasConn : " + EntryName);

            if (RasManagerWrap.DisconnectEntry(EntryName))
            {
                // An adapter that is still present makes the disconnection fail, so
                // ModemConnection keeps the modem registered as in use.
                if (GetAdapter() == null)
                    return true;
                LogError("Adapter still present after disconnection, Closing RasConn : " + EntryName);
                return false;
            }
            LogError("Failed to Wrap a Disconnection, Closing RasConn : " + EntryName + "\nLast error: " + RasHelper.RasManagerWrapGetLastExceptionError_Decoded());
            return false;
        }

        private readonly int _connectedStatus = 0x2000;
    }
}
