using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.Supervisor;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Settings/Networks screens (015) through the page tests' host.</summary>
    public partial class WebPagesTests
    {
        public sealed partial class PagesHost
        {
            /// <summary>A driver in the data acquisition module's drivers folder, read again as the supervisor has it read.</summary>
            public void AddDriver()
            {
                DataAcquisitionTests.BuildDriver().SaveBinary(Path.Combine(TestDam.Drivers, "1234.bin"));
                IDataAcquisitionModule module = TestDam.Get().module;
                module.MarkDriverChange();
                module.PreLoadDrivers();
            }

            /// <summary>The grid ids of the devices of a model in the offline site the pages show first.</summary>
            public string[] OfflineDevices(string model) => OfflineNetworksManager.Instance.OfflineSiteList.First().Interfaces
                .SelectMany(i => i.Devices).Where(d => d.ModelName == model).Select(d => d.Coordinates.ToString().Replace(':', '_')).ToArray();

            /// <summary>The add/edit-interface popup's message for an interface the offline site already has.</summary>
            public string InterfaceAlreadyAddedMessage() => DictionaryConstants.OFFLINE_NETWORKS_POPUP_EDIT_INTERFACE_MESSAGE_INTERFACE_ALREADY_ADDED["en-GB"];

            /// <summary>A new Modbus TCP network of the supervisor (to this machine), added as the Web API's equipment controller
            /// adds it. (Its devices can't be added here: with no licence the supervisor takes none.)</summary>
            public void AddSiteNetwork(int port = 1502)
            {
                var settings = new InterfaceSettings(new ModbusTcpIpInterface(new IPEndPoint(IPAddress.Loopback, port)), NetworkProtocol.Modbus, new ListOfPortSettings());
                Assert.True(TheSupervisor.Instance.Lean.AddNewNetwork(settings, FieldBusCommunicationSettings.ModbusTcpAdapter, out InterfaceCoordinates _).Success);
            }

            /// <summary>Maintenance set twice on the supervisor's own device, then off: whether each setting found it in maintenance already.</summary>
            public (bool first, bool second) MaintenanceTwice()
            {
                var device = new[] { DeviceCoordinates.SystemDeviceCoordinates };
                try
                {
                    return (TheSupervisor.Instance.Lean.SetMaintenanceMode(device, true, System.DateTime.UtcNow.AddHours(1)), TheSupervisor.Instance.Lean.SetMaintenanceMode(device, true, System.DateTime.UtcNow.AddHours(1)));
                }
                finally
                {
                    TheSupervisor.Instance.Lean.SetMaintenanceMode(device, false);
                }
            }

            /// <summary>The grid row ids of the networks of the supervisor's current site.</summary>
            public string[] SiteNetworks() => ((IGeneralHierarchy)TheSupervisor.Instance.GetCurrentHierarchy()).Networks.Select(n => "id=\"ifc" + n.Coordinates.Id + "\"").ToArray();
        }

        [Fact]
        public void ADeviceAddedThroughTheOfflinePopupIsShownInTheOfflineNetwork()
        {
            Host.Value.AddDriver();
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string popup = client.Open(_url + "Settings/Networks_Offline_PopupAddDevice.aspx");
                NameValueCollection form = BrowserClient.FormOf(popup);
                form["__EVENTTARGET"] = "LinkButtonAddDevice";
                form["DropDownListInterfaces"] = Regex.Match(popup, "<option[^>]*value=\"([^\"]*)\"").Groups[1].Value;
                form["TextboxSelectedModel"] = "XR60";
                form["HiddenTextboxSelectedDriverId"] = "1234.bin";
                form["HiddenTextBoxAllAddressesSelected"] = "1:7";
                client.Open(_url + "Settings/Networks_Offline_PopupAddDevice.aspx", form);

                string device = Assert.Single(Host.Value.OfflineDevices("XR60"));
                Assert.Contains("name=\"descriptiondev" + device + "\"", client.Open(_url + "Settings/Networks_Offline.aspx"));
            }
        }

        [Fact]
        public void TheNetworksViewListsTheSupervisorsNetworks()
        {
            Host.Value.AddSiteNetwork();
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string view = client.Open(_url + "Settings/Networks_View.aspx");
                Assert.Null(client.Redirected);
                string[] networks = Host.Value.SiteNetworks();
                Assert.True(networks.Length > 1);
                Assert.All(networks, network => Assert.Contains(network, view));
            }
        }

        [Fact]
        public void TheOfflineInterfacePopupRefusesAPortTheSiteAlreadyHas()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string url = _url + "Settings/Networks_Offline_PopupAddEditInterface.aspx?interfaceIdForEdit=-1";
                NameValueCollection form = BrowserClient.FormOf(client.Open(url));
                form["__EVENTTARGET"] = "LinkButtonSave";
                form["RadioButtonHardwareType"] = "RadioButtonHardwareType1";
                form["DropDownListSerialPort"] = "COM0";
                form["DropDownListSerialProtocol1"] = "2";
                form["DropDownListScanAdapterProfile"] = "0";
                // The first save adds COM0 to the site (unless it has it already); the second is refused.
                client.Open(url, form);
                Assert.Contains(Host.Value.InterfaceAlreadyAddedMessage(), client.Open(url, form));
            }
        }

        [Fact]
        public void TheOfflineInterfacePopupRefusesAModbusTcpAddressOutOfRange()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string url = _url + "Settings/Networks_Offline_PopupAddEditInterface.aspx?interfaceIdForEdit=-1";
                NameValueCollection form = BrowserClient.FormOf(client.Open(url));
                form["__EVENTTARGET"] = "LinkButtonSave";
                form["RadioButtonHardwareType"] = "RadioButtonHardwareType3";
                form["TextBoxIPmb1"] = "192";
                form["TextBoxIPmb2"] = "168";
                form["TextBoxIPmb3"] = "1";
                form["TextBoxIPmb4"] = "300";
                form["TextBoxMbTcpPort"] = "502";
                form["DropDownListScanAdapterProfile"] = "0";
                Assert.Contains(Host.Value.Label(30055), client.Open(url, form));
            }
        }

        [Fact]
        public void AnOfflineSiteAddedThroughTheManagePopupIsShownOnTheOfflinePage()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string url = _url + "Settings/Networks_Offline_PopupManageOfflineSites.aspx";
                NameValueCollection form = BrowserClient.FormOf(client.Open(url));
                form["__EVENTTARGET"] = "LinkButtonSaveNewSite";
                form["TextBoxNewOfflineSiteName"] = "Cold room";
                client.Open(url, form);
                Assert.Contains("Cold room", client.Open(_url + "Settings/Networks_Offline.aspx"));
            }
        }

        [Fact]
        public void TheSnapshotPopupExportsThePhysicalSiteAsAnOfflineSite()
        {
            Host.Value.AddSiteNetwork(1503);
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string url = _url + "Settings/Networks_Physical_PopupImportExportSnapshot.aspx";
                NameValueCollection form = BrowserClient.FormOf(client.Open(url));
                form["__EVENTTARGET"] = "LinkButtonDownloadOfflineNetwork";
                string exported = System.Text.Encoding.UTF8.GetString(client.UploadValues(url, "POST", form));
                Assert.StartsWith("text/xml", client.ResponseHeaders[HttpResponseHeader.ContentType]);
                // The supervisor's Modbus TCP network is in the exported offline site (its own system network is not physical).
                Assert.Contains("<ModbusTcpPort>1503</ModbusTcpPort>", exported);
            }
        }

        [Fact]
        public void ThePhysicalNetworksScreenListsTheSupervisorsNetworks()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string page = client.Open(_url + "Settings/Networks_Physical.aspx");
                Assert.Null(client.Redirected);
                Assert.All(Host.Value.SiteNetworks(), network => Assert.Contains(network, page));
            }
        }

        [Fact]
        public void TheMaintenanceScreenListsTheSupervisorsNetworks()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string page = client.Open(_url + "Settings/Networks_Maintenance.aspx");
                Assert.Null(client.Redirected);
                Assert.All(Host.Value.SiteNetworks(), network => Assert.Contains(network, page));
            }
        }

        /// <summary>Putting a device into maintenance says whether it was in maintenance before.</summary>
        [Fact]
        public void MaintenanceSaysWhetherTheDeviceWasInItAlready()
        {
            Assert.Equal((false, true), Host.Value.MaintenanceTwice());
        }

        [Fact]
        public void TheNamingScreenListsTheSupervisorsNetworks()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
            {
                string page = client.Open(_url + "Settings/Networks_Naming.aspx");
                Assert.Null(client.Redirected);
                Assert.All(Host.Value.SiteNetworks(), network => Assert.Contains(network, page));
            }
        }

        [Fact]
        public void TheNetworksScreensNoOtherTestOpensShowTheirOwnContent()
        {
            var screens = new System.Collections.Generic.Dictionary<string, string>
            {
                // No licence here: the algorithms screen says the licence doesn't enable them.
                ["Networks_Algorithms.aspx"] = Host.Value.Run(() => DictionaryConstants.LICENSE_DOESNT_ENABLE_ALGORITHMS["en-GB"]),
                ["Networks_Offline_Alarms_Categories.aspx"] = "name=\"cName\"",
                ["Networks_Offline_PopupEditDevice.aspx"] = "LinkButtonSaveNewTemplate",
                ["Networks_Physical_PopupImportExportTemplate.aspx"] = "LinkButtonDownloadTemplateFile",
                ["Networks_SavedMessage.aspx"] = Host.Value.Label(1182),
            };
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
                foreach (var screen in screens)
                {
                    Assert.Contains(screen.Value, client.Open(_url + "Settings/" + screen.Key));
                    Assert.Null(client.Redirected);
                }
        }

        [Fact]
        public void TheEditDevicePopupWithoutADeviceSaysSo()
        {
            using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
                Assert.Contains("No device found for item", client.Open(_url + "Settings/Networks_Physical_PopupEditDevice.aspx"));
        }

        [Fact]
        public void AResourceTickedOnTheEnergyScreenIsShownAsEnergyAfterReload()
        {
            // The supervisor's periodic tasks bring the system device (with resources) into the hierarchy.
            Assert.True(SpinWait.SpinUntil(() => Host.Value.Run(() => TheSupervisor.Instance.CurrentSite.Resources.Count) > 0, 20000));
            Host.Value.Acquisitions(false);
            try
            {
                using (BrowserClient client = LoggedIn(Host.Value.AddUser("secret"), "secret"))
                {
                    string url = _url + "Settings/Networks_Energy.aspx";
                    string page = client.Open(url);
                    // The first resource of the site (the system device's), not yet ticked.
                    string box = Regex.Match(page, "<input type=\"checkbox\"  id=\"(chkres_[^\"]*)\"").Groups[1].Value;
                    Assert.NotEqual("", box);
                    Assert.Contains("__doPostBack('ToolBar1$ilbGridSave'", page);
                    NameValueCollection form = BrowserClient.FormOf(page);
                    form["__EVENTTARGET"] = "ToolBar1$ilbGridSave";
                    form[box] = "on";
                    client.Open(url, form);
                    Assert.Contains("checked=\"checked\" id=\"" + box + "\"", client.Open(url));
                }
            }
            finally
            {
                Host.Value.Acquisitions(true);
            }
        }
    }
}
