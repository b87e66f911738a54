using System.Xml.Serialization;

namespace Dalvato.Go.BusinessObjects.Modbus
{
	public enum ValueAccessOutcome
	{
		Ok,
		NoValue,
		DataAcquisitionStopped,
		NoLink,
		Offline,
		Inexistent,
		Error,
		InvalidArguments,
        ReadOnly,

        // The names the Modbus cartographer (020) gives the outcomes above; they add no outcomes.
        ParameterNotFound = Inexistent, DeviceOffline = Offline, DeviceNoLink = NoLink,
        AcquisitionStopped = DataAcquisitionStopped, ReadFailed = Error, WriteFailed = Error,
        WriteValueCheckFailed = Error, CommandNotAllowed = InvalidArguments
	}

    #pragma warning disable 1591
	public enum SlaveRegisterFormat
    { 
        /// <summary>
        /// The XmlEnum names are the serialized form, so renaming a member does not change the XML.
        /// </summary>
        [XmlEnum("signedINT")]
        SignedInt, 

        [XmlEnum("IEEE754")]
        IEEE754,

        // The names the Modbus TCP configurator uses: one register (16 bit) and two registers.
        [XmlIgnore] Basic = SignedInt,
        [XmlIgnore] Signed16 = SignedInt,
        [XmlIgnore] SingleOrdered = SignedInt,
        [XmlIgnore] Float32 = IEEE754,
        [XmlIgnore] DoubleOrdered = IEEE754
    }

    #pragma warning restore 1591

    /// <summary>
    /// Kinds of data a Modbus slave mapping can expose.
    /// </summary>
    public enum SlaveResourceType
    {
        SingleResource,
        GlobalAlarm,
        SingleParameter,
        SingleCommand
    }
}
