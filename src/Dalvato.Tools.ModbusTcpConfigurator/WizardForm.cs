/*
 * Collects an input network file and an output map file, runs the export through WizardManager,
 * reports the result, and can then show the resulting configuration tree.
 */
using System;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.ModbusTcpConfigurator;
using Dalvato.Tools.ModbusTcpConfigurator.Wizard;

namespace Dalvato.Tools.ModbusTcpConfigurator {
    public partial class WizardForm : Form {
        public WizardForm() {
            InitializeComponent();
        }

        private void buttonStart_Click(object sender, EventArgs e) {
            // Only empty text is rejected here, and this happens before any export work begins;
            // whitespace-only paths pass the check.
            if (string.IsNullOrEmpty(this.textBoxInput.Text) || string.IsNullOrEmpty(this.textBoxOutput.Text)) {
                MessageBox.Show("Select input and output files");
                return;
            }

            // Any exception from construction, building or the report dialog ends up in the catch
            // below and is shown by its message, leaving the form open for another attempt.
            try {
                var export = new WizardManager(this.textBoxInput.Text, this.textBoxOutput.Text);
                var project = export.BuildModBus();
                MessageBox.Show(export.ExportReport.GetMessage(), "Export successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (this.checkBoxShowResult.Checked) {
                    var formExportResult = new WizardExportReportForm(project);
                    formExportResult.ShowDialog();
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonInputFile_Click(object sender, EventArgs e) {
            // The text box changes only when the dialog is confirmed; cancelling keeps the typed
            // or default path.
            if (this.openFileDialogOpen.ShowDialog() == DialogResult.OK) {
                this.textBoxInput.Text = this.openFileDialogOpen.FileName;
            }
        }

        private void buttonOutputFile_Click(object sender, EventArgs e) {
            if (this.saveFileDialogExport.ShowDialog() == DialogResult.OK) {
                this.textBoxOutput.Text = this.saveFileDialogExport.FileName;
            }
        }
    }
}
