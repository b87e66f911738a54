using System;

namespace Dalvato.Go.Constants.Enums
{
    [FlagsAttribute]
    public enum ValueStatus
    {
        /// <summary>
        /// NotInitialized is 0, so it cannot be tested with HasFlag and needs an equality check
        /// instead.
        /// </summary>
        NotInitialized = 0x00,
        Initialized = 0x01, // dal device c'e' il valore
        ErrorConditionOn = 0x02,    // per le sonde indica errore sonda
        ErrorConditionMissing = 0x04, // Non in uso, indica malfunzionamento sonda buone norme
        Undecided = 0x08, // il valore al device ha un valore di stato virtuale, significa che dal device non si legge consistentemente (neanche errore sonda)
        NoLink = 0x10, // nessun collegamento - dispositivo non responsivo (non ancora inizializzato)
        // The name the living values (030) and the supervisor give Initialized: a value is there.
        [System.Xml.Serialization.XmlIgnore] Valid = Initialized,
        // The names the business layer (030, 014, 020, 002) gives the same states: a value there,
        // an error in it, no value ever, an inconsistent (virtual) value, no link to the device.
        [System.Xml.Serialization.XmlIgnore] ValueOk = Initialized,
        [System.Xml.Serialization.XmlIgnore] ValuePresent = Initialized,
        [System.Xml.Serialization.XmlIgnore] ValidValue = Initialized,
        [System.Xml.Serialization.XmlIgnore] Acquired = Initialized,
        [System.Xml.Serialization.XmlIgnore] NotMapped = Initialized,
        [System.Xml.Serialization.XmlIgnore] Error = ErrorConditionOn,
        [System.Xml.Serialization.XmlIgnore] Erroneous = ErrorConditionOn,
        [System.Xml.Serialization.XmlIgnore] Fault = ErrorConditionOn,
        [System.Xml.Serialization.XmlIgnore] CalcError = ErrorConditionOn,
        [System.Xml.Serialization.XmlIgnore] Invalid = NotInitialized,
        [System.Xml.Serialization.XmlIgnore] Undefined = NotInitialized,
        [System.Xml.Serialization.XmlIgnore] NeverCommunicated = NotInitialized,
        [System.Xml.Serialization.XmlIgnore] Unknown = Undecided,
        [System.Xml.Serialization.XmlIgnore] Unevaluable = ErrorConditionOn,
        [System.Xml.Serialization.XmlIgnore] NotReady = Undecided,
        [System.Xml.Serialization.XmlIgnore] NotAvailable = NoLink,
        [System.Xml.Serialization.XmlIgnore] ValueNotAvailable = NoLink,
        [System.Xml.Serialization.XmlIgnore] MissingAcquisition = NoLink,
        [System.Xml.Serialization.XmlIgnore] NotAcquired = NoLink,
        [System.Xml.Serialization.XmlIgnore] Timeout = NoLink,
        // A filter holds the value back (the alarm values skip it); nothing in the acquisition sets it.
        FilterActive = 0x20
    }
}
