/*
 * Sub-tab menu with two tabs for the real-time alarm pages, a summary page and an acknowledge
 * page. Page_Load sets the sanitized labels, the links, the hidden lock input and business
 * function id 5 on both tabs.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuRealTimeAlarms : WebUserControl
    {
        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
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
            // Labels are sanitized because SubtabItem inserts them into its HTML unchanged.
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY).Sanitize();
            sbtTab1.LblTag = Translate(DictionaryConstants.CONFIRM).Sanitize();
        }

        private void SetLinkURL()
        {
            // Both links point to pages under /Alarms.
            sbtTab0.LinkUrl = "/Alarms/RealTimeAlarms_View.aspx";
            sbtTab1.LinkUrl = "/Alarms/RealTimeAlarms_Acknowledge.aspx";
        }

        private void SetBusinessFunctions()
        {
            // Both tabs share id 5.
            sbtTab0.BusinessFunctionId = 5;
            sbtTab1.BusinessFunctionId = 5;
        }

        private void SetText()
        {
            // PassThrough writes Text to the response without any transformation.
            sbtLock.Mode = LiteralMode.PassThrough;
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
