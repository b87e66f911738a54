/*
 * Sub-tab menu with two tabs for the computer information pages, the general page and the
 * networking page. Page_Load sets their labels, links and business function ids, then writes the
 * hidden lock input. Both labels are fetched from DictionaryFacade by module and key numbers using
 * the session culture.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuComputerInfo : WebUserControl
    {
        private bool _isLocked;

        protected Panel WkaSubtabsArea;
        protected SubtabItem sbtTab0;
        protected SubtabItem sbtTab1;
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
            // Both labels are looked up by module and key numbers rather than by named constants.
            sbtTab0.LblTag = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 207);
            sbtTab1.LblTag = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 30075);
        }

        private void SetBusinessFunctions()
        {
            // The first tab is given -1, the same value the SubtabItem constructor sets, while the
            // networking tab gets 2.
            sbtTab0.BusinessFunctionId = -1;
            sbtTab1.BusinessFunctionId = 2;
        }

        private void SetLinkURL()
        {
            // Both links point to pages under /Computer.
            sbtTab0.LinkUrl = "/Computer/Information_General.aspx";
            sbtTab1.LinkUrl = "/Computer/Information_Networking.aspx";
        }

        private void SetText()
        {
            // The fixed id sbtLock lets client script find the lock flag, which is "true" or
            // "false".
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
