/*
 * Provides untyped factory, setter and getter functions so the offline binarization reflection
 * layer can build and fill blackboard, device, network interface and remote-command objects
 * through Object references. Every factory takes an int array of constructor parameters and
 * returns a new default instance only when that array is non-null and empty. Setters cast the
 * value and the target to concrete types and assign one property. Getters read that property back
 * as Object. The types line up, so an object from a factory can be passed as the target of the
 * matching setters and getters, and a setter's value can come from another factory, such as a
 * BlackboardBinarizationList for a Blackboard.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using Dalvato.Go.DataAcquisition.Engine.Remotization;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Every factory here follows the same contract. params_ must be a non-null, zero-length
        /// array. A null array or any argument count yields null instead of an instance, so callers
        /// must check for null before handing the result to a setter. For example, new int[0] gives
        /// a new Blackboard, while new[] { 1 } gives null.
        /// </summary>
        private static Object CreateBlackboard(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new Blackboard();
        }
        /// <summary>
        /// parameter_ is cast before target_, and a failed cast throws InvalidCastException before
        /// any assignment, so the target is never partly updated. A null parameter_ passes the
        /// reference cast and sets the property to null.
        /// </summary>
        private static void SetBlackboardBinarization(Object target_, Object parameter_) {
            BlackboardBinarizationList d = (BlackboardBinarizationList)parameter_;
            ((Blackboard)target_).BlackboardBinarization = d;
        }
        /// <summary>
        /// Reference-typed properties come back as the same instance that is held by the target,
        /// not as a copy.
        /// </summary>
        private static Object GetBlackboardBinarization(Object target_) {
            return ((Blackboard)target_).BlackboardBinarization;
        }
        private static Object CreateBlackboardBinarizationList(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new BlackboardBinarizationList();
        }
        /// <summary>
        /// Items begin with their constructor defaults. The coordinates proxy and data value below
        /// are the only item members these functions read or write.
        /// </summary>
        private static Object CreateBlackboardBinarizationItem(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new BlackboardBinarizationItem();
        }
        /// <summary>
        /// The assigned property is ResourceCooridnatesProxy, spelled as on the item type. A target
        /// that is not a BlackboardBinarizationItem throws InvalidCastException.
        /// </summary>
        private static void SetBlackboardBinarizationItemResourceCoordinatesProxy(Object target_, Object parameter_) {
            ResourceCoordinatesProxy a = (ResourceCoordinatesProxy)parameter_;
            ((BlackboardBinarizationItem)target_).ResourceCooridnatesProxy = a;
        }
        private static Object GetBlackboardBinarizationItemResourceCoordinatesProxy(Object target_) {
            return ((BlackboardBinarizationItem)target_).ResourceCooridnatesProxy;
        }
        private static void SetBlackboardBinarizationItemResourceDataValue(Object target_, Object parameter_) {
            ResourceDataValue a = (ResourceDataValue)parameter_;
            ((BlackboardBinarizationItem)target_).ResourceDataValue = a;
        }
        private static Object GetBlackboardBinarizationItemResourceDataValue(Object target_) {
            return ((BlackboardBinarizationItem)target_).ResourceDataValue;
        }
        private static Object CreateDeviceCollection(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new DeviceCollection();
        }
        /// <summary>
        /// The DeviceCore setters and getters cast their target to DeviceCore. They accept the
        /// object returned here only if DeviceOldWay is a DeviceCore at runtime, and otherwise each
        /// throws InvalidCastException.
        /// </summary>
        private static Object CreateDeviceOldWay(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new DeviceOldWay();
        }
        /// <summary>
        /// All DeviceCore accessors from here on work on any target whose runtime type is
        /// DeviceCore or derives from it.
        /// </summary>
        private static void SetDeviceCoreAnagraphicRecord(Object target_, Object parameter_) {
            AnagraphicRecord a = (AnagraphicRecord)parameter_;
            ((DeviceCore)target_).AnagraphicRecord = a;
        }
        private static Object GetDeviceCoreAnagraphicRecord(Object target_) {
            return ((DeviceCore)target_).AnagraphicRecord;
        }
        private static void SetDeviceCoreDetectionMemoryMap(Object target_, Object parameter_) {
            MemoryMap a = (MemoryMap)parameter_;
            ((DeviceCore)target_).DetectionMemoryMap = a;
        }
        private static Object GetDeviceCoreDetectionMemoryMap(Object target_) {
            return ((DeviceCore)target_).DetectionMemoryMap;
        }
        private static void SetDeviceCoreNetworkCoordinates(Object target_, Object parameter_) {
            NetworkCoordinates a = (NetworkCoordinates)parameter_;
            ((DeviceCore)target_).NetworkCoordinates = a;
        }
        private static Object GetDeviceCoreNetworkCoordinates(Object target_) {
            return ((DeviceCore)target_).NetworkCoordinates;
        }
        /// <summary>
        /// Unboxing to bool needs a boxed bool exactly. A null parameter_ throws
        /// NullReferenceException, and a boxed int throws InvalidCastException.
        /// </summary>
        private static void SetDeviceCoreIsEnabled(Object target_, Object parameter_) {
            bool a = (bool)parameter_;
            ((DeviceCore)target_).IsEnabled = a;
        }
        /// <summary>
        /// Value-typed properties are boxed on every call, so two reads give equal values in
        /// distinct boxes.
        /// </summary>
        private static Object GetDeviceCoreIsEnabled(Object target_) {
            return ((DeviceCore)target_).IsEnabled;
        }
        private static void SetDeviceCoreDetectionInfo(Object target_, Object parameter_) {
            DetectionInfo a = (DetectionInfo)parameter_;
            ((DeviceCore)target_).DetectionInfo = a;
        }
        private static Object GetDeviceCoreDetectionInfo(Object target_) {
            return ((DeviceCore)target_).DetectionInfo;
        }
        /// <summary>
        /// Because the type is uint?, a null parameter_ clears the timeout. A boxed uint 500 sets
        /// Timeout to 500, but a boxed int 500 throws InvalidCastException because unboxing demands
        /// the exact underlying type.
        /// </summary>
        private static void SetDeviceCoreTimeout(Object target_, Object parameter_) {
            uint? a = (uint?)parameter_;
            ((DeviceCore)target_).Timeout = a;
        }
        /// <summary>
        /// A uint? with no value boxes to null, and one with a value boxes to a plain uint. Readers
        /// therefore see either null or a boxed uint, never a boxed Nullable.
        /// </summary>
        private static Object GetDeviceCoreTimeout(Object target_) {
            return ((DeviceCore)target_).Timeout;
        }
        /// <summary>
        /// The nullable rules are the same as for Timeout, so null clears the retry count and only
        /// a boxed uint sets it.
        /// </summary>
        private static void SetDeviceCoreRetryCount(Object target_, Object parameter_) {
            uint? a = (uint?)parameter_;
            ((DeviceCore)target_).RetryCount = a;
        }
        private static Object GetDeviceCoreRetryCount(Object target_) {
            return ((DeviceCore)target_).RetryCount;
        }
        /// <summary>
        /// This also takes uint?, so null leaves the device with no no-link limit of its own.
        /// </summary>
        private static void SetDeviceCoreNoLinkLimit(Object target_, Object parameter_) {
            uint? a = (uint?)parameter_;
            ((DeviceCore)target_).NoLinkLimit = a;
        }
        private static Object GetDeviceCoreNoLinkLimit(Object target_) {
            return ((DeviceCore)target_).NoLinkLimit;
        }
        /// <summary>
        /// Guid is a value type, so a null parameter_ throws NullReferenceException here instead of
        /// clearing the driver id.
        /// </summary>
        private static void SetDeviceCoreDriverGuid(Object target_, Object parameter_) {
            Guid a = (Guid)parameter_;
            ((DeviceCore)target_).DriverGuid = a;
        }
        private static Object GetDeviceCoreDriverGuid(Object target_) {
            return ((DeviceCore)target_).DriverGuid;
        }
        private static void SetDeviceCoreIdentityCodeCollection(Object target_, Object parameter_) {
            IdentityCodeCollection a = (IdentityCodeCollection)parameter_;
            ((DeviceCore)target_).IdentityCodeCollection = a;
        }
        private static Object GetDeviceCoreIdentityCodeCollection(Object target_) {
            return ((DeviceCore)target_).IdentityCodeCollection;
        }
        /// <summary>
        /// The enum cast succeeds only for a boxed NetworkProtocol, or for a box of its exact
        /// underlying integer type. The runtime allows unboxing between an enum and its underlying
        /// type.
        /// </summary>
        private static void SetDeviceCoreBasicNetworkProtocol(Object target_, Object parameter_) {
            NetworkProtocol a = (NetworkProtocol)parameter_;
            ((DeviceCore)target_).BasicNetworkProtocol = a;
        }
        private static Object GetDeviceCoreBasicNetworkProtocol(Object target_) {
            return ((DeviceCore)target_).BasicNetworkProtocol;
        }
        /// <summary>
        /// The setters that follow cast their target to NetworkInterfaceCore, so this
        /// NetworkInterface is usable with them only if it is a NetworkInterfaceCore at runtime.
        /// </summary>
        private static Object CreateNetworkInterface(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new NetworkInterface();
        }
        /// <summary>
        /// Id is a plain uint, so null throws. A boxed uint 7 sets Id to 7.
        /// </summary>
        private static void SetNetworkInterfaceCoreId(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((NetworkInterfaceCore)target_).Id = a;
        }
        private static Object GetNetworkInterfaceCoreId(Object target_) {
            return ((NetworkInterfaceCore)target_).Id;
        }
        /// <summary>
        /// A string accepts null, which sets Description to null.
        /// </summary>
        private static void SetNetworkInterfaceCoreDescription(Object target_, Object parameter_) {
            string a = (string)parameter_;
            ((NetworkInterfaceCore)target_).Description = a;
        }
        private static Object GetNetworkInterfaceCoreDescription(Object target_) {
            return ((NetworkInterfaceCore)target_).Description;
        }
        /// <summary>
        /// The Global* values are plain uint, unlike the uint? device-level Timeout, RetryCount and
        /// NoLinkLimit, so these setters cannot leave an interface value unset. Passing null throws
        /// NullReferenceException.
        /// </summary>
        private static void SetNetworkInterfaceCoreGlobalTimeout(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((NetworkInterfaceCore)target_).GlobalTimeout = a;
        }
        private static Object GetNetworkInterfaceCoreGlobalTimeout(Object target_) {
            return ((NetworkInterfaceCore)target_).GlobalTimeout;
        }
        private static void SetNetworkInterfaceCoreGlobalPollingRate(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((NetworkInterfaceCore)target_).GlobalPollingRate = a;
        }
        private static Object GetNetworkInterfaceCoreGlobalPollingRate(Object target_) {
            return ((NetworkInterfaceCore)target_).GlobalPollingRate;
        }
        private static void SetNetworkInterfaceCoreGlobalRetryCount(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((NetworkInterfaceCore)target_).GlobalRetryCount = a;
        }
        private static Object GetNetworkInterfaceCoreGlobalRetryCount(Object target_) {
            return ((NetworkInterfaceCore)target_).GlobalRetryCount;
        }
        private static void SetNetworkInterfaceCoreGlobalNoLinkLimit(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((NetworkInterfaceCore)target_).GlobalNoLinkLimit = a;
        }
        private static Object GetNetworkInterfaceCoreGlobalNoLinkLimit(Object target_) {
            return ((NetworkInterfaceCore)target_).GlobalNoLinkLimit;
        }
        /// <summary>
        /// The arguments object is stored by reference. Changes made through the caller's reference
        /// later also show on this interface.
        /// </summary>
        private static void SetNetworkInterfaceCoreConfigurationArguments(Object target_, Object parameter_) {
            NetworkInterfaceConfigurationArguments a = (NetworkInterfaceConfigurationArguments)parameter_;
            ((NetworkInterfaceCore)target_).NetworkInterfaceConfigurationArguments = a;
        }
        private static Object GetNetworkInterfaceCoreConfigurationArguments(Object target_) {
            return ((NetworkInterfaceCore)target_).NetworkInterfaceConfigurationArguments;
        }
        /// <summary>
        /// The DeviceCollection is held by reference, so devices added to the passed collection
        /// afterwards are visible through this interface too.
        /// </summary>
        private static void SetNetworkInterfaceCoreRegisteredDevicesOldWay(Object target_, Object parameter_) {
            DeviceCollection a = (DeviceCollection)parameter_;
            ((NetworkInterfaceCore)target_).RegisteredDevicesOldWay = a;
        }
        private static Object GetNetworkInterfaceCoreRegisteredDevicesOldWay(Object target_) {
            return ((NetworkInterfaceCore)target_).RegisteredDevicesOldWay;
        }
        private static Object CreateNetworkInterfaceConfigurationArguments(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new NetworkInterfaceConfigurationArguments();
        }
        /// <summary>
        /// MainProtocol uses the same NetworkProtocol enum that DeviceCore.BasicNetworkProtocol and
        /// RCInjectFieldBusAccess.Protocol use, so one boxed value fits all three setters.
        /// </summary>
        private static void SetNetworkInterfaceConfigurationArgumentsMainProtocol(Object target_, Object parameter_) {
            NetworkProtocol a = (NetworkProtocol)parameter_;
            ((NetworkInterfaceConfigurationArguments)target_).MainProtocol = a;
        }
        private static Object GetNetworkInterfaceConfigurationArgumentsMainProtocol(Object target_) {
            return ((NetworkInterfaceConfigurationArguments)target_).MainProtocol;
        }
        private static void SetNetworkInterfaceConfigurationArgumentsInterfaceTypeProxy(Object target_, Object parameter_) {
            InterfaceTypeProxy a = (InterfaceTypeProxy)parameter_;
            ((NetworkInterfaceConfigurationArguments)target_).InterfaceTypeProxy = a;
        }
        private static Object GetNetworkInterfaceConfigurationArgumentsInterfaceTypeProxy(Object target_) {
            return ((NetworkInterfaceConfigurationArguments)target_).InterfaceTypeProxy;
        }
        private static void SetNetworkInterfaceConfigurationArgumentsListOfPortSettingsProxy(Object target_, Object parameter_) {
            ListOfPortSettingsProxy a = (ListOfPortSettingsProxy)parameter_;
            ((NetworkInterfaceConfigurationArguments)target_).ListOfPortSettingsProxy = a;
        }
        private static Object GetNetworkInterfaceConfigurationArgumentsListOfPortSettingsProxy(Object target_) {
            return ((NetworkInterfaceConfigurationArguments)target_).ListOfPortSettingsProxy;
        }
        /// <summary>
        /// A null parameter_ throws here, because bool cannot hold null.
        /// </summary>
        private static void SetNetworkInterfaceConfigurationArgumentsIsThereASmartAdapter(Object target_, Object parameter_) {
            bool a = (bool)parameter_;
            ((NetworkInterfaceConfigurationArguments)target_).IsThereASmartAdapter = a;
        }
        private static Object GetNetworkInterfaceConfigurationArgumentsIsThereASmartAdapter(Object target_) {
            return ((NetworkInterfaceConfigurationArguments)target_).IsThereASmartAdapter;
        }
        /// <summary>
        /// The legacy serial settings use the same SerialPortSettingsProxy type that
        /// RCInjectFieldBusAccess.Settings accepts.
        /// </summary>
        private static void SetNetworkInterfaceConfigurationArgumentsLegacySerialPortSettingsProxy(Object target_, Object parameter_) {
            SerialPortSettingsProxy a = (SerialPortSettingsProxy)parameter_;
            ((NetworkInterfaceConfigurationArguments)target_).LegacySerialPortSettingsProxy = a;
        }
        /// <summary>
        /// The cast requires a SmartAdapterSettingsProxy. A SerialPortSettingsProxy passed here
        /// throws InvalidCastException.
        /// </summary>
        private static void SetNetworkInterfaceConfigurationArgumentsLegacySmartAdapterSettingsProxy(Object target_, Object parameter_) {
            SmartAdapterSettingsProxy a = (SmartAdapterSettingsProxy)parameter_;
            ((NetworkInterfaceConfigurationArguments)target_).LegacySmartAdapterSettingsProxy = a;
        }
        /// <summary>
        /// Creates an empty map keyed by uint, whose values are NetworkInterface instances like
        /// those produced by CreateNetworkInterface. The key's relation to NetworkInterfaceCore.Id
        /// is not set by anything here.
        /// </summary>
        private static Object CreateUintNetworkInterfaceDictionary(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new Dictionary<uint, NetworkInterface>();
        }
        /// <summary>
        /// This works on any target whose runtime type is DamRemoteCommand or a subclass. Timeout
        /// here is plain uint, so null throws, unlike the nullable device timeout.
        /// </summary>
        private static void SetDamRemoteCommandTimeout(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((DamRemoteCommand)target_).Timeout = a;
        }
        private static Object GetDamRemoteCommandTimeout(Object target_) {
            return ((DamRemoteCommand)target_).Timeout;
        }
        /// <summary>
        /// The dump command needs no state from this layer, so only its factory appears here.
        /// </summary>
        private static Object CreateRCDumpBlackboard(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new RCDumpBlackboard();
        }
        /// <summary>
        /// The constructor receives the shared zero-length string array from Array.Empty, so it
        /// gets a non-null argument without allocating a new array.
        /// </summary>
        private static Object CreateRCFailure(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new RCFailure(Array.Empty<string>());
        }
        /// <summary>
        /// The array is stored as given, not copied, and null is accepted. Later writes into the
        /// caller's array change the messages held by the failure.
        /// </summary>
        private static void SetRCFailureMessages(Object target_, Object parameter_) {
            string[] a = (string[])parameter_;
            ((RCFailure)target_).Messages = a;
        }
        private static Object GetRCFailureMessages(Object target_) {
            return ((RCFailure)target_).Messages;
        }
        /// <summary>
        /// The values are NetworkInterfaceConfigurationArguments, matching the type that
        /// NetworkInterfaceCore holds in its NetworkInterfaceConfigurationArguments property.
        /// </summary>
        private static Object CreateUintNetworkInterfaceConfigurationArgumentsDictionary(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new Dictionary<uint, NetworkInterfaceConfigurationArguments>();
        }
        /// <summary>
        /// This command is created with constructor defaults and has no accessors here.
        /// </summary>
        private static Object CreateRCGetInterfaceInfo(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new RCGetInterfaceInfo();
        }
        private static Object CreateRCInjectFieldBusAccess(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new RCInjectFieldBusAccess();
        }
        /// <summary>
        /// The target property is named InterfaceID. A uint is required, and a boxed int throws
        /// InvalidCastException.
        /// </summary>
        private static void SetRCInjectFieldBusAccessInterfaceId(Object target_, Object parameter_) {
            uint a = (uint)parameter_;
            ((RCInjectFieldBusAccess)target_).InterfaceID = a;
        }
        private static Object GetRCInjectFieldBusAccessInterfaceId(Object target_) {
            return ((RCInjectFieldBusAccess)target_).InterfaceID;
        }
        private static void SetRCInjectFieldBusAccessProtocol(Object target_, Object parameter_) {
            NetworkProtocol a = (NetworkProtocol)parameter_;
            ((RCInjectFieldBusAccess)target_).Protocol = a;
        }
        private static Object GetRCInjectFieldBusAccessProtocol(Object target_) {
            return ((RCInjectFieldBusAccess)target_).Protocol;
        }
        /// <summary>
        /// Settings must be a SerialPortSettingsProxy, the same type used by the legacy serial
        /// settings on the configuration arguments.
        /// </summary>
        private static void SetRCInjectFieldBusAccessSettings(Object target_, Object parameter_) {
            SerialPortSettingsProxy a = (SerialPortSettingsProxy)parameter_;
            ((RCInjectFieldBusAccess)target_).Settings = a;
        }
        private static Object GetRCInjectFieldBusAccessSettings(Object target_) {
            return ((RCInjectFieldBusAccess)target_).Settings;
        }
        /// <summary>
        /// The caller's byte array itself is stored, not a copy. Changing its contents afterwards
        /// changes SentBytes, and null is accepted.
        /// </summary>
        private static void SetRCInjectFieldBusAccessSentBytes(Object target_, Object parameter_) {
            byte[] a = (byte[])parameter_;
            ((RCInjectFieldBusAccess)target_).SentBytes = a;
        }
        /// <summary>
        /// This returns the very array held by the command, so a caller that modifies it modifies
        /// the command's bytes.
        /// </summary>
        private static Object GetRCInjectFieldBusAccessSentBytes(Object target_) {
            return ((RCInjectFieldBusAccess)target_).SentBytes;
        }
        private static Object CreateModbusTcpIpInterfaceProxy(int[] params_) {
            if (params_ == null || params_.Length != 0) {
                return null;
            }
            return new ModbusTcpIpInterfaceProxy();
        }
        /// <summary>
        /// EndPoint is typed as UDPSettingsProxy. Any other runtime type throws
        /// InvalidCastException, and null sets EndPoint to null.
        /// </summary>
        private static void SetModbusTcpIpInterfaceProxyEndPoint(Object target_, Object parameter_) {
            UDPSettingsProxy a = (UDPSettingsProxy)parameter_;
            ((ModbusTcpIpInterfaceProxy)target_).EndPoint = a;
        }
    }
}
