/*
 * Read-only summary of the site's networks, devices and resources in a three-level grid, rebuilt
 * from the provider on every request with view state off. A justSaved request value of true adds
 * the translated saved message. Column visibility and filter sections are set after binding, with
 * level 1 expanded and level 2 compressed.
 */
using System;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using NetworkFilterMaintenanceSection = Dalvato.Go.Presentation.Web.NetworkFilter.NetworkFilterMaintenanceSection;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_View : WebPage
    {
        protected override int BusinessFunctionId
        {
            get { return 3; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;

            // GetSite takes a plain false here, where the maintenance page passes a
            // NetworkGridSettings built from false and an empty filter list.
            var site = NetworkGridProvider.GetSite(CultureInfo, false, GridLevel.Three);
            NetworksGrid1.Networks = site.Networks;

            // Request looks the key up across query string, form, cookies and server variables.
            // The comparison with "true" is case-sensitive, so justSaved=true shows the message,
            // while justSaved=True or a missing value hides it.
            var justSaved = Request["justSaved"] as string;
            if (!String.IsNullOrEmpty(justSaved) && justSaved == Boolean.TrueString.ToLower())
            {
                this.GeneralMessage1.Text = this.Translate(1182);
                this.GeneralMessage1.Visible = true;
            }
            else
            {
                GeneralMessage1.Visible = false;
            }

            SetGridColumns();

            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = true;

            SetFilter();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        /// <summary>
        /// The title has three levels and no step.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.INTERFACES));
            PageTitle1.AddLevel(this.Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        void SetFilter()
        {
            NetworkFilter1.DevicesSection.Visible = true;
            // Fixed at column 3 here, while the maintenance page picks 4 or 5 by supervisor
            // status.
            NetworkFilter1.DevicesSection.ColumnDescriptionPosition1Based = 3;

            NetworkFilter1.ResourcesSection.Visible = true;

            NetworkFilter1.MaintenanceSection.Visible = true;
            // With view state off, the maintenance filter is set to ShowAll on every load.
            NetworkFilter1.MaintenanceSection.SelectedOption = NetworkFilterMaintenanceSection.FilterMaintenanceOption.ShowAll;

            NetworkFilter1.VisualHelpersSection.Visible = true;
            NetworkFilter1.VisualHelpersSection.ShowTableHeadersChecked = true;
            NetworkFilter1.VisualHelpersSection.ShowTableLegendChecked = false;
            NetworkFilter1.VisualHelpersSection.ShowNetworksElementLegend = true;
            NetworkFilter1.VisualHelpersSection.ShowElementStatusLegend = true;
        }

        /// <summary>
        /// Level 3 shows the alarm delay, the low and high user-defined alarm thresholds and the
        /// Level3PhysicalShortName_showsResourceCode column, none of which the maintenance page
        /// turns on.
        /// </summary>
        void SetGridColumns()
        {
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;

            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdLow.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3UserDefinedAlarmThresholdHigh.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3PhysicalShortName_showsResourceCode.ToString()].Visible = true;
        }
    }
}
