/*
 * Sub-tab menu with three tabs for the scheduler pages: summary, actions and print. Page_Load sets
 * the translated labels, the links, the hidden lock input and business function id 0. In offline
 * network mode the print tab is hidden.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuScheduler : WebUserControl
    {
        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
        protected SubtabItem sbtTab2;
        protected Literal sbtLock;

        public bool IsLocked { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetLinkURL();
            SetText();
            SetBusinessFunctions();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            sbtTab1.LblTag = Translate(DictionaryConstants.ACTIONS);
            sbtTab2.LblTag = Translate(DictionaryConstants.PRINT);
            // This runs inside the menu's Page_Load, before the print tab's own Page_Load, so that
            // tab already sees Visible false and renders nothing.
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                sbtTab2.Visible = false;
            }
        }

        private void SetBusinessFunctions()
        {
            // All three tabs share id 0.
            sbtTab0.BusinessFunctionId = 0;
            sbtTab1.BusinessFunctionId = 0;
            sbtTab2.BusinessFunctionId = 0;
        }

        private void SetLinkURL()
        {
            sbtTab0.LinkUrl = "/Settings/Scheduler_View.aspx";
            // The print tab still gets its link, even though it may be hidden.
            sbtTab2.LinkUrl = "/Settings/Scheduler_Prints.aspx";
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                sbtTab1.LinkUrl = "/Settings/Scheduler_Actions.aspx";
            }
            else
            {
                sbtTab1.LinkUrl = "/Settings/Scheduler_Actions.aspx";
            }
        }

        private void SetText()
        {
            // The value of the sbtLock input is "true" or "false" from IsLocked.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
