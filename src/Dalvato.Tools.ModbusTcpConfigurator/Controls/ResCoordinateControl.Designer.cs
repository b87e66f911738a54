namespace Dalvato.Tools.ModbusTcpConfigurator.Controls
{
    partial class ResCoordinateControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelResx = new System.Windows.Forms.Panel();
            this.panelName = new System.Windows.Forms.Panel();
            this.labelName = new System.Windows.Forms.Label();
            this.panelAddress = new System.Windows.Forms.Panel();
            this.numericUpDownAddress = new System.Windows.Forms.NumericUpDown();
            this.panelFormat = new System.Windows.Forms.Panel();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.panelRight = new System.Windows.Forms.Panel();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUP = new System.Windows.Forms.Button();
            this.panelLeftDelete = new System.Windows.Forms.Panel();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.pictureBoxGlobalAllarm = new System.Windows.Forms.PictureBox();
            this.panelSelection = new System.Windows.Forms.Panel();
            this.panelSelectionContainer = new System.Windows.Forms.Panel();
            this.panelResx.SuspendLayout();
            this.panelName.SuspendLayout();
            this.panelAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddress)).BeginInit();
            this.panelFormat.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelLeftDelete.SuspendLayout();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGlobalAllarm)).BeginInit();
            this.panelSelectionContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelResx
            // 
            this.panelResx.Controls.Add(this.panelName);
            this.panelResx.Controls.Add(this.panelAddress);
            this.panelResx.Controls.Add(this.panelFormat);
            this.panelResx.Controls.Add(this.panelRight);
            this.panelResx.Controls.Add(this.panelLeftDelete);
            this.panelResx.Controls.Add(this.panelLeft);
            this.panelResx.Controls.Add(this.panelSelectionContainer);
            this.panelResx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResx.Location = new System.Drawing.Point(0, 0);
            this.panelResx.Name = "panelResx";
            this.panelResx.Size = new System.Drawing.Size(466, 24);
            this.panelResx.TabIndex = 1;
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.labelName);
            this.panelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelName.Location = new System.Drawing.Point(46, 0);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(211, 24);
            this.panelName.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(0, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(211, 24);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "ResourcesAddress";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelName.Click += new System.EventHandler(this.labelName_Click);
            // 
            // panelAddress
            // 
            this.panelAddress.Controls.Add(this.numericUpDownAddress);
            this.panelAddress.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelAddress.Location = new System.Drawing.Point(257, 0);
            this.panelAddress.Name = "panelAddress";
            this.panelAddress.Size = new System.Drawing.Size(70, 24);
            this.panelAddress.TabIndex = 1;
            // 
            // numericUpDownAddress
            // 
            this.numericUpDownAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDownAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.numericUpDownAddress.Location = new System.Drawing.Point(2, 2);
            this.numericUpDownAddress.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownAddress.Name = "numericUpDownAddress";
            this.numericUpDownAddress.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownAddress.TabIndex = 0;
            this.numericUpDownAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownAddress.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.numericUpDownAddress.ValueChanged += new System.EventHandler(this.numericUpDownAddress_ValueChanged);
            // 
            // panelFormat
            // 
            this.panelFormat.Controls.Add(this.comboBoxFormat);
            this.panelFormat.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelFormat.Location = new System.Drawing.Point(327, 0);
            this.panelFormat.Name = "panelFormat";
            this.panelFormat.Size = new System.Drawing.Size(88, 24);
            this.panelFormat.TabIndex = 1;
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxFormat.FormattingEnabled = true;
            this.comboBoxFormat.Items.AddRange(new object[] {
            "Signed",
            "IEEE754"});
            this.comboBoxFormat.Location = new System.Drawing.Point(6, 2);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(76, 21);
            this.comboBoxFormat.TabIndex = 0;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.buttonDown);
            this.panelRight.Controls.Add(this.buttonUP);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(415, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Padding = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.panelRight.Size = new System.Drawing.Size(51, 24);
            this.panelRight.TabIndex = 4;
            // 
            // buttonDown
            // 
            this.buttonDown.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonDown.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDown.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.arrow_270_small;
            this.buttonDown.Location = new System.Drawing.Point(27, 2);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(20, 20);
            this.buttonDown.TabIndex = 1;
            this.buttonDown.UseVisualStyleBackColor = false;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUP
            // 
            this.buttonUP.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonUP.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonUP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUP.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.arrow_090_small;
            this.buttonUP.Location = new System.Drawing.Point(4, 2);
            this.buttonUP.Name = "buttonUP";
            this.buttonUP.Size = new System.Drawing.Size(20, 20);
            this.buttonUP.TabIndex = 0;
            this.buttonUP.UseVisualStyleBackColor = false;
            this.buttonUP.Click += new System.EventHandler(this.buttonUP_Click);
            // 
            // panelLeftDelete
            // 
            this.panelLeftDelete.Controls.Add(this.buttonRemove);
            this.panelLeftDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeftDelete.Location = new System.Drawing.Point(24, 0);
            this.panelLeftDelete.Name = "panelLeftDelete";
            this.panelLeftDelete.Size = new System.Drawing.Size(22, 24);
            this.panelLeftDelete.TabIndex = 2;
            // 
            // buttonRemove
            // 
            this.buttonRemove.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemove.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.minus_small_circle;
            this.buttonRemove.Location = new System.Drawing.Point(2, 2);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(18, 20);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.UseVisualStyleBackColor = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.pictureBoxGlobalAllarm);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(4, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(20, 24);
            this.panelLeft.TabIndex = 1;
            // 
            // pictureBoxGlobalAllarm
            // 
            this.pictureBoxGlobalAllarm.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.sql_join;
            this.pictureBoxGlobalAllarm.InitialImage = null;
            this.pictureBoxGlobalAllarm.Location = new System.Drawing.Point(2, 5);
            this.pictureBoxGlobalAllarm.Name = "pictureBoxGlobalAllarm";
            this.pictureBoxGlobalAllarm.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxGlobalAllarm.TabIndex = 0;
            this.pictureBoxGlobalAllarm.TabStop = false;
            // 
            // panelSelection
            // 
            this.panelSelection.BackColor = System.Drawing.Color.White;
            this.panelSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelection.Location = new System.Drawing.Point(0, 2);
            this.panelSelection.Name = "panelSelection";
            this.panelSelection.Size = new System.Drawing.Size(4, 20);
            this.panelSelection.TabIndex = 5;
            // 
            // panelSelectionContainer
            // 
            this.panelSelectionContainer.Controls.Add(this.panelSelection);
            this.panelSelectionContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSelectionContainer.Location = new System.Drawing.Point(0, 0);
            this.panelSelectionContainer.Name = "panelSelectionContainer";
            this.panelSelectionContainer.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.panelSelectionContainer.Size = new System.Drawing.Size(4, 24);
            this.panelSelectionContainer.TabIndex = 1;
            // 
            // ResCoordinateControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelResx);
            this.Name = "ResCoordinateControl";
            this.Size = new System.Drawing.Size(466, 24);
            this.panelResx.ResumeLayout(false);
            this.panelName.ResumeLayout(false);
            this.panelAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAddress)).EndInit();
            this.panelFormat.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelLeftDelete.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGlobalAllarm)).EndInit();
            this.panelSelectionContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelResx;
        private System.Windows.Forms.Panel panelName;
        private System.Windows.Forms.Panel panelAddress;
        private System.Windows.Forms.Panel panelFormat;
        private System.Windows.Forms.NumericUpDown numericUpDownAddress;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonUP;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelLeftDelete;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.PictureBox pictureBoxGlobalAllarm;
        private System.Windows.Forms.Panel panelSelection;
        private System.Windows.Forms.Panel panelSelectionContainer;
    }
}
