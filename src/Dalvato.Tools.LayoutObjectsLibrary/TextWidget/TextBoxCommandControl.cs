/*
 * Implements a box control that shows one text box for a command dropped onto it. Its state lives
 * in a TextBoxCommandData object: each PropertyChanged event from that object is routed to
 * RefreshData, which copies the named value onto the control or text box and then repaints. Text
 * dragged over the control is parsed by the base class into those same attributes, so a drop shows
 * up through the property-change path. Further methods copy values between the control, its
 * attributes, serializable forms and other controls.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation;

    public class TextBoxCommandControl : BoxControlBase
    {

        #region Constants and Fields
        private TextBox tbxLabel;

        /// <summary>
        /// Created in the constructor and replaced only with non-null values, so RefreshData can
        /// use Attributes without a null check.
        /// </summary>
        private TextBoxCommandData _textBoxCommandData;
        #endregion

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBoxCommandData Attributes
        {
            get
            {
                return _textBoxCommandData;
            }
            set
            {
                // A null assignment is ignored, so Attributes is never null after construction;
                // RefreshData(string.Empty) runs after a new value is set.
                if (value != null)
                {
                    // Unhooking before the swap stops the old data object from still driving this
                    // control.
                    _textBoxCommandData.PropertyChanged -= TextBoxCommandData_PropertyChanged;
                    _textBoxCommandData = value;
                    _textBoxCommandData.PropertyChanged += TextBoxCommandData_PropertyChanged;
                    RefreshData(string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TextBox.
        /// </summary>
        /// <value>
        /// The TextBox.
        /// </value>
        public TextBox TextBoxElem
        {
            get
            {
                return tbxLabel;
            }
            set
            {
                tbxLabel = value;
            }
        }



        #region Constructors and Initializer

        public TextBoxCommandControl()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AllowDrop = true;
            // Both the control and its inner text box accept drops, so a drag over the text area
            // is handled as well.
            tbxLabel.AllowDrop = true;

            tbxLabel.Width = 0;
            tbxLabel.Height = 0;

            // The data object is created after InitializeComponent, so tbxLabel exists before any
            // PropertyChanged can reach RefreshData.
            _textBoxCommandData = new TextBoxCommandData();
            _textBoxCommandData.PropertyChanged += TextBoxCommandData_PropertyChanged;
        }

        /// <summary>
        /// The text box fills the whole control, and the drag events are wired to this control so
        /// the base-class drag logic runs.
        /// </summary>
        private void InitializeComponent()
        {

            tbxLabel = new TextBox();
            SuspendLayout();

            tbxLabel.BorderStyle = BorderStyle.FixedSingle;
            tbxLabel.Dock = DockStyle.Fill;
            tbxLabel.Location = new Point(0, 0);
            tbxLabel.Margin = new Padding(0, 0, 0, 0);
            tbxLabel.Multiline = true;
            tbxLabel.Name = "tbxLabel";
            tbxLabel.Size = new Size(84, 31);
            tbxLabel.TabIndex = 0;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(tbxLabel);
            Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(0, 0, 0, 0);
            Name = "TextBoxCommandControl";
            Size = new Size(84, 31);

            QueryContinueDrag += TextBoxCommandControl_QueryContinueDrag;
            DragOver += TextBoxCommandControl_DragOver;
            DragDrop += TextBoxCommandControl_DragDrop;
            DragLeave += TextBoxControl_DragLeave;
            GiveFeedback += TextBoxCommandControl_GiveFeedback;
            DragEnter += TextBoxCommandControl_DragEnter;

            ResumeLayout(false);
            PerformLayout();
        }

        private void TextBoxCommandData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshData(e.PropertyName);
        }
        #endregion

        #region Implementation of ILayoutObject

        /// <summary>
        /// Dispatches on the property name; names that match no branch, such as the empty string
        /// passed by the Attributes setter, only trigger the repaint. The name must not be null,
        /// since Equals is called on it.
        /// </summary>
        public override void RefreshData(string propertyChanged)
        {
            if (propertyChanged.Equals("ContainerBackColor"))
            {
                BackColor = Attributes.ContainerBackColor;
            }
            else if (propertyChanged.Equals("ContainerLocation"))
            {
                Location = Attributes.ContainerLocation;
            }
            else if (propertyChanged.Equals("ContainerSize"))
            {
                Size = Attributes.ContainerSize;
                // After resizing the container, the text area size recorded in the attributes is
                // read back from the text box.
                Attributes.TextAreaSize = tbxLabel.Size;
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                // Width and height changes both rebuild the whole size from the two attribute
                // values.
                RefreshContainerSize();
            }
            else if (propertyChanged.Equals("ContainerAreaHeight"))
            {
                RefreshContainerSize();
            }
            else if (propertyChanged.Equals("ContainerName"))
            {
                Name = Attributes.ContainerName;
            }
            else if (propertyChanged.Equals("Text"))
            {
                tbxLabel.Text = Attributes.Text;
            }
            else if (propertyChanged.Equals("TextFont"))
            {
                tbxLabel.Font = Attributes.TextFont;
            }
            else if (propertyChanged.Equals("TextColor"))
            {
                tbxLabel.ForeColor = Attributes.TextColor;
            }
            else if (propertyChanged.Equals("TextBackgroundColor"))
            {
                SetTextBoxBackgroundColor(tbxLabel, Attributes.TextBackgroundColor);
            }
            else if (propertyChanged.Equals("TextContentType"))
            {
                _textBoxCommandData.TextContent = Attributes.TextContent;
            }
            else if (propertyChanged.Equals("TextContentAlign"))
            {
                tbxLabel.TextAlign = Attributes.TextContentAlign;
            }
            else if (propertyChanged.Equals("TextSize"))
            {
                // A text size change resizes the container to the text area first and then the
                // text box itself.
                Attributes.ContainerSize = Attributes.TextAreaSize;
                tbxLabel.Size = Attributes.TextAreaSize;
            }

            // Every update ends with a focus and synchronous repaint, whichever branch ran.
            RefreshThis();
        }

        protected override void RefreshContainerSize()
        {
            var newContainerSize = new Size(Attributes.ContainerAreaWidth, Attributes.ContainerAreaHeight);
            Size = newContainerSize;
        }

        /// <summary>
        /// Works on the control passed in, not on this instance, copying its current design state
        /// into its Attributes; the text background is always set to Transparent.
        /// </summary>
        public void SetAttributesFromDesign(TextBoxCommandControl textBoxCommandControl)
        {
            // Container
            textBoxCommandControl.Attributes.ContainerBackColor = textBoxCommandControl.BackColor;
            textBoxCommandControl.Attributes.ContainerLocation = textBoxCommandControl.Location;
            textBoxCommandControl.Attributes.ContainerSize = textBoxCommandControl.Size;
            textBoxCommandControl.Attributes.ContainerAreaWidth = textBoxCommandControl.Size.Width;
            textBoxCommandControl.Attributes.ContainerAreaHeight = textBoxCommandControl.Size.Height;
            textBoxCommandControl.Attributes.ContainerName = textBoxCommandControl.Name;
            // TextBox
            textBoxCommandControl.Attributes.TextFont = textBoxCommandControl.TextBoxElem.Font;
            textBoxCommandControl.Attributes.TextColor = textBoxCommandControl.TextBoxElem.ForeColor;
            textBoxCommandControl.Attributes.TextAreaSize = textBoxCommandControl.TextBoxElem.Size;
            textBoxCommandControl.Attributes.TextBackgroundColor = Color.Transparent;
        }

        public void SetAttributesFromAggregate(PictureLabelAggregateControl pictureLabelAggregateControl, Size newContainerSize)
        {
            Attributes.Text = pictureLabelAggregateControl.Label.Text;
            // The label text fills Text, TextDevice and TextResource alike.
            Attributes.TextDevice = pictureLabelAggregateControl.Label.Text;
            Attributes.TextResource = pictureLabelAggregateControl.Label.Text;
            Attributes.TextAreaSize = newContainerSize;
            Attributes.TextFont = pictureLabelAggregateControl.Label.Font;
            Attributes.TextColor = pictureLabelAggregateControl.Label.ForeColor;
        }

        public void SetSerializableFromAttributes(TextBoxDataBaseSerializable tbxSerialization, TextBoxCommandControl tbxCommandControl)
        {
            // The saved location is the control's location plus the text box offset inside it; a
            // control at (10, 20) with the text box at (2, 3) gives (12, 23).
            tbxSerialization.TexBoxLocation = new Point(tbxCommandControl.Location.X + tbxCommandControl.TextBoxElem.Location.X,
                                                        tbxCommandControl.Location.Y + tbxCommandControl.TextBoxElem.Location.Y);
            tbxSerialization.TexBoxSize = tbxCommandControl.TextBoxElem.Size;
            tbxSerialization.TexBoxText = tbxCommandControl.TextBoxElem.Text;
            tbxSerialization.TextBoxFont = tbxCommandControl.Attributes.TextFont;
            tbxSerialization.TextBoxColor = tbxCommandControl.Attributes.TextColor;
            tbxSerialization.TextBoxBackgroundColor = tbxCommandControl.Attributes.TextBackgroundColor;
            tbxSerialization.TextBoxContentAlign = tbxCommandControl.Attributes.TextContentAlign;
            tbxSerialization.TextTooltip = tbxCommandControl.Attributes.TextTooltip;
            tbxSerialization.TextBoxDevice = tbxCommandControl.Attributes.TextDevice;
            tbxSerialization.CommandLabel = tbxCommandControl.Attributes.TextCommand;
        }

        /// <summary>
        /// Copies only the text-related values; the location and content type stored in the
        /// serializable are not applied here.
        /// </summary>
        public void SetAttributesFromSerializable(TextBoxCommandControl tbxControl, TextBoxCommandDataSerializable tbxSerializationFromXml)
        {
            tbxControl.Attributes.TextAreaSize = tbxSerializationFromXml.TexBoxSize;
            tbxControl.Attributes.Text = tbxSerializationFromXml.TexBoxText;
            tbxControl.Attributes.TextFont = tbxSerializationFromXml.TextBoxFont;
            tbxControl.Attributes.TextColor = tbxSerializationFromXml.TextBoxColor;
            tbxControl.Attributes.TextBackgroundColor = tbxSerializationFromXml.TextBoxBackgroundColor;
            tbxControl.Attributes.TextContentAlign = tbxSerializationFromXml.TextBoxContentAlign;
            tbxControl.Attributes.TextTooltip = tbxSerializationFromXml.TextTooltip;
            tbxControl.Attributes.TextDevice = tbxSerializationFromXml.TextBoxDevice;
            tbxControl.Attributes.TextCommand = tbxSerializationFromXml.CommandLabel;
        }

        /// <summary>
        /// Builds a new command serializable whose fields are copied one by one from the base
        /// serializable.
        /// </summary>
        public static TextBoxCommandDataSerializable ConvertSerializablesFormBaseData2CommandData(TextBoxDataBaseSerializable dataBaseSerializable)
        {
            var commandDataSerializable = new TextBoxCommandDataSerializable();
            commandDataSerializable.TexBoxLocation = dataBaseSerializable.TexBoxLocation;
            commandDataSerializable.TexBoxSize = dataBaseSerializable.TexBoxSize;
            commandDataSerializable.TexBoxText = dataBaseSerializable.TexBoxText;
            commandDataSerializable.TextBoxFont = dataBaseSerializable.TextBoxFont;
            commandDataSerializable.TextBoxColor = dataBaseSerializable.TextBoxColor;
            commandDataSerializable.TextBoxBackgroundColor = dataBaseSerializable.TextBoxBackgroundColor;
            commandDataSerializable.TextBoxContent = dataBaseSerializable.TextBoxContent;
            commandDataSerializable.TextBoxContentAlign = dataBaseSerializable.TextBoxContentAlign;
            commandDataSerializable.TextTooltip = dataBaseSerializable.TextTooltip;
            commandDataSerializable.TextBoxDevice = dataBaseSerializable.TextBoxDevice;
            commandDataSerializable.CommandLabel = dataBaseSerializable.CommandLabel;
            return commandDataSerializable;
        }

        /// <summary>
        /// Copies the shown text, then every public property of the source Attributes by
        /// reflection. Each property must carry a Browsable attribute, since the first one found is
        /// read, and must be settable.
        /// </summary>
        public void CloneTextBoxCommandDataProperties(TextBoxCommandControl control, TextBoxCommandControl controlToDuplicate, bool evaluateOnlyVisible)
        {
            control.TextBoxElem.Text = controlToDuplicate.TextBoxElem.Text;

            //Copy the other properties
            var currentAttributesAsList = new System.Collections.Generic.List<PropertyInfo>(control.Attributes.GetType().GetProperties());

            foreach (PropertyInfo currentProperty in currentAttributesAsList)
            {
                // If the browsable flag of the property is not visible, we do skip it !
                bool bIsVisible = ((BrowsableAttribute)(currentProperty.GetCustomAttributes(typeof(BrowsableAttribute), false)[0])).Browsable;
                // With evaluateOnlyVisible false, properties hidden from the designer are copied
                // too.
                if (evaluateOnlyVisible && !bIsVisible)
                    continue;

                // copy the value of the current property from the content of the component to duplicate
                object currentValue = currentProperty.GetValue(controlToDuplicate.Attributes, null);
                currentProperty.SetValue(control.Attributes, currentValue, null);
            }
        }
        #endregion

        #region TextBoxCommandControl Event Handler
        private void TextBoxCommandControl_DragEnter(object sender, DragEventArgs e)
        {
            CustomDragEnter(e);
        }

        private void TextBoxCommandControl_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Returns text only on the event where a drop is triggered; it is parsed into
                // Attributes, and the resulting property changes update the text box.
                var dragOverText = CustomDragOver<string>(e);
                if (dragOverText != null)
                    GetFormattedTextFromDragSender(dragOverText, Attributes);
            }
            catch (Exception) { }
        }

        private void TextBoxCommandControl_DragDrop(object sender, DragEventArgs e)
        {
            // The payload was already applied during DragOver, so the drop itself only restores
            // the pre-drag style.
            UndoDragAndDropStyleChanges();
        }

        private void TextBoxControl_DragLeave(object sender, EventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        private void TextBoxCommandControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        { }

        private void TextBoxCommandControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        { }
        #endregion


    }
}
