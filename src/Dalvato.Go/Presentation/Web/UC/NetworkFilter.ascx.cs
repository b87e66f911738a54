/*
 * Builds the network filter panel as one HTML string from seven section objects. Pages set up the
 * sections, their Visible flags, DisplayActions and NetworkFilterCommands beforehand. At PreRender
 * the control gives every section the session's culture and writes the joined output of the
 * visible sections into litFilter.
 */
using System;
using System.Globalization;
using System.Text;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkFilter;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class NetworkFilter : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal litFilter;

        /// <summary>
        /// Each section starts as a fresh default instance, so a page only adjusts the sections it
        /// needs instead of creating them.
        /// </summary>
        public NetworkFilterSelectedSection SelectedSection { get; set; } = new NetworkFilterSelectedSection();
        public NetworkFilterCommandsSection CommandsSection { get; set; } = new NetworkFilterCommandsSection();
        public NetworkFilterMaintenanceSection MaintenanceSection { get; set; } = new NetworkFilterMaintenanceSection();
        public NetworkFilterResourcesSection ResourcesSection { get; set; } = new NetworkFilterResourcesSection();
        public NetworkFilterDevicesSection DevicesSection { get; set; } = new NetworkFilterDevicesSection();
        public NetworkFilterAlarmsSection AlarmsSection { get; set; } = new NetworkFilterAlarmsSection();
        public NetworkFilterVisualHelpersSection VisualHelpersSection { get; set; } = new NetworkFilterVisualHelpersSection();

        public bool DisplayActions { get; set; }
        
        public NetworkFilterCommandsDto NetworkFilterCommands { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Doing this in PreRender lets page load and postback event handlers change sections and
        /// flags first.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            SessionHelper helper = new SessionHelper(this.Context);
            // CreateSpecificCulture maps a neutral code to a specific culture, for example en
            // gives en-US, and throws for an unknown culture name.
            var culture = CultureInfo.CreateSpecificCulture(helper.CultureCode);

            DevicesSection.CultureInfo = culture;
            ResourcesSection.CultureInfo = culture;
            MaintenanceSection.CultureInfo = culture;
            AlarmsSection.CultureInfo = culture;
            VisualHelpersSection.CultureInfo = culture;
            CommandsSection.CultureInfo = culture;
            SelectedSection.CultureInfo = culture;

            this.litFilter.Text = Render();
        }

        /// <summary>
        /// The order of sections in the output is fixed here as Devices, Resources, Maintenance,
        /// Alarms, Commands, Selected, VisualHelpers, whatever the order of the properties. With no
        /// visible section the result is an empty string.
        /// </summary>
        private string Render()
        {
            var output = new StringBuilder();

            if (this.DevicesSection.Visible)
            {
                output.Append(this.DevicesSection.Render());
            }

            if (this.ResourcesSection.Visible)
            {
                output.Append(this.ResourcesSection.Render());
            }

            if (this.MaintenanceSection.Visible)
            {
                output.Append(this.MaintenanceSection.Render());
            }

            if (this.AlarmsSection.Visible)
            {
                output.Append(this.AlarmsSection.Render());
            }

            if (this.CommandsSection.Visible)
            {
                // Only the commands section takes extra input: the DisplayActions flag and the
                // commands DTO, which stays null unless the page assigns it.
                output.Append(this.CommandsSection.Render(this.DisplayActions, this.NetworkFilterCommands));
            }

            if (this.SelectedSection.Visible)
            {
                output.Append(this.SelectedSection.Render());
            }

            if (this.VisualHelpersSection.Visible)
            {
                output.Append(this.VisualHelpersSection.Render());
            }

            return output.ToString();

        }
    }
}
