using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalvato.Tools.ModbusTcpConfigurator
{
    public class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();
        }

        private void buttonOutputFile_Click(object sender, System.EventArgs e)
        {
            saveFileDialogExport.InitialDirectory = textBoxDefaultProjectFolder.Text;
            if (saveFileDialogExport.ShowDialog() == DialogResult.OK)
            {
                textBoxDefaultProjectFolder.Text = System.IO.Path.GetDirectoryName(saveFileDialogExport.FileName);
            }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
            this.buttonSaveAndClose = new Button();
            this.saveFileDialogExport = new SaveFileDialog();
            this.openFileDialogOpen = new OpenFileDialog();
            this.labelCsvSeparator = new Label();
            this.buttonCsvReportFolder = new Button();
            this.checkBox1 = new CheckBox();
            this.checkBoxGenerateCsvFile = new CheckBox();
            this.textBoxCsvSeparator = new TextBox();
            this.textBoxDefaultProjectFolder = new TextBox();
            this.labelProjectFolder = new Label();
            this.SuspendLayout();
            // 
            // buttonSaveAndClose
            // 
            this.buttonSaveAndClose.BackColor = SystemColors.Control;
            this.buttonSaveAndClose.DialogResult = DialogResult.OK;
            this.buttonSaveAndClose.FlatStyle = FlatStyle.Flat;
            this.buttonSaveAndClose.Location = new Point(357, 172);
            this.buttonSaveAndClose.Name = "buttonSaveAndClose";
            this.buttonSaveAndClose.Size = new Size(133, 31);
            this.buttonSaveAndClose.TabIndex = 1;
            this.buttonSaveAndClose.Text = "Close";
            this.buttonSaveAndClose.UseVisualStyleBackColor = false;
            // 
            // saveFileDialogExport
            // 
            this.saveFileDialogExport.Filter = "XML Files|*.xml";
            // 
            // openFileDialogOpen
            // 
            this.openFileDialogOpen.Filter = "XML Files|*.xml";
            // 
            // labelCsvSeparator
            // 
            this.labelCsvSeparator.AutoSize = true;
            this.labelCsvSeparator.Location = new Point(376, 58);
            this.labelCsvSeparator.Name = "labelCsvSeparator";
            this.labelCsvSeparator.Size = new Size(78, 13);
            this.labelCsvSeparator.TabIndex = 12;
            this.labelCsvSeparator.Text = "CSV separator:";
            // 
            // buttonCsvReportFolder
            // 
            this.buttonCsvReportFolder.BackColor = Color.Gainsboro;
            this.buttonCsvReportFolder.FlatStyle = FlatStyle.Flat;
            this.buttonCsvReportFolder.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.folder_open;
            this.buttonCsvReportFolder.Location = new Point(465, 8);
            this.buttonCsvReportFolder.Name = "buttonCsvReportFolder";
            this.buttonCsvReportFolder.Size = new Size(25, 24);
            this.buttonCsvReportFolder.TabIndex = 9;
            this.buttonCsvReportFolder.UseVisualStyleBackColor = false;
            this.buttonCsvReportFolder.Click += new System.EventHandler(this.buttonOutputFile_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default.WizardCopiesOfflineItems;
            this.checkBox1.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default, "WizardCopiesOfflineItems", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox1.Location = new Point(15, 100);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(296, 17);
            this.checkBox1.TabIndex = 15;
            this.checkBox1.Text = "1-to-1 copy (wizard) also copies offline devices and items.";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBoxGenerateCsvFile
            // 
            this.checkBoxGenerateCsvFile.AutoSize = true;
            this.checkBoxGenerateCsvFile.Checked = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default.GenerateCsvReport;
            this.checkBoxGenerateCsvFile.CheckState = CheckState.Checked;
            this.checkBoxGenerateCsvFile.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default, "GenerateCsvReport", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxGenerateCsvFile.FlatStyle = FlatStyle.Flat;
            this.checkBoxGenerateCsvFile.Location = new Point(15, 56);
            this.checkBoxGenerateCsvFile.Name = "checkBoxGenerateCsvFile";
            this.checkBoxGenerateCsvFile.Size = new Size(229, 17);
            this.checkBoxGenerateCsvFile.TabIndex = 14;
            this.checkBoxGenerateCsvFile.Text = "Also generate CSV alongisde the project file";
            this.checkBoxGenerateCsvFile.UseVisualStyleBackColor = true;
            // 
            // textBoxCsvSeparator
            // 
            this.textBoxCsvSeparator.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxCsvSeparator.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default, "CsvFieldSeparator", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxCsvSeparator.Font = new Font("Consolas", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCsvSeparator.Location = new Point(460, 52);
            this.textBoxCsvSeparator.MaxLength = 1;
            this.textBoxCsvSeparator.Name = "textBoxCsvSeparator";
            this.textBoxCsvSeparator.Size = new Size(30, 26);
            this.textBoxCsvSeparator.TabIndex = 11;
            this.textBoxCsvSeparator.Text = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default.CsvFieldSeparator;
            this.textBoxCsvSeparator.TextAlign = HorizontalAlignment.Center;
            // 
            // textBoxDefaultProjectFolder
            // 
            this.textBoxDefaultProjectFolder.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxDefaultProjectFolder.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default, "ProjectInitialDirectory", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxDefaultProjectFolder.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDefaultProjectFolder.Location = new Point(139, 10);
            this.textBoxDefaultProjectFolder.Name = "textBoxDefaultProjectFolder";
            this.textBoxDefaultProjectFolder.Size = new Size(320, 21);
            this.textBoxDefaultProjectFolder.TabIndex = 3;
            this.textBoxDefaultProjectFolder.Text = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Settings.Default.ProjectInitialDirectory;
            // 
            // labelProjectFolder
            // 
            this.labelProjectFolder.AutoSize = true;
            this.labelProjectFolder.Location = new Point(12, 14);
            this.labelProjectFolder.Name = "labelProjectFolder";
            this.labelProjectFolder.Size = new Size(108, 13);
            this.labelProjectFolder.TabIndex = 16;
            this.labelProjectFolder.Text = "Default project folder:";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.buttonSaveAndClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(509, 224);
            this.Controls.Add(this.labelProjectFolder);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBoxGenerateCsvFile);
            this.Controls.Add(this.labelCsvSeparator);
            this.Controls.Add(this.textBoxCsvSeparator);
            this.Controls.Add(this.buttonCsvReportFolder);
            this.Controls.Add(this.textBoxDefaultProjectFolder);
            this.Controls.Add(this.buttonSaveAndClose);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button buttonSaveAndClose;
        private TextBox textBoxDefaultProjectFolder;
        private Button buttonCsvReportFolder;
        private SaveFileDialog saveFileDialogExport;
        private OpenFileDialog openFileDialogOpen;
        private TextBox textBoxCsvSeparator;
        private Label labelCsvSeparator;
        private CheckBox checkBoxGenerateCsvFile;
        private CheckBox checkBox1;
        private Label labelProjectFolder;
    }
}
