using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    /// <summary>
    /// A composite user control containing a vertical scrolling list of <see cref="ModbusRegistryControl"/>.
    /// This control manages its own actions after initialisation, but it also stores a local resource list to maintain modifications.
    /// </summary>
    public class ModbusRegistryCollectionControl : UserControl
    {
        /// <summary>
        /// The number of resources that can be displayed per page.
        /// </summary>
        private const int MaxResourcesPerPage = 200;

        /// <summary>
        /// The currently selected page paging button.
        /// </summary>
        private Button _currentPagingButton;

        /// <summary>
        /// A flag to indicate that a paging button is currently being switched, preventing multiple clicks.
        /// </summary>
        private bool _isSwitchingPage;
        #region Designer controls

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// A panel to contain all the built resource controls.
        /// </summary>
        private Panel panelResources;

        /// <summary>
        /// A label containing the list's title.
        /// </summary>
        private Label labelTitle;

        /// <summary>
        /// A label containing an informational message for when no resources have been created.
        /// </summary>
        private Label labelEmptyMessage;

        /// <summary>
        /// A panel to contain buttons allowing the user to address a significant number of resources in manageable chunks where modifying a single resource causes no ambiguity in ordering.
        /// </summary>
        private Panel panelPagination;

        /// <summary>
        /// Used for displaying the complete form of a truncated resource name.
        /// </summary>
        private ToolTip toolTipResxName;

        #endregion

        /// <summary>
        /// Triggered when a resource is deleted.
        /// </summary>
        public event EventHandler<EventArgs> OnResourceRemoved;

        /// <summary>
        /// Triggered when a resource is selected for addition in a different control.
        /// </summary>
        public event EventHandler<EventArgs> OnResourceSelected;

        /// <summary>
        /// Create a new instance of <see cref="ModbusRegistryCollectionControl"/>, containing a vertical scrolling list of <see cref="ModbusRegistryControl"/>.
        /// </summary>
        public ModbusRegistryCollectionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Build the user interface controls for displaying a list of resources.
        /// </summary>
        public void BuildResourceControls()
        {
            // Creates one reusable row per page slot. This must run before DisplayResources,
            // because DisplayResourcesRange fetches rows by index and throws when asked for more
            // rows than were built.
            BuildResourceControls(MaxResourcesPerPage);
        }

        /// <summary>
        /// Check any resource control has address conflicts.
        /// </summary>
        /// <returns><see langword="true"/> if a <see cref="ModbusRegistryControl"/> was found to have an address conflict with another resource; otherwise, <see langword="false"/>.</returns>
        public bool CheckAddress()
        {
            var result = false;

            foreach (var control in panelResources.Controls)
            {
                // Every child of panelResources must be a ModbusRegistryControl, or this cast
                // throws.
                if (((ModbusRegistryControl)control).CheckAddresses(Resources))
                {
                    // The loop does not stop at the first conflict, so CheckAddresses is called on
                    // every row control, hidden ones included.
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Display a list of <see cref="Resource"/>. If the list is <see langword="null"/>, display nothing. After the resource is displayed all controls are initialised, meaning any value stored in any <see cref="ModbusRegistryControl"/> will take precedence over what was passed.
        /// </summary>
        /// <param name="resources">The list of <see cref="Resource"/> objects to display.</param>
        public void DisplayResources(List<Resource> resources = null)
        {
            // Keeps the caller's list itself, not a copy, so moves and deletions made here change
            // that list. A null argument becomes an empty list and shows the empty message.
            Resources = resources ?? new List<Resource>();

            panelResources.SuspendLayout();

            if (!Resources.Any())
            {
                HideAllControls();
                labelEmptyMessage.Visible = true;
                panelPagination.Visible = false;
            }
            else
            {
                labelEmptyMessage.Visible = false;

                // Paging starts only above 200 resources; exactly 200 fit on a single page.
                if (Resources.Count > MaxResourcesPerPage)
                {
                    SetupPaging();
                    DisplayResourcesRange(0, MaxResourcesPerPage);
                }
                else
                {
                    panelPagination.Visible = false;
                    DisplayResourcesRange(0, Resources.Count);
                }
            }

            // Each newly displayed list starts scrolled to the top.
            panelResources.VerticalScroll.Value = 0;
            panelResources.ResumeLayout();
        }

        /// <summary>
        /// Gets or sets the list of resources given to display.
        /// </summary>
        public List<Resource> Resources { get; set; }

        /// <summary>
        /// Initialise a number of <see cref="ModbusRegistryControl"/> for use during the lifetime of the application.
        /// </summary>
        /// <param name="count">The number of resources the control should display.</param>
        private void BuildResourceControls(int count)
        {
            panelResources.SuspendLayout();

            for (var index = 0; index < count; index++)
            {
                var control = new ModbusRegistryControl
                {
                    Dock = DockStyle.Top,
                    Visible = false
                };

                control.OnSelected += ResourceCoordinateControl_OnSelected;
                control.OnDelete += ResourceCoordinateControl_OnDelete;
                control.OnMoveDown += ResourceCoordinateControl_OnMoveDown;
                control.OnMoveUp += ResourceCoordinateControl_OnMoveUp;
                // Handlers are attached once here, because each row lives as long as this control
                // and is only refilled, hidden and shown.
                control.OnRepaginateDown += ResourceCoordinateControl_OnRepaginateDown;
                control.OnRepaginateUp += ResourceCoordinateControl_OnRepaginateUp;

                panelResources.Controls.Add(control);
            }

            panelResources.ResumeLayout();
        }

        /// <summary>
        /// Display the resources in the supplied range.
        /// </summary>
        /// <param name="startIndex">The inclusive starting index.</param>
        /// <param name="endIndex">The exclusive ending index.</param>
        private void DisplayResourcesRange(int startIndex, int endIndex)
        {
            HideAllControls();

            var controlIndex = 0;

            // Rows are reused across pages, so tooltips from the previous fill are cleared before
            // the new ones are set.
            toolTipResxName.RemoveAll();

            for (var resx = startIndex; resx < endIndex; resx++)
            {
                var panelResxCoordinate = GetResCoordinateByIndex(controlIndex++);

                // Moving each row to the front of the z-order makes it dock below the rows placed
                // before it, so rows appear top to bottom in list order. The rows already placed
                // shift to indices 1..k, so index controlIndex always picks a row not yet used in
                // this pass.
                panelResources.Controls.SetChildIndex(panelResxCoordinate, 0);

                var longLabel = panelResxCoordinate.InitializeData(Resources[resx]);
                panelResxCoordinate.Visible = true;

                toolTipResxName.SetToolTip(panelResxCoordinate.LabelNameControl, longLabel);
            }

            // The address check is run again after every fill; its result is not used here.
            CheckAddress();
        }

        /// <summary>
        /// Retrieve a <see cref="ModbusRegistryControl"/> from the internal collection of controls based on its index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>A <see cref="ModbusRegistryControl"/> if one exists at the supplied index.</returns>
        private ModbusRegistryControl GetResCoordinateByIndex(int index)
        {
            // Throws when index is beyond the number of rows built.
            return (ModbusRegistryControl)panelResources.Controls[index];
        }

        /// <summary>
        /// Hide all the controls visible in the resource panel.
        /// </summary>
        private void HideAllControls()
        {
            foreach (var panelResxCoordinate in panelResources.Controls.OfType<ModbusRegistryControl>())
            {
                panelResxCoordinate.Visible = false;
            }
        }

        /// <summary>
        /// Move the supplied <see cref="Resource"/> either up or down one position in the resources list.
        /// </summary>
        /// <param name="resource">The resource to move.</param>
        /// <param name="up"><see langword="true"/> to move up, otherwise <see langword="false"/> to move down.</param>
        /// <returns><see langword="true"/> if the resource was moved; otherwise, <see langword="false"/>.</returns>
        private bool MoveResourceCoordinate(Resource resource, bool up)
        {
            // Get the positional index of the resource.
            var index = Resources.IndexOf(resource);

            if (!up && index == Resources.Count - 1)
            {
                // Cannot move the last item down.
                return false;
            }
            else if (up && index == 0)
            {
                // Cannot move the first item up.
                return false;
            }

            // The item can be moved - remove it, reinsert it, and flag the project as modified.
            Resources.Remove(resource);
            // The target index is used after the removal has shifted the list. Example: for [A, B,
            // C], moving B down takes index 1, the removal leaves [A, C], and insertion at 2 gives
            // [A, C, B].
            Resources.Insert(up ? index - 1 : index + 1, resource);

            // The control also works without a host form. When it is hosted, the form must be a
            // FormMain or the cast throws.
            if (ParentForm != null) ((FormMain)ParentForm).IsProjectModified = true;

            return true;
        }
        #region Event handlers

        /// <summary>
        /// Handle paging button click events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void PageButton_Click(object sender, EventArgs e)
        {
            // Ignore spam-click events.
            if (_isSwitchingPage)
            {
                return;
            }

            if (sender is Button button)
            {
                SwitchPage(button);
            }
        }

        /// <summary>
        /// Handle resource control delete events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void ResourceCoordinateControl_OnDelete(object sender, EventArgs e)
        {
            // Remove the resource from the list.
            if (sender is ModbusRegistryControl panelResxCoordinate)
            {
                // Only the list changes here; this handler does not redraw the displayed rows.
                Resources.Remove(panelResxCoordinate.Resource);
            }

            OnResourceRemoved?.Invoke(this, e);
        }

        /// <summary>
        /// Handle resource control move down events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void ResourceCoordinateControl_OnMoveDown(object sender, EventArgs e)
        {
            if (sender is ModbusRegistryControl panelResxCoordinate)
            {
                MoveResourceCoordinate(panelResxCoordinate.Resource, false);
            }
        }

        /// <summary>
        /// Handle resource control move up events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void ResourceCoordinateControl_OnMoveUp(object sender, EventArgs e)
        {
            if (sender is ModbusRegistryControl panelResxCoordinate)
            {
                MoveResourceCoordinate(panelResxCoordinate.Resource, true);
            }
        }

        /// <summary>
        /// Handle resource control repaginate down events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void ResourceCoordinateControl_OnRepaginateDown(object sender, EventArgs e)
        {
            if (sender is ModbusRegistryControl panelResxCoordinate && MoveResourceCoordinate(panelResxCoordinate.Resource, false))
            {
                // Redraws the current page from the reordered list, so a resource moved past the
                // page edge leaves this page and its neighbour takes its row.
                SwitchPage(_currentPagingButton);
            }
        }

        /// <summary>
        /// Handle resource control repaginate up events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void ResourceCoordinateControl_OnRepaginateUp(object sender, EventArgs e)
        {
            if (sender is ModbusRegistryControl panelResxCoordinate && MoveResourceCoordinate(panelResxCoordinate.Resource, true))
            {
                SwitchPage(_currentPagingButton);
            }
        }

        /// <summary>
        /// Handle resource control resource selected events.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void ResourceCoordinateControl_OnSelected(object sender, EventArgs e)
        {
            // Forwards the row control as the sender, with null event arguments.
            OnResourceSelected?.Invoke(sender, null);
        }
        #endregion

        /// <summary>
        /// Set up the paging buttons for the given resource objects.
        /// </summary>
        private void SetupPaging()
        {
            panelPagination.SuspendLayout();

            // Disposing a button removes it from panelPagination.Controls, so the loop runs over a
            // copied list rather than the live collection. Every child here is assumed to be a
            // Button.
            foreach (var button in panelPagination.Controls.Cast<Button>().ToList())
            {
                button.Dispose();
            }

            panelPagination.Controls.Clear();

            // Zero-based index of the last page. Example: 450 resources give 450 / 200 = 2, so
            // pages 0 to 2. 400 resources also give 2, reduced to 1 because the remainder is zero,
            // so pages 0 and 1.
            var maxValue = Resources.Count / MaxResourcesPerPage;

            if (Resources.Count % MaxResourcesPerPage == 0)
            {
                maxValue--;
            }

            // Buttons are added from the last page to the first because Left docking lays out the
            // last-added control first, at the far left, so pages read 1, 2, 3 from left to right.
            for (var index = maxValue; index >= 0; index--)
            {
                var button = new Button
                {
                    Text = (index + 1).ToString(),
                    Dock = DockStyle.Left,
                    Width = 40
                };

                button.Click += PageButton_Click;
                button.Tag = index;
                button.BackColor = Color.White;

                // Page 1 starts highlighted because DisplayResources shows the first range right
                // after this call.
                if (index == 0)
                {
                    button.BackColor = Helpers.SelectionColor;
                    _currentPagingButton = button;
                }

                panelPagination.Controls.Add(button);
            }

            // The button strip starts scrolled to the first page.
            panelPagination.HorizontalScroll.Value = 0;
            panelPagination.Visible = true;
            panelPagination.ResumeLayout();
        }

        /// <summary>
        /// Switch which page is currently being displayed.
        /// </summary>
        /// <param name="button">The button that was clicked to change the page.</param>
        private void SwitchPage(Button button)
        {
            _isSwitchingPage = true;

            panelResources.SuspendLayout();

            // Tag holds the zero-based page index set in SetupPaging. Example: page index 2 with
            // 450 resources gives 400 to 600, clamped below to 400 to 450.
            var startIndex = Convert.ToInt32(button.Tag) * MaxResourcesPerPage;
            var endIndex = startIndex + MaxResourcesPerPage;

            if (endIndex > Resources.Count)
            {
                endIndex = Resources.Count;
            }

            DisplayResourcesRange(startIndex, endIndex);

            // This is null until a page has first been selected.
            if (_currentPagingButton != null)
            {
                _currentPagingButton.BackColor = Color.White;
            }

            _currentPagingButton = button;
            button.BackColor = Helpers.SelectionColor;

            panelResources.ResumeLayout();

            _isSwitchingPage = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> if managed resources should be disposed; otherwise, <see langword="false"/>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated method to display all controls in the form.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panelResources = new Panel();
            labelTitle = new Label();
            labelEmptyMessage = new Label();
            panelPagination = new Panel();
            toolTipResxName = new ToolTip(components);
            SuspendLayout();
            // 
            // panelResources
            // 
            panelResources.AutoScroll = true;
            panelResources.Dock = DockStyle.Fill;
            panelResources.Location = new Point(2, 124);
            panelResources.Name = "panelResources";
            panelResources.Size = new Size(408, 377);
            panelResources.TabIndex = 0;
            // 
            // labelTitle
            // 
            labelTitle.BackColor = Color.Gray;
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelTitle.ForeColor = Color.White;
            labelTitle.Location = new Point(2, 2);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(408, 21);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "Device Registries";
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelEmptyMessage
            // 
            labelEmptyMessage.BackColor = SystemColors.Info;
            labelEmptyMessage.Dock = DockStyle.Top;
            labelEmptyMessage.ForeColor = SystemColors.InfoText;
            labelEmptyMessage.Location = new Point(2, 23);
            labelEmptyMessage.Name = "labelEmptyMessage";
            labelEmptyMessage.Size = new Size(408, 51);
            labelEmptyMessage.TabIndex = 0;
            labelEmptyMessage.Text = "No registry has been added to the selected modbus device.";
            labelEmptyMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelPagination
            // 
            panelPagination.AutoScroll = true;
            panelPagination.Dock = DockStyle.Top;
            panelPagination.Location = new Point(2, 74);
            panelPagination.Name = "panelPagination";
            panelPagination.Padding = new Padding(2);
            panelPagination.Size = new Size(408, 50);
            panelPagination.TabIndex = 7;
            // 
            // ModbusRegistryCollectionControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panelResources);
            Controls.Add(panelPagination);
            Controls.Add(labelEmptyMessage);
            Controls.Add(labelTitle);
            Name = "ModbusRegistryCollectionControl";
            Padding = new Padding(2);
            Size = new Size(412, 503);
            ResumeLayout(false);
        }
    }
}
