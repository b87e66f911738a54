using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The session's user as the 009 pages read it (SessionHelper.User) after the product's own login.</summary>
    public partial class WebPagesTests
    {
        [Fact]
        public void AfterTheLoginTheChangePasswordPageHandsItsComponentTheLoggedInUser()
        {
            string userName = Host.Value.AddUser("secret");
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                string page = client.Open(_url + "ChangePassword.aspx");
                string props = WebUtility.HtmlDecode(Regex.Match(page, "id=\"reactroot\"[^>]*data-react-props=\"([^\"]*)\"").Groups[1].Value);
                Assert.Contains("\"userDetails\":{\"userName\":\"" + userName + "\"", props);
                Assert.Contains("\"isLoggedIn\":true", props);
                Assert.Contains("window.__PRELOADED_STATE__ = {}", page);
            }
        }
    }
}
