/*
 * Stands for one name/value pair written as the "name" and "value" attributes of a "field"
 * element; DeviceRecord.Close sets FieldName from the group name and slot.
 */
using System;
using System.Xml.Serialization;


namespace Dalvato.Go.Business.Services.Algorithms
{
    [Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType=true)]
    public sealed class RecordField
    {
        [XmlAttribute("name")]
        public string FieldName
        {
            get;
            set;
        }

        [XmlAttribute("value")]
        public string Value
        {
            get;
            set;
        }
    }
}
