namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Device identification vs configuration enumeration
    /// </summary>
    public enum DeviceIdentificationStatus
    {
        /// <summary>
        /// The numbers are explicit, so stored values stay stable.
        /// </summary>
        None = 0,
        Idle = 1,
        Match = 2,
        PartialMatch = 3,
        Mismatch = 4,
        NoLink = 5,
        // The names the business layer (030) and the supervisor (020) give the outcomes above:
        // no device / no identity, never contacted yet, identified, not answering.
        [System.Xml.Serialization.XmlIgnore] NoIdSet = None,
        [System.Xml.Serialization.XmlIgnore] Undefined = None,
        [System.Xml.Serialization.XmlIgnore] NotIdentified = Idle,
        [System.Xml.Serialization.XmlIgnore] Unknown = Idle,
        [System.Xml.Serialization.XmlIgnore] Identified = Match,
        [System.Xml.Serialization.XmlIgnore] Known = Match,
        [System.Xml.Serialization.XmlIgnore] ValidIdentificationResult = Match,
        [System.Xml.Serialization.XmlIgnore] NotDetected = NoLink,
        [System.Xml.Serialization.XmlIgnore] NoValidDeviceDetected = NoLink,
        // Outcomes the business layer reads that the acquisition does not give.
        SettingUp = 6,
        IdentificationFailed = 7,
        NewOrReplacedDeviceAfterRollback = 8,
        DriverNotFound = 9
    }
}
