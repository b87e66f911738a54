namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Resource types enumeration
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// Sequential codes. Alarm is 4, the same value as ParametersConstants.ALARM_RESOURCE_TYPE.
        /// </summary>
        None = 0,
        AnalogInput = 1,
        DigitalInput = 2,
        Status = 3,
        Alarm = 4,
        AnalogOutput = 5,
        DigitalOutput = 6,

        // The kinds the resource descriptors' type texts give (XmlFormatting), and the further
        // kinds the Modbus TCP configurator (040) sorts resources by.
        Analog = 7,
        AnalogFloat = 8,
        Digital = 9,
        DigitalBitmask = 10,
        Unknown = 11,
        Counter = 12,
        Variable = 13,
        InitialDigitalValue = 14,
        RemoteConfigurableDiscrete = 15,
        InitialAnalogValue = 16,
        RemoteConfigurableRegister = 17,
        DigitalReadOnlyVariable = 18,
        AnalogReadOnlyVariable = 19,
        INVALID = 20,

        // The names the Modbus TCP configurator (040) gives the kinds above.
        [System.Xml.Serialization.XmlIgnore] ANALOG_INPUT = AnalogInput,
        [System.Xml.Serialization.XmlIgnore] DIGITAL_INTPUT = DigitalInput,
        [System.Xml.Serialization.XmlIgnore] STATE = Status,
        [System.Xml.Serialization.XmlIgnore] DIGITAL_ALARM = Alarm,
        [System.Xml.Serialization.XmlIgnore] ANALOG_OUTPUT = AnalogOutput,
        [System.Xml.Serialization.XmlIgnore] DIGITAL_OUTPUT = DigitalOutput,
        // The name the Lean resource descriptors (030) give a status resource.
        [System.Xml.Serialization.XmlIgnore] Parameter = Status,
        [System.Xml.Serialization.XmlIgnore] ALARM = Alarm,
        // The names the lean resources (030) give the input/output kinds.
        [System.Xml.Serialization.XmlIgnore] ReadOnly = AnalogInput,
        [System.Xml.Serialization.XmlIgnore] ReadWrite = AnalogOutput,
        [System.Xml.Serialization.XmlIgnore] OnOffDigitalInput = DigitalInput,
        [System.Xml.Serialization.XmlIgnore] OnOffDigitalOutput = DigitalOutput,
        // The names the filters, offline networks and formatters (030, 014) give the kinds above.
        [System.Xml.Serialization.XmlIgnore] AL = Alarm,
        [System.Xml.Serialization.XmlIgnore] AlarmState = Alarm,
        [System.Xml.Serialization.XmlIgnore] UserDefinedAlarm = Alarm,
        [System.Xml.Serialization.XmlIgnore] AnalogicGrandeur = Analog,
        [System.Xml.Serialization.XmlIgnore] DigitalGrandeur = Digital,
        [System.Xml.Serialization.XmlIgnore] AnalogAdjustable = AnalogOutput,
        [System.Xml.Serialization.XmlIgnore] DigitalAdjustable = DigitalOutput,
        // Kinds only the business layer names: any value (no type keyword), a hidden resource,
        // and the HACCP A3 resource the HACCP filtering profile keeps beside a device's first analog.
        AnyValue = 21,
        Hidden = 22,
        A3 = 23,
        Timer = 24,
        DiscreteAndAnalog = 25,
        ScanVariable
    }

    /// <summary>
    /// Resource types enumeration as flags
    /// </summary>
    [System.Flags]
    public enum ResourceTypeFlag
    {
        /// <summary>
        /// Unlike the enum above, None here is 1, a real bit. Each flag is 2 raised to its
        /// ResourceType code: Alarm is 2^4, which is 16.
        /// </summary>
        None = 1,
        AnalogInput = 2,
        DigitalInput = 4,
        Status = 8,
        Alarm = 16,
        AnalogOutput = 32,
        DigitalOutput = 64
    }
}
