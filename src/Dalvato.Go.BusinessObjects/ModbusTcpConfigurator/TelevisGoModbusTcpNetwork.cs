/*
 * Holds the Modbus devices serialized as the network element of the configuration XML and writes
 * their resources out as a CSV table. The constructor starts with an empty device list, so
 * ExportToCsv can iterate it before anything is added.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Text;
using System.IO;
using System;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.BusinessObjects.ModbusTcpConfigurator
{
    /// <remarks/>
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false, ElementName="televisGoModbusTCPNetwork")]
    public class TelevisGoModbusTcpNetwork 
    {
	    public TelevisGoModbusTcpNetwork()
	    {
		    ModbusDevices = new List<ModbusDevice>();
	    }
	    
		/// <remarks/>
		[XmlArray("modbusDevices")]
		[XmlArrayItem("modbusDevice", IsNullable = false)]
		public List<ModbusDevice> ModbusDevices { get; set; }

	    /// <summary>
	    /// Writes one header line, then one row per coordinate string of each resource of each
	    /// device, in list order. The writer opens the path in append mode after SafeDelete has
	    /// been called on it. Every cell after the first starts with a space, matching the header.
	    /// </summary>
	    public void ExportToCsv(string filePath, string separator = ",")
	    {
		    try
		    {
				string cell_delimiter = separator;

				FileSystemHelper.SafeDelete(filePath, false);

			    using (StreamWriter file = new StreamWriter(filePath, true, Encoding.UTF8))
			    {
				    file.WriteLine("TelevisGo Name" + cell_delimiter + " TelevisGo Coordinates" + cell_delimiter + " TelevisGo Type" + cell_delimiter
						                + " Modbus Device Address" + cell_delimiter + " Modbus Registry" + cell_delimiter + " Format");

				    foreach (var modbusDevice in ModbusDevices)
				    foreach (var resource in modbusDevice.Resources)
				    for (var i = 0; i < resource.TelevisResourceCoordinates.Count; i++)
				    {
					    // Names are read by the coordinate index, so TelevisResourceNames needs at
					    // least as many entries as TelevisResourceCoordinates, or this throws
					    // ArgumentOutOfRangeException. The text cells go through AsCsvField with
					    // the separator and CRLF. The device address and register number are
					    // written directly.
					    var name = StringHelper.AsCsvField(resource.TelevisResourceNames[i], cell_delimiter, "\r\n");
					    var coordinates = StringHelper.AsCsvField(resource.TelevisResourceCoordinates[i], cell_delimiter, "\r\n");
					    var type = StringHelper.AsCsvField(resource.SubType.ToString(), cell_delimiter, "\r\n");
						var format = StringHelper.AsCsvField(resource.Format.ToString(), cell_delimiter, "\r\n");
					    file.WriteLine($"{name}{cell_delimiter} {coordinates}{cell_delimiter} {type}{cell_delimiter} {modbusDevice.Address}{cell_delimiter} {resource.ModbusRegistry}{cell_delimiter} {format}");
				    }
			    }
		    }
		    catch (Exception)
		    {
			    throw;
		    }
	    }
	}
}
