using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The data screens (015 Data) served by the product's web server over the pages' host.</summary>
    [Collection("Pages")]
    public class DataPagesTests : IDisposable
    {
        private readonly string _url;

        public DataPagesTests()
        {
            _url = WebPagesTests.Host.Value.Start();
        }

        public void Dispose() => WebPagesTests.Host.Value.Stop();

        private BrowserClient SignedIn()
        {
            string userName = WebPagesTests.Host.Value.AddUser("secret");
            var client = new BrowserClient();
            client.Open(_url + "Login.aspx", WebPagesTests.LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
            return client;
        }

        // The engine's own polling stops at its absent string table, so the devices it would identify never come in; the
        // supervisor's own device does, with the values of the supervisor's producers, once its periodic operations run on
        // the task scheduler the service starts (SimpleInitialization).
        [Fact]
        public void TheRealTimeTableListsTheSupervisorsResourcesWithTheirValues()
        {
            string[] resources = SupervisorsOnlineResources();
            Assert.Contains(DeviceCoordinates.SystemDeviceCoordinates + "." + "INP99999", resources);

            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Data/RealTimeTable.aspx");
                Assert.Null(client.Redirected);
                foreach (string resource in resources)
                    Assert.Contains("<tr id=\"ifc" + resource + "\"", page);

                // The disk's free space (GB, two decimals) as the supervisor holds it.
                string shown = Regex.Match(page, "id=\"ifc0.02:00.INP99999\".*?liteGridRowValue\">([^ <]*)").Groups[1].Value;
                decimal? held = WebPagesTests.Host.Value.Run(() => TheSupervisor.Instance.CurrentSite.GetResource(DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("INP99999")).CurrentValue.AsNumber);
                Assert.Equal(held, decimal.Parse(shown, CultureInfo.InvariantCulture));
            }
        }

        // The supervisor's own alarm is named by the dictionary entry its descriptor gives (DiskOutOfSpace), not by its id.
        [Fact]
        public void TheRealTimeTableNamesTheSupervisorsDiskOutOfSpaceAlarm()
        {
            Assert.Contains("0.02:00.ALM99993", SupervisorsOnlineResources());
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Data/RealTimeTable.aspx");
                Assert.Equal("Disk out of space", Regex.Match(page, "id=\"ifc0.02:00.ALM99993\".*?liteGridRowName\">([^<]*?)&nbsp;").Groups[1].Value);
            }
        }

        // The start/stop popup of a page that calls no Web API shows the supervisor's own status; stopping is off by default.
        [Fact]
        public void TheStartStopPopupOfAnInProcessPageShowsTheSupervisorsRunningStatus()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Data/RealTimeTable.aspx");
                Assert.Contains("Current acquisition status</span>: <span>Running</span>", page);
                Assert.Contains("value=\"Stop\" name=\"popupStartStop$dataAcquisitionStartStop\" disabled=\"disabled\"", page);
            }
        }

        private static string[] SupervisorsOnlineResources() => WebPagesTests.Host.Value.Run(() =>
        {
            Dalvato.Go.Scheduler.TaskScheduler.Instance.Start();
            for (int i = 0; i < 100 && !TheSupervisor.Instance.CurrentSite.Devices.Any(); i++) Thread.Sleep(200);
            return TheSupervisor.Instance.CurrentSite.Devices.SelectMany(d => d.Resources).Where(r => r.IsOnline).Select(r => r.Coordinates.ToString()).ToArray();
        });

        // A fresh session's request proposes its own profile; the page lists the custom interval, the relative ones and the
        // new profile, and so does its invocation.
        [Fact]
        public void TheHistoricalPageOpensWithItsIntervalsAndTheNewProfile()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Data/Historical.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<option  value=\"Absolute\">", page);
                Assert.Contains("<option  value=\"LastWeek\">", page);
                Assert.DoesNotContain("value=\"SynchronousBased\"", page);
                Assert.Contains("<select  name=\"dropDownListProfiles\" id=\"dropDownListProfiles\"><option  value=\"new\">", page);

                // The page's invocation gives the same list to its script.
                Assert.Matches("^\\[\\{\"display\":\"--- [^\"]* ---\",\"id\":\"new\"\\}", client.Open(_url + "Data/HistoricalInvocation.rix?exec=getprofiles"));
            }
        }

        // The chart invocation answers for a profile of the supervisor's own device's resource over the last day: a stock chart
        // with its analog panel and its data set. On the test host the persistence is the fallback: it keeps no equipment, so the
        // historical hierarchy, and with it the chart's graphs and data, are empty.
        [Fact]
        public void TheHistoricalChartInvocationAnswersAStockChartForAProfileOverTheLastDay()
        {
            using (BrowserClient client = WithLastDayProfile())
            {
                string chart = client.Open(_url + "Data/HistoricalChartInvocation.rix");
                Assert.StartsWith("{", chart);
                Assert.Contains("\"type\":\"stock\"", chart);
                Assert.Contains("\"stockLegend\":{", chart);
                Assert.Contains("\"divId\":\"legend-analog\"", chart);
                Assert.Contains("\"dataSets\":[{\"categoryField\":\"Timestamp\",\"dataProvider\":", chart);
            }
        }

        // The table invocation starts the request of a profile of the supervisor's own device's resource over the last day: with
        // no data (the fallback persistence keeps none) it says so, gives the empty table and offers no next page.
        [Fact]
        public void TheHistoricalTableInvocationStartsTheProfilesRequestOverTheLastDay()
        {
            using (BrowserClient client = WithLastDayProfile())
            {
                string table = client.Open(_url + "Data/HistoricalTableInvocation.rix", new NameValueCollection { ["exec"] = "start", ["count"] = "10", ["nextId"] = "0" });
                Assert.Contains("<div class=\"generalmessage actionfeedback\"><p>", table);
                Assert.EndsWith("id=\"gridRealTime\" style=\"border-collapse: collapse; float: left;\" border=\"1\" cellspacing=\"0\" rules=\"all\"><tbody></tbody></table><div class=\"clearer\"></div>", table);
            }
        }

        // Two profiles saved as new from one session's selection (the same resources) under two names are both offered.
        [Fact]
        public void TwoProfilesSavedFromTheSameSelectionAreBothOffered()
        {
            string[] names = { "Profile " + Guid.NewGuid().ToString("N").Substring(0, 8), "Profile " + Guid.NewGuid().ToString("N").Substring(0, 8) };
            using (BrowserClient client = SignedIn())
            {
                foreach (string name in names)
                    client.Open(_url + "Data/HistoricalInvocation.rix", new NameValueCollection { ["exec"] = "saveprofile", ["profileName"] = name, ["profileId"] = "new", ["profileIsHaccp"] = "false" });
                string offered = client.Open(_url + "Data/HistoricalInvocation.rix", new NameValueCollection { ["exec"] = "getprofiles" });
                Assert.All(names, name => Assert.Contains(name, offered));
            }
        }

        // The energy label taken with its multiplier box left empty is set with the unit multiplier.
        [Fact]
        public void TheEnergyLabelIsSetWithAnEmptyMultiplier()
        {
            using (BrowserClient client = WithLastDayProfile())
                Assert.Equal("OK", client.Open(_url + "Data/HistoricalInvocation.rix", new NameValueCollection { ["exec"] = "setarchive", ["label"] = "Energy", ["sampMult"] = "" }));
        }

        // A signed-in client whose session's historical request has loaded a stored profile: the supervisor's own device's resource
        // over the last day.
        private BrowserClient WithLastDayProfile()
        {
            string profileId = WebPagesTests.Host.Value.Run(() =>
            {
                var profile = new HistoricalDataProfile { Name = "INP99999 last day", HistoricalIntervalType = HistoricalIntervalType.LastDay };
                profile.Add(DeviceCoordinates.SystemDeviceCoordinates + new ResourceId("INP99999"));
                TheSupervisor.Instance.ResourceProfiles.SetAsNew(profile);
                TheSupervisor.Instance.ResourceProfiles.Introduce(profile);
                return profile.SurrogateId.ToString(CultureInfo.InvariantCulture);
            });
            BrowserClient client = SignedIn();
            Assert.Contains("\"intervalTypesId\":\"LastDay\"", client.Open(_url + "Data/HistoricalInvocation.rix", new NameValueCollection { ["exec"] = "loadprofile", ["profileId"] = profileId }));
            return client;
        }

        // The status bar shows the supervisor's acquisition status; its element links to the start/stop command only for a
        // user whose group may start and stop acquisition (103).
        [Fact]
        public void TheStatusBarShowsTheAcquisitionStatusAndLinksStartStopByPermission()
        {
            using (BrowserClient client = SignedIn())
            {
                string bar = client.Open(_url + "Systatusbar.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<img alt=\"\" src=\"/media/img/Statusbar/DataAcquisitionRunning.gif\"/>", bar);
                Assert.DoesNotContain("Systatusbar.aspx?startstop=1", bar);
            }

            string operatorName = WebPagesTests.Host.Value.AddUser("secret", 103);
            using (var client = new BrowserClient())
            {
                client.Open(_url + "Login.aspx", WebPagesTests.LoginForm(client.Open(_url + "Login.aspx"), operatorName, "secret"));
                Assert.Contains("Systatusbar.aspx?startstop=1", client.Open(_url + "Systatusbar.aspx"));
            }
        }
    }
}
