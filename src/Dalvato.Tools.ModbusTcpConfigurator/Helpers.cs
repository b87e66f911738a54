using System.Collections.Generic;
using System.Drawing;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
    public static class Helpers
    {
        public static string BuildIdentification(InterfaceDescriptor @interface, DeviceDescriptor device, string id)
        {
            return @interface.IdAsString + "." + device.AddressAsString + "." + id;
        }

        /// <summary>
        /// It evaluates if a resource has valid modbus registry address. The evaluation take into
        /// account also registry size as a double ordered resource takes two registers.
        /// </summary>
        public static bool HasInvalidAddresses(Resource resource, List<Resource> resources)
        {
            // A null resource is never reported as invalid.
            if (resource == null)
            {
                return false;
            }

            foreach (var x in resources)
            {
                if (x == resource)
                {
                    continue;
                }

                // Two resources on the same register always clash. The resource is skipped when
                // compared with itself, so a single entry never flags itself.
                if (x.ModbusRegistry == resource.ModbusRegistry)
                {
                    return true;
                }

                // A double-sized neighbour fills its own register and the next one. A neighbour at
                // 10 takes 10 and 11, so a resource at 11 clashes.
                if (x.Format == SlaveRegisterFormat.DoubleOrdered && x.ModbusRegistry + 1 == resource.ModbusRegistry)
                {
                    return true;
                }
            }

            return false;
        }

        public static Color SelectionColor => Color.SteelBlue;
    }
}
