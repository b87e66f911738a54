/*
 * A WinForms user control that keeps a list of Modbus device controls on the left and shows the
 * registries of the selected device in a registry collection control on the right. The selection
 * lives in SelectedDeviceControl. Adding, clicking or removing a device updates it, switches the
 * remove button on or off, refreshes the registry view and raises OnDeviceSelected. Items picked
 * from a tree are added to the selected device at addresses the device hands out. Plain items are
 * skipped when their id is already returned by any device's GetRegistries. LoadData rebuilds the
 * list from a network object and GetData reads it back along with user-set names; both depend on
 * the panel holding devices newest first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalvato.Go.Business.Network.Descriptors;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Tools.ModbusTcpConfigurator.Properties;
using ResourceType = Dalvato.Go.Constants.Enums.Legacy.ResourceType;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    public class ModbusInterfaceControl : UserControl
    {
        #region Declarations
        
        /// <summary>
        /// Owns the tooltip component and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxModbus;
        private Panel panelDeviceList;
        private Panel panelModbusButtons;
        private Button buttonReAssign;
        private Button buttonCheck;
        private Button buttonRemoveDevice;
        private Button buttonAddDevice;
        private Panel panelSeparator;
        private Panel panelContents;
        /// <summary>
        /// Right-hand view that shows the Registries of whichever device is selected; its selection
        /// and removal events are hooked in the constructor and relayed outward.
        /// </summary>
        private ModbusRegistryCollectionControl registryCollectionControl;
        private Panel panelDeviceBox;
        private Label labelTitle;
        private Button buttonClearAll;
        private ToolTip toolTip;
        private Splitter splitter1;

        #endregion

        #region Constructors

        public ModbusInterfaceControl()
        {
            // Must run before the lines below, because the fields it creates are used right after.
            this.InitializeComponent();

            // No device selected yet
            this.buttonRemoveDevice.Enabled = false;

            // Hook internal events
            this.registryCollectionControl.OnResourceSelected += this.RegistryCollection_OnRegistrySelected;
            this.registryCollectionControl.OnResourceRemoved += this.RegistryCollection_OnRegistryRemoved;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised after a device is added, clicked or removed, with null arguments; after a removal
        /// the selection is null, so subscribers should check HasSelection.
        /// </summary>
        public event EventHandler<EventArgs> OnDeviceSelected;
        public event EventHandler<EventArgs> OnRegistrySelected;
        public event EventHandler<EventArgs> OnResourceRemoved;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds every given item as a single global alarm resource on the selected device; does
        /// nothing when the list is null or empty or no device is selected.
        /// </summary>
        public void AddGlobalAlarm(List<AdvancedTreeNodeTag> selectedResources)
        {
            if (selectedResources == null || selectedResources.Count == 0)
                return;

            if (this.SelectedDeviceControl == null)
                return;

            // The two lists are filled in step, so index i of the ids matches index i of the
            // names.
            List<string> televisIds = new List<string>();
            List<string> televisNames = new List<string>();
            foreach (var selectedResource in selectedResources)
            {
                televisIds.Add(selectedResource.Id);
                televisNames.Add(selectedResource.AliasOrName);
            }
            // GetNextAddress is called once, so the whole group goes in at one address.
            this.SelectedDeviceControl.AddGlobalAlarmResource(televisIds, this.SelectedDeviceControl.GetNextAddress(), televisNames);
            this.registryCollectionControl.DisplayResources(this.SelectedDeviceControl.Registries);
        }

        /// <summary>
        /// Add resources from Televis.
        /// </summary>
        /// <param name="selectedItems">The selected tree items.</param>
        public void AddTelevisItems(List<AdvancedTreeNodeTag> selectedItems)
        {
            // Without a selected device there is nowhere to add, so the call is ignored.
            if (this.SelectedDeviceControl == null)
                return;

            // Ids are gathered from all devices, so an id already used on another device also
            // counts as a duplicate.
            List<string> registries = GetCurrentRegistries();
            List<string> alreadyPresent = new List<string>();

            // The device name is only defaulted when the user has not named it and all items share
            // one device name; for example three items from one device form one group and rename
            // it, while items from two devices form two groups and leave it unchanged.
            if (selectedItems.Any() && !this.SelectedDeviceControl.HasCustomName)
            {
                // Default device name to selected single element device (if all items are on the same device)
                if (selectedItems.GroupBy(g => g.Device.Name).ToList().Count == 1)
                {
                    this.SelectedDeviceControl.SetLogicalName(selectedItems.First().Device.Name);
                }
            }

            // Rebuild controls from stored data
            foreach (var item in selectedItems)
            {
                string id = item.Id; // Televis CPU code
                string name = item.AliasOrName;
                // Stays Unspecified when the descriptor is none of the types checked below.
                ResourceSubType itemType = ResourceSubType.Unspecified;

                if (!registries.Contains(id)) // Skip duplicates
                {
                    if (item.TelevisItem is CommandDescriptor)
                        itemType = ResourceSubType.Command;

                    if (item.TelevisItem is ParameterDescriptor)
                        itemType = ResourceSubType.Parameter;

                    // The type checks run in order and a later match overwrites an earlier one; a
                    // ResourceDescriptor whose Type is not handled in the switch keeps whatever
                    // was set before.
                    var resTelevisItem = item.TelevisItem as ResourceDescriptor;
                    if (resTelevisItem != null)
                    {
                        switch (resTelevisItem.Type)
                        {
                            case ResourceType.AnalogInput:
                                itemType = ResourceSubType.AnalogInput;
                                break;
                            case ResourceType.Counter:
                                itemType = ResourceSubType.Counter;
                                break;
                            case ResourceType.Variable:
                                itemType = ResourceSubType.Variable;
                                break;
                        }
                    }

                    // GetNextAddress is asked once per item, so each added item gets its own
                    // address from the device.
                    this.SelectedDeviceControl.AddTelevisItem(id, this.SelectedDeviceControl.GetNextAddress(), name, itemType);
                }
                else // Item already present
                {
                    alreadyPresent.Add(name);
                }
            }
            
            // Update the list
            this.registryCollectionControl.DisplayResources(this.SelectedDeviceControl.Registries);
            
            // Print a message if some resources are present yet
            int count = alreadyPresent.Count;
            // No skipped items means no message.
            if (count <= 0)
                return;

            // A single skipped item is named in the message by itself.
            if (count == 1)
            {
                MessageBox.Show("\""+alreadyPresent[0]+ "\" is already included in the selected modbus device and will not be added again.");
                return;
            }

            // Only the first five names are listed; for example seven skipped items list five
            // names followed by a new line and "...", while three list all three and end with a
            // period.
            string more = count > 5 ? "\n..." : ".";
            MessageBox.Show(string.Format("You selected {0} items already included in the selected modbus device and will not be added again.\n\n", count) 
                + StringHelper.Listing(alreadyPresent.Take(5), "\n") + more);
        }

        /// <summary>
        /// Null when nothing is selected; set by adding or clicking a device and cleared by
        /// removal, Clear all and LoadData.
        /// </summary>
        private ModbusDeviceControl SelectedDeviceControl { get; set; }

        /// <summary>
        /// Call This function to build the resource control list always after the device list has been set.
        /// </summary>
        internal void BuildResourceControls()
        {
            this.registryCollectionControl.BuildResourceControls();
        }

        /// <summary>
        /// Builds a network object from the device controls, walking the panel from its last index
        /// down so devices come out in the order they were added; controls that are not device
        /// controls are skipped, and a logical name is returned, keyed by address, only for devices
        /// with a custom name.
        /// </summary>
        public TelevisGoModbusTcpNetwork GetData(out List<DeviceLogicalName> customNames)
        {
            TelevisGoModbusTcpNetwork tgmtn = new TelevisGoModbusTcpNetwork();
            customNames = new List<DeviceLogicalName>();

            for (int i = panelDeviceList.Controls.Count - 1; i >= 0; i--)
            {
                var deviceControl = panelDeviceList.Controls[i] as ModbusDeviceControl;
                if (deviceControl == null)
                    continue;

                tgmtn.ModbusDevices.Add(deviceControl.GetData());
                if (deviceControl.HasCustomName)
                    customNames.Add(new DeviceLogicalName { Address = deviceControl.Address, Name = deviceControl.GetCustomName() });
            }
            return tgmtn;
        }

        /// <summary>
        /// Import all data into the <see cref="ModbusInterfaceControl"/> user control from a <see cref="List{ModbusDevice}"/> object.
        /// </summary>
        /// <remarks>
        /// This function parses a network of devices and their contained registries to access metadata and add<br/>
        /// them to the visual user control along with all the objects used to configure them and manipulate them.
        /// </remarks>
        /// <param name="modBusNetwork">The network of modbus devices containing all registries with metadata</param>
        /// <param name="deviceLogicalNames">The list of logical Device names</param>
        public void LoadData(TelevisGoModbusTcpNetwork modBusNetwork, List<DeviceLogicalName> deviceLogicalNames)
        {
            // Layout is suspended while many device controls are added and resumed once at the
            // end.
            panelDeviceList.SuspendLayout(); // panelDeviceList is the one that changes
            // this is used to prevent consecutive events from
            // making the entire program stutter when there is data
            panelDeviceList.Controls.Clear();
            // The old device controls are gone, so any previous selection must be dropped.
            this.SelectedDeviceControl = null;
            this.buttonRemoveDevice.Enabled = false;

            foreach (var modbusDevice in modBusNetwork.ModbusDevices)
            {
                string customName = string.Empty;
                // The logical name is matched by device address; Find returns the first entry with
                // that address.
                if( deviceLogicalNames != null && deviceLogicalNames.Any() )
                {
                    var deviceInfo = deviceLogicalNames.Find(di => di.Address == modbusDevice.Address);
                    if (deviceInfo != null)
                    {
                        customName = deviceInfo.Name;
                    }
                }
                // Falls back to the name stored in the network when there is no logical name or it
                // is empty.
                if (string.IsNullOrEmpty(customName))
                {
                    customName = modbusDevice.Name;
                }
                // AddModbusDevice also flags the project as modified when the control is hosted in
                // a form.
                var deviceControl =
                    this.AddModbusDevice(modbusDevice.Address, customName);
                
                foreach (var registryData in modbusDevice.Resources)
                {
                    
                    // Global alarms keep all their coordinates and names, while other resources
                    // use only the first coordinate and first name.
                    if (registryData.Type == Dalvato.Go.BusinessObjects.ModbusTcpConfigurator.ResourceType.GlobalAlarm)
                    {
                        deviceControl.AddGlobalAlarmResource(registryData.TelevisResourceCoordinates, registryData.ModbusRegistry,
                        registryData.TelevisResourceNames);
                    }
                    else
                    {
                        deviceControl
                            .AddTelevisItem(
                                registryData.TelevisResourceCoordinates[0],
                                registryData.ModbusRegistry,
                                registryData.TelevisResourceNames[0],
                                registryData.SubType,
                                registryData.Format
                            );
                    }
                }
            }

            panelDeviceList.ResumeLayout();

            // Null clears the registry view, matching the cleared selection.
            this.registryCollectionControl.DisplayResources(null);
        }

        public bool HasDevices
        {
            // True when the device panel has any child control.
            get { return this.panelDeviceList.HasChildren; }
        }

        /// <summary>
        /// Used to prevent user from viewing settings' form when there are no selected devices.
        /// </summary>
        public bool HasSelection
        {
            get { return SelectedDeviceControl != null; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a device control at the given address with the given name, subscribes to its
        /// selection and places it in the list.
        /// </summary>
        private ModbusDeviceControl AddModbusDevice(int address, string customName)
        {
            var deviceControl = new ModbusDeviceControl
            {
                Dock = DockStyle.Top
            };

            // Subscribing before InitData means selection events raised from then on reach this
            // control.
            deviceControl.OnSelected += this.ModbusDevice_OnSelected;
            deviceControl.InitData(address, customName);

            // Moving the new control to index 0 makes it dock after the others, so it shows below
            // them; the collection therefore holds devices newest first, and other methods loop
            // from the last index.
            this.panelDeviceList.Controls.Add(deviceControl);

            // Fix: The datasource list is position from bottom to top
            this.panelDeviceList.Controls.SetChildIndex(deviceControl, 0);
            // Marks the project on the hosting main form as modified.
            if (this.ParentForm != null) { ((FormMain)this.ParentForm).IsProjectModified = true; }
            return deviceControl;
        }

        private void buttonAddDevice_Click(object sender, EventArgs e)
        {
            // A new device gets one more than the highest address in use, or the start address
            // when the list is empty.
            var deviceCtrl = this.AddModbusDevice(this.GetNextModbusAddress(), string.Empty);

            // Select newly added item
            if (this.SelectedDeviceControl != null)
                this.SelectedDeviceControl.DeSelect();

            this.SelectedDeviceControl = deviceCtrl;
            this.buttonRemoveDevice.Enabled = true;
            deviceCtrl.ForceSelect();

            // The sender here is the button, not the device control.
            if (this.OnDeviceSelected != null)
                this.OnDeviceSelected(sender, null);
        }

        private void buttonCheck_Click(object sender, EventArgs e)
        {
            this.CheckAddress();
        }

        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            // No is the default button, so pressing Enter does not clear the list.
            if (DialogResult.Yes != MessageBox.Show(this, "Do you want to remove all devices from the network?",
                    "Clear all", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2))
            {
                return;
            }

            // Clear all devices
            LoadData(new TelevisGoModbusTcpNetwork(), null);
        }

        private void buttonReassign_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes != MessageBox.Show(this, "Warning. This operation changes all device and registry addresses.\n\nDo you want to continue?",
                    "Reassign addresses", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2))
            {
                return;
            }

            // Numbering starts at the configured address; for example with start 1 and three
            // devices the oldest gets 1, the next 2 and the newest 3.
            var newAddress = Settings.Default.ModbusStartAddress;

            // Get last added modbus device first (as they are ordered from bottom to top)
            for (var i = this.panelDeviceList.Controls.Count - 1; i >= 0; i--)
            {
                var deviceControl = (ModbusDeviceControl)this.panelDeviceList.Controls[i];
                deviceControl.Address = newAddress;
                // Each device renumbers its own registries after its address changes.
                deviceControl.ReassignResourceAddress();
                newAddress++;
            }

            if (this.SelectedDeviceControl != null)
                this.registryCollectionControl.DisplayResources(this.SelectedDeviceControl.Registries);

            // Runs a check after renumbering so that address marks match the new numbers.
            this.CheckAddress();
        }

        private void buttonRemoveDevice_Click(object sender, EventArgs e)
        {
            if (this.SelectedDeviceControl == null)
                return;

            // Remove all child items
            SelectedDeviceControl.DeSelect();
            // The device's registries are cleared before it leaves the panel.
            SelectedDeviceControl.Registries = null;

            this.panelDeviceList.Controls.Remove(this.SelectedDeviceControl);
            this.buttonRemoveDevice.Enabled = false;

            this.SelectedDeviceControl = null;

            // Clear old data
            this.registryCollectionControl.DisplayResources(new List<Resource>());
            if (this.OnDeviceSelected != null) { this.OnDeviceSelected(sender, null); }
        }

        /// <summary>
        /// Lets each device compare itself against the full device list, then checks the registry
        /// view.
        /// </summary>
        private void CheckAddress()
        {
            // ReSharper disable PossibleMultipleEnumeration
            var deviceControls = this.panelDeviceList.Controls.Cast<ModbusDeviceControl>().ToList();
            // ReSharper restore PossibleMultipleEnumeration

            foreach (ModbusDeviceControl dev in this.panelDeviceList.Controls)
                dev.CheckAddress(deviceControls);

            this.registryCollectionControl.CheckAddress();
        }

        /// <summary>
        /// Joins the registry ids of all devices into one list, used for the duplicate check when
        /// items are added.
        /// </summary>
        private List<string> GetCurrentRegistries()
        {
            List<string> res = new List<string>();

            foreach (ModbusDeviceControl dev in this.panelDeviceList.Controls)
                res.AddRange(dev.GetRegistries());

            return res;
        }

        /// <summary>
        /// Returns one more than the largest of the start address and all device addresses; for
        /// example with start 1 and devices at 1, 2 and 5 it returns 6, and with start 10 and one
        /// device at 3 it returns 11.
        /// </summary>
        private int GetNextModbusAddress()
        {
            if (this.panelDeviceList.Controls.Count == 0)
                return Settings.Default.ModbusStartAddress;

            var address = Settings.Default.ModbusStartAddress;

            foreach (ModbusDeviceControl dev in this.panelDeviceList.Controls)
            {
                if (dev.Address > address)
                    address = dev.Address;
            }

            return (address + 1);
        }

        /// <summary>
        /// Makes the device that raised the event the selection and shows its registries.
        /// </summary>
        private void ModbusDevice_OnSelected(object sender, EventArgs e)
        {
            var sel = sender as ModbusDeviceControl;
            if (sel == null)
                return;

            this.buttonRemoveDevice.Enabled = true;

            // The previous device is deselected only if it differs, so clicking the selected
            // device again keeps it selected.
            if (this.SelectedDeviceControl != null && (this.SelectedDeviceControl != sel))
                this.SelectedDeviceControl.DeSelect();

            this.SelectedDeviceControl = sel;
            
            // Display items in dataview
            this.registryCollectionControl.DisplayResources(this.SelectedDeviceControl.Registries);

            if (this.OnDeviceSelected != null)
                this.OnDeviceSelected(sender, null);
        }

        /// <summary>
        /// Sets a label's own text as its tooltip and ignores senders that are not labels.
        /// </summary>
        private void RegistryCollection_OnRegistryHover(object sender, EventArgs e)
        {
            var ctrl = sender as Label;
            if (ctrl != null)
                this.toolTip.SetToolTip(ctrl, ctrl.Text);
        }

        /// <summary>
        /// After a registry is removed, the selected device recounts its registries, the view is
        /// redrawn and the project is marked modified; the outward event fires even when nothing is
        /// selected.
        /// </summary>
        private void RegistryCollection_OnRegistryRemoved(object sender, EventArgs e)
        {
            if (this.SelectedDeviceControl != null)
            {
                this.SelectedDeviceControl.UpdateRegistryCount();
                this.registryCollectionControl.DisplayResources(this.SelectedDeviceControl.Registries);
                if (this.ParentForm != null) { ((FormMain)this.ParentForm).IsProjectModified = true; }
            }
            if (this.OnResourceRemoved != null)
                this.OnResourceRemoved(sender, null);
        }

        /// <summary>
        /// Relays the registry selection with the original sender and null arguments.
        /// </summary>
        private void RegistryCollection_OnRegistrySelected(object sender, EventArgs e)
        {
            if (OnRegistrySelected != null)
                OnRegistrySelected(sender, null);
        }

        #endregion

        #region Visual

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the tooltip, then lets the base class dispose the
            // rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxModbus = new System.Windows.Forms.GroupBox();
            this.panelContents = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelDeviceBox = new System.Windows.Forms.Panel();
            this.panelDeviceList = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelModbusButtons = new System.Windows.Forms.Panel();
            this.buttonClearAll = new System.Windows.Forms.Button();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.buttonReAssign = new System.Windows.Forms.Button();
            this.buttonCheck = new System.Windows.Forms.Button();
            this.buttonRemoveDevice = new System.Windows.Forms.Button();
            this.buttonAddDevice = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.registryCollectionControl = new ModbusRegistryCollectionControl();
            this.groupBoxModbus.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.panelDeviceBox.SuspendLayout();
            this.panelModbusButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxModbus
            // 
            this.groupBoxModbus.Controls.Add(this.panelContents);
            this.groupBoxModbus.Controls.Add(this.panelModbusButtons);
            this.groupBoxModbus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxModbus.Location = new System.Drawing.Point(0, 0);
            this.groupBoxModbus.Name = "groupBoxModbus";
            this.groupBoxModbus.Size = new System.Drawing.Size(637, 614);
            this.groupBoxModbus.TabIndex = 2;
            this.groupBoxModbus.TabStop = false;
            this.groupBoxModbus.Text = "Modbus TCP Network";
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.registryCollectionControl);
            this.panelContents.Controls.Add(this.splitter1);
            this.panelContents.Controls.Add(this.panelDeviceBox);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(3, 46);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new System.Drawing.Size(631, 565);
            this.panelContents.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(220, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 565);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panelDeviceBox
            // 
            this.panelDeviceBox.Controls.Add(this.panelDeviceList);
            this.panelDeviceBox.Controls.Add(this.labelTitle);
            this.panelDeviceBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDeviceBox.Location = new System.Drawing.Point(0, 0);
            this.panelDeviceBox.Name = "panelDeviceBox";
            this.panelDeviceBox.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceBox.Size = new System.Drawing.Size(220, 565);
            this.panelDeviceBox.TabIndex = 0;
            // 
            // panelDeviceList
            // 
            this.panelDeviceList.AutoScroll = true;
            this.panelDeviceList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceList.Location = new System.Drawing.Point(2, 23);
            this.panelDeviceList.Name = "panelDeviceList";
            this.panelDeviceList.Size = new System.Drawing.Size(216, 540);
            this.panelDeviceList.TabIndex = 4;
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Gray;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(2, 2);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(216, 21);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.Text = "Devices";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelModbusButtons
            // 
            this.panelModbusButtons.Controls.Add(this.buttonClearAll);
            this.panelModbusButtons.Controls.Add(this.panelSeparator);
            this.panelModbusButtons.Controls.Add(this.buttonReAssign);
            this.panelModbusButtons.Controls.Add(this.buttonCheck);
            this.panelModbusButtons.Controls.Add(this.buttonRemoveDevice);
            this.panelModbusButtons.Controls.Add(this.buttonAddDevice);
            this.panelModbusButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelModbusButtons.Location = new System.Drawing.Point(3, 16);
            this.panelModbusButtons.Name = "panelModbusButtons";
            this.panelModbusButtons.Size = new System.Drawing.Size(631, 30);
            this.panelModbusButtons.TabIndex = 3;
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.BackColor = System.Drawing.SystemColors.Control;
            this.buttonClearAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClearAll.Location = new System.Drawing.Point(218, 3);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(100, 23);
            this.buttonClearAll.TabIndex = 11;
            this.buttonClearAll.Text = "Clear all...";
            this.toolTip.SetToolTip(this.buttonClearAll, "Removes all devices.");
            this.buttonClearAll.UseVisualStyleBackColor = false;
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // panelSeparator
            // 
            this.panelSeparator.BackColor = System.Drawing.Color.Gainsboro;
            this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSeparator.Location = new System.Drawing.Point(0, 28);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(631, 2);
            this.panelSeparator.TabIndex = 10;
            // 
            // buttonReAssign
            // 
            this.buttonReAssign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReAssign.BackColor = System.Drawing.SystemColors.Control;
            this.buttonReAssign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonReAssign.Location = new System.Drawing.Point(526, 3);
            this.buttonReAssign.Name = "buttonReAssign";
            this.buttonReAssign.Size = new System.Drawing.Size(100, 23);
            this.buttonReAssign.TabIndex = 5;
            this.buttonReAssign.Text = "Reassign...";
            this.toolTip.SetToolTip(this.buttonReAssign, "Reassign all device and registry addresses using progressive numbers.");
            this.buttonReAssign.UseVisualStyleBackColor = false;
            this.buttonReAssign.Click += new System.EventHandler(this.buttonReassign_Click);
            // 
            // buttonCheck
            // 
            this.buttonCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheck.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCheck.Location = new System.Drawing.Point(412, 3);
            this.buttonCheck.Name = "buttonCheck";
            this.buttonCheck.Size = new System.Drawing.Size(108, 23);
            this.buttonCheck.TabIndex = 4;
            this.buttonCheck.Text = "Check addresses";
            this.toolTip.SetToolTip(this.buttonCheck, "Validate device and registry addresses, showing duplicate or overlapping ones in " +
        "red.");
            this.buttonCheck.UseVisualStyleBackColor = false;
            this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);
            // 
            // buttonRemoveDevice
            // 
            this.buttonRemoveDevice.BackColor = System.Drawing.SystemColors.Control;
            this.buttonRemoveDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveDevice.Location = new System.Drawing.Point(112, 3);
            this.buttonRemoveDevice.Name = "buttonRemoveDevice";
            this.buttonRemoveDevice.Size = new System.Drawing.Size(100, 23);
            this.buttonRemoveDevice.TabIndex = 3;
            this.buttonRemoveDevice.Text = "Remove device";
            this.toolTip.SetToolTip(this.buttonRemoveDevice, "Removes selected device.");
            this.buttonRemoveDevice.UseVisualStyleBackColor = false;
            this.buttonRemoveDevice.Click += new System.EventHandler(this.buttonRemoveDevice_Click);
            // 
            // buttonAddDevice
            // 
            this.buttonAddDevice.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAddDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddDevice.Location = new System.Drawing.Point(6, 3);
            this.buttonAddDevice.Name = "buttonAddDevice";
            this.buttonAddDevice.Size = new System.Drawing.Size(100, 23);
            this.buttonAddDevice.TabIndex = 2;
            this.buttonAddDevice.Text = "Add device";
            this.toolTip.SetToolTip(this.buttonAddDevice, "Adds a new device to the list.");
            this.buttonAddDevice.UseVisualStyleBackColor = false;
            this.buttonAddDevice.Click += new System.EventHandler(this.buttonAddDevice_Click);
            // 
            // registryCollectionControl
            // 
            this.registryCollectionControl.BackColor = System.Drawing.Color.White;
            this.registryCollectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.registryCollectionControl.Location = new System.Drawing.Point(223, 0);
            this.registryCollectionControl.Name = "registryCollectionControl";
            this.registryCollectionControl.Padding = new System.Windows.Forms.Padding(2);
            this.registryCollectionControl.Resources = null;
            this.registryCollectionControl.Size = new System.Drawing.Size(408, 565);
            this.registryCollectionControl.TabIndex = 5;
            // 
            // ModbusInterfaceControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBoxModbus);
            this.Name = "ModbusInterfaceControl";
            this.Size = new System.Drawing.Size(637, 614);
            this.groupBoxModbus.ResumeLayout(false);
            this.panelContents.ResumeLayout(false);
            this.panelDeviceBox.ResumeLayout(false);
            this.panelModbusButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
