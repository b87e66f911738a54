using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Data.Historical {
    /* Encapsulates the search and retrieval process for a single site (which may be formed by multiple files)
     * or a number of sites (forming a series) in a period, and implements a strategy that tries to retrieve
     * items based on the number of available slots. */
    public sealed class HistoricalDataRequest : AbstractHistoricalDataRequest, IDeepCloneable<HistoricalDataRequest> {
        private CompactSite _aggregatedSite;
        private List<CompactSite> _sites;
        private static int instanceCount;
        private readonly Func<bool> _externalEndingCondition;

        /* The coalescenceRetriever may decide to give the part or all of the records which exist between from and until.
         * Resource coalesce depends on resource operation type:
         * - for instantaneous resources it picks the value which is closer to the record mark (before or after)
         * - for average, minimum and maximum resources it recalculates the value based on the others in the original range. */
        /* The endingCondition will return true when external conditions mean that no work needs doing from there on
         * (for example, when the computation has been stopped). */
        public HistoricalDataRequest(CoalescenceRetriever coalescenceRetriever, SiteFinder siteFinder, Func<bool> endingCondition, Func<Profiles.HistoricalDataProfile> profileReferenceGetter, Func<HistoricalDataRequestOptions> optionsReferenceGetter)
            : base(profileReferenceGetter, optionsReferenceGetter) {
            // The counter is static and incremented without synchronization, so ids are unique
            // only when requests are built on one thread; clones get a fresh id too.
            this.Id = ++instanceCount;
            this.Name = $"Old#{this.Id}";
            this.SiteFinder = siteFinder;
            this.Retriever = coalescenceRetriever;
            this._externalEndingCondition = endingCondition;
            // Checks this request's own running state first, so a stopped request ends even when
            // no external condition was given.
            this._endingCondition = () => !this.IsRunning || (endingCondition?.Invoke() ?? false);
        }

        public override IGeneralHierarchy AggregatedHierarchy => this.AggregatedSite;
        public List<CompactSite> Sites {
            get {
                if(this._sites != null) {
                    return this._sites;
                }
                // Computed lazily from the profile interval and cached until Invalidate; a null
                // finder yields an empty list. The aggregate is reset because it was built from
                // the previous list.
                this._sites = this.SiteFinder?.Invoke(this.BaseProfile.Interval).ToList() ?? [];
                this._aggregatedSite = null;
                return this._sites;
            }
        }

        public override IHistoricalDataRequest DeepClone()
            => ((IDeepCloneable<HistoricalDataRequest>)this).DeepClone();

        HistoricalDataRequest IDeepCloneable<HistoricalDataRequest>.DeepClone() {
            // Passes the external ending condition only, so the clone's condition consults
            // the clone's own running state.
            var clone = new HistoricalDataRequest(this.Retriever, this.SiteFinder, this._externalEndingCondition, this.ProfileReferenceGetter, this.OptionsReferenceGetter) {
                _sites = this._sites == null ? null : [.. this._sites],
                _aggregatedSite = this._aggregatedSite?.DeepClone()
            };
            base.CloneBaseMembers(clone);
            // Invalidating right after copying discards the copied sites and aggregate, so the
            // clone recomputes them on first access.
            clone.Invalidate();
            return clone;
        }

        public override IGeneralHierarchy GetHierarchyAt(int id) => this.Sites.FirstOrDefault(site => id == site.PersistenceState.Id);

        public override void Invalidate() {
            base.Invalidate();
            this._sites = null;
            this._aggregatedSite = null;
        }

        /// <summary>
        /// True when any resource in the computed profile lies outside the site's synchronous set.
        /// </summary>
        public bool HasAsynchronousOn(CompactSite site) => site.ResourceCoordinates.Where(r => this.ComputedProfile.Contains(r) && !site.SynchronousSet.Contains(r)).Any();

        public override string ToString() => $"{this.Id} AS=[{this.Sites.Count} sites, {this.AggregatedSite}] P=[{this.ComputedProfile.Description}] O=[{this.Options}]";

        /// <summary>
        /// Built on demand from Sites; reading Sites first may reset this field, so the
        /// null-coalescing assignment runs after the list is settled.
        /// </summary>
        private CompactSite AggregatedSite => this._aggregatedSite ??= CompactSite.Aggregate(this.Sites, false);
        private SiteFinder SiteFinder { get; }
    }
}
