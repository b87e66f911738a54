/*
 * Sub-tab menu for the account settings pages. On every load its Page_Load gives three SubtabItem
 * children translated labels, fixed page links and business function id 9. It also emits a hidden
 * input that tells client script whether the menu is locked. All of this happens before each tab's
 * own Page_Load turns the properties into markup.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuAccounts : WebUserControl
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
            SetBusinessFunctions();
            SetText();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            // LblTag wraps each translated text in a span inside SubtabItem.
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            sbtTab1.LblTag = Translate((short)1157);
            sbtTab2.LblTag = Translate(DictionaryConstants.USERS);
        }

        private void SetBusinessFunctions()
        {
            // All three tabs share id 9, and SubtabItem only stores it.
            sbtTab0.BusinessFunctionId = 9;
            sbtTab1.BusinessFunctionId = 9;
            sbtTab2.BusinessFunctionId = 9;
        }

        private void SetLinkURL()
        {
            // The URLs are site-root paths, and SubtabItem also keeps them in view state.
            sbtTab0.LinkUrl = "/Settings/Accounts_View.aspx";
            sbtTab1.LinkUrl = "/Settings/Accounts_Groups.aspx";
            sbtTab2.LinkUrl = "/Settings/Accounts_Users.aspx";
        }

        private void SetText()
        {
            // The hidden input always has the fixed id sbtLock, not one derived from ClientID, and
            // its value is "true" or "false" from IsLocked.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
