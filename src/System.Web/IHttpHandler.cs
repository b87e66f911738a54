namespace System.Web
{
    /// <summary>
    /// Serves one request for the extensions it is registered under (HttpApplication.Pagecontentproviders).
    /// </summary>
    public interface IHttpHandler
    {
        void ProcessRequest(HttpContext context);

        bool IsReusable { get; }
    }
}
