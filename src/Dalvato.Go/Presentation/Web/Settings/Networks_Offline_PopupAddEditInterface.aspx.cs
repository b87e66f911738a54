/*
 * Serves a popup form for creating or editing one offline network interface as serial, LAN or
 * Modbus TCP. On each request the page takes the interface id from the query string, or else from
 * session, and fetches the form data from the backend. Only on the first request does it fill the
 * dropdowns and fields from that data. Save reads whichever hardware radio is checked into a DTO
 * and posts it. On success, as with Delete, it registers a script that closes the popup and
 * redirects to the offline networks list. Labels and a JSON startup object for client script are
 * rebuilt on every request.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Offline;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// Pagina di aggiunta modifica interfaccia
    /// </summary>
    public partial class Networks_Offline_PopupAddEditInterface : WebPage
    {
        /// <summary>
        /// Id of the interface being edited. Page_Load resets it on every request, then fills it
        /// from the query string or session. It is copied into the saved DTO and is the only value
        /// posted on delete.
        /// </summary>
        int _interfaceId = -1;

        private static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        /// <summary>
        /// Resolves to "Networks_Offline_PopupAddEditInterface_interfaceIdForEdit". Keeping the id
        /// under this key lets postbacks without a query string still know which interface they
        /// edit.
        /// </summary>
        private static readonly string SESSION_KEY_interfaceIdForEdit = typeof(Networks_Offline_PopupAddEditInterface).Name + "_interfaceIdForEdit";
        private static readonly string URL_KEY_interfaceIdForEdit = "interfaceIdForEdit";

        /// <summary>
        /// Clears first, then adds one option per item with Name as text and Id as value, so {Id=3,
        /// Name="X"} gives value "3". SelectedValue in BindData is later matched against these
        /// strings.
        /// </summary>
        private static void FillDropDownProtocolSelect(DropDownList ddl, List<Backend.Shared.Dto.IdNameDto<int, string>> items)
        {
            ddl.Items.Clear();
            foreach (var item in items)
            {
                ddl.Items.Add(new ListItem(item.Name, item.Id.ToString()));
            }
        }

        /// <summary>
        /// Same text/value mapping as the protocol filler; here it fills the scan adapter profile
        /// list.
        /// </summary>
        private static void FillFieldbusSelect(DropDownList ddl, List<Backend.Shared.Dto.IdNameDto<int, string>> items)
        {
            ddl.Items.Clear();
            foreach (var item in items)
            {
                ddl.Items.Add(new ListItem(item.Name, item.Id.ToString()));
            }
        }

        /// <summary>
        /// The lists are filled before any SelectedValue is set, because SelectedValue can only
        /// pick a value already among the items.
        /// </summary>
        private void BindData(NetworkOfflineAddEditInterfaceDto dto)
        {
            FillDropDownPortList(DropDownListSerialPort, dto.ComPortList);
            FillDropDownProtocolSelect(DropDownListSerialProtocol1, dto.ProtocolList);
            FillDropDownProtocolSelect(DropDownListProtocolLan, dto.ProtocolList);

            FillFieldbusSelect(DropDownListScanAdapterProfile, dto.FieldbusList);


            var interfaceDto = dto.OfflineInterface;

            // The delete button is shown only for an interface that already exists.
            if (interfaceDto.IsNew)
            {
                LinkButtonDelete.Visible = false;
            }
            else
            {
                LinkButtonDelete.Visible = true;
            }
            // Type 0 (serial) also fills the LAN IP and UDP boxes. Type 2 uses the separate Modbus
            // boxes and reads its TCP port from the same UpdPort field.
            if (interfaceDto.OfflineInterfaceType == 0)
            {
                RadioButtonHardwareType1.Checked = true;
                DropDownListSerialPort.SelectedValue = interfaceDto.SerialPort;
                DropDownListSerialProtocol1.SelectedValue = interfaceDto.SerialProtocol;
                TextBoxIP1.Text = interfaceDto.IpConfig.Ip1;
                TextBoxIP2.Text = interfaceDto.IpConfig.Ip2;
                TextBoxIP3.Text = interfaceDto.IpConfig.Ip3;
                TextBoxIP4.Text = interfaceDto.IpConfig.Ip4;
                TextBoxUDPPort.Text = interfaceDto.IpConfig.UpdPort;
            }
            else if (interfaceDto.OfflineInterfaceType == 1)
            {
                RadioButtonHardwareType2.Checked = true;
                TextBoxIP1.Text = interfaceDto.IpConfig.Ip1;
                TextBoxIP2.Text = interfaceDto.IpConfig.Ip2;
                TextBoxIP3.Text = interfaceDto.IpConfig.Ip3;
                TextBoxIP4.Text = interfaceDto.IpConfig.Ip4;
                TextBoxUDPPort.Text = interfaceDto.IpConfig.UpdPort;
                DropDownListProtocolLan.SelectedValue = interfaceDto.LanProtocol;
            }
            else if (interfaceDto.OfflineInterfaceType == 2)
            {
                RadioButtonHardwareType3.Checked = true;
                TextBoxIPmb1.Text = interfaceDto.IpConfig.Ip1;
                TextBoxIPmb2.Text = interfaceDto.IpConfig.Ip2;
                TextBoxIPmb3.Text = interfaceDto.IpConfig.Ip3;
                TextBoxIPmb4.Text = interfaceDto.IpConfig.Ip4;
                TextBoxMbTcpPort.Text = interfaceDto.IpConfig.UpdPort;
            }
            // The profile is set for every type, outside the type branches.
            DropDownListScanAdapterProfile.SelectedValue = interfaceDto.ScanAdapterProfile;
        }

        /// <summary>
        /// Only the fields of the checked radio are copied; the others keep their defaults.
        /// IpConfig is always created, so a serial interface posts an empty IP config rather than
        /// none. If no radio is checked, OfflineInterfaceType keeps its default value.
        /// </summary>
        private OfflineInterfaceDto ConvertPostedInfoToInterfaceSettings()
        {
            var interfaceSettings = new OfflineInterfaceDto()
            {
                InterfaceId = _interfaceId,
                IpConfig = new OfflineInterfaceIpConfigDto()
            };
            interfaceSettings.ScanAdapterProfile = DropDownListScanAdapterProfile.SelectedValue;
            if (RadioButtonHardwareType1.Checked)
            {
                interfaceSettings.OfflineInterfaceType = (int)OfflineInterfaceType.Serial;
                interfaceSettings.SerialPort = DropDownListSerialPort.SelectedValue;
                interfaceSettings.SerialProtocol = DropDownListSerialProtocol1.SelectedValue;
            }
            else if (RadioButtonHardwareType2.Checked)
            {
                interfaceSettings.OfflineInterfaceType = (int)OfflineInterfaceType.Lan;
                interfaceSettings.IpConfig.Ip1 = TextBoxIP1.Text;
                interfaceSettings.IpConfig.Ip2 = TextBoxIP2.Text;
                interfaceSettings.IpConfig.Ip3 = TextBoxIP3.Text;
                interfaceSettings.IpConfig.Ip4 = TextBoxIP4.Text;
                interfaceSettings.IpConfig.UpdPort = TextBoxUDPPort.Text;
                interfaceSettings.LanProtocol = DropDownListProtocolLan.SelectedValue;
            }
            else if (RadioButtonHardwareType3.Checked)
            {
                interfaceSettings.OfflineInterfaceType = (int)OfflineInterfaceType.ModbusTCP;
                interfaceSettings.IpConfig.Ip1 = TextBoxIPmb1.Text;
                interfaceSettings.IpConfig.Ip2 = TextBoxIPmb2.Text;
                interfaceSettings.IpConfig.Ip3 = TextBoxIPmb3.Text;
                interfaceSettings.IpConfig.Ip4 = TextBoxIPmb4.Text;
                interfaceSettings.IpConfig.UpdPort = TextBoxMbTcpPort.Text;
            }
            return interfaceSettings;
        }

        /// <summary>
        /// Unlike the other two fillers, Id becomes the display text and Name the value. This means
        /// SerialPort in BindData is matched against the items' Name.
        /// </summary>
        private void FillDropDownPortList(DropDownList ddl, List<Backend.Shared.Dto.IdNameDto<string, string>> items)
        {
            ddl.Items.Clear();
            foreach (var item in items)
            {
                ddl.Items.Add(new ListItem(item.Id, item.Name));
            }
        }

        protected void IlbCloseClick(object sender, EventArgs e)
        {
        }

        protected void LinkButtonDelete_Click(object sender, EventArgs e)
        {
            Post<int, string>(_interfaceId, "settings-interfaces", "network-offline", "interface-delete");

            string redirectUrlControllersConfigurationPage = "/Settings/Networks_Offline.aspx";

            UC.PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(this.ClientScript, this.GetType(), redirectUrlControllersConfigurationPage);
        }

        protected void LinkButtonSave_Click(object sender, EventArgs e)
        {
            var interfacesPostDto = ConvertPostedInfoToInterfaceSettings();
            var response = Post<OfflineInterfaceDto, NetworkOfflineAddEditInterfaceDto>(interfacesPostDto, "settings-interfaces", "network-offline", "interface-add-edit");

            // On error the backend message is shown and the method returns, leaving the popup
            // open. The controls keep the posted values through view state.
            if (response.Data.IsError)
            {
                GeneralMessage1.Text = response.Data.Message;
                return;
            }
            string redirectUrlControllersConfigurationPage = "/Settings/Networks_Offline.aspx";

            UC.PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(this.ClientScript, this.GetType(), redirectUrlControllersConfigurationPage);
        }

        protected override void OnInit(EventArgs e)
        {
            // tolgo menù di sopra
            this.Master.FindControl("MenuGeneralArea").Visible = false;

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            _interfaceId = -1;
            // The query string takes precedence. "?interfaceIdForEdit=12" stores 12, while a
            // non-numeric value makes TryParse yield 0, which is then stored.
            if (Request[URL_KEY_interfaceIdForEdit] != null)
            {
                int.TryParse(Request[URL_KEY_interfaceIdForEdit].ToString(), out _interfaceId);
                Session[SESSION_KEY_interfaceIdForEdit] = _interfaceId;
            }
            // The id is always re-read from session, so a postback without the query string reuses
            // the id stored on an earlier request.
            int.TryParse(Session[SESSION_KEY_interfaceIdForEdit].ToString(), out _interfaceId);
            // This fetch runs on every request, including postbacks, but its result is bound only
            // inside the IsPostBack check below.
            var interfaceInfoResponse = Get<Backend.Shared.Dto.Dto<NetworkOfflineAddEditInterfaceDto>>("settings-interfaces", "network-offline", "interface", _interfaceId.ToString()).Data;
            SetJsStartupData();
            SetLabels();
            SetImages();
            // Binding only on the first load keeps the user's edits from being overwritten by
            // stored values when Save or Delete posts back.
            if (!IsPostBack)
            {
                BindData(interfaceInfoResponse.Data);
            }
        }

        protected override void SetImages()
        {
        }

        private void SetJsStartupData()
        {
            // The anonymous property name becomes the JSON key that client script reads from
            // startUpData. The text is translated, then sanitized, then serialized, so the
            // serializer escapes any quotes.
            var jsData = new
            {
                OFFLINE_NETWORKS_POPUP_EDIT_INTERFACE_MESSAGE_CONFIRM_DELETE = SanitizationHelper.Sanitize(Translate(DictionaryConstants.OFFLINE_NETWORKS_POPUP_EDIT_INTERFACE_MESSAGE_CONFIRM_DELETE))
            };

            var serializedJsData = JsSerializer.Serialize(jsData);
            const string noScriptTemplate = @"<script> var startUpData = {0};</script>";

            // Produces, for example, <script> var startUpData =
            // {"OFFLINE_NETWORKS_POPUP_EDIT_INTERFACE_MESSAGE_CONFIRM_DELETE":"..."};</script>.
            LiteralJsStartupData.Text = string.Format(noScriptTemplate, serializedJsData);
        }

        /// <summary>
        /// Runs on every request. The address, port and protocol labels of the separate hardware
        /// sections share the same dictionary keys.
        /// </summary>
        protected override void SetLabels()
        {
            LabelWaitMessage.Text = SanitizationHelper.Sanitize(Translate(1177));
            LinkButtonSave.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SAVE));
            LinkButtonDelete.Text = SanitizationHelper.Sanitize(Translate(66));
            ilbClose.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CLOSE));
            LabelKind.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.INTERFACE_TYPE));
            LabelFieldBus.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.FIELDBUS));
            LabelSMI_Aka_SerialAdapter.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SMART_MODULE_INTERFACE));
            LabelLanAdapter.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.LAN_ADAPTER));

            LabelAddress1.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADDRESS));
            LabelAddress2.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADDRESS));

            LabelPort1.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PORT));
            LabelProtocol1.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PROTOCOL));
            LabelPort2.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PORT));
            LabelProtocol2.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PROTOCOL));
            LabelPort3.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.PORT));
        }

        protected override void SetTitle()
        {
        }
    }
}
