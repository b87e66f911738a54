using Dalvato.Go.Routing.Common;


namespace Dalvato.Go.Routing.Twin
{
    /// <summary>
    /// Configuration data structure for the Twin.
    /// </summary>
    public class TwinConfiguration : MultiServerConfiguration
    {
        /// <summary>
        /// This number represents the number of server polled by TWIN
        /// </summary>
        private const int NUMBER_OF_SERVERS_FOR_TWIN = 3;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TwinConfiguration () : base ( TwinConfiguration.NUMBER_OF_SERVERS_FOR_TWIN )
        {
        }
    }
}
