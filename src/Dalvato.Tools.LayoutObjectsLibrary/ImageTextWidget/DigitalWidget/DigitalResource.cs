/*
 * A WinForms user control that shows a picture with a caption text box, which can sit in a panel
 * on any of the four sides, and keeps both in step with a DigitalResourceData object. Every
 * PropertyChanged notification reaches RefreshData, which maps the property name to one control
 * update and then calls RefreshThis. Replacing Attributes moves the subscription to the new object
 * and replays a fixed list of names so the controls match it. The remaining methods copy values
 * between the control, its data object and a serializable record for saving and loading, clone one
 * widget into another, and turn dragged text into attribute values.
 */
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Properties;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;

[DefaultProperty("Attribute.Pattern")]
public class DigitalResource : BoxControlBase
{
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DigitalResourceData Attributes
    {
        get => _digitalResourceData;
        set
        {
            // A null value is ignored and the current object stays attached, so RefreshData, which
            // reads Attributes without a null check, never meets null through this setter.
            if (value != null)
            {
                // Unsubscribing first keeps later changes on the old object from still driving
                // these controls alongside the new one.
                if (_digitalResourceData != null)
                    _digitalResourceData.PropertyChanged -= DigitalResourceData_PropertyChanged;
                _digitalResourceData = value;
                // The new data object takes over PropertyChanged and its values are pushed to the
                // controls.
                _digitalResourceData.PropertyChanged += DigitalResourceData_PropertyChanged;
                // Each name goes through RefreshData as if the new object had raised it, and each
                // call ends in RefreshThis; TextLocation re-docks the caption and the image
                // pattern name may load a file from disk.
                foreach (string name in new[]
                         {
                             "ContainerBackColor", "ContainerLocation", "ContainerSize", "ContainerName", "Text",
                             "TextContentAlign", "TextLocation", "TextFont", "TextColor", "TextBackgroundColor",
                             "TextSize", LayoutHelper.PROPERTY_MULTISTATE_IMAGE_PATTERN
                         })
                    RefreshData(name);
                RefreshData(null);
            }
        }
    }

    /// <summary>
    /// Hidden from the property grid; the serialization and clone methods reach the caption box,
    /// picture and panel through these three accessors.
    /// </summary>
    [Browsable(false)]
    public TextBox TextBoxElem
    {
        get => tbxLabel;
        set => tbxLabel = value;
    }

    [Browsable(false)]
    public PictureBox PictureBoxElem
    {
        get => pbxPicture;
        set => pbxPicture = value;
    }

    [Browsable(false)]
    public Panel PictureBoxPanel
    {
        get => pnlPicture;
        set => pnlPicture = value;
    }


    public DigitalResource()
    {
        InitializeComponent();
        // The picture box fills its panel and covers most of the control, so it gets the same drag
        // handlers that InitializeComponent wires on the control itself; otherwise drops on the
        // picture would not reach them.
        pbxPicture.AllowDrop = true;
        pbxPicture.DragEnter += DigitalResource_DragEnter;
        pbxPicture.DragOver += DigitalResource_DragOver;
        pbxPicture.DragDrop += DigitalResource_DragDrop;
        pbxPicture.DragLeave += DigitalResource_DragLeave;
        // CreateData is virtual and runs inside the base constructor, so a subclass override
        // executes before that subclass's own constructor body. No refresh follows, so the
        // controls keep their designer values until Attributes is set or a property changes.
        _digitalResourceData = CreateData();
        _digitalResourceData.PropertyChanged += DigitalResourceData_PropertyChanged;
    }

