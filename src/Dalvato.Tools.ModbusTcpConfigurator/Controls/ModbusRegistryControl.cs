using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    /// <summary>
    /// One row of <see cref="ModbusRegistryCollectionControl"/>: a registry of the selected modbus
    /// device, with its name, address and format. Rows are reused across pages; each fill edits the
    /// given <see cref="Resource"/> in place.
    /// </summary>
    public class ModbusRegistryControl : UserControl
    {
        private bool _isFilling;

        public ModbusRegistryControl()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> OnSelected;
        public event EventHandler<EventArgs> OnDelete;
        public event EventHandler<EventArgs> OnMoveUp;
        public event EventHandler<EventArgs> OnMoveDown;
        public event EventHandler<EventArgs> OnRepaginateUp;
        public event EventHandler<EventArgs> OnRepaginateDown;

        /// <summary>
        /// The registry shown; null until the row is first filled.
        /// </summary>
        public Resource Resource { get; private set; }

        /// <summary>
        /// The label holding the (possibly cut) name, for the caller's tooltip.
        /// </summary>
        public Control LabelNameControl => labelName;

        /// <summary>
        /// Shows the registry and returns its full label: the names, then the coordinates.
        /// </summary>
        public string InitializeData(Resource resource)
        {
            _isFilling = true;
            Resource = resource;

            var isGlobalAlarm = resource.Type == ResourceType.GlobalAlarm;
            labelName.Text = isGlobalAlarm
                ? $"GlobalAlarm_{resource.ModbusRegistry} ({resource.TelevisResourceCoordinates.Count} Alarms)"
                : resource.TelevisResourceNames.FirstOrDefault() ?? resource.TelevisResourceCoordinates.FirstOrDefault();
            numericUpDownAddress.Value = resource.ModbusRegistry;
            comboBoxFormat.SelectedIndex = (int)resource.Format;
            comboBoxFormat.Enabled = !isGlobalAlarm;
            pictureBoxGlobalAlarm.Visible = isGlobalAlarm;
            numericUpDownAddress.BackColor = Color.White;
            Deselect();

            _isFilling = false;
            return string.Join(Environment.NewLine, resource.TelevisResourceNames.Zip(resource.TelevisResourceCoordinates, (name, coordinates) => $"{name} ({coordinates})"));
        }

        /// <summary>
        /// Marks the address red when it clashes with another registry of the list; true then.
        /// </summary>
        public bool CheckAddresses(List<Resource> resources)
        {
            var invalid = Helpers.HasInvalidAddresses(Resource, resources);
            numericUpDownAddress.BackColor = invalid ? Color.Red : Color.White;
            return invalid;
        }

        public void Deselect()
        {
            panelSelection.BackColor = Color.White;
        }

        private void labelName_Click(object sender, EventArgs e)
        {
            OnSelected?.Invoke(this, null);
            panelSelection.BackColor = Helpers.SelectionColor;
        }

        private void numericUpDownAddress_ValueChanged(object sender, EventArgs e)
        {
            if (_isFilling || Resource == null) return;
            Resource.ModbusRegistry = Convert.ToInt32(numericUpDownAddress.Value);
            if (Resource.Type == ResourceType.GlobalAlarm)
                labelName.Text = $"GlobalAlarm_{Resource.ModbusRegistry} ({Resource.TelevisResourceCoordinates.Count} Alarms)";
        }

        private void comboBoxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isFilling || Resource == null) return;
            Resource.Format = (SlaveRegisterFormat)comboBoxFormat.SelectedIndex;
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            OnDelete?.Invoke(this, null);
        }

        /// <summary>
        /// Rows dock to the top, so the row above has the next child index. With a shown row
        /// there the two swap places; on the page's first row the page is drawn again.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            var panel = Parent;
            if (panel == null) return;
            var index = panel.Controls.GetChildIndex(this);
            if (index + 1 < panel.Controls.Count && panel.Controls[index + 1].Visible)
            {
                panel.Controls.SetChildIndex(this, index + 1);
                OnMoveUp?.Invoke(this, null);
            }
            else
            {
                OnRepaginateUp?.Invoke(this, null);
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            var panel = Parent;
            if (panel == null) return;
            var index = panel.Controls.GetChildIndex(this);
            if (index > 0 && panel.Controls[index - 1].Visible)
            {
                panel.Controls.SetChildIndex(this, index - 1);
                OnMoveDown?.Invoke(this, null);
            }
            else
            {
                OnRepaginateDown?.Invoke(this, null);
            }
        }

        #region Designer controls

        private Panel panelSelection;
        private Label labelName;
        private NumericUpDown numericUpDownAddress;
        private ComboBox comboBoxFormat;
        private Button buttonRemove;
        private Button buttonUp;
        private Button buttonDown;
        private PictureBox pictureBoxGlobalAlarm;

        private void InitializeComponent()
        {
            panelSelection = new Panel();
            labelName = new Label();
            numericUpDownAddress = new NumericUpDown();
            comboBoxFormat = new ComboBox();
            buttonRemove = new Button();
            buttonUp = new Button();
            buttonDown = new Button();
            pictureBoxGlobalAlarm = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)numericUpDownAddress).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxGlobalAlarm).BeginInit();
            SuspendLayout();

            panelSelection.BackColor = Color.White;
            panelSelection.Dock = DockStyle.Left;
            panelSelection.Width = 4;

            pictureBoxGlobalAlarm.Dock = DockStyle.Left;
            pictureBoxGlobalAlarm.Image = Properties.Resources.sql_join;
            pictureBoxGlobalAlarm.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxGlobalAlarm.Width = 20;

            buttonRemove.BackColor = Color.Gainsboro;
            buttonRemove.Dock = DockStyle.Left;
            buttonRemove.FlatStyle = FlatStyle.Flat;
            buttonRemove.Image = Properties.Resources.minus_small_circle;
            buttonRemove.Width = 22;
            buttonRemove.UseVisualStyleBackColor = false;
            buttonRemove.Click += buttonRemove_Click;

            labelName.AutoEllipsis = true;
            labelName.Dock = DockStyle.Fill;
            labelName.TextAlign = ContentAlignment.MiddleLeft;
            labelName.Click += labelName_Click;

            numericUpDownAddress.BorderStyle = BorderStyle.FixedSingle;
            numericUpDownAddress.Dock = DockStyle.Right;
            numericUpDownAddress.Maximum = 65535;
            numericUpDownAddress.TextAlign = HorizontalAlignment.Right;
            numericUpDownAddress.Width = 65;
            numericUpDownAddress.ValueChanged += numericUpDownAddress_ValueChanged;

            comboBoxFormat.Dock = DockStyle.Right;
            comboBoxFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFormat.FlatStyle = FlatStyle.Flat;
            // The item order follows SlaveRegisterFormat: the index is the format.
            comboBoxFormat.Items.AddRange(new object[] { "Signed", "IEEE754" });
            comboBoxFormat.Width = 80;
            comboBoxFormat.SelectedIndexChanged += comboBoxFormat_SelectedIndexChanged;

            buttonUp.BackColor = Color.Gainsboro;
            buttonUp.Dock = DockStyle.Right;
            buttonUp.FlatStyle = FlatStyle.Flat;
            buttonUp.Image = Properties.Resources.arrow_090_small;
            buttonUp.Width = 22;
            buttonUp.UseVisualStyleBackColor = false;
            buttonUp.Click += buttonUp_Click;

            buttonDown.BackColor = Color.Gainsboro;
            buttonDown.Dock = DockStyle.Right;
            buttonDown.FlatStyle = FlatStyle.Flat;
            buttonDown.Image = Properties.Resources.arrow_270_small;
            buttonDown.Width = 22;
            buttonDown.UseVisualStyleBackColor = false;
            buttonDown.Click += buttonDown_Click;

            BackColor = Color.White;
            Controls.Add(labelName);
            Controls.Add(numericUpDownAddress);
            Controls.Add(comboBoxFormat);
            Controls.Add(buttonUp);
            Controls.Add(buttonDown);
            Controls.Add(buttonRemove);
            Controls.Add(pictureBoxGlobalAlarm);
            Controls.Add(panelSelection);
            Name = "ModbusRegistryControl";
            Size = new Size(400, 24);
            ((System.ComponentModel.ISupportInitialize)numericUpDownAddress).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxGlobalAlarm).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
