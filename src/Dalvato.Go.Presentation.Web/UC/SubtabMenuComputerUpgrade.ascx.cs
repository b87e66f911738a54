/*
 * Builds the computer-upgrade sub-tab menu. On load it gives each of four SubtabItem tabs a
 * translated label, a target page and a business function id, hides the algorithms tab when that
 * feature is not enabled, and writes a hidden lock flag.
 */
#region

using Dalvato.Go.Constants;

#endregion

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuComputerUpgrade : WebUserControl
    {
        #region Properties

        /// <summary>
        /// SetText writes this into the hidden sbtLock input as "true" or "false".
        /// </summary>
        public bool IsLocked { get; set; }

        #endregion Properties

        // ReSharper disable InconsistentNaming
        protected void Page_Load(object sender, System.EventArgs e)
            // ReSharper restore InconsistentNaming
        {
            // A parent's Load runs before its child controls' Load, so each tab already has its
            // label, link and id when its own Page_Load builds its markup and reads LinkUrl.
            SetLabels();
            SetLinkURL();
            SetBusinessFunctions();
            SetText();

            // The algorithms tab is shown only when the license enables it. The item skips
            // rendering when it is hidden.
            sbtTab2.Visible = Supervisor.TheSupervisor.Instance.Lean.AlgorithmManager.IsEnabled;
        }

        private void SetBusinessFunctions()
        {
            // All upgrade tabs are checked against business function 6.
            sbtTab0.BusinessFunctionId = 6;
            sbtTab1.BusinessFunctionId = 6;
            sbtTab2.BusinessFunctionId = 6;
            sbtTab3.BusinessFunctionId = 6;
        }

        #region Interface Implementation

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.TELEVISGO);
            sbtTab1.LblTag = Translate(DictionaryConstants.PLANT_NAME);
            sbtTab2.LblTag = Translate(DictionaryConstants.ALGORITHMS_DRIVERS);
            sbtTab3.LblTag = Translate(DictionaryConstants.DEVICE_DRIVERS);
        }

        #endregion //Interface Implementation

        #region Define link

        private void SetLinkURL()
        {
            // Each setter stores the URL in that tab's view state. The tab's registration check
            // runs only when LinkUrl is read.
            sbtTab0.LinkUrl = "/Computer/ComputerUpgrade.aspx";
            sbtTab1.LinkUrl = "/Computer/ComputerUpgrade_Plant.aspx";
            sbtTab2.LinkUrl = "/Computer/ComputerUpgrade_Algorithms.aspx";
            sbtTab3.LinkUrl = "/Computer/ComputerUpgrade_Drivers.aspx";
        }

        #endregion Define link

        #region Set Text

        private void SetText()
        {
            // The markup is fixed and written unsanitized. Only the value, and the title on the
            // locked form, depend on IsLocked.
            sbtLock.TextUnsanitized = IsLocked
                ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />"
                : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }

        #endregion Set Text
    }
}
