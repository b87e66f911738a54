/*
 * Sub-tab menu with five tabs for the generic settings pages: system, services, alarms, media and
 * others. Page_Load sets translated labels, fixed links and business function id 6 on every tab,
 * then writes the hidden lock input. The tabs turn these values into HTML in their own Page_Load,
 * which runs after this one.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuGenericSettings : WebUserControl
    {
        private bool _isLocked;

        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
        protected SubtabItem sbtTab2;
        protected SubtabItem sbtTab3;
        protected SubtabItem sbtTab4;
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

        private void SetLinkURL()
        {
            // The tabs are paired with pages by field name, so sbtTab0 goes to the system page and
            // sbtTab4 to the others page.
            sbtTab0.LinkUrl = "/Settings/Generic_System.aspx";
            sbtTab1.LinkUrl = "/Settings/Generic_Twin.aspx";
            sbtTab2.LinkUrl = "/Settings/Generic_Alarms.aspx";
            sbtTab3.LinkUrl = "/Settings/Generic_Media.aspx";
            sbtTab4.LinkUrl = "/Settings/Generic_Other.aspx";
        }

        private void SetBusinessFunctions()
        {
            // All five tabs share id 6, and SubtabItem only stores it.
            sbtTab0.BusinessFunctionId = 6;
            sbtTab1.BusinessFunctionId = 6;
            sbtTab2.BusinessFunctionId = 6;
            sbtTab3.BusinessFunctionId = 6;
            sbtTab4.BusinessFunctionId = 6;
        }

        private void SetText()
        {
            // The value of the sbtLock input is "true" when IsLocked is set and "false" otherwise.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        protected override void SetLabels()
        {
            // Labels are translated but not sanitized before SubtabItem places them in its HTML.
            sbtTab0.LblTag = Translate(DictionaryConstants.SYSTEM);
            sbtTab1.LblTag = Translate(DictionaryConstants.Services);
            sbtTab2.LblTag = Translate(DictionaryConstants.ALARMS);
            sbtTab3.LblTag = Translate(DictionaryConstants.MEDIA);
            sbtTab4.LblTag = Translate(DictionaryConstants.OTHERS);
        }

        protected override void SetImages()
        {
        }
    }
}
