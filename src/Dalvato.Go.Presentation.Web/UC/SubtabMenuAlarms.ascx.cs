/*
 * Configures six alarm sub-tabs on load: translated labels for summary, categories, devices,
 * alarms, actions and time intervals, business function 0 for each, and a hidden sbtLock input
 * reflecting IsLocked. The label and function id setters run before each child tab builds its
 * markup in its own Load.
 */
#region

using Dalvato.Go.Constants;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuAlarms : WebUserControl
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
            SetBusinessFunctions();
            SetText();
        }

        private void SetBusinessFunctions()
        {
            // Every tab uses function id 0 for its concurrency registration whenever its link is
            // read during rendering.
            sbtTab0.BusinessFunctionId = 0;
            sbtTab1.BusinessFunctionId = 0;
            sbtTab2.BusinessFunctionId = 0;
            sbtTab3.BusinessFunctionId = 0;
            sbtTab4.BusinessFunctionId = 0;
            sbtTab5.BusinessFunctionId = 0;
        }

        #region Interface Implementation

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            sbtTab1.LblTag = Translate(DictionaryConstants.ALARM_CATEGORIES);
            sbtTab2.LblTag = Translate(DictionaryConstants.DEVICES);
            sbtTab3.LblTag = Translate(DictionaryConstants.ALARMS);
            sbtTab4.LblTag = Translate(DictionaryConstants.ACTIONS);
            sbtTab5.LblTag = Translate(DictionaryConstants.TIME_INTERVALS);
        }

        #endregion //Interface Implementation

        #region Define link

        private void SetLinkURL()
        {
        }

        #endregion

        private void SetText()
        {
            // IsLocked true writes value "true" plus a title, and false writes value "false", so
            // client script can read the lock state.
            sbtLock.Text = IsLocked
                ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />"
                : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
