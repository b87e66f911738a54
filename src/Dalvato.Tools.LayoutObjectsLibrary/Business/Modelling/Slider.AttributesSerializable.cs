using System.Drawing;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Slider Data Attribute Serializable interface
    /// </summary>
    public interface ISliderDataSerializable
    {

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        [XmlElement(ElementName = "MinValue")]
        int MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        [XmlElement(ElementName = "MaxValue")]
        int MaxValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
        /// </value>
        [XmlElement(ElementName = "IsHorizontal")]
        bool IsHorizontal { get; set; }

        /// <summary>
        /// Gets or sets the color of the slider filling.
        /// </summary>
        /// <value>
        /// The color of the slider filling.
        /// </value>
        [XmlIgnore]
        Color SliderFillingColor { get; set; }

        /// <summary>
        /// Gets or sets the slider filling color serializable.
        /// </summary>
        /// <value>
        /// The slider filling color serializable.
        /// </value>
        [XmlElement(ElementName = "FillingColorSerializable")]
        string SliderFillingColorSerializable { get; set; }

        /// <summary>
        /// Gets or sets the color of the slider back ground.
        /// </summary>
        /// <value>
        /// The color of the slider back ground.
        /// </value>
        [XmlIgnore]
        Color SliderBackGroundColor { get; set; }

        /// <summary>
        /// Gets or sets the slider back ground color serializable.
        /// </summary>
        /// <value>
        /// The slider back ground color serializable.
        /// </value>
        [XmlElement(ElementName = "BackGroundColorSerializable")]
        string SliderBackGroundColorSerializable { get; set; }
    }
}
