namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Comando eseguibile dall'utente
    /// </summary>
    public enum SchedulerCommandType
    {
        /// <summary>
        /// Tipo Globale o di rete
        /// </summary>
        NetworkOrGlobal = 0,
        /// <summary>
        /// Tipo estesa
        /// </summary>
        Extended
    };
}
