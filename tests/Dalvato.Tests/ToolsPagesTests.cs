using System;
using System.Collections.Specialized;
using System.Net;
using Dalvato.Go.Dictionary;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Tools screens (015) through the product's web server, and their Web API controllers (002), on the page tests' host.</summary>
    public partial class WebPagesTests
    {
        private BrowserClient SignedIn(int permission = 0)
        {
            string userName = Host.Value.AddUser("secret", permission);
            var client = new BrowserClient();
            client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
            if (permission != 0)
                client.TakeApiToken(Host.Value.ApiUrl(), userName, "secret", new Uri(_url).Host);
            return client;
        }

        private static NameValueCollection Post(string page, string target)
        {
            NameValueCollection form = BrowserClient.FormOf(page);
            form["__EVENTTARGET"] = target;
            return form;
        }

        [Fact]
        public void TheRemoteDisplayPagesShowAndTheInvocationRefusesWithoutADevice()
        {
            using (BrowserClient client = SignedIn())
            {
                Assert.Contains("<tr class=\"hdwInterface\" id=\"ifc0\" >", client.Open(_url + "Tools/RVD01.aspx"));
                string page = client.Open(_url + "Tools/RVD02.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("id=\"boxToolsRvd\"", page);
                Assert.Contains("<select  name=\"ToolBar1$ddlSelectedDevice\"", page);

                string answer = client.Open(_url + "RvdInvocation.rix", new NameValueCollection { ["exec"] = "load" });
                Assert.Equal("{'error': true}", answer);
            }
        }

        [Fact]
        public void TheCommandsPageAsksForACommandBeforeExecuting()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Tools/Commands.aspx");
                Assert.Contains("<select id=\"DeviceCommandInstance\" name=\"DeviceCommandInstance\">", page);

                string executed = client.Open(_url + "Tools/Commands.aspx", Post(page, "ToolBar1$ilbExecuteCommand"));
                Assert.Contains(Host.Value.Run(() => DictionaryFacade.WithModuleAndKey("en-GB", 1, 1006, null)), executed);
            }
        }

        [Fact]
        public void TheParametersFirstStepListsTheSitesInterfacesInItsGrid()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Tools/Parameters01.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<tr class=\"hdwInterface\" id=\"ifc0\" >", page);
            }
        }

        [Fact]
        public void AMultipleWritingIsReportedOnTheLastReportPage()
        {
            using (BrowserClient client = SignedIn())
            {
                const string data = "[{\"label\":\"SET\",\"userInput\":\"7\"}]";
                string page = client.Open(_url + "Tools/Parameters02Popup.aspx?data=" + Uri.EscapeDataString(data));
                Assert.Null(client.Redirected);
                NameValueCollection form = Post(page, "ToolBar1$ilbWriteMulti");
                form["data"] = data;
                client.Open(_url + "Tools/Parameters02Popup.aspx", form);

                string report = client.Open(_url + "Tools/ParametersWriteMultiLastReport02.aspx");
                Assert.Contains("SET<span style=\"font-weight:normal;\"> = 7</span>", report);
            }
        }

        [Fact]
        public void TheExecutionReportsShowNoTableWithoutARun()
        {
            using (BrowserClient client = SignedIn())
            {
                Assert.DoesNotContain("<table class=\"preformatted", client.Open(_url + "Tools/ActionExecutionReport.aspx"));
                Assert.DoesNotContain("<table class=\"preformatted", client.Open(_url + "Tools/Parameters02Report.aspx"));
                Assert.Null(client.Redirected);
            }
        }

        [Fact]
        public void TheCommandsAndRemoteDisplayControllersAnswerWithTheSite()
        {
            string userName = Host.Value.AddUser("secret", 107);
            using (var api = new WebClient())
            {
                string token = System.Text.RegularExpressions.Regex.Match(System.Text.Encoding.UTF8.GetString(api.UploadValues(Host.Value.ApiUrl() + "token",
                    new NameValueCollection { ["grant_type"] = "password", ["username"] = userName, ["password"] = "secret" })), "\"access_token\":\"([^\"]*)").Groups[1].Value;
                api.Headers["Authorization"] = "Bearer " + token;
                Assert.Contains("\"NetworkFilterCommands\":", api.DownloadString(Host.Value.ApiUrl() + "tools-commands"));
                Assert.Contains("\"Networks\":", api.DownloadString(Host.Value.ApiUrl() + "tools-rvd/devices"));
            }
        }
    }
}
