/*
 * Sub-tab menu with four tabs for the alarm settings pages: summary, categories, actions and time
 * intervals. Page_Load sets the translated labels, fixed links and business function id 0 on every
 * tab, then writes the hidden lock input. All values are in place before each tab's Page_Load
 * builds its HTML.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuSettingsAlarms : WebUserControl
    {
        private bool _isLocked;

        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
        protected SubtabItem sbtTab2;
        protected SubtabItem sbtTab3;
        protected Literal sbtLock;

        public bool IsLocked
        {
            get
            {
                return _isLocked;
            }
            set
            {
                _isLocked = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetLinkURL();
            SetBusinessFunctions();
            SetText();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // Labels are translated but not sanitized before SubtabItem wraps them in a span.
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            sbtTab1.LblTag = Translate(DictionaryConstants.ALARM_CATEGORIES);
            sbtTab2.LblTag = Translate(DictionaryConstants.ACTIONS);
            sbtTab3.LblTag = Translate(DictionaryConstants.TIME_INTERVALS);
        }

        private void SetBusinessFunctions()
        {
            // Every tab gets id 0, the same id the scheduler menu uses.
            sbtTab0.BusinessFunctionId = 0;
            sbtTab1.BusinessFunctionId = 0;
            sbtTab2.BusinessFunctionId = 0;
            sbtTab3.BusinessFunctionId = 0;
        }

        private void SetLinkURL()
        {
            // The assignment order doesn't matter because each link is set on its own tab.
            // sbtTab1, the categories tab, is simply set last.
            sbtTab0.LinkUrl = "/Settings/Alarms_View.aspx";
            sbtTab2.LinkUrl = "/Settings/Alarms_Actions.aspx";
            sbtTab3.LinkUrl = "/Settings/Alarms_Timeframes.aspx";
            sbtTab1.LinkUrl = "/Settings/Alarms_Categories.aspx";
        }

        private void SetText()
        {
            // Writes IsLocked into a hidden input with the fixed id sbtLock.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
