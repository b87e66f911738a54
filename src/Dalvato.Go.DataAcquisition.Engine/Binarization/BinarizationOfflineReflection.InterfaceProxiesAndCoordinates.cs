/*
 * Supplies untyped factory, getter and setter functions for a set of proxy and codec objects:
 * serial, SM, PC, LAN, virtual LAN and Modbus TCP interfaces, port settings, UDP settings, device
 * and resource coordinates, type code indexes, and CPB CRC and fixed-byte codecs. Every Create
 * method takes an int[] of constructor arguments and returns a new default instance only when that
 * array is non-null and empty, otherwise null. Every Get or Set method casts an object target to
 * one concrete type and reads or writes a single property, boxing or unboxing the value. Nested
 * objects are built by their own factories and linked by assigning them through the
 * reference-typed setters.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Casts the target to the Modbus TCP proxy and returns its EndPoint as object; a target of
        /// any other type throws InvalidCastException.
        /// </summary>
        private static object GetModbusTcpIpEndPoint(object target)
        {
            return ((Proxies.ModbusTcpIpInterfaceProxy)target).EndPoint;
        }

        /// <summary>
        /// A null value passes the string cast unchanged, so ComName can be set to null here.
        /// </summary>
        private static void SetSerialComName(object target, object value)
        {
            ((Proxies.SerialInterfaceProxy)target).ComName = (string)value;
        }

        private static object GetSerialComName(object target)
        {
            return ((Proxies.SerialInterfaceProxy)target).ComName;
        }

        /// <summary>
        /// Accepts only an empty argument list: null gives null, and so does a list with any
        /// element, e.g. new int[] { 1 }; new int[0] gives a new SMInterfaceProxy. The other Create
        /// methods repeat this rule.
        /// </summary>
        private static object CreateSMInterface(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.SMInterfaceProxy();
        }

        /// <summary>
        /// Expects a FullSerialPortSettingsProxy or null, typically one made by
        /// CreateFullSerialPortSettings; any other object throws InvalidCastException.
        /// </summary>
        private static void SetSMPortSettings(object target, object value)
        {
            ((Proxies.SMInterfaceProxy)target).PortSettingProxy = (Proxies.FullSerialPortSettingsProxy)value;
        }

        private static object GetSMPortSettings(object target)
        {
            return ((Proxies.SMInterfaceProxy)target).PortSettingProxy;
        }

        /// <summary>
        /// Unboxing needs a boxed byte exactly: a boxed int such as (object)5 throws
        /// InvalidCastException even though 5 fits in a byte.
        /// </summary>
        private static void SetSMInterfaceAddress(object target, object value)
        {
            ((Proxies.SMInterfaceProxy)target).InterfaceAddress = (byte)value;
        }

        /// <summary>
        /// Returns the address boxed as a byte, so callers must unbox it as byte.
        /// </summary>
        private static object GetSMInterfaceAddress(object target)
        {
            return ((Proxies.SMInterfaceProxy)target).InterfaceAddress;
        }

        /// <summary>
        /// Creates an empty dictionary keyed by NetworkProtocol that is meant to be filled and then
        /// passed to SetListOfPortSettingsSerialized; both sides use this exact generic type, so
        /// another dictionary type fails the cast there.
        /// </summary>
        private static object CreateSerialPortSettingsDictionary(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Dictionary<NetworkProtocol, Proxies.SerialPortSettingsProxy>();
        }

        private static object CreateListOfPortSettings(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.ListOfPortSettingsProxy();
        }

        /// <summary>
        /// The value must be the exact Dictionary&lt;NetworkProtocol, SerialPortSettingsProxy&gt;
        /// type; null is allowed by the cast.
        /// </summary>
        private static void SetListOfPortSettingsSerialized(object target, object value)
        {
            ((Proxies.ListOfPortSettingsProxy)target).SerializedSettings =
                (Dictionary<NetworkProtocol, Proxies.SerialPortSettingsProxy>)value;
        }

        private static object GetListOfPortSettingsSerialized(object target)
        {
            return ((Proxies.ListOfPortSettingsProxy)target).SerializedSettings;
        }

        private static object CreateTypeCodeIndex(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.TypeCodeIndexProxy();
        }

        /// <summary>
        /// Value and Type are set independently; nothing here checks that they agree.
        /// </summary>
        private static void SetTypeCodeIndexValue(object target, object value)
        {
            ((Proxies.TypeCodeIndexProxy)target).Value = (string)value;
        }

        private static object GetTypeCodeIndexValue(object target)
        {
            return ((Proxies.TypeCodeIndexProxy)target).Value;
        }

        /// <summary>
        /// Unboxes to the TypeCodeIndexType enum, so the value must hold a boxed value of that
        /// enum.
        /// </summary>
        private static void SetTypeCodeIndexType(object target, object value)
        {
            ((Proxies.TypeCodeIndexProxy)target).Type = (TypeCodeIndexType)value;
        }

        private static object GetTypeCodeIndexType(object target)
        {
            return ((Proxies.TypeCodeIndexProxy)target).Type;
        }

        private static object CreateVirtualLanAdapter(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.VirtualLanAdapterProxy();
        }

        /// <summary>
        /// Expects a UDPSettingsProxy, the same type CreateUdpSettings makes and
        /// SetLanAdapterUdpSettings takes.
        /// </summary>
        private static void SetVirtualLanAdapterEndPoint(object target, object value)
        {
            ((Proxies.VirtualLanAdapterProxy)target).EndPoint = (Proxies.UDPSettingsProxy)value;
        }

        private static object GetVirtualLanAdapterEndPoint(object target)
        {
            return ((Proxies.VirtualLanAdapterProxy)target).EndPoint;
        }

        private static object CreateDeviceId(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.DeviceIdProxy();
        }

        /// <summary>
        /// Needs a boxed int; a boxed long or short throws InvalidCastException.
        /// </summary>
        private static void SetDeviceIdAddress(object target, object value)
        {
            ((Proxies.DeviceIdProxy)target).Address = (int)value;
        }

        private static object GetDeviceIdAddress(object target)
        {
            return ((Proxies.DeviceIdProxy)target).Address;
        }

        /// <summary>
        /// A resource coordinate is assembled from an int network interface id plus separately
        /// created DeviceIdProxy and ResourceIdProxy objects, each assigned through its own setter
        /// below.
        /// </summary>
        private static object CreateResourceCoordinates(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.ResourceCoordinatesProxy();
        }

        /// <summary>
        /// Needs a boxed int, the same as the device address.
        /// </summary>
        private static void SetResourceCoordinatesNetworkInterfaceId(object target, object value)
        {
            ((Proxies.ResourceCoordinatesProxy)target).NetworkInterfaceId = (int)value;
        }

        private static object GetResourceCoordinatesNetworkInterfaceId(object target)
        {
            return ((Proxies.ResourceCoordinatesProxy)target).NetworkInterfaceId;
        }

        /// <summary>
        /// Accepts the object returned by CreateDeviceId, or null.
        /// </summary>
        private static void SetResourceCoordinatesDeviceId(object target, object value)
        {
            ((Proxies.ResourceCoordinatesProxy)target).DeviceIdProxy = (Proxies.DeviceIdProxy)value;
        }

        private static object GetResourceCoordinatesDeviceId(object target)
        {
            return ((Proxies.ResourceCoordinatesProxy)target).DeviceIdProxy;
        }

        /// <summary>
        /// Accepts the object returned by CreateResourceId, or null.
        /// </summary>
        private static void SetResourceCoordinatesResourceId(object target, object value)
        {
            ((Proxies.ResourceCoordinatesProxy)target).ResourceIdProxy = (Proxies.ResourceIdProxy)value;
        }

        private static object GetResourceCoordinatesResourceId(object target)
        {
            return ((Proxies.ResourceCoordinatesProxy)target).ResourceIdProxy;
        }

        private static object CreateResourceId(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.ResourceIdProxy();
        }

        private static void SetResourceIdTypeCode(object target, object value)
        {
            ((Proxies.ResourceIdProxy)target).TypeCode = (string)value;
        }

        private static object GetResourceIdTypeCode(object target)
        {
            return ((Proxies.ResourceIdProxy)target).TypeCode;
        }

        /// <summary>
        /// Unboxing to int? takes a boxed int or null; null clears TypeCodeIndexLegacy, and any
        /// other boxed type throws InvalidCastException.
        /// </summary>
        private static void SetResourceIdTypeCodeIndexLegacy(object target, object value)
        {
            ((Proxies.ResourceIdProxy)target).TypeCodeIndexLegacy = (int?)value;
        }

        /// <summary>
        /// Same int? rule as TypeCodeIndexLegacy: null gives no tiebreaker, a boxed int sets one.
        /// </summary>
        private static void SetResourceIdTiebreaker(object target, object value)
        {
            ((Proxies.ResourceIdProxy)target).Tiebreaker = (int?)value;
        }

        /// <summary>
        /// A null Tiebreaker comes back as a null reference, not as a boxed empty int?, so callers
        /// should check for null before unboxing.
        /// </summary>
        private static object GetResourceIdTiebreaker(object target)
        {
            return ((Proxies.ResourceIdProxy)target).Tiebreaker;
        }

        /// <summary>
        /// Links a TypeCodeIndexProxy made by CreateTypeCodeIndex to the resource id.
        /// </summary>
        private static void SetResourceIdTypeCodeIndex(object target, object value)
        {
            ((Proxies.ResourceIdProxy)target).TypeCodeIndex = (Proxies.TypeCodeIndexProxy)value;
        }

        private static object GetResourceIdTypeCodeIndex(object target)
        {
            return ((Proxies.ResourceIdProxy)target).TypeCodeIndex;
        }

        private static object CreateBasicSerialPortSettings(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.BasicSerialPortSettingsProxy();
        }

        /// <summary>
        /// Needs a boxed int baud rate; no range check is made here.
        /// </summary>
        private static void SetBasicSerialPortBaudRate(object target, object value)
        {
            ((Proxies.BasicSerialPortSettingsProxy)target).BaudRate = (int)value;
        }

        private static object GetBasicSerialPortBaudRate(object target)
        {
            return ((Proxies.BasicSerialPortSettingsProxy)target).BaudRate;
        }

        private static object CreateFullSerialPortSettings(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.FullSerialPortSettingsProxy();
        }

        /// <summary>
        /// Unboxes to System.IO.Ports.Parity, so the value must hold a boxed value of that enum.
        /// </summary>
        private static void SetFullSerialPortParity(object target, object value)
        {
            ((Proxies.FullSerialPortSettingsProxy)target).Parity = (System.IO.Ports.Parity)value;
        }

        private static object GetFullSerialPortParity(object target)
        {
            return ((Proxies.FullSerialPortSettingsProxy)target).Parity;
        }

        /// <summary>
        /// Unboxes to System.IO.Ports.StopBits, with the same exact-type rule as Parity.
        /// </summary>
        private static void SetFullSerialPortStopBits(object target, object value)
        {
            ((Proxies.FullSerialPortSettingsProxy)target).StopBits = (System.IO.Ports.StopBits)value;
        }

        private static object GetFullSerialPortStopBits(object target)
        {
            return ((Proxies.FullSerialPortSettingsProxy)target).StopBits;
        }

        /// <summary>
        /// Needs a boxed int; no range check is made here.
        /// </summary>
        private static void SetFullSerialPortDataBits(object target, object value)
        {
            ((Proxies.FullSerialPortSettingsProxy)target).DataBits = (int)value;
        }

        private static object GetFullSerialPortDataBits(object target)
        {
            return ((Proxies.FullSerialPortSettingsProxy)target).DataBits;
        }

        private static object CreateLanAdapterInterface(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.LANAdpaterInterfaceProxy();
        }

        /// <summary>
        /// The proxy type name is spelled LANAdpaterInterfaceProxy in the code, and these casts
        /// must use that spelling.
        /// </summary>
        private static void SetLanAdapterUdpSettings(object target, object value)
        {
            ((Proxies.LANAdpaterInterfaceProxy)target).UDPSettingsProxy = (Proxies.UDPSettingsProxy)value;
        }

        private static object GetLanAdapterUdpSettings(object target)
        {
            return ((Proxies.LANAdpaterInterfaceProxy)target).UDPSettingsProxy;
        }

        /// <summary>
        /// Only a factory is defined here for the native interface; no property accessors for it
        /// appear in this file.
        /// </summary>
        private static object CreateNativeInterface(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.NativeInterfaceProxy();
        }

        private static object CreatePcInterface(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.PCInterfaceProxy();
        }

        /// <summary>
        /// Expects a FullSerialPortSettingsProxy, the same type the SM interface uses for its port
        /// settings.
        /// </summary>
        private static void SetPcPortSettings(object target, object value)
        {
            ((Proxies.PCInterfaceProxy)target).PortSettingProxy = (Proxies.FullSerialPortSettingsProxy)value;
        }

        private static object GetPcPortSettings(object target)
        {
            return ((Proxies.PCInterfaceProxy)target).PortSettingProxy;
        }

        private static object CreateSmartAdapterSettings(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.SmartAdapterSettingsProxy();
        }

        /// <summary>
        /// Unboxes to the NetworkProtocol enum, the same key type used by the port settings
        /// dictionary.
        /// </summary>
        private static void SetSmartAdapterNetworkProtocol(object target, object value)
        {
            ((Proxies.SmartAdapterSettingsProxy)target).NetworkProtocol = (NetworkProtocol)value;
        }

        private static object GetSmartAdapterNetworkProtocol(object target)
        {
            return ((Proxies.SmartAdapterSettingsProxy)target).NetworkProtocol;
        }

        /// <summary>
        /// Takes a SerialPortSettingsProxy, the dictionary's value type, not a
        /// FullSerialPortSettingsProxy; passing one of those throws InvalidCastException unless it
        /// derives from SerialPortSettingsProxy.
        /// </summary>
        private static void SetSmartAdapterSerialPortSettings(object target, object value)
        {
            ((Proxies.SmartAdapterSettingsProxy)target).SerialPortSettingsProxy = (Proxies.SerialPortSettingsProxy)value;
        }

        private static object GetSmartAdapterSerialPortSettings(object target)
        {
            return ((Proxies.SmartAdapterSettingsProxy)target).SerialPortSettingsProxy;
        }

        private static object CreateUdpSettings(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Proxies.UDPSettingsProxy();
        }

        /// <summary>
        /// Stores the byte[] given; neither its length nor null is checked here.
        /// </summary>
        private static void SetUdpSettingsIpAddressBytes(object target, object value)
        {
            ((Proxies.UDPSettingsProxy)target).IpAddressBytes = (byte[])value;
        }

        private static object GetUdpSettingsIpAddressBytes(object target)
        {
            return ((Proxies.UDPSettingsProxy)target).IpAddressBytes;
        }

        /// <summary>
        /// Needs a boxed ushort: (object)502 is a boxed int and throws InvalidCastException, while
        /// (object)(ushort)502 works.
        /// </summary>
        private static void SetUdpSettingsTelevisPort(object target, object value)
        {
            ((Proxies.UDPSettingsProxy)target).TelevisPort = (ushort)value;
        }

        private static object GetUdpSettingsTelevisPort(object target)
        {
            return ((Proxies.UDPSettingsProxy)target).TelevisPort;
        }

        /// <summary>
        /// Same boxed ushort rule as TelevisPort.
        /// </summary>
        private static void SetUdpSettingsTransparentPort(object target, object value)
        {
            ((Proxies.UDPSettingsProxy)target).TransparentPort = (ushort)value;
        }

        private static object GetUdpSettingsTransparentPort(object target)
        {
            return ((Proxies.UDPSettingsProxy)target).TransparentPort;
        }

        /// <summary>
        /// Returns the codec class from Engine.ProtocolCodecs, not a proxy; the same empty-argument
        /// rule applies.
        /// </summary>
        private static object CreateCpbModbusTargetAddress(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Engine.ProtocolCodecs.CpbModbusTargetAddress();
        }

        /// <summary>
        /// Casts to CpbCrcCore, so the target may be that type or any type derived from it; other
        /// objects throw InvalidCastException.
        /// </summary>
        private static void SetCpbCrcNumberOfPreviousBytesIncluded(object target, object value)
        {
            ((Engine.ProtocolCodecs.CpbCrcCore)target).NumberOfPreviousBytesIncluded = (int)value;
        }

        /// <summary>
        /// Returns the int count boxed; unbox it as int.
        /// </summary>
        private static object GetCpbCrcNumberOfPreviousBytesIncluded(object target)
        {
            return ((Engine.ProtocolCodecs.CpbCrcCore)target).NumberOfPreviousBytesIncluded;
        }

        /// <summary>
        /// Builds a CpbCrcModbus with default state; NumberOfPreviousBytesIncluded is set
        /// afterwards through the CpbCrcCore setter only if the instance is a CpbCrcCore.
        /// </summary>
        private static object CreateCpbCrcModbus(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Engine.ProtocolCodecs.CpbCrcModbus();
        }

        /// <summary>
        /// Builds a CpbFixedByte whose FixedByte keeps its default until SetCpbFixedByteValue is
        /// called.
        /// </summary>
        private static object CreateCpbFixedByte(int[] args)
        {
            if (args == null || args.Length != 0)
            {
                return null;
            }
            return new Engine.ProtocolCodecs.CpbFixedByte();
        }

        /// <summary>
        /// Needs a boxed byte exactly; a boxed int such as (object)0x7E throws
        /// InvalidCastException.
        /// </summary>
        private static void SetCpbFixedByteValue(object target, object value)
        {
            ((Engine.ProtocolCodecs.CpbFixedByte)target).FixedByte = (byte)value;
        }
    }
}
