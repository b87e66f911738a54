/*
 * Defines the fixed rotation of scan settings used by auto-discovery: Micronet, then Modbus at
 * 19200, then Modbus at 9600, then back to Micronet. A setting is allowed only if the interface
 * permits its protocol and the device id is a valid client address for that protocol.
 */
using Dalvato.Go.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using System.Collections.Generic;

#nullable enable

namespace Dalvato.Go.Supervisor.AutoDiscovery
{
    internal static class AutoDiscoverySwitcher
    {
        public static List<CommunicationInformation> AllowedCommunications(DeviceCoordinates deviceCoordinates, NetworkProtocol allowedProtocols)
        {
            var allowMicronet = IsProtocolAllowed(deviceCoordinates, DeviceProtocol.Micronet, allowedProtocols);
            var allowModbus = IsProtocolAllowed(deviceCoordinates, DeviceProtocol.Modbus, allowedProtocols);
            var allowed = new List<CommunicationInformation>();

            if (allowMicronet)
                allowed.AddRange([Micronet]);

            if (allowModbus)
                allowed.AddRange([Modbus19200, Modbus9600]);

            return allowed;
        }

        public static string? GetName(CommunicationInformation current) =>
            current == Micronet ? $"Dalvato Scan" :
            current == Modbus19200 ? "Modbus Scan 19200 (8E1)" :
            current == Modbus9600 ? "Modbus Scan 9600 (8E1)" :
            null;

        public static bool IsProtocolAllowed(DeviceCoordinates coordinates, DeviceProtocol protocol, NetworkProtocol allowedProtocols)
        {
            var allowMicronet = (allowedProtocols & NetworkProtocol.Micronet) == NetworkProtocol.Micronet;
            var allowModbus = (allowedProtocols & NetworkProtocol.Modbus) == NetworkProtocol.Modbus;

            // Any protocol other than Micronet is checked as Modbus.
            return protocol == DeviceProtocol.Micronet ?
                allowMicronet && coordinates.DeviceId.IsValidMicronetClientAddress :
                allowModbus && coordinates.DeviceId.IsValidModbusClientAddress;
        }

        public static CommunicationInformation? NextAllowedCommunication(DeviceCoordinates coordinates, CommunicationInformation initial, NetworkProtocol allowedProtocols)
        {
            // With no serial protocol permitted, there is nothing to rotate to.
            if (allowedProtocols is NetworkProtocol.None or NetworkProtocol.Tcp)
                return null;

            var next = GetNext(initial);

            // Stops on returning to the start, so at most one full turn is made. If nothing else
            // is allowed, the starting value comes back even when it is not allowed itself.
            while (next != null && next != initial && !IsProtocolAllowed(coordinates, next.Protocol, allowedProtocols))
                next = GetNext(next);

            // An initial value outside the rotation makes GetNext return null, and then initial is
            // returned unchanged.
            return next ?? initial;
        }

        /// <summary>
        /// Each read builds a new instance, so every == match in this class depends on
        /// CommunicationInformation's own equality, not reference identity.
        /// </summary>
        private static CommunicationInformation Micronet => new() { Protocol = DeviceProtocol.Micronet };
        private static CommunicationInformation Modbus19200 => new() { Protocol = DeviceProtocol.Modbus, BaudRate = 19200 };
        private static CommunicationInformation Modbus9600 => new() { Protocol = DeviceProtocol.Modbus, BaudRate = 9600 };

        private static CommunicationInformation? GetNext(CommunicationInformation current) =>
            current == Micronet ? Modbus19200 :
            current == Modbus19200 ? Modbus9600 :
            current == Modbus9600 ? Micronet :
            null;
    }
}
