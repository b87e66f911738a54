/*
 * Holds a list of form-host aggregate records for XML serialization. Unlike the plain aggregate
 * list, it carries no AggregateName.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    [XmlRoot("FormHostAggregateListSerializable")]
    [XmlInclude(typeof(FormHostAggregateObjectSerializable))]
    public class FormHostAggregateListSerializable : ControlSerializable<FormHostAggregateListSerializable>, IFormHostAggregateListSerializable
    {
        [XmlArray("AggregateObjects")]
        [XmlArrayItem("AggregateObjectsItem")]
        public List<FormHostAggregateObjectSerializable> ObjectsList { get; set; }

        /// <summary>
        /// Creates the list lazily, because deserializing XML that lacks AggregateObjects leaves
        /// ObjectsList null. Items are appended without null or duplicate checks.
        /// </summary>
        public void AddObject(FormHostAggregateObjectSerializable objectSerializable)
        {
            if (ObjectsList == null)
                ObjectsList = new List<FormHostAggregateObjectSerializable>();
            ObjectsList.Add(objectSerializable);
        }
    }
}
