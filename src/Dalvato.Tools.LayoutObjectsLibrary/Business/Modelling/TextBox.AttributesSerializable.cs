using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Text Box Command Data Serializable interface
    /// </summary>
    public interface ITextBoxCommandDataSerializable
    {

        /// <summary>
        /// Gets or sets the text box resource.
        /// </summary>
        /// <value>
        /// The text box resource.
        /// </value>
        [XmlIgnore]
        string TextBoxResource { get; set; }

        /// <summary>
        /// Gets or sets the reference label.
        /// </summary>
        /// <value>
        /// The reference label.
        /// </value>
        [XmlIgnore]
        string LinkRef { get; set; }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        [XmlIgnore]
        string ParameterLabel { get; set; }
    }

    /// <summary>
    /// Text Box Parameter Data Serializable interface
    /// </summary>
    public interface ITextBoxParameterDataSerializable
    {

        /// <summary>
        /// Gets or sets the text box resource.
        /// </summary>
        /// <value>
        /// The text box resource.
        /// </value>
        [XmlIgnore]
        string TextBoxResource { get; set; }

        /// <summary>
        /// Gets or sets the reference label.
        /// </summary>
        /// <value>
        /// The reference label.
        /// </value>
        [XmlIgnore]
        string LinkRef { get; set; }

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        [XmlIgnore]
        string CommandLabel { get; set; }
    }
}
