using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Tools.ModbusTcpConfigurator.Controls;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
    public class WizardExportReportForm : Form
    {

        public WizardExportReportForm(Project project)
        {
            InitializeComponent();

            modBusConfigurationControl1.ShowProject(project);
        }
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardExportReportForm));
            this.modBusConfigurationControl1 = new ModbusConfigurationControl();
            this.SuspendLayout();
            // 
            // modBusConfigurationControl1
            // 
            this.modBusConfigurationControl1.BackColor = Color.White;
            this.modBusConfigurationControl1.Dock = DockStyle.Fill;
            this.modBusConfigurationControl1.Location = new Point(0, 0);
            this.modBusConfigurationControl1.Name = "modBusConfigurationControl1";
            this.modBusConfigurationControl1.Size = new Size(686, 653);
            this.modBusConfigurationControl1.TabIndex = 0;
            // 
            // WizardExportReportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(686, 653);
            this.Controls.Add(this.modBusConfigurationControl1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WizardExportReportForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Wizard Export Report";
            this.ResumeLayout(false);
        }

        #endregion

        private ModbusConfigurationControl modBusConfigurationControl1;
    }
}
