/*
 * Renders a filter panel built from seven sections into one literal. The constructor creates every
 * section, so page code can configure them and DisplayActions during load and events. OnPreRender
 * then gives each section the session culture and joins the HTML of the visible ones.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web.UI;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkFilter;

namespace Dalvato.Go.Presentation.Web.UC
{
    public partial class NetworkFilter : UserControl
    {
        #region Properties

        public NetworkFilterSelectedSection  SelectedSection    { get; set; }
        public NetworkFilterCommandsSection  CommandsSection    { get; set; }
        public NetworkFilterMaintenanceSection MaintenanceSection { get; set; }
        public NetworkFilterResourcesSection ResourcesSection   { get; set; }
        public NetworkFilterDevicesSection   DevicesSection     { get; set; }
        public NetworkFilterAlarmsSection    AlarmsSection      { get; set; }
        public NetworkFilterVisualHelpersSection VisualHelpersSection   { get; set; }
        public bool                             DisplayActions {get; set;}
        
        #endregion
        public NetworkFilter() 
        {
            DevicesSection = new NetworkFilterDevicesSection();
            ResourcesSection = new NetworkFilterResourcesSection();
            MaintenanceSection = new NetworkFilterMaintenanceSection();
            AlarmsSection = new NetworkFilterAlarmsSection();
            VisualHelpersSection = new NetworkFilterVisualHelpersSection();
            CommandsSection = new NetworkFilterCommandsSection();
            SelectedSection = new NetworkFilterSelectedSection();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            var session = new SessionHelper(Context); // init correct culture in network filter
            // CreateSpecificCulture turns a neutral code such as "en" into a specific culture such
            // as "en-US". The session culture code must be set, since a null name throws.
            var ci = CultureInfo.CreateSpecificCulture(session.CultureCode);

            DevicesSection.CultureInfo = ci;
            ResourcesSection.CultureInfo = ci;
            MaintenanceSection.CultureInfo = ci;
            AlarmsSection.CultureInfo    = ci;
            VisualHelpersSection.CultureInfo = ci;
            CommandsSection.CultureInfo = ci;
            SelectedSection.CultureInfo = ci;

            // Rendering happens in prerender rather than Page_Load, so visibility changes made by
            // the hosting page's event handlers are already applied.
            litFilter.TextUnsanitized = Render();
        }

        private string Render()
        {
            // Sections are emitted in this fixed order, which differs from the constructor's
            // order. A hidden section adds nothing, and with every section hidden the result is an
            // empty string. Only the commands section receives DisplayActions.
            StringBuilder b = new StringBuilder();

            if(DevicesSection.Visible) b.Append(DevicesSection.Render());
            if (ResourcesSection.Visible) b.Append(ResourcesSection.Render());
            if (MaintenanceSection.Visible) b.Append(MaintenanceSection.Render());
            if (AlarmsSection.Visible) b.Append(AlarmsSection.Render());
            if(CommandsSection.Visible) b.Append(CommandsSection.Render(DisplayActions));
            if (SelectedSection.Visible) b.Append(SelectedSection.Render());
            if(VisualHelpersSection.Visible) b.Append(VisualHelpersSection.Render());

            return b.ToString();
        }
    }
}
