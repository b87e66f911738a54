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
        [System.Xml.Serialization.XmlIgnore] Valid = Initialized
    }
}
