namespace System.Web
{
    public enum HttpCacheability
    {
        NoCache = 1,
        Private = 2,
        Server = 3,
        ServerAndNoCache = 3,
        Public = 4,
        ServerAndPrivate = 5
    }

    /// <summary>
    /// The cache setting a page chooses for its response.
    /// </summary>
    public sealed class HttpCachePolicy
    {
        public HttpCacheability Cacheability { get; private set; }

        public void SetCacheability(HttpCacheability cacheability)
        {
            Cacheability = cacheability;
        }
    }
}
