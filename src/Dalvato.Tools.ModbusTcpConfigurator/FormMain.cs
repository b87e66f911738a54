using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Go.Common.Helpers;
using Dalvato.Tools.ModbusTcpConfigurator.Controls;
using Dalvato.Tools.ModbusTcpConfigurator.Properties;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
    /// <summary>
    /// The main window: the site's network on the left, the modbus devices with their registries on
    /// the right. Checked network items are added to the selected modbus device; the project keeps
    /// the map with the network file it was made from, and the map is exported for the service.
    /// </summary>
    public class FormMain : Form
    {
        private const string Title = "Modbus TCP Configurator";

        private bool _isProjectModified;
        private string _projectFilePath;
        private string _networkFilePath;

        public FormMain()
        {
            InitializeComponent();

            networkDescriptorControl.OnCheckedItemsChange += (s, e) => UpdateButtons();
            modbusInterfaceControl.OnDeviceSelected += (s, e) => UpdateButtons();
            modbusInterfaceControl.OnRegistrySelected += ModbusInterface_OnRegistrySelected;
            modbusInterfaceControl.BuildResourceControls();

            UpdateButtons();
            UpdateTitle();
        }

        /// <summary>
        /// Set by the controls on every change of the map; shown as a star in the title.
        /// </summary>
        public bool IsProjectModified
        {
            get { return _isProjectModified; }
            set
            {
                _isProjectModified = value;
                UpdateTitle();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            splitContainer.SplitterDistance = 330;

            // The service's automatic network snapshot is shown when it is there.
            if (File.Exists(Settings.Default.NetworkLoadFilePath))
                LoadNetwork(Settings.Default.NetworkLoadFilePath);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsProjectModified && !ConfirmDiscard())
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void LoadNetwork(string filePath)
        {
            networkDescriptorControl.LoadNetworkDescription(filePath);
            _networkFilePath = networkDescriptorControl.Descriptor == null ? null : filePath;
        }

        private bool ConfirmDiscard()
        {
            return MessageBox.Show(this, "The project has unsaved changes. Discard them?", Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private void UpdateTitle()
        {
            var name = _projectFilePath == null ? "New project" : Path.GetFileName(_projectFilePath);
            Text = $"{Title} - {name}{(IsProjectModified ? " *" : "")}";
        }

        private void UpdateButtons()
        {
            var anyChecked = networkDescriptorControl.CheckedTelevisItems.Count > 0;
            buttonAddItems.Enabled = anyChecked && modbusInterfaceControl.HasSelection;
            buttonAddGlobalAlarm.Enabled = networkDescriptorControl.OnlyAlarmsSelected && modbusInterfaceControl.HasSelection;
        }

        private void ModbusInterface_OnRegistrySelected(object sender, EventArgs e)
        {
            // The network items of the selected registry are checked in the tree.
            if (sender is ModbusRegistryControl registry && registry.Resource != null)
                networkDescriptorControl.CheckTelevisItems(registry.Resource.TelevisResourceCoordinates);
        }

        private void buttonAddItems_Click(object sender, EventArgs e)
        {
            modbusInterfaceControl.AddTelevisItems(networkDescriptorControl.CheckedTelevisItems);
        }

        private void buttonAddGlobalAlarm_Click(object sender, EventArgs e)
        {
            modbusInterfaceControl.AddGlobalAlarm(networkDescriptorControl.CheckedTelevisItems);
        }

        private void menuLoadNetwork_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "XML Files|*.xml", InitialDirectory = Settings.Default.LoadInitialDirectory })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadNetwork(dialog.FileName);
            }
        }

        private void menuNewProject_Click(object sender, EventArgs e)
        {
            if (IsProjectModified && !ConfirmDiscard())
                return;

            modbusInterfaceControl.LoadData(new TelevisGoModbusTcpNetwork(), null);
            _projectFilePath = null;
            IsProjectModified = false;
        }

        private void menuOpenProject_Click(object sender, EventArgs e)
        {
            if (IsProjectModified && !ConfirmDiscard())
                return;

            using (var dialog = new OpenFileDialog { Filter = "XML Files|*.xml", InitialDirectory = Settings.Default.ProjectInitialDirectory })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                var project = GenericSerializerXml.Read<Project>(dialog.FileName);
                if (project?.ModbusTcpNetwork == null)
                {
                    MessageBox.Show(this, "Unable to retrieve a project from the selected file: " + dialog.FileName, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!string.IsNullOrEmpty(project.NetworkFilePath) && File.Exists(project.NetworkFilePath))
                    LoadNetwork(project.NetworkFilePath);
                modbusInterfaceControl.LoadData(project.ModbusTcpNetwork, project.DeviceLogicalNames);
                _projectFilePath = dialog.FileName;
                IsProjectModified = false;
            }
        }

        private void menuSaveProject_Click(object sender, EventArgs e)
        {
            if (_projectFilePath == null)
                menuSaveProjectAs_Click(sender, e);
            else
                SaveProject(_projectFilePath);
        }

        private void menuSaveProjectAs_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "XML Files|*.xml", InitialDirectory = Settings.Default.ProjectInitialDirectory })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SaveProject(dialog.FileName);
            }
        }

        private void SaveProject(string filePath)
        {
            List<DeviceLogicalName> names;
            var project = new Project
            {
                NetworkFilePath = _networkFilePath,
                ModbusTcpNetwork = modbusInterfaceControl.GetData(out names),
                DeviceLogicalNames = names
            };
            File.WriteAllText(filePath, GenericSerializerXml.Serialize(project));
            _projectFilePath = filePath;
            IsProjectModified = false;
        }

        /// <summary>
        /// Writes the map the service's Modbus slave reads, and its CSV beside it when the settings
        /// ask for one.
        /// </summary>
        private void menuExport_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "XML Files|*.xml", InitialDirectory = Settings.Default.ExportInitialDirectory, FileName = Settings.Default.ExportDefaultFileName })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                List<DeviceLogicalName> names;
                var map = modbusInterfaceControl.GetData(out names);
                File.WriteAllText(dialog.FileName, GenericSerializerXml.Serialize(map));
                if (Settings.Default.GenerateCsvReport)
                    map.ExportToCsv(Path.ChangeExtension(dialog.FileName, ".csv"), Settings.Default.CsvFieldSeparator);
            }
        }

        private void menuWizard_Click(object sender, EventArgs e)
        {
            using (var wizard = new WizardForm())
                wizard.ShowDialog(this);
        }

        private void menuSettings_Click(object sender, EventArgs e)
        {
            using (var settings = new SettingsForm())
                settings.ShowDialog(this);
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Designer controls

        private MenuStrip menuStrip;
        private SplitContainer splitContainer;
        private NetworkDescriptorControl networkDescriptorControl;
        private ModbusInterfaceControl modbusInterfaceControl;
        private Panel panelAddButtons;
        private Button buttonAddItems;
        private Button buttonAddGlobalAlarm;

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            splitContainer = new SplitContainer();
            networkDescriptorControl = new NetworkDescriptorControl();
            modbusInterfaceControl = new ModbusInterfaceControl();
            panelAddButtons = new Panel();
            buttonAddItems = new Button();
            buttonAddGlobalAlarm = new Button();
            ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            SuspendLayout();

            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&New project", null, menuNewProject_Click);
            file.DropDownItems.Add("&Open project...", null, menuOpenProject_Click);
            file.DropDownItems.Add("&Save project", null, menuSaveProject_Click);
            file.DropDownItems.Add("Save project &as...", null, menuSaveProjectAs_Click);
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("&Load network...", null, menuLoadNetwork_Click);
            file.DropDownItems.Add("&Export Modbus map...", null, menuExport_Click);
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, menuExit_Click);
            var tools = new ToolStripMenuItem("&Tools");
            tools.DropDownItems.Add("&Wizard (1-to-1 copy)...", null, menuWizard_Click);
            tools.DropDownItems.Add("&Settings...", null, menuSettings_Click);
            menuStrip.Items.AddRange(new ToolStripItem[] { file, tools });

            networkDescriptorControl.Dock = DockStyle.Fill;

            buttonAddItems.Dock = DockStyle.Top;
            buttonAddItems.Height = 30;
            buttonAddItems.Text = "Add checked items >";
            buttonAddItems.Click += buttonAddItems_Click;
            buttonAddGlobalAlarm.Dock = DockStyle.Top;
            buttonAddGlobalAlarm.Height = 30;
            buttonAddGlobalAlarm.Text = "Add as global alarm >";
            buttonAddGlobalAlarm.Click += buttonAddGlobalAlarm_Click;
            panelAddButtons.Dock = DockStyle.Bottom;
            panelAddButtons.Height = 64;
            panelAddButtons.Padding = new Padding(2);
            panelAddButtons.Controls.Add(buttonAddGlobalAlarm);
            panelAddButtons.Controls.Add(buttonAddItems);

            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(networkDescriptorControl);
            splitContainer.Panel1.Controls.Add(panelAddButtons);
            splitContainer.Panel2.Controls.Add(modbusInterfaceControl);
            modbusInterfaceControl.Dock = DockStyle.Fill;

            BackColor = Color.White;
            ClientSize = new Size(1100, 700);
            Controls.Add(splitContainer);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            Name = "FormMain";
            StartPosition = FormStartPosition.CenterScreen;
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
