/*
 * Loads the real-time data page: each load posts an empty request to the "data"/"real-time"
 * endpoint and keeps the response in _dto. It hands that response to both toolbars and shows or
 * hides toolbar buttons depending on whether acquisition is running. When acquisition runs, it
 * registers a timed postback script. A filter change re-posts with the chosen profile and renders
 * the grid HTML. A Print click streams a PDF export straight into the HTTP response.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Common;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common.Helpers;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Frontend.Web.ApiClient;
using WebUserControl = Dalvato.Go.Presentation.Web.UC.WebUserControl;

namespace Dalvato.Go.Presentation.Web.Data
{
    public partial class RealTimeTable : WebPage
    { 
        /// <summary>
        /// Shared between handlers: replaced by the filter handler, then read by
        /// RenderRealTimeTable and SetTimer, so each sees the latest response.
        /// </summary>
        protected Backend.Shared.Dto.Dto<DataRealTimeDto> _dto;
        protected override WebPageNavigationInfo GetNavigationInfo => 
          new WebPageNavigationInfo { Path = "/Data/RealTimeTable.aspx" };

        protected void Page_Load(object sender, EventArgs e)
        {
            var request = new DataRealTimeDtoRequest();
            // The first request names no profile and asks for no projection; it only supplies
            // status and settings, and the grid is not rendered from it.
            _dto = Post<DataRealTimeDtoRequest, DataRealTimeDto>(request, "data", "real-time").Data;
            
            toolBarFilter.SetDto(_dto);
            toolBar.SetDto(_dto);
            // Page objects are rebuilt per request, so the handler is wired again on every load,
            // postbacks included.
            toolBar.ButtonClick += toolBar_ButtonClick;
            
            // Show / Hide "Start Run" button
            if (!SupervisorStatusHelper.IsAcquisitionRunning(_dto))
            {
                // Without running acquisition only the restart button stays useful, so grid
                // exploration and printing are hidden.
                GeneralMessage1.Text = Translate(432);
                toolBar.RestartAcquisitionVisible = true;
                toolBar.GridExplorationVisible = false;
                toolBar.PrintVisible = false;
            }
            else
            {
                GeneralMessage1.Text = null;
                // The restart button is hidden and a refresh timer is armed only while acquisition
                // runs.
                toolBar.RestartAcquisitionVisible = false;

                // Set timer
                SetTimer();

            }
            
            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);
            
            SetLabels();
            SetImages();


            // after setting the other objects, since the event handler uses them

            toolBarFilter.FilterChanged += () =>
            {
                // Carries the profile chosen in the filter and asks the server for a projection in
                // real-time mode.
                var filterRequest = new DataRealTimeDtoRequest
                {
                    ProfileKeyRequested = toolBarFilter.ProfileSelectedKey,
                    ProjectionRequested = true,
                    IsRealTime = true,
                };

                _dto = Post<DataRealTimeDtoRequest, DataRealTimeDto>(filterRequest, "data", "real-time").Data;
                
                // A null response skips rendering, leaving the literal empty.
                if (_dto != null)
                    RenderRealTimeTable(_dto.Data.DefaultProfileWasUsedForProjection, _dto.Data.Projection);
            };
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.DATA));
            PageTitle1.AddLevel(Translate(DictionaryConstants.REAL_TIME_TABLE));
        }

        private void RenderRealTimeTable(bool isDefaultProfileProjection, SiteProjectionDto calculatedProjection)
        {
            // Render grid only when SERVER is running
            if (!SupervisorStatusHelper.IsAcquisitionRunning(_dto)) return;
            
            // When the server fell back to the default profile, a script setting the global
            // $collapseOnLoad flag to true is emitted.
            if (isDefaultProfileProjection)
            {
                // PassThrough makes the literal emit the script tag as raw markup instead of
                // encoding it.
                litJsStartupParameters.Mode = LiteralMode.PassThrough;
                litJsStartupParameters.Text = "<script language=\"JavaScript\" type=\"text/JavaScript\"> $collapseOnLoad = true; </script>";
            }

            // The column count comes from server settings; real-time values are shown and
            // selection checkboxes are off.
            var settings = new LiteGridSettings
            {
                // General settings
                Columns = _dto.GenericSettings.LiteGridNumberOfColumns,

                Projection = calculatedProjection,
                DeviceResourceCategoryStatus = _dto.Data.DeviceResourcesCategoryStatus,
                ShowRealTimeValues = true,
                ShowSelectionCheckboxes = false
            };

            var strBuilder = new StringBuilder();
            // The grid markup is built with the page's culture and assigned unencoded to the
            // content literal.
            LiteGrid.RenderLiteTable(strBuilder, settings, CultureInfo);

            RealTimeTableContent.Text = strBuilder.ToString();

        }

        private void SetTimer()
        {
            // Builds a script from the server's refresh interval in milliseconds that posts the
            // page back after that delay.
            string javascript = WebHelper.PostBackWithTimer(_dto.GenericSettings.WebRealTimeTableRefreshTotalMilliseconds);
            RegisterStartupScript("Timer", javascript );
        }

        private void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            // Only Print is handled; other button types fall through and do nothing.
            if (ea.ToolbarButtonType == ToolbarButtonType.Print)
            {
                var request = new DataRealTimeDtoRequest
                {
                    ProfileKeyRequested = toolBarFilter.ProfileSelectedKey,
                    ProjectionRequested = true,
                    IsRealTime = true,
                };

                var rawResponse = RawRequest("data", "real-time", true, request, "export-pdf");

                // Custom headers from the server response are copied before the body bytes.
                Response.CopyCustomHeader(rawResponse);
                
                Response.BinaryWrite(rawResponse.RawBytes);
                // Ends the response so no page markup is appended after the PDF bytes.
                Response.End();
            }
        }
    }
}
