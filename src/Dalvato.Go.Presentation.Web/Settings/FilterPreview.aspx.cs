/*
 * Shows a network grid limited to the resources selected by an alarm category or a scheduled
 * action named in the query string. Page_Load builds the filter, loads site data three levels deep
 * with empty items hidden, and binds it to the grid. It then turns on the wanted columns and, for
 * scheduled actions, limits the grid to levels one and two. OnInit hides the master page menu
 * before base initialisation runs.
 */
#region

using System;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Supervisor.Collections;

using Content = System.Web.UI.WebControls.Content;

#endregion

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class FilterPreview : WebPage
    {
        #region Constants

        private const string QueryFilterOnAlarmCategoryId = "categoryID";
        private const string QueryFilterOnScheduledActionId = "scheduledActionID";

        #endregion Constants

        #region Members

        protected Content Content1;
        protected Content Content3;
        protected NetworkGridControl NetworksGrid1;
        protected Content Content5;
        protected PageTitle PageTitle1;
        #endregion Members

        protected internal override void OnInit(EventArgs e)
        {
            ((WorkingArea)Master).MenuVisible(false);
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            EnableViewState = false;
            // The alarm category is tried first, so it wins when both parameters resolve.
            // ResourceFilter.Zero is used only when neither source yields a filter.
            ResourceFilter filter = GetAlarmCategoryFilter()
                                    ?? GetScheduledActionFilter()
                                    ?? ResourceFilter.Zero;

            var settings = new NetworkGridSettings(false, filter)
            {
                HideEmptyItems = true
            };

            var data = NetworkGridProvider.GetSite(CultureInfo, settings, GridLevel.Three);
            NetworksGrid1.Networks = data.Networks;

            // This tests only that the parameter is present and non-empty, not that it parsed. For
            // example, with categoryID=5 (an existing category) and scheduledActionID=7, the
            // category filter is applied but level three is still hidden.
            bool hideResources = !string.IsNullOrEmpty(Request.QueryString[QueryFilterOnScheduledActionId]); //we show the resources only for alarmcategories
            SetGridColumns(hideResources);

            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.Level2Compressed = false;
            NetworksGrid1.HideOfflineResources = true;
            // Without this, level three would still be shown even though SetGridColumns made none
            // of its columns visible.
            if (hideResources) NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
        }

        #region Protected methods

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

        private ResourceFilter GetAlarmCategoryFilter()
        {
            // A missing parameter is replaced with an empty string so the parse step always gets a
            // string. A value that does not parse, or an unknown category, returns null so
            // Page_Load falls through to the next source.
            string id = Request.QueryString[QueryFilterOnAlarmCategoryId] ?? string.Empty;
            int? categoryId = id.TryParse<int>(CultureInfo.InvariantCulture);
            if (categoryId == null) return null;

            AlarmCategory category = TheSupervisor.Instance.AlarmCategories.GetByPersistenceId(categoryId.Value);
            return category != null ? TheSupervisor.Instance.AlarmCategories.GetFilter(category) : null;
        }

        private ResourceFilter GetScheduledActionFilter()
        {
            string guid = Request.QueryString[QueryFilterOnScheduledActionId] ?? string.Empty;
            int? actionId = guid.TryParse<int>(CultureInfo.InvariantCulture);
            if (actionId == null) return null;

            // Only the first configured action with a matching Id is used. When no action matches,
            // null is returned so the caller falls back to ResourceFilter.Zero.
            ScheduledAction scheduledAction =
                Dalvato.Go.Supervisor.ScheduledActions.Configuration.Actions.FirstOrDefault(a => a.Id == actionId.Value);
            if (scheduledAction == null) return null;

            // The action is projected onto the current site, and that projection is what becomes
            // the filter for the grid.
            SiteProjection projection = scheduledAction.Project(TheSupervisor.Instance.CurrentSite);
            return projection.ToResourceFilter();
        }

        /// <summary>
        /// Only sets listed columns to visible and never hides any. Level three columns are left
        /// untouched when hideResources is true.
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

            if (!hideResources)
            {
                NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
                NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3LogicalShortName.ToString()].Visible = true;
                NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3AlarmDelay.ToString()].Visible = true;
                NetworksGrid1.Level3.ColumnsDictionary[ColumnType.Level3CalculatedName.ToString()].Visible = true;
            }
        }
    }
}
