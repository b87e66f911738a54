using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;

namespace Dalvato.Go.Backend.Shared
{
    /// <summary>
    /// Client of the service's Web API (002): builds "controller/action[/extra...]" requests under
    /// ServerUrl, sends them with RestSharp and reads the JSON replies with Json.NET, as the Web API
    /// writes them. ServerUrl defaults to the Web API's default port on this machine.
    /// </summary>
    public static class ApiClient
    {
        private static readonly object ClientLock = new object();
        private static RestClient client;
        private static string clientUrl;

        public static string ServerUrl { get; set; } = $"http://127.0.0.1:{SupervisorConstants.DefaultApiPort}/api/";

        private static RestClient Client
        {
            get
            {
                lock (ClientLock)
                {
                    if (client == null || clientUrl != ServerUrl)
                    {
                        clientUrl = ServerUrl;
                        client = new RestClient(new RestClientOptions(clientUrl));
                        client.UseNewtonsoftJson();
                    }
                    return client;
                }
            }
        }

        public static Stopwatch InitStats()
        {
            return Stopwatch.StartNew();
        }

        public static void CollectStats(Stopwatch stopwatch, RestRequest request, RestResponse response)
        {
            stopwatch.Stop();
            Tracer.Trace(TraceLevel.Verbose, $"ApiClient: {request.Method} {request.Resource} => {(int)(response?.StatusCode ?? 0)} in {stopwatch.ElapsedMilliseconds} ms");
        }

        public static RestRequest BuildRestRequest(List<KeyValuePair<string, string>> headers, string controller, string action,
            object queryStringData = null, params string[] extras)
        {
            var request = BuildRequest(headers, controller, action, Method.Get, extras);
            if (queryStringData == null)
            {
                return request;
            }

            const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance;
            foreach (var property in queryStringData.GetType().GetProperties(Public))
            {
                AddQueryParameter(request, property.Name, property.GetValue(queryStringData));
            }
            foreach (var field in queryStringData.GetType().GetFields(Public))
            {
                AddQueryParameter(request, field.Name, field.GetValue(queryStringData));
            }
            return request;
        }

        public static RestRequest BuildPostRestRequest(List<KeyValuePair<string, string>> headers, string controller, string action,
            params string[] extras)
        {
            return BuildRequest(headers, controller, action, Method.Post, extras);
        }

        public static RestResponse<T> Get<T>(RestRequest request, int timeout = 0)
        {
            request.Method = Method.Get;
            SetTimeout(request, timeout);
            return Client.Execute<T>(request);
        }

        public static RestResponse<TResponse> Post<TRequest, TResponse>(TRequest data, RestRequest request, int timeout = 0)
        {
            request.Method = Method.Post;
            request.AddJsonBody<object>(data);
            SetTimeout(request, timeout);
            return Client.Execute<TResponse>(request);
        }

        /// <summary>
        /// Posts the request as it is built, with the files added to it (multipart form data).
        /// </summary>
        public static RestResponse<T> Upload<T>(RestRequest request, int timeout = 0)
        {
            request.Method = Method.Post;
            SetTimeout(request, timeout);
            return Client.Execute<T>(request);
        }

        /// <summary>
        /// Posts the data as JSON to a remote invocation and gives the raw reply (its content goes
        /// back to the browser as it is).
        /// </summary>
        public static RestResponse PostRemoteInvocation<TRequest>(TRequest data, RestRequest request, int timeout = 0)
        {
            request.Method = Method.Post;
            request.AddJsonBody<object>(data);
            SetTimeout(request, timeout);
            return Client.Execute(request);
        }

        /// <summary>
        /// Sends the request as it is built, with the POST verb when isPost is set, and gives the raw reply.
        /// </summary>
        public static RestResponse RawRequest(RestRequest request, bool isPost = false, int timeout = 0)
        {
            if (isPost)
            {
                request.Method = Method.Post;
            }
            SetTimeout(request, timeout);
            return Client.Execute(request);
        }

        private static RestRequest BuildRequest(List<KeyValuePair<string, string>> headers, string controller, string action,
            Method method, string[] extras)
        {
            var resource = string.IsNullOrEmpty(action) ? controller : controller + "/" + action;
            foreach (var extra in extras ?? Array.Empty<string>())
            {
                if (extra != null)
                {
                    resource += "/" + extra;
                }
            }

            var request = new RestRequest(resource, method);
            foreach (var header in headers ?? new List<KeyValuePair<string, string>>())
            {
                request.AddHeader(header.Key, header.Value);
            }
            return request;
        }

        private static void AddQueryParameter(RestRequest request, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            // A list goes as the same name repeated, as Web API binds an array from the query string.
            if (value is System.Collections.IEnumerable values && !(value is string))
            {
                foreach (var item in values)
                {
                    AddQueryParameter(request, name, item);
                }
                return;
            }
            var text = value is DateTime time
                ? time.ToString("o", CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            request.AddQueryParameter(name, text);
        }

        private static void SetTimeout(RestRequest request, int timeout)
        {
            if (timeout > 0)
            {
                request.Timeout = timeout;
            }
        }
    }
}
