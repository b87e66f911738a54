/*
 * Carries one network's posted scan settings: a start and end family/address range, a list of
 * family/address pairs, and its devices. Both lists start empty. The device list can only be
 * filled in place, while the pairs list has a public setter and can be swapped.
 */
using System.Collections.Generic;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridPostedNetworkInfo
    {
        public NetworkGridPostedNetworkInfo() 
        {
            PostedDevices = new List<NetworkGridPostedDeviceInfo>();
            FamilyAddressPairs = new List<Pair<short, short>>();
        }
        public string Id { get; set; } 
        public FieldBusCommunicationSettings FieldBus { get; set; } 
        public bool Selected { get; set; }
        public short StartFamily { get; set; }
        public short EndFamily { get; set; }
        public short StartAddress { get; set; }
        public short EndAddress { get; set; }
        public List<Pair<short, short>> FamilyAddressPairs { get; set; }

        public List<NetworkGridPostedDeviceInfo> PostedDevices { get; private set; }
    }
}
