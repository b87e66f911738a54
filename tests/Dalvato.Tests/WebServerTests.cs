using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The application the server finds in the web root's bin folder.</summary>
    public class WebTestApplication : HttpApplication { }

    /// <summary>Code behind of Greet.aspx.</summary>
    public class WebTestGreetPage : Page
    {
        protected TextBox name;
        protected Label greeting;

        protected void Greet_Click(object sender, EventArgs e)
        {
            greeting.Text = "Hello " + name.Text;
        }
    }

    /// <summary>Code behind of Fail.aspx: its load fails and OnError answers instead.</summary>
    public class WebTestFailingPage : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            throw new InvalidOperationException("no data");
        }

        protected override void OnError(EventArgs e)
        {
            Response.Write("failed: " + Server.GetLastError().Message);
            Server.ClearError();
        }
    }

    /// <summary>Code behind of Hide.aspx: hides its box.</summary>
    public class WebTestHidingPage : Page
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl box;

        protected void Page_Load(object sender, EventArgs e)
        {
            box.Visible = false;
        }
    }

    /// <summary>Code behind of Redirect.aspx: sets a cookie and redirects, the redirect held until the test goes on.</summary>
    public class WebTestRedirectingPage : Page
    {
        internal static readonly ManualResetEvent Redirecting = new ManualResetEvent(false), GoOn = new ManualResetEvent(false);

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cookies.Add(new HttpCookie("picked", "first"));
            try { Response.Redirect("Greet.aspx"); }
            finally { Redirecting.Set(); GoOn.WaitOne(10000); }
        }
    }

    /// <summary>A panel that carries an ordinary attribute and no ParseChildren.</summary>
    [System.ComponentModel.Description("panel")]
    public class WebTestPanel : Panel { }

    /// <summary>A div whose Reset drops its children's view state.</summary>
    public class WebTestDiv : System.Web.UI.HtmlControls.HtmlControl
    {
        public void Reset() => ClearChildViewState();
    }

    /// <summary>Answers "Echo.rix" with its "text" argument.</summary>
    public class WebTestEcho : Dalvato.Go.Presentation.Web.WebRemoteInvocation
    {
        public override string Key => "Echo";

        protected override void Process()
        {
            Response.Write("echo " + Request["text"]);
        }
    }

    public class WebServerTests : IDisposable
    {
        private const string GreetPage =
            "<%@ Page Language=\"C#\" Inherits=\"Dalvato.Tests.WebTestGreetPage\" %>\n" +
            "<html><body><form ID=\"main\" runat=\"server\">" +
            "<asp:TextBox ID=\"name\" runat=\"server\" />" +
            "<asp:Button ID=\"greet\" runat=\"server\" Text=\"Greet\" OnClick=\"Greet_Click\" />" +
            "<asp:Label ID=\"greeting\" runat=\"server\">nobody yet</asp:Label>" +
            "</form></body></html>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dalvato-web-" + Guid.NewGuid().ToString("N"));
        private readonly HttpServerUtility _server;
        private readonly string _url;

        public WebServerTests()
        {
            string root = Path.Combine(_folder, "www");
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www", "Web.config"), Path.Combine(root, "Web.config"));
            File.Copy(typeof(WebTestApplication).Assembly.Location, Path.Combine(root, "bin", "Dalvato.Tests.dll"));
            File.WriteAllText(Path.Combine(root, "site.css"), "body { color: red; }");
            File.WriteAllText(Path.Combine(root, "Greet.aspx"), GreetPage);
            File.WriteAllText(Path.Combine(root, "Redirect.aspx"), "<%@ Page Inherits=\"Dalvato.Tests.WebTestRedirectingPage\" %>\n<html />");
            File.WriteAllText(Path.Combine(root, "Fail.aspx"), "<%@ Page Inherits=\"Dalvato.Tests.WebTestFailingPage\" %>\n<html />");
            File.WriteAllText(Path.Combine(root, "Hide.aspx"), "<%@ Page Inherits=\"Dalvato.Tests.WebTestHidingPage\" %>\n<html><body><div id=\"box\" class=\"note\" runat=\"server\">hidden</div><p>after</p></body></html>");
            File.WriteAllText(Path.Combine(root, "Registered.aspx"), "<%@ Register TagPrefix=\"t\" NameSpace=\"System.Web.UI.WebControls\" %>\n" +
                "<%@ Page Inherits=\"Dalvato.Tests.WebTestGreetPage\" %>\n<%@ Import NameSpace=\"System.Text\" %>\n" +
                "<html><body><form ID=\"main\" runat=\"server\"><t:Label ID=\"greeting\" runat=\"server\">nobody yet</t:Label></form></body></html>");
            File.WriteAllText(Path.Combine(root, "Panel.aspx"), "<%@ Register TagPrefix=\"t\" NameSpace=\"Dalvato.Tests\" Assembly=\"Dalvato.Tests\" %>\n" +
                "<%@ Page Inherits=\"Dalvato.Tests.WebTestGreetPage\" %>\n<html><body><form ID=\"main\" runat=\"server\">" +
                "<t:WebTestPanel ID=\"box\" runat=\"server\"><asp:Label ID=\"greeting\" runat=\"server\">nobody yet</asp:Label></t:WebTestPanel></form></body></html>");
            File.WriteAllText(Path.Combine(_folder, "secret.css"), "secret");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // As HttpServerInitializationProxy starts it.
            _server = new HttpServerUtility(IPAddress.Loopback, port);
            _server.CreateApplication("/", new DirectoryInfo(root));
            var started = new ManualResetEvent(false);
            _server.ServerStart += (s, e) => started.Set();
            _server.Start(() => { });
            Assert.True(started.WaitOne(10000));
            _url = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        private static HttpStatusCode Status(string url)
        {
            try
            {
                using (var response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
                    return response.StatusCode;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return ((HttpWebResponse)ex.Response).StatusCode;
            }
        }

        [Fact]
        public void ServesAStaticFileFromTheWebRoot()
        {
            using (var client = new WebClient())
            {
                Assert.Equal("body { color: red; }", client.DownloadString(_url + "site.css"));
                Assert.StartsWith("text/css", client.ResponseHeaders["Content-Type"]);
            }
        }

        [Fact]
        public void APostBackRunsTheButtonHandlerOnThePostedText()
        {
            using (var client = new WebClient())
            {
                string first = client.DownloadString(_url + "Greet.aspx");
                Assert.Contains("nobody yet", first);
                Assert.Contains("__VIEWSTATE", first);

                var form = new NameValueCollection { { "name", "World" }, { "__EVENTTARGET", "greet" }, { "__EVENTARGUMENT", "" }, { "__VIEWSTATE", "" } };
                string second = Encoding.UTF8.GetString(client.UploadValues(_url + "Greet.aspx", "POST", form));
                Assert.Contains("Hello World", second);
                Assert.Contains("value=\"World\"", second);
            }
        }

        [Fact]
        public void APostBackReadsBackOnlyTheViewStateThePageWrote()
        {
            using (var client = new WebClient())
            {
                var form = new NameValueCollection { { "name", "World" }, { "__EVENTTARGET", "greet" }, { "__EVENTARGUMENT", "" }, { "__VIEWSTATE", "" } };
                string greeted = Encoding.UTF8.GetString(client.UploadValues(_url + "Greet.aspx", "POST", form));
                form["__EVENTTARGET"] = "";
                form["__VIEWSTATE"] = Regex.Match(greeted, "name=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
                Assert.Contains("Hello World", Encoding.UTF8.GetString(client.UploadValues(_url + "Greet.aspx", "POST", form)));

                form["__VIEWSTATE"] = Convert.ToBase64String(Encoding.UTF8.GetBytes("<viewState><i k=\"greetingText\">Hello Nobody</i></viewState>"));
                Assert.DoesNotContain("Hello Nobody", Encoding.UTF8.GetString(client.UploadValues(_url + "Greet.aspx", "POST", form)));
            }
        }

        [Fact]
        public void TheCookieOfARedirectGoesOnlyWithThatRedirect()
        {
            var request = (HttpWebRequest)WebRequest.Create(_url + "Redirect.aspx");
            request.AllowAutoRedirect = false;
            Task<string> redirected = Task.Run(() => { using (WebResponse response = request.GetResponse()) return response.Headers["Set-Cookie"]; });
            Assert.True(WebTestRedirectingPage.Redirecting.WaitOne(10000));
            using (var client = new WebClient())
            {
                client.DownloadString(_url + "site.css");
                Assert.Null(client.ResponseHeaders["Set-Cookie"]);
            }
            WebTestRedirectingPage.GoOn.Set();
            Assert.Contains("picked=first", redirected.Result);
        }

        [Fact]
        public void APageErrorReachesThePageThroughGetLastError()
        {
            using (var client = new WebClient())
                Assert.Contains("failed: no data", client.DownloadString(_url + "Fail.aspx"));
        }

        [Fact]
        public void AHiddenElementLeavesNoAttributesToTheNextOne()
        {
            using (var client = new WebClient())
            {
                string page = client.DownloadString(_url + "Hide.aspx");
                Assert.Contains("<p>after</p>", page);
                Assert.DoesNotContain("box", page);
            }
        }

        [Fact]
        public void ARemoteInvocationAnswersItsKey()
        {
            using (var client = new WebClient())
                Assert.Equal("echo hi", client.DownloadString(_url + "echo.rix?text=hi"));
        }

        [Fact]
        public void ARepeatedHeaderKeepsTheRestOfTheRequest()
        {
            string request = "POST /echo.rix HTTP/1.1\r\nHost: 127.0.0.1\r\nAccept: text/plain\r\nAccept: text/html\r\n" +
                "Content-Type: application/x-www-form-urlencoded\r\nContent-Length: 7\r\nConnection: close\r\n\r\ntext=hi";
            using (var client = new TcpClient("127.0.0.1", new Uri(_url).Port))
            {
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                byte[] bytes = Encoding.ASCII.GetBytes(request);
                stream.Write(bytes, 0, bytes.Length);
                Assert.Contains("echo hi", new StreamReader(stream).ReadToEnd());
            }
        }

        [Fact]
        public void ALineFeedInTheNextPacketEndsOnlyItsOwnLine()
        {
            string[] parts = { "POST /echo.rix HTTP/1.1\r", "\nHost: 127.0.0.1\r\nContent-Type: application/x-www-form-urlencoded\r\n" +
                "Content-Length: 7\r\nConnection: close\r\n\r\ntext=hi" };
            using (var client = new TcpClient("127.0.0.1", new Uri(_url).Port) { NoDelay = true })
            {
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                foreach (string part in parts)
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(part);
                    stream.Write(bytes, 0, bytes.Length);
                    Thread.Sleep(500);
                }
                Assert.Contains("echo hi", new StreamReader(stream).ReadToEnd());
            }
        }

        [Fact]
        public void ANonAsciiFormValueLeavesTheNextValueWhole()
        {
            byte[] body = Encoding.UTF8.GetBytes("name=J\u00fcrgen&text=hi");
            string request = "POST /echo.rix HTTP/1.1\r\nHost: 127.0.0.1\r\nContent-Type: application/x-www-form-urlencoded\r\n" +
                "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            using (var client = new TcpClient("127.0.0.1", new Uri(_url).Port))
            {
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                byte[] head = Encoding.ASCII.GetBytes(request);
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
                Assert.EndsWith("\r\n\r\necho hi", new StreamReader(stream).ReadToEnd());
            }
        }

        [Fact]
        public void ARegisterBeforeThePageDirectiveAndAnImportAfterItLeaveThePageWhole()
        {
            using (var client = new WebClient())
                Assert.Contains("nobody yet", client.DownloadString(_url + "Registered.aspx"));
        }

        [Fact]
        public void AControlWithAnOrdinaryAttributeLeavesItsMarkupChildrenToThePage()
        {
            using (var client = new WebClient())
                Assert.Contains("nobody yet", client.DownloadString(_url + "Panel.aspx"));
        }

        [Fact]
        public void AnHtmlControlClearsItsChildViewState()
        {
            new WebTestDiv().Reset();
        }

        [Fact]
        public void AnUnknownPathAnswers404AndAPathOutsideTheRootIsRefused()
        {
            Assert.Equal(HttpStatusCode.NotFound, Status(_url + "missing.css"));
            Assert.Equal(HttpStatusCode.NotFound, Status(_url + "..%2Fsecret.css"));
        }

        [Fact]
        public void AFolderUrlRunsTheFolderDefaultPage()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "www", "sub"));
            File.WriteAllText(Path.Combine(_folder, "www", "sub", "Index.aspx"), GreetPage);
            using (var client = new WebClient())
                Assert.Contains("__VIEWSTATE", client.DownloadString(_url + "sub/"));
        }

        [Fact]
        public void AProgramWhoseExtensionIsInCapitalsIsNotServed()
        {
            File.WriteAllText(Path.Combine(_folder, "www", "Setup.EXE"), "MZ");
            Assert.Equal(HttpStatusCode.NotFound, Status(_url + "Setup.EXE"));
        }

        [Fact]
        public void AQueryValueWithACharacterOutsideTheBasicPlaneIsDecodedWhole()
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                Assert.Equal("echo a\U0001F600b", client.DownloadString(_url + "echo.rix?text=a%F0%9F%98%80b"));
        }

        [Fact]
        public void AWriterFlushesWhatWasRenderedIntoIt()
        {
            var writer = new HtmlTextWriter();
            writer.RenderBeginTag("p");
            writer.Write("hi");
            writer.RenderEndTag();
            var stream = new MemoryStream();
            writer.FlushToStream(stream);
            Assert.Equal("<p>hi</p>", Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void UrlEncodingACharacterOutsideTheBasicPlaneGivesItsUtf8Escapes()
        {
            Assert.Equal("a%F0%9F%98%80b", HttpUtility.ToUrlEncoded("a\U0001F600b"));
        }
    }
}
