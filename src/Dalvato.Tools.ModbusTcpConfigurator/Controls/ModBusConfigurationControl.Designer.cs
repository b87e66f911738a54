namespace Dalvato.Tools.ModbusTcpConfigurator.Controls {
    partial class ModbusConfigurationControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ImageList imageListTvNetwork;
        private System.Windows.Forms.TreeView treeViewConfiguration;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModbusConfigurationControl));
            this.imageListTvNetwork = new System.Windows.Forms.ImageList(this.components);
            this.treeViewConfiguration = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // imageListTvNetwork
            // 
            this.imageListTvNetwork.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTvNetwork.ImageStream")));
            this.imageListTvNetwork.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTvNetwork.Images.SetKeyName(0, "Network.gif");
            this.imageListTvNetwork.Images.SetKeyName(1, "Device.gif");
            this.imageListTvNetwork.Images.SetKeyName(2, "Alarm.gif");
            this.imageListTvNetwork.Images.SetKeyName(3, "Relays.gif");
            this.imageListTvNetwork.Images.SetKeyName(4, "Analog.gif");
            this.imageListTvNetwork.Images.SetKeyName(5, "State.gif");
            this.imageListTvNetwork.Images.SetKeyName(6, "Command16x16.gif");
            this.imageListTvNetwork.Images.SetKeyName(7, "ParameterWrite16x16.gif");
            this.imageListTvNetwork.Images.SetKeyName(8, "PageTitleBack.gif");
            // 
            // treeViewConfiguration
            // 
            this.treeViewConfiguration.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewConfiguration.ImageIndex = 0;
            this.treeViewConfiguration.ImageList = this.imageListTvNetwork;
            this.treeViewConfiguration.Location = new System.Drawing.Point(0, 0);
            this.treeViewConfiguration.Name = "treeViewConfiguration";
            this.treeViewConfiguration.SelectedImageIndex = 0;
            this.treeViewConfiguration.Size = new System.Drawing.Size(461, 482);
            this.treeViewConfiguration.TabIndex = 1;
            // 
            // ModbusConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.treeViewConfiguration);
            this.Name = "ModbusConfigurationControl";
            this.Size = new System.Drawing.Size(461, 482);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
