/*
 * Sub-tab menu for the archive settings pages. Page_Load gives three tabs their labels, fixed
 * links and business function id 10, and then writes the hidden lock input. The labels come
 * straight from DictionaryFacade using the session culture instead of from Translate. Everything
 * is set in this menu's Page_Load, so it reaches the tabs before they build their HTML.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuArchive : WebUserControl
    {
        private bool _isLocked;

        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
        protected SubtabItem sbtTab2;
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
            // Each tab links to a fixed page under /Settings.
            sbtTab0.LinkUrl = "/Settings/Archive_View.aspx";
            sbtTab1.LinkUrl = "/Settings/Archive_Control.aspx";
            sbtTab2.LinkUrl = "/Settings/Archive_Manage.aspx";
        }

        private void SetBusinessFunctions()
        {
            // Every tab gets the same id, 10.
            sbtTab0.BusinessFunctionId = 10;
            sbtTab1.BusinessFunctionId = 10;
            sbtTab2.BusinessFunctionId = 10;
        }

        private void SetText()
        {
            // The hidden input id is fixed as sbtLock, and its value reflects IsLocked.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        protected override void SetLabels()
        {
            // The first and last labels use named entries, while the middle one is looked up by
            // module and key numbers. All three use the culture held in the session.
            sbtTab0.LblTag = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.SUMMARY);
            sbtTab1.LblTag = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 30063);
            sbtTab2.LblTag = DictionaryFacade.WithEntry(SessionHelper.CultureCode, DictionaryConstants.MANAGE);
        }

        protected override void SetImages()
        {
        }
    }
}
