/*
 * Holds a named list of aggregate object records for XML serialization. AddObject creates the list
 * on first use, so callers need not check for null before adding.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    [XmlRoot("AggregateListSerializable")]
    [XmlInclude(typeof(AggregateObjectSerializable))]
    public class AggregateListSerializable : ControlSerializable<AggregateListSerializable>, IAggregateListSerializable
    {
        [XmlElement("AggregateName")] public string AggregateName { get; set; }

        [XmlArray("AggregateObjects")]
        [XmlArrayItem("AggregateObjectsItem")]
        public List<AggregateObjectSerializable> ObjectsList { get; set; }

        /// <summary>
        /// Nothing here checks for null or duplicate items, so the same instance or a null is
        /// appended as given.
        /// </summary>
        public void AddObject(AggregateObjectSerializable objectSerializable)
        {
            if (ObjectsList == null)
                ObjectsList = new List<AggregateObjectSerializable>();
            ObjectsList.Add(objectSerializable);
        }
    }
}
