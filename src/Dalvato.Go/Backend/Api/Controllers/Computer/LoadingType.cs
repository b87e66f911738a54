namespace Dalvato.Go.Backend.Api.Controllers.Computer
{
    /// <summary>
    /// The loading type of the device.
    /// </summary>
    public enum LoadingType
    {
        /// <summary>
        /// Explicit values are fixed; zero is the default when unset.
        /// </summary>
        Other = 0,

        Driver = 1,

        Algorithm = 2
    }
}
