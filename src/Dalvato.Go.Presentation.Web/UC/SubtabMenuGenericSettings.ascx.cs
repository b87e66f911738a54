/*
 * Renders the sub-tab bar for the generic settings pages: system, TWin, alarms, media and others.
 * Page_Load sets labels, link targets and business function ids, then writes a hidden input
 * carrying IsLocked. The tab index ties each label in SetLabels to the page of the same index in
 * SetLinkUrl, so reordering one list without the other mislabels the tabs.
 */
using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class SubtabMenuGenericSettings : WebUserControl
    {
        /// <summary>
        /// Used only by SetText during Page_Load; a value set after loading has no effect on the
        /// output.
        /// </summary>
        public bool IsLocked { get; set; }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            SetLinkUrl();
            SetBusinessFunctions();
            SetText();
        }

        private void SetBusinessFunctions()
        {
            // All five generic settings tabs use the same Settings business function (6, as the pages behind them).
            sbtTab0.BusinessFunctionId = 6;
            sbtTab1.BusinessFunctionId = 6;
            sbtTab2.BusinessFunctionId = 6;
            sbtTab3.BusinessFunctionId = 6;
            sbtTab4.BusinessFunctionId = 6;
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// Labels are translated through the control's Translate helper; sbtTab0 through sbtTab4
        /// must stay in the same order as the URLs in SetLinkUrl.
        /// </summary>
        protected override void SetLabels()
        {
            sbtTab0.LblTag = Translate(DictionaryConstants.SYSTEM);
            sbtTab1.LblTag = Translate(DictionaryConstants.TELEVIS_TWIN);
            sbtTab2.LblTag = Translate(DictionaryConstants.ALARMS);
            sbtTab3.LblTag = Translate(DictionaryConstants.MEDIA);
            sbtTab4.LblTag = Translate(DictionaryConstants.OTHERS);
        }

        private void SetLinkUrl()
        {
            sbtTab0.LinkUrl = "/Settings/Generic_System.aspx";
            sbtTab1.LinkUrl = "/Settings/Generic_TWin.aspx";
            sbtTab2.LinkUrl = "/Settings/Generic_Alarms.aspx";
            sbtTab3.LinkUrl = "/Settings/Generic_Media.aspx";
            sbtTab4.LinkUrl = "/Settings/Generic_Other.aspx";
        }

        private void SetText()
        {
            //Show the lock only if the Menu is in Readonly mode
            sbtLock.TextUnsanitized = IsLocked ? "<input id=\"sbtLock\" type=\"hidden\" value=\"true\" title=\"TO TRANSLATE\" />" : "<input id=\"sbtLock\" type=\"hidden\" value=\"false\" />";
        }
    }
}
