/*
 * Text labels for the kinds of interface hardware a connection can use. Several values differ from
 * their constant names, for example NATIVE holds COM, so go by the value.
 */
using System;

namespace Dalvato.Go.Constants {

    public static class InterfaceHardwareTypes {

        public const String LAN_ADAPTER = "LAN Adapter";
        public const String LAN_ADAPTER_WIFI = "LAN Adapter WiFi";
        public const String MODBUS_TCP = "Modbus Tcp";
        public const String NATIVE = "COM";
        public const String PC_INTERFACE = "PC Interface";
        public const String SUPERVISOR = "TelevisGo";
        public const String SM = "Serial Adapter";
        public const String UNDEFINED = "Undefined";
    }
}
