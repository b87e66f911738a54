/*
 * Carries one device's posted selection and naming, with a list of its resources that starts empty
 * and is filled in place, since its setter is private.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridPostedDeviceInfo
    {
        public NetworkGridPostedDeviceInfo() {
            PostedResources = new List<NetworkGridPostedResourceInfo>();
        }
        public string Id { get; set; }   //shortnetworkid + ifc + shortid
        public bool Selected { get; set; }
        public int FieldBus { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string plcPeriod { get; set; }
        public List<NetworkGridPostedResourceInfo> PostedResources { get; private set; }
    }
}
