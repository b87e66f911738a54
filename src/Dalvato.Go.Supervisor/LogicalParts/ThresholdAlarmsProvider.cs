/*
 * Keeps up to two derived logical alarm resources, a high one and a low one, for every physical
 * resource of a site, in step with that resource's user-defined thresholds. Each derived resource
 * sits on the same device as its physical resource, and its id is a fixed prefix, a dash and the
 * physical resource id. When a threshold has a value, a new boolean logical resource is built and
 * added; it copies the online state and, if a resource already sat at those coordinates, a deep
 * clone of that resource's user-defined info. When the threshold is null, any existing derived
 * resource is removed. LogicalPartProvider.AttachLogicalPart calls this inside the site edit.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    public static class ThresholdAlarmsProvider
    {
        /// <summary>
        /// Adds the resource identifier for the alarm threshold.
        /// </summary>
        /// <param name="site">The site.</param>
        /// <param name="alarmComputer">The alarm computer.</param>
        internal static void AddAlarmThresholdsLogicalResources(Business.Network.CompactSite site, IAlarmComputer alarmComputer)
        {
            // Only PhysicalResource entries are scanned, so the derived alarm resources, which are
            // LogicalResource, are never processed themselves.
            foreach (var physicalResource in site.Resources.OfType<PhysicalResource>()) // for each resources
            {
                // building resource identifiers for the new resources
                // eg: ALM99901-<resource id>
                string aboutResThresholdHighResourceId = "ALM99901";
                var currentResCoordinates = physicalResource.Coordinates.ResourceId;
                // For a physical resource with id X on device D, the high coordinates are D plus
                // the id parsed from "ALM99901-X".
                ResourceCoordinates highResCoords = physicalResource.Coordinates.DeviceCoordinates + ResourceId.TryParse(aboutResThresholdHighResourceId + "-" + currentResCoordinates);

                // The clone is taken before the resource is rebuilt so its user settings carry
                // over. DeepClone keeps the new resource from sharing the same object with the old
                // one.
                Business.Network.CompactResourceUserDefinedInfo selfUserDefinedClone = null;
                var existingHighResource = site.Resources.FirstOrDefault(x => x.Coordinates == highResCoords);
                if (existingHighResource != null)
                {
                    selfUserDefinedClone = existingHighResource.UserDefined.DeepClone();
                }

                // A high threshold having a value decides whether the high alarm resource is
                // rebuilt or removed.
                if (physicalResource.UserDefined.HighThreshold.HasValue)
                {
                    var highThresholdAlarmResource = new LogicalResource(highResCoords, TypeCodeIndexType.DiscreteAndAnalog, alarmComputer);

                    highThresholdAlarmResource.BeginEdit();
                    // The online state is copied once, when the resource is built.
                    highThresholdAlarmResource.IsOnline = physicalResource.IsOnline;
                    highThresholdAlarmResource.Translation = default;
                    highThresholdAlarmResource.ResourceType = ResourceType.DiscreteAndAnalog;
                    highThresholdAlarmResource.ValueType = DataValueType.Boolean;
                    // Both derived resources use these same type, value type, historical metadata
                    // and unit code values.
                    highThresholdAlarmResource.HistoricalMetadata = new(1, null, null);
                    highThresholdAlarmResource.MeasurementUnitCode = "VMU00021";

                    // With no earlier resource at these coordinates, the new resource keeps the
                    // UserDefined it was created with.
                    if (selfUserDefinedClone != null)
                        highThresholdAlarmResource.UserDefined = selfUserDefinedClone;

                    highThresholdAlarmResource.EndEdit();

                    site.Add(highThresholdAlarmResource);
                }
                else
                {
                    // With no high threshold, a derived resource left from earlier is removed. If
                    // none exists, nothing happens.
                    var resourceToRemove = site.Resources.FirstOrDefault(x => x.Coordinates == highResCoords);
                    if (resourceToRemove != null)
                        site.Remove(resourceToRemove.Coordinates);
                }

                //=====================================BEGIN LOW THRESHOLD=====================================
                string aboutResThresholdLowResourceId = "ALM99902";
                // The low resource follows the same pattern with the second prefix, for example D
                // plus the id parsed from "ALM99902-X".
                ResourceCoordinates lowResCoords = physicalResource.Coordinates.DeviceCoordinates + ResourceId.TryParse(aboutResThresholdLowResourceId + "-" + currentResCoordinates);

                // The clone is reset so the high resource's settings never reach the low one.
                selfUserDefinedClone = null;
                var existingLowResource = site.Resources.FirstOrDefault(x => x.Coordinates == lowResCoords);
                if (existingLowResource != null)
                {
                    selfUserDefinedClone = existingLowResource.UserDefined.DeepClone();
                }

                // A low threshold having a value decides whether the low alarm resource is rebuilt
                // or removed.
                if (physicalResource.UserDefined.LowThreshold.HasValue)
                {
                    var lowThresholdAlarmResource = new LogicalResource(lowResCoords, TypeCodeIndexType.DiscreteAndAnalog, alarmComputer);

                    lowThresholdAlarmResource.BeginEdit();
                    lowThresholdAlarmResource.IsOnline = physicalResource.IsOnline;
                    lowThresholdAlarmResource.Translation = default;
                    lowThresholdAlarmResource.ResourceType = ResourceType.DiscreteAndAnalog;
                    lowThresholdAlarmResource.ValueType = DataValueType.Boolean;
                    lowThresholdAlarmResource.HistoricalMetadata = new(1, null, null);
                    lowThresholdAlarmResource.MeasurementUnitCode = "VMU00021";

                    // As with the high resource, the earlier user settings are reused only when a
                    // low resource existed.
                    if (selfUserDefinedClone != null)
                        lowThresholdAlarmResource.UserDefined = selfUserDefinedClone;

                    lowThresholdAlarmResource.EndEdit();
                    site.Add(lowThresholdAlarmResource);
                }
                else
                {
                    // With no low threshold, a leftover low alarm resource is removed.
                    var resourceToRemove = site.Resources.FirstOrDefault(x => x.Coordinates == lowResCoords);
                    if (resourceToRemove != null)
                        site.Remove(resourceToRemove.Coordinates);
                }
            }
        }
    }
}
