using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Dalvato.Go.Backend.Api;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Users;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Web API as WebApiManager starts it (WebApiConfiguration on the OWIN host), on 127.0.0.1.</summary>
    public class WebApiTests : IDisposable
    {
        private readonly string _address;
        private readonly IDisposable _host;
        private WebHeaderCollection _lastHeaders;

        public WebApiTests()
        {
            var user = new User("api-operator") { IsEnabled = true };
            user.SetPassword("secret", "secret");
            var group = new UserGroup("Operators") { IsEnabled = true };
            group.AddUser(user);
            PermissionSettingCollection.Instance.Set(UserPermissions.Instance.GetPermission(PermissionIds.AlarmAcknowledgement), group, 1);
            Sessioneer.Instance.UserFinder = name => name == user.Name ? user : null;

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _address = $"http://127.0.0.1:{port}";
            _host = WebApp.Start<WebApiConfiguration>(_address);
        }

        public void Dispose() => _host.Dispose();

        private (HttpStatusCode status, string body) Send(string method, string path, string form = null, string token = null)
        {
            var (status, body, headers) = Call(_address + path, method, token, form, "application/x-www-form-urlencoded");
            _lastHeaders = headers;
            return (status, body);
        }

        /// <summary>One request, with a bearer token and a body when given; an error status is answered, not thrown.</summary>
        internal static (HttpStatusCode status, string body, WebHeaderCollection headers) Call(string url, string method, string token, string content, string contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (token != null)
                request.Headers["Authorization"] = "Bearer " + token;
            if (content != null)
            {
                request.ContentType = contentType;
                byte[] bytes = Encoding.UTF8.GetBytes(content);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return (response.StatusCode, reader.ReadToEnd(), response.Headers);
        }

        private string Token()
        {
            var (status, body) = Send("POST", "/api/token", "grant_type=password&username=api-operator&password=secret");
            Assert.Equal(HttpStatusCode.OK, status);
            return (string)JObject.Parse(body)["access_token"];
        }

        [Fact]
        public void AUserGetsATokenAndCallsTheApiWithIt()
        {
            string token = Token();
            var answer = Send("GET", "/api/test/values", token: token);
            Assert.Equal(HttpStatusCode.OK, answer.status);
            Assert.Equal("Televis Go System Time", (string)JArray.Parse(answer.body)[0]);
        }

        [Fact]
        public void AWrongPasswordGetsTheProvidersErrorAndNoTokenNoAnswer()
        {
            var (status, body) = Send("POST", "/api/token", "grant_type=password&username=api-operator&password=guess");
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("WrongPassword", (string)JObject.Parse(body)["error_description"]);

            Assert.Equal(HttpStatusCode.Unauthorized, Send("GET", "/api/test/values").status);
        }

        [Fact]
        public void WhileTheServiceStartsTheApiAnswersWithTheStepsSoFar()
        {
            string token = Token();
            WebApiManager.SetReadyStatus(false);
            try
            {
                InitializationMonitor.Instance.Append(I18N.Init.SupervisorInstantiationBegin);
                var (status, body) = Send("GET", "/api/test/values", token: token);
                Assert.Equal(HttpStatusCode.ServiceUnavailable, status);
                Assert.Equal("Supervisor instantiation - Begin", (string)JObject.Parse(body).SelectToken("SupervisorBootInfo.Steps[0].Name"));
            }
            finally
            {
                WebApiManager.SetReadyStatus(true);
            }
        }

        [Fact]
        public void TheSessionNamesItsUserAndWhichPermissionsItsGroupGrants()
        {
            var (status, body) = Send("GET", "/api/session/me", token: Token());
            Assert.Equal(HttpStatusCode.OK, status);
            JToken user = JObject.Parse(body)["result"]["LinkedUser"];
            Assert.Equal("api-operator", (string)user["Name"]);
            Assert.True((bool)user["Permissions"]["119"]);
            Assert.False((bool)user["Permissions"]["105"]);
        }

        [Fact]
        public void TheLeanSystemStatusGivesTheBootStepsAndTheUsersPermissionsWhileTheServiceStarts()
        {
            string token = Token();
            WebApiManager.SetReadyStatus(false);
            try
            {
                InitializationMonitor.Instance.Append(I18N.Init.SupervisorInstantiationBegin);
                var (status, body) = Send("GET", "/api/lean/sys-status", token: token);
                Assert.Equal(HttpStatusCode.OK, status);
                JToken result = JObject.Parse(body)["result"];
                Assert.True((bool)result.SelectToken("supervisorStatus.NotReady"));
                Assert.Contains("Supervisor instantiation - Begin", result.SelectTokens("supervisorStatus.BootInfo.Steps[*].Name").Select(t => (string)t));
                Assert.Equal(new[] { "AlarmAcknowledgement" }, result["userPermissions"].Values<string>());
            }
            finally
            {
                WebApiManager.SetReadyStatus(true);
            }
        }

        [Fact]
        public void AnActionOutsideAnyBusinessFunctionReleasesTheUsersFunctionsAndSaysSo()
        {
            var (status, body) = Send("PATCH", "/api/lean/workbench", token: Token());
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("ok", (string)JObject.Parse(body)["result"]);
            Assert.Equal(("-1", "granted"), (_lastHeaders["business-function-id"], _lastHeaders["business-function-status"]));
        }

        [Fact]
        public void AUserWhoseGroupLacksArchiveManagementIsRefusedTheArchiveSettings()
        {
            var (status, body) = Send("GET", "/api/settings-archive/manage", token: Token());
            Assert.Equal(HttpStatusCode.Forbidden, status);
            Assert.Equal(ApiNotAllowedReasonType.FeaturePermission, (int)JObject.Parse(body)["error"]["code"]);
        }
    }
}
