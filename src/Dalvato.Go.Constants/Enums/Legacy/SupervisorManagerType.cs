namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Supervisor Manager Enumeration: Televis (Micronet proxy), CompactProxy (Modbus proxy)
    /// </summary>
    public enum SupervisorManagerType
    {
        /// <summary>
        /// The numbers differ from Legacy.ManagerType, where CompactProxy is 0.
        /// </summary>
        None = 0,
        TelevisProxy = 1,
        CompactProxy = 2
    }
}