    /// <summary>
    /// pnlPicture is added first and so has the lowest z-order index, which in WinForms docking
    /// means it fills only the space left after the four side panels dock. The caption starts in
    /// the middle column of the bottom panel, between two 50% columns, which keeps it centred
    /// horizontally.
    /// </summary>
    private void InitializeComponent()
    {
        pbxPicture = new PictureBox();
        tlpTop = new TableLayoutPanel();
        tbxLabel = new TextBox();
        tlpBottom = new TableLayoutPanel();
        tlpLeft = new TableLayoutPanel();
        tlpRight = new TableLayoutPanel();
        pnlPicture = new Panel();
        ((ISupportInitialize)pbxPicture).BeginInit();
        tlpBottom.SuspendLayout();
        pnlPicture.SuspendLayout();
        SuspendLayout();
        // 
        // pbxPicture
        // 
        pbxPicture.BackgroundImageLayout = ImageLayout.None;
        pbxPicture.BorderStyle = BorderStyle.FixedSingle;
        pbxPicture.Dock = DockStyle.Fill;
        pbxPicture.Image = Properties.Resources.Digital;
        pbxPicture.InitialImage = null;
        pbxPicture.Location = new Point(0, 0);
        pbxPicture.Name = "pbxPicture";
        pbxPicture.Size = new Size(90, 49);
        pbxPicture.SizeMode = PictureBoxSizeMode.StretchImage;
        pbxPicture.TabIndex = 0;
        pbxPicture.TabStop = false;
        // 
        // tlpTop
        // 
        tlpTop.AutoSize = true;
        tlpTop.ColumnCount = 3;
        tlpTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tlpTop.ColumnStyles.Add(new ColumnStyle());
        tlpTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tlpTop.Dock = DockStyle.Top;
        tlpTop.Location = new Point(0, 0);
        tlpTop.Name = "tlpTop";
        tlpTop.RowCount = 1;
        tlpTop.RowStyles.Add(new RowStyle());
        tlpTop.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tlpTop.Size = new Size(90, 0);
        tlpTop.TabIndex = 4;
        // 
        // tbxLabel
        // 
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
        // tlpBottom
        // 
        tlpBottom.AutoSize = true;
        tlpBottom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tlpBottom.ColumnCount = 3;
        tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tlpBottom.ColumnStyles.Add(new ColumnStyle());
        tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tlpBottom.Controls.Add(tbxLabel, 1, 0);
        tlpBottom.Dock = DockStyle.Bottom;
        tlpBottom.Location = new Point(0, 49);
        tlpBottom.Name = "tlpBottom";
        tlpBottom.RowCount = 1;
        tlpBottom.RowStyles.Add(new RowStyle());
        tlpBottom.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tlpBottom.Size = new Size(90, 31);
        tlpBottom.TabIndex = 5;
        // 
        // tlpLeft
        // 
        tlpLeft.AutoSize = true;
        tlpLeft.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tlpLeft.ColumnCount = 1;
        tlpLeft.ColumnStyles.Add(new ColumnStyle());
        tlpLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        tlpLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        tlpLeft.Dock = DockStyle.Left;
        tlpLeft.Location = new Point(0, 0);
        tlpLeft.Name = "tlpLeft";
        tlpLeft.RowCount = 3;
        tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tlpLeft.RowStyles.Add(new RowStyle());
        tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tlpLeft.Size = new Size(0, 49);
        tlpLeft.TabIndex = 5;
        // 
        // tlpRight
        // 
        tlpRight.AutoSize = true;
        tlpRight.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        tlpRight.ColumnCount = 1;
        tlpRight.ColumnStyles.Add(new ColumnStyle());
        tlpRight.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        tlpRight.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
        tlpRight.Dock = DockStyle.Right;
        tlpRight.Location = new Point(90, 0);
        tlpRight.Name = "tlpRight";
        tlpRight.RowCount = 3;
        tlpRight.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tlpRight.RowStyles.Add(new RowStyle());
        tlpRight.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        tlpRight.Size = new Size(0, 49);
        tlpRight.TabIndex = 6;
        // 
        // pnlPicture
        // 
        pnlPicture.Controls.Add(pbxPicture);
        pnlPicture.Dock = DockStyle.Fill;
        pnlPicture.Location = new Point(0, 0);
        pnlPicture.Name = "pnlPicture";
        pnlPicture.Size = new Size(90, 49);
        pnlPicture.TabIndex = 7;
        // 
        // DigitalResource
        // 
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        BackColor = Color.FromArgb(224, 224, 224);
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(pnlPicture);
        Controls.Add(tlpRight);
        Controls.Add(tlpLeft);
        Controls.Add(tlpTop);
        Controls.Add(tlpBottom);
        Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        Name = "DigitalResource";
        Size = new Size(80, 115);
        QueryContinueDrag += DigitalResource_QueryContinueDrag;
        DragOver += DigitalResource_DragOver;
        DragDrop += DigitalResource_DragDrop;
        DragLeave += DigitalResource_DragLeave;
        GiveFeedback += DigitalResource_GiveFeedback;
        DragEnter += DigitalResource_DragEnter;
        ((ISupportInitialize)pbxPicture).EndInit();
        tlpBottom.ResumeLayout(false);
        tlpBottom.PerformLayout();
        pnlPicture.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// The data object the constructor subscribes to; the device status widget gives its own.
    /// </summary>
    protected virtual DigitalResourceData CreateData()
    {
        return new DigitalResourceData();
    }

    private void DigitalResourceData_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        RefreshData(e.PropertyName);
    }

