namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Depth of history read with each instance; InstanceOnly is the zero default.
    /// </summary>
    public enum HistoricalAlarmQueryLevel
    {
        /// <summary>
        /// In questo livello specifichiamo di scaricare solo
        /// le istanze di allarme, senza lettura degli stati
        /// interni, esterni e delle azioni corrispondenti.
        /// Per le istanze chiuse ciò comporta che alcuni attributi
        /// saranno non disponibili (durata, tipo di chisura, ecc.).
        /// </summary>
        InstanceOnly = 0,

        /// <summary>
        /// In questo livello, specifichiamo di scaricare le istanze
        /// di allarmi il cui periodo di apertura/chiusura
        /// interseca il periodo specificato.
        /// Inoltre viene letta la relativa storia (tutti
        /// gli stati interni, esterni e le azioni di allarme).
        /// Nota: per le istanze di allarmi che hanno aperto prima
        /// del periodo specificato e che sono chiuse all'interno
        /// dello stesso, verranno anche scaricate le azioni
        /// all'interno della finestra temporale.
        /// </summary>
        InstanceAndStatuses
    }
}
