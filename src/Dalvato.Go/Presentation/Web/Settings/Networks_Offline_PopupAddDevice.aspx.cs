/*
 * Adds a device to an offline network from a popup. Every load GETs the device models from
 * network-offline/device-models and writes them into a startUpData script, along with tooltips and
 * two lists of 16 two-digit strings. The interface dropdown is filled only on the first load. The
 * add click gathers the interface, model, driver ID and family:address pairs from the form
 * controls and POSTs them to device-create. A backend error keeps the popup open with the message
 * shown; otherwise the page redirects to Networks_Offline.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Presentation.Web.Utilities;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupAddDevice : WebPage
    {
        internal static readonly JavaScriptSerializer JsSerializer = new JavaScriptSerializer();

        protected override void OnInit(EventArgs e)
        {
            Master.FindControl("MenuGeneralArea").Visible = false;
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //First always make the selected model not editable
            TextboxSelectedModel.Attributes.Add("readonly", "readonly");

            //Reload device list on each page load
            var dto = Get<Dto<NetworkOfflineDeviceModels>>("settings-interfaces", "network-offline", "device-models");
            // deviceModels is the response envelope; its Data holds the interface list, models and
            // tooltips, and none of these levels is checked for null.
            var deviceModels = dto.Data;


            //only when is a first page load also load the combo with interfaces
            if (!IsPostBack)
            {
                // Each item shows the interface Name and carries its numeric Id as a string.
                // LinkButtonAddDevice_Click later turns that string back into an int with
                // int.Parse.
                var comboInterfaceList = deviceModels.Data.InterfaceList.Select(x => new ListItem(x.Name, x.Id.ToString())).ToArray();
                DropDownListInterfaces.Items.AddRange(comboInterfaceList);
            }

            //Now on all page loads setup the grid with device drivers resources after this grid clicks
            SetLabels();
            SetImages();

            SetJsStartupData(deviceModels.Data);
        }

        // Sends the javascript data needed SERVER-SIDE straight away, without any webservice calls.
        private void SetJsStartupData(NetworkOfflineDeviceModels dto)
        {
            var deviceModelList = dto.DeviceModelList;
            var tooltipList = dto.TooltipList;
            var devidceAddressesAvailable = new List<string>();
            // The bounds are inclusive, so there are 16 entries, each padded to two digits by the
            // "00" format: 0 becomes "00", 5 becomes "05" and 15 becomes "15".
            for (int i = 0; i <= 15; i++)
            {
                devidceAddressesAvailable.Add(i.ToString("00"));
            }

            // This list is built the same way and holds the same "00" to "15" values as the
            // address list.
            var tableRFamilyLetters = new List<string>();
            for (int i = 0; i <= 15; i++)
            {
                tableRFamilyLetters.Add(i.ToString("00"));
            }

            // The property names become the JSON keys that the page script reads: deviceModelList,
            // addressList, tableRFamilyLetters and tooltipList.
            var dataToSend = new
            {
                deviceModelList=deviceModelList,
                addressList=devidceAddressesAvailable,
                tableRFamilyLetters=tableRFamilyLetters,
                tooltipList=tooltipList
            };

            var serialited = JsSerializer.Serialize(dataToSend);
            string cad = @"<script> var startUpData = {0};</script>";
            LiteralJsStartupData.Text = string.Format(cad, serialited);
        }


        #region SetImages, SetLabels, SetTitle

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Every label is translated first and then passed through SanitizationHelper.
        /// </summary>
        protected override void SetLabels()
        {
            LabelWaitMessage.Text = SanitizationHelper.Sanitize(Translate(1177));
            LinkButtonAddDevice.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADD_DEVICES));
            LinkButtonSelectDevice.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.SELECT));
            LinkButtonCancel.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.BACK));
            ilbClose.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.CLOSE));
            LabelForInterfaceSelection.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.INTERFACE));
            LabelDeviceFilter.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.FILTER));
            LabelTableModelSelectionHeader.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.MODEL));
            LabelTableModelSelectionHeaderDriver.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE_DRIVERS));
            LabelSelectedModel.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.MODEL));
            LabelDeviceAddress.Text = SanitizationHelper.Sanitize(Translate(DictionaryConstants.ADDRESS));
        }

        protected override void SetTitle()
        {
        }

        #endregion

        #region Events

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the request value stored under postEventArgumentID and returns an empty list if it
        /// is absent or lacks the key. Otherwise it removes every occurrence of the key, splits the
        /// rest on commas, and keeps only the items that parse as int. Example: with key "sel:" and
        /// the argument "sel:3,x,7", the text becomes "3,x,7" and the result is [3, 7].
        /// </summary>
        private static List<int> parseIntListFromSingleParameterEventArgument(HttpRequest PageRequest, string keyToDetectAndRemove)
        {
            var outputList = new List<int>();
            var eventArguments = PageRequest[postEventArgumentID]?.ToString();
            if (eventArguments != null && eventArguments.Contains(keyToDetectAndRemove))
            {
                var resultsOfSelection = eventArguments.Replace(keyToDetectAndRemove, "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in resultsOfSelection)
                {
                    var numberText = 0;
                    if (int.TryParse(item, out numberText))
                    {
                        outputList.Add(numberText);
                    }
                }
            }

            return outputList;
        }

        protected void LinkButtonAddDevice_Click(object sender, EventArgs e)
        {
            int interfaceId = 0;
            try
            {
                // An empty or non-numeric SelectedValue (for example, no interfaces in the list)
                // makes int.Parse throw. The catch then shows "Invalid Data" and returns before
                // anything is posted.
                interfaceId = int.Parse(DropDownListInterfaces.SelectedValue);
            }
            catch (Exception)
            {
                GeneralMessage1.Text = "Invalid Data";
                return;
            }

            var modelName = TextboxSelectedModel.Text;
            var driverId = HiddenTextboxSelectedDriverId.Text;
            // The hidden textbox holds the selected addresses as text, parsed into (family,
            // address) pairs by the method below.
            var deviceFamilyAddresses = getFamilyAddressListFromDataSerialitedIntoTextbox(HiddenTextBoxAllAddressesSelected.Text);

            var selected = new NetworkOfflineDeviceAdd
            {    
                ModelName = modelName,
                InterfaceId = interfaceId,
                DriverId = driverId,
                DeviceAddressList = deviceFamilyAddresses
            };

            // The body goes to settings-interfaces/network-offline/device-create. dto.Data is read
            // without a null check just below.
            var dto = Post<NetworkOfflineDeviceAdd, string>(selected, "settings-interfaces", 
                "network-offline", "device-create");

            // On a backend error the popup stays open with the message shown.
            if (dto.Data.IsError)
            {
                GeneralMessage1.Text = dto.Data.Message;
                return;
            }

            var closePopupAndRefreshListScript = "/Settings/Networks_Offline.aspx";
            // The popup closes and the offline networks list page reloads after a successful post.
            PopupGenericFrame.RegisterClosePopupAndRedirectFromServerSideScript(ClientScript, GetType(), closePopupAndRefreshListScript);
        }

        /// <summary>
        /// Expects comma-separated "family:address" pairs and returns an empty list for null or
        /// empty text. Because RemoveEmptyEntries is used on both splits, "1::2" still yields two
        /// parts. Example: "1:05,2:x,3,4:" gives (1,5) from "1:05". "2:x" fails to parse and is
        /// skipped, while "3" and "4:" each leave a single part and are skipped.
        /// </summary>
        private List<IdNameDto<int,int>> getFamilyAddressListFromDataSerialitedIntoTextbox(string text)
        {
            List<IdNameDto<int, int>> outputList = new List<IdNameDto<int, int>>();
            if(!string.IsNullOrEmpty(text))
            {
                var splited = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach(var element in splited)
                {
                    var keyValuePair = element.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    int family, address;
                    if (keyValuePair!=null && keyValuePair.Length == 2)
                    {
                        try
                        {
                            family = int.Parse(keyValuePair[0]);
                            address = int.Parse(keyValuePair[1]);
                            // The family becomes the first constructor argument and the address
                            // the second.
                            outputList.Add(new IdNameDto<int, int>(family, address));
                        }
                        catch (Exception)
                        {
                            //ignored
                        }
                    }
                }
            }

            return outputList;
        }

        #endregion
    }
}
