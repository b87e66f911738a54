/*
 * Creates the supervisor's own logical parts in a CompactSite and keeps them current, using the
 * descriptor table held by SupervisorVirtualDevice. AttachLogicalPart can first create the missing
 * parts inside a site edit. It adds the threshold alarm resources first, then the system
 * interface, the system device and one resource per descriptor. It then sets producer and
 * translation on every descriptor coordinate that holds a LogicalResource, initializes producers
 * and invalidates the site. GetLogical turns one descriptor into a new resource, and
 * SetLogicalInfo applies the descriptor parts that also suit resources already in the site.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    /// <summary>
    /// Logical part descriptor provider.
    /// </summary>
    public static class LogicalPartProvider
    {
        /// <summary>
        /// Returns null when the coordinates have no descriptor. AddTelevisGoLogicalDevice only
        /// passes keys of the same table, so it always gets a resource.
        /// </summary>
        public static LogicalResource GetLogical(ResourceCoordinates coordinates, IAlarmComputer alarmComputer)
        {
            if (!SupervisorDeviceDescriptors.TryGetValue(coordinates, out LogicalResourceDescriptor descriptor))
                return null;

            LogicalResource logicalResource = new(coordinates, alarmComputer);

            // All descriptor values are assigned inside one BeginEdit/EndEdit bracket on the new
            // resource.
            logicalResource.BeginEdit();

            logicalResource.ResourceType = descriptor.ResourceType;
            logicalResource.ValueType = descriptor.ValueType;
            logicalResource.HistoricalMetadata = descriptor.HistoricalMetadata;
            logicalResource.MeasurementUnitCode = descriptor.MeasurementUnitCode;
            logicalResource.UserDefined.AlarmDelay = descriptor.AlarmDelay;
            // The descriptor flag is inverted here: InitializeAsOffline true gives IsOnline false.
            logicalResource.IsOnline = !descriptor.InitializeAsOffline;

            logicalResource.EndEdit();
            return logicalResource;
        }

        /// <summary>
        /// Producer and translation are set here rather than in GetLogical, so they also reach
        /// resources that already existed in the site. It does nothing for coordinates without a
        /// descriptor.
        /// </summary>
        public static void SetLogicalInfo(LogicalResource logical)
        {
            if (!SupervisorDeviceDescriptors.TryGetValue(logical.Coordinates, out LogicalResourceDescriptor descriptor))
                return;

            logical.SetProducer(descriptor.Producer);
            logical.Translation = descriptor.Translation;
        }

        internal static CompactSite AttachLogicalPart(this CompactSite site, bool createIfMissing, IAlarmComputer alarmComputer)
        {
            if (createIfMissing)
            {
                // The result of BeginEdit decides who closes the edit: EndEdit below runs only
                // when it returned false.
                bool wasEditingSite = site.BeginEdit();

                // Threshold alarm resources are rebuilt before the system interface and device are
                // checked.
                ThresholdAlarmsProvider.AddAlarmThresholdsLogicalResources(site, alarmComputer);

                AddTelevisGoLogicalDevice(site, alarmComputer);

                if (wasEditingSite == false)
                    site.EndEdit();
            }

            // for all logical resource
            foreach (var theLogical in SupervisorDeviceDescriptors.Keys.Select(coordinates => site[coordinates]).OfType<LogicalResource>())
                SetLogicalInfo(theLogical);

            // initialize producers
            site.InitializeProducers();

            // invalidate the site
            site.Invalidate();

            // Returns the same site instance it was given.
            return site;
        }

        #region Private Methods
        /// <summary>
        /// The keys of this table are the coordinates of every supervisor logical resource, and
        /// they drive both creation and the SetLogicalInfo pass.
        /// </summary>
        private static Dictionary<ResourceCoordinates, LogicalResourceDescriptor> SupervisorDeviceDescriptors => SupervisorVirtualDevice.Descriptors;

        private static void AddTelevisGoLogicalDevice(CompactSite site, IAlarmComputer alarmComputer)
        {
            // The interface and device are created only when absent, so repeated attaches add no
            // duplicates.
            if (site[InterfaceCoordinates.SystemInterfaceCoordinates] is null)
            {
                var interfaz = new LogicalInterface(InterfaceCoordinates.SystemInterfaceCoordinates);

                // add the logical interface
                interfaz.BeginEdit();
                // The interface gets no properties; it only passes through an empty edit before
                // being added.
                interfaz.EndEdit();

                site.Add(interfaz);
            }

            if (site[DeviceCoordinates.SystemDeviceCoordinates] is null)
            {
                var device = new LogicalDevice(DeviceCoordinates.SystemDeviceCoordinates);
                device.BeginEdit();
                device.ModelName = "TelevisGo";
                device.EndEdit();

                site.Add(device);
            }

            // Only descriptor coordinates missing from the site get a fresh resource. Existing
            // ones keep their state and are updated later by SetLogicalInfo.
            foreach (var coordinates in SupervisorDeviceDescriptors.Keys.Where(coordinates => site[coordinates] is null))
            {
                site.Add(GetLogical(coordinates, alarmComputer));
            }
        }
        #endregion Private Methods
    }
}
