using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Tools.ModbusTcpConfigurator.Properties;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    public partial class ResCoordinateControl : UserControl
    {
        #region Public Constructors

        public ResCoordinateControl()
        {
            InitializeComponent();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public int Address
        {
            get
            {
                return Convert.ToInt32(numericUpDownAddress.Value);

            }
            set { numericUpDownAddress.Value = value; }
        }

        /// <summary>
        /// Gets the registry size used by this control.
        /// </summary>
        /// <value>The size of the current registry.</value>
        public int CurrentRegistrySize
        {
            // Index 0 is "Signed" and takes one register; any other index, including -1 when
            // nothing is selected, counts as two.
            get
            {
                // Signed
                if (comboBoxFormat.SelectedIndex == 0) return 1;
                // IEEE754
                return 2;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is global alarm.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is global alarm; otherwise, <c>false</c>.
        /// </value>
        public bool IsGlobalAlarm { get; set; }

        /// <summary>
        /// Gets or sets the resource ids managed by this resource coordinator.
        /// </summary>
        /// <value>The resource ids.</value>
        public List<string> ResourceIds { get; set; }

        /// <summary>
        /// Gets or sets the type of the resource.
        /// </summary>
        /// <value>
        /// The type of the resource.
        /// </value>
        public ResourceSubType ResourceSubType { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Deselects the contact.
        /// </summary>
        public void Deselect()
        {
            panelSelection.BackColor = Color.White;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns></returns>
        public Resource GetData()
        {
            //Return the results of each item
            var resource = new Resource
            {
                ModbusRegistry = Convert.ToInt32(numericUpDownAddress.Value),
                Format = (SlaveRegisterFormat)comboBoxFormat.SelectedIndex,
                Type = IsGlobalAlarm ? ResourceType.GLOBAL_ALARM : ResourceType.RESOURCES,
                SubType = ResourceSubType
            };
            // The resource ids are copied into the result, so later edits to ResourceIds do not
            // change an already returned Resource.
            resource.TelevisResourceCoordinates.AddRange(ResourceIds);

            return resource;
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="resourceId">The name.</param>
        /// <param name="address">The address.</param>
        /// <param name="resourceSubType">The resource sub type.</param>
        /// <param name="formatValue">The format value.</param>
        public void InitializeData(string resourceId, int address, ResourceSubType resourceSubType, SlaveRegisterFormat? formatValue)
        {   
            ResourceIds = new List<string>() { resourceId };
            // Set the local resource name
            labelName.Text = resourceId;
            // Set the modbus address
            numericUpDownAddress.Value = address;

            bool enabled = false;
            SlaveRegisterFormat defaultFormatSel = SlaveRegisterFormat.Signed16;
            // Set the format
            switch (resourceSubType)
            {
                case ResourceSubType.ANALOG:
                    defaultFormatSel = SlaveRegisterFormat.Float32;
                    break;
                case ResourceSubType.INTEGER:
                    enabled = true;
                    defaultFormatSel = SlaveRegisterFormat.Float32;
                    break;
            }

            // The format can be changed by the user only for INTEGER rows; ANALOG stays on Float32
            // and other subtypes on Signed16.
            comboBoxFormat.Enabled = enabled;
            // The combo index is taken straight from the enum value, so the order of the combo
            // items must match the order of SlaveRegisterFormat.
            comboBoxFormat.SelectedIndex = Convert.ToInt16(defaultFormatSel);
            // An explicit format overrides the subtype default, but only after the default is set,
            // so a null value leaves the default in place.
            if(formatValue.HasValue) comboBoxFormat.SelectedIndex = Convert.ToInt16(formatValue.Value);

            this.ResourceSubType = resourceSubType;
            // Set that this is not an alarm
            pictureBoxGlobalAllarm.Visible = false;
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="resources">The resources.</param>
        /// <param name="address">The address.</param>
        public void InitializeData(List<string> resources, int address)
        {
            // Set before the address is assigned so the ValueChanged handler already sees a global
            // alarm row and rebuilds the label.
            IsGlobalAlarm = true;
            // The list is kept by reference, so later changes to it by the caller are reflected in
            // GetData and the label count.
            ResourceIds = resources;
            // The label shows the address and the number of grouped alarms, e.g. address 12 with 3
            // ids gives "GobalAlarm_12 (3 Alarms)".
            labelName.Text = String.Format("GobalAlarm_{0} ({1} Alarms)", address, resources.Count);
            numericUpDownAddress.Value = address;
            comboBoxFormat.SelectedIndex = Convert.ToInt16(SlaveRegisterFormat.Signed16);
            comboBoxFormat.Enabled = false;
            this.ResourceSubType = ResourceSubType.GLOBAL_ALARM;
            pictureBoxGlobalAllarm.Visible = true;
        }

        #endregion Public Methods

        #region Public Events

        /// <summary>
        /// Occurs on element deletion.
        /// </summary>
        public event EventHandler<EventArgs> OnDelete;

        /// <summary>
        /// Occurs on element selection.
        /// </summary>
        public event EventHandler<EventArgs> OnSelected;

        #endregion Public Events

        #region Internal Methods

        /// <summary>
        /// Check if the current control address do not duplicate address in the list.
        /// </summary>
        /// <param name="allResources">All resources.</param>
        internal void CheckAddresses(List<ResCoordinateControl> allResources)
        {
            // Reset first so a clash that no longer exists clears; any of the checks below can
            // turn it red, and nothing turns it back within the loop.
            numericUpDownAddress.BackColor = Color.White;
            foreach (var resource in allResources)
            {
                // Skip self, otherwise every row would match its own address and always show red.
                if (resource == this) continue;
                if (resource.Address == Address) numericUpDownAddress.BackColor = Color.Red;
                // A two-register (IEEE754) row at N also occupies N+1, so this row clashes if it
                // sits there. Example: other row at 40 as IEEE754 covers 40 and 41, so address 41
                // is marked red.
                if (resource.CurrentRegistrySize == 2 && resource.Address + 1 == Address) numericUpDownAddress.BackColor = Color.Red;
                // This row, if IEEE754, spans Address and Address+1, so another row starting at
                // Address+1 overlaps it. Example: this row at 40 as IEEE754 clashes with a row at
                // 41.
                if (CurrentRegistrySize == 2 && resource.Address - 1 == Address) numericUpDownAddress.BackColor = Color.Red;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the Click event of the buttonDown control.
        /// Move the Control down on the list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            var parentPanel = this.Parent as Panel;
            if (parentPanel == null) return;

            var actualIndex = parentPanel.Controls.IndexOf(this);
            // Index 0 is already the lowest position, so there is nothing to swap with.
            if (actualIndex <= 0) return;

            var tempControl = parentPanel.Controls[actualIndex - 1];
            var tempIndex = parentPanel.Controls.GetChildIndex(tempControl);
            // Moving to the neighbour's child index shifts this row one step toward the start of
            // the collection, which is the "down" direction in the docked layout.
            parentPanel.Controls.SetChildIndex(this, tempIndex);
        }

        /// <summary>
        /// Handles the Click event of the buttonRemove control.
        /// Dispose the Control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The control is disposed before OnDelete fires, so handlers receive a disposed sender
            // and must not use its child controls.
            this.Dispose();
            if (OnDelete != null) OnDelete(this, null);
        }

        /// <summary>
        /// Handles the Click event of the buttonUP control.
        /// Move the Control up on the list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void buttonUP_Click(object sender, EventArgs e)
        {
            var parentPanel = this.Parent as Panel;
            if (parentPanel == null) return;

            var actualIndex = parentPanel.Controls.IndexOf(this);
            // The last index cannot move further, so the click is ignored.
            if (actualIndex >= (parentPanel.Controls.Count - 1)) return;

            var tempControl = parentPanel.Controls[actualIndex + 1];
            var tempIndex = parentPanel.Controls.GetChildIndex(tempControl);
            parentPanel.Controls.SetChildIndex(this, tempIndex);
        }

        /// <summary>
        /// Handles the Click event of the labelName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void labelName_Click(object sender, EventArgs e)
        {
            // Subscribers are notified first, so they can deselect the other rows before this
            // row's selection marker is coloured.
            if (OnSelected != null) OnSelected(this, null);
            panelSelection.BackColor = Helpers.SelectionColor;
        }

        /// <summary>
        /// Handles the ValueChanged event of the numericUpDownAddress control.
        /// Update labels if this control is a global alarm.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void numericUpDownAddress_ValueChanged(object sender, EventArgs e)
        {
            if (IsGlobalAlarm)
            {
                // Keeps the label's address part in step with the edited address; non-alarm rows
                // keep the resource id as label.
                labelName.Text = String.Format("GobalAlarm_{0} ({1} Alarms)", numericUpDownAddress.Value, ResourceIds.Count);
            }
        }

        #endregion

    }
}
