using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridResourceDTO
    {
        public DateTime AlarmActiveSince { get; set; }
        public int AlarmDelay { get; set; }
        public string AlarmElapsedTime { get; set; }
        public AlarmInternalState AlarmState { get; set; }
        /// <summary>
        /// calculated name can be Physical or Logical accordion to settings.
        /// </summary>
        public string CalculatedName { get; set; }
        public string CalculatedShortName { get; set; }
        public ResourceCoordinates Coordinates { get; set; }
        /// <summary>
        /// Must be set before Enabled or HierarchicalId is read; both read it without a null check.
        /// </summary>
        public NetworkGridDeviceDTO Device { get; set; }

        /// <summary>
        /// Enables the resource view if the device is online, the resource exists on the device and state is reliable
        /// </summary>
        public bool Enabled
        {
            get
            { 
                // Stricter than the device's Enabled: it also needs the device online and not
                // NotSupported.
                return Device.IsOnLine
                    && IsOnLine
                    && Device.DeviceState != DeviceState.NotSupported
                    && Device.DeviceState != DeviceState.NotDetected && Device.DeviceState != DeviceState.Masked; 
            }
        }

        /// <summary>
        /// Identifier in the hierarchy
        /// </summary>
        public string HierarchicalId
        {
            get
            {
                // Device.Network must be set too. Network 3, device 12 and resource 7 give
                // "ifc3:dev12:res7".
                return "ifc" + Device.Network.Id + ":dev" + Device.Id + ":res" + Id;
            }
        }

        public string Id { get; set; }
        /// <summary>
        /// True if resource is on the device
        /// (Identifies if the resource is free or not)
        /// </summary>
        public bool IsOnLine { get; set; }

        /// <summary>
        /// The LogicalName setted by the user (from Dictionary)
        /// </summary>
        public string LogicalName { get; set; }
        public string LogicalShortName { get; set; }

        /// <summary>
        /// The standard name (from Dictionary)
        /// </summary>
        public string PhysicalName { get; set; }
        public string PhysicalShortName { get; set; }
        public bool PreCheck { get; set; }
        public string ResourceCode { get; set; }
        public ResourceType ResourceType { get; set; }
        public string Color { get; set; }

        /// <summary>
        /// True if resource has returned the correct match after offline scan
        /// </summary>
        public bool? ResourceMatchedAfterOfflineScan { get; set; }

        /// <summary>
        /// True if multi-level alarm resource is configured as user defined thresholds
        /// </summary>
        public bool IsUserDefinedAlarmThresholdResource { get; set; }

        /// <summary>
        /// the lower bound threshold configured by user for this resource
        /// </summary>
        public decimal? UserDefinedAlarmThresholdLow { get; set; }
        /// <summary>
        /// the higher bound threshold configured by user for this resource
        /// </summary>
        public decimal? UserDefinedAlarmThresholdHigh { get; set; }
    }
}
