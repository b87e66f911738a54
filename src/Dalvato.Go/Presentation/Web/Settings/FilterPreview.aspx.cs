/*
 * Previews the network grid matched by an alarm-category or scheduled-action filter taken from the
 * query string. Page_Load parses both ids, fetches grid data for one of them and hands the
 * networks to NetworksGrid1. SetGridColumns then switches on a fixed set of columns per level.
 * When the scheduled-action key is present, the grid is limited to the first two levels and the
 * level-three columns are left as they are.
 */
namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using Backend.Shared.Dto;
    using Backend.Shared.Dto.NetworkGrid;
    using Presentation.Web.NetworkGrid;
    using Presentation.Web.UC;
    using Constants;

    public partial class FilterPreview : WebPage
    {
        /// <summary>
        /// Query-string keys read by the two Get...Filter methods; the scheduled-action key also
        /// drives the hide-resources check.
        /// </summary>
        private const string QueryFilterOnAlarmCategoryId = "categoryID";
        private const string QueryFilterOnScheduledActionId = "scheduledActionID";

        #region WebPage implementation

        public override string RouteId => "no-route";

        protected override void OnInit(EventArgs e)
        {
            Master.FindControl("ReactAppLegacy").Visible = false;
            base.OnInit(e);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;


            var alarmCategoryFilter = GetAlarmCategoryFilter();
            var scheduledActionFilter = GetScheduledActionFilter();

            Dto<NetworkGridSiteDto> data = null;

            // A positive category id takes precedence. Otherwise the scheduled-action endpoint is
            // called even when its id is 0, for example when neither key is in the query string.
            if (alarmCategoryFilter > 0)
            {
                data = Get<Dto<NetworkGridSiteDto>>("settings-alarms", "filter-preview", "alarm-category", alarmCategoryFilter.ToString()).Data;
            }
            else
            {
                data = Get<Dto<NetworkGridSiteDto>>("settings-alarms", "filter-preview", "scheduled-action", scheduledActionFilter.ToString()).Data;
            }

            NetworksGrid1.Networks = data.Result.Networks;

            // This tests whether the key is present, not the parsed id. So ?scheduledActionID=7
            // fetches by scheduled action and hides resources, while
            // ?categoryID=3&scheduledActionID=7 fetches by category yet still hides them.
            var hideResources = !string.IsNullOrEmpty(Request.QueryString[QueryFilterOnScheduledActionId]);
            SetGridColumns(hideResources);
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = false;
            NetworksGrid1.HideOfflineResources = true;

            if (hideResources)
            {
                NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            }
        }

        private int GetAlarmCategoryFilter()
        {
            // A missing or non-numeric value leaves filter at 0, which Page_Load treats as no
            // category filter.
            int.TryParse(Request.QueryString[FilterPreview.QueryFilterOnAlarmCategoryId] ?? string.Empty, out var filter);
            return filter;
        }

        private int GetScheduledActionFilter()
        {
            int.TryParse(Request.QueryString[FilterPreview.QueryFilterOnScheduledActionId] ?? string.Empty, out var filter);
            return filter;
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.FILTER_PREVIEW));
        }

        #endregion

        #region Private

        /// <summary>
        /// Columns are looked up by their ColumnType name and are only ever switched on here.
        /// Levels 1 and 2 get five columns each; the four level-3 columns are enabled only when
        /// resources are shown.
        /// </summary>
        private void SetGridColumns(bool hideResources)
        {
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1License.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2PhysicalShortName_aka_model.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = true;

            if (hideResources) return;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalShortName.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
            NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
        }

        #endregion
    }
}
