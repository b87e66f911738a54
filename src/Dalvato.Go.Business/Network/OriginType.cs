namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// Defines the type of the device origin.
    /// </summary>
    public enum OriginType: short
    {
        /// <summary>
        /// Defines a device of a local site eihter physical or logical.
        /// </summary>
        Physical = 0,
        /// <summary>
        /// Defines a virtual device residing on a remote site.
        /// </summary>
        Logical = 1,

        // The name the resource values give a value from the data acquisition module.
        DAM = Physical
    }
}
