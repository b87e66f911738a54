using System;
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Tools.ModbusTcpConfigurator.Properties;

namespace Dalvato.Tools.ModbusTcpConfigurator.Wizard
{
    /// <summary>
    /// Holds one device and its resources in the order addresses are assigned. Each new resource is
    /// placed after the highest address already used.
    /// </summary>
    public class ModbusDeviceModel
    {
        public ModbusDeviceModel()
        {
            ModbusResources = new List<ModbusResourceModel>();
        }

        #region Properties

        /// <summary>
        /// The device address.
        /// </summary>
        public Int32 Address { get; set; }

        /// <summary>
        /// The list of the resources of the device.
        /// </summary>
        public List<ModbusResourceModel> ModbusResources { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Returns false and adds nothing when the next free address is above MaxResourcesAddress.
        /// </summary>
        public bool AddResource(string resourceId, string aliasOrName, ResourceSubType resourceSubType)
        {
            var currentAddress = GetNextAddress();

            if (currentAddress > Settings.Default.MaxResourcesAddress)
            {
                return false;
            }

            // Two-register subtypes get DoubleOrdered. Every other subtype gets SingleOrdered.
            ModbusResources.Add(new ModbusResourceModel()
            {
                Address = currentAddress,
                ResourceIds = new List<string> { resourceId },
                ResourceNames = new List<string> { aliasOrName },
                // 20160610 - GO-881: add ResourceType dependency to manage registers size in Modbus Server for PTY and boolean alarm types
                ResourceSubType = resourceSubType,
                SlaveRegisterFormat = resourceSubType == ResourceSubType.PTY_PTD_PFY_PFD || resourceSubType == ResourceSubType.ALARM_BOOLEAN ? SlaveRegisterFormat.DoubleOrdered : SlaveRegisterFormat.SingleOrdered
                // END 20160610
            });

            return true;
        }


        public ModbusDevice GetData()
        {
            var device = new ModbusDevice
            {
                Address = Address
            };

            foreach (var resource in ModbusResources)
            {
                device.Resources.Add(resource.GetData());
            }

            return device;
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// Uses the highest address, not the last list entry, so the result does not depend on list
        /// order. An empty device starts at ResourceStartAddress.
        /// </summary>
        private int GetNextAddress()
        {
            // Return the correct value in accord with the registry size of the last added resource.

            ModbusResourceModel lastResource = null;
            foreach(var resource in ModbusResources)
            {
                if(lastResource == null || resource.Address > lastResource.Address)
                {
                    lastResource = resource;
                }
            }

            if(lastResource == null)
            {
                return Settings.Default.ResourceStartAddress;
            }

            // A single resource at 10 gives 11. A double-sized one at 10 gives 12.
            return lastResource.Address + lastResource.CurrentRegistrySize;
        }

        #endregion
    }


    public class ModbusResourceModel
    {
        #region Properties

        public int Address { get; set; }

        /// <summary>
        /// In GO-881 the  PTY PFY have two address
        /// </summary>
        public List<string> ResourceIds { get; set; }

        /// <summary>
        /// In GO-881 the  PTY PFY have two name
        /// </summary>
        public List<string> ResourceNames { get; set; }

        public SlaveRegisterFormat SlaveRegisterFormat { get; set; }
        public ResourceSubType ResourceSubType { get; set; }

        public Resource GetData()
        {
            // Every exported resource is marked Readable.
            var resource = new Resource
            {
                ModbusRegistry = Address
            };


            resource.TelevisResourceCoordinates.AddRange(ResourceIds);
            resource.TelevisResourceNames.AddRange(ResourceNames);
            resource.Format = SlaveRegisterFormat;
            resource.Type = ResourceType.Readable;
            resource.SubType = ResourceSubType;

            return resource;
        }

        /// <summary>
        /// Different SlaveRegisterFormat lead different sizes for Modbus registry.
        /// </summary>
        public int CurrentRegistrySize
        {
            get
            {
                // Any format other than SingleOrdered counts as two registers.
                if (SlaveRegisterFormat == SlaveRegisterFormat.SingleOrdered)
                {
                    return 1;
                }
                return 2; // For SlaveRegisterFormat.DoubleOrdered
            }
        }
        #endregion
    }
}
