/*
 * Records where a form-host aggregate sits and what it refers to: a Point and a Size for
 * placement, plus device, name, path and component strings, each written as its own XML element.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    [XmlRoot("FormHostAggregateObjectSerializable")]
    [XmlType("FormHostAggregateObjectSerializable")]
    public class FormHostAggregateObjectSerializable : ControlSerializable<FormHostAggregateObjectSerializable>, IFormHostAggregateObjectSerializable
    {

        /// <summary>
        /// XmlSerializer writes a Point as nested X and Y elements and a Size as Width and Height.
        /// </summary>
        [XmlElement("AggregateLocation")]
        public Point AggregateLocation { get; set; }

        [XmlElement("AggregateSize")]
        public Size AggregateSize { get; set; }

        [XmlElement("AggregateDeviceName")] 
        public string AggregateDeviceName { get; set; }


        [XmlElement("AggregateName")] 
        public string AggregateName { get; set; }

        [XmlElement("AggregatePath")] 
        public string AggregatePath { get; set; }

        [XmlElement("AggregateComponentName")]
        public string AggregateComponentName { get; set; }
    }
}
