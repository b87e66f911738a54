using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Dictionary;
using Xunit;
using ModbusStandIn = ModbusDevice.ModbusDevice;

namespace Dalvato.Tests
{
    /// <summary>The Tools screens (015) through the product's web server, and their Web API controllers (002), on the page tests' host.</summary>
    public partial class WebPagesTests
    {
        private BrowserClient SignedIn(int permission = 0)
        {
            string userName = Host.Value.AddUser("secret", permission);
            var client = new BrowserClient();
            client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
            if (permission != 0)
                client.TakeApiToken(Host.Value.ApiUrl(), userName, "secret", new Uri(_url).Host);
            return client;
        }

        private static NameValueCollection Post(string page, string target)
        {
            NameValueCollection form = BrowserClient.FormOf(page);
            form["__EVENTTARGET"] = target;
            return form;
        }

        [Fact]
        public void TheRemoteDisplayPagesShowAndTheInvocationRefusesWithoutADevice()
        {
            using (BrowserClient client = SignedIn())
            {
                Assert.Contains("<tr class=\"hdwInterface\" id=\"ifc0\" >", client.Open(_url + "Tools/RVD01.aspx"));
                string page = client.Open(_url + "Tools/RVD02.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("id=\"boxToolsRvd\"", page);
                Assert.Contains("<select  name=\"ToolBar1$ddlSelectedDevice\"", page);

                string answer = client.Open(_url + "RvdInvocation.rix", new NameValueCollection { ["exec"] = "load" });
                Assert.Equal("{'error': true}", answer);
            }
        }

        [Fact]
        public void TheCommandsPageAsksForACommandBeforeExecuting()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Tools/Commands.aspx");
                Assert.Contains("<select id=\"DeviceCommandInstance\" name=\"DeviceCommandInstance\">", page);

                string executed = client.Open(_url + "Tools/Commands.aspx", Post(page, "ToolBar1$ilbExecuteCommand"));
                Assert.Contains(Host.Value.Run(() => DictionaryFacade.WithModuleAndKey("en-GB", 1, 1006, null)), executed);

                // The devices an on-demand action would write, for the page's selection: none for an action that is not there.
                Assert.Equal("[]", client.Open(_url + "CommandsManagerInvcation.rix", new NameValueCollection { ["exec"] = "getdevices", ["actionId"] = "A$999" }));
            }
        }

        [Fact]
        public void TheParametersFirstStepListsTheSitesInterfacesInItsGrid()
        {
            using (BrowserClient client = SignedIn())
            {
                string page = client.Open(_url + "Tools/Parameters01.aspx");
                Assert.Null(client.Redirected);
                Assert.Contains("<tr class=\"hdwInterface\" id=\"ifc0\" >", page);
            }
        }

        [Fact]
        public void AMultipleWritingIsReportedOnTheLastReportPage()
        {
            using (BrowserClient client = SignedIn())
            {
                const string data = "[{\"label\":\"SET\",\"userInput\":\"7\"}]";
                string page = client.Open(_url + "Tools/Parameters02Popup.aspx?data=" + Uri.EscapeDataString(data));
                Assert.Null(client.Redirected);
                NameValueCollection form = Post(page, "ToolBar1$ilbWriteMulti");
                form["data"] = data;
                client.Open(_url + "Tools/Parameters02Popup.aspx", form);

                string report = client.Open(_url + "Tools/ParametersWriteMultiLastReport02.aspx");
                Assert.Contains("SET<span style=\"font-weight:normal;\"> = 7</span>", report);
            }
        }

        [Fact]
        public void TheParametersPopupWithoutDataSaysNoDevicesFound()
        {
            using (BrowserClient client = SignedIn())
                Assert.Contains("No devices found", client.Open(_url + "Tools/Parameters02Popup.aspx"));
        }

        [Fact]
        public void TheExecutionReportsShowNoTableWithoutARun()
        {
            using (BrowserClient client = SignedIn())
            {
                Assert.DoesNotContain("<table class=\"preformatted", client.Open(_url + "Tools/ActionExecutionReport.aspx"));
                Assert.DoesNotContain("<table class=\"preformatted", client.Open(_url + "Tools/Parameters02Report.aspx"));
                Assert.Null(client.Redirected);
            }
        }

        [Fact]
        public void TheCommandsAndRemoteDisplayControllersAnswerWithTheSite()
        {
            string userName = Host.Value.AddUser("secret", 107);
            using (var api = new WebClient())
            {
                string token = System.Text.RegularExpressions.Regex.Match(System.Text.Encoding.UTF8.GetString(api.UploadValues(Host.Value.ApiUrl() + "token",
                    new NameValueCollection { ["grant_type"] = "password", ["username"] = userName, ["password"] = "secret" })), "\"access_token\":\"([^\"]*)").Groups[1].Value;
                api.Headers["Authorization"] = "Bearer " + token;
                Assert.Contains("\"NetworkFilterCommands\":", api.DownloadString(Host.Value.ApiUrl() + "tools-commands"));
                Assert.Contains("\"Networks\":", api.DownloadString(Host.Value.ApiUrl() + "tools-rvd/devices"));
            }
        }
    }

    /// <summary>The parameter writing the parameters pages end in (DeviceParameterSession.StartWrite), on the engine's device.</summary>
    public class ToolsParameterWritingTests
    {
        // The engine's device writes parameters only after its first acquisition (IsSafeToWrite), and that never comes
        // here: the acquisition requests' descriptions come from the absent EmbeddedStringTable. So the writing is
        // reported failed and the stand-in's register keeps its value.
        [Fact]
        public void AParameterWritingBeforeTheDevicesFirstAcquisitionIsReportedFailedAndSendsNothing()
        {
            Driver driver = DataAcquisitionTests.BuildDriver();
            driver.Anagraphics.MaskNumber = 4321;
            driver.ParametersBody.Groups = new[] { "PGR00000" };
            driver.ParametersBody.Parameters[1].GroupsMask = 1;
            driver.SaveBinary(Path.Combine(TestDam.Drivers, "4321.bin"));

            using (var device = new ModbusStandIn())
            {
                device.HoldingRegisters[200] = 5;
                var (module, newDam) = TestDam.Get();
                module.MarkDriverChange();
                module.PreLoadDrivers();
                IDaNetworkInterface networkInterface = module.CreateInterface(7, "TCP", new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(IPAddress.Loopback, device.Port)), NetworkProtocol.Modbus, new ListOfPortSettings()), new FieldbusPolicy(300, 0, 0, 1));
                networkInterface.Start();
                try
                {
                    Assert.True(newDam.RegisterDevice(new DeviceCoordinates(7, new DeviceId(1)), new ModelID(4321, 56), null, true).Success);
                    IParameterOperationHandler parameters = networkInterface.RegisteredDevices.Single().GetParameterOperationHandler(0, 0, 1);
                    IDaParameter set = parameters.GetParameters("PGR00000").Single();
                    IDataValue value = set.GetEmptyDataValue();
                    ((IWritableDataValue)value).SetValue(7m);

                    IDictionary<uint, bool> written = null;
                    var done = new ManualResetEvent(false);
                    parameters.WritingTerminated += (sender, e) => { written = e.WritingOperationsStatus; done.Set(); };
                    parameters.StartValuesWriting(new Dictionary<uint, IDataValue> { { set.Id, value } });

                    Assert.True(done.WaitOne(10000));
                    Assert.False(written[set.Id]);
                    Assert.Equal((ushort)5, device.HoldingRegisters[200]);
                }
                finally
                {
                    module.DestroyAllInterfaces();
                }
            }
        }
    }
}
