/*
 * A user control for starting and stopping data acquisition, for use on pages that derive from
 * WebPage. The label and button state come from StartStop.SetLabelsForAcquisitionsStatus. A click
 * is handed to StartStop.DataAcquisitionStartStopClick together with the minutes textbox and the
 * button, and the page then redirects to its own URL. A generic setting decides whether a client
 * flag is written that lets the popup open from a toolbar click.
 */
#region

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Presentation.Web;
using Dalvato.Go.Presentation.Web.Settings;
using Dalvato.Go.Presentation.Web.Tools;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Supervisor;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class PopupStartStop : WebUserControl
    {
        #region Html Methods

        /// <summary>
        /// Picks the IE6 stylesheet for user agents reporting IE 6 or older, and the standard one
        /// otherwise, then writes a link tag into the given literal.
        /// </summary>
        public static void IncludeModalPopupCss(Literal modalPopupCssLink, System.Web.UI.Page page)
        {
            var browserHelper = new BrowserHelper(page.Request.UserAgent);
            string cssName = (browserHelper.CurrentIEVersion == BrowserHelper.IEVersion.IE6 ||
                              browserHelper.CurrentIEVersion == BrowserHelper.IEVersion.IE5orBelow)
                             ? "/media/css/ModalPopUpIE6.css"
                             : "/media/css/ModalPopUp.css";

            modalPopupCssLink.TextUnsanitized = "<link rel=\"stylesheet\" href=\"" + cssName +
                                                "\" type=\"text/css\" media=\"screen\" />";
        }

        internal bool IsStartStopButtonClicked()
        {
            // __EVENTTARGET holds the UniqueID of the control that caused the postback. Matching
            // with Contains finds the button even when it sits inside naming containers.
            var eventTarget = Page.Request.Form["__EVENTTARGET"];
            return (eventTarget.Contains(dataAcquisitionStartStop.ID));
        }

        protected void dataAcquisitionStartStop_Click(object sender, EventArgs e)
        {
            var webPage = (WebPage)Page;
            // Maintains the control of the start and stop of data acquisition
            // in any page that makes use of this user control.
            StartStop.DataAcquisitionStartStopClick(sender, e, webPage, textMinutes, dataAcquisitionStartStop);
            
            SetLabels();
            SetImages();
            // The redirect makes the browser request the same URL again, so the new status is
            // shown from a fresh GET rather than from the postback.
            Response.Redirect(Request.Url.ToString());
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack) // This control does not support postback. 
                // Client side machinery is sufficient.
            {
                SetLabels();
            }

            // Init Value
            if ((bool) GenericSettings.ShowStartStopPopup)
            {
                // Writes a script that sets the global client flag
                // $ShowStartStopPopupFromToolbarClick to true.
                LiteralShowStartStopPopupFromToolbarClick.TextUnsanitized =
                    @"<script language=""JavaScript"" type=""text/JavaScript""> 
                         //<![CDATA[
                         $ShowStartStopPopupFromToolbarClick = true; 
                         //]]>
                </script>";
            }
        }

        #region Interface Implementation

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // The cast requires the hosting page to derive from WebPage.
            var webPage = (WebPage)Page;

            StartStop.SetLabelsForAcquisitionsStatus(webPage,
                dataAcquisitionTitle,
                dataAcquisitionStatusLabel,
                restartAfterLabel,
                textMinutes,
                minutesLabel,
                dataAcquisitionStartStop,
                dataAcquisitionStatusText,
                bqStartStopAcquisitions);
        }

        #endregion Interface Implementation
    }
}
