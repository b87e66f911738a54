using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Presentation.Web.NetworkGrid {
    /// <summary>
    /// Data transfer object for web presentations of a resource.
    /// </summary>
    public sealed class NetworkGridResourceDTO {
        #region Public Readonly Instance Properties
        
        public DateTime AlarmActiveSince { get; set; }
        
        public int AlarmDelay { get; set; }
        
        public string AlarmElapsedTime { get; set; }
        
        public AlarmInternalState AlarmState { get; set; }

        public string CalculatedName { get; set; }

        public string CalculatedShortName { get; set; }
        
        public ResourceCoordinates Coordinates { get; set; }
        
        public NetworkGridDeviceDTO Device { get; set; }

        /// <summary>
        /// Whether the resource in the UI is enabled or not.
        /// This overload is implemented to cover the legacy DTO. 
        /// </summary>
        public bool Enabled => Device.IsOnLine && IsOnLine && Device.DeviceState != DeviceState.StopRunning && Device.DeviceState != DeviceState.GetFingerprint && Device.DeviceState != DeviceState.Upgrade;
        
        /// <summary>
        /// Needs both Device and Device.Network to be set. With network id 1, device id A and
        /// resource id B, it returns "ifc1:devA:resB".
        /// </summary>
        public string HierarchicalId {
            get  { return "ifc" + Device.Network.Id + ":dev" + Device.Id + ":res" + Id; }
        }

        public string Id { get; set; }

        public bool IsOnLine { get; set; }

        public string LogicalName { get; set; }

        public string LogicalShortName { get; set; }
        
        public string PhysicalName { get; set; }
        
        public string PhysicalShortName { get; set; }

        public bool PreCheck { get; set; }

        public string ResourceCode { get; set; }

        public ResourceType ResourceType { get; set; }

        #endregion
        
        #region IGeneralResourceData Members
        
        public string Color { get; set; }

        public bool? ResourceMatchedAfterOfflineScan { get; set; }
        
        /// <summary>
        /// Whether this resource is a 'User defined alarm threshold resource'.
        /// </summary>
        public bool IsUserDefinedAlarmThresholdResource { get; set; }

        /// <summary>
        /// The user configured low alarm threshold (only relevant for 4CE flavor).
        /// </summary>
		public decimal? UserDefinedAlarmThresholdLow { get; set; }
		
        /// <summary>
        /// The user configured high alarm threshold (only relevant for 4CE flavor).
        /// </summary>
		public decimal? UserDefinedAlarmThresholdHigh { get; set; }
		
        #endregion
    }
}
