namespace System.Web
{
    public partial class HttpContext
    {
        /// <summary>
        /// Gives the context's own request, response, session, application or server for the
        /// type asked for; null for any other type.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(HttpRequest)) return Request;
            if (serviceType == typeof(HttpResponse)) return Response;
            if (serviceType == typeof(HttpSession)) return Session;
            if (serviceType == typeof(HttpServerUtility)) return Server;
            if (serviceType == typeof(HttpApplication)) return Application;
            return null;
        }
    }
}
