/*
 * Carries one device row of the network grid to the web layer: its names, state, online and
 * capability flags, alarm status, coordinates and child resources. Most members are plain settable
 * properties. Enabled and HierarchicalId are computed on each read, from DeviceState and from
 * Network plus Id. Each NetworkGridResourceDTO reads back through its Device, so that link and
 * this device's Network must be set before those resource properties are read.
 */
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridDeviceDTO
    {
        public NetworkGridDeviceDTO() 
        {
            // Starting with an empty list means Resources is never null on a new instance, so
            // callers can add to it straight away.
            Resources = new List<NetworkGridResourceDTO>();
        }

        public string NetworkAddress { get; set; }
        public string PhysicalName { get; set; }
        public string LogicalName { get; set; }
        public string CalculatedName { get; set; }
        public string PhysicalShortName { get; set; }
        public string LogicalShortName { get; set; }
        public string CalculatedShortName { get; set; }
        public bool IsOnLine { get; set; }
        public string Id { get; set; }
        public FieldBusCommunicationSettings AdapterProfile { get; set; }
        /// <summary>
        /// The setter is private, so callers fill this list in place and cannot replace it.
        /// </summary>
        public IList<NetworkGridResourceDTO> Resources { get; private set; }
        public DeviceState DeviceState { get; set; }
        public DeviceStateAfterOfflineScan DeviceStateAfterOfflineScan { get; set; }
        public bool? IsPartiallyCompatible { get; set; }
        public string IdentificationInfo { get; set; }
        public bool? CommandResult { get; set; }
        public string CommandExecutionMessage { get; set; }


        public bool Enabled
        {
            // Devices that are NotDetected or Masked are disabled; every other state, including
            // NotSupported, counts as enabled.
            get { return this.DeviceState != DeviceState.NotDetected && this.DeviceState != DeviceState.Masked; }
        }

        public bool HasParameters { get; set; }
        public bool HasCommands { get; set; }
        public bool HasRvd { get; set; }

        /// <summary>
        /// Lightweight network information.
        /// </summary>
        public NetworkGridNetworkDto Network { get; set; }

        /// <summary>
        /// The hierarchical Id of this grid device.
        /// </summary>
        public string HierarchicalId
        {
            get
            {
                // Network must be set before this is read, or it throws. For network 3 and device
                // 12 it gives "ifc3:dev12".
                return "ifc" + this.Network.Id + ":dev" + this.Id;
            }
        }

        public bool IsNoLink { get; set; }

        public AlarmsStatus AlarmsStatus { get; set; }

        public bool PreCheck{ get; set; }

        public string InstancePoli { get; set; }
        public string InstancePort { get; set; }
        public string InstanceCyclePeriod { get; set; }

        public DeviceCoordinates Coordinates { get; set; }
    }
}
