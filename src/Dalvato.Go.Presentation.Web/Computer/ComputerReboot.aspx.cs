using Dalvato.Go.Business;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;
using System;
using System.Globalization;

namespace Dalvato.Go.Presentation.Web.Computer
{
    public partial class ComputerReboot : WebPage
    {
        public static string URL_PARAM_REBOOT_IMMEDIATELY = "rebootImmediately";

        #region Parameters

        protected override int BusinessFunctionId
        {
            get { return 2; }
        }

        #endregion

        #region Events

        ///<summary>
        /// Fill the form with controls placeholders, labels, and values.
        ///</summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();

            // If there is a rebootImmediately parameter in the query string, then set the rebootImmediately JS variable to true.
            // This parameter is set when the user ask to reboot the IPC after an activation online.
            // Thus the user has just to press a button to reboot the IPC, i.e. the IPC will reboot immediately.
            string value;
            if (Request.QueryString.TryGetValue(URL_PARAM_REBOOT_IMMEDIATELY, out value))
            {
                // The value must be exactly the parameter's own name, compared case-sensitively;
                // any other value leaves the script literal empty and the page waits for the usual
                // confirmation.
                if (!string.IsNullOrEmpty(value) && string.Equals(value, "rebootImmediately"))
                {
                    // Only this fixed script is written to the page; the query-string value itself
                    // is never echoed into the markup.
                    litRebootImmediately.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\"> rebootImmediately = true; </script>";
                }
            }
        }

        #endregion

        #region Private methods

        ///<summary>Implents the XMLPage abstract method: Set all images in the xml page and nested base pages.</summary>
        protected override void SetImages()
        {
            // Not any image to set in the XMLPage
        }

        ///<summary>Implents the XMLPage abstract method: Set all texts in the xml page and nested base pages.</summary>
        protected override void SetLabels()
        {
            rebootTitle.Text = DictionaryConstants.REBOOT[this.CultureInfo];

            // The reboot button is an input in the XML page, not a server control, so its caption
            // is set on the element and skipped when absent.
            var btn = this.XmlDocument.SelectSingleNode("//input[@id='reboot']") as System.Xml.XmlElement;
            if (btn != null)
            {
                btn.SetAttribute("value", DictionaryConstants.REBOOT[this.CultureInfo]);
            }
            // The formatted text is sanitized before it goes into the literal.
            litLoadingInProgress.Text = SanitizationHelper.Sanitize(string.Format(DictionaryConstants.REBOOTING_REMOTE_X_PLEASE_WAIT[this.CultureCode], "TelevisGo")) + " ";
        }

        ///<summary>Sets the title components on the page.</summary>
        protected override void SetTitle()
        {
            this.PageTitle1.AddLevel(DictionaryConstants.COMPUTER[this.CultureInfo]);
            this.PageTitle1.AddLevel(DictionaryConstants.REBOOT[this.CultureInfo]);
        }

        #endregion
    }
}
