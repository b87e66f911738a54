/*
 * Carries an analog widget's layout and appearance for XML serialization: container, caption text
 * box, picture and slider settings, plus command labels. Font, Color and Image values are marked
 * XmlIgnore and mirrored by string properties whose getters and setters convert to and from text.
 * This keeps the live value and its XML form in step. The element names are the stored format, so
 * changing one stops older files from supplying that value.
 */
using System.ComponentModel;
using System.Drawing;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;

namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget
{
    [XmlRoot("AnalogResourceDataSerializable")]
    public class AnalogResourceDataSerializable : ControlSerializable<AnalogResourceDataSerializable>, IContainerDataSerializable, ITextDataSerializable, IPictureDataSerializable, ISliderDataSerializable
    {
        #region IContainerDataSerializable implementation

        [XmlElement("ContainerLocation")]
        public Point ContainerLocation { get; set; }

        [XmlElement("ContainerSize")]
        public Size ContainerSize { get; set; }
        #endregion

        #region ITextDataSerializable implementation

        /// <summary>
        /// The element names, including the TexBox spelling, must stay as written so existing files
        /// still load.
        /// </summary>
        [XmlElement("TexBoxLocation")]
        public Point TexBoxLocation { get; set; }

        /// <summary>
        /// Enum values are written by member name, so renaming a CaptionPosition member breaks
        /// reading older files.
        /// </summary>
        [XmlElement("TexBoxPosition")]
        public CaptionPosition TexBoxPosition { get; set; }

        [XmlElement("TexBoxText")]
        public string TexBoxText { get; set; }

        [XmlElement("TextBoxContent")]
        public CaptionContent TextBoxContent { get; set; }

        [XmlElement("TextBoxContentAlign")]
        public HorizontalAlignment TextBoxContentAlign { get; set; }

        /// <summary>
        /// Font has no parameterless constructor, so XmlSerializer cannot handle it; it is excluded
        /// here and carried by FontSerializable instead.
        /// </summary>
        [XmlIgnore]
        public Font TextBoxFont { get; set; }

        /// <summary>
        /// USED FOR SERIALIZATION
        /// Get
        /// </summary>
        [XmlElement("TextBoxFontSerializable")]
        public string FontSerializable
        {
            get
            {
                // An unset font returns null, which XmlSerializer writes as no element at all.
                if (TextBoxFont == null)
                {
                    return null;
                }

                // FontConverter formats with the current culture, giving for example "Arial, 9pt"
                // under an English culture. The setter parses with the current culture too, so the
                // text round-trips when it is written and read under the same culture.
                return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(TextBoxFont);
            }

            set
            {
                if (value == null)
                {
                    // Returning here means the converter is never asked to parse null.
                    TextBoxFont = null;
                    return;
                }

                var converter = TypeDescriptor.GetConverter(typeof(Font));
                TextBoxFont = (Font)converter.ConvertFromString(value);
            }
        }

        /// <summary>
        /// Color is ignored directly and written through ColorSerializable, using LayoutHelper's
        /// HTML color conversion in both directions.
        /// </summary>
        [XmlIgnore]
        public Color TextBoxColor { get; set; }

        /// <summary>
        /// USED FOR SERIALIZATION
        /// GET
        /// </summary>
        [XmlElement("TextBoxColorSerializable")]
        public string ColorSerializable
        { 
            get { return LayoutHelper.ConvertColorToHtmlColor(TextBoxColor); } 
            set { TextBoxColor = LayoutHelper.ConvertColorFromHtmlColor(value); } 
        }

        
        [XmlElement("TexBoxSize")]
        public Size TexBoxSize { get; set; }

        [XmlIgnore]
        public Color TextBoxBackgroundColor { get; set; }

        /// <summary>
        /// USED FOR SERIALIZATION
        /// Get
        /// </summary>
        [XmlElement("TextBoxBackgroundColorSerializable")]
        public string TextBoxBackgroundColorSerializable
        { 
            get { return LayoutHelper.ConvertColorToHtmlColor(TextBoxBackgroundColor); }
            set { TextBoxBackgroundColor = LayoutHelper.ConvertColorFromHtmlColor(value); }
        }

        [XmlElement("TextTooltip")]
        public string TextTooltip { get; set; }

        /// <summary>
        /// Device and resource names are kept as plain strings; nothing here resolves them.
        /// </summary>
        [XmlElement("TextBoxDevice")]
        public string TextBoxDevice { get; set; }

        [XmlElement("TextBoxResource")]
        public string TextBoxResource { get; set; }

        [XmlElement("LinkRef")]
        public string LinkRef { get; set; } 
        #endregion


        /********* COMMAND *********/
        [XmlElement("ParameterLabel")]
        public string ParameterLabel { get; set; }

        /// <summary>
        /// CommandLabel and ParameterLabel sit outside the interface regions and are plain string
        /// elements.
        /// </summary>
        [XmlElement("CommandLabel")]
        public string CommandLabel { get; set; }

        #region IPictureDataSerializable implementation

        [XmlElement("PictureBoxLocation")]
        public Point PictureBoxLocation { get; set; }

        [XmlElement("PictureBoxSize")]
        public Size PictureBoxSize { get; set; }

        /// <summary>
        /// Image is written through PictureSerialized as Base64 text produced by LayoutHelper.
        /// </summary>
        [XmlIgnore]
        public Image Picture { get; set; }

        [XmlElement("PictureSerialized")]
        public string PictureSerialized
        {
            get
            {
                // An unset picture writes no element rather than empty Base64 text.
                if (Picture == null)
                {
                    return null;
                }
                return LayoutHelper.SerializeImageToBase64(Picture);
            }
            set
            {
                if (value == null)
                {
                    Picture = null;
                }
                Picture = LayoutHelper.DeserializeImageFromBase64(value);
            }
        }

        [XmlElement("PanelSize")]
        public Size PanelSize { get; set; }

        [XmlElement("PictureSize")]
        public Size PictureSize { get; set; }

        /// <summary>
        /// Stored by enum member name, so PictureBoxSizeMode.Zoom is written as Zoom.
        /// </summary>
        [XmlElement("PictureSizeMode")]
        public PictureBoxSizeMode PictureSizeMode { get; set; }

        [XmlElement("PictureName")]
        public string PictureName { get; set; }

        /// <summary>
        /// The border width is a plain int, and no range is enforced here.
        /// </summary>
        [XmlElement("PictureBorderSize")]
        public int PictureBorderSize { get; set; }

        [XmlIgnore]
        public Color PictureBorderColor { get; set; }

        /// <summary>
        /// USED FOR SERIALIZATION
        /// GET
        /// </summary>
        [XmlElement("PictureBorderColorSerializable")]
        public string PictureBorderColorSerializable
        { 
            get { return LayoutHelper.ConvertColorToHtmlColor(PictureBorderColor); } 
            set { PictureBorderColor = LayoutHelper.ConvertColorFromHtmlColor(value); } 
        }
        #endregion

        /********* ISliderDataSerializable *********/

        [XmlElement("MinValue")]
        public int MinValue { get; set; }

        /// <summary>
        /// Both values are stored as given; nothing here checks that MinValue is below MaxValue.
        /// </summary>
        [XmlElement("MaxValue")]
        public int MaxValue { get; set; }

        [XmlElement("IsHorizontal")]
        public bool IsHorizontal { get; set; }

        /// <summary>
        /// Each slider color uses the same pairing of an ignored Color with a converted string as
        /// the text box colors.
        /// </summary>
        [XmlIgnore]
        public Color SliderFillingColor { get; set; }

        /// <summary>
        /// USED FOR SERIALIZATION
        /// GET
        /// </summary>
        [XmlElement("SliderFillingColorSerializable")]
        public string SliderFillingColorSerializable
        {
            get { return LayoutHelper.ConvertColorToHtmlColor(SliderFillingColor); }
            set { SliderFillingColor = LayoutHelper.ConvertColorFromHtmlColor(value); }
        }

        [XmlIgnore]
        public Color SliderBackGroundColor { get; set; }

        /// <summary>
        /// USED FOR SERIALIZATION
        /// GET
        /// </summary>
        [XmlElement("SliderBackGroundColorSerializable")]
        public string SliderBackGroundColorSerializable
        {
            get { return LayoutHelper.ConvertColorToHtmlColor(SliderBackGroundColor); }
            set { SliderBackGroundColor = LayoutHelper.ConvertColorFromHtmlColor(value); }
        }
    }
}
