/*
 * Renders the archive section's sub-tab bar with three tabs: view, control and manage. On every
 * load it sets each tab's label, target page and business function, then emits a hidden input that
 * carries the IsLocked flag into the page. Labels come from the dictionary in the session culture,
 * so they follow the user's language.
 */
using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuArchive : WebUserControl
    {
        /// <summary>
        /// Read only in SetText during Page_Load, so it must be set before the control loads to
        /// affect the output.
        /// </summary>
        public bool IsLocked { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetLinkURL();
            SetBusinessFunctions();
            SetText();
        }

        private void SetLinkURL()
        {
            sbtTab0.LinkUrl = "/Settings/Archive_View.aspx";
            sbtTab1.LinkUrl = "/Settings/Archive_Control.aspx";
            sbtTab2.LinkUrl = "/Settings/Archive_Manage.aspx";
        }

        private void SetBusinessFunctions()
        {
            // All three tabs are tied to the same archive-access business function.
            sbtTab0.BusinessFunctionId = (int)Constants.Enums.BusinessFunctions.ArchiveAccess;
            sbtTab1.BusinessFunctionId = (int)Constants.Enums.BusinessFunctions.ArchiveAccess;
            sbtTab2.BusinessFunctionId = (int)Constants.Enums.BusinessFunctions.ArchiveAccess;
        }

        private void SetText()
        {
            //Show the lock only if the Menu is in Readonly mode
            sbtLock.TextUnsanitized = IsLocked ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        #region WebUserControl Members

        protected override void SetLabels()
        {
            // The first label is looked up through the SUMMARY entry indexed by the control's
            // culture code; the other two are looked up by numeric dictionary id in the session
            // culture.
            sbtTab0.LblTag = DictionaryConstants.SUMMARY[CultureCode];
            sbtTab1.LblTag = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, (int)Enums.LanguagesDictionary.DIZIONARI, 30063);
            sbtTab2.LblTag = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, (int)Enums.LanguagesDictionary.DIZIONARI, 30064);
        }

        protected override void SetImages()
        {
        }

        #endregion
    }
}
