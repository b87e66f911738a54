using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;
using Font = System.Drawing.Font;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Property-grid data shared by the widgets with a caption: the container (IContainerData) and
    /// the text (ITextData); each widget's data hides the members it does not use. Every change
    /// raises PropertyChanged with the name the widgets' RefreshData compares against.
    /// </summary>
    public class TextBoxDataBase : IContainerData, ITextData, IDesignInitialization, INotifyPropertyChanged
    {
        private string _containerName;
        private Point _containerLocation;
        private Size _containerSize;
        private Color _containerBackColor;
        private int _containerAreaWidth;
        private int _containerAreaHeight;
        private string _linkRef;
        private Size _textAreaSize;
        private CaptionPosition _textPosition;
        private string _text;
        private CaptionContent _textContent;
        private HorizontalAlignment _textContentAlign;
        private Font _textFont;
        private Color _textColor;
        private Color _textBackgroundColor;
        private string _textTooltip;
        private string _textDevice;
        private string _textResource;
        private string _textParameter;
        private string _textCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public bool NeedDesignInitialization { get; set; }

        #region IContainerData
        [Browsable(false)]
        [ContainerName_DisplayName("Container Name")]
        [ContainerName_Description("Name of the Layout Area")]
        [Container_Category("Container")]
        public string ContainerName
        {
            get { return _containerName; }
            set { if (_containerName == value) return; _containerName = value; OnPropertyChanged(LayoutHelper.PROPERTY_CONTAINER_NAME); }
        }

        [Browsable(true)]
        [ContainerLocation_DisplayName("Container Location")]
        [ContainerLocation_Description("Location of control's container")]
        [Container_Category("Container")]
        public Point ContainerLocation
        {
            get { return _containerLocation; }
            set { if (_containerLocation == value) return; _containerLocation = value; OnPropertyChanged(LayoutHelper.PROPERTY_CONTAINER_LOCATION); }
        }

        [Browsable(true)]
        [ContainerSize_DisplayName("Container Size")]
        [ContainerSize_Description("Size of control's container")]
        [Container_Category("Container")]
        public Size ContainerSize
        {
            get { return _containerSize; }
            set { if (_containerSize == value) return; _containerSize = value; OnPropertyChanged(LayoutHelper.PROPERTY_CONTAINER_SIZE); }
        }

        [Browsable(false)]
        [ContainerBackcolor_DisplayName("Container BackColor")]
        [ContainerBackcolor_Description("Backcolor of container")]
        [Container_Category("Container")]
        public Color ContainerBackColor
        {
            get { return _containerBackColor; }
            set { if (_containerBackColor == value) return; _containerBackColor = value; OnPropertyChanged(LayoutHelper.PROPERTY_CONTAINER_BACKCOLOR); }
        }

        [Browsable(true)]
        [ContainerAreaWidth_DisplayName("Layout Area Width")]
        [ContainerAreaWidth_Description("Width of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Container_Category("Container")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int ContainerAreaWidth
        {
            get { return _containerAreaWidth; }
            set { if (_containerAreaWidth == value) return; _containerAreaWidth = value; OnPropertyChanged(LayoutHelper.PROPERTY_CONTAINER_AREA_WIDTH); }
        }

        [Browsable(true)]
        [ContainerAreaHeight_DisplayName("Layout Area Height")]
        [ContainerAreaHeight_Description("Height of the Layout Area")]
        [Editor(typeof(AreaEditor), typeof(UITypeEditor))]
        [Container_Category("Container")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int ContainerAreaHeight
        {
            get { return _containerAreaHeight; }
            set { if (_containerAreaHeight == value) return; _containerAreaHeight = value; OnPropertyChanged(LayoutHelper.PROPERTY_CONTAINER_AREA_HEIGHT); }
        }

        [Browsable(true)]
        [Link_DisplayName("Link")]
        [Link_Description("Layout Page to Link")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        [Link_Category("Link")]
        public string LinkRef
        {
            get { return _linkRef; }
            set { if (_linkRef == value) return; _linkRef = value; OnPropertyChanged(LayoutHelper.PROPERTY_LINK_NAME); }
        }
        #endregion

        #region ITextData
        [Text_Category("Textual")]
        [TextSize_Description("Title Size")]
        [TextSize_DisplayName("Title Area Size")]
        [Browsable(true)]
        public Size TextAreaSize
        {
            get { return _textAreaSize; }
            set { if (_textAreaSize == value) return; _textAreaSize = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_SIZE); }
        }

        [Text_Category("Textual")]
        [TextPosition_Description("Title element Position")]
        [TextPosition_DisplayName("Position")]
        [Browsable(true)]
        public CaptionPosition TextPosition
        {
            get { return _textPosition; }
            set { if (_textPosition == value) return; _textPosition = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_LOCATION); }
        }

        [Text_Category("Textual")]
        [TextText_Description("Title")]
        [TextText_DisplayName("Title")]
        [Browsable(true)]
        public string Text
        {
            get { return _text; }
            set { if (_text == value) return; _text = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_TEXT); }
        }

        [Text_Category("Textual")]
        [TextContent_Description("Title Content Type information")]
        [TextContent_DisplayName("Content Type")]
        [Browsable(true)]
        public CaptionContent TextContent
        {
            get { return _textContent; }
            set { if (_textContent == value) return; _textContent = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_CONTENT_TYPE); }
        }

        [Text_Category("Textual")]
        [TextContentAlign_Description("Title Content align information")]
        [TextContentAlign_DisplayName("Content Align")]
        [Browsable(true)]
        public HorizontalAlignment TextContentAlign
        {
            get { return _textContentAlign; }
            set { if (_textContentAlign == value) return; _textContentAlign = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_CONTENT_ALIGN); }
        }

        [Text_Category("Textual")]
        [TextFont_Description("Title Font Settings")]
        [TextFont_DisplayName("Font")]
        [Browsable(true)]
        public Font TextFont
        {
            get { return _textFont; }
            set { if (Equals(_textFont, value)) return; _textFont = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_FONT); }
        }

        [Text_Category("Textual")]
        [TextColor_Description("Title Color Settings")]
        [TextColor_DisplayName("Color")]
        [Browsable(true)]
        public Color TextColor
        {
            get { return _textColor; }
            set { if (_textColor == value) return; _textColor = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_COLOR); }
        }

        [Text_Category("Textual")]
        [TextBackgroundColor_Description("Title Background Color Settings")]
        [TextBackgroundColor_DisplayName("Background Color")]
        [Browsable(true)]
        public Color TextBackgroundColor
        {
            get { return _textBackgroundColor; }
            set { if (_textBackgroundColor == value) return; _textBackgroundColor = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_BACKGROUND_COLOR); }
        }

        [Text_Category("Textual")]
        [TextTooltip_Description("Tooltip Associated")]
        [TextTooltip_DisplayName("Tooltip")]
        [Browsable(true)]
        public string TextTooltip
        {
            get { return _textTooltip; }
            set { if (_textTooltip == value) return; _textTooltip = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_TOOLTIP); }
        }

        [Device_Category("Device")]
        [TextDevice_Description("Device Associated")]
        [TextDevice_DisplayName("Device")]
        [Browsable(true)]
        public string TextDevice
        {
            get { return _textDevice; }
            set { if (_textDevice == value) return; _textDevice = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_DEVICE); }
        }

        [Device_Category("Device")]
        [TextResource_Description("Resource Associated")]
        [TextResource_DisplayName("Resource")]
        [Browsable(true)]
        public string TextResource
        {
            get { return _textResource; }
            set { if (_textResource == value) return; _textResource = value; OnPropertyChanged(LayoutHelper.PROPERTY_TEXTBOX_RESOURCE); }
        }

        [Device_Category("Device")]
        [Parameter_Description("Parameter Label")]
        [Parameter_DisplayName("Parameter")]
        [Browsable(true)]
        public string TextParameter
        {
            get { return _textParameter; }
            set { if (_textParameter == value) return; _textParameter = value; OnPropertyChanged(LayoutHelper.PROPERTY_PARAMETER_LABEL); }
        }

        [Device_Category("Device")]
        [Command_Description("Command Label")]
        [Command_DisplayName("Command")]
        [Browsable(true)]
        public string TextCommand
        {
            get { return _textCommand; }
            set { if (_textCommand == value) return; _textCommand = value; OnPropertyChanged(LayoutHelper.COMMAND_PARAMETER_LABEL); }
        }
        #endregion

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
