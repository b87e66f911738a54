namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Physical Networks Status Enumeration
    /// </summary>
    public enum PhysicalNetworkStatus
    {
        /// <summary>
        /// Explicit values keep stored numbers stable.
        /// </summary>
        None = 0,
        Available = 1,
        New = 2,
        NoLink = 3,
        Defect
    }
}
