using System.Xml.Serialization;

namespace Dalvato.Go.BusinessObjects.ModbusTcpConfigurator
{
    public enum ResourceType
	{

		/// <summary>
		/// The serialized XML names are lower camel case.
		/// </summary>
		[XmlEnum("globalAlarm")]
		GlobalAlarm,

		[XmlEnum("singleResource")]
		SingleResource,
	}

	public enum ResourceSubType
	{

		Command,

		Parameter,

		Alarm,

		DigitalInput,

		AnalogInput,

        Status
	}
}
