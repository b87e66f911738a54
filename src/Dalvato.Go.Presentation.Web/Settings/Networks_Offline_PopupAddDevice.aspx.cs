/*
 * Runs a popup page that adds devices to one interface of the offline site held in the session.
 * Page_Load fills the interface dropdown from that site, translates the labels and writes a JSON
 * object into a script tag for the page's JavaScript. The object holds the device model list, the
 * address choices and the devices already on the site. On postback, LinkButtonAddDevice_Click
 * reads the chosen interface, the model name, the driver id and a hidden textbox of family:ocu
 * address pairs. It builds one default device per pair, stores it through OfflineNetworksManager,
 * then closes the popup and redirects to the offline networks page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;
using Dalvato.Go.BusinessObjects.Settings;

namespace Dalvato.Go.Presentation.Web.Settings
{
	public partial class Networks_Offline_PopupAddDevice : WebPage
	{
		/// <summary>
		/// Serializer for messages to javascript
		/// </summary>
		internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

		private ResourceSetTemplateManager _templateManager = null;
		/// <summary>
		/// Set in OnInit, so it is ready before LinkButtonAddDevice_Click uses it to store each
		/// built device.
		/// </summary>
		private OfflineNetworksManager _offlineNetworkManager = null;

		protected internal override void OnInit(System.EventArgs e)
		{
			_templateManager = ResourceSetTemplateManager.Instance;
			_offlineNetworkManager = OfflineNetworksManager.Instance;

			((WorkingArea)Master).MenuVisible(false);
			base.OnInit(e);
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// With view state off, the interface list and labels are rebuilt on every request,
			// postbacks included, rather than restored.
			EnableViewState = false;

			// DropDownListInterfaces: bindo tutte le interfacce del sito offline da menu a tendina
			bindInterfaceList();

			SetLabels();
			SetImages();
			// Shares information with javascript (interfaces, data and labels)
			SetJsStartupData();
		}

		/// <summary>
		/// Binds the interface dropdownlist with the interfaces available for the offline site being selected
		/// </summary>
		private void bindInterfaceList()
		{
			// Each item's value is the interface's OfflineInterfaceId as text;
			// LinkButtonAddDevice_Click parses it back and looks the interface up in the same
			// session site.
			var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(this.SessionHelper);
			foreach (var offlineInterface in offlineSite.Interfaces)
			{
				var interfaceSettings = OfflineInterface.Inflate(offlineInterface);

				// Nomi simili a quelli che vengono dati quando il sito viene scansionato
				var itemText = NetworkGridProvider.DeviceFormatterInterfaceHardwareTypeForOffline(offlineInterface, interfaceSettings, SessionHelper.CultureCode, true);
				var itemListItem = new ListItem(itemText,offlineInterface.OfflineInterfaceId.ToString());
				DropDownListInterfaces.Items.Add(itemListItem);
			}
		}

		private void SetJsStartupData()
		{
			var deviceModelList = OfflineNetworkDriverHelpers.GetDeviceModelList();

			var familyAddressList = new List<string>();
			// Both address lists hold 16 two-digit strings, "00" to "15"; for example, 7 becomes
			// "07".
			for (int i = 0; i <= 15; i++)
				familyAddressList.Add(i.ToString("00"));

			var ocuAddressList = new List<string>();
			for (int i = 0; i <= 15; i++)
				ocuAddressList.Add(i.ToString("00"));

			var devicesAlreadyPresentList = new List<string>();
			foreach (var itf in Networks_Offline.GetCurrentOfflineSiteFromSession(this.SessionHelper).Interfaces)
			{
				foreach (OfflineDevice device in itf.Devices)
				{
					// Each entry is coordinates, a space and the model name; when Coordinates is
					// null the entry becomes " " plus the model name, because a null string
					// concatenates as empty.
					devicesAlreadyPresentList.Add(device.Coordinates?.ToString() + " " + device.ModelName);
				}
			}

			// The anonymous type cannot be serialized like this - new { modelList = ..., etc. etc. } -
			// because it's a list of anonymous types so the Framework will mangle it to stay strongly typed

			var serializableItemList = new JsStartupDataContainer<List<DeviceModel>, List<string>, List<string>, List<string>>( 
				deviceModelList, familyAddressList, ocuAddressList, devicesAlreadyPresentList);
			
			// The container wraps the four lists in one typed object that the serializer can turn
			// into a single JSON object.
			var jsonstr = JsSerializer.Serialize(serializableItemList);

			// The JSON becomes the global startUpData variable, read by the page's client script.
			LiteralJsStartupData.Text = "<script> var startUpData = " + jsonstr + ";</script>";
		}

		#region Esegue il binding delle immagini

		protected override void SetImages()
		{
		}
		#endregion

		#region Esegue il binding delle label

		protected override void SetLabels()
		{
			this.LabelWaitMessage.Text = this.Translate(1177);
			this.LinkButtonAddDevice.Text = this.Translate(DictionaryConstants.ADD_DEVICES);
			this.LinkButtonSelectDevice.Text = this.Translate(DictionaryConstants.SELECT);
			this.LinkButtonCancel.Text = this.Translate(DictionaryConstants.BACK);
			this.ilbClose.Text = this.Translate(DictionaryConstants.CLOSE);
			this.LabelForInterfaceSelection.Text = this.Translate(DictionaryConstants.INTERFACE);
			this.LabelDeviceFilter.Text = this.Translate(DictionaryConstants.FILTER);
		
			this.LabelTableModelSelectionHeader.Text = this.Translate(DictionaryConstants.MODEL);
			this.LabelTableModelSelectionHeaderDriver.Text = this.Translate(DictionaryConstants.DEVICE_DRIVERS);
			this.LabelSelectedModel.Text = this.Translate(DictionaryConstants.MODEL);
			this.LabelDeviceAddress.Text = this.Translate(DictionaryConstants.ADDRESS);
		}

		#endregion 

		protected override void SetTitle()
		{
			
		}

		protected void ilbClose_Click(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Reads __EVENTARGUMENT, removes every occurrence of the key, splits the rest on commas
		/// and keeps only the entries that parse as integers. For key "ids:" and argument
		/// "ids:3,x,5" it returns [3, 5]. It returns an empty list when the argument is missing or
		/// lacks the key.
		/// </summary>
		private static List<int> parseIntListFromSingleParameterEventArgument(System.Web.HttpRequest PageRequest, string keyToDetectAndRemove)
		{
			var retList = new List<int>();
			var data = PageRequest["__EVENTARGUMENT"] as string;
			if (data != null && data.Contains(keyToDetectAndRemove))
			{
				var convert = data.Replace(keyToDetectAndRemove, "");
				// Warning: split according who sent the datas
				var arraySplit = convert.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (var item in arraySplit)
				{
					int parsed = 0;
					if (int.TryParse(item, out parsed))
					{
						retList.Add(parsed);
					}
				}
			}

			// If anything wrong happened before, return an empty list
			return retList;
		}

		/// <summary>
		/// Serializes into a list everything found into the text box that contains the devices to add : [familyAddress],[OcuAddress],[quantity],[[deviceType]]
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private List<KeyValuePair<int, int>> getFamilyAddressListFromDataSerialitedIntoTextbox(string text)
		{
			List<KeyValuePair<int, int>> famOcuPairAddresses = new List<KeyValuePair<int, int>>();

			if (!string.IsNullOrEmpty(text))
			{
				// Expects "fam:ocu" pairs separated by commas and drops bad entries silently:
				// "1:2,3,4:x,5:6" yields (1,2) and (5,6). "3" has one part, and "4:x" throws in
				// int.Parse, which is caught. Empty parts are removed, so ":2" also has one part
				// and is dropped.
				var splittedComma = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (var item in splittedComma)
				{
					var splittedColon = item.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if (splittedColon != null && splittedColon.Length == 2)
					{
						try
						{
							var fam = int.Parse(splittedColon[0]);
							var ocu = int.Parse(splittedColon[1]);
							famOcuPairAddresses.Add(new KeyValuePair<int, int>(fam, ocu));
						}
						catch (Exception) { /* Do nothing */ }
					}
				}
			}
			return famOcuPairAddresses;
		}

		protected void LinkButtonAddDevice_Click(object sender, System.EventArgs e)
		{
			var traceSource = "Networks_Offline_PopupAddDevice LinkButtonAddDevice_Click ";
			Tracer.Trace(TraceLevel.Business, traceSource + "User is adding device to offline network.");
			// Get interface from page
			int interfaceId = 0; // Id
			try
			{
				// SelectedValue is empty when the site has no interfaces; int.Parse then throws,
				// and the handler shows "Invalid Data" and returns without changing anything.
				interfaceId = int.Parse(DropDownListInterfaces.SelectedValue);
			}
			catch (Exception)
			{
				GeneralMessage1.Text = "Invalid Data";
				return;
			}

			// Get selected device
			string selectedDeviceModelName = TextboxSelectedModel.Text;
			string selectedDriverId = HiddenTextboxSelectedDriverId.Text;
			Tracer.Trace(TraceLevel.Business, traceSource + "User is adding device model " + selectedDeviceModelName + " with driver " + selectedDriverId);

			var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(this.SessionHelper);
			var offlineInterface = offlineSite.Interfaces.FirstOrDefault(x => x.OfflineInterfaceId == interfaceId);
			Tracer.Trace(TraceLevel.Business, traceSource + "User is adding device model " + selectedDeviceModelName + " to offline site " + offlineSite.OfflineSiteName);
			// Throws when the posted id matches none of the session site's interfaces, for example
			// if the site in the session changed between render and postback.
			if (offlineInterface == null)
				throw new ApplicationException("Offline interface index not found" + interfaceId.ToString());

			// And now parse/deserialize the datas from the textbox into a proper object
			var famOcuAddresses = getFamilyAddressListFromDataSerialitedIntoTextbox(this.HiddenTextBoxAllAddressesSelected.Text);

			// An empty address list adds nothing, but the popup still closes and redirects below.
			foreach (var item in famOcuAddresses)
			{
				Tracer.Trace(TraceLevel.Business, traceSource + "Adding device model " + selectedDeviceModelName + " to address " + item.Key.ToString() + ":" + item.Value.ToString());

				// Pescare il dispositivo dal driver
				OfflineDevice offlineDevice = OfflineNetworkDriverHelpers.GetDefaultOfflineDeviceAndResourcesFromDriver(
					interfaceId, item.Key, item.Value, selectedDeviceModelName, selectedDriverId);

				// Devices are addressed by site index and interface id, so each family/ocu pair is
				// stored as its own device under the chosen interface.
				_offlineNetworkManager.AddOrReplaceDevice(offlineSite.OfflineSiteIndex, offlineInterface.OfflineInterfaceId, offlineDevice);

				Tracer.Trace(TraceLevel.Business, traceSource + "Add completed for device model " + selectedDeviceModelName + " to address " + item.Key.ToString() + ":" + item.Value.ToString());
			}

			var destinationPage = "/Settings/Networks_Offline.aspx";
			// Registers client script that closes the popup and sends the parent to the offline
			// networks page, which then shows the updated site.
			PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), destinationPage);
		}
	}
}
