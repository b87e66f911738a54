namespace Dalvato.Go.Common.Networking
{
    /// <summary>
    /// The section of a DNS answer a record came from.
    /// </summary>
    public enum DnsReplyType
    {
        Reply,
        Authoritative,
        Additional
    }
}
