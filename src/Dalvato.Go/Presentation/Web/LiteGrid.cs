/*
 * Builds the HTML of a network grid into a StringBuilder: one header per interface, then its
 * devices, each as a collapsible table of its resources with optional checkboxes, status icons and
 * live values. Which interfaces, devices and resources appear, and how many there are, comes from
 * the SiteProjectionDto in LiteGridSettings, and every name or value taken from a DTO is sanitized
 * before it is appended. Devices are laid out either in fixed columns, with round-robin
 * distribution, or in a fluent sequence. Resource checkboxes are named "chkres_" plus the resource
 * coordinates string, and GetPostedData reads that same name back from the posted form. The
 * column-count helpers fill and select a drop-down and post the chosen value back to settings.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Network;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.Helpers.Js;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using ListItem = System.Web.UI.WebControls.ListItem;
using Page = System.Web.UI.Page;
using System.Web.UI.WebControls;


namespace Dalvato.Go.Presentation.Web
{
    static class LiteGrid
    {
        /// <summary>
        /// CSS class per resource type; the input and output variants of analog and digital share
        /// one class. RenderResource indexes this map directly, so a type missing from it makes the
        /// lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ResourceType, string> MapResourceTypeCss = new Dictionary<ResourceType, string>
        {
            {ResourceType.Alarm, "hdwResAlarm"},
            {ResourceType.AnalogInput, "hdwResAnalog"},
            {ResourceType.AnalogOutput, "hdwResAnalog"},
            {ResourceType.DigitalInput, "hdwResDigital"},
            {ResourceType.DigitalOutput, "hdwResDigital"},
            {ResourceType.Status, "hdwResState"},
            {ResourceType.None, "hdwResource"}
        };

        public static void PopulateNumberOfColumnsList(CultureInfo culture, DropDownList dropDownList, int genericSettingsLiteGridNumberOfColumnsMinimum, int genericSettingsLiteGridNumberOfColumnsMaximum)
        {
            // Adds one item per count from minimum to maximum inclusive, with the count as the
            // value; for example, 1 to 3 gives values "1", "2" and "3". Nothing is added when the
            // minimum is above the maximum.
            for (int i = genericSettingsLiteGridNumberOfColumnsMinimum; i <= genericSettingsLiteGridNumberOfColumnsMaximum; i++)
            {
                // The singular caption is used only for exactly 1; every other count takes the
                // plural.
                string caption = i == 1 ? DictionaryConstants.COLUMN[culture] : DictionaryConstants.COLUMNS[culture];
                dropDownList.Items.Add(new ListItem(i + " " + caption, i.ToString()));
            }
        }

        public static void RenderLiteTable(StringBuilder builder, LiteGridSettings settings, CultureInfo culture, bool fluentLayout= false)
        {
            List<CompactInterfaceDto> interfaces = settings.Projection.Interfaces;
            // With no interfaces, nothing at all is appended, not even the wrapper div.
            if (interfaces.Count <= 0) return;
            builder.Append("<div class=\"wrpLiteGridNetTable\">");
            foreach (CompactInterfaceDto ifc in interfaces)
            {
                // Interfaces whose projection yields no resources get neither a header nor a
                // device block.
                if (settings.Projection.ResourceCodomain(ifc.Coordinates).Count == 0) continue;
                RenderInterfaceHeader(builder, ifc, settings, culture);
                // Fluent mode puts the devices in a div followed by a clearing div; otherwise a
                // table holds one cell per column, filled by RenderDevicesForInterface.
                if (fluentLayout)
                {
                    builder.Append("<div ID=\"tblGrids\">");
                    RenderDevicesForInterface(builder, ifc, settings, culture, fluentLayout);
                    builder.Append("</div>");
                    builder.Append("<div style=\"clear:both\"></div>");
                }
                else
                {
                    builder.Append("<table ID=\"tblGrids\">");
                    RenderDevicesForInterface(builder, ifc, settings, culture);
                    builder.Append("</table>");
                }
            }
            builder.Append("</div>");
        }

        public static void SelectNumberOfColumns(DropDownList dropDownList, int GenericSettingsLiteGridNumberOfColumns)
        {
            // Maps a column count to a list position on the assumption that the list starts at 1
            // column; for example, 3 selects index 2.
            dropDownList.SelectedIndex = GenericSettingsLiteGridNumberOfColumns - 1;
        }

        public static void SetNumberOfColumns(Page page, DropDownList dropDownList)
        {
            var basePage = page as BaseWebPage;
            // Returns silently when the page is not a BaseWebPage; a selected value that is not an
            // integer is also ignored.
            if(basePage == null) return;
            int columns;
            if (int.TryParse(dropDownList.SelectedValue, out columns))
                ((BaseWebPage)page).Post<int, int>(columns, "settings-generic", "litegrid", "columns-count");
        }

        private static string CurrentDeviceCategoryImage(CompactDeviceDto device, LiteGridSettings settings, ResourceCategory category)
        {
            // Matches the status entry on both the device coordinates string and the category's
            // integer value; without a match, the device counts as having no resources and no
            // active ones.
            var deviceResCategory = settings.DeviceResourceCategoryStatus.FirstOrDefault(x => x.DeviceCoordinatesString == device.Coordinates.DeviceCoordinatesString && x.Category == (int)category);
            var hasActiveResources = deviceResCategory != null && deviceResCategory.ActiveResourcesCount > 0;
            var hasResources = deviceResCategory != null && deviceResCategory.ResourcesCount > 0;
            return Images.ResourceCategory(category, hasActiveResources, device.IsNoLink, hasResources);
        }

        private static string GetDeviceTooltip(CompactDeviceDto device, CultureInfo c)
        {
            StringBuilder tipSb = new StringBuilder();
            // Produces an HTML fragment, address and then model, that RenderDeviceFatherAndChild
            // places in the row's tip attribute.
            tipSb.Append($"<span>{SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS[c])}:</span> {SanitizationHelper.Sanitize(device.DeviceId.IdString)}</br>");
            tipSb.Append($"<span>{DictionaryConstants.MODEL[c]}:</span> {SanitizationHelper.Sanitize(device.ModelName)}");
            return tipSb.ToString();
        }

        private static void RenderDevice(StringBuilder builder, CompactDeviceDto device, LiteGridSettings settings, CultureInfo culture)
        {
            var projection = settings.Projection;
            var selectedResources = settings.SelectedResources.ToList();
            // Resources are shown ordered by type and then by index within the type.
            var resources = projection.ResourceCodomain(device.Coordinates).OrderBy(x => x.ResourceType).ThenBy(x => x.Index).ToList();



            // The device checkbox starts checked when at least one of its resources has a
            // coordinates string in the selected set; each resource checkbox is then decided the
            // same way below.
            bool hasSelectedResources = resources.Select(r => r.Coordinates).Any((resourceCoord => selectedResources.Exists(selRes => selRes.ResourceCoordinatesString == resourceCoord.ResourceCoordinatesString)));
            string checkBoxMarkup = $"<td class=\"liteGridRowCheck\"{(settings.ShowSelectionCheckboxes ? "" : " style=\"display:none\"")}><input type=\"checkbox\" {((hasSelectedResources) ? "checked=\"checked\"" : string.Empty)} id=\"chkdev_{device.Coordinates.DeviceCoordinatesString}\" name=\"chkdev_{device.Coordinates.DeviceCoordinatesString}\" value=\"on\" class=\"sgnSelector\"></td>";

            builder.Append("<table id=\"gridRealTime\" class=\"grdDevicesTable sgnDevicesTable\" style=\"border-collapse:collapse; float:left; width:100%\" cellspacing=\"0\"><tbody>");
            RenderDeviceFatherAndChild(builder, device, settings, checkBoxMarkup, culture);

            // The child row's id is the header row's id with "_child" appended, so each resource
            // block is tied to its device row; StartCollapsed adds the "suppressed" class.
            builder.Append($"<tr id=\"ifc{device.Coordinates.DeviceCoordinatesString}_child\" class=\"hdwDeviceChild{(settings.StartCollapsed ? " suppressed" : "")}\">");
            builder.Append("<td class=\"grdSpan\" colspan=\"8\"><div>");
            builder.Append("<table class=\"grdResourcesTable\" id=\"gridRealTimeDetails\" style=\"border-collapse: collapse;\" cellspacing=\"0\" ><tbody>");

            foreach (var resource in resources)
            {
                bool isResourceSelected = selectedResources.Exists(selectedRes => selectedRes.ResourceCoordinatesString == resource.Coordinates.ResourceCoordinatesString);
                RenderResource(builder, resource, settings, isResourceSelected, culture);
            }

            builder.Append("</tbody></table>");
            builder.Append("</div></td></tr>");

            builder.Append("</tbody></table>");
        }

        private static void RenderDeviceFatherAndChild(StringBuilder builder, CompactDeviceDto device, LiteGridSettings settings, string checkBoxMarkup, CultureInfo culture)
        {
            // A coalescence object in the settings marks every device as no-link, whatever its own
            // flag says.
            var isNoLink = settings.Coalescence != null || device.IsNoLink;
            var projection = settings.Projection;


            builder.Append($"<tr id=\"ifc{device.Coordinates.DeviceCoordinatesString}\" class=\"hdwDevice tipped\" tip=\"{GetDeviceTooltip(device, culture)}\">");
            builder.Append(checkBoxMarkup);
            builder.Append($"<th class=\"{((isNoLink) ? "nolink" : "normal")}\"></th>");
            builder.Append($"</td><td class=\"grdInstrumentName\"><nobr>{SanitizationHelper.Sanitize(device.Name)}</nobr></td>");

            // The four status icons always come in this order: door, defrost, fan, compressor.
            if (settings.ShowRealTimeValues)
            {
                builder.Append($"<td class=\"grdIconsStatus\"><img src=\"{CurrentDeviceCategoryImage(device, settings, ResourceCategory.Door)}\" style=\"border-width: 0px;\"></td>");
                builder.Append($"<td class=\"grdIconsStatus\"><img src=\"{CurrentDeviceCategoryImage(device, settings, ResourceCategory.Defrost)}\" style=\"border-width: 0px;\"></td>");
                builder.Append($"<td class=\"grdIconsStatus\"><img src=\"{CurrentDeviceCategoryImage(device, settings, ResourceCategory.Fan)}\" style=\"border-width: 0px;\"></td>");
                builder.Append($"<td class=\"grdIconsStatus\"><img src=\"{CurrentDeviceCategoryImage(device, settings, ResourceCategory.Compressor)}\" style=\"border-width: 0px;\"></td>");
            }

            if (settings.ShowChildrenCount)
            {
                builder.Append("</td><td class=\"grdInstrumentName\"><nobr>");
                // Without a projection, the count comes from the device's own resource list; with
                // one, it comes from the projected resources.
                builder.Append((projection == null ? device.Resources.Count : projection.ResourceCodomain(device.Coordinates).Count));
                builder.Append("</nobr></td>");
            }

            builder.Append("<td class=\"grdCmds\" style=\"width: 16px;\">");
            builder.Append($"<a href=\"javascript: void(0);\" onclick=\"toggleRow(this); return false;\" class=\"");
            // A collapsed start shows the expand button "+"; otherwise the collapse button "-" is
            // shown.
            builder.Append((settings.StartCollapsed) ? "grtExpandButton\">+" : "grtCollapseButton\">-");
            builder.Append("</a><input name=\"e0\" id=\"e0\" value=\"Exp\" type=\"hidden\"/></td>");
            builder.Append("</tr>");
        }

        private static void RenderDevicesForInterface(StringBuilder builder, CompactInterfaceDto @interface, LiteGridSettings settings, CultureInfo culture, bool fluentLayout = false)
        {
            int columns = settings.Columns;
            var devices = settings.Projection.DeviceCodomain(@interface.Coordinates);

            if (fluentLayout)
            {
                foreach (var device in devices)
                    RenderDevice(builder, device, settings, culture);
            }
            else
            {
                // One bucket per column; a Columns value of zero leaves no bucket, and the first
                // device then fails on buckets[0].
                var buckets = new List<CompactDeviceDto>[columns];
                for (var i = 0; i < columns; i++)
                {
                    buckets[i] = new List<CompactDeviceDto>();
                }

                // Round-robin fill: for example, five devices over two columns give d1, d3, d5 in
                // column 0 and d2, d4 in column 1.
                createBucketsSimple(buckets, @interface, settings);

                builder.Append("<tr>");
                // Each bucket becomes one top-aligned cell holding a nested table with one row per
                // device, so the columns sit side by side in a single row.
                for (var i = 0; i < columns; i++)
                {
                    builder.Append("<td width=1px style=\"vertical-align:top;\"><table>");
                    // each bucket contains a list of devices
                    foreach (var device in buckets[i])
                    {
                        builder.Append("<tr><td width=1px>");
                        RenderDevice(builder, device, settings, culture);
                        builder.Append("</td></tr>");
                    }
                    builder.Append("</table></td>");
                }
                builder.Append("</tr>");
            }
        }

        private static void createBucketsSimple(List<CompactDeviceDto>[] buckets, CompactInterfaceDto @interface, LiteGridSettings settings)
        {
            int columns = settings.Columns;
            var projection = settings.Projection;
            var devices = projection.DeviceCodomain(@interface.Coordinates);

            int cnt = 0;
            foreach (var device in devices)
            {
                buckets[cnt].Add(device);
                // The modulo wraps the index back to the first column after the last one.
                cnt = (cnt + 1) % columns;
            }
        }

        private static void createBuckets(List<CompactDeviceDto>[] buckets, CompactInterfaceDto @interface, LiteGridSettings settings)
        {
            int columns = settings.Columns;
            var projection = settings.Projection;
            var devices = projection.DeviceCodomain(@interface.Coordinates);

            // Each device has its internal resources rendered, hence make a weighted estimate of how many complete rows we'd have
            // Note: let's not bother about the device header row for the moment
            decimal rowsPerInterface = (decimal)1 * projection.ResourceCodomain(@interface.Coordinates).Count +
                1 * (decimal)projection.DeviceCodomain(@interface.Coordinates).Count;

            // reasonable buckets division given how many distinct columns would be desired
            int bucketSize = (int)Math.Floor(rowsPerInterface / Math.Max(1, columns));

            // Keeps at least one row per column when there are more columns than rows, which the
            // floor would otherwise turn into 0.
            if (bucketSize == 0) bucketSize = 1;

            int cumulRows = 0;
            int cnt = 0;
            foreach (var device in devices)
            {
                buckets[cnt].Add(device);
                cumulRows += projection.ResourceCodomain(device.Coordinates).Count + 1; // 1 for device header! 
                // Continuing the example, a device with 7 resources adds 8 rows, and 8 >= 6 moves
                // on to column 1 with 2 rows carried over. A next device with 3 resources brings
                // the total to 6, but the index stays on the last column, which takes all
                // overflow.
                if (cumulRows >= bucketSize)
                {
                    cumulRows -= bucketSize;
                    if (cnt < columns - 1)
                        cnt++;
                }
            }
        }

        private static void RenderInterfaceHeader(StringBuilder builder, CompactInterfaceDto @interface, LiteGridSettings settings, CultureInfo culture)
        {
            var projection = settings.Projection;

            string fieldBusName = SanitizationHelper.Sanitize(@interface.HardwareType);
            if(settings.ShowInterfaceId)
                fieldBusName = " " + fieldBusName;
            string interfaceName = SanitizationHelper.Sanitize(@interface.Name);

            if (!string.IsNullOrEmpty(interfaceName))
                interfaceName = " (" + interfaceName + ")";

            // Pads the id to two characters on the right and three on the left, then turns the
            // spaces into dots: id 5 gives ".5." and id 12 gives ".12".
            string idPostFix = settings.ShowInterfaceId ? @interface.Id.ToString(CultureInfo.InvariantCulture).PadRight(2).PadLeft(3).Replace(" ", ".") : "";
            // Without a projection, the device count comes from the interface itself and the
            // resource count uses a fixed 99; with a projection, both come from the projection.
            int devices = (projection == null) ? @interface.Devices.Count : projection.DeviceCodomain(@interface.Coordinates).Count;
            // The singular label is used only for exactly 1, then sanitized and lowercased in the
            // given culture.
            var labelDevices = (devices == 1) ? DictionaryConstants.DEVICE[culture] : DictionaryConstants.DEVICES[culture];
            labelDevices = SanitizationHelper.Sanitize(labelDevices).ToLower(culture);
            var resources = (projection == null) ? 99 : projection.ResourceCodomain(@interface.Coordinates).Count;
            var labelResources = (resources == 1) ? DictionaryConstants.RESOURCE[culture] : DictionaryConstants.RESOURCES[culture];
            labelResources = SanitizationHelper.Sanitize(labelResources).ToLower(culture);

            var physicalInterface = @interface.Physical;
            var loopTimeMarkup = "";
            // The loop count image and estimated loop time appear only for interfaces with
            // physical data, and only when real-time values are shown.
            if (physicalInterface != null && settings.ShowRealTimeValues)
            {
                var loopTimeFomatted = physicalInterface.EstimatedLoopTimeFormatted;
                loopTimeMarkup = "- <span>";
                loopTimeMarkup += $"<img src=\"{WebImagesConstants.Count8(physicalInterface.LoopCount)}\" class=\"sunken\"/> ";
                loopTimeMarkup += loopTimeFomatted;
                loopTimeMarkup += "</span>";

            }
            builder.AppendFormat("<div class=\"liteGridInterface\"><span class=\"idValue\">{0}</span><span class=\"fieldbus\">{1}</span><span class=\"address\">{2}</span> - {3} {4}, {5} {6} {7}</div>", idPostFix, fieldBusName, interfaceName,
                devices, labelDevices.ToLower(), resources, labelResources.ToLower(), loopTimeMarkup);
        }

        private static void RenderResource(StringBuilder builder, CompactResourceDto resource, LiteGridSettings settings, bool @checked, CultureInfo culture)
        {
            // The row id "ifc" plus the resource coordinates string is built the same way as the
            // device row ids, so every row id starts with "ifc".
            builder.AppendFormat("<tr id=\"ifc{0}\" class=\"hdwResource {1}\">", resource.Coordinates.ResourceCoordinatesString, MapResourceTypeCss[(ResourceType)resource.ResourceType]);
            // The checkbox name "chkres_" plus the coordinates string is what GetPostedData looks
            // for; when checkboxes are hidden, they are still rendered with display:none.
            builder.AppendFormat("<td class=\"liteGridRowCheck\"{2}><input type=\"checkbox\" {0} id=\"chkres_{1}\" name=\"chkres_{1}\" value=\"on\" class=\"sgnSelector\"></td>", @checked ? "checked=\"checked\"" : string.Empty, resource.Coordinates.ResourceCoordinatesString, settings.ShowSelectionCheckboxes ? "" : " style=\"display:none\"");
            builder.Append("<th>&nbsp;</th>");
            builder.Append("<td class=\"liteGridRowName\">");
            builder.Append(SanitizationHelper.Sanitize(resource.Name_LongAliasThenLongName));
            builder.Append("&nbsp;</td>");
            if (settings.ShowShortAlias)
            {
                builder.Append("<td class=\"liteGridRowName\">");
                builder.Append(SanitizationHelper.Sanitize(resource.Name_ShortAlias));
                builder.Append("</td>");
            }
            if (settings.ShowRealTimeValues)
            {
                builder.Append("<td class=\"liteGridRowValue\">");
                // With a coalescence object set, the value cell is still emitted, but it stays
                // empty.
                if (settings.Coalescence == null)
                    builder.Append(SanitizationHelper.Sanitize(resource.ValueFormatted));
                builder.Append("</td>");
            }
            builder.Append("</tr>");
        }

        public static IEnumerable<ResourceCoordinatesDto> GetPostedData(HttpRequest request, SiteProjectionDto projection)
        {
            // Only resources in the projection are checked. A form field that is absent counts as
            // "", and only the exact value "on" selects a resource, so the result follows
            // projection order.
            var selectedParts = projection.Resources
                .Select(x => x.Coordinates)
                .Where((resourceCoordinatese) => (request.Form.Get("chkres_" + resourceCoordinatese.ResourceCoordinatesString) ?? "") == "on").ToList();

            return selectedParts;
        }
    }

    /// <summary>
    /// Options that drive one LiteGrid render; Projection must be set for any rendering, and
    /// Columns must be at least 1 for the table layout.
    /// </summary>
    sealed class LiteGridSettings
    {
        public int Columns;
        public object Coalescence { get; set; }
        public string DeviceLongNameFilter;
        public SiteProjectionDto Projection;
        public List<DeviceResourcesCategoryStatus> DeviceResourceCategoryStatus;
        public bool ShowChildrenCount;
        public bool ShowInterfaceId;
        public bool ShowRealTimeValues;
        public bool ShowSelectionCheckboxes;
        public bool ShowShortAlias;
        public bool StartCollapsed;
        public bool FluentRender;
        private IEnumerable<ResourceCoordinatesDto> _selectedResources;
        public IEnumerable<ResourceCoordinatesDto> SelectedResources
        {
            // Created as an empty list the first time it is read, so callers never get null, even
            // after null is assigned.
            get { return _selectedResources ?? (_selectedResources = new List<ResourceCoordinatesDto>()); }
            set { _selectedResources = value; }
        }
    }


}
