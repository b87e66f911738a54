/*
 * Polls network scan progress as step 2 of the discovery wizard. A refresh meta tag reloads the
 * page every 10 seconds, and each load fetches scan progress from the settings-interfaces service.
 * Running acquisition sends the user to the discovery start page, and a finished scan moves on to
 * the results page. While the scan runs, the page shows the scan's extra message and a progress
 * report.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Constants;
using Dalvato.Go.Backend.Shared.Dto.AuxiliaryTablesDto;
using Dalvato.Go.Backend.Shared.Dto.DevicesDto;
using Dalvato.Go.Backend.Shared.Security.RequestComposition;
using Dalvato.Go.Backend.Shared.ServiceClient;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Networks_Discover_011 : WebPage
    {
        protected Content Content3;
        protected GeneralMessage GeneralMessage1;
        protected GeneralMessage GeneralMessage2;
        protected Literal literalReport;
        protected Content Content5;
        protected PageTitle PageTitle1;

        protected override int BusinessFunctionId => (int) BusinessFunctionIds.SettingsInterface;

        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;

            // The browser reloads the page after 10 seconds, and each reload repeats the checks
            // below.
            HtmlMeta poll = new HtmlMeta()
                            {
                                HttpEquiv = "refresh",
                                Content = "10"
                            };
            Header.Controls.Add(poll);

            Dto<NetworkDiscoveryScanProgressDto> scanProgress = Get<Dto<NetworkDiscoveryScanProgressDto>>("settings-interfaces", "network-discovery", "scan-progress").Data;


            // Response.Redirect ends the response by default, so the later checks do not run after
            // it.
            if (SupervisorStatusHelper.IsAcquisitionRunning(scanProgress))
            {
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }

            // Once the scan stops, the next poll moves to the step-3 results page.
            if (scanProgress.Data.IsNetworkScanInProgress == false)
            {
                Response.Redirect("/Settings/Networks_Discover_02.aspx");
            }


            if (scanProgress.Data.IsNetworkScanInProgress)
            {
                GeneralMessage2.Text = scanProgress.Data.ScanProgressAdditionalMessage;
                GeneralMessage2.Visible = true;
                GeneralMessage2.Type = GeneralMessageType.Info;
            }
            else
            {
                GeneralMessage2.Visible = false;
            }


            // The in-progress message is looked up for the request's culture and styled as in
            // progress.
            GeneralMessage1.Text = DictionaryConstants.DISCOVERING_INTERFACES[CultureInfo];
            GeneralMessage1.Type = GeneralMessageType.InProgress;
            // Builds the report from the fetched progress for the current culture, passing 3 to
            // the helper.
            literalReport.Text = DiscoveryFeedbackHelper.GetProgress(scanProgress.Data, CultureInfo, 3);
            literalReport.Visible = true;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        /// <summary>
        /// Uses the same title path as the other steps, marked as step 2.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(DictionaryConstants.Discover[CultureCode]);
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 2");
        }
    }
}
