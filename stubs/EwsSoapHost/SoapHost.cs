extern alias sysweb;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Ews;

namespace EwsSoapHost
{
    /// <summary>
    /// Stand-in for the IIS/xsp4 host of DataExchange.svc: serves POSTs to /DataExchange.svc on an
    /// HttpListener prefix (127.0.0.1) through the SoapDispatcher, with the real DataExchange service.
    /// As the ASP.NET host does, each request runs with an HttpContext whose paths map under the
    /// application folder (the services keep their subscriptions in ~/App_Data).
    /// </summary>
    public sealed class SoapHost : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly SoapDispatcher dispatcher = new SoapDispatcher(typeof(IDataExchange), new DataExchange());

        private readonly string appRoot;

        public SoapHost(string prefix, string appRoot = null)
        {
            listener.Prefixes.Add(prefix);
            this.appRoot = appRoot ?? AppDomain.CurrentDomain.BaseDirectory;
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        public void Start()
        {
            // What Global.Application_Start does first (the stand-in runs no Global.asax): the subscriptions folder.
            sysweb::System.Web.HttpContext.Current = new sysweb::System.Web.HttpContext(new AppRequest(appRoot));
            CreateSubscriptionsFolder();
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "EwsSoapHost" }.Start();
        }

        // A method of its own: the settings' type initializer (which maps the folder through the HttpContext) runs
        // when a method naming them is compiled, so not before the context above is set.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CreateSubscriptionsFolder()
        {
            Directory.CreateDirectory(Dalvato.Go.Ews.Services.ImplementationSettings.SubscriptionsFolder);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            using (var response = context.Response)
            {
                var request = context.Request;
                if (request.HttpMethod != "POST" || !request.Url.AbsolutePath.EndsWith("/DataExchange.svc", StringComparison.OrdinalIgnoreCase))
                {
                    response.StatusCode = request.HttpMethod != "POST" ? 405 : 404;
                    return;
                }
                try
                {
                    sysweb::System.Web.HttpContext.Current = new sysweb::System.Web.HttpContext(new AppRequest(appRoot));
                    var reply = dispatcher.Dispatch(request.Headers["SOAPAction"], request.ContentType, request.InputStream, out var status, out var contentType);
                    response.StatusCode = status;
                    response.ContentType = contentType;
                    response.OutputStream.Write(reply, 0, reply.Length);
                }
                catch (Exception e)
                {
                    // A request that is no SOAP envelope, or a reply body that does not serialize.
                    Console.Error.WriteLine(e);
                    response.StatusCode = 400;
                }
            }
        }

        /// <summary>The request as the application sees it: virtual paths map under the application folder.</summary>
        private sealed class AppRequest : sysweb::System.Web.Hosting.SimpleWorkerRequest
        {
            private readonly string root;

            public AppRequest(string root) : base("/", root, "DataExchange.svc", "", TextWriter.Null)
            {
                this.root = root;
            }

            public override string MapPath(string path) => Path.Combine(root, path.TrimStart('/'));
        }

        /// <summary>
        /// EwsSoapHost [port]: serves http://127.0.0.1:port/DataExchange.svc (port 8391 when not given).
        /// The Web API port comes from the sharedSettings BackendApiPort setting, as the EWS application reads it.
        /// </summary>
        public static void Main(string[] args)
        {
            if (ConfigurationManager.GetSection("sharedSettings") is NameValueCollection settings
                && uint.TryParse(settings["BackendApiPort"], out var apiPort))
            {
                ApiClient.ServerUrl = $"http://127.0.0.1:{apiPort}/api/";
            }
            var port = args.Length > 0 ? int.Parse(args[0]) : 8391;
            using (var host = new SoapHost($"http://127.0.0.1:{port}/"))
            {
                host.Start();
                Console.WriteLine($"EWS DataExchange.svc on http://127.0.0.1:{port}/DataExchange.svc, Web API {ApiClient.ServerUrl}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
