/*
 * Reads the available drivers through DataAcquisitionModuleOfflineUtils to support building an
 * offline network. It lists instrument models, creates a default device with its resources, finds
 * which driver defines a model, and collects net commands. The list and name-lookup methods share
 * GetModelListFromDriver, which reads each driver's anagraphic lookup. Device creation and command
 * collection key drivers by original file name, the value DeviceModel.DriverOriginalFileName and
 * OfflineDevice.DriverName hold. Each public method calls GetDrivers anew and keeps no state.
 */
using Dalvato.Go.Business.Offline;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using Dalvato.Go.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Offline
{
    public static class OfflineNetworkDriverHelpers
    {
        public static List<DeviceModel> GetDeviceModelList()
        {
            var deviceListAll = new List<DeviceModel>();

            // Read all available drivers
            var drivers = DataAcquisitionModuleOfflineUtils.GetDrivers(excludeAlgorithms: false);

            foreach (var driver in drivers)
            {
                var deviceListPartial = GetModelListFromDriver(driver);
                deviceListAll.AddRange(deviceListPartial);
            }

            // Models are merged by name only within one driver, so a name shared by two drivers
            // appears twice; the stable sort keeps driver order for equal names.
            return deviceListAll.OrderBy(x => x.InstrumentName).ToList();
        }

        /// <summary>
        /// Create an OfflineDevice with single copy of instrument related resources.
        /// The incoming oDevice will already own some parameters (interface index, etc)
        /// </summary>
        public static OfflineDevice GetDefaultOfflineDeviceAndResourcesFromDriver(int offlineInterfaceId, int family_aka_DeviceAdddressFamilyPart, int lowAddress, string modelName, string driverOriginalFileName)
        {
            var driver = DataAcquisitionModuleOfflineUtils.GetDriver(driverOriginalFileName);
            // An unknown file name is an error rather than an empty device.
            if (driver == null)
            {
                throw new ApplicationException("OfflineNetwork manager. Driver not found " + driverOriginalFileName);
            }

            OfflineDevice single = new OfflineDevice(offlineInterfaceId, family_aka_DeviceAdddressFamilyPart, lowAddress);
            // A new device always gets index 0, and its resources below are keyed with that index.
            single.OfflineDeviceIndex = 0;

            // Map fields
            single.DriverName = driverOriginalFileName;
            single.ModelName = modelName;
            // LongName is the coordinates' string form followed by one space and the model name.
            single.LongName = string.Format("{0} {1}", single.Coordinates, modelName);
            single.UserDefinedLongName = null;
            single.UserDefinedShortName = null;

            // Add resources
            single.Resources.Clear();
            var ordinal = 0;
            // Ordinals count only resources that can exist, starting at 1: if the first entry
            // never exists and the next two do, those get 1 and 2.
            foreach (var kvp in driver.AutoAcquisitionBody.Resources)
            {
                if (!kvp.Value.NeverExists())
                {
                    ordinal++;
                    ResourceIdProxy rip = kvp.Value.ResourceId;
                    ResourceType rt = kvp.Value.ResourceType;
                    // A resource without a type-code index passes null; otherwise the index value
                    // is passed through.
                    var typeCodeIndex = rip.TypeCodeIndex == null ? null : rip.TypeCodeIndex.Index.Value;
                    var res = new OfflineResource(offlineInterfaceId, single.OfflineDeviceIndex, single.Family, single.LowAddress, ordinal, rip.TypeCode, rip.Tiebreaker, typeCodeIndex, rt);
                    res.SetDefaultsForUserDefined();
                    single.Resources.Add(res);
                }
            }

            return single;
        }

        /// <summary>
        /// Groups a driver's anagraphic entries by exact instrument name. The first entry's key
        /// becomes InstrumentKey, and every entry's key, the first included, goes into the key
        /// list. Keys 5 and 7 named A plus 9 named B give model A (key 5, list 5, 7) and model B
        /// (key 9, list 9). A driver without anagraphics or lookup yields an empty list.
        /// </summary>
        private static List<DeviceModel> GetModelListFromDriver(Driver driver)
        {
            var deviceList = new List<DeviceModel>();

            if (driver.Anagraphics != null && driver.Anagraphics.AnagraphicLookup != null)
            {
                foreach (var kvp in driver.Anagraphics.AnagraphicLookup)
                {
                    if (kvp.Value != null && kvp.Value.InstrumentName != null)
                    {
                        // Don't localize this
                        var instrumentName = kvp.Value.InstrumentName;
                        // A key with no 32-bit value counts as 0.
                        var instrumentKey = (int)kvp.Key.AsUInt32.GetValueOrDefault();
                        var deviceModel = deviceList.FirstOrDefault(x => x.InstrumentName == instrumentName);
                        if (deviceModel == null)
                        {
                            deviceModel = new DeviceModel
                            {
                                InstrumentGroupName = driver.ToString(),
                                InstrumentName = instrumentName,
                                InstrumentKey = instrumentKey,
                                DriverOriginalFileName = driver.Anagraphics.OriginalFilename
                            };
                            deviceList.Add(deviceModel);
                        }
                        deviceModel.InstrumentKeyListForInstrumentsWithSameName.Add(instrumentKey);
                    }
                }
            }
            return deviceList;
        }

        public static string GetDriverNameFromModelName(string modelName)
        {
            // Read all available drivers
            var drivers = DataAcquisitionModuleOfflineUtils.GetDrivers(excludeAlgorithms: false);

            foreach (var driver in drivers)
            {
                var deviceListPartial = GetModelListFromDriver(driver);
                // Names match ignoring case and surrounding spaces, with null read as empty; the
                // first driver in GetDrivers order wins, and null is returned when none match.
                var device = deviceListPartial.FirstOrDefault(x => (x.InstrumentName ?? "").Trim().ToUpper() == (modelName ?? "").Trim().ToUpper());

                if (device != null)
                {
                    return device.DriverOriginalFileName;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the net commands of every driver named by at least one device, each resource id
        /// once; if two drivers define the same id, the first driver's command is kept. An empty
        /// device list gives an empty result, and the list must not be null.
        /// </summary>
        public static List<CommandModel> GetCommandFromDrivers(List<OfflineDevice> offlineDeviceListToFilterCommands)
        {
            var commandList = new List<NetCommandSpecification>();

            // Read all available drivers
            var drivers = DataAcquisitionModuleOfflineUtils.GetDrivers(excludeAlgorithms: false);
            foreach (var driver in drivers)
            {
                // Additionally load needed parts
                driver.LoadBinaryDriverParts(DriverParts.Commands);

                // ... anagraphics
                var driverOriginalFilename = driver.Anagraphics.OriginalFilename;
                // Command parts are loaded for every driver before this filter runs; the name
                // match is exact and case-sensitive.
                if (offlineDeviceListToFilterCommands.Exists(x => x.DriverName == driverOriginalFilename))
                {
                    foreach (var command in driver.AutoAcquisitionBody.NetCommands.Values)
                    {
                        // Ids are compared by string form, so two id objects that print alike
                        // count as duplicates.
                        if (!commandList.Exists(x => x.ResourceId.ToString() == command.ResourceId.ToString()))
                        {
                            commandList.Add(command);
                        }
                    }
                }
            }

            // Each kept specification becomes a CommandModel with its id and translatable
            // description, in collection order.
            return commandList.Select(x => new CommandModel { Id = x.ResourceId.ResourceId, Description = x.Description.ToTranslatableDescription() }).ToList();
        }

        /// <summary>
        /// Works like GetCommandFromDrivers but for one driver file name, compared exactly; an
        /// unknown name gives an empty list.
        /// </summary>
        public static List<CommandModel> GetCommandFromDriver(string driverOriginalFileNameToFilter)
        {
            var commandList = new List<NetCommandSpecification>();

            // Read all available drivers
            var drivers = DataAcquisitionModuleOfflineUtils.GetDrivers(excludeAlgorithms: false);
            foreach (var driver in drivers)
            {
                // Additionally load needed parts
                driver.LoadBinaryDriverParts(DriverParts.Commands);

                // ... anagraphics
                var driverOriginalFilename = driver.Anagraphics.OriginalFilename;
                if (driverOriginalFileNameToFilter == driverOriginalFilename)
                {
                    foreach (var command in driver.AutoAcquisitionBody.NetCommands.Values)
                    {
                        if (!commandList.Exists(x => x.ResourceId.ToString() == command.ResourceId.ToString()))
                        {
                            commandList.Add(command);
                        }
                    }
                }
            }

            return commandList.Select(x => new CommandModel { Id = x.ResourceId.ResourceId, Description = x.Description.ToTranslatableDescription() }).ToList();
        }
    }

}
