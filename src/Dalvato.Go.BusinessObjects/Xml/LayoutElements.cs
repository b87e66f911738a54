using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

namespace Dalvato.Go.BusinessObjects.Xml
{
    // The elements of a layout (GraphicalDataViewer schema) that Layout and Widget hold: a title,
    // captions with their fonts, the widget kinds, images, and aggregators grouping widgets.

    /// <summary>
    /// An image of the layout: its file name and, while not yet saved beside the layout, its bytes.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class ImageToExport
    {
        [XmlAttribute]
        public string Source { get; set; }

        [XmlElement(DataType = "base64Binary")]
        public byte[] Binary { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Font
    {
        /// <summary>
        /// A font the file gives no size (the designer writes no title font) has an empty one,
        /// which the web layout turns into its CSS size as it does any number.
        /// </summary>
        public Font()
        {
            Size = string.Empty;
        }

        [XmlAttribute]
        public string Family { get; set; }

        [XmlAttribute]
        public string Size { get; set; }

        [XmlAttribute]
        public string Color { get; set; }

        [XmlAttribute]
        [DefaultValue(CssFontWeight.Normal)]
        public CssFontWeight Weight { get; set; }

        [XmlAttribute]
        [DefaultValue(CssFontStyle.Normal)]
        public CssFontStyle Style { get; set; }

        [XmlAttribute]
        [DefaultValue(CssTextDecoration.None)]
        public CssTextDecoration TextDecoration { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Title
    {
        public Title()
        {
            Font = new Font();
        }

        [XmlElement(Order = 0)]
        public Font Font { get; set; }

        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        [DefaultValue(TitlePosition.None)]
        public TitlePosition Position { get; set; }
    }

    /// <summary>
    /// The text shown with a widget; Size is "width;height".
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Caption
    {
        public Caption()
        {
            Font = new Font();
            Size = "0;0";
        }

        [XmlElement(Order = 0)]
        public Font Font { get; set; }

        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        [DefaultValue(CaptionContent.PlainText)]
        public CaptionContent Content { get; set; }

        [XmlAttribute]
        [DefaultValue(CaptionPosition.Top)]
        public CaptionPosition Position { get; set; }

        [XmlAttribute]
        [DefaultValue(TextAlignment.Left)]
        public TextAlignment Alignment { get; set; }

        [XmlAttribute]
        [DefaultValue("0;0")]
        public string Size { get; set; }

        [XmlAttribute]
        public string BackgroundColor { get; set; }
    }

    /// <summary>
    /// The kind of a widget: one of the element types below.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class WidgetType
    {
        [XmlElement("Label", typeof(Label))]
        [XmlElement("Image", typeof(Image))]
        [XmlElement("Command", typeof(Command))]
        [XmlElement("DeviceStatus", typeof(DeviceStatus))]
        [XmlElement("ResourceDigital", typeof(ResourceDigital))]
        [XmlElement("ResourceAnalog", typeof(ResourceAnalog))]
        public object Item { get; set; }
    }

    /// <summary>
    /// A widget showing only its caption.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Label
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class ImageFormat
    {
        [XmlAttribute]
        public string BorderColor { get; set; }

        /// <summary>
        /// CSS width, e.g. "2" or "2px".
        /// </summary>
        [XmlAttribute]
        public string BorderWidth { get; set; }

        [XmlAttribute]
        public string Opacity { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Image
    {
        public Image()
        {
            Picture = new ImageToExport();
            Format = new ImageFormat();
        }

        [XmlElement(Order = 0)]
        public ImageToExport Picture { get; set; }

        [XmlElement(Order = 1)]
        public ImageFormat Format { get; set; }

        /// <summary>
        /// The border width in pixels; 0 when none or not a number.
        /// </summary>
        [XmlIgnore]
        public int NumericBorderWidth
        {
            get
            {
                int width;
                var text = Format?.BorderWidth?.Trim() ?? string.Empty;
                if (text.EndsWith("px", StringComparison.OrdinalIgnoreCase)) text = text.Substring(0, text.Length - 2);
                return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out width) ? width : 0;
            }
        }
    }

    /// <summary>
    /// A button running a device command (Id) with its arguments.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Command
    {
        public Command()
        {
            Icon = new ImageToExport();
            ImageFormat = new ImageFormat();
            Arguments = new List<string>();
        }

        [XmlElement(Order = 0)]
        public ImageToExport Icon { get; set; }

        [XmlElement(Order = 1)]
        public ImageFormat ImageFormat { get; set; }

        [XmlArray(Order = 2)]
        [XmlArrayItem("Argument")]
        public List<string> Arguments { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    /// <summary>
    /// An icon chosen by a value: Pattern names the icon file with "*" for the value, Icons are
    /// the images, DefaultIcon stands where none matches.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class MultipleIcon
    {
        public MultipleIcon()
        {
            DefaultIcon = new ImageToExport();
            Icons = new List<ImageToExport>();
            ImageFormat = new ImageFormat();
        }

        [XmlElement(Order = 0)]
        public ImageToExport DefaultIcon { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Icon")]
        public List<ImageToExport> Icons { get; set; }

        /// <summary>
        /// The icon's border and opacity, as the web layout draws it (Command's ImageFormat).
        /// </summary>
        [XmlElement(Order = 2)]
        public ImageFormat ImageFormat { get; set; }

        [XmlAttribute]
        public string Pattern { get; set; }
    }

    /// <summary>
    /// The icon of a device's status.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class DeviceStatus : MultipleIcon
    {
    }

    /// <summary>
    /// The icon of a digital resource's value.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class ResourceDigital : MultipleIcon
    {
    }

    /// <summary>
    /// An analog resource shown as a bar between Min and Max.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class ResourceAnalog
    {
        [XmlAttribute]
        [DefaultValue(AnalogWidgetKind.None)]
        public AnalogWidgetKind Kind { get; set; }

        [XmlAttribute]
        [DefaultValue(AnalogSliderOrientation.Horizontal)]
        public AnalogSliderOrientation Orientation { get; set; }

        [XmlAttribute]
        public decimal Min { get; set; }

        [XmlAttribute]
        public decimal Max { get; set; }

        [XmlAttribute]
        public string SliderColor { get; set; }

        [XmlAttribute]
        public string BackgroundColor { get; set; }
    }

    /// <summary>
    /// A group of widgets (by id) placed together at Position ("x;y") on one device.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/Televis/GraphicalDataViewer")]
    public class Aggregator
    {
        public Aggregator()
        {
            Widgets = new List<string>();
            Position = "0;0";
            ZIndex = "0";
        }

        [XmlArray(Order = 0)]
        [XmlArrayItem("Widget")]
        public List<string> Widgets { get; set; }

        [XmlAttribute(DataType = "token")]
        public string Device { get; set; }

        [XmlAttribute]
        [DefaultValue("0;0")]
        public string Position { get; set; }

        [XmlAttribute(DataType = "integer")]
        [DefaultValue("0")]
        public string ZIndex { get; set; }

        [XmlIgnore]
        public int NumericZIndex
        {
            get { return Convert.ToInt32(ZIndex, CultureInfo.InvariantCulture); }
            set { ZIndex = value.ToString(CultureInfo.InvariantCulture); }
        }

        [XmlIgnore]
        public Point Location
        {
            get
            {
                var position = Position.Split(';');
                return new Point(int.Parse(position[0], CultureInfo.InvariantCulture), int.Parse(position[1], CultureInfo.InvariantCulture));
            }
        }
    }
}
