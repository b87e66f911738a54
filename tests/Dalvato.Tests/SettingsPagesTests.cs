using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Settings screens (015) through the page tests' host.</summary>
    public partial class WebPagesTests
    {
        public sealed partial class PagesHost
        {
            /// <summary>A numeric label of the dictionary's group 1, as the pages' Translate(short) gives it.</summary>
            public string Label(short code) => DictionaryFacade.GetDictionaryItem("en-GB", 1, code);

            /// <summary>The device filter the scheduler page gives an action that has none (all devices).</summary>
            public string DefaultFilter() => new AdaptiveFilter { Culture = ((GenericSetting<string>)GenericSettings.SystemLanguage).Value }.ToString();

            /// <summary>E-mails go to an SMTP server on this machine, without authentication, as the e-mail settings page sets
            /// them; then the validation popup's messages for a sent code and for a wrong one.</summary>
            public string[] MailTo(int port)
            {
                GenericSettings.EmailServerAddress.Value = "127.0.0.1";
                GenericSettings.EmailServerPort.Value = port;
                GenericSettings.EmailSenderName.Value = "plant@plant.example";
                GenericSettings.AccountAuthenticationIsRequired.Value = false;
                return new[] { DictionaryConstants.RecipientValidationCodeSent["en-GB"], DictionaryConstants.RecipientValidationWrongCode["en-GB"] };
            }
        }

        private BrowserClient LoggedIn(string userName, string password)
        {
            var client = new BrowserClient();
            client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, password));
            return client;
        }

        /// <summary>A record page's form as its toolbar's Save posts it, for the record with that id.</summary>
        private static NameValueCollection SaveForm(string page, string recordId)
        {
            NameValueCollection form = BrowserClient.FormOf(page);
            form["__EVENTTARGET"] = "ToolBar1$ilbSave";
            form["wdeUserAction"] = "saving";
            form["wdeRecordId"] = recordId;
            return form;
        }

        /// <summary>The users page's form saving a new record (the client posts -1 as a new record's id) into the first stored group it offers.</summary>
        private static NameValueCollection NewUserForm(string page, string name, string password)
        {
            NameValueCollection form = SaveForm(page, "-1");
            form["decGroup"] = Regex.Match(page, "name=\"decGroup\".*?<option value=\"([1-9][0-9]*)\"", RegexOptions.Singleline).Groups[1].Value;
            form["decName"] = name;
            form["decPassword"] = password;
            form["decEnabled"] = "on";
            form["decDescription"] = "";
            form["decLink"] = "";
            return form;
        }

        [Fact]
        public void AUserAddedThroughTheUsersPageIsShownAgainLogsInAndGetsAToken()
        {
            string newUser = "new" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                client.Open(_url + "Settings/Accounts_Users.aspx", NewUserForm(client.Open(_url + "Settings/Accounts_Users.aspx"), newUser, "pw1"));
                Assert.Contains("<a href=\"#\">" + newUser + "</a>", client.Open(_url + "Settings/Accounts_Users.aspx"));
            }

            using (BrowserClient client = LoggedIn(newUser, "pw1"))
                Assert.Equal("/Index.aspx", client.Redirected);
            Assert.Contains("\"access_token\":\"", Token(newUser, "pw1"));
        }

        /// <summary>The Web API's reply to a password grant; the API the host starts listens a moment after the start.</summary>
        private static string Token(string userName, string password)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (var api = new WebClient())
                        return Encoding.UTF8.GetString(api.UploadValues(Host.Value.ApiUrl() + "token", new NameValueCollection { ["grant_type"] = "password", ["username"] = userName, ["password"] = password }));
                }
                catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure && attempt < 20)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        [Fact]
        public void TheUsersPagesAutoLoginLinkLogsItsUserIn()
        {
            string linked = Host.Value.AddUser("pw1");
            Host.Value.Run(() => GenericSettings.EnableUserAutoLogin.Value = true);
            try
            {
                string users;
                using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
                    users = WebUtility.HtmlDecode(client.Open(_url + "Settings/Accounts_Users.aspx"));
                string link = Regex.Match(users, "\"decName\":\"" + linked + "\".*?\"decLink\":\"([^\"]*)\"").Groups[1].Value;
                using (var client = new BrowserClient())
                {
                    client.Open("http://" + link);
                    Assert.Equal("/Index.aspx", client.Redirected);
                }
            }
            finally
            {
                Host.Value.Run(() => GenericSettings.EnableUserAutoLogin.Value = false);
            }
        }

        [Fact]
        public void ASettingsPageWithoutASignedInUserSendsToTheLogin()
        {
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Settings/Accounts_Groups.aspx");
                Assert.Equal("/Login.aspx", client.Redirected);
            }
        }

        [Fact]
        public void TheUsersPageRefusesAUserWithoutName()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string refused = client.Open(_url + "Settings/Accounts_Users.aspx", NewUserForm(client.Open(_url + "Settings/Accounts_Users.aspx"), "", "pw1"));
                Assert.Contains(Host.Value.Label(1146), refused);
            }
        }

        [Fact]
        public void TheUsersPageRefusesAUserWithoutGroup()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                NameValueCollection form = NewUserForm(client.Open(_url + "Settings/Accounts_Users.aspx"), "nogroup", "pw1");
                form.Remove("decGroup");
                string refused = client.Open(_url + "Settings/Accounts_Users.aspx", form);
                Assert.Null(client.Redirected);
                Assert.Contains(Host.Value.Label(1146), refused);
            }
        }

        [Fact]
        public void TwoAlarmCategoriesAddedThroughTheirPageAreBothShownAgain()
        {
            string[] names = { "Category " + Guid.NewGuid().ToString("N").Substring(0, 8), "Category " + Guid.NewGuid().ToString("N").Substring(0, 8) };
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                foreach (string name in names)
                {
                    NameValueCollection form = SaveForm(client.Open(_url + "Settings/Alarms_Categories.aspx"), "-1");
                    form["cName"] = name;
                    form["cEnabled"] = "1";
                    form["appliesToAllDevices"] = "1";
                    form["appliesToAllAlarms"] = "1";
                    client.Open(_url + "Settings/Alarms_Categories.aspx", form);
                }
                string page = client.Open(_url + "Settings/Alarms_Categories.aspx");
                Assert.All(names, name => Assert.Contains("<a href=\"#\">" + name + "</a>", page));
            }
        }

        // a command, and a data export with no profile chosen (the page posts none when it offers none)
        [Theory, InlineData("0"), InlineData("2")]
        public void AScheduledActionAddedThroughItsPageIsShownAgain(string actionType)
        {
            string name = "Action " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                NameValueCollection form = SaveForm(client.Open(_url + "Settings/Scheduler_Actions.aspx"), "0");
                form["cName"] = name;
                form["cIsEnabled"] = "on";
                form["cActionType"] = actionType;
                form["cScheduleType"] = "4";
                form["cRetryDuration"] = "00:05:00";
                form["cRetryTimeout"] = "00:01:00";
                form["cFilters"] = Host.Value.DefaultFilter();
                client.Open(_url + "Settings/Scheduler_Actions.aspx", form);
                Assert.Contains("<a href=\"#\">" + name + "</a>", client.Open(_url + "Settings/Scheduler_Actions.aspx"));
            }
        }

        [Fact]
        public void AScheduledActionWithAPeriodThatIsNoNumberIsRefusedWithItsFormShownAgain()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                NameValueCollection form = SaveForm(client.Open(_url + "Settings/Scheduler_Actions.aspx"), "0");
                form["cName"] = "Action " + Guid.NewGuid().ToString("N").Substring(0, 8);
                form["cIsEnabled"] = "on";
                form["cActionType"] = "0";
                form["cScheduleType"] = "2";
                form["cPeriodInt"] = "two";
                form["cRetryDuration"] = "00:05:00";
                form["cRetryTimeout"] = "00:01:00";
                form["cFilters"] = Host.Value.DefaultFilter();
                string refused = client.Open(_url + "Settings/Scheduler_Actions.aspx", form);
                Assert.Null(client.Redirected);
                Assert.Contains(Host.Value.Label(30055), refused);
            }
        }

        [Fact]
        public void TheRecipientsCheckAnswersForAMixedListWithARouteItDoesNotValidate()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string answer = client.Open(_url + "RecipientsValidationInvocation.rix",
                    new NameValueCollection { ["recipients"] = "email:ops@plant.example;twin:7", ["query"] = "mixed", ["allowmultiple"] = "true" });
                Assert.Contains("\"Value\":\"ops@plant.example\"", answer);
            }
        }

        [Fact]
        public void TheOtherSettingsScreensOpenWithTheirOwnContent()
        {
            // A user without permissions: the screens' tabs then take no business function that would stay locked for the other tests.
            string userName = Host.Value.AddUser("secret"), archivist = Host.Value.AddUser("secret", 108);
            using (BrowserClient client = LoggedIn(userName, "secret"))
            {
                var screens = new[]
                {
                    ("Accounts_Groups.aspx", "decPermissions"), ("Accounts_View.aspx", "<strong>" + userName + "</strong>"),
                    ("Alarms_Actions.aspx", "PanelTestCommand"), ("Alarms_Timeframes.aspx", "cFromTimeH"), ("Alarms_View.aspx", ">Universal</strong>"),
                    ("FilterPreview.aspx?categoryID=0", "ngTestimony"), ("Generic_Alarms.aspx", "btnTestEmail"), ("Generic_Media.aspx", "GSMDialUpNumber$textBox"),
                    ("Generic_Other.aspx", "settingsRestartAfterTime$textBox"), ("Generic_TWin.aspx", "settingsTimeSpanSendingLifeTestPeriod$textBox"),
                    ("RecipientsValidationPopup.aspx?recipentsForValidation=email:a@b.com", ">a@b.com</span>"),
                    ("Scheduler_Prints.aspx", "id=\"fileLoader\""), ("Scheduler_View.aspx", "id=\"boxAccountsOverview\""), ("Archive_Control.aspx", "labelProjection"),
                    // 009's archive pages read the Web API with the token the client app hands them (the archive needs permission 108)
                    ("Archive_View.aspx", "boxArchiveManage"), ("Archive_Manage.aspx", "tableArchiveControlList"),
                };
                foreach (var (page, content) in screens)
                {
                    if (page == "Archive_View.aspx")
                        client.TakeApiToken(Host.Value.ApiUrl(), archivist, "secret", new Uri(_url).Host);
                    Assert.Contains(content, client.Open(_url + "Settings/" + page));
                    Assert.Null(client.Redirected);
                }
                // a group saved through its page with the start/stop permission (103): the reloaded page labels that box and ticks it in the group's record
                string groupName = "Group " + Guid.NewGuid().ToString("N").Substring(0, 8);
                NameValueCollection form = SaveForm(client.Open(_url + "Settings/Accounts_Groups.aspx"), "-1");
                form["decName"] = groupName;
                form["decDescription"] = "";
                form["decPermissions_103"] = "on";
                client.Open(_url + "Settings/Accounts_Groups.aspx", form);
                string groups = client.Open(_url + "Settings/Accounts_Groups.aspx");
                Assert.Matches("name=\"decPermissions_103\"[^<]*/></td><td class=\"\"><label>[^<]+</label>", groups);
                Assert.Matches(groupName + "[^>]*PermissionDictionaryID&quot;:103,&quot;IsEnabled&quot;:true", groups);
                // the scheduler page's device list (the current hierarchy's devices)
                Assert.StartsWith("[", client.Open(_url + "SchedulerActionUtilityInvocation.rix", new NameValueCollection { ["exec"] = "getDevices", ["interfaceID"] = "0" }));
            }
        }

        [Fact]
        public void TheValidationPopupMailsANewCodeToItsRecipientAndRefusesAWrongOne()
        {
            string page = _url + "Settings/RecipientsValidationPopup.aspx?recipentsForValidation=email:ops@plant.example";
            using (var sink = new SmtpSink.SmtpSink())
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string[] messages = Host.Value.MailTo(sink.Port);
                NameValueCollection form = BrowserClient.FormOf(client.Open(page));
                form["__EVENTTARGET"] = "SingleRecipientValidator1$buttonGenerateAndSendNewValidationCode";
                Assert.Contains(messages[0], client.Open(page, form));
                SmtpSink.ReceivedMail mail = Assert.Single(sink.Mails);
                Assert.Equal(new[] { "ops@plant.example" }, mail.Recipients);

                form["__EVENTTARGET"] = "SingleRecipientValidator1$buttonSubmitValidationCode";
                form["SingleRecipientValidator1$textBoxValidationCode"] = "wrong";
                Assert.Contains(messages[1], client.Open(page, form));
            }
        }

        [Fact]
        public void ADeviceTemplatesFileUploadedThroughItsPageIsListedAgain()
        {
            string page = _url + "Settings/Networks_DeviceTemplates.aspx";
            byte[] file = Encoding.UTF8.GetBytes("<controllerTemplatesExport><controllerTemplates><controllerTemplate description=\"Cold room\">"
                + "<settings><controllerTemplateSetting id=\"1\" alias=\"Probe\" /></settings></controllerTemplate></controllerTemplates></controllerTemplatesExport>");
            Host.Value.Acquisitions(false);
            try
            {
                using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
                {
                    NameValueCollection form = BrowserClient.FormOf(client.Open(page));
                    form["__EVENTTARGET"] = "uploadNamingRules$btnUpdate";
                    PostFile(client, page, form, "uploadNamingRules$fileUploadContent", "Templates.xml", file);
                    Assert.Contains(">Cold room</option>", client.Open(page));
                }
            }
            finally
            {
                Host.Value.Run(() => { System.IO.File.Delete(Dalvato.Go.Common.Paths.DeviceTemplatesFilePath); return true; });
                Host.Value.Acquisitions(true);
            }
        }
    }
}
