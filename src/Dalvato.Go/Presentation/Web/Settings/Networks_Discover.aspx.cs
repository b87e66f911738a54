/*
 * First step of the network discovery wizard, and it stays on screen only while acquisition is
 * running. It loads the physical network data. When acquisition runs, it shows a warning, hides
 * the master filter area and the Next button, and offers the edit-while-running command. When
 * acquisition is stopped, it moves straight on to the next step's page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Trace;
using Dalvato.Go.Presentation.Web.UC.Interface;
using Dalvato.Go.Presentation.Web.Helpers;
using System.Web.UI.HtmlControls;
using RestSharp;
using System.Xml.Serialization;
using UiStrings = Dalvato.Go.Presentation.Web.Constants.UiStrings;
using System.Web;
using Dalvato.Go.Presentation.Web.Constants;
using Dalvato.Go.Presentation.Common;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Discover : WebPage
    {
        protected override int BusinessFunctionId { get { return 3; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // View state is switched off for the page before it is saved, so nothing set on
            // controls here is carried into postbacks.
            this.EnableViewState = false;
            var dtoPhysicalNetwork = base.Get<Dto<PhysicalNetworkDto>>("settings-interfaces/network-discovery").Data;
            // Attached on every request, before postback events are raised, so a Next click
            // reaches the handler.
            this.ToolBar1.ButtonClick += this.PageToolbar1_ButtonClick;

            if (SupervisorStatusHelper.IsAcquisitionRunning(dtoPhysicalNetwork))
            {
                /** Supervisor in Run **/
                this.GeneralMessage1.Text = base.Translate(MonitoringTexts.TEXT_431);
                Control wkaToolbarArea = Master.FindControl(name: "WkaToolbarArea");
                Control wkaFilterArea = Master.FindControl(name: "WkaFilterArea");
                if (wkaFilterArea != null)
                {
                    wkaFilterArea.Visible = false;
                }

                this.ToolBar1.NextVisible = false;
                this.ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }
            else
            {
                /** Supervisor in Stop **/
                this.GeneralMessage1.Text = this.Translate(MonitoringTexts.TEXT_1210);
                this.ToolBar1.Visible = true;
                // Response.Redirect with only a URL ends the response, so the message and toolbar
                // settings just above are never rendered and the rest of Page_Load does not run.
                Response.Redirect("/Settings/Networks_Discover_01.aspx");
            }

            PopupStartStop.IncludeModalPopupCss(this.modalPopupCSSLink, this);
        }

        private void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.Next)
            {
                // Same target as the redirect taken when acquisition is stopped.
                Response.Redirect("/Settings/Networks_Discover_01.aspx");
            }
        }

        #region Setting Controls

        protected override void SetLabels()
        {
        }
        protected override void SetImages()
        {
        }
        #endregion

        protected override void SetTitle()
        {
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.SETTINGS));
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.INTERFACES));
            // Discover and Step are looked up directly by culture code rather than through
            // Translate.
            this.PageTitle1.AddLevel(DictionaryConstants.Discover[this.CultureCode]);
            this.PageTitle1.AddStep(DictionaryConstants.Step[this.CultureCode] + " 1");
        }
    }
}
