using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget
{
    /// <summary>
    /// Designer widget showing a device's status as one of several images (a multi-state image
    /// chosen by the device status), with a caption. It is the digital widget bound to a device
    /// instead of a resource: same layout and attributes, saved as DeviceStatusDataSerializable.
    /// </summary>
    public class DeviceStatus : DigitalResource
    {
        public DeviceStatus()
        {
            PictureBoxElem.Image = Properties.Resources.DeviceStatus;
            Name = "DeviceStatus";
        }

        protected override DigitalResourceData CreateData()
        {
            return new DeviceStatusData();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new DeviceStatusData Attributes
        {
            get { return (DeviceStatusData)base.Attributes; }
            set { base.Attributes = value; }
        }

        public void SetSerializableFromAttributes(DeviceStatusDataSerializable deviceStatusSerialization,
            DeviceStatus deviceStatusControl)
        {
            deviceStatusSerialization.ContainerLocation = deviceStatusControl.Attributes.ContainerLocation;
            deviceStatusSerialization.ContainerSize = deviceStatusControl.Attributes.ContainerSize;
            // Text box location is stored in the parent's coordinates: the widget's location plus
            // the location of the panel holding the caption plus the caption's own location.
            deviceStatusSerialization.TexBoxLocation = new Point(
                deviceStatusControl.Location.X + deviceStatusControl.TextBoxElem.Parent.Location.X + deviceStatusControl.TextBoxElem.Location.X,
                deviceStatusControl.Location.Y + deviceStatusControl.TextBoxElem.Parent.Location.Y + deviceStatusControl.TextBoxElem.Location.Y);
            deviceStatusSerialization.TexBoxPosition = deviceStatusControl.Attributes.TextPosition;
            deviceStatusSerialization.TexBoxSize = deviceStatusControl.TextBoxElem.Size;
            deviceStatusSerialization.TexBoxText = deviceStatusControl.TextBoxElem.Text;
            deviceStatusSerialization.TextBoxFont = deviceStatusControl.Attributes.TextFont;
            deviceStatusSerialization.TextBoxColor = deviceStatusControl.Attributes.TextColor;
            deviceStatusSerialization.TextBoxBackgroundColor = deviceStatusControl.Attributes.TextBackgroundColor;
            deviceStatusSerialization.TextBoxContent = deviceStatusControl.Attributes.TextContent;
            deviceStatusSerialization.TextBoxContentAlign = deviceStatusControl.Attributes.TextContentAlign;
            deviceStatusSerialization.TextTooltip = deviceStatusControl.Attributes.TextTooltip;
            deviceStatusSerialization.TextBoxDevice = deviceStatusControl.Attributes.TextDevice;
            deviceStatusSerialization.TextBoxResource = deviceStatusControl.Attributes.TextResource;
            deviceStatusSerialization.PictureSizeMode = deviceStatusControl.PictureBoxElem.SizeMode;
            deviceStatusSerialization.PictureBoxLocation = deviceStatusControl.Location;
            // Picture, sizes and border settings are written only when an image is present; otherwise
            // those fields keep whatever they held.
            if (deviceStatusControl.PictureBoxElem.Image != null)
            {
                deviceStatusSerialization.Picture = deviceStatusControl.PictureBoxElem.Image;
                deviceStatusSerialization.PictureBoxSize = deviceStatusControl.Size;
                deviceStatusSerialization.PanelSize = deviceStatusControl.PictureBoxPanel.Size;
                deviceStatusSerialization.PictureSize = deviceStatusControl.PictureBoxElem.Size;
                deviceStatusSerialization.PictureBorderSize = deviceStatusControl.PictureBoxPanel.Padding.All;
                deviceStatusSerialization.PictureBorderColor = deviceStatusControl.PictureBoxPanel.BackColor;
            }

            // The pattern path is stored relative and turned back to absolute on load, so saved
            // layouts do not carry absolute paths.
            deviceStatusSerialization.ImagePattern = Helper.ToRelativePath(deviceStatusControl.Attributes.ImagePattern);
            deviceStatusSerialization.Pattern = deviceStatusControl.Attributes.Pattern;
            deviceStatusSerialization.MultiState = deviceStatusControl.Attributes.MultiState;
            deviceStatusSerialization.DefaultImage = deviceStatusControl.Attributes.DefaultImage;
            deviceStatusSerialization.DefaultImageName = deviceStatusControl.Attributes.DefaultImageName;
        }

        /// <summary>
        ///     Ridefinisce gli attributi del controllo dopo aver letto dallo stream con la de-serializzazione Xml
        /// </summary>    
        public void SetAttributesFromSerializable(DeviceStatus deviceStatusControl,
            DeviceStatusDataSerializable deviceStatusSerializationFromXml)
        {
            // Each Attributes assignment raises PropertyChanged, so loading also rebuilds the caption
            // position, font and colours on screen.
            deviceStatusControl.Attributes.ContainerSize = deviceStatusSerializationFromXml.ContainerSize;
            deviceStatusControl.Attributes.TextPosition = deviceStatusSerializationFromXml.TexBoxPosition;
            deviceStatusControl.Attributes.TextAreaSize = deviceStatusSerializationFromXml.TexBoxSize;
            deviceStatusControl.Attributes.Text = deviceStatusSerializationFromXml.TexBoxText;
            deviceStatusControl.Attributes.TextFont = deviceStatusSerializationFromXml.TextBoxFont;
            deviceStatusControl.Attributes.TextColor = deviceStatusSerializationFromXml.TextBoxColor;
            deviceStatusControl.Attributes.TextBackgroundColor =
                deviceStatusSerializationFromXml.TextBoxBackgroundColor;
            deviceStatusControl.Attributes.TextContent = deviceStatusSerializationFromXml.TextBoxContent;
            deviceStatusControl.Attributes.TextContentAlign = deviceStatusSerializationFromXml.TextBoxContentAlign;
            deviceStatusControl.Attributes.TextTooltip = deviceStatusSerializationFromXml.TextTooltip;
            deviceStatusControl.Attributes.TextDevice = deviceStatusSerializationFromXml.TextBoxDevice;
            deviceStatusControl.Attributes.TextResource = deviceStatusSerializationFromXml.TextBoxResource;
            deviceStatusControl.PictureBoxElem.Size = deviceStatusSerializationFromXml.PictureBoxSize;
            deviceStatusControl.PictureBoxPanel.Size = deviceStatusSerializationFromXml.PanelSize;
            // The picture is set after the sizes, and the pattern assignment below runs later still,
            // so a non-empty pattern replaces this image with the file on disk.
            deviceStatusControl.PictureBoxElem.Image = deviceStatusSerializationFromXml.Picture;
            deviceStatusControl.PictureBoxPanel.Padding =
                new Padding(deviceStatusSerializationFromXml.PictureBorderSize);
            deviceStatusControl.PictureBoxPanel.BackColor = deviceStatusSerializationFromXml.PictureBorderColor;
            deviceStatusControl.PictureBoxElem.SizeMode = deviceStatusSerializationFromXml.PictureSizeMode;
            deviceStatusControl.Attributes.ImagePattern = Helper.ToAbsolutePath(deviceStatusSerializationFromXml.ImagePattern);
            deviceStatusControl.Attributes.Pattern = deviceStatusSerializationFromXml.Pattern;
            deviceStatusControl.Attributes.MultiState = deviceStatusSerializationFromXml.MultiState;
            deviceStatusControl.Attributes.DefaultImage = deviceStatusSerializationFromXml.DefaultImage;
            deviceStatusControl.Attributes.DefaultImageName = deviceStatusSerializationFromXml.DefaultImageName;
        }

        public void CloneDeviceStatusProperties(DeviceStatus control, DeviceStatus controlToDuplicate, bool evaluateOnlyVisible)
        {
            CloneDigitalResourceProperties(control, controlToDuplicate, evaluateOnlyVisible);
        }
    }

    /// <summary>
    /// Property-grid data of the device status widget.
    /// </summary>
    [TypeConverter(typeof(UniversalTypeConverter<DeviceStatusData>))]
    [DefaultProperty("Pattern")]
    public class DeviceStatusData : DigitalResourceData
    {
    }
}
