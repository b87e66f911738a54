/*
 * Defines a list of DeviceOldWay items that adds no members of its own.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine
{
    internal class DeviceList : List<DeviceOldWay>
    {

    }
}
