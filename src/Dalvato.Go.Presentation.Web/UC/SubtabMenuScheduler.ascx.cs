/*
 * Configures three scheduler sub-tabs on load, for view, actions and print, with translated
 * labels, page URLs, business function 0 and a hidden sbtLock input reflecting IsLocked. In
 * offline network mode the print tab is hidden. All values are set before the child tabs build
 * their markup in their own Load.
 */
#region

using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.Helpers;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuScheduler : WebUserControl
    {
        #region Properties

        public bool IsLocked { get; set; }

        #endregion  Properties

        // ReSharper disable InconsistentNaming
        protected void Page_Load(object sender, System.EventArgs e)
            // ReSharper restore InconsistentNaming
        {
            SetLabels();
            SetLinkURL();
            SetText();
            SetBusinessFunctions();
        }

        #region Interface Implementation

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            sbtTab1.LblTag = Translate(DictionaryConstants.ACTIONS);
            sbtTab2.LblTag = Translate(DictionaryConstants.PRINT);

            // A hidden SubtabItem writes empty markup and never reads its LinkUrl, so no
            // concurrency registration happens for the print tab offline.
            if (SessionHelper.IsInOfflineNetworkMode) sbtTab2.Visible = false;
        }

        #endregion //Interface Implementation

        #region Link

        private void SetBusinessFunctions()
        {
            // All three tabs register against function 0 when their links are read.
            sbtTab0.BusinessFunctionId = 0;
            sbtTab1.BusinessFunctionId = 0;
            sbtTab2.BusinessFunctionId = 0;
        }

        private void SetLinkURL()
        {
            sbtTab0.LinkUrl = "/Settings/Scheduler_View.aspx";
            sbtTab2.LinkUrl = "/Settings/Scheduler_Prints.aspx";

            sbtTab1.LinkUrl = SessionHelper.IsInOfflineNetworkMode
                ? "/Settings/Scheduler_Actions.aspx"
                : "/Settings/Scheduler_Actions.aspx";
        }

        #endregion Link

        private void SetText()
        {
            // IsLocked is written as a hidden input with value "true" or "false" for client script
            // to read.
            sbtLock.TextUnsanitized = IsLocked
                ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />"
                : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
