// The framework's System.Web comes in under the alias sysweb: Dalvato.Go holds the product's own
// System.Web (033/036), whose type names are the same.
extern alias sysweb;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using HttpApplication = sysweb::System.Web.HttpApplication;
using HttpContext = sysweb::System.Web.HttpContext;
using HostingEnvironment = sysweb::System.Web.Hosting.HostingEnvironment;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Log;
using Dalvato.Go.Ews.Services;
using Dalvato.Go.Main.CodeSignVerifier;

namespace Dalvato.Go.Ews
{
    /// <summary>
    /// ASP.NET application hooks. BeginRequest rewrites malformed content types and SOAPAction
    /// headers, logs the raw request and installs an output filter. EndRequest reads that filter
    /// back to log the response. Start prepares the subscriptions folder, launches the cleaner and
    /// sets the backend URL.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// Items key shared by BeginRequest, which stores the filter, and GetResponseBody, which
        /// reads it back; both sides must use the same name.
        /// </summary>
        private const string OutputFilterName = "outputFilter";
        /// <summary>
        /// Held as an array because string.Split only takes string separators through its string[]
        /// overload.
        /// </summary>
        private static readonly string[] Idiosyncrasy2Separator = { "action=" };

        /// <summary>
        /// Runs once per AppDomain, before the first Global instance is created, passing this
        /// executing assembly and the EWS application type to Verifier.VerifyLoadedDll.
        /// </summary>
        static Global()
        {
            Verifier.VerifyLoadedDll(System.Reflection.Assembly.GetExecutingAssembly(), Verifier.APP_TYPE_EWS);
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            //Log the request

            var contentType = Context.Request.ContentType;
            // Only content types with a doubled semicolon are rewritten. The order matters:
            // Idiosyncrasy1 must turn "SOAPAction" into " action" before Idiosyncrasy2 can find
            // "action=". For example, text/xml;;SOAPAction=urn:a/GetValuesIn becomes text/xml;
            // action=urn:a/GetValuesIn, then text/xml; action="urn:a/GetValuesIn", and finally
            // text/xml; action="urn:a/GetWebServiceInformationIn".
            if (contentType.Contains(";;"))
            {
                var modified = contentType;
                modified = Idiosyncrasy1(modified);
                modified = Idiosyncrasy2(modified);
                modified = Idiosyncrasy3(modified);
                Context.Request.ContentType = modified;
                // The header gets only the action rename, so it names the same operation as the
                // rewritten content type; an absent header is left absent.
                var soapAction = Context.Request.Headers["Soapaction"];
                if (soapAction != null)
                {
                    Context.Request.Headers["Soapaction"] = Idiosyncrasy3(soapAction);
                }
            }

            // GetRequestBody rewinds the input stream afterwards, so the service can still read
            // the full body.
            var body = GetRequestBody();

            // The check matches "Unsubscribe" anywhere in the body. The rename is case-sensitive,
            // so a correct "UnsubscribeIn" is untouched, because it contains "subscribeIn" with a
            // lowercase s.
            if (body.Contains("Unsubscribe"))
            {
                var modified = IdiosyncrasyUnsubscribe(Context.Request.ContentType);
                Context.Request.ContentType = modified;
                var soapAction = Context.Request.Headers["Soapaction"];
                if (soapAction != null)
                {
                    Context.Request.Headers["Soapaction"] = IdiosyncrasyUnsubscribe(soapAction);
                }
            }

            // GetWebServiceInformation requests are left out of the raw request log; EndRequest
            // skips their responses in the same way.
            if (body.Contains("GetWebServiceInformationRequest") == false)
            {
                Log.Trace.RawClientRequests.Info(body);
            }

            // Log the response

            var response = HttpContext.Current.Response;
            // The wrapper sits in front of the existing filter, so the output still passes through
            // it while a copy stays readable at EndRequest.
            var globalFilter = new OutputFilterStream(response.Filter);
            response.Filter = globalFilter;
            HttpContext.Current.Items.Add(OutputFilterName, globalFilter);
        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {
            var (success, body) = GetResponseBody();

            // Nothing is logged when Items holds no OutputFilterStream under the key.
            if (!success)
            {
                return;
            }

            if (body.Contains("GetWebServiceInformationVersion"))
            {
                return;
            }

            // The level is chosen by a plain substring test: any response containing "Exception",
            // including inside data, is logged as an error.
            if (body.Contains("Exception"))
            {
                Log.Trace.RawServerResponses.Error(body);
            }
            else
            {
                Log.Trace.RawServerResponses.Info(body);
            }
        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // SubscriptionCleaner lists this folder with Directory.GetFiles, which throws if the
            // folder does not exist.
            if (!Directory.Exists(ImplementationSettings.SubscriptionsFolder))
            {
                Directory.CreateDirectory(ImplementationSettings.SubscriptionsFolder);
            }

            // Sweep runs on a background thread. ASP.NET signals its cancellation token on
            // shutdown, which ends Sweep's loop.
            HostingEnvironment.QueueBackgroundWorkItem(new SubscriptionCleaner().Sweep);

            SetBackendApiUrl();
        }

        protected void Session_End(object sender, EventArgs e)
        {
        }

        protected void Session_Start(object sender, EventArgs e)
        {
        }

        private static string GetRequestBody()
        {
            // The reader is not disposed, because disposing a StreamReader also closes the request
            // input stream the service still needs.
            var reader = new StreamReader(HttpContext.Current.Request.InputStream);
            // Rewinding before reading makes sure the whole body is read even if the stream was
            // already consumed; rewinding after lets the next reader start from the beginning.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            var content = reader.ReadToEnd();
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            return content;
        }

        private (bool success, string content) GetResponseBody()
        {
            if (!(HttpContext.Current.Items[OutputFilterName] is OutputFilterStream stream))
            {
                return (false, null);
            }

            return (true, stream.ReadStream());
        }

        private string Idiosyncrasy1(string content)
        {
            return content
                .Replace("SOAPAction", " action")
                .Replace(";;", ";");
        }

        private string Idiosyncrasy2(string content)
        {
            // The contentType contains a malformed `Action` parameter; needs to be transformed from `action=href` to `action="href"`

            var parts = content.Split(Idiosyncrasy2Separator, StringSplitOptions.RemoveEmptyEntries);

            // A single piece means no "action=" was found. A leading quote means the value is
            // already quoted. Only the first two pieces are kept, so text after a second "action="
            // is dropped.
            if (parts.Length <= 1 || parts[1].StartsWith("\""))
            {
                // Idiosyncrasy2 is not necessary any more, or it was not there
                return content;
            }

            // For example, "text/xml; action=urn:a/Op" splits into "text/xml; " and "urn:a/Op" and
            // is rebuilt as text/xml; action="urn:a/Op".
            return $"{parts[0]}action=\"{parts[1]}\"";
        }

        private string Idiosyncrasy3(string content)
        {
            return content.Replace("GetValuesIn", "GetWebServiceInformationIn");
        }

        private string IdiosyncrasyUnsubscribe(string content)
        {
            return content.Replace("SubscribeIn", "UnsubscribeIn");
        }

        private void SetBackendApiUrl()
        {
            if (!(ConfigurationManager.GetSection("sharedSettings") is NameValueCollection sharedSettings))
            {
                return;
            }

            var rawPort = sharedSettings["BackendApiPort"];
            if (rawPort == null)
            {
                return;
            }

            if (!uint.TryParse(rawPort, out var port))
            {
                return;
            }

            ApiClient.ServerUrl = string.Format("http://localhost:{0}/api/", port);
        }
    }
}
