/*
 * Adds or removes generated alarm resources on a device template. High and low thresholds each get
 * a computed resource tied to one source resource, created when the threshold is set and removed
 * when it is cleared. The threshold methods return true only when they changed the template, and
 * then also set the device's VirtualAlarmResourcesChanged flag. The no-link and device-changed
 * methods skip null and virtual devices and return true whenever their resource is present
 * afterwards.
 */
using System;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Business.Lean
{
    public static class LeanVirtualResourceProvider
    {
        /// <summary>
        /// A resource that cannot have virtual thresholds must not keep a high threshold, so a
        /// stored one is cleared before the alarm resource is managed.
        /// </summary>
        public static bool ManageLeanHighThresholdAlarm(LeanDevice device, LeanResourceDescriptor resource)
        {
            var alarmLimit = resource.VirtualAlarm?.High;
            if (!resource.CanHaveVirtualThresholds() && alarmLimit?.Threshold != null)
            {
                resource.VirtualAlarm.High.Threshold = null;
            }

            // ALM99901, indexed by the source resource id, names the generated resource, so each
            // source resource has at most one high alarm.
            return ManageLeanThresholdAlarm(device, resource, alarmLimit?.Threshold, "ALM99901", "high alarm");
        }

        public static bool ManageLeanLowThresholdAlarm(LeanDevice device, LeanResourceDescriptor resource)
        {
            var alarmLimit = resource.VirtualAlarm?.Low;
            if (!resource.CanHaveVirtualThresholds() && alarmLimit?.Threshold != null)
            {
                resource.VirtualAlarm.Low.Threshold = null;
            }

            // Same as the high path, but with ALM99902 and the "low alarm" expression.
            return ManageLeanThresholdAlarm(device, resource, alarmLimit?.Threshold, "ALM99902", "low alarm");
        }

        /// <summary>
        /// Returns false for a null or virtual device and true otherwise, whether the no-link
        /// resource already existed or is added now.
        /// </summary>
        public static bool ManageNoLinkAlarm(LeanDevice device)
        {
            if (device == null)
            {
                return false;
            }

            if (device.IsVirtual)
            {
                return false;
            }

            if (device.Template.ContainsResource(ResourceId.NoLink))
            {
                return true;
            }

            // OrderIndex is the current resource count plus one, for example 5 when the template
            // holds 4. The delay is the DefaultAlarmDelay setting read as minutes.
            var noLinkAlarm = new LeanResourceDescriptor
            {
                Acquired = true,
                Computed = new VirtualResourceComputation(VirtualResourceExpressionKeywords.NoLink),
                Id = ResourceId.NoLink,
                OrderIndex = device.Template.GetResources().Count + 1,
                AlarmDelay = TimeSpan.FromMinutes(Convert.ToDouble(GenericSettings.DefaultAlarmDelay.Value))
            };
            noLinkAlarm.AddSystemTag("alarm");
            device.Template.AddResource(noLinkAlarm);
            return true;
        }

        /// <summary>
        /// Mirrors ManageNoLinkAlarm for the device-changed resource, with the same return rules
        /// and ordering.
        /// </summary>
        public static bool ManageDeviceChangedAlarm(LeanDevice device)
        {
            if (device == null)
            {
                return false;
            }

            if (device.IsVirtual)
            {
                return false;
            }

            if (device.Template.ContainsResource(ResourceId.DeviceChanged))
            {
                return true;
            }

            var alarm = new LeanResourceDescriptor
            {
                Acquired = true, Computed = new VirtualResourceComputation(VirtualResourceExpressionKeywords.DeviceChanged),
                Id = ResourceId.DeviceChanged,
                OrderIndex = device.Template.GetResources().Count + 1,
                AlarmDelay = TimeSpan.FromMinutes(Convert.ToDouble(GenericSettings.DefaultAlarmDelay.Value))
            };
            alarm.AddSystemTag("alarm");
            device.Template.AddResource(alarm);
            return true;
        }

        /// <summary>
        /// There are four cases. A set threshold with no resource yet adds one and returns true,
        /// and a cleared threshold with a resource present removes it and returns true. A set
        /// threshold with a resource already present leaves that resource as it is and returns
        /// false, as does no threshold with no resource.
        /// </summary>
        private static bool ManageLeanThresholdAlarm(LeanDevice device,
                                                     LeanResourceDescriptor resource,
                                                     decimal? threshold,
                                                     string thresholdId,
                                                     string expression)
        {
            var hasThreshold = threshold != null;
            var thresholdResourceId = new ResourceId(thresholdId, new TypeCodeIndex(resource.Id.ToString()));
            var thresholdExists = device.Template.ContainsResource(thresholdResourceId);

            if (hasThreshold)
            {
                if (!thresholdExists)
                {
                    var minimumPersistence = resource.VirtualAlarm?.MinimumPersistence;
                    // The expression becomes, for example, "high alarm {0}" with the source id as
                    // its only argument, the form that HighAlarmRegex and LowAlarmRegex accept. An
                    // OrderIndex 0.01 above the source's, for example 3.01 after 3, lists the
                    // alarm right after its source. The virtual alarm's minimum persistence,
                    // possibly null, becomes the alarm delay.
                    var thresholdResource = new LeanResourceDescriptor
                    {
                        Acquired = resource.Acquired,
                        Computed = new VirtualResourceComputation($"{expression} {{0}}", resource.Id.ToString()),
                        Id = thresholdResourceId,
                        OrderIndex = resource.OrderIndex + 0.01m,
                        AlarmDelay = minimumPersistence
                    };
                    thresholdResource.AddSystemTag("alarm");
                    device.Template.AddResource(thresholdResource);
                    device.Mutation.VirtualAlarmResourcesChanged = true;
                    return true;
                }
            }
            else if (thresholdExists)
            {
                device.Template.RemoveResource(thresholdResourceId);
                device.Mutation.VirtualAlarmResourcesChanged = true;
                return true;
            }

            return false;
        }
    }
}
