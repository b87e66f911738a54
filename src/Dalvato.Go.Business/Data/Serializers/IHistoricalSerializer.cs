/*
 * Builds and reads historical records for a site's historical datasets. The GetRecord members
 * produce a HistoricalRecord for a label's resources, a device or resource change, a site external
 * state or a system time change. The GetDeviceValue, GetResourceValue and GetContextChangeValue
 * members read values back out of a record. The length members give data sizes per device,
 * resource and label, and the settable Site holds the site being serialized.
 */
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Scheduler;
using System;

namespace Dalvato.Go.Business.Data.Serializers
{
    /// <summary>
    /// Generic interface that creates objects that allows serizalization of data stored in historical datasets.
    /// Many historical datasets can exists for a site.
    /// </summary>
    public interface IHistoricalSerializer
    {
        int DeviceDataLength(IGeneralDevice device);
        HistoricalContextChangeValue GetContextChangeValue(HistoricalRecord record);
        HistoricalDeviceValue GetDeviceValue(ResourceLabel label, IGeneralDevice device, HistoricalRecord record);
        HistoricalRecord GetRecordAllResources(ResourceLabel label);
        HistoricalRecord GetRecordDeviceVariation(ResourceLabel label, IGeneralDevice device, DeviceStatus deviceStatus);
        HistoricalRecord GetRecordResourceVariation(ResourceLabel label, IGeneralResource resource, ValueStatus valueStatus, object value);
        HistoricalRecord GetRecordSiteValue(ResourceExternalState externalState);
        HistoricalRecord GetRecordSynchronousResources(ResourceLabel label);
        HistoricalRecord GetRecordSystemTimeChange(DateTime timestamp, TimeSpan delta);
        HistoricalResourceValue GetResourceValue(ResourceLabel label, IGeneralResource resource, HistoricalRecord record);
        int ResourceDataLength(IGeneralResource resource);
        int SiteTotalDataLength(ResourceLabel label);
        /// <summary>
        /// Synchronous takes a ResourceLabel, while Total takes a plain string label.
        /// </summary>
        SiteProjection Synchronous(ResourceLabel label);
        SiteProjection Total(string label);
        bool IsBotched { get; }
        CompactSite Site { get; set; }
        short Version { get; }
    }
}
