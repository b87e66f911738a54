namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// Base configuration for AT modem drivers.
    /// </summary>
    public abstract class ATModemConfiguration : RouterData
    {
        //
        // Constructors.
        //

        /// <summary>
        /// Constructor.
        /// </summary>
        protected ATModemConfiguration()
        {
        }
    }
}
