/*
 * Version 1 of the historical serializer builds, for each resource label, a synchronous and a
 * total site projection keyed by the label's string form. Both filter for physical interfaces,
 * online physical devices and resources that are PhysicalResource, flagged HasToBeSaved, online
 * and carrying the label; the synchronous set also requires IsSynchronous. The nested update step
 * brings a site from version 0 to 1 by setting its version and marking its alarm resources for
 * saving.
 */
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Data.Serializers.Versions
{
    // Ordine iniziale strumenti/risorse, con allarmi e nessun'altro tipo di famiglia
    internal class HistoricalSerializerVersion1WithAlarms : HistoricalSerializerVersion0Default
    {
        #region IHistoricalSerializer members

        public override short Version => 1;

        #endregion IHistoricalSerializer members


        #region Internal types

        internal class SerializerUpdate0To1 : HistoricalSerializerSiteUpdateStep
        {
            public override void Apply(CompactSite site)
            {
                // EndEdit below runs only when BeginEdit returned false.
                bool openedAnEditSession = site.BeginEdit( );

                site.HistoricalSerializerVersion = ToVersion;
                // Each alarm CompactResource in site.OnLine.Resources is flagged HasToBeSaved, the
                // flag the projections below filter on.
                foreach (var alarm in site.OnLine.Resources.OfType<CompactResource>( ).Where(r => r.IsAlarm))
                {
                    alarm.HasToBeSaved = true;
                }

                if (!openedAnEditSession)
                {
                    site.EndEdit( );
                }

                TraceResult(site, ToVersion);
            }

            public override short FromVersion => 0;
            public override short ToVersion => 1;
        }

        #endregion Internal types

        protected override void InitializeSynchronous()
        {
            // Repeated initialization clears and reuses the existing dictionary, so entries from
            // an earlier call do not remain.
            if (_synchronous == null)
            {
                _synchronous = new Dictionary<string, SiteProjection>( );
            }
            else
            {
                _synchronous.Clear( );
            }

            foreach (var label in ResourceLabel.Items)
            {
                var projection = new SiteProjection(
                    _site,
                    i => i is PhysicalInterface,
                    d => d.IsOnline && d is PhysicalDevice,
                    r =>
                    {
                        PhysicalResource pr = r as PhysicalResource;
                        return pr != null && pr.HasToBeSaved && pr.IsSynchronous && r.IsOnline && r.Labels.Contains(label);
                    });

                // Dictionary.Add throws if two labels convert to the same string key.
                _synchronous.Add((string)label, projection);
            }
        }

        protected override void InitializeTotal()
        {
            if (_total == null)
            {
                _total = new Dictionary<string, SiteProjection>( );
            }
            else
            {
                _total.Clear( );
            }

            foreach (var label in ResourceLabel.Items)
            {
                var projection = new SiteProjection(
                    _site,
                    i => i is PhysicalInterface,
                    d => d.IsOnline && d is PhysicalDevice,
                    r =>
                    {
                        PhysicalResource pr = r as PhysicalResource;
                        // Same filter as the synchronous set without the IsSynchronous test, so
                        // each synchronous projection's resources are a subset of the total one
                        // for that label.
                        return pr != null && pr.HasToBeSaved && r.IsOnline && r.Labels.Contains(label);
                    });

                _total.Add((string)label, projection);
            }
        }
    }
}
