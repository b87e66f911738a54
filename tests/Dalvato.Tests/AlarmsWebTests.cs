using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Dalvato.Go.Alarms;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Templates;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Constants.Enums;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The alarm pages and the alarms Web API, on the pages' host (supervisor, Web API, web server).</summary>
    [Collection("Pages")]
    public class AlarmsWebTests : IDisposable
    {
        private readonly string _url;

        public AlarmsWebTests() => _url = WebPagesTests.Host.Value.Start();

        public void Dispose() => WebPagesTests.Host.Value.Stop();

        [Fact]
        public void TheAlarmHistoryOpensOnTheIntervalChosenInItsFirstStep()
        {
            string userName = WebPagesTests.Host.Value.AddUser("secret");
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", WebPagesTests.LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                NameValueCollection form = BrowserClient.FormOf(client.Open(_url + "Alarms/AlarmHistory01.aspx"));
                Assert.Null(client.Redirected);
                form["__EVENTTARGET"] = "toolBar$ilbNext";
                form["TimeSelectionRadio"] = "radioButtonQuick";
                form["dropDownListIntervalTypes"] = "9";
                form["checkBoxViewSuppressedToo"] = "on";
                string history = client.Open(_url + "Alarms/AlarmHistory01.aspx", form);
                Assert.Equal("/Alarms/AlarmHistory03.aspx", client.Redirected);
                Assert.Contains("id=\"gridHistAlarms\"", history);
            }
        }

        [Fact]
        public void TheAlarmsApiGivesAnAuthorizedUserTheAlarmHistorysProfileAndIntervals()
        {
            string userName = WebPagesTests.Host.Value.AddUser("secret");
            string api = WebPagesTests.Host.Value.ApiUrl();
            using (var client = new WebClient())
            {
                client.Headers["Authorization"] = "Bearer " + Token(client, api, userName);
                JToken data = JObject.Parse(client.DownloadString(api + "alarms/history-profiles"))["Data"];
                // A new profile is absolute, from the base date on; every interval type but the first is offered.
                Assert.Equal((int)HistoricalIntervalType.Absolute, (int)data["HistoricalAlarmProfile"]["HistoricalIntervalType"]);
                Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), ((JObject)data["HistoricalIntervalTypes"]).Properties().Select(p => p.Name));
            }
        }

        [Fact]
        public void TheAlarmViewListsAnAlarmOfTheSupervisorsOwnDevice()
        {
            string coordinates = WebPagesTests.Host.Value.Run(RaiseDatabaseErrorAlarm);
            string userName = WebPagesTests.Host.Value.AddUser("secret");
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", WebPagesTests.LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                string page = client.Open(_url + "Alarms/RealTimeAlarms_View.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<tr class=\"hdwResAlarm alrActive\" id=\"ifc0:dev0.02_00:res" + coordinates.Replace(':', '_') + "\">", page);
            }
        }

        [Fact]
        public void AnEmailAlarmMessageFromTheShippedTemplateNamesTheSupervisorsDeviceAndAlarm()
        {
            string[] message = WebPagesTests.Host.Value.Run(ComposeDatabaseErrorAlarmEmail);
            foreach (string text in message.Take(2))
            {
                Assert.Contains(message[2], text);
                Assert.Contains(message[3], text);
            }
        }

        /// <summary>
        /// In the host, with the alarm template items the service's start gives: the subject and body of the e-mail alarm
        /// message (from the template the e-mail settings name, in the program's templates folder) of the database error
        /// alarm of the supervisor's own device, composed as the alarm coordinator hands its rise to an e-mail action;
        /// then the device's and the alarm's names.
        /// </summary>
        private static string[] ComposeDatabaseErrorAlarmEmail()
        {
            AlarmTemplateLibrary.ItemLibrary = new AlarmTemplateItemLibrary();
            ResourceCoordinates coordinates = ResourceCoordinates.Parse(RaiseDatabaseErrorAlarm());
            Alarm alarm = TheSupervisor.Instance.AlarmComputer[coordinates.ToAlarm()];
            IGeneralResource resource = TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[coordinates];
            var rise = new AlarmSnapshot(alarm, new AlarmTransition(AlarmInternalState.Inactive, alarm.Value.External, alarm.Value.Internal, alarm.Value.External));
            SubjectAndMessage message = new AlarmMessageTemplate(GenericSettings.EmailTemplate).Compose(
                new AlarmContext(TheSupervisor.Instance.AlarmComputer, resource, rise, null, null, false));
            return new[] { message.Subject, message.Body, DeviceFormatter.Name(resource.Device, NamingPriority.LongAliasThenLongName),
                ResourceFormatter.Name(GenericSettings.SystemLanguage.Culture, resource, NamingPriority.LongAliasThenLongName) };
        }

        /// <summary>
        /// In the host: the supervisor's periodic tasks run on the system scheduler, as the service starts it, and open the
        /// alarms of the supervisor's own device; its database error alarm, with no delay, then rises on the device's
        /// value and is confirmed, as the engine and the acknowledge page do (again while a rebuilt site gives the alarm
        /// its delay back). Its resource coordinates, or its state if it did not get in alarm.
        /// </summary>
        private static string RaiseDatabaseErrorAlarm()
        {
            TaskScheduler.Instance.Start();
            ResourceCoordinates resource = DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("ALM99995");
            string key = resource.ToAlarm();
            IAlarmComputer computer = TheSupervisor.Instance.AlarmComputer;
            // The computer's indexer reads its dictionary without the lock its loading takes: a read made while the
            // supervisor loads alarms may fail, and is made again.
            Alarm CurrentAlarm()
            {
                for (int attempt = 0; ; attempt++)
                {
                    try { return computer[key]; }
                    catch (Exception) when (attempt < 100) { Thread.Sleep(10); }
                }
            }
            SpinWait.SpinUntil(() => CurrentAlarm() != null && CurrentAlarm().Value.Internal != AlarmInternalState.Unknown, 20000);
            for (int attempt = 0; attempt < 10 && CurrentAlarm().Value.Internal != AlarmInternalState.InAlarm; attempt++)
            {
                computer.DeviceStateChanged(key, false);
                computer.SuppressionTimeChanged(key, TimeSpan.Zero);
                computer.DeviceStateChanged(key, true);
                computer.ConfirmAlarm(key);
                SpinWait.SpinUntil(() => CurrentAlarm().Value.Internal == AlarmInternalState.InAlarm, 1000);
            }
            return CurrentAlarm().Value.Internal == AlarmInternalState.InAlarm ? resource.ToString() : CurrentAlarm().Value.Internal.ToString();
        }

        /// <summary>A token of the Web API, which the host starts listening on a thread of its own.</summary>
        private static string Token(WebClient client, string api, string userName)
        {
            var form = new NameValueCollection { ["grant_type"] = "password", ["username"] = userName, ["password"] = "secret" };
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return (string)JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(api + "token", form)))["access_token"];
                }
                catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure && attempt < 50)
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
        }
    }
}
