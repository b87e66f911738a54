/*
 * Configures three account sub-tabs on load: translated labels, target pages, business function 9
 * for each, and a hidden sbtLock input carrying IsLocked. Labels, URLs and function ids are
 * assigned before the child tabs run their own Load, which is where their link markup is built.
 */
#region

#region

using Dalvato.Go.Constants;

#endregion

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuAccounts : WebUserControl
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

        #region Interface Implementation

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.VIEW_SUMMARY);
            // This label comes from dictionary entry 1157, passed as a number rather than as a
            // named constant.
            sbtTab1.LblTag = Translate((short) 1157);
            sbtTab2.LblTag = Translate(DictionaryConstants.USERS);
        }

        private void SetBusinessFunctions()
        {
            sbtTab0.BusinessFunctionId = 9;
            // All three tabs register against the same function id when their links are read.
            sbtTab1.BusinessFunctionId = 9;
            sbtTab2.BusinessFunctionId = 9;
        }

        #endregion //Interface Implementation

        #region Define link

        private void SetLinkURL()
        {
            sbtTab0.LinkUrl = "/Settings/Accounts_View.aspx";
            sbtTab1.LinkUrl = "/Settings/Accounts_Groups.aspx";
            sbtTab2.LinkUrl = "/Settings/Accounts_Users.aspx";
        }

        #endregion

        private void SetText()
        {
            // The hidden input lets client script read the lock state as the string "true" or
            // "false"; the locked version also carries a title.
            sbtLock.TextUnsanitized = IsLocked
                ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />"
                : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
