/*
 * Shows the progress of a running discovery scan as wizard step 2, and reloads itself every ten
 * seconds. On each load it sends the user to the start page while data acquisition runs. Once the
 * session flag ScanInProgress is missing or false it sends the user to Networks_Discover_02.
 * Otherwise it shows an in-progress message, a progress report and, when the last discoverer's
 * range includes the supervisor address, a note that this address is reserved and won't be
 * scanned.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;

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

        protected override int BusinessFunctionId
        {
            get { return (int)BusinessFunction.MSettingsMStatusTabFSettingsMDiscoverOfNetworkFMonitorFunction; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;

            // Refresh page after 10 sec. to track progress
            var refreshMessage = new HtmlMeta {
                HttpEquiv = "refresh",
                Content = "10"
            };
            // The refresh tag makes the browser reload this page, and each reload checks the scan
            // flag again.
            Header.Controls.Add(refreshMessage);

            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            { 
                // Discovery cannot be executed if we are monitoring
                Response.Redirect("/Settings/Networks_Discover.aspx");
            }
            
            // A missing flag counts as false, so a session with no scan goes straight to the
            // results step instead of polling forever.
            if (!(Session["ScanInProgress"] as bool? ?? false))
            {
                Response.Redirect("/Settings/Networks_Discover_02.aspx");
            }

            if (TheSupervisor.Instance.LastDiscoverer.IncludesSupervisorAddress)
            {
                GeneralMessage2.Text = string.Format(DictionaryConstants.ADDRESS_X_IS_RESERVED_FOR_Y_AND_WONT_BE_SCANNED[CultureInfo], DeviceId.SupervisorId, "TelevisGo");
                GeneralMessage2.Visible = true;
                GeneralMessage2.Type = GeneralMessageType.Info;
            }
            else
            {
                GeneralMessage2.Visible = false;
            }

            GeneralMessage1.Text = DictionaryConstants.DISCOVERING_INTERFACES[CultureInfo];
            GeneralMessage1.Type = GeneralMessageType.InProgress;
            // The progress report is HTML that is written without escaping.
            literalReport.TextUnsanitized = DiscoveryFeedbackHelper.GetProgress(CultureInfo, 3);
            literalReport.Visible = true;

            TheSupervisor.Instance.LastDiscoverer.TraceProgress();
        }

        protected override void SetImages()
        {
            
        }

        protected override void SetLabels()
        {
            
           
        }  

        /// <summary>
        /// Same breadcrumb as step 1, but marked as step 2.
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
