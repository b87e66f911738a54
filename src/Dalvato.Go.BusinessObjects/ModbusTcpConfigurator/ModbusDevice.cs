/*
 * Maps a modbusDevice XML element for XmlSerializer: the address and name come from attributes,
 * and the resources come from a resources element that holds resource items.
 */
namespace Dalvato.Go.BusinessObjects.ModbusTcpConfigurator
{
  using System.Xml.Serialization;

  [System.Serializable]
  [System.Diagnostics.DebuggerStepThrough]
  [System.ComponentModel.DesignerCategory("code")]
  [XmlType(AnonymousType=true)]
  [XmlRoot(ElementName="modbusDevice", Namespace="", IsNullable=false)]
  public class ModbusDevice
  {
      public ModbusDevice()
      {
          // Starts with an empty list, so a new device can take resources without a null check.
          this.Resources = new System.Collections.Generic.List<Resource>();
      }

      [System.Xml.Serialization.XmlAttributeAttribute("address")]
      public int Address { get; set; }

      [System.Xml.Serialization.XmlAttributeAttribute("name")]
      public string Name { get; set; }

      [System.Xml.Serialization.XmlArrayAttribute("resources")]
      [System.Xml.Serialization.XmlArrayItemAttribute("resource", IsNullable=true)]
      public System.Collections.Generic.List<Resource> Resources { get; set; }
  }
}
