using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Dalvato.Go.Business.UserActivityLogging;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Computer screens (015/009) through the product's web server and the Web API of the pages host.</summary>
    [Collection("Pages")]
    public class ComputerPagesTests : IDisposable
    {
        private readonly string _url;

        public ComputerPagesTests()
        {
            _url = WebPagesTests.Host.Value.Start();
        }

        public void Dispose()
        {
            WebPagesTests.Host.Value.Stop();
        }

        private BrowserClient LoggedIn(bool apiToken)
        {
            string userName = WebPagesTests.Host.Value.AddUser("secret");
            var client = new BrowserClient();
            string page = client.Open(_url + "Login.aspx");
            var form = BrowserClient.FormOf(page);
            form["__EVENTTARGET"] = "LgnSubContent$btnLogin";
            form["LgnSubContent$tbUserName"] = userName;
            form["LgnSubContent$tbPassword"] = "secret";
            form["LgnSubContent$lstLanguages"] = "44";
            client.Open(_url + "Login.aspx", form);
            // The 009 pages read the Web API with the user's token; the host's Web API takes a moment to listen.
            for (int i = 0; apiToken; i++)
            {
                try { client.TakeApiToken(WebPagesTests.Host.Value.ApiUrl(), userName, "secret", new Uri(_url).Host); break; }
                catch (System.Net.WebException) when (i < 40) { System.Threading.Thread.Sleep(250); }
            }
            return client;
        }

        [Fact]
        public void TheInformationPageShowsThePlantName()
        {
            string plant = WebPagesTests.Host.Value.Run(() => GenericSettings.PlantName.Value);
            using (var client = LoggedIn(true))
            {
                string page = client.Open(_url + "Computer/Information_General.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("value=\"" + plant + "\"", page);
            }
        }

        /// <summary>The activity names the host's user activity log received (kept in the host's domain).</summary>
        private static readonly List<string> Logged = new List<string>();

        [Fact]
        public void PollingTheRebootPageForTheServiceLogsNoReboot()
        {
            WebPagesTests.Host.Value.Run(() => { UserAction.Instance.Store = e => Logged.Add(e.ActivityName); return 0; });
            try
            {
                using (var client = LoggedIn(false))
                    Assert.Equal("alive", client.Open(_url + "ComputerReboot.rix?mode=poll", new NameValueCollection()));
                Assert.DoesNotContain("Reboot", WebPagesTests.Host.Value.Run(() => Logged.ToArray()));
            }
            finally
            {
                WebPagesTests.Host.Value.Run(() => UserAction.Instance.Store = null);
            }
        }

        [Fact]
        public void WithoutALicenceForAlgorithmsTheirUpgradePageSendsBackToTheUpgradePage()
        {
            using (var client = LoggedIn(false))
            {
                string page = client.Open(_url + "Computer/ComputerUpgrade_Algorithms.aspx");
                Assert.Equal("/Computer/ComputerUpgrade.aspx", client.Redirected);
                Assert.Contains("uploadApplication", page);
            }
        }
    }
}
