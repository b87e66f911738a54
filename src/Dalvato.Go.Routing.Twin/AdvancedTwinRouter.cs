using System;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Constants;
using Dalvato.Go.Routing.Common;
using Dalvato.Go.Routing.SMSViaModem;

namespace Dalvato.Go.Routing.Twin
{
    /// <summary>
    /// Twin's mixed protocol router
    /// </summary>
    public class AdvancedTwinRouter : MixedRouter<AdvancedTwinConfiguration>
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        public static readonly Guid GUID = new Guid("2F943AC8-6889-480d-8714-A83BD3372F63");

        /// <summary>
        /// Default constructor
        /// </summary>
        public AdvancedTwinRouter() : this(new AdvancedTwinConfiguration())
        {}

        /// <summary>
        /// Constructor with given configuration
        /// </summary>
        /// <param name="conf"></param>
        public AdvancedTwinRouter(AdvancedTwinConfiguration conf) : base(conf)
        {}


        /// <summary>
        /// Unique ID for this router
        /// </summary>
        public override Guid Id
        {
            // Differs from TwinRouter's own Id, so the combined router and the plain network
            // router are told apart.
            get { return GUID; }
        }
    

        /// <summary>
        /// Route type of the specialized router
        /// </summary>
        public override EnumeratedRouteType RouteType
        {
            // AdvTWIN marks the combined router; the network-only TwinRouter reports TWIN.
            get { return EnumeratedRouteType.AdvTWIN; }
        }

        /// <summary>
        /// Dictionary key of the router name
        /// </summary>
        public override short NameKey
        {
            // Shares the name key with TwinRouter, so both routers show the same display name.
            get { return ( short ) DictionaryConstants.TELEVIS_TWIN.Key; }
        }

        /// <summary>
        /// This methods has to be overrided in order to correctly initialize each
        /// specialized router paired with its own configuration.
        /// </summary>
        protected override Router[] RoutersInitialization ( AdvancedTwinConfiguration configuration )
        {
            // Each router receives the configuration at the same position as in
            // RouterDataInitialization: network delivery first, then SMS through the modem.
            return new Router[]
                       {
                           new TwinRouter( configuration.TwinConfiguration ),
                           new ModemSMSRouter( configuration.ModemSMSConfiguration )
                       };
        }
    }
}
