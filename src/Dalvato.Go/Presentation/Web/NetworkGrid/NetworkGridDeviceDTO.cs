/*
 * Holds one device's data for the network grid: its names, online and alarm state, command results
 * and the resources it owns. The constructor starts Resources as an empty list, and because its
 * setter is private, callers add to that list rather than replace it. Enabled is worked out from
 * DeviceState. HierarchicalId joins the parent Network's Id with this device's Id.
 */
namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    using System.Collections.Generic;

    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.Common;
    using Dalvato.Go.Constants.Enums;

    public sealed class NetworkGridDeviceDTO
    {
        public NetworkGridDeviceDTO()
        {
            // Resources starts empty here because it cannot be assigned from outside the class.
            this.Resources = new List<NetworkGridResourceDTO>();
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

        public IList<NetworkGridResourceDTO> Resources { get; private set; }

        public DeviceState DeviceState { get; set; }

        public DeviceStateAfterOfflineScan DeviceStateAfterOfflineScan { get; set; }

        public bool? IsPartiallyCompatible { get; set; }

        public string IdentificationInfo { get; set; }

        public bool? CommandResult { get; set; }

        public string CommandExecutionMessage { get; set; }

        public bool Enabled
        {
            get
            {
                // This is false only for the states DeviceWithDeactivatedDictionary and
                // NotManaged, and true for every other DeviceState.
                return !(this.DeviceState == DeviceState.DeviceWithDeactivatedDictionary
                        || this.DeviceState == DeviceState.NotManaged);
            }
        }

        public bool HasParameters { get; set; }

        public bool HasCommands { get; set; }

        public bool HasRvd { get; set; }

        public NetworkGridNetworkDto Network { get; set; }

        public string HierarchicalId
        {
            // Network must be set before this is read, or it throws NullReferenceException. For
            // example, Network Id "3" and Id "12" give "ifc3:dev12".
            get { return @"ifc" + this.Network.Id + @":dev" + this.Id; }
        }

        public bool IsNoLink { get; set; }

        public AlarmsStatus AlarmsStatus { get; set; }

        public bool PreCheck { get; set; }

        public string InstancePoli { get; set; }

        public string InstancePort { get; set; }

        public int? InstanceCyclePeriodInSeconds { get; set; }

        public DeviceCoordinates Coordinates { get; set; }
    }
}
