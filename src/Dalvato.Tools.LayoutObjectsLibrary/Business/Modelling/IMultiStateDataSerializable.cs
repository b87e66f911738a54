using System.Drawing;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IMultiStateDataSerializable
    {
        #region Properties
        /// <summary>
        /// ImagePattern and Pattern are separate elements; both must be kept when the XML is read
        /// back.
        /// </summary>
        [XmlElement("ImagePattern")]
        string ImagePattern
        {
            get;
            set;
        }

        /// <summary>
        /// Is the pattern that this widget will show
        /// </summary>
        [XmlElement("Pattern")]
        string Pattern
        {
            get;
            set;
        }
        
        /// <summary>
        /// Is the Multi State material that this widget will show
        /// </summary>
        [XmlElement("MultiState")]
        ListMultiStateData MultiState
        {
            get;
            set;
        }

        /// <summary>
        /// The Default Image (gif, ico, ecc ...)
        /// </summary>
        [XmlIgnore]
        Image DefaultImage
        {
            get;
            set;
        }

        [XmlElement("DefaultImageSerializable")]
        string DefaultImageSerializable
        {
            get;
            set;
        }

        [XmlElement("DefaultImageName")]
        string DefaultImageName
        {
            get;
            set;
        }
        #endregion
    }
}
