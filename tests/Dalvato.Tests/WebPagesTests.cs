using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Dalvato.Go.Backend.Api;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.DictionaryProvider.Text;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Supervisor.Collections;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>A browser: names itself, keeps the cookies the pages set (by name and value) and follows redirects.</summary>
    internal class BrowserClient : WebClient
    {
        private readonly CookieContainer _cookies = new CookieContainer();

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = (HttpWebRequest)base.GetWebRequest(address);
            request.CookieContainer = _cookies;
            request.AllowAutoRedirect = false;
            request.UserAgent = "Mozilla/5.0 (X11; Linux x86_64)";
            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            foreach (string cookie in response.Headers.GetValues("Set-Cookie") ?? new string[0])
            {
                string pair = cookie.Split(';')[0];
                int equals = pair.IndexOf('=');
                if (equals < 0) continue; // a part of a value with commas (the JSON of the "tgo-token" cookie), which the header splits at
                _cookies.Add(new Cookie(pair.Substring(0, equals).Trim(), pair.Substring(equals + 1).Trim(), "/", request.RequestUri.Host));
            }
            return response;
        }

        /// <summary>The page, with the redirects it answers with followed; the path of the last one in Redirected.</summary>
        public string Open(string url, NameValueCollection form = null)
        {
            Redirected = null;
            for (int i = 0; i < 5; i++)
            {
                string page = form == null ? DownloadString(url) : Encoding.UTF8.GetString(UploadValues(url, "POST", form));
                string location = ResponseHeaders[HttpResponseHeader.Location];
                if (location == null)
                    return page;
                url = new Uri(new Uri(url), location).ToString();
                Redirected = new Uri(url).AbsolutePath;
                form = null;
            }
            throw new InvalidOperationException("too many redirects");
        }

        public string Redirected { get; private set; }

        /// <summary>Signs in to the Web API as the client app does and hands the pages its access token in the
        /// "tgo-token" cookie (the token alone: a cookie value takes no commas).</summary>
        public void TakeApiToken(string apiUrl, string userName, string password, string host)
        {
            string reply;
            using (var api = new WebClient())
                reply = Encoding.UTF8.GetString(api.UploadValues(apiUrl + "token", new NameValueCollection { ["grant_type"] = "password", ["username"] = userName, ["password"] = password }));
            _cookies.Add(new Cookie("tgo-token", "{\"access_token\":\"" + Regex.Match(reply, "\"access_token\":\"([^\"]*)").Groups[1].Value + "\"}", "/", host));
        }

        /// <summary>The hidden fields of a page's form (view state, anti-forgery field), to post it back.</summary>
        public static NameValueCollection FormOf(string page)
        {
            var form = new NameValueCollection();
            foreach (Match input in Regex.Matches(page, "<input[^>]*type=\"hidden\"[^>]*>"))
                form[Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            return form;
        }
    }

    /// <summary>The product's pages (015/009) from the web root the program ships, served by its web server.</summary>
    /// <summary>The test classes that share the pages' host: the Web API it started stops after the last of them.</summary>
    [CollectionDefinition("Pages")]
    public sealed class PagesCollection : ICollectionFixture<WebPagesTests.WebApiTeardown> { }

    [Collection("Pages")]
    public partial class WebPagesTests : IDisposable
    {
        // The supervisor and the web server run in an application domain of their own (as MainServiceTests runs the
        // service), so the singletons they set up stay out of the other tests. The domain is not unloaded.
        internal static readonly Lazy<PagesHost> Host = new Lazy<PagesHost>(() =>
        {
            var domain = AppDomain.CreateDomain("WebPages", null, AppDomain.CurrentDomain.SetupInformation);
            return (PagesHost)domain.CreateInstanceAndUnwrap(typeof(PagesHost).Assembly.FullName, typeof(PagesHost).FullName);
        });

        private readonly string _url;

        public WebPagesTests()
        {
            _url = Host.Value.Start();
        }

        public void Dispose()
        {
            Host.Value.Stop();
        }

        /// <summary>Stops the Web API the host started once (its listener thread would keep the process) after the last test of the collection.</summary>
        public sealed class WebApiTeardown : IDisposable
        {
            public void Dispose()
            {
                if (Host.IsValueCreated)
                    Host.Value.StopWebApi();
            }
        }

        public sealed partial class PagesHost : MarshalByRefObject
        {
            private string _folder;
            private HttpServerUtility _server;

            public override object InitializeLifetimeService() => null;

            /// <summary>The supervisor as the service starts it (once), then the web server over a copy of the web root.</summary>
            public string Start()
            {
                if (TheSupervisor.Instance == null)
                {
                    TextFileDictionaryProvider.DictionaryPath = Paths.DictionaryFolder;
                    TranslationEntry.SetKeyOnlyTranslator(DictionaryFacade.WithKeyOnly);
                    TranslationEntry.SetModuleKeyTranslator(DictionaryFacade.WithModuleAndKey);
                    TranslationEntry.SetStringCodeTranslator(DictionaryFacade.WithStringCode);
                    TranslationEntry.SetNamespaceAndKeyTranslator(DictionaryFacade.WithNamespaceAndKey);
                    TestDam.Get();
                    // The plant's settings give the refresh period.
                    GenericSettings.AlarmCommandCouplesRefreshPeriod.Value = TimeSpan.FromHours(1);
                    // A plant with the EWS service on (its "EWS Service" account signs in to the Web API).
                    GenericSettings.EwsEnabled.Value = true;
                    // As SimpleInitialization starts them: the task scheduler, then the supervisor (its periodic tasks
                    // bring the virtual devices into the hierarchy).
                    Dalvato.Go.Scheduler.TaskScheduler.Instance.Start();
                    // As MainService starts it: where the provider's prerequisites fail (no SQL Server here), the dummy serves.
                    Dalvato.Go.Persistence.Manager.PersistenceManager.Instance.StartManager(() => TheSupervisor.Instance.AlarmComputer);
                    TheSupervisor.InitializeInstance();
                    // As MainService starts it, before the web server: the 009 pages read their data from it.
                    WebApiManager.StartWebApiListener();
                    WebApiManager.SetReadyStatus(true);
                }

                _folder = Path.Combine(Path.GetTempPath(), "dalvato-pages-" + Guid.NewGuid().ToString("N"));
                string root = Path.Combine(_folder, "www");
                Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www"), root);
                Directory.CreateDirectory(Path.Combine(root, "bin"));
                File.Copy(typeof(HttpServerUtility).Assembly.Location, Path.Combine(root, "bin", "Dalvato.Go.dll"), true);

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
                return "http://127.0.0.1:" + port + "/";
            }

            public void Stop()
            {
                _server.Dispose();
                Directory.Delete(_folder, true);

                // The supervisor's logical producers poll on timers; the disk-space ones read drive C:, which is not
                // here, and that timer's exception would end the test process a minute after the start: their timers
                // stop with the server.
                Type library = typeof(TheSupervisor).Assembly.GetType("Dalvato.Go.Supervisor.LogicalParts.LogicalProducersLibrary");
                foreach (FieldInfo field in library.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                {
                    if (field.GetValue(null) is LogicalValueProducer producer)
                        producer.AutoUpdate = null;
                }
            }

            public void StopWebApi() => WebApiManager.StopWebApiListener();

            /// <summary>Runs a call in the host's domain, beside its supervisor.</summary>
            public T Run<T>(Func<T> call) => call();

            public string ApiUrl() => Dalvato.Go.Backend.Shared.ApiClient.ServerUrl;

            /// <summary>A user of a new, enabled group, persisted as the accounts pages save them.</summary>
            public string AddUser(string password, int permission = 0)
            {
                var group = new UserGroup("Operators " + Guid.NewGuid().ToString("N")) { IsEnabled = true };
                TheSupervisor.Instance.Accounts.Introduce(group);
                if (permission != 0)
                    Dalvato.Go.Business.Permissions.PermissionSettingCollection.Instance.Set(Dalvato.Go.Business.Permissions.UserPermissions.Instance.GetPermission(permission), group, 1);
                var user = new User("op" + Guid.NewGuid().ToString("N").Substring(0, 8)) { IsEnabled = true };
                user.SetPassword(password, password);
                group.AddUser(user);
                Accounts.Persist(user);
                return user.Name;
            }

            /// <summary>The login page's message for wrong credentials, from the dictionary the host started.</summary>
            public string WrongCredentialsMessage() => DictionaryConstants.USERNAME_AND_OR_PASSWORD_ARE_WRONG["en-GB"];

            /// <summary>The settings pages' message for values they refuse.</summary>
            public string InvalidValuesMessage() => DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW["en-GB"];

            /// <summary>The physical devices of the supervisor's current site.</summary>
            public int PhysicalDevices() => TheSupervisor.Instance.CurrentSite.Devices.OfType<Dalvato.Go.Business.Network.Physical.PhysicalDevice>().Count();

            /// <summary>The licence page's message for a code it refuses (LicenseWrapper.Set refuses an empty one; the licence
            /// starter checks the others at the next start).</summary>
            public string LicenceRefusedMessage() => DictionaryConstants.INCORRECT_CODE_LICENSE_HAS_NOT_BEEN_UPDATED["en-GB"];

            /// <summary>Acquisition stopped (the licence page takes a code only then) or started again.</summary>
            public void Acquisitions(bool run)
            {
                if (run) TheSupervisor.Instance.StartAcquisitions(); else TheSupervisor.Instance.StopAcquisitions();
            }

            public bool IsLoggedIn(string userName)
            {
                return TheSupervisor.Instance.Accounts.GetUser(userName, true).IsLoggedIn;
            }

            private static void Copy(string from, string to)
            {
                Directory.CreateDirectory(to);
                foreach (string file in Directory.GetFiles(from))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
                foreach (string folder in Directory.GetDirectories(from))
                    Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }

        internal static NameValueCollection LoginForm(string page, string userName, string password)
        {
            NameValueCollection form = BrowserClient.FormOf(page);
            form["__EVENTTARGET"] = "LgnSubContent$btnLogin";
            form["LgnSubContent$tbUserName"] = userName;
            form["LgnSubContent$tbPassword"] = password;
            form["LgnSubContent$lstLanguages"] = "44";
            return form;
        }

        [Fact]
        public void TheLoginPageRefusesAWrongPasswordWithItsMessage()
        {
            using (var client = new BrowserClient())
            {
                string page = client.Open(_url + "Login.aspx");
                Assert.Contains("LgnSubContent$tbUserName", page);

                string refused = client.Open(_url + "Login.aspx", LoginForm(page, "nobody", "wrong"));
                Assert.Null(client.Redirected);
                Assert.Contains(Host.Value.WrongCredentialsMessage(), refused);
            }
        }

        [Fact]
        public void APersistedUserLogsInAndSeesItselfInTheUsersPage()
        {
            string userName = Host.Value.AddUser("secret");

            using (var client = new BrowserClient())
            {
                string page = client.Open(_url + "Login.aspx");
                string index = client.Open(_url + "Login.aspx", LoginForm(page, userName, "secret"));
                Assert.Equal("/Index.aspx", client.Redirected);
                Assert.Contains("<frame name=\"frmWka\" id=\"frmWka\" src=\"/Data/Overview.aspx\" />", index);
                Assert.True(Host.Value.IsLoggedIn(userName));

                string users = client.Open(_url + "Settings/Accounts_Users.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<a href=\"#\">" + userName + "</a>", users);
                Assert.Contains("__doPostBack('ToolBar1$ilbAdd', '')", users);
            }
        }

        [Fact]
        public void TheOverviewShowsTheCurrentSitesDeviceCount()
        {
            string userName = Host.Value.AddUser("secret");

            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                string overview = client.Open(_url + "Data/Overview.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains(": <strong><em>" + Host.Value.PhysicalDevices() + "</em></strong>", overview);
                // The working area's general menu links the screens, the users' among them.
                Assert.Contains("<a id=\"settingsAccounts\"  href=\"/Settings/Accounts_View.aspx\" >", overview);
            }
        }

        [Fact]
        public void AGenericSettingSavedThroughTheSystemPageIsShownAgainAndAnEmptyOneIsRefused()
        {
            string userName = Host.Value.AddUser("secret");

            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                string page = client.Open(_url + "Settings/Generic_System.aspx");
                Assert.Null(client.Redirected);

                string port = new Random().Next(20000, 30000).ToString();
                NameValueCollection form = BrowserClient.FormOf(page);
                form["__EVENTTARGET"] = "ToolBar1$ilbSave";
                form["settingsNumberPullModeDataTransferPort$textBox"] = port;
                client.Open(_url + "Settings/Generic_System.aspx", form);
                Assert.Contains("value=\"" + port + "\"", client.Open(_url + "Settings/Generic_System.aspx"));

                form["settingsNumberPullModeDataTransferPort$textBox"] = "";
                Assert.Contains(Host.Value.InvalidValuesMessage(), client.Open(_url + "Settings/Generic_System.aspx", form));
            }
        }

        [Fact]
        public void TheStartStopPageShowsTheAcquisitionStatusTheWebApiGives()
        {
            string userName = Host.Value.AddUser("secret", 103);

            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                client.TakeApiToken(Host.Value.ApiUrl(), userName, "secret", new Uri(_url).Host);
                string page = client.Open(_url + "Tools/StartStop.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<blockquote  class=\"running\"><h5><span  name=\"dataAcquisitionTitleLabel\"", page);
            }
        }

        [Fact]
        public void TheLicencePageRefusesAnEmptyCode()
        {
            string userName = Host.Value.AddUser("secret");
            Host.Value.Acquisitions(false);
            try
            {
                using (var client = new BrowserClient())
                {
                    client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                    NameValueCollection form = BrowserClient.FormOf(client.Open(_url + "Computer/UpdateLicense.aspx"));
                    Assert.Null(client.Redirected);
                    form["__EVENTTARGET"] = "btnUpgradeLicense";
                    form["textBoxNewLicense"] = " ";
                    string refused = client.Open(_url + "Computer/UpdateLicense.aspx", form);
                    Assert.Contains(Host.Value.LicenceRefusedMessage(), refused);
                }
            }
            finally
            {
                Host.Value.Acquisitions(true);
            }
        }
    }
}
