using System;
using System.Windows.Forms;


namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CustomControls
{
    /// <summary>
    /// List box allowing for dynamic alteration of the list components.
    /// </summary>
    public class DynamicList : UserControl
    {
        #region Fields
        /// <summary>
        /// Flag that tells if list editing is enabled.
        /// </summary>
        private bool editingEnabled;
        private CheckBox editingCheckBox;
        private Button deleteButton;
        private Button addButton;
        private TextBox valueTextBox;
        private ListBox itemsListBox;
        private Label nameLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DynamicList()
        {
            InitializeComponent();
            // editingEnabled is still false here, so every new list starts read-only with the
            // Editing box unchecked, and the setter brings the child controls into line with that
            // state.
            EnableEditing = editingEnabled;
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="items">The items to initialize the dynamic list with.</param>
        public DynamicList(String[] items)
            : this()
        {
            // The default constructor leaves the list empty, so this clear only matters if
            // InitializeComponent ever adds design-time items; a null array leaves the list empty
            // rather than throwing.
            itemsListBox.Items.Clear();
            if (items != null)
            {
                UpdateList(items);
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Allows for updating the list items.
        /// </summary>
        /// <param name="items">The new list to display.</param>
        public void UpdateList(String[] items)
        {
            // Replaces the whole contents rather than merging; a null array throws here, unlike
            // the constructor, which checks for it first.
            itemsListBox.Items.Clear();
            // Duplicates in the input are kept, although add_Click refuses them, so a list loaded
            // this way can hold repeated values.
            foreach (String s in items)
            {
                int unused = itemsListBox.Items.Add(s);
            }
        }

        /// <summary>
        /// Returns a list of strings from all items in displayed list.
        /// </summary>
        /// <returns></returns>
        public String[] GetList()
        {
            String[] strings = new String[itemsListBox.Items.Count];
            var i = 0;
            // The cast is to String, so an item of any other type, added through code that reaches
            // the ListBox directly, would throw InvalidCastException.
            foreach (String string_value in itemsListBox.Items)
            {
                // The array is sized from Count, and the list cannot change while this runs on the
                // UI thread, so i never passes the end; an empty list gives an empty array, not
                // null.
                strings[i++] = string_value;
            }
            return strings;
        }

        #endregion

        #region Public properties
        /// <summary>
        /// The header text of the displayed list.
        /// </summary>
        public String NameLabel
        {
            get
            {
                return nameLabel.Text;
            }
            set
            {
                nameLabel.Text = value;
            }
        }

        /// <summary>
        /// Flag that enables user to edit the displayed list.
        /// </summary>
        public bool EnableEditing
        {
            get
            {
                return editingEnabled;
            }
            set
            {
                // Setting Checked raises CheckedChanged, which calls this setter again; the second
                // pass sees the same value, so Checked does not change again and the recursion
                // stops there.
                editingEnabled = value;
                editingCheckBox.Checked = value;
                // The ListBox itself is disabled too, so while editing is off the user cannot even
                // select an item.
                itemsListBox.Enabled = value;
                valueTextBox.Enabled = value;
                addButton.Enabled = value;
                deleteButton.Enabled = value;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// EventHandler method for add button on form.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Arguments.</param>
        private void add_Click(object sender, EventArgs e)
        {
            String value = valueTextBox.Text;
            // Matching is exact and case-sensitive, so "Abc" and "abc" are both accepted; an empty
            // text box or the placeholder text is added like any other value.
            if (!itemsListBox.Items.Contains(value))
            {
                int unused = itemsListBox.Items.Add(value);
            }
        }

        /// <summary>
        /// EventHandler method for delete button on form.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Arguments.</param>
        private void del_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, which the null check turns into a
            // no-op.
            var value = (String)itemsListBox.SelectedItem;
            if (value != null && itemsListBox.Items.Contains(value))
            {
                itemsListBox.Items.Remove(value);
            }
        }

        /// <summary>
        /// EventHandler method for checkbox on form.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Arguments.</param>
        private void cb_CheckedChanged(object sender, EventArgs e)
        {
            // Lets the check box drive the same setter that client code uses, so both paths leave
            // the controls in the same state.
            EnableEditing = editingCheckBox.Checked;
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
            editingCheckBox = new CheckBox();
            deleteButton = new Button();
            addButton = new Button();
            valueTextBox = new TextBox();
            itemsListBox = new ListBox();
            nameLabel = new Label();
            this.SuspendLayout();
            // 
            // editingCheckBox
            // 
            editingCheckBox.AutoSize = true;
            editingCheckBox.Location = new System.Drawing.Point(3, 159);
            editingCheckBox.Name = "editingCheckBox";
            editingCheckBox.Size = new System.Drawing.Size(58, 17);
            editingCheckBox.TabIndex = 25;
            editingCheckBox.Text = "Editing";
            editingCheckBox.UseVisualStyleBackColor = true;
            editingCheckBox.CheckedChanged += new System.EventHandler(cb_CheckedChanged);
            // 
            // deleteButton
            // 
            deleteButton.Location = new System.Drawing.Point(52, 130);
            deleteButton.Name = "deleteButton";
            deleteButton.Size = new System.Drawing.Size(40, 23);
            deleteButton.TabIndex = 24;
            deleteButton.Text = "Del";
            deleteButton.UseVisualStyleBackColor = true;
            deleteButton.Click += new System.EventHandler(del_Click);
            // 
            // addButton
            // 
            addButton.Location = new System.Drawing.Point(3, 130);
            addButton.Name = "addButton";
            addButton.Size = new System.Drawing.Size(43, 23);
            addButton.TabIndex = 23;
            addButton.Text = "Add";
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += new System.EventHandler(add_Click);
            // 
            // valueTextBox
            // 
            valueTextBox.Location = new System.Drawing.Point(3, 104);
            valueTextBox.Name = "valueTextBox";
            valueTextBox.Size = new System.Drawing.Size(89, 20);
            valueTextBox.TabIndex = 22;
            valueTextBox.Text = "Type value here...";
            // 
            // itemsListBox
            // 
            itemsListBox.FormattingEnabled = true;
            itemsListBox.Location = new System.Drawing.Point(3, 16);
            itemsListBox.Name = "itemsListBox";
            itemsListBox.Size = new System.Drawing.Size(89, 82);
            itemsListBox.TabIndex = 21;
            // 
            // nameLabel
            // 
            nameLabel.Dock = DockStyle.Top;
            nameLabel.Location = new System.Drawing.Point(0, 0);
            nameLabel.Name = "NameLabel";
            nameLabel.Size = new System.Drawing.Size(97, 13);
            nameLabel.TabIndex = 26;
            nameLabel.Text = "NameLabel";
            nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DynamicList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(nameLabel);
            this.Controls.Add(editingCheckBox);
            this.Controls.Add(deleteButton);
            this.Controls.Add(addButton);
            this.Controls.Add(valueTextBox);
            this.Controls.Add(itemsListBox);
            this.Name = "DynamicList";
            this.Size = new System.Drawing.Size(97, 181);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
