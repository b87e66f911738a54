/*
 * Rebuilds a snapshot of one site's historical values by replaying stored records into two flat
 * arrays, one slot per device and one per resource, with the slot positions looked up through the
 * shared site data. A coalescence starts either from a full-resources record or empty. Later
 * variation and synchronous records then overwrite single slots, and CanAggregate tells the caller
 * whether a variation can still be merged without losing an already present value. Static
 * combinators build derived coalescences by applying a differential or an operation to each
 * resource listed in the site data's biased resource list. That list is filled once by the first
 * full initialization and then shared by every coalescence built on the same site data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Historical
{
    public sealed class HistoricalCoalescence : IDeepCloneable<HistoricalCoalescence>, IHistoricalCoalescence, IDeepCloneable<IHistoricalCoalescence>
    {
        /// <summary>
        /// Sentinel Id meaning no record has been applied yet; the update helpers replace it with
        /// the first record's Id they process.
        /// </summary>
        private const int NonAssignedId = -1;

        private readonly HistoricalSiteData _siteData;

        /// <summary>
        /// Stays null when the constructor runs with initializeToVoid false, until InitializeOn
        /// allocates it, so that path must call InitializeOn before any device access.
        /// </summary>
        private HistoricalDeviceValue[] _deviceValues;
        private HistoricalResourceValue[] _resourceValues;

        public HistoricalContextChangeValue ContextChange { get; private set; }
        public bool FatalError { get; private set; }
        public bool HasData { get; private set; }

        public Network.IGeneralHierarchy Hierarchy
        {
            get { return _siteData.Site; }
        }

        public int Id { get; private set; }

        public DateTime Timestamp { get; private set; }

        public CoalescenceType Type { get; private set; }

        public static HistoricalCoalescence CreateSingleRecord(ResourceLabel label, HistoricalSiteData siteData, HistoricalRecord record)
        {
            // A context-change coalescence keeps all device and resource slots Void and carries
            // only the decoded context change value plus the record's time and Id.
            var c = new HistoricalCoalescence(label, siteData, true)
                    {
                        Type = CoalescenceType.ContextChange,
                        ContextChange = siteData.Serializer.GetContextChangeValue(record),
                        Timestamp = record.Timestamp,
                        HasData = true,
                        Id = record.Id
                    };
            return c;
        }

        public static HistoricalCoalescence CreateSynchronousBased(ResourceLabel label, HistoricalSiteData siteData, HistoricalRecord initialRecordAll)
        {
            // InitializeOn allocates the device array that this constructor call deliberately
            // leaves unallocated.
            var c = new HistoricalCoalescence(label, siteData, false);
            c.InitializeOn(initialRecordAll, siteData);
            c.Type = CoalescenceType.SynchronousBased;
            return c;
        }

        public static IHistoricalCoalescence CreateSynchronousBased(IHistoricalCoalescence first, IHistoricalCoalescence second, HistoricalResourceDifferential differential)
        {
            // Returns null when the first argument is another implementation, because the biased
            // resource list is read from its private site data.
            var f = first as HistoricalCoalescence;
            if (null == f)
                return null;
            // The result takes its devices, timestamp and Id from the second (later) coalescence,
            // while its resources are cleared to Void and refilled only for biased resources. For
            // example, with DecimalDifference, present values 10 in first and 14 in second give a
            // present value of 4.
            var c = second.DeepClone();
            c.ClearResources();

            var biasedResources = f._siteData.BiasedResources;
            foreach (var r in biasedResources)
            {
                var coords = r.Coordinates;
                var v1 = first[coords];
                var v2 = second[coords];
                c[coords] = differential(r, v1, v2);
            }

            return c;
        }

        public static IHistoricalCoalescence CreateSynchronousBased(List<IHistoricalCoalescence> coalescences, HistoricalResourceOperation operation)
        {
            // Only concrete coalescences are used to pick the template and the biased list, while
            // the values handed to the operation are read from every element of the original list,
            // in list order.
            var c = null != coalescences ? coalescences.OfType<HistoricalCoalescence>().ToList() : null;
            if (null == c || c.Count == 0)
                return null;

            // The last coalescence supplies the device values, timestamp and Id, so the result
            // describes the end of the aggregated span.
            var result = c[c.Count - 1].DeepClone();
            result.ClearResources();

            var biasedResources = c[0]._siteData.BiasedResources;
            foreach (var r in biasedResources)
            {
                var coords = r.Coordinates;
                var submittedValues = coalescences.Select(v => new Pair<DateTime, HistoricalResourceValue>(v.Timestamp, v[coords])).ToList();
                var computedValue = operation(r, submittedValues);
                result[coords] = computedValue;

                // The owning device slot follows the computed resource's historical status and is
                // forced to an Ok connection, so a present aggregated value is never reported
                // under a disconnected device.
                var deviceValue = result[coords.DeviceCoordinates];
                deviceValue.Historical = computedValue.Historical;
                deviceValue.External = DeviceStatus.Ok;
                result[coords.DeviceCoordinates] = deviceValue;
            }

            return result;
        }

        public static HistoricalCoalescence CreateVariationAggregation(ResourceLabel label, HistoricalSiteData siteData)
        {
            return new HistoricalCoalescence(label, siteData, true) {Type = CoalescenceType.VariationAggregation};
        }

        public void Add(HistoricalRecord record, bool preventOverwriting)
        {
            // Time and Id advance even for SiteState records, which otherwise change nothing.
            Timestamp = record.Timestamp;
            Id = record.Id;

            switch (record.Type)
            {
                case HistoricalRecordType.SiteState:
                    return;

                case HistoricalRecordType.AllResources:
                    // A full record rebuilds both arrays from scratch, discarding every earlier
                    // slot value.
                    InitializeOn(record, _siteData);
                    break;

                case HistoricalRecordType.SynchronousOnly:
                    // Only resources in the synchronous set are decoded; all other slots keep
                    // their previous values.
                    foreach (var r in _siteData.Site.HistoricalSerializer.Synchronous(Label).Resources)
                    {
                        UpdateResourceValue(r, record, _siteData, preventOverwriting);
                    }

                    break;

                case HistoricalRecordType.DeviceVariation:
                    Network.CompactDevice device = null;
                    try
                    {
                        device = _siteData.GetDevice(record.RefId);
                    }
                    catch (KeyNotFoundException) { }
                    UpdateDeviceValue(device, record, _siteData, preventOverwriting);
                    break;

                case HistoricalRecordType.ResourceVariation:
                    Network.IGeneralResource resource = null;
                    try
                    {
                        resource = _siteData.GetResource(record.RefId);
                    }
                    catch (KeyNotFoundException) { }
                    UpdateResourceValue(resource, record, _siteData, preventOverwriting);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Answers whether a variation record can be merged without overwriting a present value:
        /// true only when the target slot is not yet Present. Full, synchronous and site-state
        /// records never aggregate.
        /// </summary>
        public bool CanAggregate(HistoricalRecord record)
        {
            switch (record.Type)
            {
                case HistoricalRecordType.SiteState:
                case HistoricalRecordType.AllResources:
                case HistoricalRecordType.SynchronousOnly:
                    return false;

                case HistoricalRecordType.DeviceVariation:
                    try
                    {
                        var device = _siteData.GetDevice(record.RefId);
                        var deviceValueIndex = _siteData[device.Coordinates];
                        // A sentinel index (-1 or -2) is turned into an exception so the catch
                        // below treats it like an unknown RefId.
                        if (0 > deviceValueIndex)
                            throw new ApplicationException("deviceValueIndex should be non-negative");

                        return _deviceValues[deviceValueIndex].Historical != HistoricalStatus.Present;
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace(TraceLevel.Warning, string.Format("FATAL error occurred while testing the possibility to aggregate the {0} record to a coalescence (device variation). Exception: {1}", record, e.Message));
                        FatalError = true;
                        return false;
                    }

                case HistoricalRecordType.ResourceVariation:
                    try
                    {
                        var resource = _siteData.GetResource(record.RefId);
                        var resourceValueIndex = _siteData[resource.Coordinates];
                        if (0 > resourceValueIndex)
                            throw new ApplicationException("resourceValueIndex should be non-negative");

                        return _resourceValues[resourceValueIndex].Historical != HistoricalStatus.Present;
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace(TraceLevel.Warning, string.Format("FATAL error occurred while testing the possibility to aggregate the {0} record to a coalescence (resource variation). Exception: {1}", record, e.Message));
                        FatalError = true;
                        return false;
                    }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Device slots are left untouched; the static combinators rely on this to keep device
        /// states from the cloned template.
        /// </summary>
        public void ClearResources()
        {
            for (var i = 0; i < _resourceValues.Length; ++i)
                _resourceValues[i] = HistoricalResourceValue.Void;
        }

        /// <summary>
        /// Comparison is by value, because Void and the other sentinels are new instances on every
        /// access and the == operator compares their fields.
        /// </summary>
        public bool ContainsValue(ResourceCoordinates coordinates)
        {
            var value = this[coordinates];

            return value != HistoricalResourceValue.NotInConfiguration &&
                   value != HistoricalResourceValue.NotToBeSaved &&
                   value != HistoricalResourceValue.Void;
        }

        public HistoricalDeviceValue this[DeviceCoordinates coordinates]
        {
            get
            {
                // Site data index -2 means the device is not in the configuration and -1 means it
                // is not to be saved. Any other value is an array position.
                var index = _siteData[coordinates];
                return -2 == index ? HistoricalDeviceValue.NotInConfiguration :
                        -1 == index ? HistoricalDeviceValue.NotToBeSaved : _deviceValues[index];
            }
            private set
            {
                var index = _siteData[coordinates];
                // Writes to sentinel positions are dropped silently, so setting a value for an
                // unsaved device has no effect.
                if (-2 == index || -1 == index)
                    return;

                _deviceValues[index] = value;
            }
        }

        public HistoricalResourceValue this[ResourceCoordinates coordinates]
        {
            get
            {
                var index = _siteData[coordinates];
                return -2 == index ? HistoricalResourceValue.NotInConfiguration :
                        -1 == index ? HistoricalResourceValue.NotToBeSaved : _resourceValues[index];
            }
            set
            {
                var index = _siteData[coordinates];
                if (-2 == index || -1 == index)
                    return;

                _resourceValues[index] = value;
            }
        }

        public HistoricalCoalescence DeepClone()
        {
            // The clone shares the label and site data, so it keeps the same slot layout and
            // biased resource list. Its freshly allocated Void arrays are replaced below.
            var c = new HistoricalCoalescence(Label, _siteData, true) { ContextChange = ContextChange };

            c._deviceValues = new HistoricalDeviceValue[_deviceValues.Length];
            // Device values are structs, so copying the array already makes independent values.
            _deviceValues.CopyTo(c._deviceValues, 0);

            c._resourceValues = new HistoricalResourceValue[_resourceValues.Length];
            for (var i = 0; i < _resourceValues.Length; ++i)
            {
                // Resource values are reference objects and are cloned one by one so that edits on
                // the clone cannot leak back.
                c._resourceValues[i] = _resourceValues[i].DeepClone();
            }

            c.Type = Type;
            c.HasData = HasData;
            c.Timestamp = Timestamp;
            c.Id = Id;
            c.FatalError = FatalError;

            return c;
        }

        public void FillUpWith(IHistoricalCoalescence coalescence)
        {
            if (!(coalescence is HistoricalCoalescence c))
                return;

            // Slots are copied by index, so filling is done only between coalescences whose
            // Hierarchy is the same object.
            if (ReferenceEquals(c.Hierarchy, Hierarchy) == false)
                return;

            for (var i = 0; i < _resourceValues.Length; ++i)
            {
                // Only Void slots are filled. Values this coalescence already holds, including
                // sentinel or error values, take precedence.
                if (_resourceValues[i] == HistoricalResourceValue.Void)
                    _resourceValues[i] = c._resourceValues[i];
            }

            for (var i = 0; i < _deviceValues.Length; ++i)
            {
                if (_deviceValues[i] == HistoricalDeviceValue.Void)
                    _deviceValues[i] = c._deviceValues[i];
            }
        }

        public bool HasResourceDataOn(IEnumerable<ResourceCoordinates> filtered)
        {
            return HasDataOn(filtered, searchDeviceValue: false, searchResourceValues: true);
        }
        
        IHistoricalCoalescence IDeepCloneable<IHistoricalCoalescence>.DeepClone()
        {
            return DeepClone();
        }

        private HistoricalCoalescence(ResourceLabel label, HistoricalSiteData siteData, bool initializeToVoid)
        {
            Label = label;
            // Timestamp falls back to the site's valid start time until a record supplies one.
            _siteData = siteData ?? throw new ArgumentNullException("siteData");

            Timestamp = siteData.Site.ValidStartTime;
            Id = NonAssignedId;

            // Resource slots are always allocated as Void, even when the device array is left for
            // InitializeOn.
            InitializeResourceValues(_siteData.Site.HistoricalSerializer.Total(Label).Resources.Count);

            if (!initializeToVoid)
                return;

            _deviceValues = new HistoricalDeviceValue[_siteData.Site.HistoricalSerializer.Total(Label).Devices.Count];
            for (var i = 0; i < _deviceValues.Length; ++i)
            {
                _deviceValues[i] = HistoricalDeviceValue.Void;
            }
        }

        private ResourceLabel Label { get; set; }

        private bool HasDataOn(IEnumerable<ResourceCoordinates> filtered, bool searchDeviceValue, bool searchResourceValues)
        {
            var filteredCoordinates = filtered.ToList();

            if (searchDeviceValue)
            {
                foreach (var r in filteredCoordinates)
                {
                    var di = _siteData[r.DeviceCoordinates];
                    // Negative indices are sentinel positions and count as having no data.
                    if (di >= 0 && _deviceValues[di] != HistoricalDeviceValue.Void)
                        return true;
                }
            }

            if (searchResourceValues)
            {
                foreach (var r in filteredCoordinates)
                {
                    var di = _siteData[r];
                    if (di >= 0 && _resourceValues[di] != HistoricalResourceValue.Void)
                        return true;
                }
            }

            return false;
        }

        private void InitializeOn(HistoricalRecord initialRecordAll, HistoricalSiteData siteData)
        {
            Timestamp = initialRecordAll.Timestamp;
            Id = initialRecordAll.Id;

            // The device array starts from default struct values; devices whose index is a
            // sentinel keep that default because UpdateDeviceValue skips them.
            _deviceValues = new HistoricalDeviceValue[_siteData.Site.HistoricalSerializer.Total(Label).Devices.Count];
            foreach (var d in siteData.Site.HistoricalSerializer.Total(Label).Devices)
            {
                UpdateDeviceValue(d, initialRecordAll, siteData, false);
            }

            InitializeResourceValues(_siteData.Site.HistoricalSerializer.Total(Label).Resources.Count);
            // The first full initialization on a site data fixes the biased list to all saved
            // resources. Later calls reuse whatever list is already stored there.
            siteData.BiasedResources = (null != siteData.BiasedResources) ? siteData.BiasedResources : siteData.Site.HistoricalSerializer.Total(Label).Resources.ToList();
            foreach (var r in siteData.BiasedResources)
            {
                UpdateResourceValue(r, initialRecordAll, siteData, false);
            }
        }

        private void InitializeResourceValues(int n)
        {
            _resourceValues = new HistoricalResourceValue[n];
            for (var i = 0; i < n; ++i)
            {
                _resourceValues[i] = HistoricalResourceValue.Void;
            }
        }

        private void UpdateDeviceValue(Network.IGeneralDevice device, HistoricalRecord record, HistoricalSiteData siteData, bool preventOverwriting)
        {
            if (null == device)
                return;

            if (Id == NonAssignedId)
                Id = record.Id;

            var deviceValueIndex = _siteData[device.Coordinates];
            if (deviceValueIndex < 0)
                return;

            // With preventOverwriting, a device already marked Present keeps its earlier value and
            // the record is ignored for it.
            if (preventOverwriting && _deviceValues[deviceValueIndex].Historical == HistoricalStatus.Present)
                return;

            var value = siteData.Serializer.GetDeviceValue(Label, device, record);

            _deviceValues[deviceValueIndex] = value;
            // HasData is never reset here, so one non-Void write keeps it true.
            if (value != HistoricalDeviceValue.Void)
                HasData = true;
        }

        private void UpdateResourceValue(Network.IGeneralResource resource, HistoricalRecord record, HistoricalSiteData siteData, bool preventOverwriting)
        {
            if (null == resource)
                return;

            if (Id == NonAssignedId)
                Id = record.Id;

            var resourceValueIndex = _siteData[resource.Coordinates];
            var mustTreatResource = true;
            if (resourceValueIndex < 0)
            {
                // Sentinel indices mean the resource is not configured or not saved and are
                // skipped. Any other negative index is an inconsistency and throws.
                if (-2 == resourceValueIndex || -1 == resourceValueIndex)
                    mustTreatResource = false;
                else
                    throw new ApplicationException("resourceValueIndex should be non-negative");
            }

            // Example: with preventOverwriting true and a slot already Present, calculated is
            // false and the earlier value survives. With preventOverwriting false, the slot is
            // always re-decoded.
            var calculated = mustTreatResource && (!preventOverwriting || _resourceValues[resourceValueIndex].Historical != HistoricalStatus.Present);
            if (calculated && mustTreatResource)
            {
                var value = siteData.Serializer.GetResourceValue(Label, resource, record);

                // FatalError is sticky: a later good value does not clear it.
                if (value.FatalError)
                    FatalError = true;

                _resourceValues[resourceValueIndex] = value;
                if (value != HistoricalResourceValue.Void)
                {
                    HasData = true;

                    var deviceValueIndex = _siteData[resource.Device.Coordinates];
                    if (0 <= deviceValueIndex)
                        _deviceValues[deviceValueIndex].Historical = HistoricalStatus.Present;
                }

                // HasData is set only when a non-Void value was written.
                HasData = HasData || value != HistoricalResourceValue.Void;
            }
        }
    }
}
