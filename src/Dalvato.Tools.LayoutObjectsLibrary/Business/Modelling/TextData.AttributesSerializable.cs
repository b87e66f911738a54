using System.Drawing;
using Font = System.Drawing.Font;
using System.Windows.Forms;
using Dalvato.Go.BusinessObjects.Xml;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Text Data Attribute Serializable interface
    /// </summary>
    public interface ITextDataSerializable
    {

        /// <summary>
        /// Gets or sets the location of the text box.
        /// </summary>
        /// <value>
        /// The location of the text box.
        /// </value>
        [XmlElement(ElementName = "TexBoxLocation")]
        Point TexBoxLocation { get; set; }

        /// <summary>
        /// Gets or sets the text box position.
        /// </summary>
        /// <value>
        /// The text box position.
        /// </value>
        [XmlElement(ElementName = "TexBoxPosition")]
        CaptionPosition TexBoxPosition { get; set; }

        /// <summary>
        /// Gets or sets the text box text.
        /// </summary>
        /// <value>
        /// The text box text.
        /// </value>
        [XmlElement(ElementName = "TexBoxText")]
        string TexBoxText { get; set; }

        /// <summary>
        /// Gets or sets the text box content.
        /// </summary>
        /// <value>
        /// The text box content.
        /// </value>
        [XmlElement(ElementName = "TextBoxContent")]
        CaptionContent TextBoxContent { get; set; }

        /// <summary>
        /// Gets or sets the text box content align.
        /// </summary>
        /// <value>
        /// The text box content align.
        /// </value>
        [XmlElement(ElementName = "TextBoxContentAlign")]
        HorizontalAlignment TextBoxContentAlign { get; set; }

        /// <summary>
        /// Gets or sets the text box font.
        /// </summary>
        /// <value>
        /// The text box font.
        /// </value>
        [XmlIgnore]
        Font TextBoxFont { get; set; }

        /// <summary>
        /// Gets or sets the font serializable.
        /// </summary>
        /// <value>
        /// The font serializable.
        /// </value>
        [XmlElement(ElementName = "TextBoxFontSerializable")]
        string FontSerializable { get; set; }

        /// <summary>
        /// Gets or sets the text box color.
        /// </summary>
        /// <value>
        /// The text box color.
        /// </value>
        [XmlIgnore]
        Color TextBoxColor { get; set; }

        /// <summary>
        /// Gets or sets the color serializable.
        /// </summary>
        /// <value>
        /// The color serializable.
        /// </value>
        [XmlElement(ElementName = "TextBoxColorSerializable")]
        string ColorSerializable { get; set; }

        /// <summary>
        /// Gets or sets the size of the text box.
        /// </summary>
        /// <value>
        /// The size of the text box.
        /// </value>
        [XmlElement(ElementName = "TexBoxSize")]
        Size TexBoxSize { get; set; }

        /// <summary>
        /// Gets or sets the color of the text box background.
        /// </summary>
        /// <value>
        /// The color of the text box background.
        /// </value>
        [XmlIgnore]
        Color TextBoxBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the text box background color serializable.
        /// </summary>
        /// <value>
        /// The text box background color serializable.
        /// </value>     
        [XmlElement(ElementName = "TextBoxBackgroundColorSerializable")]
        string TextBoxBackgroundColorSerializable { get; set; }

        /// <summary>
        /// Gets or sets the text tooltip.
        /// </summary>
        /// <value>
        /// The text tooltip.
        /// </value>
        [XmlElement(ElementName = "TextTooltip")]
        string TextTooltip { get; set; }

        /// <summary>
        /// Gets or sets the text box device.
        /// </summary>
        /// <value>
        /// The text box device.
        /// </value>
        [XmlElement(ElementName = "TextBoxDevice")]
        string TextBoxDevice { get; set; }

        /// <summary>
        /// Gets or sets the text box resource.
        /// </summary>
        /// <value>
        /// The text box resource.
        /// </value>
        [XmlElement(ElementName = "TextBoxResource")]
        string TextBoxResource { get; set; }

        /// <summary>
        /// Gets or sets the reference label.
        /// </summary>
        /// <value>
        /// The reference label.
        /// </value>
        [XmlElement(ElementName = "LinkRef")]
        string LinkRef { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        [XmlElement(ElementName = "ParameterLabel")]
        string ParameterLabel { get; set; }

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        [XmlElement(ElementName = "CommandLabel")]
        string CommandLabel { get; set; }
    }
}
