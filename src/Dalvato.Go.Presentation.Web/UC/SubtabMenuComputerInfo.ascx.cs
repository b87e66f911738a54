/*
 * Renders the computer-information sub-tab bar with a general tab and a networking tab. Page_Load
 * fills each tab's label, target page and business function, then writes a hidden input reflecting
 * IsLocked. Although sbtTab2 and sbtTab3 are declared, only sbtTab0 and sbtTab1 are configured
 * here.
 */
using System;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuComputerInfo : WebUserControl
    {
        #region Properties
        private bool _isLocked = false;
        /// <summary>
        /// Backed by _isLocked, which starts as false; it is read once in SetText during Page_Load,
        /// so it must be set before the control loads.
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetLinkURL();
            SetBusinessFunctions();
            SetText();
        }

        private void SetLinkURL()
        {
            sbtTab0.LinkUrl = "/Computer/Information_General.aspx";
            sbtTab1.LinkUrl = "/Computer/Information_Networking.aspx";
        }

        private void SetBusinessFunctions()
        {
            // The general tab gets -1, while the networking tab is tied to the networking business
            // function.
            sbtTab0.BusinessFunctionId = -1;
            sbtTab1.BusinessFunctionId = (int)Constants.Enums.BusinessFunctions.ComputerInfoNetworking;
        }

        private void SetText()
        {
            //Show the lock only if the Menu is in Readonly mode
            sbtLock.TextUnsanitized = IsLocked ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        #region WebUserControl Members

        protected override void SetLabels()
        {
            // Both labels are looked up by numeric dictionary id in the session culture.
            sbtTab0.LblTag = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, (int)Enums.LanguagesDictionary.DIZIONARI, 207);
            sbtTab1.LblTag = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, (int)Enums.LanguagesDictionary.DIZIONARI, 30075);
        }

        protected override void SetImages()
        {
        }

        #endregion
    }
}
