using System.Xml.Serialization;

using Dalvato.Go.BusinessObjects.Xml;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// The element names ObjectType and ObjectName define the XML shape of each aggregated item.
    /// </summary>
    internal interface IAggregateObjectSerializable
    {
        #region Properties
        /// <summary>
        /// Type of The aggregated widget item
        /// </summary>
        [XmlElement("ObjectType")]
        string ObjectType
        {
            get;
            set;
        }
        /// <summary>
        /// Name of The aggregated widget item
        /// </summary>
        [XmlElement("ObjectName")]
        string ObjectName
        {
            get;
            set;
        }
        #endregion
    }
}
