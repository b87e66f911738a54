namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    partial class ModbusDeviceControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelDeviceInfo = new System.Windows.Forms.Panel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTotResx = new System.Windows.Forms.Label();
            this.labelTotResDisplay = new System.Windows.Forms.Label();
            this.numericUpDownAddress = new System.Windows.Forms.NumericUpDown();
            this.labelDeviceAddress = new System.Windows.Forms.Label();
            this.textBoxDeviceName = new System.Windows.Forms.TextBox();
            this.panelSelectionContainer = new System.Windows.Forms.Panel();
            this.panelSelection = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelDeviceInfo.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddress)).BeginInit();
            this.panelSelectionContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDeviceInfo
            // 
            this.panelDeviceInfo.Controls.Add(this.panelInfo);
            this.panelDeviceInfo.Controls.Add(this.panelSelectionContainer);
            this.panelDeviceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceInfo.Location = new System.Drawing.Point(0, 0);
            this.panelDeviceInfo.Name = "panelDeviceInfo";
            this.panelDeviceInfo.Size = new System.Drawing.Size(220, 55);
            this.panelDeviceInfo.TabIndex = 1;
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.panel1);
            this.panelInfo.Controls.Add(this.textBoxDeviceName);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInfo.Location = new System.Drawing.Point(15, 0);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Padding = new System.Windows.Forms.Padding(3);
            this.panelInfo.Size = new System.Drawing.Size(205, 55);
            this.panelInfo.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelTotResx);
            this.panel1.Controls.Add(this.labelTotResDisplay);
            this.panel1.Controls.Add(this.numericUpDownAddress);
            this.panel1.Controls.Add(this.labelDeviceAddress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(199, 26);
            this.panel1.TabIndex = 2;
            // 
            // labelTotResx
            // 
            this.labelTotResx.AutoSize = true;
            this.labelTotResx.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelTotResx.Location = new System.Drawing.Point(130, 0);
            this.labelTotResx.Name = "labelTotResx";
            this.labelTotResx.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelTotResx.Size = new System.Drawing.Size(53, 18);
            this.labelTotResx.TabIndex = 0;
            this.labelTotResx.Text = "resources";
            this.labelTotResx.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTotResDisplay
            // 
            this.labelTotResDisplay.AutoSize = true;
            this.labelTotResDisplay.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelTotResDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotResDisplay.Location = new System.Drawing.Point(85, 0);
            this.labelTotResDisplay.Name = "labelTotResDisplay";
            this.labelTotResDisplay.Padding = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.labelTotResDisplay.Size = new System.Drawing.Size(45, 19);
            this.labelTotResDisplay.TabIndex = 1;
            this.labelTotResDisplay.Text = "8888";
            this.labelTotResDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownAddress
            // 
            this.numericUpDownAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownAddress.Location = new System.Drawing.Point(32, 0);
            this.numericUpDownAddress.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownAddress.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownAddress.Name = "numericUpDownAddress";
            this.numericUpDownAddress.Size = new System.Drawing.Size(53, 21);
            this.numericUpDownAddress.TabIndex = 2;
            this.numericUpDownAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownAddress.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.numericUpDownAddress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownAddress.ValueChanged += new System.EventHandler(this.numericUpDownAddress_ValueChanged);
            this.numericUpDownAddress.Enter += new System.EventHandler(this.numericUpDownAddress_Enter);
            // 
            // labelDeviceAddress
            // 
            this.labelDeviceAddress.AutoSize = true;
            this.labelDeviceAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelDeviceAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelDeviceAddress.Location = new System.Drawing.Point(0, 0);
            this.labelDeviceAddress.Name = "labelDeviceAddress";
            this.labelDeviceAddress.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelDeviceAddress.Size = new System.Drawing.Size(32, 18);
            this.labelDeviceAddress.TabIndex = 1;
            this.labelDeviceAddress.Text = "Addr.";
            this.labelDeviceAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDeviceName
            // 
            this.textBoxDeviceName.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDeviceName.Location = new System.Drawing.Point(3, 3);
            this.textBoxDeviceName.Name = "textBoxDeviceName";
            this.textBoxDeviceName.Size = new System.Drawing.Size(199, 23);
            this.textBoxDeviceName.TabIndex = 3;
            this.textBoxDeviceName.Enter += new System.EventHandler(this.textBoxDeviceName_Enter);
            this.textBoxDeviceName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxDeviceName_KeyDown);
            // 
            // panelSelectionContainer
            // 
            this.panelSelectionContainer.Controls.Add(this.panelSelection);
            this.panelSelectionContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSelectionContainer.Location = new System.Drawing.Point(0, 0);
            this.panelSelectionContainer.Name = "panelSelectionContainer";
            this.panelSelectionContainer.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
            this.panelSelectionContainer.Size = new System.Drawing.Size(15, 55);
            this.panelSelectionContainer.TabIndex = 0;
            // 
            // panelSelection
            // 
            this.panelSelection.BackColor = System.Drawing.Color.White;
            this.panelSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelection.Location = new System.Drawing.Point(0, 2);
            this.panelSelection.Name = "panelSelection";
            this.panelSelection.Size = new System.Drawing.Size(14, 51);
            this.panelSelection.TabIndex = 4;
            this.panelSelection.Click += new System.EventHandler(this.Selection_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.DimGray;
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 53);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(220, 2);
            this.panelBottom.TabIndex = 3;
            // 
            // ModbusDeviceControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelDeviceInfo);
            this.Name = "ModbusDeviceControl";
            this.Size = new System.Drawing.Size(220, 55);
            this.panelDeviceInfo.ResumeLayout(false);
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddress)).EndInit();
            this.panelSelectionContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelDeviceInfo;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Label labelTotResx;
        private System.Windows.Forms.Label labelTotResDisplay;
        private System.Windows.Forms.Label labelDeviceAddress;
        private System.Windows.Forms.Panel panelSelection;
        private System.Windows.Forms.NumericUpDown numericUpDownAddress;
        private System.Windows.Forms.Panel panelSelectionContainer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxDeviceName;
    }
}
