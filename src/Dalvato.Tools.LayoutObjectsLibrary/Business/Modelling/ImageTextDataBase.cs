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
    /// Property-grid data of the widgets showing a picture with a caption: TextBoxDataBase plus
    /// the picture (IPictureData). Changes raise PropertyChanged with LayoutHelper's picture names.
    /// </summary>
    public class ImageTextDataBase : TextBoxDataBase, IPictureData
    {
        public ImageTextDataBase()
        {
            NeedDesignInitialization = true;
        }

        private System.Drawing.Image _picture;
        private string _pictureName;
        private PictureElementRotation _pictureRotation;
        private Size _pictureSize;
        private int _pictureBorderSize;
        private Color _pictureBorderColor;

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
    }
}
