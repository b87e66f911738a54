using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Dalvato.Go.BusinessObjects.ModbusTcpConfigurator
{
    /// <remarks/>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false, ElementName="modbusTCPInterfaceProject")]
    public class Project
    {
        
        /// <remarks/>
        [XmlElement("televisGoModbusTCPNetwork")]
        public TelevisGoModbusTcpNetwork ModbusTcpNetwork { get; set; }
        
        /// <remarks/>
        [XmlAttribute("networkFilePath")]
        public string NetworkFilePath { get; set; }

		/// <remarks/>
		[XmlArray("deviceLogicalNames")]
		[XmlArrayItem("deviceLogicalName", IsNullable = false)]
		public List<DeviceLogicalName> DeviceLogicalNames { get; set; }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false, ElementName="deviceLogicalName")]
    public class DeviceLogicalName
    {            
        /// <remarks/>
        [XmlAttribute("address")]
        public int Address { get; set; }

        /// <remarks/>
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
}
