using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Go.Business.Network;
using Dalvato.Tools.ModbusTcpConfigurator.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using ResourceType = Dalvato.Go.Constants.Enums.Legacy.ResourceType;

namespace Dalvato.Tools.ModbusTcpConfigurator.Wizard
{
    public class WizardManager
    {
        public WizardManager()
        {
            ModbusDevices = new List<ModbusDeviceModel>();
            ExportReport = new WizardExportReportModel();
        }

        /// <summary>
        /// A manager for one export, as the wizard window runs it: from the network file to the
        /// map file, with the user's CSV separator.
        /// </summary>
        public WizardManager(string inputFilePath, string outputFilePath) : this()
        {
            _inputFilePath = inputFilePath;
            _outputFilePath = outputFilePath;
        }

        private readonly string _inputFilePath;
        private readonly string _outputFilePath;

        public Project BuildModBus()
        {
            return BuildModbus(_inputFilePath, _outputFilePath, Settings.Default.CsvFieldSeparator);
        }

        public Project BuildModbus(string inputFilePath, string outputFilePath, string csvSeparator = ",")
        {
            var siteDescriptor = SiteDescriptor.LoadFromFile(inputFilePath);
            // Returns before anything is written, so no XML or CSV is produced.
            if (siteDescriptor == null)
            {
                FileSystemHelper.PrimalTrace($"{inputFilePath} couldn't be open or does not contain a valid network naming structure.");
                return null;
            }

            var deviceLogicalNames = new List<DeviceLogicalName>();
            var map = GetMap(siteDescriptor, out deviceLogicalNames);

            var project = new Project
            {
                NetworkFilePath = inputFilePath,
                ModbusTcpNetwork = map,
                DeviceLogicalNames = deviceLogicalNames
            };

            var xml = GenericSerializerXml.Serialize(map);
            File.WriteAllText(outputFilePath, xml);

            var outputCsvPath = default(string);
            var inputCsvName = default(string);
            FileSystemHelper.GetPathComponents(outputFilePath, out outputCsvPath, out inputCsvName, out _, out _);
            // The CSV path is built from the folder and name components of outputFilePath.
            map.ExportToCsv(Path.Combine(outputCsvPath, $"{inputCsvName}.csv"), csvSeparator);

            return project;
        }

        public TelevisGoModbusTcpNetwork GetMap(SiteDescriptor descriptor, out List<DeviceLogicalName> deviceLogicalNames)
        {
            // Assigned before the null check, so the caller gets an empty list even when null is
            // returned.
            deviceLogicalNames = new List<DeviceLogicalName>();
            if (descriptor == null)
                return null;

            foreach (var interfaceDescriptor in descriptor.Interfaces)
            {
                foreach (var device in interfaceDescriptor.Devices)
                {
                    //Copiar solo si el instrumento esta online ó el setting nos indica que los copiemos de todas formas
                    if (device.IsOnline || Settings.Default.WizardCopiesOfflineItems)
                    {
                        var model = new ModbusDeviceModel();

                        // The address is taken before the limit check. A device over
                        // MaxDeviceAddress is not added, so the next call gives the same address
                        // and every later device is skipped too.
                        var address = GetNextAddressModBus();

                        //Comprobando que el numero de dispositivos no superan el MAX de Modbus
                        if (address <= Settings.Default.MaxDeviceAddress)
                        {
                            model.Address = address;

                            foreach (var resource in device.Resources)
                            {
                                //Copiar solo si el instrumento esta online ó el setting nos indica que los copiemos de todas formas
                                if (resource.IsOnline || Settings.Default.WizardCopiesOfflineItems)
                                {
                                    // Only online resources, or all of them when offline items are
                                    // copied, reach this check. An offline resource with no type
                                    // is counted as offline, not as unsupported.
                                    if (resource.Type == ResourceType.None)
                                    {
                                        ExportReport.UnsupportedResources += 1;
                                        continue;
                                    }
                                    // Resource types not listed in the switch keep the read-only
                                    // register default.
                                    var subType = ResourceSubType.ReadOnlyRegisters;

                                    switch (resource.Type)
                                    {
                                        case ResourceType.InitialDigitalValue:
                                        case ResourceType.RemoteConfigurableDiscrete:
                                            subType = ResourceSubType.ReadWriteDiscretes;
                                            break;

                                        case ResourceType.InitialAnalogValue:
                                        case ResourceType.RemoteConfigurableRegister:
                                            subType = ResourceSubType.ReadWriteRegisters;
                                            break;

                                        case ResourceType.DigitalReadOnlyVariable:
                                            subType = ResourceSubType.ReadOnlyDiscretes;
                                            break;

                                        case ResourceType.AnalogReadOnlyVariable:
                                            subType = ResourceSubType.ReadOnlyRegisters;
                                            break;
                                    }

                                    // A false return from AddResource counts the item as skipped,
                                    // and the device is still added.
                                    if (!model.AddResource(Helpers.BuildIdentification(interfaceDescriptor, device, resource.IdAsString), $"{device.AliasOrName} {resource.AliasOrName}", subType))
                                        ExportReport.SkippedResources += 1;
                                }
                                else
                                {
                                    ExportReport.OfflineResources += 1;
                                }
                            }

                            // Commands and parameters are added whatever their online state.
                            foreach (var command in device.Commands)
                                if (!model.AddResource(Helpers.BuildIdentification(interfaceDescriptor, device, command.IdAsString), $"{device.AliasOrName} {command.Name}", ResourceSubType.Commands))
                                    ExportReport.SkippedResources += 1;

                            // Parameters are identified by their label rather than an id.
                            foreach (var parameter in device.Parameters)
                                if (!model.AddResource(Helpers.BuildIdentification(interfaceDescriptor, device, parameter.Label), $"{device.AliasOrName} {parameter.Name}", ResourceSubType.Parameters))
                                    ExportReport.SkippedResources += 1;

                            deviceLogicalNames.Add(new DeviceLogicalName { Address = model.Address, Name = device.Name });
                            ModbusDevices.Add(model);
                        }
                        else
                        {
                            ExportReport.SkippedDevices += 1;
                        }
                    }
                    else
                    {
                        ExportReport.OfflineDevices += 1;
                    }
                }
            }
                // Built from every device in ModbusDevices, including any added by earlier calls
                // on this instance. ExportReport also keeps counting across calls.
                var televisGoModbusTcp = new TelevisGoModbusTcpNetwork();
                foreach (var model in ModbusDevices)
                    televisGoModbusTcp.ModbusDevices.Add(model.GetData());

                return televisGoModbusTcp;
        }

        public WizardExportReportModel ExportReport { get; set; }

        public List<ModbusDeviceModel> ModbusDevices { get; set; }

        /// <summary>
        /// Returns one past the highest address in use, never below ModbusStartAddress, and never
        /// reuses gaps. With a start of 1 and devices at 1, 2 and 5, the result is 6.
        /// </summary>
        private int GetNextAddressModBus()
        {
            if (ModbusDevices.Count == 0)
                return Settings.Default.ModbusStartAddress;

            var result = Settings.Default.ModbusStartAddress;
            foreach (var device in ModbusDevices)
                if (result < device.Address)
                    result = device.Address;

            result += 1;
            return result;
        }
    }
}
