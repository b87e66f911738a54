using System.Drawing;
using System.Xml.Serialization;

using Dalvato.Go.BusinessObjects.Xml;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Location is measured against the main form, not against any containing area.
    /// </summary>
    public interface IFormHostAggregateObjectSerializable
    {
        #region Properties
        /// <summary>
        /// Location of The AggregateObject referred to the main form
        /// </summary>
        [XmlElement("AggregateLocation")]
        Point AggregateLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Size of The AggregateObject
        /// </summary>
        [XmlElement("AggregateSize")]
        Size AggregateSize
        {
            get;
            set;
        }

        /// <summary>
        /// Name of The AggregateObject device defined in the project
        /// </summary>
        [XmlElement("AggregateDeviceName")]
        string AggregateDeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// Name of The AggregateObject considered as a type
        /// </summary>
        [XmlElement("AggregateName")]
        string AggregateName
        {
            get;
            set;
        }

        /// <summary>
        /// Path of The AggregateObject
        /// </summary>
        [XmlElement("AggregatePath")]
        string AggregatePath
        {
            get;
            set;
        }

        /// <summary>
        /// Component Name of The AggregateObject
        /// </summary>
        [XmlElement("AggregateComponentName")]
        string AggregateComponentName
        {
            get;
            set;
        }
        #endregion
    }
}
