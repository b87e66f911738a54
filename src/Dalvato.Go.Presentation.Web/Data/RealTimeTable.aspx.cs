using System;
using System.Text;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Data
{
    /// <summary>
    /// The real time page
    /// </summary>
    internal partial class RealTimeTable : WebPage
    {
        protected override WebPageNavigationInfo GetNavigationInfo
        {
            get
            {
                var navigationInfo = new WebPageNavigationInfo
                {
                    Path = "/Data/RealTimeTable.aspx"
                };

                return navigationInfo;
            }
        }

        #region Events

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <inheritdoc/>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached again on every load, postbacks included, because event
            // wiring does not persist between requests.
            this.toolBar.ButtonClick += this.toolBar_ButtonClick;

            // Without active acquisition the page offers a restart, hides exploration and print,
            // and never starts the refresh timer.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Running)
            {
                this.GeneralMessage1.Text = this.Translate(DictionaryConstants.IT_IS_NECESSARY_TO_START_DATA_ACQUISITION_1);
                this.toolBar.RestartAcquisitionVisible = true;
                this.toolBar.GridExplorationVisible = false;
                this.toolBar.PrintVisible = false;
            }
            else
            {
                this.GeneralMessage1.Text = null;
                this.toolBar.RestartAcquisitionVisible = false;
                // The timer is set only while acquisition is enabled, so a stopped system does not
                // keep posting back.
                this.SetTimer();
            }

            // Register the unique instances of the dependency resources that are strictly needed
            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);

            this.SetLabels();
            this.SetImages();

            // The table is drawn only when the filter raises FilterChanged, not directly from
            // Page_Load.
            this.toolBarFilter.FilterChanged += RenderRealTimeTable;
        }

        private void RenderRealTimeTable()
        {
            // Guards against rendering when acquisition was stopped between the load check and the
            // filter event.
            if (!(TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running))
                return;

            // Get the current projection and if it is conceived for charting
            bool mustCollapseOnLoad;
            // mustCollapseOnLoad tells whether the current profile's projection should start with
            // its sections collapsed on the client.
            var projection = this.toolBarFilter.GetProjectionForCurrentProfile(out mustCollapseOnLoad);

            // Notify the client so that if it is necessary it will collapse the divs on load
            if (mustCollapseOnLoad)
            {
                // Sets a global flag for the client script; it is written only when collapsing is
                // required, otherwise the literal keeps its earlier content.
                this.litJsStartupParameters.TextUnsanitized =
                    "<script language=\"JavaScript\" type=\"text/JavaScript\"> $collapseOnLoad = true; </script>";
            }

            var settings = new LiteGridSettings
            {
                Columns = (int)GenericSettings.LiteGridNumberOfColumns,
                Projection = projection,
                ShowRealTimeValues = true,
                ShowSelectionCheckboxes = false
            };

            var sb = new StringBuilder();

            LiteGrid.RenderLiteTable(sb, settings, this.CultureInfo, false);

            this.RealTimeTableContent.TextUnsanitized = sb.ToString();
        }

        #endregion

        #region Protected Members

        #region Overrides of WebPage

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        #endregion

        #endregion

        #region Private Members

        /// <summary>
        /// Converts the refresh interval to whole milliseconds for the postback timer; for example
        /// a 30 second setting gives 30000. Int32 conversion limits this to about 24.8 days.
        /// </summary>
        private void SetTimer()
        {
            var refreshValue =
                    Convert.ToInt32(GenericSettings.WebRealTimeTableRefresh.Value.TotalMilliseconds);
            string scriptToRegister = WebHelper.PostBackWithTimer(refreshValue);
            RegisterStartupScript("Timer", scriptToRegister);
        }

        #region Overrides of WebPage

        // Set the title in the master page
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.REAL_TIME_TABLE));
        }

        #endregion

        #endregion

        #region Events

        private void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
#if PDF_REPORTS // 030's PDF reports are left out (QuestPDF is not to be had): see UC/ExportHelper
                case ToolbarButtonType.Print:
                    // When no profile is selected, the PDF falls back to the NonAlarm filtering
                    // profile.
                    IResourceProfile currentProfile = toolBarFilter.ProfileSelector.Profile ?? FilteringProfile.NonAlarm;
                    ExportHelper.RenderExportRealTimePdf(Response, CultureInfo, currentProfile, TheSupervisor.Instance.CurrentSite, fallBack: true);
                    break;
#endif
            }
        }

        #endregion

    }
}
