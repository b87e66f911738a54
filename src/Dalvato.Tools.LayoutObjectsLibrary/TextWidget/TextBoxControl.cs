/*
 * Shows a TextBoxData object as a WinForms widget: a container from BoxControlBase hosting one
 * multiline TextBox docked to fill it. TextBoxData is held in Attributes, and the control handles
 * its PropertyChanged events by passing the changed property's name to RefreshData. RefreshData
 * copies that value onto the container or the inner box and then calls RefreshThis. Helper methods
 * fill Attributes from the designer's current state or from a PictureLabelAggregateControl. Others
 * convert Attributes to and from TextBoxDataBaseSerializable, or copy one control's Attributes
 * into another's by reflection. The drag handlers pass a dragged string to base class helpers,
 * which write it into Attributes.
 */
using Font = System.Drawing.Font;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.ImageTextAggregation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    /// <summary>
    /// Widget that shows plain text. It follows the same Attributes and RefreshData pattern as
    /// TextBoxParameterControl, but uses TextBoxData.
    /// </summary>
    public class TextBoxControl : BoxControlBase
    {
        #region Fields
        /// <summary>
        /// The same TextBox is reached through TextBoxElem. Replacing it there changes only this
        /// field: this code does not add the new box to Controls.
        /// </summary>
        public TextBox tbxLabel;
        /// <summary>
        /// Assigning this public field directly skips the subscription made in the Attributes
        /// setter, so changes to the new object would not reach RefreshData.
        /// </summary>
        public TextBoxData _textBoxData;
        #endregion

        #region Proprietà
        /// <summary>
        /// Content serialization makes the designer write the members of TextBoxData rather than a
        /// reference to it.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBoxData Attributes
        {
            get
            {
                return _textBoxData;
            }
            set
            {
                // A null assignment is ignored, so Attributes never becomes null through this
                // setter.
                if (value != null)
                {
                    // The old object is unsubscribed first, so its later changes stop refreshing
                    // this control and the handler is not attached twice.
                    if (_textBoxData != null)
                        _textBoxData.PropertyChanged -= TextBoxData_PropertyChanged;
                    _textBoxData = value;
                    _textBoxData.PropertyChanged += TextBoxData_PropertyChanged;
                    // RefreshData calls Equals on its argument, so passing null here throws.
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
        /// Initializes a new instance of the <see cref="TextBoxControl"/> class.
        /// </summary>
        public TextBoxControl()
        {
            // InitializeComponent must run first, because the lines below use tbxLabel, which it
            // creates.
            InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AllowDrop = true;
            tbxLabel.AllowDrop = true;
            tbxLabel.Width = 0;
            tbxLabel.Height = 0;

            // Inizializzazione dei dati per la gestione dei property changed
            _textBoxData = new TextBoxData();
            // An object assigned later through Attributes is subscribed in its setter.
            _textBoxData.PropertyChanged += TextBoxData_PropertyChanged;
        }

        /// <summary>
        /// The container and the inner box both start at 84x31. The drag handlers are wired here,
        /// so they are active on every instance.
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
            Name = "TextBoxControl";
            Size = new Size(84, 31);

            QueryContinueDrag += new QueryContinueDragEventHandler(TextBoxControl_QueryContinueDrag);
            DragOver += new DragEventHandler(TextBoxControl_DragOver);
            DragDrop += new DragEventHandler(TextBoxControl_DragDrop);
            DragLeave += new EventHandler(TextBoxControl_DragLeave);
            GiveFeedback += new GiveFeedbackEventHandler(TextBoxControl_GiveFeedback);
            DragEnter += new DragEventHandler(TextBoxControl_DragEnter);

            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Metodi
        /// <summary>
        /// Gestisce l'evento scatenato dalle property modificate in Attributes (TextBoxData)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the name of the changed TextBoxData property so that only the matching
            // branch of RefreshData runs.
            RefreshData(e.PropertyName);
        }
        /// <summary>
        /// Aggiorna le proprietà dell'oggetto in base al nome della property modificata (in Attributes)
        /// </summary>
        /// <param name="propertyChanged"></param>
        public override void RefreshData(string propertyChanged)
        {
            // Matching is by literal property name, so renaming a property in TextBoxData silently
            // stops its refresh.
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
                // For example, a ContainerSize of 200x50 resizes the container. The docked box
                // then takes the container's client area, and that size is what lands in
                // TextAreaSize.
                Size = Attributes.ContainerSize;
                // The inner box fills the container, so its size after the resize is written back
                // to keep TextAreaSize in step.
                Attributes.TextAreaSize = tbxLabel.Size;
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                // RefreshContainerSize reads both stored values, so a width of 120 with a stored
                // height of 31 gives a container of 120x31.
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
                _textBoxData.TextContent = Attributes.TextContent;
            }
            else if (propertyChanged.Equals("TextContentAlign"))
            {
                tbxLabel.TextAlign = Attributes.TextContentAlign;
            }
            else if (propertyChanged.Equals("TextSize"))
            {
                // Setting ContainerSize raises its own change, which then copies the docked box
                // size back into TextAreaSize.
                Attributes.ContainerSize = Attributes.TextAreaSize;
                // Once ContainerSize has been handled, the inner box is also sized directly to
                // TextAreaSize.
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

            // RefreshThis also runs for the empty name passed by the Attributes setter and for
            // names whose branch is empty.
            RefreshThis();
        }

        protected override void RefreshContainerSize()
        {
            // Builds the size only from the two stored area values. The current Size of the
            // control is not consulted.
            var size = new Size(Attributes.ContainerAreaWidth, Attributes.ContainerAreaHeight);
            Size = size;
        }

        /// <summary>
        /// Works on the control passed in, which need not be this instance. It writes the current
        /// BackColor, Location, Size, Name and inner box state into that control's Attributes.
        /// </summary>
        public void SetAttributesFromDesign(TextBoxControl textBoxControl)
        {
            textBoxControl.Attributes.ContainerBackColor = textBoxControl.BackColor;
            textBoxControl.Attributes.ContainerLocation = textBoxControl.Location;
            textBoxControl.Attributes.ContainerSize = textBoxControl.Size;
            // Both dimensions are taken from the same Size, so they match ContainerSize at this
            // point.
            textBoxControl.Attributes.ContainerAreaWidth = textBoxControl.Size.Width;
            textBoxControl.Attributes.ContainerAreaHeight = textBoxControl.Size.Height;
            textBoxControl.Attributes.ContainerName = textBoxControl.Name;

            textBoxControl.Attributes.TextFont = textBoxControl.TextBoxElem.Font;
            textBoxControl.Attributes.TextColor = textBoxControl.TextBoxElem.ForeColor;
            // Unlike the parameter widget, this one always starts with Text content.
            textBoxControl.Attributes.TextContent = CaptionContent.PlainText;
            textBoxControl.Attributes.TextAreaSize = textBoxControl.TextBoxElem.Size;
            textBoxControl.Attributes.TextBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Fills this control's Attributes from the aggregate's label and data. The text area takes
        /// the caller's newContainerSize, not the label's size.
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
        /// Fills the given serializable from the given control. Text and size are read from the
        /// inner box as it is displayed, while the rest comes from Attributes.
        /// </summary>
        public void SetSerializableFromAttributes(TextBoxDataBaseSerializable tbxSerialization, TextBoxControl tbxControl)
        {
            // The stored location is absolute: the container position plus the offset of the inner
            // box.
            tbxSerialization.TexBoxLocation = new Point(tbxControl.Location.X + tbxControl.TextBoxElem.Location.X, tbxControl.Location.Y + tbxControl.TextBoxElem.Location.Y);
            tbxSerialization.TexBoxSize = tbxControl.TextBoxElem.Size;
            // The saved text is whatever the box shows, which can differ from Attributes.Text if
            // the box was edited directly.
            tbxSerialization.TexBoxText = tbxControl.TextBoxElem.Text;

            tbxSerialization.TextBoxFont = tbxControl.Attributes.TextFont;
            tbxSerialization.TextBoxColor = tbxControl.Attributes.TextColor;
            tbxSerialization.TextBoxBackgroundColor = tbxControl.Attributes.TextBackgroundColor;
            tbxSerialization.TextBoxContent = tbxControl.Attributes.TextContent;
            tbxSerialization.TextBoxContentAlign = tbxControl.Attributes.TextContentAlign;
            tbxSerialization.TextTooltip = tbxControl.Attributes.TextTooltip;
            tbxSerialization.TextBoxDevice = tbxControl.Attributes.TextDevice;
            // This widget writes resource and link rather than the parameter label.
            tbxSerialization.TextBoxResource = tbxControl.Attributes.TextResource;
            // ParameterLabel and CommandLabel are not set here.
            tbxSerialization.LinkRef = tbxControl.Attributes.LinkRef;
        }

        /// <summary>
        /// Restores the content fields from a loaded serializable. TexBoxLocation, ParameterLabel
        /// and CommandLabel are not read, and the container size is not set directly.
        /// </summary>
        public void SetAttributesFromSerializable(TextBoxControl tbxControl, TextBoxDataBaseSerializable tbxSerializationFromXml)
        {
            // The area size is restored before the other fields.
            tbxControl.Attributes.TextAreaSize = tbxSerializationFromXml.TexBoxSize;
            tbxControl.Attributes.Text = tbxSerializationFromXml.TexBoxText;
            tbxControl.Attributes.TextFont = tbxSerializationFromXml.TextBoxFont;
            tbxControl.Attributes.TextColor = tbxSerializationFromXml.TextBoxColor;
            tbxControl.Attributes.TextBackgroundColor = tbxSerializationFromXml.TextBoxBackgroundColor;
            tbxControl.Attributes.TextContent = tbxSerializationFromXml.TextBoxContent;
            tbxControl.Attributes.TextContentAlign = tbxSerializationFromXml.TextBoxContentAlign;
            tbxControl.Attributes.TextTooltip = tbxSerializationFromXml.TextTooltip;
            tbxControl.Attributes.TextDevice = tbxSerializationFromXml.TextBoxDevice;
            tbxControl.Attributes.TextResource = tbxSerializationFromXml.TextBoxResource;
            tbxControl.Attributes.LinkRef = tbxSerializationFromXml.LinkRef;
        }

        /// <summary>
        /// With evaluateOnlyVisible set to false, hidden members such as TextCommand and
        /// TextParameter are copied as well.
        /// </summary>
        public void CloneTextBoxDataProperties(TextBoxControl control, TextBoxControl controlToDuplicate,bool evaluateOnlyVisible)
        {
            // The displayed text is copied into the inner box directly, separately from
            // Attributes.Text.
            control.TextBoxElem.Text = controlToDuplicate.TextBoxElem.Text;

            // Attributes
            var propertyInfos = new List<PropertyInfo>(control.Attributes.GetType().GetProperties());
            // GetProperties returns the public instance properties, including those inherited from
            // TextBoxDataBase.
            foreach (PropertyInfo property in propertyInfos)
            {
                // Assumes every property carries an explicit Browsable attribute, or the [0] index
                // throws.
                bool isBrowsable = ((BrowsableAttribute)property.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false)[0]).Browsable;
                if (!evaluateOnlyVisible || isBrowsable)
                {
                    object copyPropertyValue = property.GetValue(controlToDuplicate.Attributes, null);
                    // Each value goes through the property's own setter, so TextPosition keeps its
                    // fixed value whatever the source holds.
                    property.SetValue(control.Attributes, copyPropertyValue, null);
                }
            }
        }
        #endregion
        #region funzioni Drag&Drop
        private void TextBoxControl_DragEnter(object sender, DragEventArgs e)
        {
            // Drag-enter handling is left entirely to the base class.
            CustomDragEnter(e);
        }

        private void TextBoxControl_DragOver(object sender, DragEventArgs e)
        {
            // Exceptions are swallowed so that a failed drag-over never reaches the designer.
            try
            {
                // The base helper returns the dragged payload as a string, or null when there is
                // none.
                string parameterValue = CustomDragOver<string>(e);

                if (parameterValue != null)
                {
                    // The base helper formats the dragged value and writes the result into
                    // Attributes.
                    GetFormattedTextFromDragSender(parameterValue, Attributes);
                }
            }
            catch (Exception)
            {
            }
        }

        private void TextBoxControl_DragDrop(object sender, DragEventArgs e)
        {
            // A completed drop and a drag that leaves the control both restore the look that the
            // drag changed.
            UndoDragAndDropStyleChanges();
        }

        private void TextBoxControl_DragLeave(object sender, EventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        /// <summary>
        /// Empty, so the default drag feedback is used.
        /// </summary>
        private void TextBoxControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        /// <summary>
        /// Empty, so the drag continues or ends by the default rules.
        /// </summary>
        private void TextBoxControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }
        #endregion
    }
}
