using System;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Provides a way to get to presentation layer name of a device.
    /// </summary>
    public static class DeviceFormatter
    {
        #region Public methods

        #region InterfaceName

        /// <summary>
        /// Gets the name of the interface.
        /// </summary>
        /// <param name="network">The network.</param>
        /// <param name="nameIfLogical">The name to use if the interface is logical.</param>
        /// <returns>
        /// The name of the interface.
        /// </returns>
        public static string InterfaceName(IGeneralNetwork network, string nameIfLogical)
        {
            // Always returns the network's own name; nameIfLogical is not read.
            return network.Name;
        }

        #endregion

        #region Name

        /// <summary>
        /// Gets the name of the device, with some user preferences to chose which name.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="addCoordinatesIfNeeded">Add the coordinates if needed.</param>
        /// <returns>
        /// The name of the device.
        /// </returns>
        public static string Name(IGeneralDevice device, NamingPriority priority, bool addCoordinatesIfNeeded = false)
        {
            // The bracketed coordinates prefix only the aliases, never the long or short name.
            var coordinates = addCoordinatesIfNeeded ? string.Format("[{0}] ", device.Coordinates) : string.Empty;

            var hasShortAlias = !string.IsNullOrEmpty(device.ShortAlias);
            var hasLongAlias = !string.IsNullOrEmpty(device.LongAlias);

            // Built even when the alias is empty, so with coordinates on an empty alias gives just
            // "[coords] " in the cases that return it unconditionally.
            var shortAlias = coordinates + device.ShortAlias;
            var longAlias = coordinates + device.LongAlias;
            var longName = device.LongName;
            var shortName = device.ShortName;

            switch (priority)
            {
                case NamingPriority.LongName:
                    return longName;

                case NamingPriority.ShortName:
                    return shortName;

                case NamingPriority.LongAlias:
                    return longAlias;

                case NamingPriority.ShortAlias:
                    return shortAlias;

                // The short alias is tried first, then the long alias, and
                // the short name only when both are empty.
                case NamingPriority.ShortAliasThenAliasThenShortName:
                    if (hasShortAlias)
                    {
                        return shortAlias;
                    }

                    return hasLongAlias ? longAlias : shortName;

                // Order is short alias, then long alias, then long name.
                case NamingPriority.ShortAliasThenAliasThenLongName:
                    if (hasShortAlias)
                    {
                        return shortAlias;
                    }

                    if (hasLongAlias)
                    {
                        return longAlias;
                    }

                    return longName;

                case NamingPriority.ShortAliasThenShortName:
                    if (hasShortAlias)
                    {
                        return shortAlias;
                    }

                    return shortName;

                case NamingPriority.LongAliasThenLongName:
                    if (hasLongAlias)
                    {
                        return longAlias;
                    }

                    return longName;

                default:
                    // A new NamingPriority value must get its own case or every call with it
                    // throws.
                    throw new ArgumentOutOfRangeException(nameof(priority));
            }
        }

        #endregion

        #region InterfaceHardwareType
        /// <summary>
        /// Give the Interface Hardware Type
        /// </summary>
        /// <returns></returns>
        public static string InterfaceHardwareType(IGeneralNetwork network)
        {
            // The system and algorithms interfaces are recognised by coordinates before the
            // settings are read, so they never fall into the type switch.
            if (network.Coordinates == BusinessObjects.Ids.InterfaceCoordinates.SystemInterfaceCoordinates)
            {
                return "TelevisGo";
            }

            if (network.Coordinates == BusinessObjects.Ids.InterfaceCoordinates.AlgorithmsInterfaceCoordinates)
            {
                return "Algorithms";
            }

            switch (network.Settings.InterfaceType)
            {
                case SMInterface sm:
                    return "Serial Adapter";

                case ModbusTcpIpInterface tcpIp:
                    return "Modbus Tcp";

                case LANAdapterInterface adapter:
                    {
                        // A LAN adapter is named only for the three listed field-bus settings; any
                        // other setting breaks out and ends as "Undefined".
                        switch (network.FieldBusSettings)
                        {
                            case FieldBusCommunicationSettings.LanAdapter:
                            case FieldBusCommunicationSettings.LanAdapterWithRadio:
                                return "LAN Adapter";

                            case FieldBusCommunicationSettings.LanAdapterWiFi:
                                return "LAN Adapter WiFi";

                            default:
                                break;
                        }

                        break;
                    }

                case NativeInterface native:
                    return "COM";

                case PCInterface pc:
                    return "PC Interface";

                default:
                    break;
            }

            return "Undefined";
        }

        #endregion
        #endregion
    }
}
