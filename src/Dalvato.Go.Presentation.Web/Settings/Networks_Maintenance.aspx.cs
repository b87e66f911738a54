/*
 * Shows the current site's networks, devices and resources in a three-level grid and lets the user
 * save device changes unless data acquisition is running. Page_Load rebuilds the grid from the
 * provider on every request with view state off, and hides the toolbar while acquisition runs. A
 * save reads the posted grid against the networks just loaded, stores them, logs the action,
 * reloads the grid from the stored data and shows a translated message. Cancel redirects to the
 * page itself, which drops any unsaved edits.
 */
using System;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Maintenance : WebPage
    {
        protected override int BusinessFunctionId
        {
            get { return 3; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // With view state off, nothing of the grid is carried between requests.
            // LoadNetworksGrid runs in both branches so the grid is rebuilt before postback events
            // read it.
            EnableViewState = false;

            ToolBar1.ButtonClick += new ButtonClickEventHandler(PageToolbar1_ButtonClick);

            // not really sure why, but we haven't to click on the edit button when acquisition is running!
            var dataAcquisitionRunning = TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running;
            // While acquisition runs the whole toolbar is hidden. Its editing and selection
            // commands are switched off only when the master page has a WkaToolbarArea control.
            if (dataAcquisitionRunning)
            {
                // REMARK: We could use also disabled mode instead of invisible, but
                // it would be less clear, because this will be the only enabled
                // gui together with the top button.
                ToolBar1.Visible = false;
                var wkaToolbarArea = Master.FindControl("WkaToolbarArea");
                if (wkaToolbarArea != null)
                {
                    ToolBar1.GridEditingVisible = false;
                    ToolBar1.SelectionCommandsVisible = false;
                }

                var wkaFilterArea = Master.FindControl("WkaFilterArea");
                if (wkaFilterArea != null)
                {
                }

                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
                LoadNetworksGrid();
            }
            else
            {
                // In editing mode the message is hidden, the toolbar is shown and its grid cancel
                // button is forced hidden.
                GeneralMessage1.Visible = false;
                ToolBar1.Visible = true;
                ToolBar1.GridEditingForceHideGridCancelButton = true;
                LoadNetworksGrid();
            }

            PopupStartStop.IncludeModalPopupCss(modalPopupCSSLink, this);

            SetFilter();
        }

        /// <summary>
        /// Loads the site with an empty filter list down to level three and sets column visibility
        /// for all three levels. It is called from Page_Load and again after a save, so the grid
        /// shows the stored state.
        /// </summary>
        void LoadNetworksGrid()
        {
            var filters = new ConfigurationFilter[] { };
            var settings = new NetworkGridSettings(false, filters);
            var site = NetworkGridProvider.GetSite(CultureInfo, settings, GridLevel.Three);

            NetworksGrid1.Networks = site.Networks;

            this.NetworksGrid1.Level1Compressed = false;
            this.NetworksGrid1.Level2Compressed = true;

            NetworksGrid1.DisableDevicesInNoLink = false;
            NetworksGrid1.DisableDevicesWithoutCommands = false;
            NetworksGrid1.DisableDevicesWithoutParameters = false;

            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            // The selection columns at levels 2 and 3 depend on supervisor status through
            // GetValueIfRunning with false and true. SetFilter picks the device description
            // position with the same helper.
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = SupervisorStatusHelper.GetValueIfRunning(false, true);

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalShortName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
        }

        void PageToolbar1_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            switch (ea.ToolbarButtonType)
            {
                case ToolbarButtonType.GridSave:
                    // A save during acquisition is refused by redirecting to this page. The
                    // one-argument Redirect ends the request, so the save below does not run.
                    if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
                    {
                        Response.Redirect("/Settings/Networks_Maintenance.aspx");
                    }

                    var networkDtoList = this.NetworksGrid1.Networks;
                    // These are the networks Page_Load just loaded from the provider, so posted
                    // values are matched against current data rather than anything kept from the
                    // earlier request.
                    var postedSite = NetworkGridControl.LoadPostedItems(Request, networkDtoList, 3);

                    // Only device placement is saved here; Maintenance tells the provider
                    // that logical data is untouched.
                    NetworkGridProvider.SaveSite(postedSite, LogicalDataChange.Maintenance_obsolete);

                    // No automatic profiles to re-create: the lean hierarchy keeps none (its conversion turns
                    // historical profiles into device tags and drops the automatic ones).

                    var webUser = Session["WebUser"] as Dalvato.Go.Business.Users.User;
                    UserAction.Instance.Trace(webUser, UserActivityLoggingType.OosDevicesManagementsSave, UserActivityLoggingMessages.DevicesOutOfConfigurationModifyAndSave);

                    // Reloads after saving so the grid reflects the stored site instead of the
                    // posted values, then shows the translated message.
                    LoadNetworksGrid();
                    this.GeneralMessage1.Text = this.Translate(1182);
                    break;

                case ToolbarButtonType.GridCancel:
                    // Redirecting to the same page drops the posted edits and loads the stored
                    // site anew.
                    Response.Redirect("/Settings/Networks_Maintenance.aspx");
                    break;
            }
        }

        protected void SetFilter()
        {
            NetworkFilter1.MaintenanceSection.Visible = true;
            NetworkFilter1.DevicesSection.Visible = true;

            // Chosen with the same helper and argument order as the CommandSelect columns. The
            // case that hides the selection column gives position 4, and the case that shows it
            // gives 5, one column further right.
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = SupervisorStatusHelper.GetValueIfRunning(4, 5);

            NetworkFilter1.ResourcesSection.Visible = true;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;

        }

        protected override void SetLabels()
        {
        }

        protected override void SetImages()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(Translate(DictionaryConstants.OUT_OF_NETWORK));
        }
    }
}
