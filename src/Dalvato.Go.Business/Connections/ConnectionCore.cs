/*
 * Base for network connections: it finds the adapter that backs a connection, counts failed
 * communications to flag a corrupted link, and keeps the host routes bound to that adapter.
 * Subclasses supply Connect, Disconnect, the link status and field-strength probing. IPs and MAC
 * look the adapter up again on every read by matching IpName against the adapter list. EnRoute and
 * DeRoute share one dictionary of routed addresses, and Dispose releases every route before it
 * disconnects.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.Hardware;
using Dalvato.Go.Trace;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Dalvato.Go.Business.Connections
{
    public abstract class ConnectionCore : IConnection, IDisposable
    {
        /// <summary>
        /// Number of consecutive failed communications that is tolerated; IsCorrupted turns true
        /// only once the counter exceeds it, i.e. on the fifth failure in a row with no success in
        /// between (5 &gt; 4).
        /// </summary>
        const int HiddenDisconnectionThreshold = 4;

        /// <summary>
        /// Each entry is tested as a full bit mask, so a medium counts as radio when it carries all
        /// bits of at least one entry.
        /// </summary>
        static readonly MediumCompatibility[] CompatibilitiesWithRadio = {MediumCompatibility.DialUpGSM, MediumCompatibility.GPRS,
                                                                          MediumCompatibility.SMS, MediumCompatibility.PhoneGSM};

        /// <summary>
        /// Addresses currently bound to this connection's adapter, each with the coordinates needed
        /// to release it later.
        /// </summary>
        readonly Dictionary<IPAddress, RoutingCoords> _routedAddresses;
        private bool _disposed;
        private int _hiddenDisconnectionCounter;

        public string EntryName { get; internal set; }
        public int Id { get; internal set; }
        public string IpName { get; internal set; }

        public IPTriad IPs
        {
            // Null when no adapter matches; otherwise a new triad is built from the adapter that
            // GetAdapter finds at each read.
            get
            {
                var adapter = GetAdapter();
                return adapter == null ? null : new IPTriad(adapter.Address, adapter.SubnetMask, adapter.Gateway);
            }
        }

        public bool IsConnected { get { return GetConnectionStatus(); } }
        public bool IsCorrupted { get { return _hiddenDisconnectionCounter > HiddenDisconnectionThreshold; } }

        public bool IsRadio
        {
            get
            {
                var compatibility = Medium.Compatibility;
                return CompatibilitiesWithRadio.Any(c => (compatibility & c) == c);
            }
        }

        public MACAddress MAC { get { var adapter = GetAdapter(); return adapter == null ? null : adapter.MAC; } }
        public Medium Medium { get; internal set; }
        public string Password { get; internal set; }
        public string PhoneOrAPN { get; internal set; }
        public string User { get; internal set; }

        public void AcknowledgeAnUnSuccessfulCommunication()
        {
            _hiddenDisconnectionCounter++;
        }

        /// <summary>
        /// The counter is reset only here, so IsCorrupted reflects consecutive failures rather than
        /// a running total.
        /// </summary>
        public void AcknowledgeASuccessfulCommunication()
        {
            _hiddenDisconnectionCounter = 0;
        }
        /// <summary>
        /// Returns false for an address that was never routed. Otherwise the entry is removed even
        /// when the adapter release fails, and the result reports whether the release succeeded.
        /// </summary>
        public bool DeRoute(IPAddress address)
        {
            if (!_routedAddresses.ContainsKey(address))
            {
                return false;
            }

            var coords = _routedAddresses[address];
            var success = HardwareAccess.ReleaseAddressFromAdapter(coords);
            if (!success)
            {
                var errorMessage = string.Format("Error releasing an address from adapter --> {0} @ {1}", address, coords);
                Tracer.Trace(TraceScope.Error, errorMessage);
            }
            _routedAddresses.Remove(address);
            return success;
        }
        /// <summary>
        /// Routes are released first, while their coordinates are still recorded; then the
        /// connection is closed at once (isDelayed false) and the disposed flag is set.
        /// </summary>
        public void Dispose()
        {
            DeRouteAll();
            Disconnect(false);
            Dispose(true);
        }
        /// <summary>
        /// Routing an address that is already routed does nothing and reports success. The address
        /// is locked to the adapter's current IP as read through IPs; a null result from the
        /// hardware layer means failure, and nothing is recorded.
        /// </summary>
        public bool EnRoute(IPAddress address)
        {
            if (_routedAddresses.ContainsKey(address))
            {
                return true;
            }
            var coords = HardwareAccess.LockAddressToAdapter(address, IPs.Address);
            if (coords == null)
            {
                return false;
            }
            _routedAddresses.Add(address, coords);
            return true;
        }
        public int ProbeFieldStrength()
        {
            // Media that are not radio report 0 without calling the subclass probe.
            return IsRadio ? SpecializedProbeFieldStrength() : 0;
        }

        protected ConnectionCore()
        {
            _hiddenDisconnectionCounter = 0;
            _routedAddresses = new Dictionary<IPAddress, RoutingCoords>();
        }

        protected void DeRouteAll()
        {
            // The keys are copied to a list first because DeRoute removes entries from the
            // dictionary during the loop.
            foreach (var address in _routedAddresses.Select(pair => pair.Key).ToList())
            {
                DeRoute(address);
            }
        }

        // IDisposable pattern not thread safe, not an issue within our code
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        /// <summary>
        /// IpName and each adapter's name and description are compared upper-cased, so the match
        /// ignores case; with no IpName the target is an empty string. The first adapter in list
        /// order that matches is returned, or null if none does.
        /// </summary>
        protected IpAdapterInfo GetAdapter()
        {
            var adaptersList = HardwareAccess.GetAdapters();

            var givenName = string.Empty;
            if (!string.IsNullOrEmpty(IpName))
            {
                givenName = IpName.ToUpper();
            }

            foreach (var adapter in adaptersList)
            {
                var adapterName = adapter.Name.ToUpper();
                var adapterDescription = adapter.Description.ToUpper();
                if (adapterName == givenName || adapterDescription == givenName)
                    return adapter;

                // This fallback is checked inside the same loop, so a PPP adapter earlier in the
                // list wins over an exact name match that comes later.
                if (EntryName.Contains("TELEVIS_")) //The modem driver for this terminal always have a different name than the associated adapter's, we tolerate the first PPP one we find
                {
                    if (adapter.Type.ToString().Equals("PPP") || adapterDescription.Contains("PPP"))
                    {
                        return adapter;
                    }
                }
            }

            return null;
        }

        protected void LogError(string message)
        {
            Tracer.Trace(TraceScope.Error, message);
        }

        protected void LogError(string message, Exception exception)
        {
            Tracer.Trace(TraceScope.Error, message, exception);
        }

        /// <summary>
        /// The subclass-specific link state, exposed through IsConnected.
        /// </summary>
        protected abstract bool GetConnectionStatus();
        protected abstract int SpecializedProbeFieldStrength();

        public abstract bool Connect();
        public abstract bool Disconnect(bool isDelayed);
    }
}
