/*
 * Shows the network and SOCKS proxy settings from the backend and posts edited SOCKS values back.
 * Page_Load issues the GET on every request, hooks the toolbar handler, sets labels, and on first
 * load hands the result to the setting controls through InitializeSocksSettings before LoadData
 * displays it. On save, ReadAndCheckPostedData parses the IP and DNS boxes, then each SOCKS
 * control's StoreValue adds any validation error to one shared list. The request is posted only
 * when that list is empty, and the response re-initializes and reloads the controls in the same
 * two-step order.
 */
using System;
using System.Net;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using mUC = Dalvato.Go.Presentation.Web.UC;

    /// <summary>
    /// Page for IP, DNS and SOCKS proxy settings, read from and saved through the
    /// "computer/information-network" backend action.
    /// </summary>
    public class Information_Networking : WebPage
    {
        #region UC_PageElements
        protected mUC.ToolBar ToolBar1;
        protected mUC.SubtabMenuComputerInfo SubtabComputerInfo1;
        protected Literal modalPopupCSSLink;
        protected mUC.GeneralMessage GeneralMessage1;
        protected mUC.GenericClientServerConnector GenericClientServerConnector1;
        protected Literal IPTitle;
        protected Literal litIPDHCP;
        protected RadioButton IPDHCP;
        protected Literal litIPSpecific;
        protected RadioButton IPSpecific;
        protected Literal litIP;
        protected TextBox IP1;
        protected TextBox IP2;
        protected TextBox IP3;
        protected TextBox IP4;
        protected Literal litMask;
        protected TextBox IPMask1;
        protected TextBox IPMask2;
        protected TextBox IPMask3;
        protected TextBox IPMask4;
        protected Literal litGateway;
        protected TextBox IPGateway1;
        protected TextBox IPGateway2;
        protected TextBox IPGateway3;
        protected TextBox IPGateway4;
        protected Literal DNSTitle;
        protected Literal litDNSDHCP;
        protected RadioButton DNSDHCP;
        protected Literal litDNSSpecific;
        protected RadioButton DNSSpecific;
        protected Literal litDNS1;
        protected TextBox DNS1IP1;
        protected TextBox DNS1IP2;
        protected TextBox DNS1IP3;
        protected TextBox DNS1IP4;
        protected Literal litDNS2;
        protected TextBox DNS2IP1;
        protected TextBox DNS2IP2;
        protected TextBox DNS2IP3;
        protected TextBox DNS2IP4;
        protected Literal litSocksTitle;
        protected mUC.SettingsDropDownList setDomainResolutionPolicy;
        protected mUC.SettingsBoolean setIgnoreProxyOnLocalAddresses;
        protected mUC.SettingsBoolean setSocksAuthEnabled;
        protected mUC.SettingsDropDownList setSocksProtVersion;
        protected mUC.SettingsText setSocksAddress;
        protected mUC.SettingsNumber setSocksPort;
        protected mUC.SettingsText setSocksUser;
        protected mUC.SettingsText setSocksPassword;
        protected mUC.PageTitle PageTitle1;
        #endregion UC_PageElements

        #region WebPage definition
        /// <summary>
        /// Same route id as the general information page, so both pages share it.
        /// </summary>
        public override string RouteId
        {
            get { return "computer-info"; }
        }

        protected override int BusinessFunctionId => 2;
        private readonly string _url = String.Empty;
        /// <summary>
        /// Four zero parts, matching four IPv4 boxes; LoadIpAddressToBoxes uses them when it gets a
        /// null address, so every box shows 0. The static array is shared and is only read.
        /// </summary>
        private static readonly string[] DefaultIpAddressStrings = { "0", "0", "0", "0" };
        private static IPAddress IpFromStrings(string s1, string s2, string s3, string s4)
        {
            try
            {
                // The array order is the dotted order, so s1 becomes the first octet.
                return new IPAddress(new[] { Byte.Parse(s1), Byte.Parse(s2), Byte.Parse(s3), Byte.Parse(s4) });
            }
            catch
            {
                // iF NOT PARSABLE, RETURN 0.0.0.0
                return new IPAddress(0);
            }
        }

        /// <summary>
        /// Runs on postbacks as well, so the backend is queried again before any click handler
        /// runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Get Server Data

            var restResult = Get<Dto<ComputerControllerInformationNetworkDto>>(
                controller: "computer",
                action: "information-network");
            var dto = restResult.Data;

            #endregion

            #region WebPage events

            // A page object lives for one request, so the handler is attached again on each load.
            // It is attached here, before postback events are raised, so a save click reaches it.
            ToolBar1.ButtonClick += PageToolbar1_ButtonClick;

            #endregion

            // Runs on every request, postbacks included, so labels follow the current translation.
            SetLabels();
            // SOCKS controls are initialized and loaded only on first load, so a postback keeps
            // the user's edits.
            if (!IsPostBack)
            {
                InitializeSocksSettings(dto.Result);
                LoadData(dto.Result);
            }
        }

        protected override void SetImages()
        {

        }

        /// <summary>
        /// Literals write their Text into the markup, so each translated string goes through
        /// SanitizationHelper.Sanitize first.
        /// </summary>
        protected override void SetLabels()
        {
            IPTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.IP_ADDRESS));
            DNSTitle.Text = SanitizationHelper.Sanitize(Translate((short)30078));

            litIPDHCP.Text = SanitizationHelper.Sanitize(Translate((short)30079));
            litIPSpecific.Text = SanitizationHelper.Sanitize(Translate((short)30080));

            litDNSDHCP.Text = SanitizationHelper.Sanitize(Translate((short)30081));
            litDNSSpecific.Text = SanitizationHelper.Sanitize(Translate((short)30082));

            litIP.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.IP_ADDRESS));
            litMask.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SUBNET_MASK));
            litGateway.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.GATEWAY));

            litDNS1.Text = SanitizationHelper.Sanitize(Translate((short)30083));
            litDNS2.Text = SanitizationHelper.Sanitize(Translate((short)30084));

            litSocksTitle.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SOCKS_SETTINGS));
        }

        /// <summary>
        /// Adds three breadcrumb levels in order: computer, information, then this page's own
        /// entry.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.COMPUTER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INFORMATION));
            PageTitle1.AddLevel(Translate((short)30075));
        }

        /// <summary>
        /// Passes the backend values to each setting control; LoadValue must come after this for
        /// the controls to show them.
        /// </summary>
        private void InitializeSocksSettings(ComputerControllerInformationNetworkDto dto)
        {
            // Drop-down settings receive their value through InitializeDropDownList. The other
            // controls take it through their Setting property.
            setDomainResolutionPolicy.InitializeDropDownList(dto.DomainResolutionPolicySetting);
            setIgnoreProxyOnLocalAddresses.Setting = dto.IgnoreProxyForLocalAddresses;
            setSocksAuthEnabled.Setting = dto.EnableSocksAuthentication;
            setSocksProtVersion.InitializeDropDownList(dto.SocksVersion);
            setSocksAddress.Setting = dto.SocksServerAddress;
            setSocksPort.Setting = dto.SocksServerPort;
            setSocksUser.Setting = dto.SocksServerUser;
            setSocksPassword.Setting = dto.SocksServerPassword;
        }

        /// <summary>
        /// Sets the Stop type before the text, so a backend error message is shown as an error.
        /// </summary>
        private void InvalidData(string msg)
        {
            GeneralMessage1.Type = mUC.GeneralMessageType.Stop;
            GeneralMessage1.Text = msg;
        }

        /// <summary>
        /// Only the SOCKS controls are loaded here; the IP and DNS text boxes are not filled by
        /// this method.
        /// </summary>
        private void LoadData(ComputerControllerInformationNetworkDto dto)
        {
            setDomainResolutionPolicy.LoadValue();
            setIgnoreProxyOnLocalAddresses.LoadValue();
            setSocksAuthEnabled.LoadValue();
            setSocksProtVersion.LoadValue();
            setSocksAddress.LoadValue();
            setSocksPort.LoadValue();
            setSocksUser.LoadValue();
            setSocksPassword.LoadValue();
        }

        /// <summary>
        /// Splits the dotted form into the boxes. If the part count differs from the box count, the
        /// boxes are left unchanged, e.g. four boxes and an address with another number of parts.
        /// </summary>
        private void LoadIpAddressToBoxes(IPAddress address, TextBox[] boxes)
        {
            // Assumes IPv4
            string[] ipStrings = DefaultIpAddressStrings;
            // Without a null address the dotted text is split. An IPv6 address such as fe80::1 has
            // no dots and yields one part, so four boxes stay as they were.
            if (address != null)
                ipStrings = address.ToString().Split('.');
            if (ipStrings.Length != boxes.Length)
                return;
            for (var i = 0; i < boxes.Length; i++)
                boxes[i].Text = ipStrings[i];
        }

        /// <summary>
        /// Only SavePage is handled; any other toolbar button does nothing here.
        /// </summary>
        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.SavePage)
            {
                // Null comes back after ReadAndCheckPostedData has already set message 30055 or
                // found nothing to parse. The else branch below handles it.
                var postedData = ReadAndCheckPostedData();
                if (postedData.HasValue)
                {
                    // The parsed IP and DNS values are read here but not copied into the request
                    // below.
                    var _ = postedData.Value;

                    // Collects validation messages from every SOCKS control. Only its count is
                    // checked afterwards.
                    var errors = new System.Collections.Generic.List<string>();
                    // Every StoreValue runs against the same list, so all invalid controls report
                    // their errors in one pass before anything is posted.
                    var settings = new ComputerControllerInformationNetworkDto()
                    {
                        DomainResolutionPolicySetting = setDomainResolutionPolicy.StoreValue(errors),
                        IgnoreProxyForLocalAddresses = setIgnoreProxyOnLocalAddresses.StoreValue(errors),
                        EnableSocksAuthentication = setSocksAuthEnabled.StoreValue(errors),
                        SocksVersion = setSocksProtVersion.StoreValue(errors),
                        SocksServerAddress = setSocksAddress.StoreValue(errors),
                        SocksServerPort = setSocksPort.StoreValue(errors),
                        SocksServerUser = setSocksUser.StoreValue(errors),
                        SocksServerPassword = setSocksPassword.StoreValue(errors),
                    };

                    // One or more settings failed validation: a single summary message is shown
                    // and nothing is sent.
                    if (errors.Count > 0)
                    {
                        // Stop type makes the summary message display as an error. Each control's
                        // own error stays with that control.
                        GeneralMessage1.Type = GeneralMessageType.Stop;
                        GeneralMessage1.Text = Translate(DictionaryConstants.SOME_VALUES_ARE_NOT_VALID_PLEASE_SEE_BELOW);
                        return;
                    }
                    var request = new ComputerControllerInformationNetworkRequestDto()
                    {
                        Settings = settings,
                    };
                    // Only the settings object built from the SOCKS controls is posted.
                    var restResult = Post<
                        ComputerControllerInformationNetworkRequestDto, 
                        ComputerControllerInformationNetworkDto>(
                        content: request,
                        controller: "computer",
                        action: "information-network");
                    // May be null; each use below checks for that first.
                    var dto = restResult.Data;

                    // The controls are refilled from the response before the error check, so they
                    // show the backend's values even when it reports an error.
                    if (dto != null && dto.Result != null)
                    {
                        InitializeSocksSettings(dto.Result);
                        LoadData(dto.Result);
                    }
                    // On success no message is set, and the controls already show the returned
                    // values.
                    if (dto != null && dto.IsError)
                    {
                        InvalidData(dto.Message);
                        return;
                    }
                } else
                {
                    // Reached when posted data is rejected; marks the connector as still editing.
                    GenericClientServerConnector1.UserAction = "editing";
                }
            }
        }

        /// <summary>
        /// The three address fields and the two DNS fields stay null whenever the matching DHCP
        /// option is chosen.
        /// </summary>
        private struct PostedData
        {
            public IPAddress Address;

            public bool AutomaticDNS;

            public bool AutomaticIP;

            public IPAddress Gateway;

            public IPAddress PrimaryDNS;

            public IPAddress SecondaryDNS;

            public IPAddress SubnetMask;
        } // Struct PostedData

        /// <summary>
        /// Address fields are read only when the matching DHCP option is off; otherwise they stay
        /// null.
        /// </summary>
        private PostedData? ReadAndCheckPostedData()
        {
            // A default struct: both flags false and all addresses null until the branches below
            // fill them.
            var postedData = new PostedData();
            try
            {
                // The manual branch is taken whenever the DHCP radio button is unchecked, even if
                // the specific option is unchecked too.
                if (IPDHCP.Checked)
                {
                    postedData.AutomaticIP = true;
                }
                else
                {
                    postedData.AutomaticIP = false;
                    postedData.Address = IpFromStrings(IP1.Text, IP2.Text, IP3.Text, IP4.Text);
                    postedData.SubnetMask = IpFromStrings(IPMask1.Text, IPMask2.Text, IPMask3.Text, IPMask4.Text);
                    postedData.Gateway = IpFromStrings(IPGateway1.Text, IPGateway2.Text, IPGateway3.Text, IPGateway4.Text);
                }
                // The DNS choice is read independently of the IP choice, so DHCP for the address
                // can be combined with fixed DNS servers.
                if (DNSDHCP.Checked)
                {
                    postedData.AutomaticDNS = true;
                }
                else
                {
                    postedData.AutomaticDNS = false;
                    postedData.PrimaryDNS = IpFromStrings(DNS1IP1.Text, DNS1IP2.Text, DNS1IP3.Text, DNS1IP4.Text);
                    postedData.SecondaryDNS = IpFromStrings(DNS2IP1.Text, DNS2IP2.Text, DNS2IP3.Text, DNS2IP4.Text);
                }
            }
            catch (Exception)
            {
                // Only the text is set here. The message type keeps whatever value it had, unlike
                // InvalidData, which sets Stop.
                GeneralMessage1.Text = Translate((short)30055);
                return null;
            }
            return postedData;
        }
        #endregion 
    }
}
