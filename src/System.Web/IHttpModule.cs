namespace System.Web
{
    /// <summary>
    /// A module that hooks into the application's request processing.
    /// </summary>
    public interface IHttpModule : IDisposable
    {
        void Init(HttpContext context);
    }
}
