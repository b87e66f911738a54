using System;
using System.Windows.Forms;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CustomControls
{
    public class LabeledTextInput : UserControl
    {
        #region Fields

        private TextBox textField;
        private Label captionLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public LabeledTextInput()
        {
            InitializeComponent();

            // Attached after InitializeComponent, so the designer's initial text assignment raises
            // no FieldTextChanged.
            textField.TextChanged += new System.EventHandler(tb_TextChanged);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// The name of the label.
        /// </summary>
        public String Label
        {
            get
            {
                return captionLabel.Text;
            }
            set
            {
                captionLabel.Text = value;
            }
        }

        /// <summary>
        /// The text of the TextField of this control.
        /// </summary>
        public string FieldText
        {
            get
            {
                return textField.Text;
            }
            set
            {
                // Setting text from code raises FieldTextChanged when the value differs, just as
                // typing does.
                textField.Text = value;
            }
        }
        #endregion

        #region Public events
        /// <summary>
        /// EventHandler accessible to client code for indicating when
        /// text field changes.
        /// </summary>
        public event EventHandler<EventArgs<String>> FieldTextChanged;
        #endregion

        #region Private methods
        /// <summary>
        /// EventHandler method for text box on form.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void tb_TextChanged(object sender, EventArgs e)
        {
            OnFieldTextChanged();
        }

        /// <summary>
        /// Helper method to emit event.
        /// </summary>
        private void OnFieldTextChanged()
        {
            if (FieldTextChanged != null)
            {
                // Raised once per keystroke while typing, each time with the full current text,
                // not just the change.
                FieldTextChanged(this, new EventArgs<String>(FieldText));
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
            textField = new TextBox();
            captionLabel = new Label();
            this.SuspendLayout();
            // 
            // textField
            // 
            textField.Location = new System.Drawing.Point(4, 4);
            textField.Name = "textField";
            textField.Size = new System.Drawing.Size(100, 20);
            textField.TabIndex = 0;
            // 
            // captionLabel
            // 
            captionLabel.AutoSize = true;
            captionLabel.Location = new System.Drawing.Point(110, 7);
            captionLabel.Name = "captionLabel";
            captionLabel.Size = new System.Drawing.Size(35, 13);
            captionLabel.TabIndex = 1;
            captionLabel.Text = "label1";
            // 
            // LabeledTextInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(captionLabel);
            this.Controls.Add(textField);
            this.Name = "LabeledTextInput";
            this.Size = new System.Drawing.Size(150, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
