/*
 * Serializable record for a command text box. It redeclares the resource, link and parameter
 * strings as XmlIgnore, so XmlSerializer skips them for this type.
 */
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.TextWidget
{
    [XmlRoot(nameof(TextBoxCommandDataSerializable))]
    public class TextBoxCommandDataSerializable : TextBoxDataBaseSerializable, ITextBoxCommandDataSerializable
    {
        [XmlIgnore]
        public string TextBoxResource { get; set; }

        [XmlIgnore]
        public string LinkRef { get; set; }

        [XmlIgnore]
        public string ParameterLabel { get; set; }
    }
}
