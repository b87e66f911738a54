namespace Dalvato.Go.Constants.Enums.Legacy
{
    /// <summary>
    /// Manager type for Televis Compact
    /// </summary>
    public enum ManagerType
    {
        /// <summary>
        /// Its value is 0, whereas SupervisorManagerType.CompactProxy is 2.
        /// </summary>
        CompactProxy = 0
    }
}
