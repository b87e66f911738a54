/*
 * A historical data request whose hierarchy comes from an ILeanDataFinder. The hierarchy is
 * fetched for the base profile's interval on first use and cached until Invalidate clears it.
 * Every hierarchy accessor returns that one cached hierarchy, whatever id is requested.
 */
using Dalvato.Go.Common.Interfaces;
using System;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Business.Data.Historical
{
    public class LeanDataRequest : AbstractHistoricalDataRequest, IDeepCloneable<LeanDataRequest>
    {
        private static int instanceCount;
        private readonly ILeanDataFinder _hierarchyFinder;
        private IGeneralHierarchy _hierarchy;

        #region Constructors

        /// <summary>
        /// Each instance takes the next value of a static counter as its Id and name; for example,
        /// the third request created is "Lean#3".
        /// </summary>
        public LeanDataRequest(ILeanDataFinder hierarchyFinder, CoalescenceRetriever coalescenceRetriever,
                               Func<Profiles.HistoricalDataProfile> profileReferenceGetter,
                               Func<HistoricalDataRequestOptions> optionsReferenceGetter)
            : base(profileReferenceGetter, optionsReferenceGetter)
        {
            _hierarchyFinder = hierarchyFinder;
            Retriever = coalescenceRetriever;
            Id = ++instanceCount;
            Name = $"Lean#{Id}";
        }
        #endregion

        public override IGeneralHierarchy AggregatedHierarchy => Hierarchy;

        public override IHistoricalDataRequest DeepClone()
        {
            return ((IDeepCloneable<LeanDataRequest>) this).DeepClone();
        }

        /// <summary>
        /// The clone shares the finder, retriever and getters and copies the base members. It is
        /// then invalidated, so it fetches its own hierarchy when first used.
        /// </summary>
        LeanDataRequest IDeepCloneable<LeanDataRequest>.DeepClone()
        {
            var result = new LeanDataRequest(_hierarchyFinder, Retriever, ProfileReferenceGetter, OptionsReferenceGetter);
            CloneBaseMembers(result);
            result.Invalidate();
            return result;
        }

        public override IGeneralHierarchy GetHierarchyAt(int id)
        {
            return Hierarchy;
        }

        public override void Invalidate()
        {
            base.Invalidate();
            _hierarchy = null;
        }

        private IGeneralHierarchy Hierarchy
            => _hierarchy ?? (_hierarchy = _hierarchyFinder.GetHierarchy(BaseProfile.Interval));
    }
}
