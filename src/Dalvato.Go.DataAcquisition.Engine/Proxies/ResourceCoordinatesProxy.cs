namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    using System;
    using System.Xml.Serialization;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Archivable proxy of <see cref="ResourceCoordinates"/>: the interface id, the device address
    /// and the resource id.
    /// </summary>
    [Serializable]
    [ArchiveType(40010U)]
    public class ResourceCoordinatesProxy
    {
        private const uint NETWORK_INTERFACE_ID_PID = 1U;
        private const uint DEVICE_ADDRESS_PID = 2U;
        private const uint RESOURCE_ID_PID = 3U;

        public ResourceCoordinatesProxy()
        {
        }

        public ResourceCoordinatesProxy(ResourceCoordinates resourceCoordinates)
        {
            NetworkInterfaceId = resourceCoordinates.NetworkInterfaceId;
            DeviceAddress = resourceCoordinates.DeviceId.Address;
            ResourceId = new ResourceIdProxy(resourceCoordinates.ResourceId);
        }

        [ArchiveProperty(NETWORK_INTERFACE_ID_PID)]
        public int NetworkInterfaceId { get; set; }

        [ArchiveProperty(DEVICE_ADDRESS_PID)]
        public int DeviceAddress { get; set; }

        [ArchiveProperty(RESOURCE_ID_PID)]
        public ResourceIdProxy ResourceId { get; set; }

        [XmlIgnore]
        public ResourceCoordinates ResourceCoordinates => new ResourceCoordinates(NetworkInterfaceId, new DeviceId(DeviceAddress), ResourceId?.ResourceId);
    }
}
