using System;
using System.Collections.Specialized;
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
    }
}
