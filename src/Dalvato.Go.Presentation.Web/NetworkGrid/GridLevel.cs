namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Network grid data is organized in three levels: level one is the NICs list,
    /// level two are the devices connected to that network, level 3 is the
    /// list of resources (e.g. alarms) with that device
    /// </summary>
    public enum GridLevel
    {
        /// <summary>
        /// One is the first member, so it is the default value of a GridLevel.
        /// </summary>
        One, // NIC
        Two, // physical device
        Three // resource
    }
}
