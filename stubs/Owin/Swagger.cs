// Stand-in for Swashbuckle (EnableSwagger/EnableSwaggerUi): serves swagger/docs/{apiVersion}, a
// Swagger 2.0 document of the routes Web API's ApiExplorer finds (summaries from the XML comments
// file where it exists), and swagger/ui/index, a plain page listing them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace Swashbuckle.Application
{
    public class SwaggerDocsConfig
    {
        internal string Version = "v1";
        internal string Title = "";
        internal readonly List<string> XmlCommentsPaths = new List<string>();

        public void SingleApiVersion(string version, string title)
        {
            Version = version;
            Title = title;
        }

        public void IncludeXmlComments(string xmlCommentsPath) => XmlCommentsPaths.Add(xmlCommentsPath);
    }

    public class SwaggerEnabledConfiguration
    {
        private readonly HttpConfiguration _configuration;
        private readonly SwaggerDocsConfig _docs;

        internal SwaggerEnabledConfiguration(HttpConfiguration configuration, SwaggerDocsConfig docs)
        {
            _configuration = configuration;
            _docs = docs;
        }

        public void EnableSwaggerUi()
        {
            _configuration.Routes.MapHttpRoute("swagger_ui", "swagger/ui/index", null, null, new Handler(request =>
            {
                var html = new StringBuilder("<!DOCTYPE html><html><head><title>" + WebUtility.HtmlEncode(_docs.Title) + "</title></head><body><h1>" + WebUtility.HtmlEncode(_docs.Title) + "</h1><ul>");
                foreach (var operation in SwaggerDoc.Operations(_configuration, _docs))
                    html.Append("<li>" + WebUtility.HtmlEncode(operation.Method + " /" + operation.Path + " " + operation.Summary) + "</li>");
                html.Append("</ul></body></html>");
                return new StringContent(html.ToString(), Encoding.UTF8, "text/html");
            }));
        }

        internal sealed class Handler : HttpMessageHandler
        {
            private readonly Func<HttpRequestMessage, HttpContent> _content;

            internal Handler(Func<HttpRequestMessage, HttpContent> content)
            {
                _content = content;
            }

            protected override System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
            {
                return System.Threading.Tasks.Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = _content(request) });
            }
        }
    }

    internal static class SwaggerDoc
    {
        internal sealed class Operation
        {
            public string Method, Path, Summary;
        }

        internal static IEnumerable<Operation> Operations(HttpConfiguration configuration, SwaggerDocsConfig docs)
        {
            var summaries = new Dictionary<string, string>();
            foreach (string path in docs.XmlCommentsPaths.Where(File.Exists))
                foreach (XElement member in XDocument.Load(path).Descendants("member"))
                    summaries[((string)member.Attribute("name") ?? "").Split('(')[0]] = ((string)member.Element("summary") ?? "").Trim();

            return configuration.Services.GetApiExplorer().ApiDescriptions.Select(d =>
            {
                var action = d.ActionDescriptor as System.Web.Http.Controllers.ReflectedHttpActionDescriptor;
                string key = action == null ? "" : "M:" + action.MethodInfo.DeclaringType.FullName + "." + action.MethodInfo.Name;
                summaries.TryGetValue(key, out string summary);
                return new Operation { Method = d.HttpMethod.Method, Path = d.RelativePath, Summary = summary ?? "" };
            });
        }
    }

    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration configuration, Action<SwaggerDocsConfig> configure)
        {
            var docs = new SwaggerDocsConfig();
            configure(docs);
            configuration.Routes.MapHttpRoute("swagger_docs", "swagger/docs/{apiVersion}", null, null, new SwaggerEnabledConfiguration.Handler(request =>
            {
                var paths = new Dictionary<string, Dictionary<string, object>>();
                foreach (var operation in SwaggerDoc.Operations(configuration, docs))
                {
                    string path = "/" + operation.Path.Split('?')[0];
                    if (!paths.TryGetValue(path, out var methods))
                        paths[path] = methods = new Dictionary<string, object>();
                    methods[operation.Method.ToLowerInvariant()] = new { summary = operation.Summary, responses = new Dictionary<string, object> { ["200"] = new { description = "OK" } } };
                }
                var document = new { swagger = "2.0", info = new { version = docs.Version, title = docs.Title }, host = request.RequestUri.Authority, schemes = new[] { request.RequestUri.Scheme }, paths };
                return new StringContent(JsonConvert.SerializeObject(document), Encoding.UTF8, "application/json");
            }));
            return new SwaggerEnabledConfiguration(configuration, docs);
        }
    }
}
