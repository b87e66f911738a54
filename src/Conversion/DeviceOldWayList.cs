/*
 * Empty list type that holds DeviceOldWay instances in the Conversion namespace.
 */
namespace Conversion
{
    using System.Collections.Generic;

    using Dalvato.Go.DataAcquisition.Engine;

    internal class DeviceOldWayList : List<DeviceOldWay>
    {
        public DeviceOldWayList()
        {
        }
    }
}
