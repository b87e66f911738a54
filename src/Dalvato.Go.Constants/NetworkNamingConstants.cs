using System;

namespace Dalvato.Go.Constants {

    /// <summary>
    /// XML tag names and default values used in network naming files; the device and resource name
    /// tags use the same strings.
    /// </summary>
    public static class NetworkNamingConstants {

        /// <summary>
        /// XML Tag for Devices
        /// </summary>
        public const String DEVICE_TAG = "Device";

        /// <summary>
        /// XML Tag for device Addresses in a Network
        /// </summary>
        public const String DEVICE_ADDRESS_TAG = "address";

        /// <summary>
        /// XML Tag for device Long Names in a network
        /// </summary>
        public const String DEVICE_LONGNAME_TAG = "longname";

        /// <summary>
        /// XML Tag for device Short Names in a Network
        /// </summary>
        public const String DEVICE_SHORTNAME_TAG = "shortname";

        /// <summary>
        /// Separator for device Names in a Network
        /// </summary>
        public const String DEVICE_NAME_SEPARATOR = "|";

        /// <summary>
        /// This address is used when a device entry gives no address.
        /// </summary>
        public const String DEVICE_DEFAULT_ADDRESS = "00:00";

        /// <summary>
        /// XML Tag for Resources in a network
        /// </summary>
        public const String RESOURCES_TAG = "resources";

        /// <summary>
        /// XML Tag for Resource in a network
        /// </summary>
        public const String RESOURCE_TAG = "resource";

        /// <summary>
        /// XML Tag for resource Long Names in a network
        /// </summary>
        public const String RESOURCE_LONGNAME = "longname";

        /// <summary>
        /// XML Tag for resource Short Names in a Network
        /// </summary>
        public const String RESOURCE_SHORTNAME = "shortname";

        /// <summary>
        /// XML Tag for resource Alarm Delay in a Network
        /// </summary>
        public const String RESOURCE_ALARM_DELAY = "alarmdelay";

        /// <summary>
        /// A resource with no alarm delay gets this value, written as text because it is stored in
        /// XML.
        /// </summary>
        public const String RESOURCE_DEFAULT_DELAY = "0";

        /// <summary>
        /// XML Tag for parameters in a network
        /// </summary>
        public const String PARAMETERS_TAG = "parameters";

        /// <summary>
        /// XML Tag for parameter in a network
        /// </summary>
        public const String PARAMETER_TAG = "parameter";

        /// <summary>
        /// XML Tag for commands in a network
        /// </summary>
        public const String COMMANDS_TAG = "commands";

        /// <summary>
        /// XML Tag for Command in a network
        /// </summary>
        public const String COMMAND_TAG = "command";
    }
}
