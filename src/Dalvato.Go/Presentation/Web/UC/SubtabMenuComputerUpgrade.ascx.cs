/*
 * Sub-tab menu with four tabs for the computer upgrade pages. Page_Load gives them translated
 * labels, fixed links and business function id 6, and then writes the hidden lock input.
 * ShowAlgorithmTab lets the host hide or show the third tab, the algorithms page.
 */
using System;
using System.Web.UI.WebControls;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class SubtabMenuComputerUpgrade : WebUserControl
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

        /// <summary>
        /// Hiding works whenever it happens before render, because an invisible control is not
        /// rendered. Showing the tab again after its Page_Load ran while hidden leaves it with
        /// empty markup, since SubtabItem builds its HTML only when it is visible.
        /// </summary>
        public void ShowAlgorithmTab(bool isVisible)
        {
            sbtTab2.Visible = isVisible;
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
            // The links all sit under /Computer and are kept in each tab's view state.
            sbtTab0.LinkUrl = "/Computer/ComputerUpgrade.aspx";
            sbtTab1.LinkUrl = "/Computer/ComputerUpgrade_Plant.aspx";
            sbtTab2.LinkUrl = "/Computer/ComputerUpgrade_Algorithms.aspx";
            sbtTab3.LinkUrl = "/Computer/ComputerUpgrade_Drivers.aspx";
        }

        private void SetBusinessFunctions()
        {
            // All four tabs share id 6, the same id the generic settings menu uses.
            sbtTab0.BusinessFunctionId = 6;
            sbtTab1.BusinessFunctionId = 6;
            sbtTab2.BusinessFunctionId = 6;
            sbtTab3.BusinessFunctionId = 6;
        }

        private void SetText()
        {
            // Writes the lock flag as a hidden input with the fixed id sbtLock.
            sbtLock.Text = this.IsLocked == true ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        protected override void SetLabels()
        {
            // Each tab gets its label from a named dictionary constant, and SubtabItem wraps it in
            // a span.
            sbtTab0.LblTag = Translate(DictionaryConstants.TELEVISGO);
            sbtTab1.LblTag = Translate(DictionaryConstants.PLANT_NAME);
            sbtTab2.LblTag = Translate(DictionaryConstants.ALGORITHMS_DRIVERS);
            sbtTab3.LblTag = Translate(DictionaryConstants.DEVICE_DRIVERS);
        }

        protected override void SetImages()
        {
        }
    }
}
