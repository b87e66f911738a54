/*
 * Builds lean device templates (protocol, serial port settings, and resource and command lists
 * with precomputed existence) from a driver's description of its supported models.
 * GetTemplatesFromDriver clones the driver, loads the auto-acquisition body if it is not loaded,
 * flags duplicate resource ids, and calls GetTemplateInfo once per supported model.
 * GetTemplateInfo finds the matching model code, sets protocol and serial settings, burns
 * parameter defaults into a memory map, and then lists resources and commands against that map.
 * GetAdHocTemplateFromLegacyDevice picks one of those templates for a live device, checks it
 * against the network interface's port settings, and trims its lists to what the device actually
 * has.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.ParadigmChange
{
    public static class LeanTemplateInfoExtractor
    {
        /// <summary>
        /// Returns null when the device has no numeric model code, when no template matches it, or
        /// when serial settings come neither from the driver nor from the interface.
        /// GetTemplatesFromDriver creates new template objects on every call, so overwriting the
        /// lists below only changes the template returned here.
        /// </summary>
        public static LeanTemplateInfo GetAdHocTemplateFromLegacyDevice(DeviceOldWay device, NetworkInterface netInterface)
        {
            var modelCode = device.IdentityCodeCollection.Get(IdentityCodeClass.AsModelCode);
            var templatesFromDriver = GetTemplatesFromDriver(device.Driver);            // Will not be null
            // Both a missing model code and a code without a 32-bit value end up here, because the
            // null-conditional makes the comparison null in either case.
            if (modelCode?.AsUInt32 == null)
            {
                return null;
            }

            // Matching uses only PolyId and ignores MaskId; if several keys share a PolyId, the
            // first one in dictionary enumeration wins.
            var template = templatesFromDriver.Where(kvp => kvp.Key.PolyId == modelCode.AsUInt32.Value).Select(kvp => kvp.Value).FirstOrDefault();
            if (template == null)
            {
                return null;
            }

            var shouldBeAddedBasedOnLinkTypeAndPortSettings = false;

            // IsDefinedInDriver is true only when GetTemplateInfo filled the settings from the
            // driver itself; otherwise the interface must supply settings for this template's
            // protocol.
            if (template.CommunicationInfo.IsDefinedInDriver)
            {
                shouldBeAddedBasedOnLinkTypeAndPortSettings = true;
            }
            else
            {
                var setting = netInterface.NetworkInterfaceConfigurationArguments;
                // Converts the template's protocol into the enum that keys ListOfPortSettings; a
                // protocol other than Modbus or Televis fails here and the template is rejected.
                if (TryConvert(template.Protocol, out var protocol))
                {
                    if ((setting?.ListOfPortSettings != null) && (setting.ListOfPortSettings.ContainsKey(protocol) == true))
                    {
                        // Passing false overwrites the template's communication info with the
                        // interface's settings and records that they did not come from the driver.
                        if (TryGetSerialPortSettings(setting.ListOfPortSettings[protocol], template, false))
                        {
                            shouldBeAddedBasedOnLinkTypeAndPortSettings = true;
                        }
                    }
                }
            }

            if (!shouldBeAddedBasedOnLinkTypeAndPortSettings)
            {
                return null;
            }

            // Lookups use hash sets of the ids the device reports, so the filtering is linear, and
            // it keeps the template's own order. For example, if the template lists resources 1,
            // 2, 3 and the device has 3 and 1, the result is 1, 3.
            var hashSetIds = new HashSet<ResourceId>(device.ResourceCollection.Values.Select(idc => idc.ResourceId));
            var hashSetCmdIds = new HashSet<ResourceId>(device.NetworkCommands.Select(dc => dc.ResourceId));
            var resourcesList = template.ResourcesSourceProperty.Where(rtid => hashSetIds.Contains(rtid.Id)).ToList();
            var commandsList = template.CommandSourceProperty.Where(cmdty => hashSetCmdIds.Contains(cmdty.Id)).ToList();
            template.ResourcesSourceProperty = resourcesList;
            template.CommandSourceProperty = commandsList;

            return template;
        }

        /// <summary>
        /// Builds the template for one model, or returns null when no model-code key matches
        /// model.PolyId or the driver's protocol can't be converted.
        /// </summary>
        public static LeanTemplateInfo GetTemplateInfo(Driver driver, ModelID model)
        {
            LeanTemplateInfo retVal = null;
            IdentityCode zeroSetIdentityCode = null;
            DeviceOldWay adHocDeviceInfo = null;

            var anagraphicLookup = driver.Anagraphics.AnagraphicLookup;
            foreach (var identityCode in anagraphicLookup.Keys)
            {
                // A bitwise test, so a key whose class has extra flags alongside the model-code
                // flag still counts as a model code.
                if ((identityCode.IdentityCodeClass & IdentityCodeClass.AsModelCode) == IdentityCodeClass.AsModelCode)  // Found a model code
                {
                    if (model.PolyId == identityCode.AsUInt32)
                    {
                        zeroSetIdentityCode = identityCode;
                        var idCollection = new IdentityCodeCollection { identityCode };
                        adHocDeviceInfo = new DeviceOldWay();
                        // The throwaway device, which holds only this identity code, exists to
                        // supply the GlobalWorkspace used during extraction in
                        // ProcessDriverCommsAndResources.
                        adHocDeviceInfo.AttachDriver(null, driver, idCollection);
                        retVal = new LeanTemplateInfo()
                        {
                            MaskId = model.MaskId,
                            PolyId = model.PolyId,
                            ModelName = anagraphicLookup[identityCode].InstrumentName,
                        };

                        // On failure the loop goes on looking, but zeroSetIdentityCode and
                        // adHocDeviceInfo stay set; the null template makes both later steps
                        // return early.
                        if (!TryConvert(driver.Anagraphics.NetworkProtocol, out var temp))
                        {
                            retVal = null;
                        }
                        else
                        {
                            retVal.Protocol = temp;
                            break;
                        }
                    }
                }
            }

            if (retVal != null)
            {
                // When the driver defines no serial settings, the template keeps its default
                // communication info, and GetAdHocTemplateFromLegacyDevice then falls back to the
                // interface's port settings.
                if (driver.Anagraphics?.Limitations?.SerialPortSettingsProxy != null)
                {
                    if (!TryGetSerialPortSettings(driver.Anagraphics.Limitations.SerialPortSettings, retVal, true))
                    {
                        Debug.Assert(false); // for the way this works, it should never get to this path

                        return null;
                    }
                }
            }

            // The memory map must be built before resources are processed, because extraction
            // evaluates conditions against it; both calls return early when retVal is null.
            var memoryMap = CalculateInitMemoryMap(retVal, driver, zeroSetIdentityCode);
            ProcessDriverCommsAndResources(retVal, driver, adHocDeviceInfo, memoryMap);

            return retVal;
        }

        /// <summary>
        /// Returns an empty dictionary rather than null when nothing can be extracted. Loading
        /// parts and setting the tool happen on a binary clone, and only the file name and the
        /// loaded-parts value are copied over from the original.
        /// </summary>
        public static Dictionary<ModelID, LeanTemplateInfo> GetTemplatesFromDriver(Driver originalDriver)
        {
            var retVal = new Dictionary<ModelID, LeanTemplateInfo>();

            var driver = BinarizationHelpers.BinaryClone(originalDriver) as Driver;
            if (driver == null)
            {
                // We can't extract anything from the driver
                return retVal;
            }

            if (driver.Anagraphics == null)
            {
                // AnagraphicsChunk is missing
                return retVal;
            }

            if (originalDriver.Anagraphics != null)
            {
                driver.Anagraphics.ActualFilename = originalDriver.Anagraphics.ActualFilename;
            }

            driver.LoadedParts = originalDriver.LoadedParts;
            driver.ToolInUse = Tool.CST2000;

            if (!driver.IsAutoAcquisitionBodyLoaded)
            {
                var loaded = driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
            }

            // Computed once for the whole driver; templates from an invalid driver are still
            // returned, just flagged.
            var invalid = DriverIsInvalid(driver);

            var supportedModelIDs = driver.Anagraphics.GetSupportedModelIDs();
            if (supportedModelIDs == null || supportedModelIDs.Count <= 0)
            {
                return retVal;
            }

            foreach (var modelID in supportedModelIDs)
            {
                var templateInfo = GetTemplateInfo(driver, modelID);
                if (templateInfo != null)
                {
                    if (invalid)
                    {
                        templateInfo.IsInvalid = true;
                    }

                    // Dictionary.Add throws if supportedModelIDs holds the same ModelID twice.
                    retVal.Add(modelID, templateInfo);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds the memory image a device of this model would have at factory defaults, taking
        /// each parameter's default from the column given by the identity code's index. The first
        /// parameter that needs readback at an address creates a buffer of DataSize bytes filled
        /// with 0xFF there; for example, a 2-byte address starts as FF FF, and every parameter
        /// mapped onto it then burns its raw bytes in. Returns null when the template is null, the
        /// index is unknown or no memory was written.
        /// </summary>
        private static MemoryMap CalculateInitMemoryMap(LeanTemplateInfo leanDeviceTemplate, Driver driver, IdentityCode zeroSetIdentityCode)
        {
            if (leanDeviceTemplate == null)
            {
                return null;
            }

            if (!driver.IsParametersBodyLoaded)
            {
                var a = driver.LoadBinaryDriverParts(DriverParts.ParametersBody);
            }

            var index = driver.GetIdentityCodeIndex(zeroSetIdentityCode);
            if (!index.HasValue)
            {
                return null;
            }

            var retVal = new MemoryMap();
            foreach (var parameter in driver.Parameters.Values)
            {
                // Parameters with fewer defaults than the index have no value for this model and
                // are skipped.
                if (index.Value >= parameter.DefaultValues.Length)
                {
                    continue;
                }

                var dv = parameter.DefaultValues[index.Value];
                if (dv == null)
                {
                    continue;
                }

                if (!parameter.ValueAccessCoordinates.CanISkipReadback)
                {
                    var mmAddr = parameter.ValueAccessCoordinates.MemoryAddress;
                    if (retVal.GetMemory(mmAddr) == null)
                    {
                        var buffer = new byte[mmAddr.DataSize];
                        for (int i = 0; i < buffer.Length; i++)
                        {
                            buffer[i] = 0xFF;
                        }

                        retVal.SetMemory(mmAddr, buffer);
                    }
                }

                var b = parameter.ValueAccessCoordinates.BurnValue(retVal, dv.RawBytes);
            }

            if (retVal.MemoryLocations.Count == 0)
            {
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// Adds every resource and command marked LEAN_UI-compatible whose existence condition
        /// isn't a literal false. Without a workspace and memory map, the parsers and id sets stay
        /// null, so CalculateResourcePrecomputedExistence returns KnownNonExistent for every item.
        /// </summary>
        private static void ProcessDriverCommsAndResources(LeanTemplateInfo leanDeviceTemplate, Driver driver, DeviceOldWay adHocDeviceInfo, MemoryMap memoryMap)
        {
            if (leanDeviceTemplate == null)
            {
                return;
            }

            if (!driver.IsAutoAcquisitionBodyLoaded)
            {
                var b = driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
            }

            DataModelCollection resourceParser = null;
            DataModelCollection commandParser = null;
            HashSet<uint> fromResourceIdSet = null;
            HashSet<uint> fromNetCommandIdSet = null;

            if (adHocDeviceInfo != null && memoryMap != null)
            {
                var globalWorkspace = adHocDeviceInfo.GlobalWorkspace;

                // The workspace gets the default-value memory map before extraction, so that
                // conditions are evaluated against factory defaults.
                globalWorkspace.MemoryMap = memoryMap;

                var result1 = driver.ExtractResources(out resourceParser, out fromResourceIdSet, globalWorkspace);
                var result2 = driver.ExtractNetworkCommands(out commandParser, out fromNetCommandIdSet, globalWorkspace);
            }

            var resourcesLocal = driver.AutoAcquisitionBody.Resources;
            foreach (var resourceValue in resourcesLocal.Values)
            {
                if (IsNeverExistentCondition(resourceValue.ExistenceCondition))
                {
                    continue;
                }

                if ((resourceValue.CompatibleWith & KeypadModelCompatibility.LEAN_UI) == KeypadModelCompatibility.LEAN_UI)
                {
                    var precomputedExistence = CalculateResourcePrecomputedExistence(resourceValue, resourceParser, fromResourceIdSet);
                    // A resource whose existence condition contains a firmware revision operator
                    // is marked KnownExistent, overriding the precomputed result.
                    var isAlwaysExistent = resourceValue.ExistenceCondition != null && HasFirmwareRevisionOperator(resourceValue.ExistenceCondition.Expression);

                    var t = new LeanResourceTemplateInfo
                    {
                        Id = resourceValue.ResourceId.ResourceId,
                        ResourceType = resourceValue.ResourceType,
                        ResourceCategory = resourceValue.Category,
                        Index = resourceValue.Id,
                        UnitCodes = FindAllUnitCodes(resourceValue.MeasurementUnitCondition),
                        Existence = isAlwaysExistent ? LeanPrecomputedExistence.KnownExistent : precomputedExistence
                    };

                    leanDeviceTemplate.ResourcesSourceProperty.Add(t);
                }
            }

            var netcommandsLocal = driver.AutoAcquisitionBody.NetCommands;
            foreach (var netCommandValue in netcommandsLocal.Values)
            {
                if (IsNeverExistentCondition(netCommandValue.ExistenceCondition))
                {
                    continue;
                }

                if ((netCommandValue.CompatibleWith & KeypadModelCompatibility.LEAN_UI) == KeypadModelCompatibility.LEAN_UI)
                {
                    var t = new LeanCommandTemplateInfo
                    {
                        Id = netCommandValue.ResourceId.ResourceId,
                        Visibility = CalculateResourcePrecomputedExistence(netCommandValue, commandParser, fromNetCommandIdSet),
                    };

                    leanDeviceTemplate.CommandSourceProperty.Add(t);
                }
            }
        }

        /// <summary>
        /// Maps only Modbus and Televis. Any other value returns false with Modbus as a
        /// placeholder, which every caller ignores because it checks the return value first.
        /// </summary>
        private static bool TryConvert(DeviceProtocol protocol1, out NetworkProtocol protocol2)
        {
            switch (protocol1)
            {
                case DeviceProtocol.Modbus:
                    protocol2 = NetworkProtocol.Modbus;
                    return true;

                case DeviceProtocol.Televis:
                    protocol2 = NetworkProtocol.Televis;
                    return true;

                default:
                    protocol2 = NetworkProtocol.Modbus;
                    return false;
            }
        }

        private static bool TryConvert(NetworkProtocol protocol2, out DeviceProtocol protocol1)
        {
            switch (protocol2)
            {
                case NetworkProtocol.Televis:
                    protocol1 = DeviceProtocol.Televis;
                    return true;

                case NetworkProtocol.Modbus:
                    protocol1 = DeviceProtocol.Modbus;
                    return true;

                default:
                    protocol1 = DeviceProtocol.Modbus;
                    return false;
            }
        }

        /// <summary>
        /// Full settings are copied as given. Basic settings supply only the baud rate, and the
        /// rest is fixed, so a basic 9600 setting becomes 9600 baud, 8 data bits, even parity, 1
        /// stop bit. Null or any other settings type returns false and leaves the template
        /// untouched.
        /// </summary>
        private static bool TryGetSerialPortSettings(SerialPortSettings portSettings, LeanTemplateInfo retVal, bool isDefinedInDriver)
        {
            if (portSettings is FullSerialPortSettings fullSerialPortSettings)
            {
                retVal.CommunicationInfoProperty.BaudRate = fullSerialPortSettings.BaudRate;
                retVal.CommunicationInfoProperty.DataBits = fullSerialPortSettings.DataBits;
                retVal.CommunicationInfoProperty.Parity = fullSerialPortSettings.Parity;
                retVal.CommunicationInfoProperty.StopBits = fullSerialPortSettings.StopBits;
                // flow control is not used in Lean UI but is supposed to be MODBUS compatible
                retVal.CommunicationInfoProperty.IsDefinedInDriver = isDefinedInDriver;
                return true;
            }
            else if (portSettings is BasicSerialPortSettings basicSerialPortSettings)
            {
                retVal.CommunicationInfoProperty.BaudRate = basicSerialPortSettings.BaudRate;
                retVal.CommunicationInfoProperty.DataBits = 8;
                retVal.CommunicationInfoProperty.Parity = System.IO.Ports.Parity.Even;
                retVal.CommunicationInfoProperty.StopBits = System.IO.Ports.StopBits.One;
                // flow control is not used in Lean UI but is supposed to be MODBUS compatible
                retVal.CommunicationInfoProperty.IsDefinedInDriver = isDefinedInDriver;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The order of the checks decides the result: an id in the extracted collection gives
        /// KnownNonExistent even if it is also in the id set, an id only in the id set gives
        /// DependsOn, and anything else gives KnownExistent. Missing extraction output always gives
        /// KnownNonExistent.
        /// </summary>
        private static LeanPrecomputedExistence CalculateResourcePrecomputedExistence(IDataModelCommonProperties resource, DataModelCollection toResourceIdSet, HashSet<uint> fromResourceIdSet)
        {
            if (toResourceIdSet == null || fromResourceIdSet == null)
            {
                return LeanPrecomputedExistence.KnownNonExistent;
            }

            if (toResourceIdSet.ContainsKey(resource.Id))
            {
                return LeanPrecomputedExistence.KnownNonExistent;
            }

            if (fromResourceIdSet.Contains(resource.Id))
            {
                return LeanPrecomputedExistence.DependsOn;
            }

            return LeanPrecomputedExistence.KnownExistent;
        }

        /// <summary>
        /// Collects string constants from literal values and from lookup operators (the default,
        /// then each lookup value), in first-seen order.
        /// </summary>
        private static IEnumerable<string> FindAllUnitCodes(Engine.Drivers.Expressions.ECondition mc)
        {
            var unitCodeStrings = new List<string>();

            foreach (var rpnValue in mc.Expression)
            {
                var tmpList = new List<DataValue>();

                if (rpnValue is Engine.Drivers.Expressions.RpnValue rpnEnumValue)
                {
                    tmpList.Add(rpnEnumValue.DataValue);
                }

                if (rpnValue is Engine.Drivers.Expressions.RpnOperatorLookUp lookupRpn)
                {
                    tmpList.Add(lookupRpn.DefaultValue);
                    tmpList.AddRange(lookupRpn.LookUpValues);
                }

                // The set is rebuilt for each RPN item, so duplicates are removed only within one
                // item. If "A" appears in two separate items, the result is "A", "A".
                var unitCodeSet = new HashSet<string>();

                foreach (var elt in tmpList)
                {
                    var item = elt as StringDataValue;
                    if (item != null)
                    {
                        var potentialUnitCode = item.GetValue() as string;
                        if (potentialUnitCode != null)
                        {
                            if (!unitCodeSet.Contains(potentialUnitCode))
                            {
                                unitCodeStrings.Add(potentialUnitCode);
                                var r = unitCodeSet.Add(potentialUnitCode); // i don't care about r, but it does change state so ignoring it is not appropriate
                            }
                        }
                    }
                }
            }

            return unitCodeStrings;
        }

        /// <summary>
        /// A driver is invalid when two net commands, or two resources, share a ResourceId;
        /// GetAdHocTemplateFromLegacyDevice filters by these ids, so duplicates would make that
        /// filtering ambiguous.
        /// </summary>
        private static bool DriverIsInvalid(Driver driver)
        {
            var netCommands = driver.AutoAcquisitionBody.NetCommands;
            if (netCommands.GroupBy(kvp => kvp.Value.ResourceId).Any(group => group.Count() > 1))
            {
                return true;
            }

            var resources = driver.AutoAcquisitionBody.Resources;
            if (resources.GroupBy(kvp => kvp.Value.ResourceId).Any(group => group.Count() > 1))
            {
                return true;
            }

            return false;
        }

        internal static bool IsNeverExistentCondition(Drivers.Expressions.ECondition cond)
        {
            // assumes that a condition with no RPN elements is equivalent to $true$ and therefore resource existence is certain
            if (cond == null)
            {
                return false;
            }

            // Only a single-item expression can be recognised as constant; longer expressions are
            // treated as possibly true.
            if (cond.Expression.Count != 1)
            {
                return false;
            }

            var dv = cond.Expression[0] as Engine.Drivers.Expressions.RpnValue;
            if (dv == null)
            {
                return false;
            }

            // Only Boolean and LeanUIBool literals count; a literal of any other type, or one with
            // no boolean value, is not treated as never-existent.
            if ((dv.DataValue.DataValueType != DataValueType.Boolean) && (dv.DataValue.DataValueType != DataValueType.LeanUIBool))
            {
                return false;
            }

            var boolValue = dv.DataValue.AsBoolean;
            return boolValue.HasValue && !boolValue.Value;
        }

        /// <summary>
        /// True if any item in the expression is a firmware revision operator, at any position.
        /// </summary>
        internal static bool HasFirmwareRevisionOperator(Drivers.Expressions.RpnItemList rpnItemList)
        {
            return rpnItemList.OfType<Engine.Drivers.Expressions.RpnOperatorFirmwareRevision>().Any();
        }
    }
}
