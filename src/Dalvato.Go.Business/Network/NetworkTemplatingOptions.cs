namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// How a saved naming file (rules or snapshot) is applied to the hierarchy: whether it may
    /// change the networks (devices' online state), and whether an interface whose id is not found
    /// is looked up by its name. The naming pages give just the first, as a bool.
    /// </summary>
    public sealed class NetworkTemplatingOptions
    {
        /// <summary>
        /// Names only: no network changes, interfaces matched by id.
        /// </summary>
        public static NetworkTemplatingOptions Default
        {
            get { return new NetworkTemplatingOptions(); }
        }

        public bool AllowNetworkChanges { get; set; }

        public bool MatchInterfaceName { get; set; }

        public static implicit operator NetworkTemplatingOptions(bool allowNetworkChanges)
        {
            return new NetworkTemplatingOptions { AllowNetworkChanges = allowNetworkChanges };
        }
    }
}
