/*
 * Turns the chronological stream from YieldCoalescencesForRequest into fewer "lean" results
 * grouped by a refinement span. StartLeanCoalescence compares pairs of synchronous snapshots one
 * span apart and passes event-based coalescences straight through. StartSynchronousLeanCoalescence
 * gathers every synchronous coalescence of a span into one combined result and holds event-based
 * ones back, so they come out just before the span they arrived in. Both methods keep only the
 * resources whose differential under the request options is not the zero instance. Both are
 * iterators, so nothing runs until the caller starts enumerating, not even the null-span check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dalvato.Go.Persistence.Manager;
using GOSQL;
using Dalvato.Go.Trace;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Chronology;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Extensions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Resources;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.MC.Data.Historical;
using Dalvato.Go.Persistence.Data.Blob;
using Dalvato.Go.Persistence.Manager.Historical;
using Dalvato.Go.Persistence.Manager.Lean;
using Dalvato.Go.Persistence.Manager.Raw;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.Schedule;
using Dalvato.Go.Scheduler.Settings;
using Dalvato.Go.Scheduler.Settings.Task;
using Dalvato.Go.Scheduler.Task;
using Dalvato.Go.Scheduler.Task.GDL;
using Dalvato.Go.Scheduler.Task.System;
using Dalvato.Go.Scheduler.Task.System.Maintenance;
using Dalvato.Go.Trace.Log;
using Dalvato.Go.Trace.Log.Core;
using Dalvato.Go.Trace.Log.Resources;
using Dalvato.Go.Trace.Log.Configuration;
using Dalvato.Go.BusinessObjects.Configuration;
using Dalvato.Go.BusinessObjects.Network;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Scheduler.Activity;
using Dalvato.Go.Constants.Persistence;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data.Linq;
using Dalvato.Go.Persistence.Data;
using Dalvato.Go.BusinessObjects.Network.Resources;
using Dalvato.Go.Business.Data.Resource;
using Dalvato.Go.Constants.MC;
using Dalvato.Go.Scheduler.Task.System.Suite;
using Dalvato.Go.Scheduler.Task.Network;
using Newtonsoft.Json.Linq;

namespace App.Persistence
{
    internal sealed partial class LeanPersistenceManager : PersistenceBase, ILeanPersistenceManager
    {
        #region Lean Manager

        /// <inheritdoc cref="ILeanPersistenceManager.StartLeanCoalescence(IHistoricalDataRequest)"/>.
        public IEnumerable<IHistoricalCoalescence> StartLeanCoalescence(IHistoricalDataRequest _request)
        {
            // Without a refinement span there is no boundary to measure against, so this method
            // yields an empty sequence, whereas StartSynchronousLeanCoalescence falls back to a
            // single combined result.
            if (_request.Options.RefinementSpan == null) yield break;

            // Holds the synchronous coalescence that opened the current span; it is paired with
            // the one that closes it.
            IHistoricalCoalescence snapshot                          = null;
            // Timestamp of snapshot; this default value is never read, because the flag below
            // sends the first synchronous coalescence to the opening branch before any comparison.
            var                    timestamp                         = new DateTime();
            var                    refinementSpan                    = _request.Options.RefinementSpan.Value;
            var                    refinementBoundaryDelta           = _request.Options.RefinementDelta;
            // Stays false until the first synchronous coalescence arrives, so that one opens a
            // span instead of being compared.
            var                    haveFirstSnapshotBeenRetreived    = false;
            // Resources whose differential is the zero instance are dropped. The list is
            // materialized once, so the filter, which rebuilds the user-granted hierarchy for each
            // resource, does not run again for every span.
            var                    networkParameterFilteredResources =
                _request.AggregatedHierarchy.LogicalSpace.Resources.Where(
                                                                         _resource => _request.Options.GetDifferential(
                                                                                                                      _resource,
                                                                                                                      _request.AggregatedHierarchy
                                                                                                                             .LogicalSpace.Network,
                                                                                                                      _request.Session.Configuration
                                                                                                                             .Hierarchy
                                                                                                                             .GetFilteredHierarchy(
                                                                                                                                                   HierarchyFilter
                                                                                                                                                      .UserGrantedHierarchy,
                                                                                                                                                   false
                                                                                                                                                  ),
                                                                                                                      _request.Session.Configuration
                                                                                                                             .ConditionalLogicConfiguration
                                                                                                                             .RTDActiveConfiguration
                                                                                                                             .RTDCommandsState
                                                                                                                     )
                                                                                   !=
                                                                                   ResourceDifferential
                                                                                      .DIFFERENTIAL_ZERO_INSTANCE
                                                         )
                        .ToReadOnlyList()
                         ;

            // Each coalescence is handled as it arrives, so the output keeps the source's order.
            using (var enumerator = YieldCoalescencesForRequest(_request).GetEnumerator())
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;

                    // Types without a case here fall out of the switch and produce nothing.
                    switch (current.Type)
                    {
                    case CoalescenceType.Synchronous:

                        // The first snapshot only opens the first span.
                        if (!haveFirstSnapshotBeenRetreived)
                        {
                            snapshot                       = (IHistoricalCoalescence)current.DeepClone();
                            timestamp                      = current.Timestamp;
                            haveFirstSnapshotBeenRetreived = true;

                            break;
                        }

                        // Check whether the span since the last snapshot is over. We remain sure that snapshots are retrieved chronologically.
                        if (timestamp + refinementSpan <= current.Timestamp + refinementBoundaryDelta)
                        {
                            // Take a 10 minute span and a 1 minute delta with the snapshot at
                            // 12:00. A current at 12:08 gives 12:10 <= 12:09 and is skipped, while
                            // one at 12:09 gives 12:10 <= 12:10 and closes the span, so the delta
                            // lets a slightly early snapshot count as reaching the boundary. The
                            // lean result is built only from the opening and closing snapshots,
                            // over the filtered resources and with the request's differential;
                            // synchronous coalescences in between are left out.
                            var leanCoalescence = LeanDataCoalescence.CreateSynchronousBased(
                                                                                             networkParameterFilteredResources
                                                                                           , snapshot
                                                                                           , current
                                                                                           , _request.Options.Differential
                                                                                            );

                            // The closing snapshot also opens the next span, so consecutive lean
                            // results share their boundary snapshot.
                            snapshot  = current;
                            timestamp = current.Timestamp;

                            yield return leanCoalescence;
                        }

                        break;

                    case CoalescenceType.EventBased:

                        // Event-based coalescences are yielded unchanged as soon as they arrive,
                        // so they can appear between lean results.
                        yield return current;

                        break;

                    case CoalescenceType.ErrorTableBased: break; // Do nothing.
                    }
                }
        }

        /// <inheritdoc cref="ILeanPersistenceManager.StartSynchronousLeanCoalescence(IHistoricalDataRequest)"/>.
        public IEnumerable<IHistoricalCoalescence> StartSynchronousLeanCoalescence(IHistoricalDataRequest _request)
        {
            // Same resource filter as in StartLeanCoalescence; it is built before the span check
            // because the no-span path needs it too.
            var networkParameterFilteredResources =
                _request.AggregatedHierarchy.LogicalSpace.Resources.Where(
                                                                         _resource => _request.Options.GetDifferential(
                                                                                                                      _resource,
                                                                                                                      _request.AggregatedHierarchy
                                                                                                                             .LogicalSpace.Network,
                                                                                                                      _request.Session.Configuration
                                                                                                                             .Hierarchy
                                                                                                                             .GetFilteredHierarchy(
                                                                                                                                                   HierarchyFilter
                                                                                                                                                      .UserGrantedHierarchy,
                                                                                                                                                   false
                                                                                                                                                  ),
                                                                                                                      _request.Session.Configuration
                                                                                                                             .ConditionalLogicConfiguration
                                                                                                                             .RTDActiveConfiguration
                                                                                                                             .RTDCommandsState
                                                                                                                     )
                                                                                   !=
                                                                                   ResourceDifferential
                                                                                      .DIFFERENTIAL_ZERO_INSTANCE
                                                         )
                        .ToReadOnlyList()
                         ;

            // With no refinement span the whole request collapses into one result. It combines
            // every synchronous coalescence, gathered into a list, with the request's operation
            // over the filtered resources; event-based and other types are not used on this path.
            if (_request.Options.RefinementSpan == null)
            {
                yield return LeanDataCoalescence.CreateSynchronousBased(
                                                                        networkParameterFilteredResources
                                                                      , YieldCoalescencesForRequest(_request)
                                                                           .Where(_coalescence => _coalescence.Type == CoalescenceType.Synchronous)
                                                                           .ToList()
                                                                      , _request.Options.Operation
                                                                       );

                yield break;
            }

            // Event-based coalescences waiting for the current span to close.
            var stash           = new List<IHistoricalCoalescence>();
            // Synchronous coalescences of the span being gathered; the first entry marks where the
            // span starts.
            var coalescences    = new List<IHistoricalCoalescence>();
            var refinementSpan  = _request.Options.RefinementSpan.Value;
            var refinementDelta = _request.Options.RefinementDelta;

            // Types other than Synchronous and EventBased hit no case and are dropped.
            foreach (var coalescence in YieldCoalescencesForRequest(_request))
                switch (coalescence.Type)
                {
                    case CoalescenceType.Synchronous:
                        // The coalescence is added before the boundary check, so the one that
                        // reaches the boundary belongs to the span it closes, and the next span
                        // starts with the following synchronous coalescence. Take a 10 minute span
                        // and zero delta: entries at 0, 5 and 10 minutes close as one group at 10,
                        // since 0+10 <= 10. Entries at 15 and 20 stay open, because 15+10 > 20.
                        coalescences.Add(coalescence.DeepClone<IHistoricalCoalescence>());

                        // Check whether they have enough timestamp.
                        if (coalescences[0].Timestamp + refinementSpan <= coalescence.Timestamp + refinementDelta)
                        {
                            // Put this coalescences together.
                            var pending = HistoricalCoalescence.CreateSynchronousBased(coalescences, _request.Options.Operation);

                            // Emptied only after pending has been built from it, so the next
                            // synchronous coalescence becomes coalescences[0] and starts a new
                            // span.
                            coalescences.Clear();

                            // Stashed events are released before pending, so events that arrived
                            // during the span come before its combined result.
                            foreach (var stashed in stash)
                                yield return stashed;

                            stash.Clear();

                            yield return pending;
                        }

                        break;

                    case CoalescenceType.EventBased:
                        stash.Add(coalescence.DeepClone<IHistoricalCoalescence>());

                        break;
                }

            // Whatever remains when the source ends forms the last group, such as the 15 and 20
            // minute entries in the example. It is built and yielded even when no synchronous
            // coalescence is left.
            var trailing = HistoricalCoalescence.CreateSynchronousBased(coalescences, _request.Options.Operation);

            coalescences.Clear();

            // Same order as inside the loop: remaining events first, then the trailing group.
            foreach (var stashed in stash)
                yield return stashed;

            stash.Clear();

            yield return trailing;
        }

        #endregion
    }

}