    private void RefreshReferences()
    {
        // Copies the caption text into TextDevice when it shows a device name, or into
        // TextResource when it shows a resource field; PlainText clears the device text, and any
        // other content value leaves the attributes unchanged.
        switch (Attributes.TextContent)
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
                Attributes.TextDevice = string.Empty;
                break;
            default:
                return;
        }
    }

    private void RemoveLabelFromContainers()
    {
        // Remove is a no-op on a panel that does not hold the caption, so clearing all four needs
        // no record of where it was and leaves it in exactly one panel after the following Add.
        tlpTop.Controls.Remove(tbxLabel);
        tlpBottom.Controls.Remove(tbxLabel);
        tlpLeft.Controls.Remove(tbxLabel);
        tlpRight.Controls.Remove(tbxLabel);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && container != null) container.Dispose();
        base.Dispose(disposing);
    }

    #region Private Fields

    private DigitalResourceData _digitalResourceData;
    private Container container;
    private PictureBox pbxPicture;
    private TextBox tbxLabel;
    private TableLayoutPanel tlpBottom;
    private TableLayoutPanel tlpLeft;
    private TableLayoutPanel tlpRight;
    private TableLayoutPanel tlpTop;
    private Panel pnlPicture;

    #endregion

    #region Interface BindableControlBase

    /// <summary>
    /// Empty here, so the area width and height branches of RefreshData change nothing for this
    /// class unless a subclass overrides it.
    /// </summary>
    protected override void RefreshContainerSize()
    {
    }


    /// <summary>
    ///     Evento che gestisce la notifica di modifica delle proprietà di attributi all'interno dell'oggetto
    ///     implementazione di "System.ComponentModel.INotifyPropertyChanged"
    /// </summary>
    public override void RefreshData(string propertyChanged)
    {
        // A null name updates no individual control and only triggers RefreshThis.
        if (propertyChanged == null)
        {
            RefreshThis();
            return;
        }

        if (propertyChanged.Equals("ContainerBackColor"))
            BackColor = Attributes.ContainerBackColor;
        else if (propertyChanged.Equals("ContainerLocation"))
            Location = Attributes.ContainerLocation;
        else if (propertyChanged.Equals("ContainerSize"))
            Size = Attributes.ContainerSize;
        else if (propertyChanged.Equals("ContainerAreaWidth"))
        {
            // The container is resized only while the picture meets the minimum width (inclusive)
            // and exceeds the minimum height (strict comparison).
            if (pbxPicture.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH &&
                pbxPicture.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                RefreshContainerSize();
        }
        else if (propertyChanged.Equals("ContainerAreaHeight"))
        {
            if (pbxPicture.Size.Width >= LayoutHelper.MINIMUN_PICTURE_WIDTH &&
                pbxPicture.Size.Height > LayoutHelper.MINIMUN_PICTURE_EIGHT)
                RefreshContainerSize();
        }
        else if (propertyChanged.Equals("ContainerName"))
            Name = Attributes.ContainerName;
        else if (propertyChanged.Equals("Text"))
            tbxLabel.Text = Attributes.Text;
        else if (propertyChanged.Equals("TextContentType"))
        {
        }
        else if (propertyChanged.Equals("TextContentAlign"))
            tbxLabel.TextAlign = Attributes.TextContentAlign;
        else if (propertyChanged.Equals("TextLocation"))
        {
            // Top and bottom panels place the caption at column 1, row 0, the middle of three
            // columns; left and right panels use column 0, row 1, the middle of three rows between
            // two 50% rows, so it is centred vertically. Any other position, Bottom included, goes
            // to the bottom panel.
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
                default:
                    tlpBottom.Controls.Add(tbxLabel, 1, 0);
                    break;
            }
        }
        else if (propertyChanged.Equals("TextFont"))
            tbxLabel.Font = Attributes.TextFont;
        else if (propertyChanged.Equals("TextColor"))
            tbxLabel.ForeColor = Attributes.TextColor;
        else if (propertyChanged.Equals("TextBackgroundColor"))
            SetTextBoxBackgroundColor(tbxLabel, Attributes.TextBackgroundColor);
        else if (propertyChanged.Equals("TextSize"))
            tbxLabel.Size = Attributes.TextAreaSize;
        else if (propertyChanged.Equals(LayoutHelper.PROPERTY_MULTISTATE_DEFAULTIMAGE))
        {
        }
        else if (propertyChanged.Equals(LayoutHelper.PROPERTY_MULTISTATE_IMAGE_PATTERN))
        {
            // A non-empty path is loaded from disk with Image.FromFile, which keeps the file
            // locked while the image is alive and throws out of this method for a missing or
            // unreadable file; null or empty falls back to the built-in image.
            if (!string.IsNullOrEmpty(Attributes.ImagePattern))
                pbxPicture.Image = Image.FromFile(Attributes.ImagePattern);
            else
                pbxPicture.Image = Properties.Resources.Digital;
        }
        else if (propertyChanged.Equals(LayoutHelper.PROPERTY_MULTISTATE_PATTERN))
        {
        }
        else if (propertyChanged.Equals(LayoutHelper.PROPERTY_MULTISTATE))
        {
        }

        // Every name, including unknown ones and the empty branches, ends here with RefreshThis.
        RefreshThis();
    }

    #endregion

    /// <summary>
    ///     Setta le proprietà di parametri attributi coi valori della form
    /// </summary>    
    public void SetAttributesFromDesign(DigitalResource digital)
    {
        //INIZIALIZZO CONTENITORE           
        digital.Attributes.ContainerBackColor = digital.BackColor;
        // Works on the digital argument, not on this instance, reading its live control values
        // into its own data object.
        digital.Attributes.ContainerLocation = digital.Location;
        digital.Attributes.ContainerSize = digital.Size;
        // The area width and height take the same numbers as the size: the designer's 80 x 115
        // gives width 80 and height 115.
        digital.Attributes.ContainerAreaWidth = digital.Size.Width;
        digital.Attributes.ContainerAreaHeight = digital.Size.Height;
        digital.Attributes.ContainerName = digital.Name;
        //INIZIALIZZO TESTO            
        digital.Attributes.TextPosition = CaptionPosition.Bottom;
        digital.Attributes.TextFont = digital.tbxLabel.Font;
        digital.Attributes.TextColor = digital.tbxLabel.ForeColor;
        digital.Attributes.TextAreaSize = digital.tbxLabel.Size;
        digital.Attributes.TextBackgroundColor = Color.Transparent;
    }

    /// <summary>
    ///     Setta la sequenza di controlli form per la serializzazione
    /// </summary>  
    public void SetSerializableFromAttributes(DigitalResourceDataSerializable digitalSerialization,
        DigitalResource digitalControl)
    {
        digitalSerialization.ContainerLocation = digitalControl.Attributes.ContainerLocation;
        digitalSerialization.ContainerSize = digitalControl.Attributes.ContainerSize;
        // Text box location is stored in the parent's coordinates: the widget's location plus the
        // location of the panel holding the caption plus the caption's own location.
        digitalSerialization.TexBoxLocation = new Point(
            digitalControl.Location.X + digitalControl.TextBoxElem.Parent.Location.X + digitalControl.TextBoxElem.Location.X,
            digitalControl.Location.Y + digitalControl.TextBoxElem.Parent.Location.Y + digitalControl.TextBoxElem.Location.Y);
        // With the widget at (100, 50), the bottom panel at (0, 49) and the caption at (20, 3),
        // the location above is (120, 102). Position, font and colours come from the data object,
        // while size and text are read from the live text box.
        digitalSerialization.TexBoxPosition = digitalControl.Attributes.TextPosition;
        digitalSerialization.TexBoxSize = digitalControl.TextBoxElem.Size;
        digitalSerialization.TexBoxText = digitalControl.TextBoxElem.Text;
        digitalSerialization.TextBoxFont = digitalControl.Attributes.TextFont;
        digitalSerialization.TextBoxColor = digitalControl.Attributes.TextColor;
        digitalSerialization.TextBoxBackgroundColor = digitalControl.Attributes.TextBackgroundColor;
        digitalSerialization.TextBoxContent = digitalControl.Attributes.TextContent;
        digitalSerialization.TextBoxContentAlign = digitalControl.Attributes.TextContentAlign;
        digitalSerialization.TextTooltip = digitalControl.Attributes.TextTooltip;
        digitalSerialization.TextBoxDevice = digitalControl.Attributes.TextDevice;
        digitalSerialization.TextBoxResource = digitalControl.Attributes.TextResource;
        digitalSerialization.PictureSizeMode = digitalControl.PictureBoxElem.SizeMode;
        // Holds the widget's location, not the picture box's.
        digitalSerialization.PictureBoxLocation = digitalControl.Location;
        // Picture fields are written only when an image exists, otherwise they keep whatever the
        // record already held. PictureBoxSize stores the whole widget size, and Padding.All yields
        // -1 when the panel's four paddings differ.
        if (digitalControl.PictureBoxElem.Image != null)
        {
            digitalSerialization.Picture = digitalControl.PictureBoxElem.Image;
            digitalSerialization.PictureBoxSize = digitalControl.Size;
            digitalSerialization.PanelSize = digitalControl.PictureBoxPanel.Size;
            digitalSerialization.PictureSize = digitalControl.PictureBoxElem.Size;
            digitalSerialization.PictureBorderSize = digitalControl.PictureBoxPanel.Padding.All;
            digitalSerialization.PictureBorderColor = digitalControl.PictureBoxPanel.BackColor;
        }

        // Stored relative through Helper; SetAttributesFromSerializable reverses this with
        // ToAbsolutePath.
        digitalSerialization.ImagePattern = Helper.ToRelativePath(digitalControl.Attributes.ImagePattern);
        digitalSerialization.Pattern = digitalControl.Attributes.Pattern;
        digitalSerialization.MultiState = digitalControl.Attributes.MultiState;
        digitalSerialization.DefaultImage = digitalControl.Attributes.DefaultImage;
        digitalSerialization.DefaultImageName = digitalControl.Attributes.DefaultImageName;
    }

    /// <summary>
    ///     Ridefinisce gli attributi del controllo dopo aver letto dallo stream con la de-serializzazione Xml
    /// </summary>    
    public void SetAttributesFromSerializable(DigitalResource digitalControl,
        DigitalResourceDataSerializable digitalSerializationFromXml)
    {
        // Container location and the saved caption location are not read back; the caption's
        // placement comes from TextPosition alone.
        digitalControl.Attributes.ContainerSize = digitalSerializationFromXml.ContainerSize;
        digitalControl.Attributes.TextPosition = digitalSerializationFromXml.TexBoxPosition;
        digitalControl.Attributes.TextAreaSize = digitalSerializationFromXml.TexBoxSize;
        digitalControl.Attributes.Text = digitalSerializationFromXml.TexBoxText;
        digitalControl.Attributes.TextFont = digitalSerializationFromXml.TextBoxFont;
        digitalControl.Attributes.TextColor = digitalSerializationFromXml.TextBoxColor;
        digitalControl.Attributes.TextBackgroundColor =
            digitalSerializationFromXml.TextBoxBackgroundColor;
        digitalControl.Attributes.TextContent = digitalSerializationFromXml.TextBoxContent;
        digitalControl.Attributes.TextContentAlign = digitalSerializationFromXml.TextBoxContentAlign;
        digitalControl.Attributes.TextTooltip = digitalSerializationFromXml.TextTooltip;
        digitalControl.Attributes.TextDevice = digitalSerializationFromXml.TextBoxDevice;
        digitalControl.Attributes.TextResource = digitalSerializationFromXml.TextBoxResource;
        // Picture size, panel size, image, border and size mode are written straight to the
        // controls rather than through Attributes.
        digitalControl.PictureBoxElem.Size = digitalSerializationFromXml.PictureBoxSize;
        digitalControl.PictureBoxPanel.Size = digitalSerializationFromXml.PanelSize;
        digitalControl.PictureBoxElem.Image = digitalSerializationFromXml.Picture;
        digitalControl.PictureBoxPanel.Padding =
            new Padding(digitalSerializationFromXml.PictureBorderSize);
        digitalControl.PictureBoxPanel.BackColor = digitalSerializationFromXml.PictureBorderColor;
        digitalControl.PictureBoxElem.SizeMode = digitalSerializationFromXml.PictureSizeMode;
        digitalControl.Attributes.ImagePattern = Helper.ToAbsolutePath(digitalSerializationFromXml.ImagePattern);
        digitalControl.Attributes.Pattern = digitalSerializationFromXml.Pattern;
        digitalControl.Attributes.MultiState = digitalSerializationFromXml.MultiState;
        digitalControl.Attributes.DefaultImage = digitalSerializationFromXml.DefaultImage;
        digitalControl.Attributes.DefaultImageName = digitalSerializationFromXml.DefaultImageName;
    }

    /// <summary>
    ///     Evento che gestisce la duplicazione di un campo e lo posiziona sopra di esso.
    /// </summary>
    public void CloneDigitalResourceProperties(DigitalResource control, DigitalResource controlToDuplicate,
        bool evaluateOnlyVisible)
    {
        // The image is cloned so the two widgets do not share one Image object and disposing one
        // leaves the other intact; the picture location is copied only together with the image.
        if (controlToDuplicate.pbxPicture.Image != null)
        {
            control.pbxPicture.Image = (Image)controlToDuplicate.pbxPicture.Image.Clone();
            control.pbxPicture.Location = controlToDuplicate.pbxPicture.Location;
        }

        control.tbxLabel.Text = controlToDuplicate.tbxLabel.Text;
        control.tbxLabel.Location = controlToDuplicate.tbxLabel.Location;

        // Reflection over the runtime type of the data object covers inherited properties as well;
        // null source values are skipped, so the target keeps its own.
        List<PropertyInfo> properties = new(control.Attributes.GetType().GetProperties());
        foreach (PropertyInfo pi in properties)
        {
            // Precondition: every property must carry a BrowsableAttribute declared on itself
            // (inherit is false), otherwise indexing element 0 throws before the try block is
            // reached.
            bool browsable = ((BrowsableAttribute)pi.GetCustomAttributes(typeof(BrowsableAttribute), false)[0])
                .Browsable;
            // With evaluateOnlyVisible true only grid-visible properties are copied; with false
            // every property is attempted.
            if (evaluateOnlyVisible && !browsable)
                continue;
            // A getter or setter that throws, for example SetValue on a property without a setter,
            // is caught and the loop moves on to the next property.
            try
            {
                object value = pi.GetValue(controlToDuplicate.Attributes, null);
                if (value != null) pi.SetValue(control.Attributes, value, null);
            }
            catch (Exception ex)
            {
                string skip = ex.Message;
            }
        }
    }

    #region MANAGE EVENTS

    private void DigitalResource_DragEnter(object sender, DragEventArgs e)
    {
        // Drag entry is handled by the base class's CustomDragEnter.
        CustomDragEnter(e);
    }

    private void DigitalResource_DragOver(object sender, DragEventArgs e)
    {
        try
        {
            // Only text payloads are handled; a non-null code string from CustomDragOver is parsed
            // into Attributes while the drag is still hovering, and exceptions are caught so they
            // do not leave the event handler.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                string codeString = CustomDragOver<string>(e);
                if (codeString != null) GetFormattedTextFromDragSender(codeString, Attributes);
            }
        }
        catch (Exception)
        {
        }
    }

    private void DigitalResource_DragDrop(object sender, DragEventArgs e)
    {
        // The attribute update already happened in DragOver; drop and leave only undo the styling
        // applied during the drag.
        UndoDragAndDropStyleChanges();
    }

    private void DigitalResource_DragLeave(object sender, EventArgs e)
    {
        UndoDragAndDropStyleChanges();
    }

    private void DigitalResource_GiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
    }

    private void DigitalResource_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
    }

    #endregion
}
