// Stand-in for Microsoft.Owin.Hosting (WebApp.Start on HttpListener) and Microsoft.AspNet.WebApi.Owin
// (UseWebApi, HostAuthenticationFilter, SuppressDefaultHostAuthentication): each HttpListener
// request runs through the app's components; UseWebApi hands it to the real Web API HttpServer.
// A wildcard host in the start url ('+' or '*', every address of this machine) is replaced by the
// appSettings value "Owin:BindAddress" where one is set.
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.Hosting;
using Microsoft.Owin;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        /// <summary>Builds the app with TStartup's Configuration(IAppBuilder) and serves it on url until disposed.</summary>
        public static IDisposable Start<TStartup>(string url)
        {
            var builder = new AppBuilder();
            object startup = Activator.CreateInstance(typeof(TStartup));
            typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) }).Invoke(startup, new object[] { builder });
            return new ListenerServer(Prefix(url), builder.Build());
        }

        private static string Prefix(string url)
        {
            var uri = url.Replace("://+", "://wildcard").Replace("://*", "://wildcard");
            string bindAddress = ConfigurationManager.AppSettings["Owin:BindAddress"];
            if (!string.IsNullOrEmpty(bindAddress))
                uri = uri.Replace("://wildcard", "://" + bindAddress);
            uri = uri.Replace("://wildcard", "://+");
            return uri.EndsWith("/") ? uri : uri + "/";
        }
    }

    internal sealed class ListenerServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly AppFunc _app;

        internal ListenerServer(string prefix, AppFunc app)
        {
            _app = app;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "Owin listener " + prefix }.Start();
        }

        private void Accept()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                Task.Run(() => Serve(context));
            }
        }

        private async Task Serve(HttpListenerContext context)
        {
            try
            {
                await _app(new OwinContext(context)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                try { context.Response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        internal const string TicketsKey = "Owin.Tickets";

        /// <summary>Hands each request to Web API's HttpServer and writes its answer back.</summary>
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            var invoker = new HttpMessageInvoker(new HttpServer(configuration), disposeHandler: false);
            return app.Use(new Func<AppFunc, AppFunc>(next => context => Forward(invoker, context)));
        }

        private static async Task Forward(HttpMessageInvoker invoker, OwinContext context)
        {
            HttpListenerRequest inner = context.Request.Inner;
            var request = new HttpRequestMessage(new HttpMethod(inner.HttpMethod), inner.Url);
            if (inner.HasEntityBody)
            {
                // Read whole: disposing the request closes the listener's input stream, and Mono's listener then
                // reuses the connection without skipping a body the action left unread (the next request fails).
                var body = new System.IO.MemoryStream();
                inner.InputStream.CopyTo(body);
                body.Position = 0;
                request.Content = new StreamContent(body);
            }
            foreach (string name in inner.Headers.AllKeys)
            {
                string[] values = inner.Headers.GetValues(name);
                if (!request.Headers.TryAddWithoutValidation(name, values) && request.Content != null)
                    request.Content.Headers.TryAddWithoutValidation(name, values);
            }
            request.Properties["MS_IsLocal"] = new Lazy<bool>(() => inner.IsLocal);
            request.Properties[TicketsKey] = context.Tickets;

            using (request)
            using (HttpResponseMessage response = await invoker.SendAsync(request, CancellationToken.None).ConfigureAwait(false))
            {
                HttpListenerResponse output = context.Response.Inner;
                output.StatusCode = (int)response.StatusCode;
                if (response.ReasonPhrase != null)
                    output.StatusDescription = response.ReasonPhrase;
                foreach (var header in response.Headers.Where(h => h.Key != "Transfer-Encoding"))
                    foreach (string value in header.Value)
                        output.AppendHeader(header.Key, value);
                if (response.Content == null)
                {
                    output.ContentLength64 = 0;
                    return;
                }
                byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                foreach (var header in response.Content.Headers.Where(h => h.Key != "Content-Length"))
                    foreach (string value in header.Value)
                        output.AppendHeader(header.Key, value);
                output.ContentLength64 = body.Length;
                if (inner.HttpMethod != "HEAD")
                    await output.OutputStream.WriteAsync(body, 0, body.Length).ConfigureAwait(false);
            }
        }
    }
}

namespace System.Web.Http
{
    /// <summary>Authenticates a request with the ticket that the OWIN component of its type found.</summary>
    public class HostAuthenticationFilter : IAuthenticationFilter
    {
        public HostAuthenticationFilter(string authenticationType)
        {
            AuthenticationType = authenticationType;
        }

        public string AuthenticationType { get; }

        public bool AllowMultiple => true;

        public Task AuthenticateAsync(HttpAuthenticationContext context, CancellationToken cancellationToken)
        {
            if (context.Request.Properties.TryGetValue(WebApiAppBuilderExtensions.TicketsKey, out object value) &&
                value is System.Collections.Generic.Dictionary<string, Microsoft.Owin.Security.AuthenticationTicket> tickets &&
                tickets.TryGetValue(AuthenticationType, out var ticket))
            {
                context.Principal = new System.Security.Claims.ClaimsPrincipal(ticket.Identity);
            }
            return Task.CompletedTask;
        }

        public Task ChallengeAsync(HttpAuthenticationChallengeContext context, CancellationToken cancellationToken)
        {
            context.Result = new ChallengeResult(context.Result, AuthenticationType);
            return Task.CompletedTask;
        }

        private sealed class ChallengeResult : IHttpActionResult
        {
            private readonly IHttpActionResult _inner;
            private readonly string _scheme;

            internal ChallengeResult(IHttpActionResult inner, string scheme)
            {
                _inner = inner;
                _scheme = scheme;
            }

            public async Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
            {
                HttpResponseMessage response = await _inner.ExecuteAsync(cancellationToken).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.Unauthorized && !response.Headers.WwwAuthenticate.Any(h => h.Scheme == _scheme))
                    response.Headers.WwwAuthenticate.Add(new AuthenticationHeaderValue(_scheme));
                return response;
            }
        }
    }

    public static class OwinHttpConfigurationExtensions
    {
        /// <summary>Starts each request anonymous: only the HostAuthenticationFilters set its principal.</summary>
        public static void SuppressDefaultHostAuthentication(this HttpConfiguration configuration)
        {
            configuration.MessageHandlers.Insert(0, new PassiveAuthenticationMessageHandler());
        }

        private sealed class PassiveAuthenticationMessageHandler : DelegatingHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                HttpRequestContext requestContext = request.GetRequestContext();
                if (requestContext != null)
                    requestContext.Principal = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
