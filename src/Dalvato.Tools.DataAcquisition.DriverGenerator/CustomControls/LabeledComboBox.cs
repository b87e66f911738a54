using System;
using System.Windows.Forms;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CustomControls
{
    public class LabeledComboBox : UserControl
    {
        #region Fields
        private ComboBox comboBox;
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
        public LabeledComboBox()
        {
            InitializeComponent();

            // The handler is attached after InitializeComponent, so setup of the designer controls
            // raises no ComboBoxChanged.
            comboBox.SelectedIndexChanged += new System.EventHandler(cb1_SelectedIndexChanged);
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
        /// Selected text of combo box.
        /// </summary>
        public string ComboBoxText
        {
            get
            {
                // SelectedText is the highlighted part of the editable text, not the selected
                // item's text, so after choosing from the list it may be empty; SelectedItem
                // gives the chosen value.
                return comboBox.GetItemText(comboBox.SelectedItem);
            }
        }

        /// <summary>
        /// The ComboBox component of this control.
        /// </summary>
        public ComboBox ComboBox
        {
            // Exposes the inner control so callers can set properties not wrapped here; changes
            // made through it bypass nothing, as the event is wired to this same instance.
            get
            {
                return comboBox;
            }
        }

        /// <summary>
        /// Collection holding combo box items.
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            get
            {
                return comboBox.Items;
            }
        }

        /// <summary>
        /// Selected item of the combo box.
        /// </summary>
        public Object SelectedItem
        {
            get
            {
                return comboBox.SelectedItem;
            }
            set
            {
                // Setting a value not in Items leaves the selection unchanged; a real change
                // raises ComboBoxChanged through SelectedIndexChanged.
                comboBox.SelectedItem = value;
            }
        }
        #endregion

        #region Public events

        /// <summary>
        /// EventHandler accessible to client code for indicating when
        /// combo box gets changed.
        /// </summary>
        public event EventHandler<EventArgs<String>> ComboBoxChanged;
        #endregion

        #region Private methods

        /// <summary>
        /// EventHandler method for combo box on form.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void cb1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnComboBoxChanged();
        }

        /// <summary>
        /// Helper method to emit event.
        /// </summary>
        private void OnComboBoxChanged()
        {
            if (ComboBoxChanged != null)
            {
                // Fires for both user choices and selections set in code, since
                // SelectedIndexChanged does not tell them apart.
                ComboBoxChanged(this, new EventArgs<String>(ComboBoxText));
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
            comboBox = new ComboBox();
            captionLabel = new Label();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            comboBox.FormattingEnabled = true;
            comboBox.Location = new System.Drawing.Point(4, 4);
            comboBox.Name = "comboBox";
            comboBox.Size = new System.Drawing.Size(121, 21);
            comboBox.TabIndex = 0;
            // 
            // captionLabel
            // 
            captionLabel.AutoSize = true;
            captionLabel.Location = new System.Drawing.Point(131, 7);
            captionLabel.Name = "captionLabel";
            captionLabel.Size = new System.Drawing.Size(35, 13);
            captionLabel.TabIndex = 1;
            captionLabel.Text = "label1";
            // 
            // LabeledComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(captionLabel);
            this.Controls.Add(comboBox);
            this.Name = "LabeledComboBox";
            this.Size = new System.Drawing.Size(172, 31);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
