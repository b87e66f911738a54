/*
 * A WinForms user control that shows a slider picture in a panel filling its centre and a text
 * label in one of four edge panels, kept in step with an AnalogResourceData object. Changes on the
 * data object arrive through PropertyChanged and go to RefreshData, which copies the one named
 * property onto the controls and then calls RefreshThis. Assigning a new Attributes object replays
 * a fixed list of property names through the same path. SetAttributesFromDesign,
 * SetSerializableFromAttributes and SetAttributesFromSerializable move state between the controls,
 * the data object and AnalogResourceDataSerializable for saving and loading.
 * CloneAnalogResourceProperties copies one instance into another by reflection. Drag events on
 * both the control and its picture pass dragged text, together with Attributes, to
 * GetFormattedTextFromDragSender.
 */
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget
{
    /// <summary>
    /// Unità che rappresenta l'elemento grafico analogico
    /// </summary>
    public class AnalogResource : BoxControlBase
    {
        #region Inizializzazione e Gestione delle Risorse

        #region Attributi

        /// <summary>
        /// Released in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container container;
        private PictureBox pbxPicture;
        private TextBox tbxLabel;
        /// <summary>
        /// Each edge panel has a centred slot for the label, and RefreshData moves tbxLabel into
        /// the one that matches TextPosition.
        /// </summary>
        private TableLayoutPanel tlpBottom;
        private TableLayoutPanel tlpLeft;
        private TableLayoutPanel tlpRight;
        private TableLayoutPanel tlpTop;
        private Panel pnlPicture;

        #endregion // Fine Attributi

        #endregion // Fine Inizializzazione e Gestione delle Risorse

        #region Implementazione Proprietà

        /// <summary>
        /// Created in the constructor and replaced only with non-null values by the setter, so
        /// Attributes never returns null.
        /// </summary>
        private AnalogResourceData _analogResourceData;

        /// <summary>
        /// Content serialization makes the designer write the data object's own properties rather
        /// than assign a new instance.
        /// </summary>
        [ Browsable(true) ]
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
        public AnalogResourceData Attributes
        {
            get
            {
                return _analogResourceData;
            }
            set
            {
                // A null assignment is ignored, and the current data object stays in place.
                if (value != null)
                {
                    // The handler is removed from the old object first, so later changes on that
                    // object no longer reach this control.
                    _analogResourceData.PropertyChanged -= AnalogResourceData_PropertyChanged;
                    _analogResourceData = value;
                    // The new data object takes over PropertyChanged and its values are pushed to the
                    // controls.
                    _analogResourceData.PropertyChanged += AnalogResourceData_PropertyChanged;
                    // Each listed name goes through the same branch of RefreshData that a
                    // PropertyChanged would trigger, so TextLocation also moves the label into the
                    // panel chosen by TextPosition. ContainerAreaWidth and ContainerAreaHeight are
                    // not in the list.
                    foreach (string name in new[]
                             {
                                 "ContainerBackColor", "ContainerLocation", "ContainerSize", "ContainerName", "Text",
                                 "TextContentAlign", "TextLocation", "TextFont", "TextColor", "TextBackgroundColor",
                                 "TextSize"
                             })
                        RefreshData(name);
                    // RefreshData turns null into an empty string, which matches no branch, so
                    // this call only reaches the final RefreshThis.
                    RefreshData(null);
                }
            }
        }

        [Browsable(false)]
        public TextBox TextBoxElem
        {
            get
            {
                return tbxLabel;
            }
            // Assigning replaces only the field. The previous box stays in whichever panel holds
            // it, and later refreshes and moves act on the new box.
            set{ this.tbxLabel = value;}
        }

        [Browsable(false)]
        public PictureBox PictureBoxElem
        {
            get
            {
                return pbxPicture;
            }
            // As with TextBoxElem, this setter does not put the new box into pnlPicture.
            set { this.pbxPicture = value; }
        }

        [Browsable(false)]
        public Panel PictureBoxPanel
        {
            get
            {
                return this.pnlPicture;
            }
            set { this.pnlPicture = value; }
        }

        #endregion // Fine Implementazione Proprietà

        #region Costruttori

        public AnalogResource()
        {
            InitializeComponent();

            // The picture fills the centre, so drag events over the image reach pbxPicture rather
            // than the control, which is why the same handlers are attached here as well.
            pbxPicture.AllowDrop = true;
            pbxPicture.DragEnter += new DragEventHandler(AnalogResource_DragEnter);
            pbxPicture.DragOver += new DragEventHandler(AnalogResource_DragOver);
            pbxPicture.DragDrop += new DragEventHandler(AnalogResource_DragDrop);
            pbxPicture.DragLeave += new EventHandler(AnalogResource_DragLeave);

            // The data object is created after InitializeComponent and nothing is refreshed at
            // this point, so the controls keep their designer values until a property changes or
            // Attributes is assigned.
            _analogResourceData = new AnalogResourceData();
            _analogResourceData.PropertyChanged += AnalogResourceData_PropertyChanged;
        }

        #endregion // Fine Costruttori

        #region Inizializzazione

        /// <summary>
        /// Builds the picture panel docked to fill and four autosized TableLayoutPanels docked to
        /// the edges. In the top and bottom panels, 50% columns on both sides of an auto-sized
        /// middle column centre the label at column 1, row 0. In the left and right panels, 50%
        /// rows around an auto-sized middle row centre it at column 0, row 1. The label starts in
        /// tlpBottom. pnlPicture is added to Controls first so that, in docking order, it fills the
        /// space left by the edge panels.
        /// </summary>
        private void InitializeComponent()
        {
            tlpTop = new TableLayoutPanel();
            tbxLabel = new TextBox();
            tlpBottom = new TableLayoutPanel();
            tlpLeft = new TableLayoutPanel();
            tlpRight = new TableLayoutPanel();
            pnlPicture = new Panel();
            pbxPicture = new PictureBox();
            tlpBottom.SuspendLayout();
            pnlPicture.SuspendLayout();
            ((ISupportInitialize)pbxPicture).BeginInit();
            SuspendLayout();

            tlpTop.AutoSize = true;
            tlpTop.ColumnCount = 3;
            tlpTop.ColumnStyles.Add( new ColumnStyle(SizeType.Percent, 50F));
            tlpTop.ColumnStyles.Add( new ColumnStyle());
            tlpTop.ColumnStyles.Add( new ColumnStyle(SizeType.Percent, 50F));
            tlpTop.Dock = DockStyle.Top;
            tlpTop.Location = new Point(0, 0);
            tlpTop.Name = "tlpTop";
            tlpTop.RowCount = 1;
            tlpTop.RowStyles.Add( new RowStyle());
            tlpTop.RowStyles.Add( new RowStyle(SizeType.Absolute, 20 ));
            tlpTop.Size = new Size(90, 0);
            tlpTop.TabIndex = 4;
           
            tbxLabel.AllowDrop = true;
            tbxLabel.BorderStyle = BorderStyle.FixedSingle;
            tbxLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tbxLabel.Location = new Point(20, 3);
            tbxLabel.Multiline = true;
            tbxLabel.Name = "tbxLabel";
            tbxLabel.Size = new Size(50, 25);
            tbxLabel.TabIndex = 3;
            tbxLabel.TextAlign = HorizontalAlignment.Center;
            // 
            // tlpbottom
            // 
            tlpBottom.AutoSize = true;
            tlpBottom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpBottom.ColumnCount = 3;
            tlpBottom.ColumnStyles.Add( new ColumnStyle(SizeType.Percent, 50F ));
            tlpBottom.ColumnStyles.Add( new ColumnStyle());
            tlpBottom.ColumnStyles.Add( new ColumnStyle(SizeType.Percent, 50F ));
            tlpBottom.Controls.Add(tbxLabel, 1, 0);
            tlpBottom.Dock = DockStyle.Bottom;
            tlpBottom.Location = new Point(0, 49);
            tlpBottom.Name = "tlpBottom";
            tlpBottom.RowCount = 1;
            tlpBottom.RowStyles.Add( new RowStyle());
            tlpBottom.RowStyles.Add(new RowStyle(SizeType.Absolute, 20 ));
            tlpBottom.Size = new Size(90, 31);
            tlpBottom.TabIndex = 5;
           
            tlpLeft.AutoSize = true;
            tlpLeft.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpLeft.ColumnCount = 1;
            tlpLeft.ColumnStyles.Add( new ColumnStyle());
            tlpLeft.ColumnStyles.Add( new ColumnStyle(SizeType.Absolute, 20 ));
            tlpLeft.ColumnStyles.Add( new ColumnStyle(SizeType.Absolute, 20 ));
            tlpLeft.Dock = DockStyle.Left;
            tlpLeft.Location = new Point(0, 0);
            tlpLeft.Name = "tlpLeft";
            tlpLeft.RowCount = 3;
            tlpLeft.RowStyles.Add(new RowStyle( SizeType.Percent, 50F));
            tlpLeft.RowStyles.Add(new RowStyle());
            tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpLeft.Size = new Size(0, 49);
            tlpLeft.TabIndex = 5;
            
            tlpRight.AutoSize = true;
            tlpRight.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpRight.ColumnCount = 1;
            tlpRight.ColumnStyles.Add(new ColumnStyle());
            tlpRight.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20 ));
            tlpRight.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20 ));
            tlpRight.Dock = DockStyle.Right;
            tlpRight.Location = new Point(90, 0);
            tlpRight.Name = "tlpRight";
            tlpRight.RowCount = 3;
            tlpRight.RowStyles.Add( new RowStyle( SizeType.Percent, 50F));
            tlpRight.RowStyles.Add( new RowStyle());
            tlpRight.RowStyles.Add( new RowStyle( SizeType.Percent, 50F));
            tlpRight.Size = new Size(0, 49);
            tlpRight.TabIndex = 6;
            
            pnlPicture.Controls.Add(pbxPicture);
            pnlPicture.Dock = DockStyle.Fill;
            pnlPicture.Location = new Point( 0, 0 );
            pnlPicture.Name = "pnlPicture";
            pnlPicture.Size = new Size(90, 49);
            pnlPicture.TabIndex = 7;
            
            pbxPicture.BackgroundImageLayout = ImageLayout.None;
            pbxPicture.BorderStyle = BorderStyle.FixedSingle;
            pbxPicture.Dock = DockStyle.Fill;
            pbxPicture.Image = Dalvato.Tools.LayoutObjectsLibrary.Properties.Resources.AnalogSlider;
            pbxPicture.InitialImage = null;
            pbxPicture.Location = new Point(0, 0);
            pbxPicture.Name = "pbxPicture";
            pbxPicture.Size = new Size(90, 49);
            pbxPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            pbxPicture.TabIndex = 0;
            pbxPicture.TabStop = false;

            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(224, 224, 224);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(pnlPicture);
            this.Controls.Add(tlpRight);
            this.Controls.Add(tlpLeft);
            this.Controls.Add(tlpTop);
            this.Controls.Add(tlpBottom);
            this.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Name = "AnalogResource";
            this.Size = new Size(200, 70);
            QueryContinueDrag += new QueryContinueDragEventHandler(AnalogResource_QueryContinueDrag);
            DragOver += new DragEventHandler(AnalogResource_DragOver);
            DragDrop += new DragEventHandler(AnalogResource_DragDrop);
            DragLeave += new EventHandler(AnalogResource_DragLeave);
            GiveFeedback += new GiveFeedbackEventHandler(AnalogResource_GiveFeedback);
            DragEnter += new DragEventHandler(AnalogResource_DragEnter);
            tlpBottom.ResumeLayout(false);
            tlpBottom.PerformLayout();
            pnlPicture.ResumeLayout(false);
            ((ISupportInitialize)pbxPicture).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
         
        /// <summary>
        /// Forwards each changed property name to RefreshData. It is attached to whichever object
        /// Attributes currently holds.
        /// </summary>
        private void AnalogResourceData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshData(e.PropertyName);
        }

        /// <summary>
        /// Produce i riferimenti per il testo da visualizzare nell'elemento grafico
        ///     Se Text contiene una stringa con un indirizzamento allora la visualizzazione sarà dinamica altrimenti statica
        /// </summary>
        private void RefreshReferences()
        {
            // Text goes into TextDevice for device captions and into TextResource for resource
            // captions, and the other field keeps its value. Plain text clears both, and any
            // CaptionContent value not listed changes nothing.
            switch( Attributes.TextContent )
            {
                case CaptionContent.DeviceName:
                case CaptionContent.DeviceShortName:
                    Attributes.TextDevice = Attributes.Text;
                    break;
                case CaptionContent.ResourceId:
                case CaptionContent.ResourceName:
                case CaptionContent.ResourceShortName:
                case CaptionContent.ResourceValue:
                case CaptionContent.ResourceValueAndMu:
                    Attributes.TextResource = Attributes.Text;
                    break;
                case CaptionContent.PlainText:
                    Attributes.TextDevice = string.Empty;
                    Attributes.TextResource = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Rimuove l'etichetta dagli elementi che li contengono
        /// </summary>
        private void RemoveLabelFromContainers()
        {
            // Removing from all four panels avoids tracking which one holds the label; Remove on a
            // panel that does not contain it has no effect.
            tlpTop.Controls.Remove( tbxLabel );
            tlpBottom.Controls.Remove( tbxLabel );
            tlpLeft.Controls.Remove( tbxLabel );
            tlpRight.Controls.Remove( tbxLabel );
        }

        /// <summary>
        /// Provveder a liberare tutte le risorse utilizzate dall'elemento nella sequenza di dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // When disposing from code, releases the component container if it is non-null. The
            // base call then disposes the child controls.
            if( disposing && (container != null) )
            {
                container.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion // Fine Inizializzazione
        #region Routines di aggiornamento e refresh
        /// <summary>
        /// Aggiorna la dimensione del contenitore
        /// </summary>
        protected override void RefreshContainerSize()
        {

        }

        /// <summary>
        /// Aggiorna i dati dell'unità grafica in base ai valori degli attributi
        /// </summary>
        public override void RefreshData( string propertyChanged )
        {
            // A null name is treated as empty, so it matches no branch.
            propertyChanged = propertyChanged ?? string.Empty;

            // At most one branch runs per call, chosen by the property name, and each copies that
            // attribute onto this control or the label.
            if( propertyChanged.Equals("ContainerBackColor"))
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
            }
            else if (propertyChanged.Equals("ContainerAreaWidth"))
            {
                // The container size is refreshed only while the picture is at least
                // LayoutHelper.MINIMUN_PICTURE_WIDTH wide and strictly taller than
                // LayoutHelper.MINIMUN_PICTURE_EIGHT. Smaller pictures leave it unchanged.
                if( pbxPicture.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH)
                {
                    if (pbxPicture.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                    {
                        RefreshContainerSize();
                    }
                }
            }
            else if (propertyChanged.Equals("ContainerAreaHeight"))
            {
                if (pbxPicture.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH)
                {
                    if (pbxPicture.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                    {
                        RefreshContainerSize();
                    }
                }
            }
            else if (propertyChanged.Equals("ContainerName"))
            {
                Name = Attributes.ContainerName;
            }
            else if (propertyChanged.Equals("Text"))
            {
                tbxLabel.Text = Attributes.Text;
            }
            else if (propertyChanged.Equals("TextContentType"))
            {
            }
            else if (propertyChanged.Equals("TextContentAlign"))
            {
                tbxLabel.TextAlign = Attributes.TextContentAlign;
            }
            else if (propertyChanged.Equals("TextLocation"))
            {
                // The label is taken out of its current panel before being added to the panel for
                // TextPosition.
                RemoveLabelFromContainers();

                switch (Attributes.TextPosition)
                {
                    case CaptionPosition.Top:
                        tlpTop.Controls.Add(tbxLabel, 1, 0);
                        break;
                    case CaptionPosition.Left:
                        tlpLeft.Controls.Add(tbxLabel, 0, 1);
                        break;
                    case CaptionPosition.Right:
                        tlpRight.Controls.Add(tbxLabel, 0, 1);
                        break;
                    // Bottom, and any value not listed, put the label in tlpBottom, which is where
                    // InitializeComponent first places it.
                    default:
                        tlpBottom.Controls.Add(tbxLabel, 1, 0);
                        break;
                }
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
            else if (propertyChanged.Equals("TextSize"))
            {
                // The size is taken from TextAreaSize, even though the notified name is TextSize.
                tbxLabel.Size = Attributes.TextAreaSize;
            }
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_MULTISTATE_IMAGE_PATTERN))
            {
            }
            else if (propertyChanged.Equals(LayoutHelper.PROPERTY_SLIDER_ISHORIZONTAL))
            {
                // Width and height are swapped, so a 200 x 70 control becomes 70 x 200.
                int larg = this.Size.Width;
                int alt = this.Size.Height;

                this.Size = new Size(alt, larg);

                // Either value of IsHorizontal rotates the image with Rotate270FlipX. RotateFlip
                // changes the Image object in place, so every holder of that same object sees the
                // turn.
                if (this.Attributes.IsHorizontal)
                {
                    PictureBoxElem.Image.RotateFlip(RotateFlipType.Rotate270FlipX);
                }
                else
                {
                    PictureBoxElem.Image.RotateFlip(RotateFlipType.Rotate270FlipX);
                }
            }
          
            // Every call ends here, including calls whose name matches no branch.
            RefreshThis();
        }

        /// <summary>
        /// Trasferimento dalle attribuzioni alla serializzazione
        /// </summary>
        /// <param name="analog">Analog Resource di esame</param>
        public void SetAttributesFromDesign( AnalogResource analog )
        {
            // Reads the control passed in, not this instance, into that control's own Attributes.
            // The caption is always recorded at the bottom with a transparent background, whatever
            // the control currently shows.
            analog.Attributes.ContainerBackColor = analog.BackColor;
            analog.Attributes.ContainerLocation = analog.Location;
            analog.Attributes.ContainerSize = analog.Size;
            analog.Attributes.ContainerAreaWidth = analog.Size.Width;
            analog.Attributes.ContainerAreaHeight = analog.Size.Height;
            analog.Attributes.ContainerName = analog.Name;
            analog.Attributes.TextPosition = CaptionPosition.Bottom;
            analog.Attributes.TextFont = analog.tbxLabel.Font;
            analog.Attributes.TextColor = analog.tbxLabel.ForeColor;
            analog.Attributes.TextAreaSize = analog.tbxLabel.Size;
            analog.Attributes.TextBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Createzione dei Serializzabili da passare alla serializzazione in base agli attributi presenti nell'istanza dell'oggetto da serializzare
        /// </summary>
        /// <param name="analogSerialization">Serializzazione di esame</param>
        /// <param name="analogControl">Analog Resource di esame</param>
        public void SetSerializableFromAttributes(AnalogResourceDataSerializable analogSerialization, AnalogResource analogControl )
        {
            // Layout, caption and slider values come from Attributes, while the caption's size and
            // text are read from the live text box.
            analogSerialization.ContainerLocation = analogControl.Attributes.ContainerLocation;
            analogSerialization.ContainerSize = analogControl.Attributes.ContainerSize;

            // The caption location is stored in the parent's coordinates by adding the control's
            // own location and the location of the panel holding the caption.
            analogSerialization.TexBoxLocation = new Point( analogControl.Location.X + analogControl.TextBoxElem.Parent.Location.X + analogControl.TextBoxElem.Location.X, analogControl.Location.Y + analogControl.TextBoxElem.Parent.Location.Y + analogControl.TextBoxElem.Location.Y);
            analogSerialization.TexBoxPosition = analogControl.Attributes.TextPosition;
            analogSerialization.TexBoxSize = analogControl.TextBoxElem.Size;
            analogSerialization.TexBoxText = analogControl.TextBoxElem.Text;
            analogSerialization.TextBoxFont = analogControl.Attributes.TextFont;
            analogSerialization.TextBoxColor = analogControl.Attributes.TextColor;
            analogSerialization.TextBoxBackgroundColor = analogControl.Attributes.TextBackgroundColor;
            analogSerialization.TextBoxContent = analogControl.Attributes.TextContent;
            analogSerialization.TextBoxContentAlign = analogControl.Attributes.TextContentAlign;
            analogSerialization.TextTooltip = analogControl.Attributes.TextTooltip;
            analogSerialization.TextBoxDevice = analogControl.Attributes.TextDevice;
            analogSerialization.TextBoxResource = analogControl.Attributes.TextResource;

            analogSerialization.PictureSizeMode = analogControl.PictureBoxElem.SizeMode;
            // The picture location is recorded as the control's own location.
            analogSerialization.PictureBoxLocation = analogControl.Location;
            // Without an image, the picture fields keep whatever values the serializable object
            // already had.
            if (analogControl.PictureBoxElem.Image != null)
            {
                analogSerialization.Picture = analogControl.PictureBoxElem.Image;
                // PictureBoxSize stores the size of the whole control, and
                // SetAttributesFromSerializable later assigns it to the picture box.
                analogSerialization.PictureBoxSize = analogControl.Size;
                analogSerialization.PanelSize = analogControl.PictureBoxPanel.Size;
                analogSerialization.PictureSize = analogControl.PictureBoxElem.Size;
                // The panel's Padding.All is stored as the border width, and its back colour as
                // the border colour.
                analogSerialization.PictureBorderSize = analogControl.PictureBoxPanel.Padding.All;
                analogSerialization.PictureBorderColor = analogControl.PictureBoxPanel.BackColor;
            }

            analogSerialization.MinValue = analogControl.Attributes.MinValue;
            analogSerialization.MaxValue = analogControl.Attributes.MaxValue;
            analogSerialization.IsHorizontal = analogControl.Attributes.IsHorizontal;
            analogSerialization.SliderFillingColor = analogControl.Attributes.SliderFillingColor;
            analogSerialization.SliderBackGroundColor = analogControl.Attributes.SliderBackgroundColor;
        }

        /// <summary>
        /// Createzione degli attributi per la Analog id un wdget da deserializzare
        /// </summary>
        /// <param name="analogSerializationFromXml">Serializzazione per analog di esame</param>
        /// <param name="analogControl"></param>
        public void SetAttributesFromSerializable(AnalogResource analogControl, AnalogResourceDataSerializable analogSerializationFromXml )
        {
            // Reverses SetSerializableFromAttributes, except that ContainerLocation and
            // TexBoxLocation are not read back. Attribute changes reach the controls only through
            // PropertyChanged on the data object.
            analogControl.Attributes.ContainerSize = analogSerializationFromXml.ContainerSize;
            analogControl.Attributes.TextPosition = analogSerializationFromXml.TexBoxPosition;
            analogControl.Attributes.TextAreaSize = analogSerializationFromXml.TexBoxSize;
            analogControl.Attributes.Text = analogSerializationFromXml.TexBoxText;
            analogControl.Attributes.TextFont = analogSerializationFromXml.TextBoxFont;
            analogControl.Attributes.TextColor = analogSerializationFromXml.TextBoxColor;
            analogControl.Attributes.TextBackgroundColor = analogSerializationFromXml.TextBoxBackgroundColor;
            analogControl.Attributes.TextContent = analogSerializationFromXml.TextBoxContent;
            analogControl.Attributes.TextContentAlign = analogSerializationFromXml.TextBoxContentAlign;
            analogControl.Attributes.TextTooltip = analogSerializationFromXml.TextTooltip;
            analogControl.Attributes.TextDevice = analogSerializationFromXml.TextBoxDevice;
            analogControl.Attributes.TextResource = analogSerializationFromXml.TextBoxResource;

            // Sizes, image and size mode are written straight onto the controls. The picture box
            // receives the control size that was saved in PictureBoxSize.
            analogControl.PictureBoxElem.Size = analogSerializationFromXml.PictureBoxSize;
            analogControl.PictureBoxPanel.Size = analogSerializationFromXml.PanelSize;
            analogControl.PictureBoxElem.Image = analogSerializationFromXml.Picture;
            analogControl.PictureBoxElem.SizeMode = analogSerializationFromXml.PictureSizeMode;

            analogControl.Attributes.MinValue = analogSerializationFromXml.MinValue;
            analogControl.Attributes.MaxValue = analogSerializationFromXml.MaxValue;
            analogControl.Attributes.IsHorizontal = analogSerializationFromXml.IsHorizontal;
            analogControl.Attributes.SliderFillingColor = analogSerializationFromXml.SliderFillingColor;
            analogControl.Attributes.SliderBackgroundColor = analogSerializationFromXml.SliderBackGroundColor;
        }

        /// <summary>
        /// Clona le proprietà selezionare di un' istanza di AnalogResource in un'altra.
        /// </summary>
        /// <param name="control">Controllo a cui assegnare le proprietà.</param>
        /// <param name="controlToDuplicate">Controllo da cui copiare le proprietà.</param>
        /// <param name="evaluateOnlyVisible">Se true, vengono copiate le proprietà visibili, altrimenti vengono copiate tutte.</param>
        public void CloneAnalogResourceProperties(AnalogResource control, AnalogResource controlToDuplicate, bool evaluateOnlyVisible)
        {
            // Cloning keeps the two controls from sharing one Image object, which RotateFlip would
            // otherwise change for both.
            if (controlToDuplicate.pbxPicture.Image != null)
            {
                control.pbxPicture.Image = (Image)controlToDuplicate.pbxPicture.Image.Clone();
                control.pbxPicture.Location = controlToDuplicate.pbxPicture.Location;
            }

            // The label's text and location are copied straight onto the text box, apart from
            // Attributes.
            control.tbxLabel.Text = controlToDuplicate.tbxLabel.Text;
            control.tbxLabel.Location = controlToDuplicate.tbxLabel.Location;

            // Walks the public properties of the data object's runtime type, inherited ones
            // included.
            foreach (var propertyInfo in new System.Collections.Generic.List<System.Reflection.PropertyInfo>(control.Attributes.GetType().GetProperties()))
            {
                // Takes the first BrowsableAttribute declared on the property itself; inherited
                // attributes are not searched.
                var attrBrowsable = (BrowsableAttribute)propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), false)[0];
                bool currentBrowsabilityStatus = attrBrowsable.Browsable;

                // Se evaluateOnlyVisible è true, controllo se la proprietà è visibile.
                if (!evaluateOnlyVisible || currentBrowsabilityStatus) // Se evaluateOnlyVisible is false, considero tutte le proprietà   
                {
                    // Recupero il valore dalla proprietà del controllo da duplicare
                    var propValue = propertyInfo.GetValue(controlToDuplicate.Attributes, null);

                    // Se il valore è presente (non null), imposto la proprietà nel nuovo controllo.
                    if (propValue != null)
                    {
                        // Values are assigned as they are, so reference-type values such as fonts
                        // end up shared by both data objects. A null source value leaves the
                        // target's value unchanged.
                        propertyInfo.SetValue(control.Attributes, propValue, null);
                    }
                }
            }
        }
        #endregion // Fine Routines di aggiornamento e refresh
        #region Handlers degli eventi

        #region Handlers specifici AnalogResource

        private void AnalogResource_DragEnter(object sender, DragEventArgs e)
        {
            // Entry handling is delegated to CustomDragEnter. This handler serves both this
            // control and pbxPicture.
            CustomDragEnter(e);
        }

        private void AnalogResource_DragOver(object sender, DragEventArgs e)
        {
            //Verifica se il drag contiene informazioni
            try
            {
                // Only drags that offer text are read, and a null result from CustomDragOver skips
                // the conversion. Any exception raised while reading or converting is caught, and
                // the handler ends with no change.
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    string dragSender = CustomDragOver<string>(e);

                    if (dragSender != null)
                    {
                        // Esegue le conversioni per il modo di visualizzare il testo sull'etichetta
                        GetFormattedTextFromDragSender(dragSender, Attributes);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void AnalogResource_DragDrop(object sender, DragEventArgs e)
        {
            // Dropping and leaving both just call UndoDragAndDropStyleChanges, so the drop adds
            // nothing beyond what DragOver already passed on.
            UndoDragAndDropStyleChanges();
        }

        private void AnalogResource_DragLeave(object sender, EventArgs e)
        {
            UndoDragAndDropStyleChanges();
        }

        /// <summary>
        /// With no body, the cursors stay as the event arguments set them.
        /// </summary>
        private void AnalogResource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void AnalogResource_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }

        #endregion // Fine Handlers specifici AnalogResource

        #endregion // Fine Handlers degli eventi
    }
}
