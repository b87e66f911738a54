namespace Dalvato.Go.Presentation.Web.NetworkFilter
{
    /// <summary>
    /// Possible types of NetworkFilterChildNode
    /// </summary>
    public enum NetworksFilterChildNodeType
    {
        /// <summary>
        /// Text is the first member, so it is the default value of this enum.
        /// </summary>
        Text,
        Input
    }
}
