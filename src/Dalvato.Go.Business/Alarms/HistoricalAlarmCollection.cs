/*
 * Wraps stored alarm instances as HistoricalAlarmInstance entries, each carrying the resource and
 * device it refers to. Both are looked up first in the lean hierarchy's logical space and then in
 * a legacy compact site. That site is obtained from an optional finder delegate on first need.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.BusinessObjects.Ids;
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Alarms
{
    public sealed class HistoricalAlarmCollection : SynchronizedList<HistoricalAlarmInstance>
    {
        /// <summary>
        /// Cached legacy site. Because the cache test is a null check, a finder that returns null
        /// is invoked again on the next lookup.
        /// </summary>
        Business.Network.CompactSite _legacy;

        public HistoricalAlarmCollection(Business.Network.Lean.LeanHierarchy lean, Func<Business.Network.CompactSite> legacyHierarchyFinder = null)
        {
            Lean = lean;
            LegacyHierarchyFinder = legacyHierarchyFinder;
        }

        public HistoricalAlarmCollection Add(IEnumerable<AlarmInstance> instances)
        {
            foreach (var instance in instances)
                Add(instance);

            return this;
        }

        /// <summary>
        /// Sorts the instances in place by their own ordering (creation time).
        /// </summary>
        public void Sort()
        {
            // Shares the base list's lock so that sorting cannot interleave with other
            // synchronized operations.
            lock (_listSynchronization)
                InternalList.Sort();
        }

        Business.Network.Lean.LeanHierarchy Lean { get; }
        Business.Network.CompactSite Legacy => _legacy ?? (_legacy = LegacyHierarchyFinder?.Invoke());
        Func<Business.Network.CompactSite> LegacyHierarchyFinder { get; }

        void Add(AlarmInstance instance)
        {
            var coordinates = instance.AlarmCoordinates.ToResource();
			// A null Lean, or a lookup that yields null, falls through to the legacy site. The
			// lookup may still end up null.
			var resource = Lean?.LogicalSpace[coordinates] ?? Legacy?[coordinates];
			var device = Lean?.LogicalSpace[coordinates.DeviceCoordinates] ?? Legacy?[coordinates.DeviceCoordinates];
            var instanceToProcess = new HistoricalAlarmInstance(instance, resource, device);

            // Resolves to the list's own Add for HistoricalAlarmInstance rather than recursing
            // into this method.
            Add(instanceToProcess);
        }
    }
}
