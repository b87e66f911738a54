/*
 * Version 2 widens the version 1 projections and keys items by their position in the site. Each
 * label's projections get no interface predicate, accept any online device, and accept any
 * CompactResource, not only physical ones, that is flagged HasToBeSaved, online and labelled, with
 * IsSynchronous again required only in the synchronous set.
 */
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Data.Serializers.Versions
{
    // Tutte le risorse, ordinate secondo l'ordine del sito
    internal class HistoricalSerializerVersion2AllAndOrdered : HistoricalSerializerVersion1WithAlarms
    {
        #region IHistoricalSerializer members

        public override short Version => 2;

        #endregion IHistoricalSerializer members

        /// <summary>
        /// The key is the device's position from its site's OrderOf; anything that is not a
        /// CompactDevice gets -1.
        /// </summary>
        protected override int GetKey(IGeneralDevice device)
        {
            CompactDevice compactDevice = device as CompactDevice;
            if (compactDevice == null)
            {
                return -1;
            }

            return compactDevice.Site.OrderOf(compactDevice);
        }

        protected override int GetKey(IGeneralResource resource)
        {
            // Same rule for resources: a CompactResource goes through Site.OrderOf, any other
            // implementation yields -1.
            CompactResource compactResource = resource as CompactResource;
            if (compactResource == null)
            {
                return -1;
            }

            return compactResource.Site.OrderOf(compactResource);
        }

        protected override void InitializeSynchronous()
        {
            // As in version 1, repeated initialization clears and refills the existing dictionary.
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
                    null,
                    d => d.IsOnline,
                    r =>
                    {
                        CompactResource cr = r as CompactResource;
                        // The as cast makes non-compact resources fail the filter instead of
                        // throwing.
                        return cr != null && cr.HasToBeSaved && cr.IsSynchronous && r.IsOnline && r.Labels.Contains(label);
                    });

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
                    null,
                    d => d.IsOnline,
                    r =>
                    {
                        CompactResource cr = r as CompactResource;
                        // Without the IsSynchronous test, every resource in a synchronous
                        // projection also appears in the total projection for the same label.
                        return cr != null && cr.HasToBeSaved && r.IsOnline && r.Labels.Contains(label);
                    });

                _total.Add((string)label, projection);
            }
        }
    }
}
