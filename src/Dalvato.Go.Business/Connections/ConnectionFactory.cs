using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants;
using Dalvato.Go.Routing.Common;
using Dalvato.Go.Routing.Common.ATModems;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// Manages all dialup connections
    /// </summary>
    public static class ConnectionFactory
    {
        #region Constants & Destinctions

        /// <summary>
        /// Default dialing number used for GPRS dial-up connections
        /// </summary>
        const string GprsDefaultDialingNumber = "*99***1#";

        #endregion

        #region Static Fields

        /// <summary>
        /// A Dictionary to store all the connections
        /// </summary>
        static readonly Dictionary<int, ConnectionCore> ConnectionsArchive;

        /// <summary>
        /// A table contaning Pairs association a <see cref="MediumCompatibility"/>
        /// and a method <see cref="DefaultConnectionAdder"/>. Their role
        /// is described in their type comment.
        /// </summary>
        static readonly Pair<MediumCompatibility, DefaultConnectionAdder>[] DefaultConnectionDelegates =
            new[]
        {
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.NativeEthernet, AddDefaultEthernetConnection),
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.SMS, AddDefaultModemConnection),
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.PhoneGSM, AddDefaultModemConnection),
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.PhonePSTN, AddDefaultModemConnection),
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.DialUpGSM, AddGsmDialUpConnection),
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.DialUpPSTN, AddPstnDialUpConnection),
            new Pair<MediumCompatibility, DefaultConnectionAdder>(MediumCompatibility.GPRS, AddGprsDialUpConnection)
        };

        /// <summary>
        /// A thread that dequeues connection requests and
        /// informs the caller that the connection is available if its user-defined
        /// timeout is not reached.
        /// It is started by the static constructor.
        /// </summary>
        static readonly Thread DequeueRequestsThread;

        /// <summary>
        /// A Queue that can be accessed only if a <see cref="Synchronization"/> 's monitor
        /// was acquired. Contains all the requests enqueued by the system.
        /// </summary>
        static readonly Queue<ConnectionFactoryRequest> EnqueuedConnectionRequests = new Queue<ConnectionFactoryRequest>();

        /// <summary>
        /// Contains all the mediums whose connection state is not optimal.
        /// </summary>
        internal static readonly Dictionary<Medium, ModemConnection> ModemsInUse = new Dictionary<Medium, ModemConnection>();

        /// <summary>
        /// The object used to synchronize <see cref="DequeueRequestsThread"/>
        /// and the threads that enqueue connection requests.
        /// </summary>
        static readonly object Synchronization = new object();

        /// <summary>
        /// Caches the last read FieldStrength value for the modem dedicated to
        /// outgoing GSM SMS.
        /// </summary>
        static int? _cachedSmsModemFieldStrength;

        /// <summary>
        /// Stores the next time to update the Field Strength
        /// </summary>
        static DateTime _nextCacheUpdate = DateTime.MinValue;

        /// <summary>
        /// Cache of the computed timeout on enqueued connection requests
        /// </summary>
        static int? _unlockerTimeout;

        #endregion

        #region public methods

        /// <summary>
        /// Create a new connection
        /// </summary>
        /// <param name="id">The newly created connection id</param>
        /// <param name="user">User's name</param>
        /// <param name="password">User's password</param>
        /// <param name="phoneOrApn">User's IP address (in case of static connection),
        /// User's phone number or User's Apn</param>
        /// <param name="medium">The Ethernet or Modem selected</param>
        /// <returns>true if the connection has been created, otherwise false</returns>
        public static bool AddConnection(int id, string user, string password, string phoneOrApn, Medium medium)
        {
            // A duplicate id leaves the archive unchanged and creates no entry.
            if (ConnectionsArchive.ContainsKey(id))
            {
                return false;
            }

            string name = GetName(id);
            ConnectionCore connection;

            switch (medium.Compatibility)
            {
                case MediumCompatibility.NativeEthernet:
                    connection = GetEthernetConnection(medium);
                    break;
                case MediumCompatibility.DialUpPSTN:
                case MediumCompatibility.DialUpGSM:
                case MediumCompatibility.GPRS:
                    connection = GetModemPppOverEthernetConnection(name, user, password, phoneOrApn, medium);
                    break;
                case MediumCompatibility.SMS:
                case MediumCompatibility.PhonePSTN:
                case MediumCompatibility.PhoneGSM:
                    connection = GetSimpleAtConnection(medium);
                    break;
                default:
                    // Any compatibility outside the listed cases throws instead of returning
                    // false.
                    throw new Exception("Missing medium compatibility in Add Connection");
            }
            // Null means the medium's runtime type did not match its declared compatibility, or
            // the RAS entry could not be created.
            if (connection == null)
            {
                return false;
            }

            // Fields are filled and the connection archived only after creation succeeded, so a
            // failure leaves no partial entry.
            connection.Id = id;
            connection.EntryName = name;
            connection.User = user;
            connection.Password = password;
            connection.PhoneOrAPN = phoneOrApn;
            connection.Medium = medium;
            ConnectionsArchive.Add(id, connection);
            Tracer.Trace(TraceLevel.Notice, string.Format("Connection created. Id: {0}, Name: {1}, Media: {2}.", id, name, medium.Compatibility));
            return true;
        }

        /// <summary>
        /// Close all connections.
        /// </summary>
        public static void CloseAllConnections(bool includeUnhandledRas)
        {
            // Each connection is disconnected but kept in the archive, so its id stays in use.
            foreach (ConnectionCore connection in from pair in ConnectionsArchive select pair.Value)
            {
                connection.Disconnect(false);
            }

            if (includeUnhandledRas)
            {
                CloseAllUnhandledRasConnections();
            }
        }

        /// <summary>
        /// Retrieves all connections supporting media intersecting with the supplied compatibilities 
        /// based on the recipients.
        /// </summary>
        /// <param name="router"></param>
        /// <param name="recipients"></param>
        /// <returns></returns>
        public static IConnection[] GetConnection(Router router, string recipients)
        {
            return GetConnection(router.RequiredMediumCompatibility(recipients));
        }

        /// <summary>
        /// Retrieves all connections supporting media intersecting with the supplied compatibilities 
        /// </summary>
        /// <param name="compatibilities">The minimum media compatibilities required to retrieve the connection</param>
        /// <returns></returns>
        public static IConnection[] GetConnection(MediumCompatibility[] compatibilities)
        {
            if (!GenericSettings.UseQueueInConnectionFactory)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Debug, TraceScopes.Routers), "Retrieving connection for " + compatibilities.Listing() + " ...");

                IConnection[] connections;
                // The lock serializes synchronous lookups with each other and with queue access,
                // since the default-connection computation mutates shared state.
                lock (Synchronization)
                {
                    connections = GetConnectionSyncWay(compatibilities);
                    string computedConnections = connections == null ? "<NULL>" : connections.Listing();
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Notice, TraceScopes.Routers),
                        "Connections retrieved for " + compatibilities.Listing() + ": " + computedConnections);
                }
                return connections;
            }

            var request = new ConnectionFactoryRequest(compatibilities);
            lock (Synchronization)
            {
                EnqueuedConnectionRequests.Enqueue(request);
            }

            // On timeout the request stays queued and may still be processed later. The caller
            // then gets whatever Connections holds at that moment, which is null if the worker has
            // not reached it yet.
            if (!request.Semaphore.WaitOne(UnlockerTimeout))
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Routers), string.Format("Connection request for {0} timed out after {1}.", compatibilities.Listing(), UnlockerTimeout));
            }
            // Holds one entry per requested compatibility in the same order, with null where no
            // connection exists.
            return request.Connections;
        }

        /// <summary>
        /// Retrieves the connection supporting media intersecting with the supplied compatibility 
        /// </summary>
        /// <param name="compatibility">The minimum media compatibility required to retrieve the connection</param>
        /// <returns></returns>
        public static IConnection GetConnection(MediumCompatibility compatibility) 
        {
            // The null-conditional covers a null array only. The single element itself may still
            // be null.
            return GetConnection(new[] {compatibility})?[0];
        }

        /// <summary>
        /// Return an existing connection
        /// </summary>
        /// <param name="id">The connection id</param>
        /// <returns>The existing connection with given id</returns>
        public static IConnection GetConnection(int id)
        {
            return !ConnectionsArchive.ContainsKey(id) ? null : ConnectionsArchive[id];
        }

        /// <summary>
        /// Retrieves all connection ids.
        /// </summary>
        /// <returns></returns>
        public static List<int> GetConnectionIds()
        {
            return ConnectionsArchive.Select(pair => pair.Key).ToList();
        }

        /// <summary>
        /// Find an id that is not already in use.
        /// </summary>
        /// <returns></returns>
        public static int GetNextId()
        {
            var ordered = ConnectionsArchive.Select(pair => pair.Key).ToList();
            ordered.Sort();

            // Returns the smallest non-negative id not in use. Keys {0,1,3} give 2, keys {1,2}
            // give 0, and an empty archive gives 0. The keys are sorted first so the walk can stop
            // at the first gap.
            var g = 0;
            foreach (int c in ordered)
            {
                if (g != c)
                {
                    break;
                }
                g++; 
            }

            return g;
        }

        /// <summary>
        /// Remove a connection from the archive.
        /// </summary>
        /// <param name="id">The connection id</param>
        /// <returns>true if the connection is removed from the archive, otherwise false
        /// (e.g.: id not found or the connection is still connected)</returns>
        public static bool RemoveConnection(int id)
        {
            Tracer.Trace(TraceLevel.Notice, string.Format("Removing connection with ID: {0}.", id));
            if (!ConnectionsArchive.ContainsKey(id))
            {
                Tracer.Trace(TraceLevel.Error, string.Format("Removing connection with ID: {0} failed, ID was not found.", id));
                return false;
            }
            // A connected entry is never removed, so its id and RAS name stay reserved.
            if (ConnectionsArchive[id].IsConnected)
            {
                Tracer.Trace(TraceLevel.Error, string.Format("Removing connection with ID: {0} failed, it was still connected.", id));
                return false;
            }
            
            ConnectionsArchive.Remove(id);
            return true;
        }

        /// <summary>
        /// On end, stop this thread immediately. Not a rich clean up but will do.
        /// </summary>
        public static void Stop()
        {
            // Abort raises ThreadAbortException inside the loop. Requests still queued are never
            // signalled, and their callers wait the full timeout.
            DequeueRequestsThread.Abort();
        }
        #endregion

        #region static constructor
        /// <summary>
        /// ConnectionFactory constructor
        /// </summary>
        static ConnectionFactory()
        {
            ConnectionsArchive = new Dictionary<int, ConnectionCore>();

            DequeueRequestsThread = new Thread(DequeueRequests);
            // The worker is started before the leftover-entry cleanup, so requests can be served
            // while cleanup is still running.
            DequeueRequestsThread.Start();

            // In case router crashed without disconnecting those connections
            // connected by previous running process.
            CloseAllUnhandledRasConnections();

            // Clears the entry archive of any dirty connections that existed during whilst turning off, but did not get archived.
            if (Environment.OSVersion.Platform == PlatformID.WinCE) RasManagerWrap.ClearArchive();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// A method used by the ConnectionFactory type to instantiate an Ethernet connection.
        /// </summary>
        static void AddDefaultEthernetConnection(MediumCompatibility compatibility)
        {
            var factory = new MediaFactory(MediaFactory.DefaultPorts);
            var media = new List<Medium>();
            factory.PollNetworkAdapters(media);

            // No adapter found leaves the archive unchanged.
            if (media.Count == 0)
            {
                return;
            }

            foreach (Medium medium in media)
            {
                // The medium must support every requested bit. Only the first matching adapter is
                // added.
                if ((medium.Compatibility & compatibility) == compatibility)
                {
                    AddConnection(GetNextId(), null, null, null, medium);
                    break;
                }
            }
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to instantiate a modem connection. 
        /// </summary>
        static void AddDefaultModemConnection(MediumCompatibility compatibility)
        {
            AddModemConnection(compatibility, null, null, null);
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to instantiate a GPRS dial-up connection. Behave exactly like
        /// <see cref="AddPstnDialUpConnection"/>, only the needed settings are different.
        /// </summary>
        static void AddGprsDialUpConnection(MediumCompatibility compatibility)
        {
            // When GPRS dial-up is disabled, no connection is created even though the
            // compatibility was marked as computed.
            if (!GenericSettings.EnableGprsDialUp) return;
            AddModemConnection(compatibility, string.Empty, string.Empty, GenericSettings.GprsApn);
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to instantiate a GSM dial-up connection. Behave exactly like
        /// <see cref="AddPstnDialUpConnection"/>, only the needed settings are different.
        /// </summary>
        /// <param name="compatibility"></param>
        static void AddGsmDialUpConnection(MediumCompatibility compatibility)
        {
            // When GSM dial-up is disabled, no connection is created even though the compatibility
            // was marked as computed.
            if (!GenericSettings.EnableGsmDialUp)
            {
                return;
            }
            AddModemConnection(compatibility, GenericSettings.GsmDialUpUser, GenericSettings.GsmDialUpPassword, GenericSettings.GsmDialUpPhoneNumber);
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to instantiate a modem connection. Probes for media that
        /// are modem compatible.
        /// </summary>
        static void AddModemConnection(MediumCompatibility compatibility, string user, string password, string phoneOrApn)
        {
            var factory = new MediaFactory(MediaFactory.DefaultPorts);
            var media = new List<Medium>();
            Tracer.Trace(TraceLevel.Debug, null, "----- ConnectionFactory.AddModemConnection calling PollATModems");
            factory.PollAtModems(media);

            // No modem found leaves the archive unchanged.
            if (media.Count == 0)
            {
                return;
            }

            // Filtering may remove every medium, in which case no connection is added.
            RasHelper.FilterMediaByServicesDetected(media);
            foreach (Medium medium in media)
            {
                // A medium is taken here only when all of its own compatibility bits are within
                // the requested ones. This is the reverse of the Ethernet test, where the medium
                // must contain every requested bit.
                if ((medium.Compatibility & compatibility) == (medium.Compatibility))
                {
                    Tracer.Trace(TraceLevel.Debug, null, "----- ConnectionFactory.AddModemConnection calling AddConnection");
                    AddConnection(GetNextId(), user, password, phoneOrApn, medium);
                    break;
                }
            }
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to instantiate a PSTN dial-up connection.
        /// </summary>
        /// <param name="compatibility"></param>
        static void AddPstnDialUpConnection(MediumCompatibility compatibility)
        {
            // When PSTN dial-up is disabled, no connection is created even though the
            // compatibility was marked as computed.
            if (!GenericSettings.PstnDialUpEnabled)
            {
                return;
            }
            AddModemConnection(compatibility, GenericSettings.PstnDialUpUser, GenericSettings.PstnDialUpPassword,
              GenericSettings.PstnDialUpPhoneNumber);
        }

        /// <summary>
        /// Should be used at startup of the router or data transfer, as to clear previous hung data connections and related processes.
        /// </summary>
        static void CloseAllUnhandledRasConnections()
        {
            // RAS cleanup applies only on Windows CE; on other platforms this does nothing.
            if (Environment.OSVersion.Platform != PlatformID.WinCE) return;
            var entryNames = RasManagerWrap.EnumEntries();
            // Only entries carrying the prefix produced by GetName are disconnected. Entries
            // created by anything else are left untouched.
            foreach (string conn in entryNames.Where(conn => conn.StartsWith("TELEVIS_")))
            {
                RasManagerWrap.DisconnectEntrySkippingArchiving(conn);
            }
        }

        /// <summary>
        /// See comment of <see cref="DefaultConnectionDelegates"/> for the
        /// role of this member. This method has no effect if a connection having
        /// the same media compatibilities than those supplied already exists. Otherwise
        /// it iterates the library computing an intersection of the user defined
        /// compatibility with the library's entries. If one matches, it adds a connection
        /// corresponding to this entry.
        /// </summary>
        /// <param name="compatibility">A collection of the media compatibilities
        /// that the computed connection must support.</param>
        static void ComputeDefaultConnectionIfNeeded(MediumCompatibility compatibility)
        {
            // None selects nothing, so the library and archive are left untouched.
            if (compatibility == MediumCompatibility.None)
            {
                return;
            }

            // NOTA Determines if the default connection for this type of media already exists
            // in the library of computed connections. Delete the old one if the user selection changed.

            bool mustBeComputed = !((ConnectionSettingLibrary.ComputedConnections
                & compatibility) == compatibility);
            // An existing connection is kept only if the library already marks these bits as
            // computed. Otherwise it is removed and a new default is built. RemoveConnection
            // refuses connected entries, and then the new default is added next to the old one.
            int? connectionIdByMedium = GetConnectionIdByMedium(compatibility);
            if (connectionIdByMedium.HasValue)
            {
                if (!mustBeComputed) // Default connections were computed for this media
                {
                    return;
                }
                RemoveConnection(connectionIdByMedium.Value);
            }

            if (mustBeComputed)
            {
                // The bits are marked as computed before the adder runs. A failed adder is not
                // retried on later requests for the same bits.
                ConnectionSettingLibrary.ComputedConnections |= compatibility;
            }

            foreach (var pair in DefaultConnectionDelegates)
            {
                MediumCompatibility entrySelectionKey = pair.FirstItem;
                // The first table entry whose key contains all requested bits wins, so the order
                // of DefaultConnectionDelegates decides which adder runs. The adder receives the
                // table key, not the caller's value.
                if ((entrySelectionKey & compatibility) == compatibility)
                {
                    pair.SecondItem(entrySelectionKey);
                    break;
                }
            }
        }

        /// <summary>
        /// A method that will be run on <see cref="DequeueRequestsThread"/>.
        /// </summary>
        static void DequeueRequests()
        {
            while (true)
            {
                if (GenericSettings.UseQueueInConnectionFactory)
                {
                    ConnectionFactoryRequest request = null;
                    lock (Synchronization)
                    {
                        if (EnqueuedConnectionRequests.Count > 0)
                        {
                            request = EnqueuedConnectionRequests.Dequeue();
                        }
                    }

                    if (request != null)
                    {
                        // Runs outside the lock, so only this worker thread does lookups while the
                        // queue setting is on.
                        request.Connections = GetConnectionSyncWay(request.Compatibilities);
                        string computedConnections = request.Connections == null ? "<NULL>" : request.Connections.Listing();
                        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Notice, TraceScopes.Routers),
                            $"Request {request} dequeued and processed. Connections: {computedConnections}");
                        request.Semaphore.Set();
                    }

                    // Polls the queue every 100 ms, so each queued request waits at least until
                    // the next poll.
                    Thread.Sleep(100);
                    continue;
                }

                // While the queue setting is off the worker sleeps 60 s between checks. Switching
                // the setting on can therefore take up to a minute before queued requests are
                // served.
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Retrieves the first matching connection by medium in the connection archive.
        /// </summary>
        /// <param name="compatibility"></param>
        /// <returns></returns>
        static int? GetConnectionIdByMedium(MediumCompatibility compatibility)
        {
            // Matching is by exact equality of compatibility, not by subset as in
            // ComputeDefaultConnectionIfNeeded. Archive order decides which of several equal
            // matches is returned.
            foreach (var pair in ConnectionsArchive.Where(pair => pair.Value.Medium.Compatibility == compatibility))
            {
                return pair.Key;
            }

            string cnxNames = (from p in ConnectionsArchive select p.Value.EntryName).Listing();
            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Warning, TraceScopes.Routers),
                $"No connection found in archive for {compatibility}. Archive contains: {cnxNames}.");
            return null;
        }

        static IConnection GetConnectionSyncWay(MediumCompatibility compatibility)
        {
            // NOTA Compute the media of default connections if necessary.
            ComputeDefaultConnectionIfNeeded(compatibility);

            // NOTA Retrieve the connection from the archive.
            var conn = GetConnectionIdByMedium(compatibility);
            if (!conn.HasValue)
            {
                return null;
            }
            return GetConnection(conn.Value);
        }

        static IConnection[] GetConnectionSyncWay(IEnumerable<MediumCompatibility> compatibilities)
        {
            // Builds one result per compatibility, keeping the input order and leaving null where
            // nothing matched.
            return compatibilities.Select(GetConnectionSyncWay).ToArray();
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to create an EthernetConnection.
        /// </summary>
        /// <param name="medium">The identifier of the media</param>
        /// <returns>the ConnectionCore object based on the information supplied</returns>
        static ConnectionCore GetEthernetConnection(Medium medium)
        {
            ConnectionCore connectionCore = null;

            // Any medium that is not an EthernetMedium yields null.
            if (medium as EthernetMedium is EthernetMedium ethernetMedium)
            {
                connectionCore = new EthernetConnection
                {
                    IpName = ethernetMedium.Name
                };
            }
            return connectionCore;
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to create a ModemConnection with ModemPpp presentation. 
        /// This method creates an entry based on the information supplied.
        /// </summary>
        /// <returns>the ConnectionCore object based on the information supplied, or null in case the entry
        /// could not be created</returns>
        static ConnectionCore GetModemPppOverEthernetConnection(string entryName, string user, string password, string phoneOrApn, Medium medium)
        {
            // Any medium that is not an ATModemMedium yields null.
            if (!(medium is ATModemMedium atModem))
            {
                return null;
            }

            // NOTA For GPRS dial-up, the phone number is set to the default dialing number.
            string phone = (int)(medium.Compatibility & MediumCompatibility.GPRS) == (int)MediumCompatibility.GPRS
              ? GprsDefaultDialingNumber
              : phoneOrApn;

            ConnectionCore connectionCore = null;

            bool entryOk = RasManagerWrap.CreateEntry(entryName, user, password, phone, atModem.RASName);

            // When there is no archived entry, an empty name is logged.
            string[] archivedEntry = RasManagerWrap.EnumArchivedEntries();

            Tracer.Trace(TraceLevel.Notice, typeof(ConnectionFactory), "GetModemPppOverEthernetConnection", null,
                         $"CreateEntry with these parameters. entryName: {entryName} user: {user} phone: {phone} rasName: {atModem.RASName} with result: {entryOk}\n" +
                         "                                   archivedEntry[0]: <" + archivedEntry.FirstOrDefault() + ">\n" +
                         "                                   LastError: " + RasHelper.RasManagerWrapGetLastExceptionError_Decoded());

            // Without a successful RAS entry the method returns null, and AddConnection then
            // reports false.
            if (entryOk)
            {
                connectionCore = new RasConnection { IpName = atModem.RASName };
            }

            return connectionCore;
        }

        /// <summary>
        /// Generates a connection name, based on its id
        /// </summary>
        /// <param name="id">The connection id</param>
        /// <returns>A connection name</returns>
        static string GetName(int id)
        {
            // Entry names are "TELEVIS_" plus the id as six upper-case hex digits; id 26 gives
            // "TELEVIS_00001A". CloseAllUnhandledRasConnections relies on this prefix to find
            // leftover entries, so both must change together.
            return string.Format("TELEVIS_{0:X6}", id);
        }

        /// <summary>
        /// A method used by the ConnectionFactory type to create a ModemConnection with SimpleAt presentation.
        /// </summary>
        /// <returns>the ConnectionCore object based on the information supplied</returns>
        static ConnectionCore GetSimpleAtConnection(Medium medium)
        {
            ConnectionCore connectionCore = null;
            // Any medium that is not an ATModemMedium yields null. SimpleAT connections carry no
            // IP name.
            if (medium as ATModemMedium is ATModemMedium atModem)
            {
                connectionCore = new SimpleATConnection
                {
                    IpName = null
                };
            }

            return connectionCore;
        }

        /// <summary>
        /// A timeout indicating how long a connection request must wait at most before timing out.
        /// </summary>
        static int UnlockerTimeout
        {
            get
            {
                // Read once and cached. Later changes to ConnectionFactoryTimeout take effect only
                // in a new process.
                if (!_unlockerTimeout.HasValue)
                {
                    // ConnectionFactoryTimeout must have a value here, otherwise .Value throws. A
                    // span of 5 s becomes 5000 ms.
                    _unlockerTimeout = (int)GenericSettings.ConnectionFactoryTimeout.Value.TotalMilliseconds;
                }
                return _unlockerTimeout.GetValueOrDefault(5000);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the Field Strength indicator in percentage of the modem dedicated to GSM SMS.
        /// Two attributes are used to cache the information to mitigate read speed and/or
        /// band usage:
        /// - A time stamp indicating when the modem must be read again.
        /// - A Nullable int for (almost) persistently caching the value.
        /// 
        /// HasValue is set to <c>true</c> upon reading success and to <c>false</c> when
        /// no SMS modem connection is available.
        /// </summary>
        public static int? DefaultSmsModemFieldStrength
        {
            get
            {
                // NOTA Update the field strength using the default SMS GSM media.
                if (DateTime.Now > _nextCacheUpdate)
                {
                    // With the queue enabled this lookup can block for up to UnlockerTimeout.
                    var modem = GetConnection(MediumCompatibility.SMS) as ModemConnection;
                    if (modem != null)
                    {
                        _cachedSmsModemFieldStrength = modem.ProbeFieldStrength();
                    }
                    else
                    {
                        _cachedSmsModemFieldStrength = null;
                    }

                    // The next refresh is measured from the end of this read, using local time.
                    _nextCacheUpdate = DateTime.Now + GenericSettings.FieldStrengthUpdatePeriod;
                }
                return _cachedSmsModemFieldStrength;
            }
        }
        #endregion
    }
}
