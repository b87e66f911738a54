using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Property-grid data of the picture widget: the container (IContainerData) and the picture
    /// (IPictureData); the text members are added, hidden, by PictureBoxData.
    /// </summary>
    public class PictureBoxDataBase : IContainerData, IPictureData, IDesignInitialization, INotifyPropertyChanged
    {
        private string _containerName;
        private Point _containerLocation;
        private Size _containerSize;
        private Color _containerBackColor;
        private int _containerAreaWidth;
        private int _containerAreaHeight;
        private string _linkRef;
        private System.Drawing.Image _picture;
        private string _pictureName;
        private PictureElementRotation _pictureRotation;
        private Size _pictureSize;
        private int _pictureBorderSize;
        private Color _pictureBorderColor;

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

        #region IPictureData
        [Image_Category("Image")]
        [ImagePicture_Description("The Image")]
        [ImagePicture_DisplayName("Image")]
        [DefaultValue(typeof(System.Drawing.Image), "null")]
        [Browsable(true)]
        public System.Drawing.Image Picture
        {
            get { return _picture; }
            set { if (_picture == value) return; _picture = value; OnPropertyChanged(LayoutHelper.PROPERTY_IMAGE); }
        }

        [Image_Category("Image")]
        [ImagePictureName_Description("Image Name")]
        [ImagePictureName_DisplayName("Name")]
        [Browsable(true)]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        public string PictureName
        {
            get { return _pictureName; }
            set { if (_pictureName == value) return; _pictureName = value; OnPropertyChanged("PictureName"); }
        }

        [Category("Image")]
        [ImagePictureRotation_Description("Image Rotation")]
        [ImagePictureRotation_DisplayName("Rotation")]
        [Browsable(true)]
        public PictureElementRotation PictureRotation
        {
            get { return _pictureRotation; }
            set { if (_pictureRotation == value) return; _pictureRotation = value; OnPropertyChanged(LayoutHelper.PROPERTY_IMAGE_ROTATION); }
        }

        [Image_Category("Image")]
        [ImagePictureSize_Description("Image Size")]
        [ImagePictureSize_DisplayName("Size")]
        [Browsable(true)]
        public Size PictureSize
        {
            get { return _pictureSize; }
            set { if (_pictureSize == value) return; _pictureSize = value; OnPropertyChanged(LayoutHelper.PROPERTY_IMAGE_SIZE); }
        }

        [Image_Category("Image")]
        [ImagePictureBorderSize_Description("Image Border Size")]
        [ImagePictureBorderSize_DisplayName("Border Size")]
        [Browsable(true)]
        public int PictureBorderSize
        {
            get { return _pictureBorderSize; }
            set { if (_pictureBorderSize == value) return; _pictureBorderSize = value; OnPropertyChanged(LayoutHelper.PROPERTY_IMAGE_BORDER_SIZE); }
        }

        [Image_Category("Image")]
        [ImagePictureBorderColor_Description("Image Border Color")]
        [ImagePictureBorderColor_DisplayName("Border Color")]
        [Browsable(true)]
        public Color PictureBorderColor
        {
            get { return _pictureBorderColor; }
            set { if (_pictureBorderColor == value) return; _pictureBorderColor = value; OnPropertyChanged(LayoutHelper.PROPERTY_IMAGE_BORDER_COLOR); }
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
