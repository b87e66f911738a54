/*
 * Serves the "add device" popup of the offline networks settings and fills its toolbar, labels and
 * client startup data. Page_Init sets the inherited toolbar tooltips. Page_Load then points the
 * master page's popup wrapper back to the networks page and writes a JSON blob into a script block
 * that the browser code reads as the global startUpData. The captions are set only on the first
 * request. Later steps run from the browser, which calls the static page methods and posts back
 * through the link buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Security;
using System.Web.UI.HtmlControls;



using Dalvato.Go.Business.Management;
using Dalvato.Go.Business.Data;
using Dalvato.Go.Business.Utils;
using Dalvato.Go.Business.Networks;

using Dalvato.Go.Presentation.Web.UI;
using Dalvato.Go.Presentation.Web.UC;

using System.Text;
using System.Net.Mail;
using System.Web.Services;
using System.Web.Script.Serialization;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_PopupAddDevice : BasePopupPage
    {
        # region "RESOURCES"
        /// <summary>
        /// Static, so one GlobalResources instance is shared by every request to this page type,
        /// unlike the per-instance MG_Text from the base class.
        /// </summary>
        public static GlobalResources G_ResText = new GlobalResources();
        #endregion

        #region "JSON SERIALIZER CLASSES"

        /// <summary>
        /// Shape of the JSON sent to the browser. JavaScriptSerializer keeps the property names as
        /// written, so the client reads startUpData.deviceModels, startUpData.lowAddressList and so
        /// on. The lists start empty, not null, so they serialize as [] rather than null.
        /// </summary>
        public class StartupDataPartialForModel
        {
            public List<DeviceModel> deviceModels { get; set; } = new List<DeviceModel>();
            public List<String> existingDeviceTooltipList { get; set; } = new List<String>();

            public List<int> lowAddressList { get; set; } = new List<int>();
            public List<int> familyAddressList { get; set; } = new List<int>();
        }

        /// <summary>
        /// One row of the model table, pairing an instrument name with the file name of its driver.
        /// </summary>
        public class DeviceModel
        {
            public String InstrumentName { get; set; }
            public String DriverOriginalFileName { get; set; }
        }

        #endregion


        protected void Page_Init(object sender, EventArgs e)
        {
            this.Toolbar();
        }

        private void SetupToolbar()
        {
            // inherited from generic popup frame from backgorund page
            // title and close button

            PageTitle1.TitleText = this.Title;

            // Builds a "javascript:" postback link for this page, with "__cmd_CloseNetworkPopup=1"
            // as the event argument.
            var actionForClosingFuction = Page.ClientScript.GetPostBackClientHyperlink(Page, "__cmd_CloseNetworkPopup=1");

            // Each FindControl in the chain must find its control. Only the last result is tested,
            // so a missing intermediate container throws a NullReferenceException.
            var pnlWrapperGenericPopup = Page.Master.FindControl("content").FindControl("wkaToolbarArea").FindControl("wodToolbarArea").FindControl("pnlWrapperGenericPopup");

            if (pnlWrapperGenericPopup != null && pnlWrapperGenericPopup is HtmlGenericControl)
            { // <div id="pnlWrapperGenericPopup" style="padding:0">
                var pnlWrapperGenericPopupCast = (HtmlGenericControl)(pnlWrapperGenericPopup);
                // Rendered as a data-popup-href attribute on the wrapper div, with the value
                // Networks_Offline.aspx#t2.
                pnlWrapperGenericPopupCast.Attributes.Add("data-popup-href", "Networks_Offline.aspx#t2");
            }
        }

        private void LocalFillStartupDataForFrontEnd()
        {
            // startup data
            var devices = new List<DeviceModel>();

            // startup data
            var popupClientStartupData = new StartupDataPartialForModel()
            {
                deviceModels = devices,

                existingDeviceTooltipList = new List<String>() {
                        "1.60:30 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "1.60:31 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "1.60:32 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "1.60:33 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "1.60:34 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "1.60:35 dalvato_ewdrive_500_des_x6n_bin_v8_10p38",
                        "1.60:36 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "1.60:37 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "2.60:30 dalvato_ewdrive_500_des_x6n_bin_v8_10p3",
                        "2.60:31 dalvato_ewdrive_500_des_x6n_bin_v8_10p3"
                    },

                lowAddressList = new List<int>()
                {
                    1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16, 17, 18, 19
                },

                familyAddressList = new List<int>()
                {
                    1,2,3,4,5,6,7,8,9,10
                }


            };

            // The serializer escapes quotes inside strings as needed for JSON. The result is then
            // placed inside a single-quoted JavaScript string and parsed on the client.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var puncLineDelimitedDump = serializer.Serialize(popupClientStartupData);

            LiteralJsStartupData.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\">";
            LiteralJsStartupData.Text += "   var startUpData = null;";
            LiteralJsStartupData.Text += "  try { startUpData = JSON.parse('" + puncLineDelimitedDump + "'); }";
            // If parsing fails, the user sees an alert and startUpData stays null, so the client
            // code must handle a null value.
            LiteralJsStartupData.Text += "  catch (err) {  alert('NOT VALID INPUT JSOS!!'); } ";
            LiteralJsStartupData.Text += "</script>";
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, because it sits outside the IsPostBack
            // check. The startup-data step below does the same.
            SetupToolbar();

            // inject simulation startup data into the html
            LocalFillStartupDataForFrontEnd();

            if (!this.IsPostBack)
            {
                // getScriptForDropDownBox returns null while no interface is available, which
                // selects "No Interface Present".
                LabelForInterfaceSelection.Text = (getScriptForDropDownBox() != null) ? "" : "No Interface Present";
                LabelForInterfaceSelection.Visible = true;

                // HINTS
                LabelForInterfaceSelection.Text = "Interface";
                LabelDeviceFilter.Text = "Device family filter:";

                LabelTableModelSelectionHeader.Text = "Device to Add";
                LabelTableModelSelectionHeaderDriver.Text = "Driver file";

                LabelSelectedModel.Text = "Model:";
                LabelDeviceAddress.Text = "Addresses:";

                LinkButtonSelectDevice.Text = "Pass to the next step";
                LinkButtonAddDevice.Text = "Add Device";
                LinkButtonCancel.Text = "Return Back";

                // update devices count
                var totalRowCount = 0;
                // Starts as "0/0" because no devices have been counted on the server yet.
                LabelDeviceCount.Text = totalRowCount + "/" + totalRowCount;  // ajax readjsuts this
            }
        }

        string getScriptForDropDownBox()
        {
            // A local set to false, so the method returns null on every call.
            bool someInterfaceAvailable = false;

            StringBuilder aoScriptForDropDownBox = new StringBuilder("");
            StringBuilder aoScriptForDropDownBoxHowever = new StringBuilder("");

            if (someInterfaceAvailable == false)
            {
                return null;
            }
            else
            {
                return aoScriptForDropDownBox.ToString() + aoScriptForDropDownBoxHowever.ToString();
            }
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        protected void LinkButtonAddDevice_Click(object sender, EventArgs e)
        {
            // check model selection server-side
            TextboxSelectedModel.Text = TextboxSelectedModel.Text.Trim();

            // The text was trimmed and written back first, so a model made only of spaces counts
            // as empty and gets this message.
            if (String.IsNullOrEmpty(TextboxSelectedModel.Text))
            {
                GeneralMessage1.Message = "Please, select a device in the table of the previous process step.";
                GeneralMessage1.Show();
                return;
            }
        }

        #region "---Events"

        /// <summary>
        /// A static page method that browser script calls by name through ASP.NET AJAX. It has no
        /// access to this page instance or its controls.
        /// </summary>
        [WebMethod]
        public static List<Int32> SearchAddresses()
        {
            // populate the addresses needed to load 
            DriverEngine driver = new DriverEngine(0);

            List<Int32> returnvalue = new List<Int32>();

            foreach (var item in driver.AvailableAddresses())
            {
                // Each address string must be a plain integer: "17" becomes 17, and a non-numeric
                // value throws a FormatException that ends the whole call.
                returnvalue.Add(Int32.Parse(item.addatressAsString));
            }

            return returnvalue;
        }

        // Second step
        [WebMethod]
        public static void tableDeviceModelOnclickForWebSerice(int zeroBasedIndex)
        {
        }

        #endregion
    }
}
