/*
 * Builds the layout list as an HTML table in server code and writes it into a Literal. Page_Load
 * fetches the list from "tools-layout/layouts" on every request, hooks the toolbar, adds the
 * "showSubtabs" class to the master page's wrapper and renders it. A rebuild click posts to the
 * "rebuild" endpoint and renders again from that result, replacing the earlier markup. Each row
 * shows the layout name greyed out, as plain text or as a link to Layout02, and usable
 * device-scoped layouts get a device dropdown.
 */
using System;
using System.Linq;
using System.Text;

using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Layout;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using System.Globalization;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public partial class Layout01 : WebPage
    {
        public string RouteId
        {
            get { return "layout"; }
        }

        protected override WebPageNavigationInfo GetNavigationInfo
        {
            get
            {
                return new WebPageNavigationInfo() { Path = @"/Tools/Layout01.aspx" };
            }
        }

        protected override int BusinessFunctionId
        {
            get { return 14; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so a rebuild postback renders twice, and the second render,
            // from the rebuild result, overwrites layoutList.Text.
            var dto = Get<Dto<LayoutListControllerDto>>("tools-layout", "layouts").Data;

            // Attached before postback events are raised, so the rebuild click reaches the
            // handler.
            toolBar.ButtonClick += toolBar_ButtonClick;

            // Show the web page sub tabs.
            var cph = (System.Web.UI.WebControls.Panel)Master.FindControl("WkaWrapperArea");
            // Needs the master page to have a Panel with this ID; the class is appended to any
            // existing classes.
            cph.CssClass += " showSubtabs";

            Render(dto);

            EnableViewState = false;
        }


        protected override void SetImages()
        {
        }
        protected override void SetLabels()
        {
            LayoutListTitle.InnerText = Translate(DictionaryConstants.LAYOUT);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.TOOLS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.LAYOUT));
            // Adds the localized step word followed by " 1".
            PageTitle1.AddStep(DictionaryConstants.Step[CultureCode] + " 1");
        }

        /// <summary>
        /// SetLabels runs after the list so the table title is set on each render.
        /// </summary>
        void Render(Dto<LayoutListControllerDto> dto)
        {
            RenderList(dto);

            SetLabels();
        }

        void RenderList(Dto<LayoutListControllerDto> dto)
        {
            StringBuilder sb = new StringBuilder();

            // Translated header texts are sanitized before going into the markup.
            sb.Append("<table class=\"wkaDataOverview\"><thead><tr><th scope=\"col\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.LAYOUT)) + "</th><th class=\"expanded\">" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DEVICE)) + "</th></tr></thead><tbody>");

            foreach (LayoutDto layout in dto.Result.Layouts)
            {
                sb.Append("<tr class=\"highlightingRow\"><td style=\"white-space:nowrap;\">");

                // Three cases: unusable layouts show a greyed name, usable device-scoped ones a
                // plain name, and the rest a link carrying their layoutId.
                var mayIUse = layout.MayIUseThisLayout;

                if (!mayIUse)
                {
                    sb.Append("<strong class=\"disabled\">" + SanitizationHelper.Sanitize(layout.Name) + "</strong>");
                }
                else
                    if (layout.IsDeviceScoped)
                {
                    sb.Append("<strong>" + SanitizationHelper.Sanitize(layout.Name) + "</strong>");
                }
                else
                {
                    // Only usable layouts that are not device-scoped link directly; device-scoped
                    // ones are reached through their dropdown.
                    var url = string.Format("{0}?layoutId={1}", "/Tools/Layout02.aspx", layout.Id);
                    sb.Append("<a href=\"" + url + "\"><strong>" + SanitizationHelper.Sanitize(layout.Name) + "</strong></a>");
                }

                sb.Append("</td>");

                if (!layout.IsDeviceScoped)
                {
                    sb.Append("<td></td>");
                }
                else
                {
                    // Built for every device-scoped layout, but placed in the cell only when the
                    // layout is also usable; otherwise the cell stays empty.
                    var devicesToRender = RenderDeviceSelection(layout, CultureInfo);

                    sb.Append(layout.IsDeviceScoped && mayIUse? string.Format("<td class=\"layoutDeviceScope\" associated=\"{0}\">{1}</td>", layout.Id, devicesToRender) : "<td></td>");
                }

                sb.Append("</tr>");
            }

            sb.Append("</tbody></table>");

            layoutList.Text = sb.ToString();
        }

        /// <summary>
        /// Returns a label when neither device list has an entry; otherwise a select grouped under
        /// disabled headings for fully and then partially compatible devices.
        /// </summary>
        static string RenderDeviceSelection(LayoutDto layout, CultureInfo culture)
        {
            // With neither list holding a device, a text label is shown instead of the dropdown.
            // Both lists are treated as possibly null here and in the checks below.
            if ((layout.FullCompatibilityDevices?.Count ?? 0) == 0)
                if ((layout.PartialCompatibilityDevices?.Count ?? 0) == 0)
                    return "<label>" + SanitizationHelper.Sanitize(DictionaryConstants.NO_COMPATIBLE_DEVICE[culture]) + "</label>";

            var none = " (" + DictionaryConstants.NONE[culture].ToLowerInvariant() + ")";

            var select = new StringBuilder();
            // Changing the choice calls the client function deviceSelected with the layout id and
            // the chosen device's coordinate string; the first blank option leaves nothing
            // selected initially.
            select.Append(string.Format("<select class=\"ghost\" onchange=\"deviceSelected({0}, this.value);\">", layout.Id));
            select.Append("<option value=\"\">&nbsp;</option>");

            if ((layout.FullCompatibilityDevices?.Count ?? 0) > 0)
            {
                // The heading option is disabled so it cannot be picked; device options take
                // coordinate strings as values and sanitized names as labels.
                select.Append("<option value=\"\" disabled>--- " + SanitizationHelper.Sanitize(DictionaryConstants.FULLY_COMPATIBLE[culture]) + (layout.FullCompatibilityDevices.Count > 0 ? "" : SanitizationHelper.Sanitize(none)) + " ---</option>");
                foreach (CompactDeviceDto d in layout.FullCompatibilityDevices)
                    select.Append("<option value=\"" + d.Coordinates.DeviceCoordinatesString + "\">" + SanitizationHelper.Sanitize(d.Name) + "</option>");
            }

            if ((layout.PartialCompatibilityDevices?.Count ?? 0) > 0)
            {
                select.Append("<option value=\"\" disabled>--- " + SanitizationHelper.Sanitize(DictionaryConstants.PARTIALLY_COMPATIBLE[culture]) + (layout.PartialCompatibilityDevices.Count > 0 ? "" : SanitizationHelper.Sanitize(none)) + " ---</option>");
                foreach (CompactDeviceDto d in layout.PartialCompatibilityDevices)
                    select.Append("<option value=\"" + d.Coordinates.DeviceCoordinatesString + "\">" + SanitizationHelper.Sanitize(d.Name) + "</option>");
            }

            select.Append("</select>");

            return select.ToString();
        }

        void toolBar_ButtonClick(object sender, ToolbarEventArgs ea)
        {
            if (ea.ToolbarButtonType == ToolbarButtonType.LayoutRebuild)
            {
                // Posts an empty string as the body and renders the list that comes back.
                Dto<LayoutListControllerDto> dto = Post<string, LayoutListControllerDto>("", "tools-layout", "layouts", "rebuild").Data;
                Render(dto);
            }
        }
    }
}
