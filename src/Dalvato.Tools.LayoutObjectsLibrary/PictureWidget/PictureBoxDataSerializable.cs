/*
 * An XML form of a picture widget, plus the attribute class that the widget's property grid edits.
 * The image and the border colour cannot be written to XML directly, so they are ignored and
 * exposed instead as a base64 string and an HTML colour string, which convert to and from the real
 * values on access. PictureBoxData adds the text properties of ITextData, each hidden from the
 * property grid.
 */
using System.ComponentModel;
using System.Drawing;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Tools.LayoutObjectsLibrary.Business;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.TypeConverters;
using Dalvato.Tools.LayoutObjectsLibrary.Properties;

namespace Dalvato.Tools.LayoutObjectsLibrary.PictureWidget
{
    #region PictureBoxDataSerializable

    [XmlRoot("PictureBoxDataSerializable")]
    public class PictureBoxDataSerializable : ControlSerializable<PictureBoxDataSerializable>, IPictureDataSerializable
    {
        [XmlElement("PictureBoxLocation")]
        public Point PictureBoxLocation { get; set; }

        [XmlElement("PictureBoxSize")]
        public Size PictureBoxSize { get; set; }

        /// <summary>
        /// Excluded from XML and carried by PictureSerialized instead.
        /// </summary>
        [XmlIgnore]
        public Image Picture { get; set; }

        [XmlElement("PictureSerialized")]
        public string PictureSerialized
        {
            // A null picture yields a null string, which XmlSerializer leaves out of the output.
            get {
                if (Picture == null) {
                    return null;
                }
                return LayoutHelper.SerializeImageToBase64(Picture);
            }
            set {
                if (value == null) {
                    this.Picture = null;
                }
                this.Picture = LayoutHelper.DeserializeImageFromBase64(value);
            }
        }

        [XmlElement("PanelSize")]
        public Size PanelSize { get; set; }

        [XmlElement("PictureSize")]
        public Size PictureSize { get; set; }

        [XmlElement("PictureSizeMode")]
        public PictureBoxSizeMode PictureSizeMode { get; set; }

        [XmlElement("PictureName")]
        public string PictureName { get; set; }

        [XmlElement("PictureBorderSize")]
        public int PictureBorderSize { get; set; }

        /// <summary>
        /// Excluded from XML and carried as an HTML colour string by
        /// PictureBorderColorSerializable.
        /// </summary>
        [XmlIgnore]
        public Color PictureBorderColor { get; set; }

        [XmlElement("PictureBorderColorSerializable")]
        public string PictureBorderColorSerializable
        {
            get {
                // Every read converts the current colour, and every write replaces it, so the
                // string and the Color never disagree.
                return LayoutHelper.ConvertColorToHtmlColor(PictureBorderColor);
            }
            set
            {
                this.PictureBorderColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        [XmlElement("LinkRef")]
        public string LinkRef { get; set; }
    }

    #endregion

    #region PictureBoxData
    /// <summary>
    /// PictureBoxData
    /// </summary>
    [TypeConverterAttribute(typeof(UniversalTypeConverter<PictureBoxData>)), DefaultPropertyAttribute("PictureName")]
    public class PictureBoxData : PictureBoxDataBase, ITextData
    {
        #region Constructors

        public PictureBoxData()
            : base()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The text properties are hidden from the property grid and skipped when PictureBoxControl
        /// clones only visible properties.
        /// </summary>
        [Browsable(false)]
        public Size TextAreaSize { get; set; }

        [Browsable(false)]
        public CaptionPosition TextPosition { get; set; }

        [Browsable(false)]
        public string Text { get; set; }

        [Browsable(false)]
        public CaptionContent TextContent { get; set; }

        [Browsable(false)]
        public HorizontalAlignment TextContentAlign { get; set; }

        [Browsable(false)]
        public Font TextFont { get; set; }

        [Browsable(false)]
        public Color TextColor { get; set; }

        [Browsable(false)]
        public Color TextBackgroundColor { get; set; }

        [Browsable(false)]
        public string TextTooltip { get; set; }

        [Browsable(false)]
        public string TextDevice { get; set; }

        [Browsable(false)]
        public string TextResource { get; set; }

        [Browsable(false)]
        public string TextParameter { get; set; }

        [Browsable(false)]
        public string TextCommand { get; set; }

        #endregion
    }
    #endregion
}
