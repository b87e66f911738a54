/*
 * Stores the type and name of one aggregate member as XML elements. XmlType names the class when
 * it appears as a typed item inside an aggregate list.
 */
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    [XmlRoot("AggregateObjectSerializable")]
    [XmlType("AggregateObjectSerializable")]
    public class AggregateObjectSerializable : ControlSerializable<AggregateObjectSerializable>, IAggregateObjectSerializable
    {
        [XmlElement("ObjectType")] public string ObjectType { get; set; }

        [XmlElement("ObjectName")] public string ObjectName { get; set; }

    }
}
