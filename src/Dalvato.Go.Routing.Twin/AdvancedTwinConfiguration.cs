using Dalvato.Go.Routing.Common;
using Dalvato.Go.Routing.SMSViaModem;

namespace Dalvato.Go.Routing.Twin
{
    /// <summary>
    /// Twin's specialized router configuration
    /// </summary>
    public class AdvancedTwinConfiguration : MixedRouterConfiguration
    {
        /// <summary>
        /// A reference to the specialized router's configuration, mapped as data 0
        /// </summary>
        public TwinConfiguration TwinConfiguration
        {
            // Index 0 must match the position of TwinConfiguration in RouterDataInitialization;
            // the "as" cast yields null if the order there changes.
            get { return RouterData[0] as TwinConfiguration; }
        }

        /// <summary>
        /// A reference to the Modem SMS configuration mapped as data 1.
        /// </summary>
        public ModemSMSConfiguration ModemSMSConfiguration
        {
            // Index 1 pairs with ModemSMSConfiguration in RouterDataInitialization, so both arrays
            // must keep the same order.
            get { return RouterData[1] as ModemSMSConfiguration; }
        }

        /// <summary>
        /// This property informs the <code>MixedRouter</code> about the classes to
        /// use in order to correctly initialize all specialized routers; each class is
        /// paired with the correct configuration via RouterConfigurationMapping attributes.
        /// </summary>
        protected override RouterData[] RouterDataInitialization
        {
            // A new array is built on every read, so the order here (Twin first, modem SMS second)
            // fixes the indexes used by the two properties above.
            get { return new RouterData[] {new TwinConfiguration(), new ModemSMSConfiguration()}; }
        }
    }
}
