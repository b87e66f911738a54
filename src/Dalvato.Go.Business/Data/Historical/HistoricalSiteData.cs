using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Data.Serializers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Business.Data.Historical {
    /* Used internally to keeping track of resources position, 
     * both of their retrieval (in the request) and of their collection (in the result slots).
     * Here the resource is processed along with its site. */
    public sealed class HistoricalSiteData {
        /* Order of site resources at the times of retrieval, among the resources to save, or a constant. 
         * For example if 5/10 resources from a site are to be saved, this dictionary looks like:
         *   bool --
         *   false   -2
         *   false   -2
         *   true     0
         *   true     1
         *   false   -2
         *   true     2
         *   false   -2
         *   false   -2
         *   true     3
         *   true     4
         * Used when populating the result, to save the value at the right index of each sample slot. */
        internal const int NotInConfigurationIndex = -2;
        /* 
         * Resources not in configuration may have additional, old records for which no info is available.
         * These shall not be logged and NOT_TO_BE_SAVED is used for true_index.
         * For example, if a site resource configuration for a period is { A, B, D, E, F, G, I, L },
         * and the actual configuration when the record is retrieved is { B, C, E, G, H, I },
         * result will contain a list of 8 lists:
         * - 1st is empty (resource A not in current configuration but not in the past or present)
         * - 2nd has the retrieved values for resource B
         * - 3rd is empty (resource C not in the past configuration, but in the present one)
         * - 4th is empty (resource D not in the present configuration, but in the past one)
         * - 5th has the retrieved value for resource E
         * - 6th has the retrieved value and timestamp for reource G
         * - 7th is empty (resource H not in present and past configuration and no retrieved value)
         * - 8th has the retrieved value and timestamp for resource I. */
        internal const int NotToBeSavedIndex = -1;
        private readonly Dictionary<DeviceCoordinates, int> _deviceOrder;
        private readonly Dictionary<int, CompactDevice> _devicesByPersistenceId;
        private readonly Dictionary<ResourceCoordinates, int> _resourceOrder;
        private readonly Dictionary<int, CompactResource> _resourcesByPersistenceId;

        /// <summary>
        /// Throws when the serializer or its Site is null, before anything else reads them, so
        /// every later member can rely on Site being set.
        /// </summary>
        public HistoricalSiteData(string label, IHistoricalSerializer serializer) {
            var site = serializer?.Site;
            if(site == null) {
                throw new ArgumentNullException();
            }
            this.Site = site;
            this.Label = label;
            this.Serializer = serializer;
            var deviceOrderFilteredCount = 0;
            // Capacities come from the online counts but the loops walk all devices and resources,
            // so these are sizing hints only.
            this._deviceOrder = new Dictionary<DeviceCoordinates, int>(this.Site.OnLine.Devices.Count);
            foreach(var d in this.Site.Devices) {
                // Accepted devices get consecutive slot indexes from 0 in enumeration order;
                // rejected ones get NotToBeSavedIndex. With four devices where the second fails
                // the filter, the values are 0, -1, 1, 2.
                this._deviceOrder.Add(d.Coordinates, serializer.Total(this.Label).DeviceFilter(d) ? (deviceOrderFilteredCount++) : NotToBeSavedIndex);
            }
            var resourceOrderFilteredCount = 0;
            this._resourceOrder = new Dictionary<ResourceCoordinates, int>(this.Site.OnLine.Resources.Count);
            foreach(var r in this.Site.Resources) {
                // Same numbering as devices, counted independently, so resource slot indexes also
                // restart at 0.
                this._resourceOrder.Add(r.Coordinates, serializer.Total(this.Label).ResourceFilter(r) ? (resourceOrderFilteredCount++) : NotToBeSavedIndex);
            }
            this._devicesByPersistenceId = new Dictionary<int, CompactDevice>(this.Site.Devices.Count);
            foreach(var d in this.Site.Devices) {
                // Add throws on a duplicate persistence id, so device ids are expected to be
                // unique within the site.
                this._devicesByPersistenceId.Add(d.PersistenceState.Id, d);
            }
            this._resourcesByPersistenceId = new Dictionary<int, CompactResource>(this.Site.Resources.Count);
            // Resources that have not been assigned a persistence id are skipped, which keeps them
            // from colliding on the shared unassigned value; GetResource throws
            // KeyNotFoundException for them.
            foreach(var r in this.Site.Resources.Where(r => r.PersistenceState.Id != Integer1BasedPersistenceState.UnassignedPersistenceId)) {
                this._resourcesByPersistenceId.Add(r.PersistenceState.Id, r);
            }
        }

        /// <summary>
        /// Missing or offline resources map to NotInConfigurationIndex (-2), kept apart from the
        /// filtered-out value (-1); an online resource absent from the order dictionary throws.
        /// </summary>
        internal int this[ResourceCoordinates coordinates]
            => (this.Site[coordinates]?.IsOnline ?? false) ? this._resourceOrder[coordinates] : NotInConfigurationIndex;

        internal int this[DeviceCoordinates coordinates]
            => (this.Site[coordinates]?.IsOnline ?? false) ? this._deviceOrder[coordinates] : NotInConfigurationIndex;

        /// <summary>
        /// Coordinates that do not resolve to a resource on the site are dropped silently, and set
        /// order is kept for the rest.
        /// </summary>
        public void BiasOn(Set<ResourceCoordinates> resourceSet)
            => this.BiasedResources = [.. resourceSet.Select(c => new { Coordinates = c, Resource = this.Site[c] }).Where(a => a.Resource != null).Select(a => a.Resource)];

        internal CompactDevice GetDevice(int persistenceId) => this._devicesByPersistenceId[persistenceId];

        internal IGeneralResource GetResource(int persistenceId) => this._resourcesByPersistenceId[persistenceId];

        internal List<IGeneralResource> BiasedResources { get; set; }
        internal IHistoricalSerializer Serializer { get; }
        public CompactSite Site { get; }
        private string Label { get; }
    }
}
