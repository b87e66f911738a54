// Stand-in for Microsoft.AspNet.WebApi.Cors (EnableCors with one policy for all controllers):
// answers preflight requests and adds the Access-Control-Allow-* headers to cross-origin answers.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Cors;

namespace System.Web.Http.Cors
{
    public class EnableCorsAttribute : Attribute
    {
        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = Split(origins);
            Headers = Split(headers);
            Methods = Split(methods);
        }

        internal string[] Origins { get; }
        internal string[] Headers { get; }
        internal string[] Methods { get; }

        private static string[] Split(string list) => (list ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();

        internal static bool Allows(string[] allowed, string value) =>
            allowed.Contains("*") || allowed.Contains(value, StringComparer.OrdinalIgnoreCase);
    }
}

namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration configuration, EnableCorsAttribute policy)
        {
            configuration.MessageHandlers.Add(new CorsMessageHandler(policy));
        }

        private sealed class CorsMessageHandler : DelegatingHandler
        {
            private readonly EnableCorsAttribute _policy;

            internal CorsMessageHandler(EnableCorsAttribute policy)
            {
                _policy = policy;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string origin = request.Headers.TryGetValues("Origin", out var origins) ? origins.FirstOrDefault() : null;
                if (origin == null || !EnableCorsAttribute.Allows(_policy.Origins, origin))
                    return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

                string allowOrigin = _policy.Origins.Contains("*") ? "*" : origin;
                if (request.Method == HttpMethod.Options && request.Headers.TryGetValues("Access-Control-Request-Method", out var requested))
                {
                    string method = requested.First();
                    string[] headers = request.Headers.TryGetValues("Access-Control-Request-Headers", out var h)
                        ? h.SelectMany(v => v.Split(',')).Select(v => v.Trim()).Where(v => v.Length > 0).ToArray()
                        : new string[0];
                    if (!EnableCorsAttribute.Allows(_policy.Methods, method) || !headers.All(x => EnableCorsAttribute.Allows(_policy.Headers, x)))
                        return request.CreateResponse(HttpStatusCode.BadRequest);
                    HttpResponseMessage preflight = request.CreateResponse(HttpStatusCode.OK);
                    preflight.Headers.Add("Access-Control-Allow-Origin", allowOrigin);
                    preflight.Headers.Add("Access-Control-Allow-Methods", method);
                    if (headers.Length > 0)
                        preflight.Headers.Add("Access-Control-Allow-Headers", string.Join(",", headers));
                    return preflight;
                }

                HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                response.Headers.Add("Access-Control-Allow-Origin", allowOrigin);
                return response;
            }
        }
    }
}
