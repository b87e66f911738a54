namespace Dalvato.Tools.ModbusTcpConfigurator {
    partial class WizardForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.TextBox textBoxInput;
        private System.Windows.Forms.TextBox textBoxOutput;
        private System.Windows.Forms.CheckBox checkBoxShowResult;
        private System.Windows.Forms.Label labelInput;
        private System.Windows.Forms.Label labelOutput;
        private System.Windows.Forms.Button buttonInputFile;
        private System.Windows.Forms.Button buttonOutputFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialogExport;
        private System.Windows.Forms.OpenFileDialog openFileDialogOpen;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.buttonStart = new System.Windows.Forms.Button();
            this.textBoxInput = new System.Windows.Forms.TextBox();
            this.textBoxOutput = new System.Windows.Forms.TextBox();
            this.checkBoxShowResult = new System.Windows.Forms.CheckBox();
            this.labelInput = new System.Windows.Forms.Label();
            this.labelOutput = new System.Windows.Forms.Label();
            this.buttonOutputFile = new System.Windows.Forms.Button();
            this.buttonInputFile = new System.Windows.Forms.Button();
            this.saveFileDialogExport = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogOpen = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStart.Location = new System.Drawing.Point(397, 134);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(188, 31);
            this.buttonStart.TabIndex = 1;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // textBoxInput
            // 
            this.textBoxInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxInput.Location = new System.Drawing.Point(139, 15);
            this.textBoxInput.Name = "textBoxInput";
            this.textBoxInput.Size = new System.Drawing.Size(415, 21);
            this.textBoxInput.TabIndex = 2;
            this.textBoxInput.Text = "C:\\Dalvato\\Televis\\bin\\AutomaticBackupNetworkNamingSnapshot.xml ";
            // 
            // textBoxOutput
            // 
            this.textBoxOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOutput.Location = new System.Drawing.Point(139, 62);
            this.textBoxOutput.Name = "textBoxOutput";
            this.textBoxOutput.Size = new System.Drawing.Size(415, 21);
            this.textBoxOutput.TabIndex = 3;
            this.textBoxOutput.Text = "C:\\Dalvato\\Televis\\bin\\ModbusTcpMap.xml";
            // 
            // checkBoxShowResult
            // 
            this.checkBoxShowResult.AutoSize = true;
            this.checkBoxShowResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxShowResult.Location = new System.Drawing.Point(139, 102);
            this.checkBoxShowResult.Name = "checkBoxShowResult";
            this.checkBoxShowResult.Size = new System.Drawing.Size(192, 17);
            this.checkBoxShowResult.TabIndex = 4;
            this.checkBoxShowResult.Text = "Show Configuration tree after export";
            this.checkBoxShowResult.UseVisualStyleBackColor = true;
            // 
            // labelInput
            // 
            this.labelInput.AutoSize = true;
            this.labelInput.Location = new System.Drawing.Point(41, 18);
            this.labelInput.Name = "labelInput";
            this.labelInput.Size = new System.Drawing.Size(92, 13);
            this.labelInput.TabIndex = 5;
            this.labelInput.Text = "Network input file:";
            // 
            // labelOutput
            // 
            this.labelOutput.AutoSize = true;
            this.labelOutput.Location = new System.Drawing.Point(12, 65);
            this.labelOutput.Name = "labelOutput";
            this.labelOutput.Size = new System.Drawing.Size(121, 13);
            this.labelOutput.TabIndex = 6;
            this.labelOutput.Text = "Configuration output file:";
            // 
            // buttonOutputFile
            // 
            this.buttonOutputFile.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonOutputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOutputFile.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.folder_open;
            this.buttonOutputFile.Location = new System.Drawing.Point(560, 60);
            this.buttonOutputFile.Name = "buttonOutputFile";
            this.buttonOutputFile.Size = new System.Drawing.Size(25, 24);
            this.buttonOutputFile.TabIndex = 9;
            this.buttonOutputFile.UseVisualStyleBackColor = false;
            this.buttonOutputFile.Click += new System.EventHandler(this.buttonOutputFile_Click);
            // 
            // buttonInputFile
            // 
            this.buttonInputFile.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonInputFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInputFile.Image = global::Dalvato.Tools.ModbusTcpConfigurator.Properties.Resources.folder_open;
            this.buttonInputFile.Location = new System.Drawing.Point(560, 13);
            this.buttonInputFile.Name = "buttonInputFile";
            this.buttonInputFile.Size = new System.Drawing.Size(25, 24);
            this.buttonInputFile.TabIndex = 8;
            this.buttonInputFile.UseVisualStyleBackColor = false;
            this.buttonInputFile.Click += new System.EventHandler(this.buttonInputFile_Click);
            // 
            // saveFileDialogExport
            // 
            this.saveFileDialogExport.Filter = "XML Files|*.xml";
            // 
            // openFileDialogOpen
            // 
            this.openFileDialogOpen.Filter = "XML Files|*.xml";
            // 
            // WizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(592, 168);
            this.Controls.Add(this.buttonOutputFile);
            this.Controls.Add(this.buttonInputFile);
            this.Controls.Add(this.labelOutput);
            this.Controls.Add(this.labelInput);
            this.Controls.Add(this.checkBoxShowResult);
            this.Controls.Add(this.textBoxOutput);
            this.Controls.Add(this.textBoxInput);
            this.Controls.Add(this.buttonStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
