/*
 * Maps a command and its arguments to and from XML through XmlSerializer attributes. The id and
 * the value type are stored as attribute text, and typed properties convert that text on every
 * access through ResourceId.TryParse and XmlFormatting.DataValueTypeMap.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business.Services;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Network.Descriptors
{
    [XmlType(AnonymousType = true)]
    public class CommandDescriptor
    {
        private List<ArgumentDescriptor> _arguments;

        public CommandDescriptor()
        {
        }

        [XmlElement("argument")]
        public List<ArgumentDescriptor> Arguments
        {
            // The list is created on first read, so callers and the serializer never see null.
            // Assigning null only resets it, and the next read creates a new empty list.
            get { return _arguments ?? (_arguments = new List<ArgumentDescriptor>()); }
            set
            {
                _arguments = value;
            }
        }
        [XmlIgnore]
        public ResourceId Id
        {
            // Parsed afresh from IdAsString on each read, so the XML text stays the only stored
            // copy of the id.
            get { return ResourceId.TryParse(this.IdAsString); }
            // A null id is written as an empty string rather than left as null.
            set { this.IdAsString = value == null ? "" : value.ToString(); }
        }
        [XmlAttribute("id")]
        public string IdAsString { get; set; }
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ArgumentDescriptor
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
        [XmlIgnore]
        public DataValueType ValueType
        {
            // The map is indexed by text here and by enum in the setter, so both directions go
            // through the same shared lookup.
            get { return XmlFormatting.DataValueTypeMap[ValueTypeAsText]; }
            set { ValueTypeAsText = XmlFormatting.DataValueTypeMap[value]; }
        }
        [XmlAttribute("valueType")]
        public string ValueTypeAsText { get; set; }
    }
}
