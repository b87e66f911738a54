/*
 * Sets up React.NET in ASP.NET so that registrations marked as per-request singletons are tied to
 * the HTTP request. Initialize passes a lifetime wrapper to Initializer.Initialize and registers
 * an HTTP module that disposes per-request objects when each request ends.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using React.TinyIoC;
using React.Web.TinyIoC;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;

namespace React.Web
{
    /// <summary>
    /// Method to initialise React.NET within a web application (MVC, etc)
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal static class WebInitializer
    {
        /// <summary>
        /// Call to initialise React.NET in a web application.
        /// </summary>
        public static void Initialize()
        {
            Initializer.Initialize(AsPerRequestSingleton);

            // Register our IDisposable hook
            DynamicModuleUtility.RegisterModule(typeof(IocPerRequestDisposal));
        }

        private static TinyIoCContainer.RegisterOptions AsPerRequestSingleton(TinyIoCContainer.RegisterOptions registerOptions)
        {
            // Wraps the given options in a custom lifetime manager backed by
            // HttpContextLifetimeProvider, labelled "per request singleton".
            return TinyIoCContainer.RegisterOptions.ToCustomLifetimeManager(registerOptions: registerOptions, lifetimeProvider: new HttpContextLifetimeProvider(), name: "per request singleton");
        }

        private class IocPerRequestDisposal : IHttpModule
        {
            public void Init(HttpApplication context)
            {
                // Runs after every request so that objects held by the per-request provider are
                // released.
                context.EndRequest += delegate { HttpContextLifetimeProvider.DisposeAll(); };
            }

            public void Dispose()
            {
            }
        }
    }
}
