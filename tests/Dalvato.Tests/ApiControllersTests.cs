using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Dalvato.Go.Backend.Api.Mappers;
using Dalvato.Go.Backend.Api.Mappers.Business.Network;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Supervisor;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Web API's controller groups, each with one authorized call, on the Web API the pages' host starts.</summary>
    public partial class WebPagesTests
    {
        public sealed partial class PagesHost
        {
            /// <summary>Grants the user's group more permissions.</summary>
            public void Grant(string userName, params int[] permissions)
            {
                var group = TheSupervisor.Instance.Accounts.GetUser(userName, true).Group;
                foreach (int permission in permissions)
                    Dalvato.Go.Business.Permissions.PermissionSettingCollection.Instance.Set(Dalvato.Go.Business.Permissions.UserPermissions.Instance.GetPermission(permission), group, 1);
            }
        }

        private static (HttpStatusCode status, string body) Api(string method, string path, string token, string json = null)
        {
            var (status, body, _) = WebApiTests.Call(Host.Value.ApiUrl() + path, method, token, json, "application/json");
            return (status, body);
        }

        /// <summary>A user asking for the user management that another user holds is told who holds it.</summary>
        [Fact]
        public void AUserAskingForAFunctionAnotherHoldsIsToldWhoHoldsIt()
        {
            string holder = Host.Value.AddUser("secret", PermissionIds.UserManagement), other = Host.Value.AddUser("secret", PermissionIds.UserManagement);
            string holderToken = (string)JObject.Parse(Token(holder, "secret"))["access_token"], otherToken = (string)JObject.Parse(Token(other, "secret"))["access_token"];
            Assert.Equal("granted", WebApiTests.Call(Host.Value.ApiUrl() + "users/all", "GET", holderToken, null, null).headers["business-function-status"]);
            try
            {
                WebHeaderCollection headers = WebApiTests.Call(Host.Value.ApiUrl() + "users/all", "GET", otherToken, null, null).headers;
                Assert.Equal("denied", headers["business-function-status"]);
                Assert.Contains(holder, headers["business-function-message"]);
            }
            finally
            {
                // An action outside any business function frees the holder's.
                WebApiTests.Call(Host.Value.ApiUrl() + "lean/workbench", "PATCH", holderToken, null, null);
            }
        }

        /// <summary>One call each to the controller groups no other test calls for a result (session, sys-status and
        /// workbench: WebApiTests; EWS: EwsTests; alarms, commands and RVD: the pages' tests), as a user whose group grants them.</summary>
        [Fact]
        public void EachControllerGroupAnswersAnAuthorizedCallWithTheSupervisorsData()
        {
            string userName = Host.Value.AddUser("secret", PermissionIds.UserManagement);
            Host.Value.Grant(userName, PermissionIds.ArchiveManagement, PermissionIds.DeviceDriverUpdate, PermissionIds.AlarmAcknowledgement, PermissionIds.LayoutWriteAccess);
            string token = (string)JObject.Parse(Token(userName, "secret"))["access_token"];
            JObject Call(string method, string path, string json = null)
            {
                var (status, body) = Api(method, path, token, json);
                Assert.True(status == HttpStatusCode.OK, path + ": " + status + " " + body);
                return JObject.Parse(body);
            }

            var groups = Call("GET", "groups/all")["Data"]["Groups"];
            Assert.Equal(new[] { userName }, groups.Single(g => g["Users"].Any(u => (string)u["Name"] == userName))["Users"].Select(u => (string)u["Name"]));
            Assert.Contains(userName, Call("GET", "users/all").SelectTokens("Data.Groups[*].Users[*].Name").Values<string>());
            Assert.Equal("10.0%", (string)Call("GET", "settings-archive/manage")["Data"]["DataControl"][1]["Value"]);

            // A layout put in the service's layout folder is listed on a rebuild (its image folder goes with it).
            string layout = "api-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            new Layout { Canvas = "800;480" }.SaveToFileSavingMemory(Path.Combine(Directory.CreateDirectory(Paths.LayoutFolder).FullName, layout + ".xml"));
            try
            {
                Assert.Contains(layout, Call("POST", "tools-layout/layouts/rebuild", "{}").SelectTokens("Data.Layouts[*].Name").Values<string>());
            }
            finally
            {
                File.Delete(Path.Combine(Paths.LayoutFolder, layout + ".xml"));
                Directory.Delete(Path.Combine(Paths.LayoutFolder, layout), true);
                // Marked changed, as a restore marks them: the list is read again at its next use (LayoutWebTests).
                Host.Value.Run(() => TheSupervisor.Instance.RefreshLayout = true);
            }

            // The Lean API over the supervisor's own device (0.02:00 on its interface 0; its alarm comes into the
            // hierarchy with the runtime's first periodic pass) and the built-in templates.
            for (int i = 0; i < 50 && !Host.Value.Run(() => TheSupervisor.Instance.GetCurrentHierarchy().Resources.Any(r => r.Coordinates.ToString() == "0.02:00.ALM99999")); i++)
                System.Threading.Thread.Sleep(200);
            // A device mapped with its resources asked for carries them.
            Assert.True(Host.Value.Run(() =>
            {
                var device = TheSupervisor.Instance.GetCurrentHierarchy().Devices.Single(d => d.Coordinates.ToString() == "0.02:00");
                var dto = new CompactDeviceMapper(null, null, new CompactResourceMapper(null)).Map(device, new List<MapperSettings> { new CompactDeviceMapperSettings { MapResources = true } });
                return dto.Resources?.Count == device.Resources.Count();
            }));
            Assert.Equal("ok", (string)Call("POST", "lean/alarms/acknowledge", "{\"data\":{\"coordinates\":[\"0.02:00.ALM99999\"]}}")["result"]);
            Assert.Equal("ok", (string)Call("POST", "lean/drivers/clearCache", "{}")["result"]);
            Assert.Equal("TelevisGo", (string)Call("GET", "lean/equipment")["result"].Single(d => (string)d["id"] == "0.02:00")["modelName"]);
            Assert.Equal("TelevisGo", (string)Call("GET", "lean/interfaces")["result"].Single(n => (string)n["id"] == "0")["name"]);
            string model = (string)Call("GET", "lean/models")["result"].Single(m => (string)m["Name"] == "Auto-Detection Modbus")["Id"];
            string template = (string)Call("GET", "lean/models/" + model + "/templates")["result"][0]["id"];
            Assert.Equal("Modbus", (string)Call("GET", "lean/templates/" + template)["result"]["protocol"]);
            Assert.Equal(userName, (string)Call("GET", "lean/users/me")["result"]["UserName"]);
        }

        /// <summary>An EWS set-values pair naming a point is answered as not written, and the request does not fail.</summary>
        [Fact]
        public void AnEwsSetValuesPairNamingAPointIsAnsweredAsNotWritten()
        {
            string token = (string)JObject.Parse(Token(Host.Value.AddUser("secret", PermissionIds.DataTransferAndEws), "secret"))["access_token"];
            var (status, body) = Api("POST", "ews/setValues", token, "{\"Pairs\":[{\"Id\":\"0.02:00.INP99999\",\"Value\":\"1\"}]}");
            Assert.True(status == HttpStatusCode.OK, status + " " + body);
            Assert.False((bool)JObject.Parse(body)["result"]["Pairs"][0]["Success"]);
        }

        /// <summary>A user sets their own landing page; another user's takes user management, as a password does.</summary>
        [Fact]
        public void AUserWithoutUserManagementIsRefusedAnotherUsersLandingPage()
        {
            string owner = Host.Value.AddUser("secret"), other = Host.Value.AddUser("secret");
            string ownerToken = (string)JObject.Parse(Token(owner, "secret"))["access_token"];
            string otherToken = (string)JObject.Parse(Token(other, "secret"))["access_token"];
            string path = "lean/users/" + (int)JObject.Parse(Api("GET", "lean/users/me", ownerToken).body)["result"]["UserId"] + "/landing-page";

            Assert.Equal(HttpStatusCode.Forbidden, Api("POST", path, otherToken, "{\"LandingPageXml\":\"<other/>\"}").status);
            Assert.Equal(HttpStatusCode.OK, Api("POST", path, ownerToken, "{\"LandingPageXml\":\"<own/>\"}").status);
            Assert.Equal("<own/>", (string)JObject.Parse(Api("GET", path, ownerToken).body)["result"]);
        }
    }
}
