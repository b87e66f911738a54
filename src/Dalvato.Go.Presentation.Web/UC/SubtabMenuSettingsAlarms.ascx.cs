/*
 * Renders the alarm settings sub-tab bar: summary, categories, actions and time intervals.
 * Page_Load assigns labels, link targets, business function 0 for every tab, and the hidden lock
 * input. The categories tab is the only one whose target depends on session state: it points to a
 * different page while the session is in offline network mode.
 */
using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuSettingsAlarms : WebUserControl
    {
        /// <summary>
        /// Read only in SetText during Page_Load, so it must be set before the control loads.
        /// </summary>
        public bool IsLocked { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetLinkUrl();
            SetBusinessFunctions();
            SetText();
        }

        private void SetBusinessFunctions()
        {
            // Every alarm tab uses business function id 0.
            sbtTab0.BusinessFunctionId = 0;
            sbtTab1.BusinessFunctionId = 0;
            sbtTab2.BusinessFunctionId = 0;
            sbtTab3.BusinessFunctionId = 0;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            sbtTab1.LblTag = Translate(DictionaryConstants.ALARM_CATEGORIES);
            sbtTab2.LblTag = Translate(DictionaryConstants.ACTIONS);
            sbtTab3.LblTag = Translate(DictionaryConstants.TIME_INTERVALS);
        }

        private void SetLinkUrl()
        {
            sbtTab0.LinkUrl = "/Settings/Alarms_View.aspx";
            sbtTab2.LinkUrl = "/Settings/Alarms_Actions.aspx";
            sbtTab3.LinkUrl = "/Settings/Alarms_Timeframes.aspx";
            // In offline network mode the categories tab opens the offline network categories
            // page; otherwise it opens the regular alarm categories page.
            sbtTab1.LinkUrl = SessionHelper.IsInOfflineNetworkMode ? "/Settings/Networks_Offline_Alarms_Categories.aspx" : "/Settings/Alarms_Categories.aspx";
        }

        private void SetText()
        {
            //Show the lock only if the Menu is in Readonly mode
            sbtLock.TextUnsanitized = IsLocked ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
