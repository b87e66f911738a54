/*
 * Describes one resource in the Modbus TCP configuration XML: a register number and format, plus
 * the coordinate strings and names it maps to. ContentType classifies the resource from Type and
 * SubType. Coordinates uses that classification to pick which ElementCoordinates subclass parses
 * the stored strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Modbus;

namespace Dalvato.Go.BusinessObjects.ModbusTcpConfigurator
{
    /// <remarks/>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false, ElementName="resource")]
    public class Resource
    {
	    /// <summary>
	    /// Starts both lists empty, so Coordinates can read Count on an instance whose lists were
	    /// never assigned.
	    /// </summary>
	    public Resource()
	    {
		    TelevisResourceCoordinates = new List<string>();
			TelevisResourceNames = new List<string>();
	    }
	    
		[XmlIgnore]
	    public SlaveResourceType ContentType
	    {
		    // The GlobalAlarm type is checked first, so it wins over any subtype. Otherwise the
		    // Parameter and Command subtypes pick their kinds, and anything else counts as a
		    // single resource.
		    get
		    {
			    if (Type == ResourceType.GlobalAlarm)
				    return SlaveResourceType.GlobalAlarm;
				if (SubType == ResourceSubType.Parameter)
					return SlaveResourceType.SingleParameter;
				if (SubType == ResourceSubType.Command)
					return SlaveResourceType.SingleCommand;
				return SlaveResourceType.SingleResource;
		    }
	    }

		[XmlIgnore]
		public List<ElementCoordinates> Coordinates
		{
			// Builds a new list on every read. The single kinds parse only the first string and
			// ignore the rest, while a global alarm parses every string. The parameter and command
			// Parse methods return null on bad text, so such entries land in the list as null.
			get
			{
				var result = new List<ElementCoordinates>();
				if (TelevisResourceCoordinates.Count == 0) return result;
				switch (ContentType)
				{
					case SlaveResourceType.SingleResource:
						result.Add(ResourceCoordinates.Parse(TelevisResourceCoordinates[0]));
						break;
					case SlaveResourceType.GlobalAlarm:
						result.AddRange(TelevisResourceCoordinates.Select(t => (ElementCoordinates)ResourceCoordinates.Parse(t)));
						break;
					case SlaveResourceType.SingleParameter:
						result.Add(ParameterCoordinates.Parse(TelevisResourceCoordinates[0]));
						break;
					case SlaveResourceType.SingleCommand:
						result.Add(CommandCoordinates.Parse(TelevisResourceCoordinates[0]));
						break;
					default:
						// Reached only if ContentType yields a value other than the four cases
						// above.
						throw new ArgumentOutOfRangeException();
				}
				return result;
			}
		}

		/// <remarks/>
		[XmlAttribute("format")]
		public SlaveRegisterFormat Format { get; set; }

		/// <remarks/>
		[XmlAttribute("modbusRegistry")]
		public int ModbusRegistry { get; set; }

		/// <remarks/>
		[XmlAttribute("type")]
		public ResourceType Type { get; set; }

		/// <remarks/>
		[XmlAttribute("subType")]
		public ResourceSubType SubType { get; set; }

		/// <remarks/>
		[XmlArray("televisResourceCoordinates")]
		[XmlArrayItem("televisResourceCoordinate", IsNullable = false)]
		public List<string> TelevisResourceCoordinates { get; set; }

		/// <remarks/>
		[XmlArray("televisResourceNames")]
		[XmlArrayItem("televisResourceName", IsNullable = false)]
		public List<string> TelevisResourceNames { get; set; }
    }
}
