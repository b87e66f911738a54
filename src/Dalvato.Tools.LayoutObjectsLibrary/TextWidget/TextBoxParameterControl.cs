/*
 * WinForms control that shows one multiline TextBox docked over its whole area, with its state
 * kept in a TextBoxParameterData object. Each PropertyChanged raised by that object goes to
 * RefreshData, which copies the named property onto the panel or the inner box and then calls
 * RefreshThis. The Set... methods move values between a control, its Attributes and the XML
 * records: from the live control into Attributes, from Attributes into a
 * TextBoxDataBaseSerializable and back, and from a PictureLabelAggregateControl's label. Drag
 * events pass a dragged string to the base class's formatting and undo the drag styling on drop or
 * leave.
 */
using Font = System.Drawing.Font;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    public class TextBoxParameterControl : BoxControlBase
    {
        #region Fields
        private TextBox tbxLabel;
        private TextBoxParameterData _textBoxParameterData;
        #endregion

        #region Proprietà
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBoxParameterData Attributes
        {
            get
            {
                return _textBoxParameterData;
            }
            set
            {
                // A null assignment is ignored and the current data object stays attached.
                if (value != null)
                {
                    // Unhooks the old object first, so it no longer drives this control.
                    _textBoxParameterData.PropertyChanged -= TextBoxParameterData_PropertyChanged;
                    _textBoxParameterData = value;
                    _textBoxParameterData.PropertyChanged += TextBoxParameterData_PropertyChanged;
                    // An empty name matches no property branch, so only the final refresh runs.
                    RefreshData(string.Empty);
                }
            }
        }

        public TextBox TextBoxElem
        {
            get { return tbxLabel; }
            set { tbxLabel = value; }
        }
        #endregion
        #region Costruttori
        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxParameterControl"/> class.
        /// </summary>
        public TextBoxParameterControl()
        {
            InitializeComponent();

            // Lets BackColor take a colour with alpha, such as one coming from ContainerBackColor,
            // which WinForms otherwise rejects.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AllowDrop = true;
            tbxLabel.AllowDrop = true;
            // The inner box is docked to fill, so its size follows the panel on layout and not
            // these zeros.
            tbxLabel.Width = 0;
            tbxLabel.Height = 0;

            // Inizializzazione dei dati per la gestione dei property changed
            _textBoxParameterData = new TextBoxParameterData();
            // The subscription moves to any object assigned later through Attributes.
            _textBoxParameterData.PropertyChanged += TextBoxParameterData_PropertyChanged;
        }

        /// <summary>
        /// Builds the inner box with the panel's default 84x31 size and a 12-point font, and wires
        /// the drag handlers. SuspendLayout and ResumeLayout batch the layout until all settings
        /// are in place.
        /// </summary>
        private void InitializeComponent()
        {
            tbxLabel = new TextBox();
            SuspendLayout();
            // 
            // tbxLabel
            // 
            tbxLabel.BorderStyle = BorderStyle.FixedSingle;
            tbxLabel.Dock = DockStyle.Fill;
            tbxLabel.Location = new Point(0, 0);
            tbxLabel.Margin = new Padding(0);
            tbxLabel.Multiline = true;
            tbxLabel.Name = "tbxLabel";
            tbxLabel.Size = new Size(84, 31);
            tbxLabel.TabIndex = 0;
            // Panel
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(tbxLabel);
            Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, (((byte)(0))));
            Margin = new Padding(0);
            Name = "TextBoxParameterControl";
            Size = new Size(84, 31);

            QueryContinueDrag += new QueryContinueDragEventHandler(TextBoxParameterControl_QueryContinueDrag);
            DragOver += new DragEventHandler(TextBoxParameterControl_DragOver);
            DragDrop += new DragEventHandler(TextBoxParameterControl_DragDrop);
            DragLeave += new EventHandler(TextBoxParameterControl_DragLeave);
            GiveFeedback += new GiveFeedbackEventHandler(TextBoxParameterControl_GiveFeedback);
            DragEnter += new DragEventHandler(TextBoxParameterControl_DragEnter);

            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Metodi
        /// <summary>
        /// Gestisce l'evento scatenato dalle property modificate in Attributes (TextBoxParameterData)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxParameterData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the changed name unchanged, so every edit to Attributes passes through
            // RefreshData.
            RefreshData(e.PropertyName);
        }
        /// <summary>
        /// Aggiorna le proprietà dell'oggetto in base al nome della property modificata (in Attributes)
        /// </summary>
        /// <param name="propertyChanged"></param>
        public override void RefreshData(string propertyChanged)
        {
            // propertyChanged must not be null, because Equals is called on it. Names are matched
            // exactly, only the first matching branch runs, and a name that matches none still
            // reaches RefreshThis.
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
                // The inner box is docked, so once the panel is resized, its resulting size is
                // copied back into TextAreaSize to keep the data in step.
                Size = Attributes.ContainerSize;
                Attributes.TextAreaSize = tbxLabel.Size;
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                // Width and height are applied together, for example 120 and 40 give a Size of
                // 120x40.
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
                _textBoxParameterData.TextContent = Attributes.TextContent;
            }
            else if (propertyChanged.Equals("TextContentAlign"))
            {
                tbxLabel.TextAlign = Attributes.TextContentAlign;
            }
            else if (propertyChanged.Equals("TextSize"))
            {
                // The text area size drives both the panel and the inner box, so the two stay the
                // same size.
                Attributes.ContainerSize = Attributes.TextAreaSize;
                tbxLabel.Size = Attributes.TextAreaSize;
            }
            else if (propertyChanged.Equals("TextDevice"))
            {
            }
            else if (propertyChanged.Equals("TextResource"))
            {
            }
            else if (propertyChanged.Equals("TextTooltip"))
            {
            }
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_PARAMETER_LABEL))
                { }

            // Every branch ends here, including the names that change nothing above.
            RefreshThis();
        }

        protected override void RefreshContainerSize()
        {
            var size = new Size(Attributes.ContainerAreaWidth, Attributes.ContainerAreaHeight);
            Size = size;
        }

        /// <summary>
        /// Acts on the control passed in, not on this instance. It reads that control's current
        /// look into its Attributes. ContainerAreaWidth and ContainerAreaHeight are taken from the
        /// same Size as ContainerSize. TextContent is forced to ResourceValue and the text
        /// background to Transparent, whatever the control shows.
        /// </summary>
        public void SetAttributesFromDesign(TextBoxParameterControl textBoxParameterControl)
        {
            textBoxParameterControl.Attributes.ContainerBackColor = textBoxParameterControl.BackColor;
            textBoxParameterControl.Attributes.ContainerLocation = textBoxParameterControl.Location;
            textBoxParameterControl.Attributes.ContainerSize = textBoxParameterControl.Size;
            textBoxParameterControl.Attributes.ContainerAreaWidth = textBoxParameterControl.Size.Width;
            textBoxParameterControl.Attributes.ContainerAreaHeight = textBoxParameterControl.Size.Height;
            textBoxParameterControl.Attributes.ContainerName = textBoxParameterControl.Name;

            textBoxParameterControl.Attributes.TextFont = textBoxParameterControl.TextBoxElem.Font;
            textBoxParameterControl.Attributes.TextColor = textBoxParameterControl.TextBoxElem.ForeColor;
            textBoxParameterControl.Attributes.TextContent = CaptionContent.ResourceValue;
            textBoxParameterControl.Attributes.TextAreaSize = textBoxParameterControl.TextBoxElem.Size;
            textBoxParameterControl.Attributes.TextBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// The label's text is stored three times, as Text, TextDevice and TextResource. The new
        /// size goes to TextAreaSize, not to the container size.
        /// </summary>
        public void SetAttributesFromAggregate(PictureLabelAggregateControl pictureLabelAggregateControl, Size newContainerSize)
        {
            Attributes.Text = pictureLabelAggregateControl.Label.Text;
            Attributes.TextDevice = pictureLabelAggregateControl.Label.Text; //dev
            Attributes.TextResource = pictureLabelAggregateControl.Label.Text; //res
            Attributes.TextContent = pictureLabelAggregateControl.Attributes.TextContent;

            Attributes.TextAreaSize = newContainerSize;
            Attributes.TextFont = pictureLabelAggregateControl.Label.Font;
            Attributes.TextColor = pictureLabelAggregateControl.Label.ForeColor;
        }

        /// <summary>
        /// The location stored is the inner box's position in the parent's coordinates, for example
        /// a panel at (100,50) with the box at (0,0) gives (100,50). Size and text come from the
        /// live TextBox and the rest from Attributes. LinkRef, TextBoxResource, CommandLabel and
        /// TexBoxPosition are not written and keep whatever the record already holds.
        /// </summary>
        public void SetSerializableFromAttributes(TextBoxDataBaseSerializable tbxSerialization, TextBoxParameterControl tbxControl)
        {
            tbxSerialization.TexBoxLocation = new Point(tbxControl.Location.X + tbxControl.TextBoxElem.Location.X, tbxControl.Location.Y + tbxControl.TextBoxElem.Location.Y);
            tbxSerialization.TexBoxSize = tbxControl.TextBoxElem.Size;
            tbxSerialization.TexBoxText = tbxControl.TextBoxElem.Text;

            tbxSerialization.TextBoxFont = tbxControl.Attributes.TextFont;
            tbxSerialization.TextBoxColor = tbxControl.Attributes.TextColor;
            tbxSerialization.TextBoxBackgroundColor = tbxControl.Attributes.TextBackgroundColor;
            tbxSerialization.TextBoxContent = tbxControl.Attributes.TextContent;
            tbxSerialization.TextBoxContentAlign = tbxControl.Attributes.TextContentAlign;
            tbxSerialization.TextTooltip = tbxControl.Attributes.TextTooltip;
            tbxSerialization.TextBoxDevice = tbxControl.Attributes.TextDevice;
            tbxSerialization.ParameterLabel = tbxControl.Attributes.TextParameter;
        }

        /// <summary>
        /// The inverse of SetSerializableFromAttributes, except that the location is not read.
        /// TexBoxSize becomes TextAreaSize.
        /// </summary>
        public void SetAttributesFromSerializable(TextBoxParameterControl tbxControl, TextBoxParameterDataSerializable tbxSerializationFromXml)
        {
            tbxControl.Attributes.TextAreaSize = tbxSerializationFromXml.TexBoxSize;
            tbxControl.Attributes.Text = tbxSerializationFromXml.TexBoxText;
            tbxControl.Attributes.TextFont = tbxSerializationFromXml.TextBoxFont;
            tbxControl.Attributes.TextColor = tbxSerializationFromXml.TextBoxColor;
            tbxControl.Attributes.TextBackgroundColor = tbxSerializationFromXml.TextBoxBackgroundColor;
            tbxControl.Attributes.TextContent = tbxSerializationFromXml.TextBoxContent;
            tbxControl.Attributes.TextContentAlign = tbxSerializationFromXml.TextBoxContentAlign;
            tbxControl.Attributes.TextTooltip = tbxSerializationFromXml.TextTooltip;
            tbxControl.Attributes.TextDevice = tbxSerializationFromXml.TextBoxDevice;
            tbxControl.Attributes.TextParameter = tbxSerializationFromXml.ParameterLabel;
        }

        /// <summary>
        /// Copies the shared fields into a new parameter record. LinkRef, TextBoxResource,
        /// CommandLabel and TexBoxPosition stay at their defaults. Font and colours go through the
        /// object properties, so their string forms follow them.
        /// </summary>
        public static TextBoxParameterDataSerializable ConvertSerializablesFormBaseData2ParameterData(TextBoxDataBaseSerializable dataBaseSerializable)
        {
            TextBoxParameterDataSerializable tbxParameterSerialization = new TextBoxParameterDataSerializable()
            {
                TexBoxLocation = dataBaseSerializable.TexBoxLocation,
                TexBoxSize = dataBaseSerializable.TexBoxSize,
                TexBoxText = dataBaseSerializable.TexBoxText,
                TextBoxFont = dataBaseSerializable.TextBoxFont,
                TextBoxColor = dataBaseSerializable.TextBoxColor,
                TextBoxBackgroundColor = dataBaseSerializable.TextBoxBackgroundColor,
                TextBoxContent = dataBaseSerializable.TextBoxContent,
                TextBoxContentAlign = dataBaseSerializable.TextBoxContentAlign,
                TextTooltip = dataBaseSerializable.TextTooltip,
                TextBoxDevice = dataBaseSerializable.TextBoxDevice,
                ParameterLabel = dataBaseSerializable.ParameterLabel
            };
            return tbxParameterSerialization;
        }

        /// <summary>
        /// Copies every public property of the Attributes runtime type by reflection. When
        /// evaluateOnlyVisible is true, only properties with Browsable true are copied. Reference
        /// values such as Font are assigned, so both controls end up holding the same object.
        /// </summary>
        public void CloneTextBoxParameterDataProperties(TextBoxParameterControl control, TextBoxParameterControl controlToDuplicate,bool evaluateOnlyVisible)
        {
            control.TextBoxElem.Text = controlToDuplicate.TextBoxElem.Text;

            // Attributes
            var propertyInfos = new List<PropertyInfo>(control.Attributes.GetType().GetProperties());
            foreach (PropertyInfo property in propertyInfos)
            {
                // Each property must declare BrowsableAttribute directly, because inherit is
                // false. Without it, index 0 throws.
                bool isBrowsable = ((BrowsableAttribute)property.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false)[0]).Browsable;
                if (!evaluateOnlyVisible || isBrowsable)
                {
                    object copyPropertyValue = property.GetValue(controlToDuplicate.Attributes, null);
                    // A property without a setter makes SetValue throw. TextPosition accepts the
                    // value but keeps Top.
                    property.SetValue(control.Attributes, copyPropertyValue, null);
                }
            }
        }
        #endregion
        #region funzioni Drag&Drop
        private void TextBoxParameterControl_DragEnter(object sender, DragEventArgs e)
        {
            CustomDragEnter(e);
        }

        private void TextBoxParameterControl_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Yields the dragged payload as a string, or null when there is none. Only a
                // non-null value is formatted into Attributes.
                string parameterValue = CustomDragOver<string>(e);

                if (parameterValue != null)
                {
                    GetFormattedTextFromDragSender(parameterValue, Attributes);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A drop and a leave both restore the styling that the drag changed.
        /// </summary>
        private void TextBoxParameterControl_DragDrop(object sender, DragEventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        private void TextBoxParameterControl_DragLeave(object sender, EventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        /// <summary>
        /// Left empty, so WinForms' default drag cursors and drag continuation apply.
        /// </summary>
        private void TextBoxParameterControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void TextBoxParameterControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }
        #endregion
    }
}
