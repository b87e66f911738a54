namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Tipologia dell'azione
    /// </summary>
    public enum SchedulerActionTypeClass
    {
        /// <summary>
        /// The members after Undefined take implicit values 1 to 5 in the order shown.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Azione non utilizza
        /// </summary>
        Print,
        /// <summary>
        ///Azione di esportazione
        /// </summary>
        ExportToExcelFile,
        /// <summary>
        /// Azione di esportazione
        /// </summary>
        ExportToTextFile,
        /// <summary>
        /// Esecuzione di un comando di rete o globale
        /// </summary>
        NetworkCommand,
        /// <summary>
        /// I comandi esetesi possono avere anche ulteriori argmenti
        /// </summary>
        ExtendedCommand
    };
}
