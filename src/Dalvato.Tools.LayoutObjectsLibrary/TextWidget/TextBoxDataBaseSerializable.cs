/*
 * Flat XML record of a text box's position, size, text, style and labels, written and read with
 * XmlSerializer. Font and Color values cannot go into XML directly, so each one is kept in an
 * XmlIgnore property. A paired string property converts it on the way out and on the way in. The
 * font uses the Font TypeConverter and the colours use LayoutHelper's HTML colour conversions, so
 * the XML holds only text.
 */
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using System.ComponentModel;
using System.Drawing;
using Font = System.Drawing.Font;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    [XmlRoot(nameof(TextBoxDataBaseSerializable))]
    public class TextBoxDataBaseSerializable : ControlSerializable<TextBoxDataBaseSerializable>, ITextDataSerializable
    {

        [XmlElement("TexBoxLocation")]
        public Point TexBoxLocation { get; set; }

        [XmlElement("TexBoxPosition")]
        public CaptionPosition TexBoxPosition { get; set; }

        [XmlElement("TexBoxText")]
        public string TexBoxText { get; set; }

        [XmlElement("TextBoxContent")]
        public CaptionContent TextBoxContent { get; set; }

        [XmlElement("TextBoxContentAlign")]
        public HorizontalAlignment TextBoxContentAlign { get; set; }

        /// <summary>
        /// Runtime font; it reaches the XML only through FontSerializable.
        /// </summary>
        [XmlIgnore]
        public Font TextBoxFont { get; set; }
        [XmlElement("TextBoxFontSerializable")]
        public string FontSerializable
        {
            // Null round-trips: a missing font writes no string, and a null string read back
            // clears the font.
            get
            {
                if (TextBoxFont == null)
                    return null;

                // The converter's string form is the one ConvertFromString in the setter parses
                // back, so the same text restores the same font.
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));

                return converter.ConvertToString(TextBoxFont);
            }
            set
            {
                if (value == null)
                {
                    TextBoxFont = null;
                    return;
                }

                var converter = TypeDescriptor.GetConverter(typeof(Font));

                TextBoxFont = (Font)converter.ConvertFromString(value);
            }
        }

        [XmlIgnore]
        public Color TextBoxColor { get; set; }

        [XmlElement("TextBoxColorSerializable")]
        public string ColorSerializable 
        {
            // Writes the colour in the HTML form that the setter parses back with LayoutHelper.
            get
            {
                var currCustCol = TextBoxColor;
                return LayoutHelper.ConvertColorToHtmlColor(currCustCol);
            }
            set
            {
                TextBoxColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        [XmlElement("TexBoxSize")]
        public Size TexBoxSize { get; set; }

        /// <summary>
        /// Like TextBoxColor, this reaches the XML only through its string companion below.
        /// </summary>
        [XmlIgnore]
        public Color TextBoxBackgroundColor { get; set; }

        [XmlElement("TextBoxBackgroundColorSerializable")]
        public string TextBoxBackgroundColorSerializable
        {
            get
            {
                var currCustCol = TextBoxBackgroundColor;
                return LayoutHelper.ConvertColorToHtmlColor(currCustCol);
            }
            set
            {
                TextBoxBackgroundColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        [XmlElement("TextTooltip")]
        public string TextTooltip { get; set; }

        [XmlElement("TextBoxDevice")]
        public string TextBoxDevice { get; set; }

        [XmlElement("TextBoxResource")]
        public string TextBoxResource { get; set; }

        [XmlElement("LinkRef")]
        public string LinkRef { get; set; }

        [XmlElement("ParameterLabel")]
        public string ParameterLabel { get; set; }

        [XmlElement("CommandLabel")]
        public string CommandLabel { get; set; }
    }
}
