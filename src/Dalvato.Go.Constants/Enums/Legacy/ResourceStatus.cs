namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// ENUM _ Gestione dello Status delle Variabili Collegate in Rete.
    /// </summary>
    public enum ResourceStatus
    {
        /// <summary>
        /// None is -1, so the default 0 means Active.
        /// </summary>
        None = -1,
        Active = 0,
        OffLine = 1,
    }
}
