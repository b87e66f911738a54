/*
 * Backs a toolbar user control with two drop-down lists: a resource profile and a number of grid
 * columns. Every request sets the labels, refills the column list and rebuilds the profile
 * selector. A first request restores the profile from a cookie, while a postback writes the posted
 * profile back to that cookie. The handlers are then attached and FilterChanged is raised. Host
 * pages call GetProjectionForCurrentProfile to get the current site narrowed to the chosen profile
 * and to online devices and resources.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Presentation.Web.Constants;
using Dalvato.Go.Presentation.Web.Data;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Trace;
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class ToolBarFilter : WebUserControl
    {
        private HybridProfilesSelectorHelper _profilesSelector;
        public event Action FilterChanged;

        /// <summary>
        /// Raises FilterChanged only when a subscriber is attached, so an event with no listeners
        /// does not fail on a null delegate.
        /// </summary>
        private void notifyFilterChanged()
        {
            if (FilterChanged != null)
                FilterChanged();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SetLabels();
            LiteGrid.PopulateNumberOfColumnsList(CultureInfo, ddlColumnsCount);
            // The selector is rebuilt on each request, so ProfileSelector and
            // GetProjectionForCurrentProfile rely on Page_Load having run first.
            _profilesSelector = new HybridProfilesSelectorHelper(dropDownListProfiles, CultureInfo, true);
            if (!IsPostBack)
            {
                LiteGrid.SelectNumberOfColumns(ddlColumnsCount);
                RestoreFromCookie();
            }
            else
            {
                // On a postback, the posted profile selection is saved so that it survives to
                // later first-time visits.
                SetCookie();
            }
            dropDownListProfiles.SelectedIndexChanged += dropDownListProfiles_SelectedIndexChanged;
            ddlColumnsCount.SelectedIndexChanged += ddlColumnsCount_SelectedIndexChanged;
            // FilterChanged fires on every load, and fires again if a drop-down change event is
            // raised later in the same request.
            notifyFilterChanged();
        }

        protected void ddlColumnsCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen column count is stored through LiteGrid before listeners are told, so
            // they read the new value.
            LiteGrid.SetNumberOfColumns(ddlColumnsCount);
            notifyFilterChanged();
        }

        void dropDownListProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            notifyFilterChanged();
        }

        public SiteProjection GetProjectionForCurrentProfile(out bool isDefaultProfileProjection)
        {
            // A null profile means the default, which projects the whole current site.
            isDefaultProfileProjection = _profilesSelector.Profile == null;

            SiteProjection projection;
            
            if (!isDefaultProfileProjection)
            {
                IResourceProfile profile = _profilesSelector.Profile;
                projection = profile.Project(TheSupervisor.Instance.CurrentSite);
                if (_profilesSelector.Profile.IsHaccp)
                {
                    // HACCP profiles further keep only resources whose type is analog.
                    projection = projection.Refinement(null, null, r => r.ResourceType.IsAnalog());
                }
            }
            else
            {
                projection = new SiteProjection(TheSupervisor.Instance.CurrentSite);
            }

            ResourceFilter resourceFilter = ResourceFilter.ONLINE;
            // When this setting is off, counter resources are removed from the online filter by
            // AND-ing it with the negated type filter.
            if (!GenericSettings.ShowAlarmResourcesInRealTimeData)
                resourceFilter &= !ResourceFilter.ByResourceType(Dalvato.Go.Constants.Enums.Legacy.ResourceType.Counter);
            DeviceFilter deviceFilter = DeviceFilter.ONLINE;
            projection = projection.Refinement(null, deviceFilter.Condition, resourceFilter.Condition);
            // Items left without content after refinement are dropped from the projection.
            projection.RemoveEmptyItems = true;
            return projection;
        }

        private void RestoreFromCookie()
        {
            var cookie = Request.Cookies[CookieConstants.RealTimeDataSettings.Name];
            // A missing or empty cookie falls back to the first profile entry.
            if (cookie == null || cookie.Value == string.Empty)
            {
                dropDownListProfiles.SelectedIndex = 0;
            }
            else
                dropDownListProfiles.SelectedValue = cookie["FltSelection"];
        }


        private void SetCookie()
        {
            try
            {
                // The cookie already in the response is reused if present, so a second call in the
                // same request updates it and does not build a new one.
                var cookie = Context.Response.Cookies[CookieConstants.RealTimeDataSettings.Name] ??
                             new System.Web.HttpCookie(CookieConstants.RealTimeDataSettings.Name, Constants.CookieConstants.WebAccess.Name);
                // The expiry is pushed a year ahead on every postback.
                cookie.Expires = DateTime.Now.AddDays(365);
                cookie["FltSelection"] = dropDownListProfiles.SelectedValue;
                Context.Response.Cookies.Add(cookie);
            }
            catch (Exception exc)
            {
                var message = string.Format(DictionaryConstants.ERROR_WHILE_SETTING_THE_COOKIE.Translate(GenericSettings.SystemLanguage), exc.Message);
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Web), this, "SetCookie()", null, message, exc);
            }
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            lblColumnsCount.Text = Translate(221, 0).Capitalize();
            labelProfile.Text = Translate(DictionaryConstants.PROFILE);
        }

        public HybridProfilesSelectorHelper ProfileSelector
        {
            get { return _profilesSelector; }
        }

        public void DisableAllControlsDoesNotWorkBecauseOfCookie()
        {
            // Each editable drop-down gets a readonly HTML attribute.
            foreach (var item in GeAllEditableControls())
                item.Attributes.Add("readonly", "readonly");
        }

        private DropDownList[] GeAllEditableControls()
        {
            return new[]
                       {
                           dropDownListProfiles, ddlColumnsCount
                       };
        }
    }
}
