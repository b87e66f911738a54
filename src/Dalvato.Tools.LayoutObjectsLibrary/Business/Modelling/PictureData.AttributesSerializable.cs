using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Serializable Picture Data Attribute interface
    /// </summary>
    public interface IPictureDataSerializable
    {

        /// <summary>
        /// Gets or sets the location of the picture box of the image.
        /// </summary>
        /// <value>
        /// The location of the picture box of the image.
        /// </value>
        [XmlElement(ElementName = "PictureBoxLocation")]
        System.Drawing.Point PictureBoxLocation { get; set; }

        /// <summary>
        /// Gets or sets the size of the picture box of the image.
        /// </summary>
        /// <value>
        /// The size of the picture box of the image.
        /// </value>
        [XmlElement(ElementName = "PictureBoxSize")]
        System.Drawing.Size PictureBoxSize { get; set; }

        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>
        /// The picture.
        /// </value>
        [XmlIgnore]
        Image Picture { get; set; }

        /// <summary>
        /// Gets or sets the picture serialized.
        /// </summary>
        /// <value>
        /// The picture serialized.
        /// </value>
        [XmlElement(ElementName = "PictureSerialized")]
        string PictureSerialized { get; set; }

        /// <summary>
        /// Gets or sets the size of the panel.
        /// </summary>
        /// <value>
        /// The size of the panel.
        /// </value>
        [XmlElement(ElementName = "PanelSize")]
        System.Drawing.Size PanelSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the picture.
        /// </summary>
        /// <value>
        /// The size of the picture.
        /// </value>
        [XmlElement(ElementName = "PictureSize")]
        System.Drawing.Size PictureSize { get; set; }

        /// <summary>
        /// Gets or sets the size mode of the picture.
        /// </summary>
        /// <value>
        /// The size mode of the picture.
        /// </value>
        [XmlElement(ElementName = "PictureSizeMode")]
        PictureBoxSizeMode PictureSizeMode { get; set; }

        /// <summary>
        /// Gets or sets the name of the picture.
        /// </summary>
        /// <value>
        /// The name of the picture.
        /// </value>
        [XmlElement(ElementName = "PictureName")]
        System.String PictureName { get; set; }

        /// <summary>
        /// Gets or sets the size of the picture border.
        /// </summary>
        /// <value>
        /// The size of the picture border.
        /// </value>
        [XmlElement(ElementName = "PictureBorderSize")]
        int PictureBorderSize { get; set; }

        /// <summary>
        /// Gets or sets the color of the picture border.
        /// </summary>
        /// <value>
        /// The color of the picture border.
        /// </value>
        [XmlIgnore]
        Color PictureBorderColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the picture border serializable.
        /// </summary>
        /// <value>
        /// The color of the picture border serializable.
        /// </value>
        [XmlElement(ElementName = "PictureBorderColorSerializable")]
        string PictureBorderColorSerializable { get; set; }

        /// <summary>
        /// Gets or sets the reference label.
        /// </summary>
        /// <value>
        /// The reference label.
        /// </value>
        [XmlElement(ElementName = "LinkRef")]
        string LinkRef { get; set; }
    }
}
