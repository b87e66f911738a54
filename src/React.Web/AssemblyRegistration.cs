using System.Web;
using System.Diagnostics;
using System.Web.Caching;
using System.Web.Hosting;
using React.TinyIoC;

namespace React.Web
{
    /// <summary>
    /// Class to add Web (MVC) specific React IoC registrations.
    /// </summary>
    public class AssemblyRegistration : IAssemblyRegistration
    {
        /// <summary>
        /// Registers components related to ASP.NET.
        /// </summary>
        /// <param name="container">The TinyIoC container.</param>
        public void Register(TinyIoCContainer container)
        {
            // Skipped outside ASP.NET hosting, for example in a console host, because the
            // delegates below read HttpContext.Current.
            if (!IsInAspNet())
            {
                Trace.WriteLine("Warning: The current application references React.Web but is not an ASP.NET Web Application. Not running webapp IoC initialisation!");
                return;
            }

            // One instance per web request, released when that request ends.
            container.Register<IFileSystem, AspNetFileSystem>().AsPerRequestSingleton();
            container.Register<ICache, AspNetCache>().AsPerRequestSingleton();

            // HttpContext is not thread safe. The IoC delegates here also promise that HttpContext/Server/Request.. etc
            // will be resolved per-request, and matched too.
            container.Register<HttpContextBase>((c, o) => new HttpContextWrapper(HttpContext.Current));
            container.Register<HttpServerUtilityBase>((c, o) => c.Resolve<HttpContextBase>().Server);
            container.Register<HttpRequestBase>((c, o) => c.Resolve<HttpContextBase>().Request);
            container.Register<HttpResponseBase>((c, o) => c.Resolve<HttpContextBase>().Response);
            // HttpRuntime.Cache is application-wide. Each request gets its own AspNetCache
            // wrapper, but all of them read and write the same entries.
            container.Register<Cache>((c, o) => HttpRuntime.Cache);
        }

        /// <summary>
        /// Checks if the current code is running in ASP.NET.
        /// </summary>
        /// <returns>True if in ASP.NET; otherwise, false.</returns>
        public static bool IsInAspNet()
        {
            return HostingEnvironment.IsHosted;
        }
    }
}
