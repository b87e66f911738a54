/*
 * Holds one device placed on an offline interface. Its identity is the interface id plus family
 * and low address, fixed at construction, while names, index, online flag and resources stay
 * editable. Coordinates combines the three identity values into a new DeviceCoordinates on each
 * read.
 */
using Dalvato.Go.BusinessObjects.Ids;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Offline
{
    using Dalvato.Go.BusinessObjects.Ids;

    public class OfflineDevice
    {
        public OfflineDevice(int offlineInterfaceId, int family, int lowAddress)
        {
            this.OfflineInterfaceId = offlineInterfaceId;
            this.Family = family;
            this.LowAddress = lowAddress;
            // New devices start marked online with an empty resource list, so resources can be
            // added without a null check.
            this.IsOnline = true;
            this.Resources = new List<OfflineResource>();
        }

        public int OfflineInterfaceId { get; private set; }

        public int OfflineDeviceIndex { get; set; }

        public int Family { get; private set; }

        public int LowAddress { get; private set; }

        public string DriverName { get; set; }

        public string ModelName { get; set; }

        public string LongName { get; set; }

        public string UserDefinedShortName { get; set; }

        public string UserDefinedLongName { get; set; }

        public bool IsOnline { get; set; }

        public DeviceCoordinates Coordinates
        {
            get
            {
                return new DeviceCoordinates(this.OfflineInterfaceId, new DeviceId(this.Family, this.LowAddress));
            }
        }

        public List<OfflineResource> Resources { get; set; }

        public bool NotFoundInLastOfflineScan { get; set; }
    }
}
