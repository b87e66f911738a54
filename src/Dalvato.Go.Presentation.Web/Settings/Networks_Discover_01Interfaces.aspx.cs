/*
 * Serves the page that lists, adds, edits, deletes and tests physical network interfaces: serial,
 * LAN adapter and Modbus TCP. Page_Load redirects away while network acquisition runs. Otherwise,
 * on a postback, it runs ActionProcess, which parses the form into _postedData through
 * ReadPostedData and then deletes, inserts or updates through TheSupervisor's site. Each load then
 * builds the grid and the edit form as HTML strings in literals, and the grid is loaded lazily
 * through Data. Messages collect in _message and reach GeneralMessage1. A failed save or a
 * connection test hands the posted data back to GenericClientServerConnector1 so the client can
 * show the form again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using GenericSettings = Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Discover_01Interfaces : WebPage
    {
        /// <summary>
        /// Grid rows from LoadData, each a NetworkGridNetworkDto; null until Data is first read.
        /// </summary>
        private IList<object> _list;
        /// <summary>
        /// Text shown through ErrorMessage; Page_Load resets it to empty, and later steps overwrite
        /// it, or in UpdateOk append to it.
        /// </summary>
        private string _message;
        /// <summary>
        /// Form values parsed by ReadPostedData; null until that runs, and partly filled when
        /// parsing failed.
        /// </summary>
        private SerializableNetwork _postedData;
        /// <summary>
        /// Record id parsed in ActionProcess; -1 selects insert, and it is also the fallback passed
        /// to TryParse.
        /// </summary>
        private int _recordId;

        /// <summary>
        /// Turns a grid row into the SerializableNetwork stored as JSON in that row's hidden input.
        /// It uses the same three flags ReadPostedData sets from the radio values "1", "2" and "3".
        /// </summary>
        private static object NetworkToSerialize(object o)
        {
            var networkData = (NetworkGridNetworkDto)o;

            var templateData = new SerializableNetwork { wdeRecordId = networkData.Id };

            // Only one flag is set: LanAdaptor gives flag 2, Serial flag 1, and every other
            // hardware type, CompactOPC included, gives flag 3.
            if (networkData.HardwareType == NetworkInterfaceHardwareType.LanAdaptor)
            {
                templateData.decHardwareType1 = false;
                templateData.decHardwareType2 = true;
                templateData.decHardwareType3 = false;
            }
            else if (networkData.HardwareType == NetworkInterfaceHardwareType.Serial)
            {
                templateData.decHardwareType1 = true;
                templateData.decHardwareType2 = false;
                templateData.decHardwareType3 = false;
            }
            else
            {
                templateData.decHardwareType1 = false;
                templateData.decHardwareType2 = false;
                templateData.decHardwareType3 = true;
            }

            templateData.decSerialPort = networkData.ComName;
            // Gives the "televis/transparent" form that ConvertPostedInfoToInterfaceSettings
            // splits on '/', so ports 5000 and 5001 become "5000/5001".
            templateData.decUDPPort = string.Format("{0}/{1}", networkData.UdpPort, networkData.UdpPortTransparent);
            templateData.decMbTcpPort = networkData.ModbusTcpPort.ToString();
            // int.Parse throws FormatException on a non-numeric Protocol. The one number is copied
            // into all three protocol fields, so each form section has it.
            templateData.decProtocolSerial = int.Parse(networkData.Protocol);
            templateData.decProtocolLAN = templateData.decProtocolSerial;
            templateData.decProtocolMbTcp = Convert.ToInt32(networkData.Protocol);

            // An empty or null address leaves every IP byte at its default; serial rows carry
            // their port in ComName instead.
            if (!string.IsNullOrEmpty(networkData.Address))
            {
                var ip = IPAddress.Parse(networkData.Address);
                var addressBytes = ip.GetAddressBytes();

                if (networkData.HardwareType == NetworkInterfaceHardwareType.LanAdaptor)
                {
                    templateData.decIP1 = addressBytes[0];
                    templateData.decIP2 = addressBytes[1];
                    templateData.decIP3 = addressBytes[2];
                    templateData.decIP4 = addressBytes[3];
                }

                if (networkData.HardwareType == NetworkInterfaceHardwareType.CompactOPC)
                {
                    templateData.decIPmb1 = addressBytes[0];
                    templateData.decIPmb2 = addressBytes[1];
                    templateData.decIPmb3 = addressBytes[2];
                    templateData.decIPmb4 = addressBytes[3];
                }
            }

            templateData.decScanAdapterProfile = networkData.ScanAdapterProfile;

            return templateData;
        }

        /// <summary>
        /// Produces the JSON that RenderListSection puts in each hidden input.
        /// </summary>
        private static string Serialize(object o)
        {
            var ser = new JavaScriptSerializer();
            string ret;

            try
            {
                ret = ser.Serialize(o);
            }
            catch (Exception ex)
            {
                // The failing object is traced, and the rethrow keeps the original stack trace, so
                // the page render fails instead of writing half a row.
                Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Discover_01Interfaces), "Serialize(Object o)", new[] { o }, string.Empty, ex);
                throw;
            }

            return ret;
        }

        /// <summary>
        /// Runs on every postback before rendering. Each successful path returns early, while an
        /// unknown action and every failure fall through to the shared error block at the end.
        /// </summary>
        private void ActionProcess()
        {
            string wdeUserAction = Request.Form.Get("wdeUserAction").ToLower();
            _recordId = Request.Form.Get("wdeRecordId").TryParse(-1, CultureInfo);

            switch (wdeUserAction)
            {
                // A successful delete shows message 333 and leaves the connector untouched.
                case "deleting":
                    if (DeleteOk(_recordId))
                    {
                        GeneralMessage1.Text = Translate((short)333, 10);
                        return;
                    }

                    break;
                case "saving":
                    if (ReadPostedData())
                    {
                        // A -1 id inserts and sends the new id back to the connector; any other id
                        // updates that record.
                        if (_recordId == -1)
                        {
                            // INSERT
                            int generatedId;
                            if (InsertOk(out generatedId))
                            {
                                GenericClientServerConnector1.RecordId = generatedId.ToString();
                                return;
                            }
                        }
                        else
                        {
                            // UPDATE
                            if (UpdateOk(_recordId))
                            {
                                GenericClientServerConnector1.RecordId = _recordId.ToString();
                                return;
                            }
                        }
                    }

                    break;
            }

            // Reports ErrorOnSave with the posted data so the client can refill the form.
            // UserAction is "saving" even when a delete failed.
            GeneralMessage1.Text = ErrorMessage();
            GenericClientServerConnector1.RecordId = _recordId.ToString();
            GenericClientServerConnector1.UserAction = "saving";
            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
            // ReadPostedData has not run yet after a failed delete or an unknown action, so it is
            // called here to have data to echo back.
            if (_postedData == null)
                ReadPostedData();
            GenericClientServerConnector1.UserActionResultSubmittedData = _postedData;
        }

        /// <summary>
        /// ASP.NET runs Page_Load before this click handler, so ActionProcess has already set
        /// _recordId and _message. The handler only checks the settings and saves nothing.
        /// </summary>
        protected void btnTest_Click(object sender, EventArgs e)
        {
            if (ReadPostedData())
            {
                // The LAN and Modbus branches run the same checks. The result is message 326 when
                // the site finds the settings incompatible, 328 when
                // PhysicalInterface.CheckSettings refuses them, and otherwise 324.
                if (_postedData.decHardwareType2)
                {
                    var interfaceSettings = ConvertPostedInfoToInterfaceSettings(_postedData);

                    int id = int.Parse(_postedData.wdeRecordId);
                    CompactInterface currentInterface = null;

                    // When editing, the current interface is looked up so it can go to
                    // AreSettingsCompatible. For a new record the array holds a single null.
                    if (id != -1)
                        currentInterface = TheSupervisor.Instance.CurrentSite[new InterfaceCoordinates(id)];

                    if (!TheSupervisor.Instance.CurrentSite.AreSettingsCompatible(interfaceSettings, new[] { currentInterface }))
                        _message = Translate((short)326, 10);
                    else if (!PhysicalInterface.CheckSettings(interfaceSettings, _postedData.decScanAdapterProfile))
                        _message = Translate((short)328, 10);
                    else
                        _message = Translate((short)324, 10);
                }
                else if (_postedData.decHardwareType3)
                {
                    var interfaceSettings = ConvertPostedInfoToInterfaceSettings(_postedData);

                    int id = int.Parse(_postedData.wdeRecordId);
                    CompactInterface currentInterface = null;

                    if (id != -1)
                        currentInterface = TheSupervisor.Instance.CurrentSite[new InterfaceCoordinates(id)];

                    if (!TheSupervisor.Instance.CurrentSite.AreSettingsCompatible(interfaceSettings, new[] { currentInterface }))
                        _message = Translate((short)326);
                    else if (!PhysicalInterface.CheckSettings(interfaceSettings, _postedData.decScanAdapterProfile))
                        _message = Translate((short)328, 10);
                    else
                        _message = Translate((short)324, 10);
                }
                else
                {
                    // Serial interfaces are not tested and get message 362.
                    _message = Translate((short)362, 10);
                }
            }

            // Every path ends here, a parse failure included, which shows message 30055.
            // ErrorOnValidate keeps the form filled so the result can be shown next to it.
            GeneralMessage1.Text = ErrorMessage();
            GenericClientServerConnector1.RecordId = _recordId.ToString();
            GenericClientServerConnector1.UserAction = "saving";
            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
            GenericClientServerConnector1.UserActionResultSubmittedData = _postedData;
        }

        /// <summary>
        /// Builds InterfaceSettings from whichever hardware flag is set. With no flag set,
        /// InterfaceType and NetworkProtocol keep their defaults. Protocol numbers go back to
        /// protocols through MAP_PROTOCOL.GetA, the inverse of the GetB that ReadPostedData uses.
        /// </summary>
        private InterfaceSettings ConvertPostedInfoToInterfaceSettings(SerializableNetwork postedInfo)
        {
            var res = new InterfaceSettings();

            // Serial takes the default COM interface for the posted port name, for example "COM3".
            if (postedInfo.decHardwareType1)
            {
                var portName = postedInfo.decSerialPort;
                var serialSettings = SMInterfaceDefaultBuilder.CreateDeafultComInterface(portName);

                res.InterfaceType = serialSettings;
                res.NetworkProtocol = Translation.MAP_PROTOCOL.GetA(postedInfo.decProtocolSerial);
            }
            else if (postedInfo.decHardwareType2)
            {
                // The four posted bytes form the IPv4 address, in order.
                var ipSettings = new UDPSettings { IpAddress = new IPAddress(new[] { postedInfo.decIP1, postedInfo.decIP2, postedInfo.decIP3, postedInfo.decIP4 })
                                                            };

                string tmpUdpPort = postedInfo.decUDPPort;

                try
                {
                    // "5000/5001" gives TelevisPort 5000 and TransparentPort 5001, and "1/2/3"
                    // uses only the first two parts.
                    if (tmpUdpPort.Contains("/"))
                    {
                        var stringPorts = tmpUdpPort.Split('/');

                        // Both values are parsed before any generic setting is written. If either
                        // fails, the catch below resets both ports and the global settings stay
                        // unchanged.
                        ipSettings.TelevisPort = ushort.Parse(stringPorts[0]);
                        ipSettings.TransparentPort = ushort.Parse(stringPorts[1]);

                        // The posted ports are written into the global generic settings.
                        // RenderEditSection reads them as the default for every later new form,
                        // and a connection test changes them too.
                        if (GenericSettings.GenericSettings.LanAdapterTelevisPort.Value != ipSettings.TelevisPort)
                            GenericSettings.GenericSettings.LanAdapterTelevisPort.Value = ipSettings.TelevisPort;

                        if (GenericSettings.GenericSettings.LanAdapterTransparentPort.Value != ipSettings.TransparentPort)
                            GenericSettings.GenericSettings.LanAdapterTransparentPort.Value = ipSettings.TransparentPort;
                    }
                    else
                    {
                        // Without '/' the ports keep the values UDPSettings starts with. Message
                        // 30055 is set, but the conversion still continues.
                        _message = Translate((short)30055);
                        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Discover_01Interfaces),
                                                            "postedInfo.decUDPPort not valid. Initialize udpSettings with default values.");
                    }
                }
                catch (Exception e)
                {
                    // This covers input such as "5000/" or "70000/1", where ushort.Parse throws.
                    // Both ports then come from the generic settings, parsed from the same
                    // ToString text that RenderEditSection shows.
                    _message = Translate((short)30055);
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Discover_01Interfaces),
                                                        "postedInfo.decUDPPort not valid. Initialize udpSettings with default values. " + e.StackTrace);

                    ipSettings.TelevisPort = ushort.Parse(GenericSettings.GenericSettings.LanAdapterTelevisPort.ToString());
                    ipSettings.TransparentPort = ushort.Parse(GenericSettings.GenericSettings.LanAdapterTransparentPort.ToString());
                }

                var udpInterface = new LANAdapterInterface(ipSettings);

                res.InterfaceType = udpInterface;
                res.NetworkProtocol = Translation.MAP_PROTOCOL.GetA(postedInfo.decProtocolLAN);
            }
            else if (postedInfo.decHardwareType3)
            {
                // ReadPostedData refuses a Modbus port that is not a number from 0 to 65535, so
                // neither Convert.ToInt32 nor IPEndPoint throws here.
                var ipEndPoint = new IPEndPoint(new IPAddress(new[] { postedInfo.decIPmb1, postedInfo.decIPmb2, postedInfo.decIPmb3, postedInfo.decIPmb4 }), Convert.ToInt32(postedInfo.decMbTcpPort));
                res.InterfaceType = new ModbusTcpIpInterface(ipEndPoint);
                res.NetworkProtocol = Translation.MAP_PROTOCOL.GetA(postedInfo.decProtocolMbTcp);
            }

            // Every interface type gets the default serial-port list.
            res.ListOfSerialSettings = ListOfPortSettings.Default;

            return res;
        }

        /// <summary>
        /// Returns false and sets message 363 on any failure; ActionProcess then shows that message
        /// in its error block.
        /// </summary>
        private bool DeleteOk(int recordId)
        {
            bool error = false;

            try
            {
                var coord = new InterfaceCoordinates(recordId);
                // The removal happens between SiteEditingBegin and SiteEditingEnd, on the site
                // object that SiteEditingBegin returns. AlignRemovedInterfaces runs before the
                // edit is closed. Any exception, including an unknown id, is reported as message
                // 363, and the edit is still ended.
                var site = TheSupervisor.Instance.SiteEditingBegin();
                try
                {
                    site.Remove(site[coord]);
                    TheSupervisor.Instance.AlignRemovedInterfaces();
                }
                finally
                {
                    TheSupervisor.Instance.SiteEditingEnd(site);
                }
            }
            catch
            {
                error = true;
                _message = Translate((short)363, 10);
            }

            return !error;
        }

        /// <summary>
        /// Returns whatever text the request has put in _message, an empty string if nothing has.
        /// </summary>
        private string ErrorMessage()
        {
            return _message;
        }

        /// <summary>
        /// Returns false with message 330 and a generatedId of 0 when the site's Add returns null.
        /// Exceptions from Add are not caught here.
        /// </summary>
        private bool InsertOk(out int generatedId)
        {
            InterfaceSettings interfaceSettings = ConvertPostedInfoToInterfaceSettings(_postedData);

            var beginEditResult = TheSupervisor.Instance.CurrentSite.BeginEdit();
            CompactInterface newCompactInterface = TheSupervisor.Instance.CurrentSite.Add(interfaceSettings, _postedData.decScanAdapterProfile);
            // EndEdit runs only when BeginEdit returned false, the same pairing UpdateOk uses.
            if (!beginEditResult)
                TheSupervisor.Instance.CurrentSite.EndEdit();

            if (newCompactInterface != null)
            {
                generatedId = newCompactInterface.Id;
                return true;
            }

            _message = Translate((short)330, 10);
            generatedId = default(int);

            return false;
        }

        /// <summary>
        /// Loads the grid once per request; ActionProcess runs before Data is first read, so the
        /// list shows this request's insert or delete.
        /// </summary>
        private void LoadData()
        {
            _list = new List<object>();

            // Load grid
            bool retrieveAttached;
            ConfigurationFilter[] filters;
            retrieveAttached = false;
            // The negated filters exclude logical and algorithm interfaces, leaving the physical
            // ones this page edits.
            filters = new ConfigurationFilter[] { !InterfaceFilter.Logical, !InterfaceFilter.Algorithms };

            var networkSettings = new NetworkGridSettings(retrieveAttached, filters)
                                      {HideEmptyItems = false};

            // Only the site's Networks are kept; RenderListSection later casts each item back to
            // NetworkGridNetworkDto.
            var networkGridSiteDto = NetworkGridProvider.GetSite(CultureInfo, networkSettings, GridLevel.Three);

            foreach (NetworkGridNetworkDto networkGridNetworkDto in networkGridSiteDto.Networks)
            {
                _list.Add(networkGridNetworkDto);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so nothing below runs while acquisition
            // is running.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.NetworkOnRunning)
            {
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }
            else
            {
                _message = string.Empty;

                // Maps the client record fields to the wde and dec names used in the form inputs,
                // in ReadPostedData and in SerializableNetwork. A renamed field must change in all
                // four places.
                GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize(
                    "{ recid:\"wdeRecordId\", hardwareType1:\"decHardwareType1\", hardwareType2:\"decHardwareType2\", hardwareType3:\"decHardwareType3\", serialPort:\"decSerialPort\", UDPPort:\"decUDPPort\", MbTcpPort:\"decMbTcpPort\", protocolSerial:\"decProtocolSerial\", protocolLAN:\"decProtocolLAN\", protocolMbTcp:\"decProtocolMbTcp\", IP1:\"decIP1\", IP2:\"decIP2\", IP3:\"decIP3\", IP4:\"decIP4\", IPmb1:\"decIPmb1\", IPmb2:\"decIPmb2\", IPmb3:\"decIPmb3\", IPmb4:\"decIPmb4\", scanAdapterProfile:\"decScanAdapterProfile\" }");

                // Actions run before rendering, so the list and the messages reflect this
                // postback.
                if (IsPostBack)
                    ActionProcess();
            }

            RenderListSection();
            RenderEditSection();
            SetLabels();

            // The handler is attached again on every load, before the toolbar raises its event.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
        }

        /// <summary>
        /// Only the Back button is handled; it returns to the previous discovery page.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.Back:
                    {
                        Response.Redirect("/Settings/Networks_Discover_01.aspx");
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds _postedData from the form and returns false with message 30055 when any field
        /// is missing or invalid. Exceptions are caught and count as a failure, and the partly
        /// filled _postedData is kept so it can be echoed back.
        /// </summary>
        private bool ReadPostedData()
        {
            bool error = false;

            try
            {
                _postedData = new SerializableNetwork();

                _postedData.wdeRecordId = Request.Form.Get("wdeRecordId");

                // The radio posts "1" for serial and "2" for LAN; any other value, a missing one
                // included, selects Modbus.
                if (Request.Form.Get("decHardwareType") == "1")
                {
                    _postedData.decHardwareType1 = true;
                    _postedData.decHardwareType2 = false;
                    _postedData.decHardwareType3 = false;
                }
                else if (Request.Form.Get("decHardwareType") == "2")
                {
                    _postedData.decHardwareType1 = false;
                    _postedData.decHardwareType2 = true;
                    _postedData.decHardwareType3 = false;
                }
                else
                {
                    _postedData.decHardwareType1 = false;
                    _postedData.decHardwareType2 = false;
                    _postedData.decHardwareType3 = true;
                }

                // Only the chosen type's fields are read, and the other fields keep their
                // defaults.
                if (_postedData.decHardwareType1)
                {
                    _postedData.decSerialPort = Request.Form.Get("decSerialPort");

                    if (String.IsNullOrEmpty(_postedData.decSerialPort))
                        error = true;

                    // TryParse gets 0 as its fallback and the error flag by ref, and the IP bytes
                    // below use the same pattern.
                    _postedData.decProtocolSerial = Request.Form.Get("decProtocolSerial").TryParse(0, ref error,
                                                                                                  CultureInfo);
                }
                else if (_postedData.decHardwareType2)
                {
                    // int.Parse throws on a bad LAN protocol, and the catch turns that into the
                    // same failure.
                    _postedData.decProtocolLAN = int.Parse(Request.Form.Get("decProtocolLAN"));

                    _postedData.decUDPPort = Request.Form.Get("decUDPPort");

                    if (String.IsNullOrEmpty(_postedData.decUDPPort))
                        error = true;

                    _postedData.decIP1 = Request.Form.Get("decIP1").TryParse((byte)0, ref error, CultureInfo);
                    _postedData.decIP2 = Request.Form.Get("decIP2").TryParse((byte)0, ref error, CultureInfo);
                    _postedData.decIP3 = Request.Form.Get("decIP3").TryParse((byte)0, ref error, CultureInfo);
                    _postedData.decIP4 = Request.Form.Get("decIP4").TryParse((byte)0, ref error, CultureInfo);
                }
                else
                {
                    // Modbus has no protocol field on the form, so the number for
                    // NetworkProtocol.Modbus is fixed here.
                    _postedData.decProtocolMbTcp = Translation.MAP_PROTOCOL.GetB(NetworkProtocol.Modbus);
                    _postedData.decMbTcpPort = Request.Form.Get("decMbTcpPort");
                    ushort mbTcpPort;
                    // Accepts only a whole number from 0 to 65535, so "502" passes and "70000"
                    // fails.
                    if (!ushort.TryParse(_postedData.decMbTcpPort, out mbTcpPort))
                        error = true;
                    _postedData.decIPmb1 = Request.Form.Get("decIPmb1").TryParse((byte)0, ref error, CultureInfo);
                    _postedData.decIPmb2 = Request.Form.Get("decIPmb2").TryParse((byte)0, ref error, CultureInfo);
                    _postedData.decIPmb3 = Request.Form.Get("decIPmb3").TryParse((byte)0, ref error, CultureInfo);
                    _postedData.decIPmb4 = Request.Form.Get("decIPmb4").TryParse((byte)0, ref error, CultureInfo);
                }

                // The cast takes any integer into the enum without a range check; a missing field
                // throws and is caught.
                _postedData.decScanAdapterProfile = (FieldBusCommunicationSettings)int.Parse(Request.Form.Get("decScanAdapterProfile"));
            }
            catch (Exception)
            {
                error = true;
            }

            if (error)
                _message = Translate((short)30055);

            return !error;
        }

        /// <summary>
        /// Builds the blank edit form with the LAN adapter preselected. The input names here are
        /// the ones ReadPostedData reads.
        /// </summary>
        private void RenderEditSection()
        {
            string titleInterfaceType = Translate(DictionaryConstants.INTERFACE_TYPE);
            string titleFieldBus = Translate(DictionaryConstants.FIELDBUS);
            string titleSmartModuleInterface = Translate(DictionaryConstants.SMART_MODULE_INTERFACE);
            string titlePort = Translate(DictionaryConstants.PORT);
            string titleProtocol = Translate(DictionaryConstants.PROTOCOL);
            string titleLanAdapter = Translate(DictionaryConstants.LAN_ADAPTER);
            string titleAddress = Translate(DictionaryConstants.ADDRESS);

            // The default UDP port text uses the same "televis/transparent" form that
            // ConvertPostedInfoToInterfaceSettings splits.
            string decUDPPort = string.Format("{0}/{1}", GenericSettings.GenericSettings.LanAdapterTelevisPort,
                                             GenericSettings.GenericSettings.LanAdapterTransparentPort);
            // A new LAN form starts from UDPSettings.DefaultIpAddress, and a new Modbus form
            // starts from DefaultLocalhostAddress with the algorithms Modbus port.
            byte decIP1 = UDPSettings.DefaultIpAddress[0];
            byte decIP2 = UDPSettings.DefaultIpAddress[1];
            byte decIP3 = UDPSettings.DefaultIpAddress[2];
            byte decIP4 = UDPSettings.DefaultIpAddress[3];

            var decMbTcpPort = GenericSettings.GenericSettings.ModbusTcpPortForAlgorithms;

            byte decIPmb1 = UDPSettings.DefaultLocalhostAddress[0];
            byte decIPmb2 = UDPSettings.DefaultLocalhostAddress[1];
            byte decIPmb3 = UDPSettings.DefaultLocalhostAddress[2];
            byte decIPmb4 = UDPSettings.DefaultLocalhostAddress[3];

            string decSisoco = "";

            // Of placeholders {1}, {7} and {18}, only {7} holds checked, so the LAN radio is the
            // only one selected. Translated titles are sanitized, while numbers and the rendered
            // selects go in as they are.
            string section = string.Format(
                @"<table>
    <tbody>
        <tr>
            <th><label>{0}</label></th>
            <td>
                <table class=""optsgroup"">
                    <tbody>
                        <tr>
                            <th><input name=""decHardwareType"" value=""1"" id=""decHardwareType1"" type=""radio""{1}/></th>
                            <td><label for=""decHardwareType1"">{2}</label></td>
                            <td></td>
                        </tr>
                        <tr id=""ifcComDets"">
                            <th></th>
                            <td colspan=""2"">
                                <table><tbody>
                                    <tr><td>{3}</td><td>{4}</td></tr>
                                    <tr><td>{5}</td><td>{6}</td></tr>
                                </tbody></table>
                            </td>
                        </tr>
                        <tr>
                            <th><input name=""decHardwareType"" value=""2"" id=""decHardwareType2"" type=""radio""{7}/></th>
                            <td><label for=""decHardwareType2"">{8}</label></td>
                            <td></td>
                        </tr>
                        <tr id=""ifcLanDets"">
                            <th></th>
                            <td colspan=""2"">
                                <table><tbody>
                                    <tr><td>{9}</td>
                                        <td>
                                            <input id=""decIP1"" name=""decIP1"" type=""text"" value=""{10}"" maxlength=""3"" class=""IPs"" />.
                                            <input id=""decIP2"" name=""decIP2"" type=""text"" value=""{11}"" maxlength=""3"" class=""IPs"" />.
                                            <input id=""decIP3"" name=""decIP3"" type=""text"" value=""{12}"" maxlength=""3"" class=""IPs"" />.
                                            <input id=""decIP4"" name=""decIP4"" type=""text"" value=""{13}"" maxlength=""3"" class=""IPs"" />
                                        </td>
                                    </tr>
                                    <tr><td>{14}</td><td><input id=""decUDPPort"" name=""decUDPPort"" type=""text"" value=""{15}"" /></td></tr>
                                    <tr><td>{16}</td><td>{17}</td></tr>
                                </tbody></table>
                            </td>
                        </tr>
                        <tr>
                            <th><input name=""decHardwareType"" value=""3"" id=""decHardwareType3"" type=""radio""{18}/></th>
                            <td>{19}</td>
                            <td></td>
                        </tr>
                        <tr id=""ifcMbDets"">
                            <th></th>
                            <td colspan=""2"">
                                <table><tbody>
                                    <tr><td>{20}</td>
                                        <td>
                                            <input id=""decIPmb1"" name=""decIPmb1"" type=""text"" value=""{21}"" maxlength=""3"" class=""IPs"" />.
                                            <input id=""decIPmb2"" name=""decIPmb2"" type=""text"" value=""{22}"" maxlength=""3"" class=""IPs"" />.
                                            <input id=""decIPmb3"" name=""decIPmb3"" type=""text"" value=""{23}"" maxlength=""3"" class=""IPs"" />.
                                            <input id=""decIPmb4"" name=""decIPmb4"" type=""text"" value=""{24}"" maxlength=""3"" class=""IPs"" />
                                        </td>
                                    </tr>
                                    <tr><td>{25}</td><td><input id=""decMbTcpPort"" name=""decMbTcpPort"" type=""text"" value=""{26}"" /></td></tr>
                                </table></tbody>
                            </td>
                        </tr>
                    </tbody>
                </table>
            </td>
        </tr>
        <tr class=""combomenu"">
            <th><label>{27}</label></th>
            <td>{28}</td>
        </tr>
    </tbody>
</table>",
                SanitizationHelper.Sanitize(titleInterfaceType),
                "",
                SanitizationHelper.Sanitize(titleSmartModuleInterface),
                SanitizationHelper.Sanitize(titlePort),
                BusinessCommonControlRenderer.PortSelect("decSerialPort"),
                SanitizationHelper.Sanitize(titleProtocol),
                BusinessCommonControlRenderer.ProtocolSelect("decProtocolSerial"),
                " checked=\"checked\"",
                SanitizationHelper.Sanitize(titleLanAdapter),
                SanitizationHelper.Sanitize(titleAddress),
                decIP1,
                decIP2,
                decIP3,
                decIP4,
                SanitizationHelper.Sanitize(titlePort),
                decUDPPort,
                SanitizationHelper.Sanitize(titleProtocol),
                BusinessCommonControlRenderer.ProtocolSelect("decProtocolLAN"),
                "",
                SanitizationHelper.Sanitize(decSisoco),
                SanitizationHelper.Sanitize(titleAddress),
                decIPmb1,
                decIPmb2,
                decIPmb3,
                decIPmb4,
                SanitizationHelper.Sanitize(titlePort),
                decMbTcpPort,
                SanitizationHelper.Sanitize(titleFieldBus),
                BusinessCommonControlRenderer.FieldbusSelect("decScanAdapterProfile", 3)
                );

            litEdit.Text = section;
        }

        /// <summary>
        /// Reading Data here triggers LoadData. Each row carries its record as JSON in a hidden
        /// input, and an empty list renders message 1158 instead of a table.
        /// </summary>
        private void RenderListSection()
        {
            var sb = new StringBuilder();

            if (Data.Count > 0)
            {
                sb.Append("<table>" +
                              "<thead>" +
                                  "<tr>" +
                                      "<th scope=\"col\"></th>" +
                                      "<th scope=\"col\"></th>" +
                                      "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADDRESS)) +
                                      "</th>" +
                                      "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.PROTOCOL)) +
                                      "</th>" +
                                      "<th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.FIELDBUS)) +
                                      "</th>" +
                                  "</tr>" +
                              "</thead>" +
                              "<tbody>");

                foreach (object item in Data)
                {
                    var network = (NetworkGridNetworkDto)item;
                    // int.Parse of the protocol, mapped through MAP_PROTOCOL.GetA, picks the
                    // English protocol name.
                    string strproto = EnglishDictionaryConstants.NETWORK_PROTOCOL[Translation.MAP_PROTOCOL.GetA(int.Parse(network.Protocol))];
                    // The address cell joins Address and ComName, so a serial row shows its port
                    // name there.
                    sb.Append("<tr class=\"\">" +
                                      "<th><input type=\"hidden\" value=\"" +
                                          SanitizationHelper.Sanitize(Serialize(NetworkToSerialize(network))) + "\"/>" +
                                      "</th>" +
                                      "<td class=\"\"><a href=\"#\">" +
                                         SanitizationHelper.Sanitize(Translation.HardwareType(CultureInfo, network.HardwareType)) + "</a></td>" +
                                      "<td class=\"\">" + SanitizationHelper.Sanitize(network.Address + network.ComName) + "</td>" +
                                      "<td class=\"\">" + SanitizationHelper.Sanitize(strproto) + "</td>" +
                                      "<td class=\"\">" + SanitizationHelper.Sanitize(network.ScanAdapterProfile.ToString()) + "</td>" +
                              "</tr>");
                }

                sb.Append("</tbody>" +
                        "</table>");
            }
            else
            {
                sb.Append("<table>" +
                                  "<tbody>" +
                                      "<tr>" +
                                      "<td>" + SanitizationHelper.Sanitize(Translate((short)1158)) + "</td>" +
                                  "</tr>" +
                              "</tbody>" +
                            "</table>");
            }

            litList.Text = sb.ToString();
        }

        /// <summary>
        /// Left empty, so the page sets no images.
        /// </summary>
        protected override void SetImages()
        {
        }

        /// <summary>
        /// testResult starts with message 30054 until a test replaces the displayed text.
        /// </summary>
        protected override void SetLabels()
        {
            ListTitle.InnerText = Translate(DictionaryConstants.INTERFACES);
            DetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            testTitle.Text = SanitizationHelper.Sanitize((Translate(DictionaryConstants.TEST_UTILITY)));
            testResult.Text = SanitizationHelper.Sanitize(Translate((short)30054));
            btnTest.Text = Translate(DictionaryConstants.TEST_CONNECTION);
        }

        /// <summary>
        /// Builds the Settings, Interfaces and Discover breadcrumb and labels the page as step 2B.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(DictionaryConstants.Discover[CultureCode]);
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 2B");
        }

        /// <summary>
        /// Returns true without any change when the lookup yields no PhysicalInterface. Otherwise
        /// it sets 360 when CanModifySettings refuses the change, and 359 when SetSettingsAndPolicy
        /// fails or throws.
        /// </summary>
        private bool UpdateOk(int recordId)
        {
            var coordinates = new InterfaceCoordinates(recordId);

            InterfaceSettings newInterfaceSettings = ConvertPostedInfoToInterfaceSettings(_postedData);

            var oldPhysicalInterface = TheSupervisor.Instance.CurrentSite[coordinates] as PhysicalInterface;

            if (null == oldPhysicalInterface)
                return true;

            bool ret = TheSupervisor.Instance.CurrentSite.CanModifySettings(oldPhysicalInterface, newInterfaceSettings);

            if (ret)
            {
                try
                {
                    // EndEdit runs only when BeginEdit returned false, as in InsertOk.
                    bool beginEditResult = TheSupervisor.Instance.CurrentSite.BeginEdit();
                    bool editOK = oldPhysicalInterface.SetSettingsAndPolicy(newInterfaceSettings, _postedData.decScanAdapterProfile);
                    if (!beginEditResult)
                        TheSupervisor.Instance.CurrentSite.EndEdit();

                    if (editOK)
                    {
                        bool attached = oldPhysicalInterface.IsAttached;

                        _message = Translate((short)357, 10);

                        // Message 358 is appended to 357 only when the interface is attached.
                        if (attached)
                            _message += Translate((short)358, 10);

                        return true;
                    }
                }
                catch
                {
                    // Do nothing
                }

                _message = Translate((short)359);
                return false;
            }

            _message = Translate((short)360, 10);

            return false;
        }

        #region Public Properties

        protected override int BusinessFunctionId
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Loads the rows on first read and then returns the cached list for the rest of the
        /// request.
        /// </summary>
        private IList<object> Data
        {
            get
            {
                if (_list == null)
                    LoadData();

                return _list;
            }
        }

        #endregion
    }
}
