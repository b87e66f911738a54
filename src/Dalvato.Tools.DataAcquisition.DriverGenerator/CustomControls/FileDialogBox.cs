using System;
using System.Windows.Forms;

using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CustomControls
{
    public class FileDialogBox : UserControl
    {
        #region Fields
        /// <summary>
        /// Defaults to the enum's zero value until the Mode property is set.
        /// </summary>
        private FileDialogMode mode;
        private Button browseButton;
        private TextBox pathTextBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileDialogBox()
        {
            InitializeComponent();
        }
        #endregion

        #region Public properties
        /// <summary>
        /// The name of the button to start file selection dialog.
        /// </summary>
        public string ButtonName
        {
            get
            {
                return browseButton.Text;
            }
            set
            {
                browseButton.Text = value;
            }
        }

        /// <summary>
        /// Stores selected file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return pathTextBox.Text;
            }
            set
            {
                pathTextBox.Text = value;
            }
        }

        /// <summary>
        /// File dialog type.
        /// </summary>
        public FileDialogMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }
        #endregion

        #region Public events
        /// <summary>
        /// EventHandler accessible to client code for file selection event. 
        /// Gets invoked from this control and its value contains just 
        /// selected file name.
        /// </summary>
        public event EventHandler<EventArgs<String>> FileSelection;
        #endregion

        #region Private methods
        /// <summary>
        /// EventHandler method for file selection button on form.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void fileButton_Click(object sender, EventArgs e)
        {
            FileDialog fc = null;
            FolderBrowserDialog fbd = null;
            // Exactly one of fc and fbd is created, so only one of the two blocks below can show a
            // dialog.
            switch (Mode)
            {
                case FileDialogMode.FileLoad:
                    fc = new OpenFileDialog();
                    break;
                case FileDialogMode.FileSave:
                    fc = new SaveFileDialog();
                    break;
                case FileDialogMode.FolderBrowser:
                    fbd = new FolderBrowserDialog();
                    break;
                default:
                    // Reached for any Mode value the switch does not list, including one cast from
                    // an integer.
                    throw new Exception("FileButtonMode undefined!");
            }
            // Cancelling the dialog leaves both the text box and any typed path unchanged, and
            // raises no event.
            if (fc != null && fc.ShowDialog() == DialogResult.OK)
            {
                pathTextBox.Text = fc.FileName;
                // The event carries the text box contents after assignment, so handlers and
                // FileName always agree.
                OnFileSelection(pathTextBox.Text);
            }
            if (fbd != null && fbd.ShowDialog() == DialogResult.OK)
            {
                pathTextBox.Text = fbd.SelectedPath;
                OnFileSelection(pathTextBox.Text);
            }
        }

        /// <summary>
        /// Helper method to pass file select event to main form.
        /// </summary>
        /// <param name="fileName">File name.</param>
        private void OnFileSelection(string fileName)
        {
            // Text typed straight into the box never raises FileSelection; only a dialog confirmed
            // with OK does.
            if (FileSelection != null)
            {
                FileSelection(this, new EventArgs<String>(fileName));
            }
        }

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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            browseButton = new Button();
            pathTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // browseButton
            // 
            browseButton.Location = new System.Drawing.Point(318, 3);
            browseButton.Name = "browseButton";
            browseButton.Size = new System.Drawing.Size(75, 20);
            browseButton.TabIndex = 10;
            browseButton.Text = "Browse...";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += new System.EventHandler(fileButton_Click);
            // 
            // pathTextBox
            // 
            pathTextBox.Anchor = AnchorStyles.Right;
            pathTextBox.Location = new System.Drawing.Point(3, 3);
            pathTextBox.Name = "pathTextBox";
            pathTextBox.Size = new System.Drawing.Size(309, 20);
            pathTextBox.TabIndex = 9;
            pathTextBox.Text = "...or type here path to selected file/folder";
            // 
            // FileDialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(browseButton);
            this.Controls.Add(pathTextBox);
            this.Name = "FileDialogBox";
            this.Size = new System.Drawing.Size(398, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
