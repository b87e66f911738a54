/*
 * Runs a popup that adds, edits or deletes one interface of the offline site kept in session, then
 * closes itself and sends the caller back to /Settings/Networks_Offline.aspx. Page_Load works out
 * the interface id from the query string or the session, writes translated labels, refills the
 * drop-downs and, on the first request only, loads the interface (or a new default) and binds it
 * to the form. Saving turns the checked hardware radio and its fields into InterfaceSettings,
 * deflates that with the chosen fieldbus profile into an OfflineInterface, blocks duplicates when
 * adding, and hands the result to OfflineNetworksManager. All handlers share _interfaceId, which
 * is -1 while adding.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
	using System;
    using System.Collections.Generic;
    using System.Linq;
	using System.Net;
    using System.Web.Script.Serialization;
    using System.Web.UI.WebControls;

	using Dalvato.Go.Business;
	using Dalvato.Go.Business.Offline;
	using Dalvato.Go.BusinessObjects.Settings;
	using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
	using Dalvato.Go.Common;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Business.Helpers;

	using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Presentation.Common;
    using Dalvato.Go.Presentation.Web.UC;

	using Dalvato.Go.Trace;

    using DictionaryConstants = Dalvato.Go.Constants.DictionaryConstants;

	public partial class Networks_Offline_PopupAddEditInterface : WebPage
	{
        /// <summary>
        /// Sentinel id for a new interface: LoadData hides the delete button for it and
        /// LinkButtonSave_Click runs the duplicate check only for it.
        /// </summary>
        private const int InterfaceIdUndefinedAkaAddNew = -1;

		/// <summary>
		/// A single static instance, used only by SetJsStartupData to turn the startup object into
		/// JavaScript.
		/// </summary>
		private static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();
		/// <summary>
		/// Set in Page_Load, which ASP.NET runs before postback click handlers, so both save and
		/// delete see the resolved id.
		/// </summary>
		private int _interfaceId = InterfaceIdUndefinedAkaAddNew;

		/// <summary>
		/// Keeps the edit id across requests that arrive without the query-string value.
		/// </summary>
		private static readonly string SESSION_KEY_interfaceIdForEdit = nameof(Networks_Offline_PopupAddEditInterface) + "_interfaceIdForEdit";
		private static readonly string URL_KEY_interfaceIdForEdit = "interfaceIdForEdit";

		#region init, autoevents

		protected void IlbCloseClick(object sender, EventArgs e)
		{
		}

		protected void LinkButtonDelete_Click(object sender, EventArgs e)
		{
			const string fMethod = "Networks_Offline_PopupAddEditInterface LinkButtonDelete_Click";
			Tracer.Trace(TraceLevel.Info, fMethod);

			// Get CurrentOffline site
			OfflineSite currentOfflineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

			// Delete interface.
			Tracer.Trace(TraceLevel.Info, fMethod + " user is deleting interface " + this._interfaceId);
			// Deletes by the site's index and the id from Page_Load; LoadData shows the delete
			// button only when that id is not -1.
			OfflineNetworksManager.Instance.DeleteInterface(currentOfflineSite.OfflineSiteIndex, this._interfaceId);
			Tracer.Trace(TraceLevel.Info, fMethod + " Deletion completed of interface " + this._interfaceId);

			// Redirects user at caller page (Networks_Offline.aspx), and deletes the popup.
			const string callerPageRelativeUrlOffline = "/Settings/Networks_Offline.aspx";
			// Registers client script that closes the popup and redirects to the list page instead
			// of redirecting on the server.
			PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(this.ClientScript, GetType(), callerPageRelativeUrlOffline);
		}

		protected void LinkButtonSave_Click(object sender, EventArgs e)
		{
			const string fMethod = "Networks_Offline_PopupAddEditInterface LinkButtonSave_Click";
			Tracer.Trace(TraceLevel.Info, fMethod);

			string errorMessage;
			// errorMessage comes back non-null when a posted field could not be read; the returned
			// settings must then be ignored.
			var interfaceSettings = ConvertPostedInfoToInterfaceSettings(out errorMessage);
            // The profile value is the integer key that FillFieldbusSelect wrote into the list, so
            // int.Parse expects exactly that form.
            var protocol = (FieldBusCommunicationSettings)int.Parse(DropDownListScanAdapterProfile.SelectedValue);
			
			// On error the text is shown and nothing is saved, so the popup stays open with the
			// user's input.
			if (!string.IsNullOrEmpty(errorMessage))
			{
				this.GeneralMessage1.Text = errorMessage;
				return;
			}
			// Get Offline item from postedInfo.
            var offlineInterfaceToAdd = OfflineInterface.Deflate(interfaceSettings, protocol);
	        // Carrying the page's id lets AddOrUpdateInterface tell an edit (existing id) from an
	        // add (-1).
	        offlineInterfaceToAdd.OfflineInterfaceId = _interfaceId;

	        // Get CurrentOffline site
			OfflineSite currentOfflineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

			// When adding, block interfaces already present.
			if (offlineInterfaceToAdd.OfflineInterfaceId == InterfaceIdUndefinedAkaAddNew)
			{
				Tracer.Trace(TraceLevel.Info, fMethod + " user is adding a new offline interface.");
				bool alreadyPresent = false;
				switch (offlineInterfaceToAdd.OfflineInterfaceType)
				{
					case OfflineInterfaceTypeEnum.LANAdapterInterface:
						alreadyPresent = currentOfflineSite.Interfaces.Exists(x =>
							x.OfflineInterfaceType == offlineInterfaceToAdd.OfflineInterfaceType
							&& x.UdpSettingsIpAddress1 == offlineInterfaceToAdd.UdpSettingsIpAddress1
							&& x.UdpSettingsIpAddress2 == offlineInterfaceToAdd.UdpSettingsIpAddress2
							&& x.UdpSettingsIpAddress3 == offlineInterfaceToAdd.UdpSettingsIpAddress3
							&& x.UdpSettingsIpAddress4 == offlineInterfaceToAdd.UdpSettingsIpAddress4);
						break;
					case OfflineInterfaceTypeEnum.ModbusTcpIpInterface:
						alreadyPresent = currentOfflineSite.Interfaces.Exists(x =>
							x.OfflineInterfaceType == offlineInterfaceToAdd.OfflineInterfaceType
							&& x.ModbusTcpIpAddress1 == offlineInterfaceToAdd.ModbusTcpIpAddress1
							&& x.ModbusTcpIpAddress2 == offlineInterfaceToAdd.ModbusTcpIpAddress2
							&& x.ModbusTcpIpAddress3 == offlineInterfaceToAdd.ModbusTcpIpAddress3
							&& x.ModbusTcpIpAddress4 == offlineInterfaceToAdd.ModbusTcpIpAddress4);
						break;
					case OfflineInterfaceTypeEnum.SerialInterface:
						alreadyPresent = currentOfflineSite.Interfaces.Exists(x =>
							x.OfflineInterfaceType == offlineInterfaceToAdd.OfflineInterfaceType
							&& x.ComName == offlineInterfaceToAdd.ComName);
						break;
				}
				// Runs only when adding; an edit goes straight to AddOrUpdateInterface.
				if (alreadyPresent)
				{
					Tracer.Trace(TraceLevel.Info, fMethod + " add of interface blocked, interface already present.");
					this.GeneralMessage1.Text = Translate(DictionaryConstants.OFFLINE_NETWORKS_POPUP_EDIT_INTERFACE_MESSAGE_INTERFACE_ALREADY_ADDED);
					return;
				}
			}

			// Save new interface.
			OfflineNetworksManager.Instance.AddOrUpdateInterface(currentOfflineSite.OfflineSiteIndex, offlineInterfaceToAdd);
			Tracer.Trace(TraceLevel.Info, fMethod + " add or edit of offline interface completed ");

			// Redirects user at caller page (Networks_Offline.aspx), and deletes the popup.
			const string callerPageRelativeUrlOffline = "/Settings/Networks_Offline.aspx";
			PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(this.ClientScript, GetType(), callerPageRelativeUrlOffline);
		}

		/// <summary>
		/// The cast requires the master page to be a WorkingArea, and the menu is hidden before
		/// base initialization runs.
		/// </summary>
		protected internal override void OnInit(EventArgs e)
		{
			// It is necessary to prevent the right zone of the click once
			((WorkingArea)this.Master).MenuVisible(false);

			base.OnInit(e);
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// With view state off, each control keeps only what is posted, so SetLabels must
			// rebuild the drop-down items on every request.
			this.EnableViewState = false;
			this._interfaceId = InterfaceIdUndefinedAkaAddNew;
			// A query-string id wins and is stored in session; otherwise the id from an earlier
			// request is reused. For example ?interfaceIdForEdit=7 stores 7, and a later postback
			// without it reads 7 back.
			if (Request[URL_KEY_interfaceIdForEdit] != null)
			{
				// int.TryParse sets the field to 0 for a non-numeric value, and that 0 is what
				// gets stored.
				int.TryParse(Request[URL_KEY_interfaceIdForEdit].ToString(), out this._interfaceId);
				Session[SESSION_KEY_interfaceIdForEdit] = this._interfaceId;
			}
			// Re-reads the session value, so the field always ends up holding what the session
			// has, even right after a query-string read.
			int.TryParse(Session[SESSION_KEY_interfaceIdForEdit].ToString(), out this._interfaceId);

			// Set js startup data
			this.SetJsStartupData();

			// Set labels
			this.SetLabels();
			this.SetImages();

			// Binding only on the first request keeps stored values from overwriting what the user
			// posted during a postback.
			if (!this.IsPostBack)
			{
				var interfaceToEdit = LoadData(this._interfaceId);
				BindData(interfaceToEdit);
			}
		}

		#endregion init, autoevents

		#region protected overrides

		protected override void SetImages()
		{
		}

		/// <summary>
		/// Besides the labels, this fills the four drop-downs, which must happen before BindData
		/// sets SelectedValue and before click handlers read it.
		/// </summary>
		protected override void SetLabels()
		{
			// UIControls
			this.LabelWaitMessage.Text = Translate(1177);
			this.LinkButtonSave.Text = Translate(DictionaryConstants.SAVE);
			this.LinkButtonDelete.Text = Translate(66);
			this.ilbClose.Text = Translate(DictionaryConstants.CLOSE);

			// Labels
			this.LabelKind.Text = Translate(DictionaryConstants.INTERFACE_TYPE);
			this.LabelFieldBus.Text = Translate(DictionaryConstants.FIELDBUS);
			
			this.LabelSMI_Aka_SerialAdapter.Text = Translate(DictionaryConstants.SMART_MODULE_INTERFACE);
			this.LabelLanAdapter.Text = Translate(DictionaryConstants.LAN_ADAPTER);
			this.LabelAddress1.Text = Translate(DictionaryConstants.ADDRESS);
			this.LabelAddress2.Text = Translate(DictionaryConstants.ADDRESS);
			this.LabelPort1.Text = Translate(DictionaryConstants.PORT);
			this.LabelProtocol1.Text = Translate(DictionaryConstants.PROTOCOL);
			this.LabelPort2.Text = Translate(DictionaryConstants.PORT);
			this.LabelProtocol2.Text = Translate(DictionaryConstants.PROTOCOL);

			// The COM list is rebuilt on every request through GetComPortList, so it is never
			// empty.
			this.FillDropDownPortList(this.DropDownListSerialPort);
			FillDropDownProtocolSelect(this.DropDownListSerialProtocol1);
			this.LabelPort3.Text = Translate(DictionaryConstants.PORT);

	        FillDropDownProtocolSelect(this.DropDownListProtocolLan);

			FillFieldbusSelect(this.DropDownListScanAdapterProfile);
		}

		protected override void SetTitle()
		{
		}

		#endregion protected overrides

		#region private methods

		private void SetJsStartupData()
		{
			// The confirm-delete text is sanitized and then serialized into a global startUpData
			// variable for the page's client script.
			var startupData = new
			{
				MessageConfirmDelete = SanitizationHelper.Sanitize(Translate(DictionaryConstants.OFFLINE_NETWORKS_POPUP_EDIT_INTERFACE_MESSAGE_CONFIRM_DELETE))
			};
            string jsStartupData = "<script> var startUpData = " + JsSerializer.Serialize(startupData) + ";</script>";
			this.LiteralJsStartupData.Text = jsStartupData;
		}

		private void BindData(OfflineInterface offlineInterface)
		{
            // The checked radio picks the hardware panel. The serial branch also fills the LAN
            // fields with defaults so that switching to LAN shows usable values, with ports in the
            // same "televis/transparent" form that ConvertPostedInfoToInterfaceSettings parses.
            if (offlineInterface.OfflineInterfaceType == OfflineInterfaceTypeEnum.SerialInterface)
			{
				this.RadioButtonHardwareType1.Checked = true;
				this.DropDownListSerialPort.SelectedValue = offlineInterface.ComName;
				// MAP_PROTOCOL pairs a protocol (A part) with an integer (B part); GetB gives the
				// drop-down value here and GetA reverses it when posting.
				this.DropDownListSerialProtocol1.SelectedValue = Translation.MAP_PROTOCOL.GetB(offlineInterface.NetworkProtocol).ToString();

				// Default on LAN Adapter hardware
				this.TextBoxIP1.Text = UDPSettings.DefaultIpAddress[0].ToString();
				this.TextBoxIP2.Text = UDPSettings.DefaultIpAddress[1].ToString();
				this.TextBoxIP3.Text = UDPSettings.DefaultIpAddress[2].ToString();
				this.TextBoxIP4.Text = UDPSettings.DefaultIpAddress[3].ToString();
				this.TextBoxUDPPort.Text = GenericSettings.LanAdapterTelevisPort + "/" + GenericSettings.LanAdapterTransparentPort;
			}
			else if (offlineInterface.OfflineInterfaceType == OfflineInterfaceTypeEnum.LANAdapterInterface)
			{
				this.RadioButtonHardwareType2.Checked = true;

				// LAN Adapter
				this.TextBoxIP1.Text = offlineInterface.UdpSettingsIpAddress1.ToString();
				this.TextBoxIP2.Text = offlineInterface.UdpSettingsIpAddress2.ToString();
				this.TextBoxIP3.Text = offlineInterface.UdpSettingsIpAddress3.ToString();
				this.TextBoxIP4.Text = offlineInterface.UdpSettingsIpAddress4.ToString();
				this.TextBoxUDPPort.Text = offlineInterface.TelevisPort.ToString() + "/" + offlineInterface.TransparentPort.ToString();
				this.DropDownListProtocolLan.SelectedValue = Translation.MAP_PROTOCOL.GetB(offlineInterface.NetworkProtocol).ToString();
            }
            else if (offlineInterface.OfflineInterfaceType == OfflineInterfaceTypeEnum.ModbusTcpIpInterface)
            {
                // Only the four octets are filled here; the Modbus port box is not set by this
                // method.
                this.RadioButtonHardwareType3.Checked = true;

                //ModBus 
                this.TextBoxIPmb1.Text = offlineInterface.ModbusTcpIpAddress1.ToString();
                this.TextBoxIPmb2.Text = offlineInterface.ModbusTcpIpAddress2.ToString();
                this.TextBoxIPmb3.Text = offlineInterface.ModbusTcpIpAddress3.ToString();
                this.TextBoxIPmb4.Text = offlineInterface.ModbusTcpIpAddress4.ToString();
            }
            // Runs for every type; the value is the enum's integer, matching the keys written by
            // FillFieldbusSelect.
            this.DropDownListScanAdapterProfile.SelectedValue = ((int) offlineInterface.ScanAdapterProfile).ToString();
		}

		/// <summary>
		/// Reads only the branch of the checked radio and reports problems through errorMessage
		/// instead of throwing. If no radio is checked, only ListOfSerialSettings is set.
		/// </summary>
		private InterfaceSettings ConvertPostedInfoToInterfaceSettings(out string errorMessage)
		{
			errorMessage = null;
			InterfaceSettings interfaceSettings = new InterfaceSettings();

			if (this.RadioButtonHardwareType1.Checked)
			{
				// COM scan
				var comPort = this.DropDownListSerialPort.SelectedValue;
				// Empty when the drop-down has no selected port.
				if (!string.IsNullOrEmpty(comPort))
				{
					var interfaceType = SMInterfaceDefaultBuilder.CreateDeafultComInterface(comPort);
					interfaceSettings.InterfaceType = interfaceType;

					interfaceSettings.NetworkProtocol = Translation.MAP_PROTOCOL.GetA(int.Parse(this.DropDownListSerialProtocol1.SelectedValue));
				}
				else
				{
					const string str = "Maybe this machine has no COM ports, cannot add a new interface.";
					// The message joins two translated entries.
					errorMessage = Translate(30055) + Translate(205);
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Offline_PopupAddEditInterface), str);
				}
			}
			else if (this.RadioButtonHardwareType2.Checked)
			{
				// Read and set UDP PORT
				UDPSettings udpSettings = new UDPSettings();
				// Convert.ToByte throws on text that is not a number or is outside 0 to 255 (for
				// example "256"), and the catch below handles it.
				byte[] ipOfInterfaceToAdd = new byte[4];
				try
				{
					// get posted IP 
					ipOfInterfaceToAdd[0] = Convert.ToByte(this.TextBoxIP1.Text);
					ipOfInterfaceToAdd[1] = Convert.ToByte(this.TextBoxIP2.Text);
					ipOfInterfaceToAdd[2] = Convert.ToByte(this.TextBoxIP3.Text);
					ipOfInterfaceToAdd[3] = Convert.ToByte(this.TextBoxIP4.Text);
					var postedIpInterface = new IPAddress(ipOfInterfaceToAdd);
					udpSettings.IpAddress = postedIpInterface;

					// get or set Gateway UDP Port
					var postedPorts = this.TextBoxUDPPort.Text;
					// Ports are posted as "televis/transparent", for example "5000/5001" gives
					// TelevisPort 5000 and TransparentPort 5001. "5000/" makes ushort.Parse throw,
					// which lands in the catch.
					if (postedPorts.Contains("/"))
					{
						string[] split = postedPorts.Split('/');
						udpSettings.TelevisPort = ushort.Parse(split[0]);
						udpSettings.TransparentPort = ushort.Parse(split[1]);

						// Changed ports are written to the global generic settings during
						// conversion, before any duplicate check or save, and BindData then shows
						// them as defaults for serial interfaces.
						if (GenericSettings.LanAdapterTelevisPort.Value != udpSettings.TelevisPort)
						{
							// overwrite generic settings with new value
							GenericSettings.LanAdapterTelevisPort.Value = udpSettings.TelevisPort;
						}
						if (GenericSettings.LanAdapterTransparentPort.Value != udpSettings.TransparentPort)
						{
							// overwrite generic settings with new value
							GenericSettings.LanAdapterTransparentPort.Value = udpSettings.TransparentPort;
						}
					}
					else
					{
						// Without a '/' the ports stay at the UDPSettings defaults and an error is
						// reported.
						const string str = "postedInfo.decUDPPort not valid. Initialize udpSettings with default values.";
						errorMessage = Translate(30055);
						Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Offline_PopupAddEditInterface), str);
					}
				}
				catch (Exception e)
				{
					string str = string.Format("postedInfo.decUDPPort not valid. Initialize udpSettings with default values. {0}", e.StackTrace);
					errorMessage = Translate(30055);
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Offline_PopupAddEditInterface), str);

					// if something is wrong, allso only in parseing posted values, use default values.
					udpSettings.TelevisPort = ushort.Parse(GenericSettings.LanAdapterTelevisPort.ToString()); 
					udpSettings.TransparentPort = ushort.Parse(GenericSettings.LanAdapterTransparentPort.ToString());  
				}
				// Set interfaceSettings for egypt state machine.
				var lanAdapterInterface = new LANAdapterInterface(udpSettings);
				interfaceSettings.InterfaceType = lanAdapterInterface;
				interfaceSettings.NetworkProtocol = Translation.MAP_PROTOCOL.GetA(int.Parse(this.DropDownListProtocolLan.SelectedValue));
			}
			else if (this.RadioButtonHardwareType3.Checked)
			{
                // Bad octets or a port outside 0 to 65535 are caught below and reported through
                // errorMessage.
                try
                {
                    byte[] ipOfInterfaceToAdd = new byte[4];
                    ipOfInterfaceToAdd[0] = Convert.ToByte(this.TextBoxIPmb1.Text);
                    ipOfInterfaceToAdd[1] = Convert.ToByte(this.TextBoxIPmb2.Text);
                    ipOfInterfaceToAdd[2] = Convert.ToByte(this.TextBoxIPmb3.Text);
                    ipOfInterfaceToAdd[3] = Convert.ToByte(this.TextBoxIPmb4.Text);
                    var postedIpInterface = new IPEndPoint(new IPAddress(ipOfInterfaceToAdd), Convert.ToInt32(this.TextBoxMbTcpPort.Text));

                    interfaceSettings.InterfaceType = new ModbusTcpIpInterface(postedIpInterface);
                }
                catch (Exception e)
                {
                    string str = string.Format("posted Modbus TCP address or port not valid. {0}", e.StackTrace);
                    errorMessage = Translate(30055);
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Web), typeof(Networks_Offline_PopupAddEditInterface), str);
                }
                // Going through the map fixes the protocol to ModBusTCP no matter which drop-down
                // is selected, and this runs even when the try above failed.
                int protocol = Translation.MAP_PROTOCOL.GetB(NetworkProtocol.ModBusTCP); 
                interfaceSettings.NetworkProtocol = Translation.MAP_PROTOCOL.GetA(protocol);
			}
			// Every branch gets the default serial settings list.
			interfaceSettings.ListOfSerialSettings = ListOfPortSettings.Default;
			return interfaceSettings;
		}

		private void FillDropDownPortList(DropDownList ddl)
		{
			ddl.Items.Clear();
			var portList = GetComPortList();
			foreach (var port in portList)
			{
				ddl.Items.Add(new ListItem(port, port));
			}
		}

		private static void FillDropDownProtocolSelect(DropDownList ddl)
		{
			ddl.Items.Clear();
			foreach (var currentItem in Translation.MAP_PROTOCOL)
			{
				// Item text is the English protocol name keyed by the A part; the item value is
				// the integer B part read back by GetA.
				ddl.Items.Add(new ListItem(EnglishDictionaryConstants.NETWORK_PROTOCOL[currentItem.APart], currentItem.BPart.ToString()));
			}
		}

        private static void FillFieldbusSelect(DropDownList ddl)
        {
            ddl.Items.Clear();
            foreach (var item in EnglishDictionaryConstants.FieldBusCommunicationDictionary)
            {
                // The NeutralModbusTCP profile is never offered in the list.
                if (item.Key == (int)FieldBusCommunicationSettings.NeutralModbusTCP) continue;

                ddl.Items.Add(new ListItem(item.Value, item.Key.ToString()));
            }
        }

		private static List<string> GetComPortList()
		{
			// When no ports are found, or the result is null, COM0 and COM1 are used instead, so
			// the list is never empty.
			Set<string> comPortSet = SerialPortSet.Get(ComSet.All);
			if (comPortSet == null || !comPortSet.Any()) // if no port found, use COM0 and COM1 as default
			{
				comPortSet = new Set<string> {"COM0","COM1"};
			}
			return comPortSet;
		}

		private OfflineInterface LoadData(int interfaceId)
		{
			OfflineInterface foundIt = null;
			// The delete button is shown only when an existing id is being edited.
			if (interfaceId != InterfaceIdUndefinedAkaAddNew)
			{
				// Get current offline site and look for item.
				OfflineSite currentOfflineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(this.SessionHelper);
				// An id that is not in the current site yields null and falls through to a new
				// default interface.
				foundIt = currentOfflineSite.Interfaces.FirstOrDefault(x => x.OfflineInterfaceId == interfaceId);

				this.LinkButtonDelete.Visible = true;
			}
			else
			{
				this.LinkButtonDelete.Visible = false;
			}
			if (foundIt != null)
			{
				return foundIt;
			}
			else
			{
				// Create new interface
				var toReturn = new OfflineInterface();
				var comList = GetComPortList();

				// if some ports, left the first to be ComInterace filled, else use LanAdapter as Selected interface
				if (comList.Any())
				{
					// A new interface defaults to serial on the first listed port.
					toReturn.OfflineInterfaceType = OfflineInterfaceTypeEnum.SerialInterface;
					toReturn.ComName = comList.FirstOrDefault();
				}
				else
				{
					toReturn.OfflineInterfaceType = OfflineInterfaceTypeEnum.LANAdapterInterface;
				}

				return toReturn;
			}
		}

		#endregion private methods
	}
}
