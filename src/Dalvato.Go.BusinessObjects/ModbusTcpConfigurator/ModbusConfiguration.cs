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

		// The names the Modbus TCP configurator gives them: the global alarm it groups, and the
		// single resources it copies.
		[XmlIgnore] GLOBAL_ALARM = GlobalAlarm,
		[XmlIgnore] Virtual = GlobalAlarm,
		[XmlIgnore] RESOURCES = SingleResource,
		[XmlIgnore] Televis = SingleResource,
		[XmlIgnore] Readable = SingleResource,
	}

	public enum ResourceSubType
	{

		Command,

		Parameter,

		Alarm,

		DigitalInput,

		AnalogInput,

        Status,

        // The names the Modbus TCP configurator uses: the same kinds under other spellings, then
        // the further kinds it sorts resources into.
        [XmlIgnore] Alaram = Alarm,
        [XmlIgnore] Commands = Command,
        [XmlIgnore] Parameters = Parameter,
        [XmlIgnore] State = Status,
        Unspecified,
        ParameterRead,
        ParameterWrite,
        SampledAnalog,
        Counter,
        Variable,
        Int32,
        UInt32,
        Real,
        ANALOG,
        INTEGER,
        GLOBAL_ALARM,
        ALARM_BOOLEAN,
        PTY_PTD_PFY_PFD,
        ReadOnlyDiscretes,
        ReadWriteDiscretes,
        ReadOnlyRegisters,
        ReadWriteRegisters
	}
}
