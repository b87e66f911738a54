using System.ComponentModel;
using System.Drawing.Design;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Picture Data Attribute interface
    /// </summary>
    public interface IPictureData
    {

        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>
        /// The picture.
        /// </value>
        [Image_Category("Image")]
        [ImagePicture_Description("The Image")]
        [ImagePicture_DisplayName("Image")]
        [DefaultValue(typeof(System.Drawing.Image), "null")]
        [Browsable(true)]
        System.Drawing.Image Picture { get; set; }

        /// <summary>
        /// Gets or sets the name of the picture.
        /// </summary>
        /// <value>
        /// The name of the picture.
        /// </value>
        [Image_Category("Image")]
        [ImagePictureName_Description("Image Name")]
        [ImagePictureName_DisplayName("Name")]
        [Browsable(true)]
        [Editor(typeof(PatternEditor), typeof(UITypeEditor))]
        string PictureName { get; set; }

        /// <summary>
        /// Gets or sets the picture rotation.
        /// </summary>
        /// <value>
        /// The picture rotation.
        /// </value>
        [Category("Image")]
        [ImagePictureRotation_Description("Image Rotation")]
        [ImagePictureRotation_DisplayName("Rotation")]
        [Browsable(true)]
        PictureElementRotation PictureRotation { get; set; }

        /// <summary>
        /// Gets or sets the size of the picture.
        /// </summary>
        /// <value>
        /// The size of the picture.
        /// </value>
        [Image_Category("Image")]
        [ImagePictureSize_Description("Image Size")]
        [ImagePictureSize_DisplayName("Size")]
        [Browsable(true)]
        System.Drawing.Size PictureSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the picture border.
        /// </summary>
        /// <value>
        /// The size of the picture border.
        /// </value>
        [Image_Category("Image")]
        [ImagePictureBorderSize_Description("Image Border Size")]
        [ImagePictureBorderSize_DisplayName("Border Size")]
        [Browsable(true)]
        int PictureBorderSize { get; set; }

        /// <summary>
        /// Gets or sets the color of the picture border.
        /// </summary>
        /// <value>
        /// The color of the picture border.
        /// </value>
        [Image_Category("Image")]
        [ImagePictureBorderColor_Description("Image Border Color")]
        [ImagePictureBorderColor_DisplayName("Border Color")]
        [Browsable(true)]
        System.Drawing.Color PictureBorderColor { get; set; }

    }
}
