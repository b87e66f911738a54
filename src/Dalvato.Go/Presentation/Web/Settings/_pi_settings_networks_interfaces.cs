/*
 * Lists the site's network interfaces and renders a form for adding, editing, deleting and testing
 * one. The list is built as HTML in which each row carries a JSON copy of its interface in a
 * hidden input, and RecordStruct gives the client connector the JSON field names for the form
 * values. On every request Page_Load first renders both sections from a fresh GET. On a postback
 * ActionProcess then reads the hidden action and record id, validates the form through
 * ReadPostedData and posts a delete, insert or update, rendering again from the result on success.
 * On failure, or after a connection test, the posted values are handed back to the connector so
 * the client can restore the form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Enum.Errors;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Extensions;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.Containers;
using Dalvato.Go.Presentation.Web;

namespace Dalvato.Go.Presentation.Web.Settings
{
  /// <summary>
  /// Networks > Interfaces page
  /// </summary>
  public class Networks_Discover_01Interfaces : WebPage
  {
    protected ToolBar ToolBar1;
    protected GeneralMessage GeneralMessage1;
    protected HtmlGenericControl ListTitle;
    protected Literal litList;
    protected GenericGrid gGridList;
    protected GenericContainer GenericContainer1;
    protected GenericText colHardwareTypeLabel;
    protected GenericText colAddress;
    protected GenericText colProtocol;
    protected GenericText colScanAdapterProfile;
    protected GenericClientServerConnector GenericClientServerConnector1;
    protected HtmlGenericControl DetailsTitle;
    protected Literal litEdit;
    protected Literal testTitle;
    protected Literal testResult;
    protected Button btnTest;
    protected SubtabMenuNetworks SubtabMenuNetworks1;
    protected PageTitle PageTitle1;

    /// <summary>
    /// Route that identify this page
    /// </summary>
    public override string RouteId => "interfaces-settings";
    #region Overrides for ToolBar support

    /// <summary>
    /// Business function settings id
    /// </summary>
    protected override int BusinessFunctionId => 3;

    /// <summary>
    /// Set any Image for the controls (override in actual code if necessary)
    /// </summary>
    protected override void SetImages()
    {
    }

    /// <summary>
    /// Get labels from dictionary
    /// </summary>
    protected override void SetLabels()
    {
      ListTitle.InnerText = Translate(DictionaryConstants.INTERFACES);
      DetailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
      testTitle.Text = Translate(DictionaryConstants.TEST_UTILITY);
      // The test area starts with the translated device-not-found error text. btnTest_Click
      // reports its outcome through GeneralMessage1, not through this literal.
      testResult.Text = Translate((short)StateMachineError.DiscoveryNetworkDeviceNotFound);
      btnTest.Text = Translate(DictionaryConstants.TEST_CONNECTION);
    }

    /// <summary>
    /// Set title
    /// </summary>
    protected override void SetTitle()
    {
      this.PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
      this.PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
      this.PageTitle1.AddLevel(DictionaryConstants.Discover[CultureCode]);
      // Discover and Step are looked up directly by culture code instead of through Translate, and
      // the step suffix is appended as fixed text.
      this.PageTitle1.AddStep(DictionaryConstants.Step[CultureCode]+" 2B");
    }
    #endregion Overrides for ToolBar support

    /// <summary>
    /// Convert a NetworkGridNetworkDto to an object that can be serialized
    /// </summary>
    /// <param name="o">The NetworkGridNetworkDto object to convert</param>
    /// <returns>An object of class used to serialize data</returns>
    private static object NetworkToSerialize(object o)
    {
      // Called for each row in RenderListSection, so the object argument is always a list element
      // and is cast back here.
      NetworkGridNetworkDto network = (NetworkGridNetworkDto)o;
      SerializableNetwork ser = new SerializableNetwork {wdeRecordId = network.Id};

      // set the type
      if (network.HardwareType == (int)HardwareType.Lan)
      {
        // The stored hardware type becomes three exclusive flags that match the form's radio
        // values: SerialPort sets flag 1, Lan sets flag 2, and any other type sets flag 3.
        ser.decHardwareType1 = false;
        ser.decHardwareType2 = true;
        ser.decHardwareType3 = false;
      }
      else if (network.HardwareType == (int)HardwareType.SerialPort)
      {
        ser.decHardwareType1 = true;
        ser.decHardwareType2 = false;
        ser.decHardwareType3 = false;
      }
      else
      {
        ser.decHardwareType1 = false;
        ser.decHardwareType2 = false;
        ser.decHardwareType3 = true;
      }

      // port
      ser.decSerialPort = network.ComName;

      // other
      ser.decUDPPort = $"{network.UdpPort}/{network.UdpPortTransparent}";
      // Ports are kept as text in the serialized form. The UDP pair above is joined as
      // udp/transparent, so ports 5000 and 5001 give "5000/5001".
      ser.decMbTcpPort = network.ModbusTcpPort.ToString();

      // The protocol string is parsed once for the serial field and copied to the LAN field, and
      // the Modbus field converts the same string again, so all three hold the same number.
      ser.decProtocolSerial = int.Parse(network.Protocol);
      ser.decProtocolLAN = ser.decProtocolSerial;
      ser.decProtocolMbTcp = Convert.ToInt32(network.Protocol);

      // address
      if (!string.IsNullOrEmpty(network.Address))
      {
        byte[] addressBytes = System.Net.IPAddress.Parse(network.Address).GetAddressBytes();
        if (network.HardwareType == (int)HardwareType.Lan)
        {
          ser.decIP1 = addressBytes[0];
          ser.decIP2 = addressBytes[1];
          ser.decIP3 = addressBytes[2];
          ser.decIP4 = addressBytes[3];
        }
        if (network.HardwareType == (int)HardwareType.ModbusTCP)
        {
          ser.decIPmb1 = addressBytes[0];
          ser.decIPmb2 = addressBytes[1];
          ser.decIPmb3 = addressBytes[2];
          ser.decIPmb4 = addressBytes[3];
        }
      }
      // The stored integer profile is cast to the enum, and ConvertPostedInfoToInterfaceSettings
      // casts it back to an integer when saving.
      ser.decScanAdapterProfile = (FieldBusCommunicationSettings)network.ScanAdapterProfile;
      return ser;
    }

    private static string Serialize(object o)
    {
      System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
      try
      {
        // A failure is traced together with the input object and then rethrown, so one row that
        // cannot be serialized stops the whole list from rendering.
        return ser.Serialize(o);
      }
      catch (Exception e)
      {
        Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Web), typeof(Networks_Discover_01Interfaces),
          "Serialize(Object o)", new object[] { o }, string.Empty, e);
        throw;
      }
    }

    private void ActionProcess()
    {
      // first of all validates the changes... and process...
      string a = Request.Form.Get("wdeUserAction").ToLower();
      // A missing or non-numeric record id leaves recordId at 0. The save branch treats -1 as a
      // new interface.
      int.TryParse(Request.Form.Get("wdeRecordId"), out int recordId);

      Dto<NetworkDiscoveryInterfacesDto> resultdto = null;

      SerializableNetwork sndata = null;
      string errorMsg = null;

      // Only "deleting" and "saving" are handled. Any other action leaves resultdto null, which
      // sends it to the error branch below.
      switch (a.ToLower()) // action
      {
        case "deleting":
          resultdto = Post<int, NetworkDiscoveryInterfacesDto>(recordId, "settings-interfaces", "network-discovery", "interfaces", "delete").Data;
          break;
        case "saving":
          sndata = ReadPostedData(out errorMsg);
          // A validation error skips the server call, so resultdto stays null and the error branch
          // shows errorMsg.
          if (string.IsNullOrEmpty(errorMsg))
          {
            NetworkDiscoveryNetworkSettingsDto info = ConvertPostedInfoToInterfaceSettings(sndata);

            // save information..
            if (recordId == -1)
            {
              // After an insert the record id becomes the new id from the result, or stays -1 when
              // the result carries none.
              resultdto = Post<NetworkDiscoveryNetworkSettingsDto, NetworkDiscoveryInterfacesDto>(info, "settings-interfaces", "network-discovery", "interfaces", "insert").Data;
              recordId = resultdto?.Result?.NewAddedInterfaceId ?? recordId;
            }
            else
            {
              resultdto = Post<NetworkDiscoveryNetworkSettingsDto, NetworkDiscoveryInterfacesDto>(info, "settings-interfaces", "network-discovery", "interfaces", "update").Data;
            }
          }
          break;
      }

      // A validation message found locally takes priority over the server message, and the server
      // message falls back to "Error" when absent.
      if (resultdto == null || resultdto.IsError)
      {
        if (!string.IsNullOrEmpty(errorMsg))
          GeneralMessage1.Text = errorMsg;
        else
          GeneralMessage1.Text = resultdto?.Message ?? "Error";

        // Only the saving branch sets sndata. A failed delete therefore shows the message without
        // restoring the form, while a failed save hands the posted values and ErrorOnSave to the
        // connector.
        if (sndata != null)
        {
          GenericClientServerConnector1.RecordId = recordId.ToString();
          GenericClientServerConnector1.UserAction = "saving";
          GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
          GenericClientServerConnector1.UserActionResultSubmittedData = sndata;
        }
      }
      else
      {
        // Page_Load rendered both sections before this action ran, so they are rendered again from
        // the returned data to show the change.
        GeneralMessage1.Text = resultdto?.Message ?? "";

        GenericClientServerConnector1.RecordId = recordId.ToString();

        RenderListSection(resultdto.Result.Site.Networks);
        RenderEditSection(resultdto.Result);
      }
    }

    /// <summary>
    /// Test connection
    /// </summary>
    protected void btnTest_Click(object sender, EventArgs e)
    {
      // READ POSTED DATA
      // just validate the posted form to avoid errors like data type conversions (decimal to string) and the like
      SerializableNetwork sndata = ReadPostedData(out string errorMsg);

      // tet from datasource
      if (string.IsNullOrEmpty(errorMsg))
      {
        // The test sends the same settings shape as a save, only to the test route, and its
        // message becomes the page message.
        NetworkDiscoveryNetworkSettingsDto info = ConvertPostedInfoToInterfaceSettings(sndata);
        var resultdto = Post<NetworkDiscoveryNetworkSettingsDto, NetworkDiscoveryInterfacesDto>(info, "settings-interfaces", "network-discovery", "interfaces", "test").Data;
        errorMsg = resultdto.Message;
      }

      GeneralMessage1.Text = errorMsg;

      // Whatever the outcome, the posted values go back with ErrorOnValidate so the client
      // receives them to redisplay. On error sndata is still the partly filled object returned by
      // ReadPostedData.
      GenericClientServerConnector1.RecordId = sndata.wdeRecordId;
      GenericClientServerConnector1.UserAction = "saving";
      GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
      GenericClientServerConnector1.UserActionResultSubmittedData = sndata;
    }

    /// <summary>
    /// Copies the posted fields one to one into the settings DTO used by both save and test,
    /// casting the profile enum back to its integer value.
    /// </summary>
    private NetworkDiscoveryNetworkSettingsDto ConvertPostedInfoToInterfaceSettings(SerializableNetwork postedData)
    { 
      return new NetworkDiscoveryNetworkSettingsDto
      {
        HardwareType1 = postedData.decHardwareType1,
        HardwareType2 = postedData.decHardwareType2,
        HardwareType3 = postedData.decHardwareType3,
        IP1 = postedData.decIP1,
        IP2 = postedData.decIP2,
        IP3 = postedData.decIP3,
        IP4 = postedData.decIP4,
        IPmb1 = postedData.decIPmb1,
        IPmb2 = postedData.decIPmb2,
        IPmb3 = postedData.decIPmb3,
        IPmb4 = postedData.decIPmb4,
        MbTcpPort = postedData.decMbTcpPort,
        ProtocolLAN = postedData.decProtocolLAN,
        ProtocolMbTcp = postedData.decProtocolMbTcp,
        ProtocolSerial = postedData.decProtocolSerial,
        RecordId = postedData.wdeRecordId,
        ScanAdapterProfile = (int)postedData.decScanAdapterProfile,
        SerialPort = postedData.decSerialPort,
        UDPPort = postedData.decUDPPort
      };
    }

    /// <summary>
    /// Load current page
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
      // get data from dtnet
      Dto<NetworkDiscoveryInterfacesDto> resultdto = Get<Dto<NetworkDiscoveryInterfacesDto>>(
        "settings-interfaces", "network-discovery", "interfaces").Data;

      // general message
      GeneralMessage1.Text = string.Empty;

      // Let's bind the grid and do the javascript code
      GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode("{ " +
        "\"recid\":\"wdeRecordId\", " +
        "\"hardwareType1\":\"decHardwareType1\", \"hardwareType2\":\"decHardwareType2\", \"hardwareType3\":\"decHardwareType3\", " +
        "\"serialPort\":\"decSerialPort\", \"UDPPort\":\"decUDPPort\", \"MbTcpPort\":\"decMbTcpPort\", " +
        "\"protocolSerial\":\"decProtocolSerial\", \"protocolLAN\":\"decProtocolLAN\", \"protocolMbTcp\":\"decProtocolMbTcp\", " +
        "\"IP1\":\"decIP1\", \"IP2\":\"decIP2\", \"IP3\":\"decIP3\", \"IP4\":\"decIP4\", \"IPmb1\":\"decIPmb1\", \"IPmb2\":\"decIPmb2\", \"IPmb3\":\"decIPmb3\", \"IPmb4\":\"decIPmb4\", " +
        "\"scanAdapterProfile\":\"decScanAdapterProfile\" }");

      // Rendering from the GET result first keeps the page complete when no action runs. On a
      // successful action ActionProcess overwrites both sections.
      RenderListSection(resultdto.Result.Site.Networks);
      RenderEditSection(resultdto.Result);

      SetLabels();

      // Control events such as btnTest_Click are raised after Page_Load, so every postback, the
      // test button's included, passes through ActionProcess first.
      if (IsPostBack)
      {
        ActionProcess();
      }

      // Only the Back button is handled, and it leaves for the device-adding route.
      ToolBar1.ButtonClick += PageToolbar1_ButtonClick;
    }

    private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
    {
      if (ea.ToolbarButtonType == ToolbarButtonType.Back)
      {
        Response.Redirect("/app/equipment/add-devices");
      }
    }

    private SerializableNetwork ReadPostedData(out string errorMessage)
    {
      // Failures from every check accumulate in this flag, which is only ever set to true.
      bool error = false;
      errorMessage = null;

      SerializableNetwork sndata = new SerializableNetwork();
      
      try
      {
        // The record id is kept as posted text and handed back to the client unchanged.
        sndata.wdeRecordId = Request.Form.Get("wdeRecordId");

        // hardware type
        if (Request.Form.Get("decHardwareType") == "1")
        {
          // Radio value "1" selects flag 1 and "2" selects flag 2. Any other value, a missing one
          // included, falls through to flag 3.
          sndata.decHardwareType1 = true;
          sndata.decHardwareType2 = false;
          sndata.decHardwareType3 = false;
        }
        else if (Request.Form.Get("decHardwareType") == "2")
        {
          sndata.decHardwareType1 = false;
          sndata.decHardwareType2 = true;
          sndata.decHardwareType3 = false;
        }
        else
        {
          sndata.decHardwareType1 = false;
          sndata.decHardwareType2 = false;
          sndata.decHardwareType3 = true;
        }

        // Only the fields of the selected type are read. The rest keep their defaults of empty
        // strings and zeros.
        if (sndata.decHardwareType1)  // IF I2C
        {
          // get serial port combo id
          sndata.decSerialPort = Request.Form.Get("decSerialPort");
          // An empty serial port choice counts as an error.
          if (string.IsNullOrEmpty(sndata.decSerialPort))
          {
            error = true;
          }

          // get protocol
          if (int.TryParse(Request.Form.Get("decProtocolSerial"), out int proto))
          {
            sndata.decProtocolSerial = proto;
          }
          else
          {
            error = true;
          }
        }
        else if (sndata.decHardwareType2)   // IF LAN
        {
          // get protocol
          sndata.decProtocolLAN = int.Parse(Request.Form.Get("decProtocolLAN"));

          // The protocol above uses int.Parse, so a missing or non-numeric value throws and is
          // caught below as an error. The UDP port text must not be empty.
          sndata.decUDPPort = Request.Form.Get("decUDPPort");
          if (string.IsNullOrEmpty(sndata.decUDPPort))
          {
            error = true;
          }

          // get IP Address
          sndata.decIP1 = TryParseByte(Request.Form.Get("decIP1"), ref error);
          sndata.decIP2 = TryParseByte(Request.Form.Get("decIP2"), ref error);
          sndata.decIP3 = TryParseByte(Request.Form.Get("decIP3"), ref error);
          sndata.decIP4 = TryParseByte(Request.Form.Get("decIP4"), ref error);
        }
        else  // IF MODBUS LAN
        {
          // The Modbus port text is taken without an emptiness check, while the protocol again
          // relies on int.Parse throwing on bad input.
          sndata.decMbTcpPort = Request.Form.Get("decMbTcpPort");
          sndata.decProtocolMbTcp = int.Parse(Request.Form.Get("decProtocolMbTcp"));
          sndata.decIPmb1 = TryParseByte(Request.Form.Get("decIPmb1"), ref error);
          sndata.decIPmb2 = TryParseByte(Request.Form.Get("decIPmb2"), ref error);
          sndata.decIPmb3 = TryParseByte(Request.Form.Get("decIPmb3"), ref error);
          sndata.decIPmb4 = TryParseByte(Request.Form.Get("decIPmb4"), ref error);
        }

        // scan protocol
        sndata.decScanAdapterProfile = (FieldBusCommunicationSettings)int.Parse(Request.Form.Get("decScanAdapterProfile"));
      }
      catch (Exception)
      {
        // Any exception, such as int.Parse on a missing field, is treated like a failed check
        // instead of being propagated.
        error = true;
      }

      if (error)
      {
        // Every failure produces the same translated business error, whichever field caused it.
        errorMessage = Translate((short)BusinessErrorNumber.SiteConfiguration_Network_Interfaces_Exists);
      }

      // The object is returned even on error, partly filled, so callers can pass it back to the
      // client.
      return sndata;
    }

    private static byte TryParseByte(string text, ref bool error)
    {
      // "192" returns 192, while "256", "-1" or null fail the byte range, return 0 and set the
      // error flag. A success never clears an earlier error.
      if (byte.TryParse(text, out byte iptmp))
      {
        return iptmp;
      }
      else
      {
        error = true;
        return 0;
      }
    }

    /// <summary>
    /// Placeholder indices are not in page order: 18/19 (fieldbus row) come after 20–27 (Modbus
    /// block), and 9, 14 and 16 are reused for the address, port and protocol labels of the LAN
    /// and Modbus blocks.
    /// </summary>
    private const string EditSectionFormat = "<table>\r\n" +
      "    <tbody>\r\n" +
      "        <tr>\r\n" +
      "            <th><label>{0}</label></th>\r\n" +
      "            <td>\r\n" +
      "                <table class=\"optsgroup\">\r\n" +
      "                    <tbody>\r\n" +
      "                        <tr>\r\n" +
      "                            <th><input name=\"decHardwareType\" value=\"1\" id=\"decHardwareType1\" type=\"radio\"{1}/></th>\r\n" +
      "                            <td>{2}</td>\r\n" +
      "                            <td></td>\r\n" +
      "                        </tr>\r\n" +
      "                        <tr id=\"ifcComDets\">\r\n" +
      "                            <th></th>\r\n" +
      "                            <td colspan=\"2\">\r\n" +
      "                                <table><tbody>\r\n" +
      "                                    <tr><td>{3}</td><td>{4}</td></tr>\r\n" +
      "                                    <tr><td>{5}</td><td>{6}</td></tr>\r\n" +
      "                                </tbody></table>\r\n" +
      "                            </td>\r\n" +
      "                        </tr>\r\n" +
      "                        <tr>\r\n" +
      "                            <th><input name=\"decHardwareType\" value=\"2\" id=\"decHardwareType2\" type=\"radio\"{7}/></th>\r\n" +
      "                            <td>{8}</td>\r\n" +
      "                            <td></td>\r\n" +
      "                        </tr>\r\n" +
      "                        <tr id=\"ifcLanDets\">\r\n" +
      "                            <th></th>\r\n" +
      "                            <td colspan=\"2\">\r\n" +
      "                                <table><tbody>\r\n" +
      "                                    <tr><td>{9}</td>\r\n" +
      "                                        <td>\r\n" +
      "                                            <input id=\"decIP1\" name=\"decIP1\" type=\"text\" value=\"{10}\" maxlength=\"3\" class=\"IPs\" />.\r\n" +
      "                                            <input id=\"decIP2\" name=\"decIP2\" type=\"text\" value=\"{11}\" maxlength=\"3\" class=\"IPs\" />.\r\n" +
      "                                            <input id=\"decIP3\" name=\"decIP3\" type=\"text\" value=\"{12}\" maxlength=\"3\" class=\"IPs\" />.\r\n" +
      "                                            <input id=\"decIP4\" name=\"decIP4\" type=\"text\" value=\"{13}\" maxlength=\"3\" class=\"IPs\" />\r\n" +
      "                                        </td>\r\n" +
      "                                    </tr>\r\n" +
      "                                    <tr><td>{14}</td><td><input id=\"decUDPPort\" name=\"decUDPPort\" type=\"text\" value=\"{15}\" /></td></tr>\r\n" +
      "                                    <tr><td>{16}</td><td>{17}</td></tr>\r\n" +
      "                                </tbody></table>\r\n" +
      "                            </td>\r\n" +
      "                        </tr>\r\n" +
      "                        <tr>\r\n" +
      "                            <th><input name=\"decHardwareType\" value=\"3\" id=\"decHardwareType3\" type=\"radio\"{20}/></th>\r\n" +
      "                            <td>{21}</td>\r\n" +
      "                            <td></td>\r\n" +
      "                        </tr>\r\n" +
      "                        <tr id=\"ifcMbDets\">\r\n" +
      "                            <th></th>\r\n" +
      "                            <td colspan=\"2\">\r\n" +
      "                                <table><tbody>\r\n" +
      "                                    <tr><td>{9}</td>\r\n" +
      "                                        <td>\r\n" +
      "                                            <input id=\"decIPmb1\" name=\"decIPmb1\" type=\"text\" value=\"{22}\" maxlength=\"3\" class=\"IPs\" />.\r\n" +
      "                                            <input id=\"decIPmb2\" name=\"decIPmb2\" type=\"text\" value=\"{23}\" maxlength=\"3\" class=\"IPs\" />.\r\n" +
      "                                            <input id=\"decIPmb3\" name=\"decIPmb3\" type=\"text\" value=\"{24}\" maxlength=\"3\" class=\"IPs\" />.\r\n" +
      "                                            <input id=\"decIPmb4\" name=\"decIPmb4\" type=\"text\" value=\"{25}\" maxlength=\"3\" class=\"IPs\" />\r\n" +
      "                                        </td>\r\n" +
      "                                    </tr>\r\n" +
      "                                    <tr><td>{14}</td><td><input id=\"decMbTcpPort\" name=\"decMbTcpPort\" type=\"text\" value=\"{26}\" /></td></tr>\r\n" +
      "                                    <tr><td>{16}</td><td>{27}</td></tr>\r\n" +
      "                                </table></tbody>\r\n" +
      "                            </td>\r\n" +
      "                        </tr>\r\n" +
      "                    </tbody>\r\n" +
      "                </table>\r\n" +
      "            </td>\r\n" +
      "        </tr>\r\n" +
      "        <tr class=\"combomenu\">\r\n" +
      "            <th><label>{18}</label></th>\r\n" +
      "            <td>{19}</td>\r\n" +
      "        </tr>\r\n" +
      "    </tbody>\r\n" +
      "</table>";
    /// <summary>
    /// Fills the edit template with translated labels, the default LAN and Modbus addresses and
    /// ports from the data, and select controls for ports, protocols and fieldbus profiles, then
    /// places the HTML in litEdit.
    /// </summary>
    private void RenderEditSection(NetworkDiscoveryInterfacesDto data)
    {
      string labelType = Translate(DictionaryConstants.INTERFACE_TYPE);
      string legendFieldBus = Translate(DictionaryConstants.FIELDBUS);
      string legendSmartModuleInterface = Translate(DictionaryConstants.SMART_MODULE_INTERFACE);
      string labelPort = Translate(DictionaryConstants.PORT);
      string labelProtocol = Translate(DictionaryConstants.PROTOCOL);
      string legendLanAdapter = Translate(DictionaryConstants.LAN_ADAPTER);
      string labelAddress = Translate(DictionaryConstants.ADDRESS);
      // The two default LAN ports are joined with a slash, the same form NetworkToSerialize uses
      // for decUDPPort.
      string labelPorts = $"{data.GenericSettingsLanAdapterTelevisPort}/{data.GenericSettingsLanAdapterTransparentPort}";
      byte labelIp1 = data.UDPSettingsDefaultIpAddress0;
      byte labelIp2 = data.UDPSettingsDefaultIpAddress1;
      byte labelIp3 = data.UDPSettingsDefaultIpAddress2;
      byte labelIp4 = data.UDPSettingsDefaultIpAddress3;
      int tcpPort = data.UDPSettingsModbusTcpPort;
      byte labelMip1 = data.UDPSettingsDefaultModbusTcpAddress0;
      byte labelMip2 = data.UDPSettingsDefaultModbusTcpAddress1;
      byte labelMip3 = data.UDPSettingsDefaultModbusTcpAddress2;
      byte labelMip4 = data.UDPSettingsDefaultModbusTcpAddress3;
      string ethernetAdapterModbusTCPInterface = Translate(DictionaryConstants.ETHERNET_ADAPTER_MODBUS_TCP_INTERFACE);
      // The fieldbus select is named decScanAdapterProfile so that ReadPostedData can parse its
      // posted value.
      string legendScanAdapterProfile = BusinessCommonControlRenderer.FieldbusSelect("decScanAdapterProfile", 3, data.FieldbusList);

      // Arguments are in index order 0..27. Index 7 pre-checks the LAN radio, so a new interface
      // starts as a LAN adapter; indices 1 and 20 leave the other two unchecked.
      string str = string.Format(EditSectionFormat,
        labelType, "", legendSmartModuleInterface, // Hardware type 1
        labelPort, BusinessCommonControlRenderer.PortSelect("decSerialPort", data.PortNames),
        labelProtocol, BusinessCommonControlRenderer.ProtocolSelect("decProtocolSerial", data.Protocols),

        " checked=\"checked\"", legendLanAdapter,  /* Hardware type 2 */
        labelAddress, labelIp1, labelIp2, labelIp3, labelIp4,
        labelPort, labelPorts,
        labelProtocol, BusinessCommonControlRenderer.ProtocolSelect("decProtocolLAN", data.Protocols),

        legendFieldBus, legendScanAdapterProfile, /* Common hardware type settings */

        "", ethernetAdapterModbusTCPInterface,  /* Hardware type 3 */
        labelMip1, labelMip2, labelMip3, labelMip4,
        tcpPort, BusinessCommonControlRenderer.ProtocolSelect("decProtocolMbTcp", data.Protocols) /* Hardware type 3 */
      );

      // Overwrites any earlier render, so a second call after an action replaces the first form.
      this.litEdit.Text = str;
    }

    private void RenderListSection(List<NetworkGridNetworkDto> data)
    {
      StringBuilder rstr = new StringBuilder();
      // An empty list produces a one-cell table with the translated no-elements message instead of
      // column headers.
      if (data.Count > 0)
      {
        rstr.AppendFormat(
          CultureInfo, "<table><thead><tr>\r\n" +
          "                                      <th scope=\"col\"></th>\r\n" +
          "                                      <th scope=\"col\"></th>\r\n" +
          "                                      <th scope=\"col\">{0}</th>\r\n" +
          "                                      <th scope=\"col\">{1}</th>\r\n" +
          "                                      <th scope=\"col\">{2}</th>\r\n" +
          "                                  </tr></thead><tbody>",
          Translate(DictionaryConstants.ADDRESS),
          Translate(DictionaryConstants.PROTOCOL),
          Translate(DictionaryConstants.FIELDBUS));

        foreach (var network in data)
        {
          // Each row's hidden input holds the interface as sanitized JSON whose field names are
          // the ones RecordStruct maps. Address and ComName share one column and are joined with
          // no separator.
          rstr.AppendFormat(
            CultureInfo, "<tr class=\"\">\r\n" +
            "                                        <th><input type=\"hidden\" value=\"{0}\"/></th>\r\n" +
            "                                        <td class=\"\"><a href=\"#\">{1}</a></td>\r\n" +
            "                                        <td class=\"\">{2}</td>\r\n" +
            "                                        <td class=\"\">{3}</td>\r\n" +
            "                                        <td class=\"\">{4}</td></tr>",
            SanitizationHelper.Sanitize(Serialize(NetworkToSerialize(network))),
            network.HardwareTypeTranslation,
            network.Address + network.ComName,
            network.ProtocolTranslation,
            network.ScanAdapterProfile);
        }

        rstr.Append("</tbody></table>");
      }
      else
      {
        rstr.AppendFormat(CultureInfo, "<table><tbody><tr><td>{0}</td></tr></tbody></table>", Translate((short)DataErrorCode.NoElements));
      }

      // Overwrites the previous list, so rendering again after an action replaces the first one.
      this.litList.Text = rstr.ToString();
    }

  }

  /// <summary>
  /// Field bag serialized to JSON for list rows and rebuilt from the posted form. Its field names
  /// match the form input names and the RecordStruct values in Page_Load, so renaming a field
  /// breaks that mapping.
  /// </summary>
  sealed class SerializableNetwork
  {
    public SerializableNetwork() {
      // Strings start empty so that unused ports serialize as empty strings rather than null.
      decSerialPort = decUDPPort = decMbTcpPort = string.Empty;
    }

    /// <summary>
    /// Exactly one flag is set: flag 1 for serial, flag 2 for LAN, and flag 3 for any other type,
    /// which the form offers as the Modbus TCP interface.
    /// </summary>
    public bool decHardwareType1;
    public bool decHardwareType2;
    public bool decHardwareType3;
    /// <summary>
    /// LAN address bytes in order, filled only for the LAN type.
    /// </summary>
    public byte decIP1, decIP2, decIP3, decIP4;
    /// <summary>
    /// Modbus TCP address bytes in order, filled only for the third type.
    /// </summary>
    public byte decIPmb1, decIPmb2, decIPmb3, decIPmb4;
    public string decMbTcpPort;
    public int decProtocolLAN;
    public int decProtocolSerial;
    public int decProtocolMbTcp;
    public FieldBusCommunicationSettings decScanAdapterProfile;
    public string decSerialPort;
    public string decUDPPort;
    /// <summary>
    /// Kept as text. ActionProcess parses it and treats -1 as a new interface.
    /// </summary>
    public string wdeRecordId;
  }
}
