using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The shell's pages (ChangePassword, ...) through the product's web server and the pages host's Web API.</summary>
    public partial class WebPagesTests
    {
        [Fact]
        public void TheChangePasswordPageOpensAndItsApiRouteChangesThePassword()
        {
            string userName = Host.Value.AddUser("secret");
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                string page = client.Open(_url + "ChangePassword.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("id=\"reactroot\" data-react-component=\"Components.ChangePassword\"", page);

                // The component posts the change to the Web API with the user's token.
                using (var api = new WebClient())
                {
                    string reply = Encoding.UTF8.GetString(api.UploadValues(Host.Value.ApiUrl() + "token",
                        new NameValueCollection { ["grant_type"] = "password", ["username"] = userName, ["password"] = "secret" }));
                    api.Headers["Authorization"] = "Bearer " + Regex.Match(reply, "\"access_token\":\"([^\"]*)").Groups[1].Value;
                    api.Headers["Content-Type"] = "application/json";
                    api.UploadString(Host.Value.ApiUrl() + "lean/users/me/change-password",
                        "{\"data\":{\"oldPassword\":\"secret\",\"newPassword\":\"fresh\",\"confirmPassword\":\"fresh\"}}");
                }
            }
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "fresh"));
                Assert.Equal("/Index.aspx", client.Redirected);
            }
        }

        [Fact]
        public void TheWaitPopupShowsItsMessageWithoutTheMenu()
        {
            string message = Host.Value.Run(() => Dalvato.Go.Constants.DictionaryConstants.OPERATION_IN_PROGRESS["en-GB"]);
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), Host.Value.AddUser("secret"), "secret"));
                string page = client.Open(_url + "UC/PopupGenericFrameWait.aspx");
                Assert.Contains(message, page);
                Assert.DoesNotContain("MenuGeneralArea", page);
            }
        }

        // Each user's status bar hands out its own link tokens: another user's status bar leaves them valid.
        [Fact]
        public void AStatusBarLinkStillWorksAfterAnotherUserOpensTheStatusBar()
        {
            using (BrowserClient first = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            using (BrowserClient second = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                first.Open(_url + "Data/Overview.aspx");
                second.Open(_url + "Data/Overview.aspx");
                string link = Regex.Match(first.Open(_url + "Systatusbar.aspx"), "Systatusbar\\.aspx\\?update=true&(amp;)?random=[0-9]+").Value;
                Assert.NotEmpty(link);
                second.Open(_url + "Systatusbar.aspx");

                Assert.Contains("/media/img/Statusbar/HomeSweetHome.png", first.Open(_url + link.Replace("&amp;", "&")));
            }
        }

        [Fact]
        public void TheStatusBarNamesThePlantAndTheUserAndABadTokenEndsOnTheCourtesyPage()
        {
            string userName = Host.Value.AddUser("secret");
            string plant = Host.Value.Run(() => GenericSettings.PlantName.Value);
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                string bar = client.Open(_url + "Systatusbar.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains(plant, bar);
                Assert.Contains(userName + " (", bar);

                // A page's error is kept in the session and shown by the courtesy page it redirects to.
                string courtesy = client.Open(_url + "Systatusbar.aspx?random=x");
                Assert.Equal("/CourtesyPage.aspx", client.Redirected);
                Assert.Contains("<h3>Input string was not in a correct format.</h3>", courtesy);
            }
        }
    }
}
