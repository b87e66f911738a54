using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Ews.Services;
using Dalvato.Go.Supervisor;
using EwsSoapHost;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>
    /// The EWS DataExchange service through its SOAP contract (stubs/EwsSoapHost on 127.0.0.1), calling a
    /// Web API that a small HttpListener here stands in for, or the service's own Web API (the pages host).
    /// </summary>
    [Collection("Pages")]
    public class EwsTests : IDisposable
    {
        private const string Ns = "http://www.schneider-electric.com/common/dataexchange/2011/05";
        private const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private readonly HttpListener webApi = new HttpListener();
        private readonly SoapHost host;
        private readonly string ewsUrl;

        public EwsTests()
        {
            var apiPort = FreePort();
            webApi.Prefixes.Add($"http://127.0.0.1:{apiPort}/api/");
            webApi.Start();
            new Thread(ServeWebApi) { IsBackground = true }.Start();
            ApiClient.ServerUrl = $"http://127.0.0.1:{apiPort}/api/";
            // Each test signs in anew to the Web API it calls: the services keep the first token they got.
            typeof(BackEndServices).GetField("token", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            var ewsPort = FreePort();
            ewsUrl = $"http://127.0.0.1:{ewsPort}/DataExchange.svc";
            host = new SoapHost($"http://127.0.0.1:{ewsPort}/", Path.Combine(Path.GetTempPath(), "dalvato-ews"));
            host.Start();
        }

        public void Dispose()
        {
            host.Dispose();
            webApi.Close();
        }

        [Fact]
        public void GetWebServiceInformationAnswersVersionAndOperations()
        {
            var reply = Call("GetWebServiceInformation", "<GetWebServiceInformationRequest xmlns='" + Ns + "' version='1.2'/>");
            Assert.Equal("1", Text(reply, "//e:GetWebServiceInformationVersion/e:MajorVersion"));
            Assert.Equal("Dalvato.Go.Ews Server", Text(reply, "//e:GetWebServiceInformationSystem/e:Name"));
            Assert.Equal(12, Select(reply, "//e:GetWebServiceInformationSupportedOperations/e:Operation").Count);
        }

        [Fact]
        public void GetContainerItemsOfTheRootListsTheWebApiDevices()
        {
            var reply = Call("GetContainerItems", "<GetContainerItemsRequest xmlns='" + Ns + "'><GetContainerItemsIds><Id></Id></GetContainerItemsIds></GetContainerItemsRequest>");
            Assert.Equal("TelevisGo", Text(reply, "//e:ContainerItem/e:Name"));
            Assert.Equal("1.1:1", Text(reply, "//e:ContainerItem/e:Items/e:ContainerItems/e:ContainerItem/e:Id"));
            Assert.Equal("1.1:1 - XR60CX", Text(reply, "//e:ContainerItem/e:Items/e:ContainerItems/e:ContainerItem/e:Name"));
        }

        [Fact]
        public void GetValuesOfTwoValuesAnswersOperationNotSupported()
        {
            var reply = Call("GetValues", "<GetValuesRequest xmlns='" + Ns + "'><GetValuesIds><Id>1.1:1/ANA00001</Id><Id>1.1:1/ANA00002</Id></GetValuesIds></GetValuesRequest>");
            Assert.Equal("OPERATION_NOT_SUPPORTED", FaultCode(reply));
        }

        /// <summary>GetValues is not implemented in the code; values come through a subscription and its notification,
        /// here from the service's Web API (the pages host, with the supervisor's own device).</summary>
        [Fact]
        public void TwoSubscribedValuesAnswerWithTheirDataFromTheWebApi()
        {
            WebPagesTests.Host.Value.Start();
            try
            {
                ApiClient.ServerUrl = WebPagesTests.Host.Value.ApiUrl();
                // The supervisor's own device comes into the hierarchy with the runtime's first periodic pass.
                bool present = false;
                for (int i = 0; i < 50 && !present; i++, Thread.Sleep(200))
                    present = WebPagesTests.Host.Value.Run(() => TheSupervisor.Instance.GetCurrentHierarchy().Resources.Any(r => r.Coordinates.ToString() == "0.02:00.INP99999"));

                var subscribed = Call("Subscribe", "<Subscribe xmlns='" + Ns + "'><Filter><Ids><Id>0.02:00/INP99999</Id><Id>0.02:00/ALM99999</Id></Ids></Filter></Subscribe>");
                var reply = Call("GetNotification", "<GetNotificationRequest xmlns='" + Ns + "'><SubscriptionId>" + Text(subscribed, "//e:SubscriptionId") + "</SubscriptionId></GetNotificationRequest>");
                var events = Select(reply, "//e:ValueChangedEvents/e:ValueChangedEventType/e:Id");
                Assert.Equal(new[] { "01/0.02:00/INP99999", "01/0.02:00/ALM99999" }, events.Cast<XmlNode>().Select(e => e.InnerText));
                // The free disk space the supervisor's device reads.
                Assert.True(double.TryParse(Text(reply, "//e:ValueChangedEventType[e:Id='01/0.02:00/INP99999']/e:StringValue"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _));
            }
            finally
            {
                WebPagesTests.Host.Value.Stop();
            }
        }

        /// <summary>The value type the Web API gives EWS for a point's or parameter's data value type.</summary>
        [Fact]
        public void ATextValueIsTypedStringAndADigitalOneBoolean()
        {
            var mapper = Activator.CreateInstance(typeof(Dalvato.Go.Backend.Api.WebApiConfiguration).Assembly.GetType("Dalvato.Go.Backend.Api.Mappers.Ews.EwsMapper"));
            var map = mapper.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).Single(m => m.Name == "Map" && m.GetParameters()[0].ParameterType == typeof(DataValueType));
            Assert.Equal(EwsDataValueType.String, map.Invoke(mapper, new object[] { DataValueType.Alphanumeric, ResourceType.None }));
            Assert.Equal(EwsDataValueType.Boolean, map.Invoke(mapper, new object[] { DataValueType.Digital, ResourceType.DigitalInput }));
        }

        [Fact]
        public void GetHistoryOfAnUnknownIdAnswersInvalidId()
        {
            var reply = Call("GetHistory", "<GetHistoryRequest xmlns='" + Ns + "'><GetHistoryParameter><Id>1.1:1/ANA00009</Id></GetHistoryParameter>"
                + "<GetHistoryFilter><TimeFrom>2024-01-01T00:00:00Z</TimeFrom><TimeTo>2024-01-02T00:00:00Z</TimeTo></GetHistoryFilter></GetHistoryRequest>");
            Assert.Equal("INVALID_ID", FaultCode(reply));
            Assert.Contains("is not present in the system", Text(reply, "//s:Reason/s:Text"));
        }

        private XmlDocument Call(string operation, string body)
        {
            var client = new WebClient();
            client.Headers[HttpRequestHeader.ContentType] = $"application/soap+xml; charset=utf-8; action=\"{Ns}/{operation}In\"";
            string text;
            try
            {
                text = client.UploadString(ewsUrl, $"<s:Envelope xmlns:s='{Soap12}'><s:Body>{body}</s:Body></s:Envelope>");
            }
            catch (WebException e) when (e.Response != null)
            {
                text = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
            }
            var reply = new XmlDocument();
            reply.LoadXml(text);
            return reply;
        }

        private static string FaultCode(XmlDocument reply)
        {
            return Text(reply, "//s:Code/s:Subcode/s:Subcode/s:Value").Split(':')[1];
        }

        private static XmlNodeList Select(XmlDocument reply, string path)
        {
            var ns = new XmlNamespaceManager(reply.NameTable);
            ns.AddNamespace("e", Ns);
            ns.AddNamespace("s", Soap12);
            return reply.SelectNodes(path, ns);
        }

        private static string Text(XmlDocument reply, string path)
        {
            return Select(reply, path)[0]?.InnerText;
        }

        /// <summary>
        /// The Web API answers the EWS calls need: the token, the device list and a history query for an
        /// id the service does not know.
        /// </summary>
        private void ServeWebApi()
        {
            while (webApi.IsListening)
            {
                HttpListenerContext context;
                try { context = webApi.GetContext(); } catch (Exception) { return; }
                var path = context.Request.Url.AbsolutePath;
                var authorized = context.Request.Headers["Authorization"] == "Bearer t0";
                string json = null;
                if (path == "/api/token" && context.Request.HttpMethod == "POST")
                    json = "{\"access_token\":\"t0\",\"token_type\":\"bearer\",\"expires_in\":900}";
                else if (path == "/api/ews/equipment" && authorized)
                    json = "{\"result\":[{\"id\":\"1.1:1\",\"address\":1,\"interfaceId\":1,\"modelName\":\"XR60CX\"}]}";
                else if (path == "/api/ews/history" && authorized && context.Request.QueryString["pointId"] != null)
                    json = "{\"result\":{\"invalidId\":true,\"unit\":null,\"values\":[]}}";
                context.Response.StatusCode = json == null ? 404 : 200;
                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(json ?? "{}");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
