// Stand-in for the OWIN pieces the Web API start calls (Owin, Microsoft.Owin): the app builder that
// WebApiConfiguration fills, and the request/response views the OAuth provider reads and writes.
// Each request runs through the components in the order they were added.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Owin;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        /// <summary>Adds a component: here a Func&lt;AppFunc, AppFunc&gt; that wraps the next one.</summary>
        IAppBuilder Use(object middleware, params object[] args);
    }

    internal delegate Task AppFunc(OwinContext context);

    internal sealed class AppBuilder : IAppBuilder
    {
        private readonly List<Func<AppFunc, AppFunc>> _components = new List<Func<AppFunc, AppFunc>>();

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            _components.Add((Func<AppFunc, AppFunc>)middleware);
            return this;
        }

        internal AppFunc Build()
        {
            AppFunc app = context =>
            {
                context.Response.StatusCode = 404;
                return Task.CompletedTask;
            };
            for (int i = _components.Count - 1; i >= 0; i--)
                app = _components[i](app);
            return app;
        }
    }
}

namespace Microsoft.Owin
{
    public struct PathString
    {
        public PathString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public override string ToString() => Value ?? string.Empty;
    }

    public interface IFormCollection
    {
        string this[string key] { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; }
        PathString Path { get; }
        string RemoteIpAddress { get; }
        Task<IFormCollection> ReadFormAsync();
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
        ResponseCookieCollection Cookies { get; }
    }

    public sealed class ResponseCookieCollection
    {
        private readonly HttpListenerResponse _response;

        internal ResponseCookieCollection(HttpListenerResponse response)
        {
            _response = response;
        }

        public void Append(string key, string value)
        {
            _response.AppendHeader("Set-Cookie", Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? "") + "; path=/");
        }
    }

    internal sealed class FormCollection : IFormCollection
    {
        private readonly NameValueCollection _values;

        internal FormCollection(NameValueCollection values)
        {
            _values = values;
        }

        public string this[string key] => _values[key];
    }

    internal sealed class OwinRequest : IOwinRequest
    {
        private readonly HttpListenerRequest _request;
        private IFormCollection _form;

        internal OwinRequest(HttpListenerRequest request)
        {
            _request = request;
        }

        internal HttpListenerRequest Inner => _request;

        public string Method => _request.HttpMethod;

        public PathString Path => new PathString(_request.Url.AbsolutePath);

        public string RemoteIpAddress => _request.RemoteEndPoint?.Address.ToString();

        public string Authorization => _request.Headers["Authorization"];

        /// <summary>The url-encoded form of the body, read once and kept, as OWIN keeps it.</summary>
        public async Task<IFormCollection> ReadFormAsync()
        {
            if (_form == null)
            {
                string body = "";
                if ((_request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                    using (var reader = new StreamReader(_request.InputStream, _request.ContentEncoding))
                        body = await reader.ReadToEndAsync().ConfigureAwait(false);
                _form = new FormCollection(ParseForm(body));
            }
            return _form;
        }

        private static NameValueCollection ParseForm(string body)
        {
            var values = new NameValueCollection();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                values.Add(Decode(key), Decode(value));
            }
            return values;
        }

        private static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
    }

    internal sealed class OwinResponse : IOwinResponse
    {
        private readonly HttpListenerResponse _response;

        internal OwinResponse(HttpListenerResponse response)
        {
            _response = response;
            Cookies = new ResponseCookieCollection(response);
        }

        internal HttpListenerResponse Inner => _response;

        public int StatusCode
        {
            get => _response.StatusCode;
            set => _response.StatusCode = value;
        }

        public ResponseCookieCollection Cookies { get; }
    }

    /// <summary>One request on its way through the components; Tickets holds the bearer identities found.</summary>
    internal sealed class OwinContext
    {
        internal OwinContext(HttpListenerContext context)
        {
            Request = new OwinRequest(context.Request);
            Response = new OwinResponse(context.Response);
        }

        public OwinRequest Request { get; }
        public OwinResponse Response { get; }
        public Dictionary<string, Security.AuthenticationTicket> Tickets { get; } = new Dictionary<string, Security.AuthenticationTicket>();
    }
}
