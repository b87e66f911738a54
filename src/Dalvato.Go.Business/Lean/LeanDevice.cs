using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Business.Lean.AutoDiscovery;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// A device of the Lean equipment: where it is (<see cref="Coordinates"/>), the template it
    /// was made from (a copy of its own, <see cref="Template"/>, and the id of the original) and
    /// the virtual resources its template gets (no-link, device changed, threshold alarms).
    /// </summary>
    public sealed class LeanDevice : IDeepCloneable<LeanDevice>
    {
        /// <summary>
        /// The ids the threshold alarms of a resource carry, high then low.
        /// </summary>
        private static readonly string[] ThresholdAlarmIds = { "ALM99901", "ALM99902" };

        public LeanDevice()
        {
            Mutation = new LeanDeviceMutation(this);
        }

        public DeviceCoordinates Coordinates { get; set; }

        public LeanDeviceTemplate Template { get; set; }

        /// <summary>
        /// The id of the template this device's template was copied from.
        /// </summary>
        public Guid OriginalTemplateId { get; set; }

        public bool IsVirtual { get; set; }

        public AutoDiscoveryInfo AutoDiscoveryInfo { get; set; }

        /// <summary>
        /// Made from one of the detection templates, so its real model is still to be found.
        /// </summary>
        public bool IsAutoDiscovery => OriginalTemplateId == LeanDeviceTemplate.MicronetDetectionGuid || OriginalTemplateId == LeanDeviceTemplate.ModbusDetectionGuid;

        public EditingState EditingState { get; private set; } = new EditingState();

        public LeanDeviceMutation Mutation { get; private set; }

        /// <summary>
        /// Gives the template the virtual resources that depend on no other resource: the no-link
        /// and the device-changed alarms.
        /// </summary>
        public void DefineIndependentVirtualResources()
        {
            LeanVirtualResourceProvider.ManageNoLinkAlarm(this);
            LeanVirtualResourceProvider.ManageDeviceChangedAlarm(this);
        }

        /// <summary>
        /// Gives the template the threshold alarms its resource of the given id asks for (and
        /// takes away those it no longer asks for).
        /// </summary>
        public void DefineDependentVirtualResources(ResourceId resourceId)
        {
            var resource = Template?.GetResources().FirstOrDefault(r => r.Id == resourceId);
            if (resource == null)
                return;
            if (LeanVirtualResourceProvider.ManageLeanHighThresholdAlarm(this, resource))
                Mutation.VirtualAlarmResourcesChanged = true;
            if (LeanVirtualResourceProvider.ManageLeanLowThresholdAlarm(this, resource))
                Mutation.VirtualAlarmResourcesChanged = true;
        }

        /// <summary>
        /// <see cref="DefineDependentVirtualResources"/> for every resource that is not virtual.
        /// </summary>
        public void DefineAllDependentVirtualResources()
        {
            if (Template == null)
                return;
            foreach (var resource in Template.GetResources().Where(r => !r.IsVirtual).ToList())
                DefineDependentVirtualResources(resource.Id);
        }

        /// <summary>
        /// The threshold alarms of a resource are acquired when the resource is.
        /// </summary>
        public void SynchronizeVirtualAlarmsAcquiredState(LeanResourceDescriptor resource)
        {
            if (Template == null || resource == null)
                return;
            foreach (var alarmId in ThresholdAlarmIds)
            {
                var id = new ResourceId(alarmId, new TypeCodeIndex(resource.Id.ToString()));
                var alarm = Template.GetResources().FirstOrDefault(r => r.Id == id);
                if (alarm != null)
                    alarm.Acquired = resource.Acquired;
            }
        }

        /// <summary>
        /// The ids of the resources the device acquires from the field (the virtual ones are
        /// computed here).
        /// </summary>
        public List<ResourceId> GetRelevantNonVirtualResourcesIds()
            => Template?.GetAcquiredResources().Where(r => !r.IsVirtual).Select(r => r.Id).ToList() ?? new List<ResourceId>();

        public List<ResourceId> GetCommandIds()
            => Template?.Commands.Select(c => c.Id).ToList() ?? new List<ResourceId>();

        /// <summary>
        /// Makes the template the device's own and its original.
        /// </summary>
        public void ReplaceOriginalTemplate(LeanDeviceTemplate template)
        {
            Template = template;
            OriginalTemplateId = template.Id;
        }

        /// <summary>
        /// Gives the device a copy of the template for the parts named in <paramref name="changes"/>,
        /// keeping its own for the others (its documents and images copied to the new template id).
        /// Tells whether the device's template changed.
        /// </summary>
        public bool ApplyTemplate(LeanDeviceTemplate template, LeanDeviceChanges changes, LeanFileSystemAssetManager assetManager)
        {
            var next = template.DeepClone();
            if (Template != null)
                CopyParts(Template, next, changes.Inverse(), assetManager);
            if (next == Template && next.Id == Template.Id)
                return false;

            var profile = next.HasADifferentAcquisitionProfileFrom(Template);
            Template = next;
            AfterTemplateChange(profile.DifferentAcquisitionProfile);
            return true;
        }

        /// <summary>
        /// Takes from the template the parts named in <paramref name="changes"/>, keeping its own
        /// template (and template id) for the rest.
        /// </summary>
        public void UpdateMetadataFrom(LeanDeviceTemplate template, LeanDeviceChanges changes, LeanFileSystemAssetManager assetManager)
        {
            if (Template == null || template == null)
                return;
            var previous = Template.DeepClone();
            CopyParts(template, Template, changes, assetManager);
            AfterTemplateChange(Template.HasADifferentAcquisitionProfileFrom(previous).DifferentAcquisitionProfile);
        }

        private void AfterTemplateChange(bool differentAcquisitionProfile)
        {
            DefineIndependentVirtualResources();
            DefineAllDependentVirtualResources();
            if (differentAcquisitionProfile)
                Mutation.AcquisitionProfileChanged = true;
            EditingState.Stain();
        }

        /// <summary>
        /// Copies the named parts of one template onto another. The resource parts go by resource
        /// id, to the resources both templates hold; alarm resources' metadata is AlarmMetadata,
        /// the others' ResourceMetadata.
        /// </summary>
        private static void CopyParts(LeanDeviceTemplate from, LeanDeviceTemplate to, LeanDeviceChanges parts, LeanFileSystemAssetManager assetManager)
        {
            if (parts.Model)
            {
                to.Model = from.Model?.DeepClone();
                to.Communication = from.Communication?.DeepClone();
            }

            if (parts.DeviceIdentity)
            {
                to.Alias = from.Alias;
                to.ApplianceSerialNumber = from.ApplianceSerialNumber;
                to.ModbusTcpAddress = from.ModbusTcpAddress;
                to.ModbusTcpName = from.ModbusTcpName;
                to.QrCode = from.QrCode;
            }

            if (parts.DeviceInfo)
            {
                to.ApplianceModel = from.ApplianceModel;
                to.AuthoringNotes = from.AuthoringNotes?.DeepClone();
                to.LinkLabel = from.LinkLabel;
                to.LinkUrl = from.LinkUrl;
            }

            if (parts.DeviceCategories)
                to.SetCustomTags(from.CustomTags);

            if (parts.DeviceFile)
            {
                to.FileLabel = from.FileLabel;
                if (from.Id != to.Id)
                    assetManager?.CopyDocument(from.Id.ToString(), to.Id.ToString());
            }

            if (parts.DeviceImage && from.Id != to.Id)
                assetManager?.CopyImage(from.Id.ToString(), to.Id.ToString());

            if (parts.PointGroups)
            {
                to.Axes = from.Axes.Select(a => a.DeepClone()).ToList();
                to.ChartTimeInterval = from.ChartTimeInterval;
            }

            foreach (var target in to.GetResources())
            {
                var source = from.GetResources().FirstOrDefault(r => r.Id == target.Id);
                if (source == null)
                    continue;

                var isAlarm = target.TheoreticalResourceType == Dalvato.Go.Constants.Enums.Legacy.ResourceType.Alarm;
                if (isAlarm ? parts.AlarmMetadata : parts.ResourceMetadata)
                {
                    target.Alias = source.Alias;
                    target.Unit = source.Unit;
                    target.UnitCodeSelected = source.UnitCodeSelected;
                    target.ChartColor = source.ChartColor;
                    target.OrderIndex = source.OrderIndex;
                    target.Notify = source.Notify;
                    target.Online = source.Online;
                    target.LoggedHistorical = source.LoggedHistorical;
                    target.LoggedQuick = source.LoggedQuick;
                    target.Pinned = source.Pinned;
                    target.Starred = source.Starred;
                    target.Energy = source.Energy;
                    target.Haccp = source.Haccp;
                    target.SetCustomTags(source.CustomTags);
                }

                if (parts.AlarmDelays)
                    target.AlarmDelay = source.AlarmDelay;

                if (parts.VirtualAlarmThresholds)
                    target.VirtualAlarm = source.VirtualAlarm?.DeepClone();
            }

            to.InvalidateAcquiredResourceList();
        }

        /// <summary>
        /// A copy with its own template; the editing state stays shared.
        /// </summary>
        public LeanDevice DeepClone()
        {
            var clone = (LeanDevice)MemberwiseClone();
            clone.Template = Template?.DeepClone();
            clone.Mutation = new LeanDeviceMutation(clone);
            return clone;
        }

        public override string ToString() => $"{Coordinates} {Template}";
    }
}
