/*
 * Text box parameter data for XML serialization; its three string properties are XmlIgnore, so
 * they stay out of the XML and are not set on deserialization.
 */
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    [XmlRoot("TextBoxParameterDataSerializable")]
    public class TextBoxParameterDataSerializable : TextBoxDataBaseSerializable, ITextBoxParameterDataSerializable
    {
        [XmlIgnore] public string TextBoxResource { get; set; }
        [XmlIgnore] public string LinkRef { get; set; }
        [XmlIgnore] public string CommandLabel { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances when
        /// deserializing.
        /// </summary>
        public TextBoxParameterDataSerializable() { }
    }
}
