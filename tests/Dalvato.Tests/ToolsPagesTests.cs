using System.Collections.Specialized;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Tools screens (015), through the product's web server the page tests start.</summary>
    public partial class WebPagesTests
    {
        private BrowserClient SignedIn()
        {
            string userName = Host.Value.AddUser("secret");
            var client = new BrowserClient();
            client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
            return client;
        }

        [Fact]
        public void TheRemoteDisplayPageShowsAndItsInvocationRefusesWithoutADevice()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Tools/RVD02.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("id=\"boxToolsRvd\"", page);
                Assert.Contains("<select  name=\"ToolBar1$ddlSelectedDevice\"", page);

                string answer = client.Open(_url + "RvdInvocation.rix", new NameValueCollection { ["exec"] = "load" });
                Assert.Equal("{'error': true}", answer);
            }
        }
    }
}
