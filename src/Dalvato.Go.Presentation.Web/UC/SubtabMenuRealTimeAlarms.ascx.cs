/*
 * Configures two real-time alarm sub-tabs on load, the summary view and acknowledge, with
 * translated labels, their page URLs, business function 5, and a hidden sbtLock input reflecting
 * IsLocked. Everything is set in this control's Load, before the tabs build their own link markup.
 */
#region

using Dalvato.Go.Constants;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuRealTimeAlarms : WebUserControl
    {
        #region Properties

        public bool IsLocked { get; set; }

        #endregion Properties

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
            sbtTab1.LblTag = Translate(DictionaryConstants.CONFIRM);
        }

        #endregion //Interface Implementation

        #region Link

        private void SetLinkURL()
        {
            sbtTab0.LinkUrl = "/Alarms/RealTimeAlarms_View.aspx";
            sbtTab1.LinkUrl = "/Alarms/RealTimeAlarms_Acknowledge.aspx";
        }

        #endregion Link
        private void SetBusinessFunctions()
        {
            // Both tabs register against function 5 when their link is read during rendering.
            sbtTab0.BusinessFunctionId = 5;
            sbtTab1.BusinessFunctionId = 5;
        }

        #region SetText

        private void SetText()
        {
            // The hidden input exposes IsLocked to client script as "true" or "false"; the locked
            // version also carries a title.
            sbtLock.TextUnsanitized = IsLocked
                ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />"
                : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        #endregion SetText
    }
}
