/*
 * A WinForms row that stands for one Modbus device: its unit address in a 1–255 numeric box, a
 * display name, and the list of Resource register mappings in Registries. Each add or renumbering
 * of resources refreshes the count label and, when hosted, flags the parent FormMain as modified.
 * Entering the name or address box, or clicking the selection strip, paints the selection colour
 * and raises OnSelected. HasCustomName decides whether the name box follows the address or keeps
 * user text, and GetData packs the address, resources and export name into a ModbusDevice.
 */
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    public partial class ModbusDeviceControl : UserControl
    {
        /// <summary>
        /// Applied in the constructor after InitializeComponent so the control starts at the
        /// designer's row height.
        /// </summary>
        private const int BaseHeight = 55;

        public event EventHandler<EventArgs> OnSelected;

        public int Address
        {
            get 
            { 
                return Convert.ToInt32(numericUpDownAddress.Value); 
            }

            set
            { 
                // NumericUpDown throws ArgumentOutOfRangeException for values outside its 1–255
                // range, and a changed value runs numericUpDownAddress_ValueChanged.
                numericUpDownAddress.Value = value; 
            }
        }

        public string ExportName
        {
            get 
            { 
                // Empty unless the user gave a name, so address 7 with no custom name exports as
                // "Modbus Device 7".
                string name = GetCustomName();
                if (String.IsNullOrEmpty(name))
                    return String.Format("Modbus Device {0}", Address);
                else
                    return name;
            }
        }

        /// <summary>
        /// Set by InitData and by key presses in the name box; while false, address changes rewrite
        /// the displayed name.
        /// </summary>
        public bool HasCustomName { get; private set; }

        public List<Resource> Registries { get; set; }

        public ModbusDeviceControl()
        {
            InitializeComponent();

            Height = BaseHeight;

            Registries = new List<Resource>();
        }

        public void AddGlobalAlarmResource(List<string> resourceIds, int address, List<string> resourceNames)
        {
            // One register holding several resource coordinates; Basic format makes it one
            // register wide when GetNextAddress and ReassignResourceAddress step addresses.
            var newResource = new Resource
            {
                ModbusRegistry = address,
                TelevisResourceCoordinates = { },
                TelevisResourceNames = { }
            };
            newResource.TelevisResourceCoordinates.AddRange(resourceIds);
            newResource.TelevisResourceNames.AddRange(resourceNames);
            newResource.Format = SlaveRegisterFormat.Basic;
            newResource.Type = ResourceType.Virtual;
            newResource.SubType = ResourceSubType.Int32;
            Registries.Add(newResource);
            UpdateRegistryCount();

            if (ParentForm != null)
            {
                // The cast requires the hosting form to be a FormMain; any other parent form type
                // throws InvalidCastException here.
                var mf = (FormMain)ParentForm;
                mf.IsProjectModified = true;
            }
        }

        public void AddTelevisItem(string resourceId, int address, string nameOrAlias, ResourceSubType resourceSubType, SlaveRegisterFormat? formatValue = null)
        {
            var format = SlaveRegisterFormat.Basic;
            // UInt32 and Real default to Float32, which takes two registers; every other subtype
            // stays Basic with one. A non-null formatValue overrides this choice.
            switch (resourceSubType)
            {
                case ResourceSubType.UInt32:
                    format = SlaveRegisterFormat.Float32;
                    break;
                case ResourceSubType.Real:
                    format = SlaveRegisterFormat.Float32;
                    break;
            }

            var newResource = new Resource
            {
                ModbusRegistry = Convert.ToInt32(address),
                TelevisResourceCoordinates = { resourceId },
                TelevisResourceNames = { nameOrAlias }
            };

            newResource.Format = formatValue ?? format;
            newResource.Type = ResourceType.Televis;
            newResource.SubType = resourceSubType;

            Registries.Add(newResource);
            UpdateRegistryCount();

            if (ParentForm != null)
            {
                var mf = (FormMain)ParentForm;
                mf.IsProjectModified = true;
            }
        }

        public void CheckAddress(List<ModbusDeviceControl> allDevices)
        {
            // Colours are reset first so a clash fixed since the last check stops showing red.
            numericUpDownAddress.BackColor = Color.White;
            labelTotResDisplay.BackColor = Color.White;

            foreach (ModbusDeviceControl device in allDevices)
            {
                // Red marks an address shared with any other device in the list.
                if (device != this && device.Address == Address)
                {
                    numericUpDownAddress.BackColor = Color.Red;
                }
            }

            if (Registries.Any(r => Helpers.HasInvalidAddresses(r, Registries)))
            {
                labelTotResDisplay.BackColor = Color.Red;
            }
        }

        public void DeSelect()
        {
            panelSelection.BackColor = Color.White;
        }

        public void ForceSelect()
        {
            this.panelSelection.BackColor = Helpers.SelectionColor;
        }

        internal string GetCustomName()
        {
            if (!HasCustomName)
                return String.Empty;
            return textBoxDeviceName.Text;
        }

        public ModbusDevice GetData()
        {
            return new ModbusDevice
            {
                Address = Convert.ToInt32(numericUpDownAddress.Value),
                Resources = Registries,
                Name = ExportName
            };
        }

        internal int GetNextAddress()
        {
            Resource last = null;

            // Strict greater-than keeps the first resource when two share the highest register.
            foreach (var resource in Registries)
            {
                if (last == null || resource.ModbusRegistry > last.ModbusRegistry)
                    last = resource;
            }
            // Next free register is the highest one plus its width: a Float32 at 10 gives 12, a
            // Basic at 10 gives 11; an empty list starts at the ResourceStartAddress setting.
            return last == null
                    ? Tools.ModbusTcpConfigurator.Properties.Settings.Default.ResourceStartAddress
                    : last.ModbusRegistry + (last.Format == SlaveRegisterFormat.Basic ? 1 : 2);
        }

        public List<string> GetRegistries()
        {
            var registries = new List<string>();
            foreach (var resource in Registries)
            {
                // Only resources with exactly one coordinate are listed, so multi-coordinate
                // global alarm entries are left out.
                if (resource.TelevisResourceCoordinates.Count == 1)
                {
                    registries.AddRange(resource.TelevisResourceCoordinates);
                }
            }
            return registries;
        }

        public void InitData(int address, string customName)
        {
            if (string.IsNullOrEmpty(customName))
            {
                textBoxDeviceName.Text = string.Format("Modbus Device {0}", address);
                // HasCustomName is set before Value changes so the ValueChanged handler sees the
                // right flag.
                HasCustomName = false;
            }
            else
            {
                textBoxDeviceName.Text = customName;
                HasCustomName = true;
            }

            // Raises ValueChanged, which rewrites the default name for the new address when no
            // custom name is set.
            numericUpDownAddress.Value = address;

            UpdateRegistryCount();
        }

        public void ReassignResourceAddress()
        {
            // Renumbers in list order with no gaps: starting at S, Basic, Float32, Basic get S,
            // S+1 and S+3.
            int resourceStartAddress = Tools.ModbusTcpConfigurator.Properties.Settings.Default.ResourceStartAddress;

            foreach (Resource resource in Registries)
            {
                resource.ModbusRegistry = resourceStartAddress;
                resourceStartAddress += (resource.Format == SlaveRegisterFormat.Basic ? 1 : 2);
            }

            if (ParentForm != null)
            {
                var mf = (FormMain)ParentForm;
                mf.IsProjectModified = true;
            }
        }

        internal void SetLogicalName(string name)
        {
            // HasCustomName is left unchanged, so with no custom name a later address change
            // overwrites this text.
            textBoxDeviceName.Text = name;
        }

        public void UpdateRegistryCount()
        {
            this.labelTotResDisplay.Text = this.TotalRegistries.ToString(CultureInfo.InvariantCulture);
        }

        private int TotalRegistries
        {
            get { return Registries.Count; }
        }

        private void numericUpDownAddress_Enter(object sender, EventArgs e)
        {
            this.ForceSelect();

            // Subscribers receive null EventArgs rather than EventArgs.Empty.
            OnSelected?.Invoke(this, null);
        }

        private void numericUpDownAddress_ValueChanged(object sender, EventArgs e)
        {
            if (!HasCustomName)
                textBoxDeviceName.Text = String.Format("Modbus Device {0}", numericUpDownAddress.Value);
        }

        private void Selection_Click(object sender, EventArgs e)
        {
            this.ForceSelect();

            OnSelected?.Invoke(this, null);
        }

        private void textBoxDeviceName_Enter(object sender, EventArgs e)
        {
            this.ForceSelect();

            OnSelected?.Invoke(this, null);
        }

        private void textBoxDeviceName_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown runs before the pressed key edits the box, so the flag reflects the text as
            // it stood before this keystroke; an empty box is refilled with the default name and
            // the flag stays false.
            HasCustomName = !String.IsNullOrEmpty(textBoxDeviceName.Text);
            if (!HasCustomName)
                textBoxDeviceName.Text = string.Format("Modbus Device {0}", numericUpDownAddress.Value);
        }
    }
}
