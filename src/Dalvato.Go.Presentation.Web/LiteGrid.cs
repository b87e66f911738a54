/*
 * Turns a site projection into nested HTML tables of network interfaces, their devices and each
 * device's resources, appended to a caller's StringBuilder, and reads back which resource
 * checkboxes a post has ticked. RenderLiteTable walks the interfaces and writes a header for each
 * one. It then lays out the devices either one after another (fluent) or in a single table row
 * whose cells are filled round-robin. Each device becomes a table with a header row and a child
 * row listing its sorted resources. LiteGridSettings holds the projection, selection and display
 * flags, and every render call reads them. The "chkres_" checkbox names written per resource are
 * the form fields GetPostedData later matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Common;

/*
 * Questo modulo contiene tutto il necessario per disegnare la griglia (LiteGrid) lato server.
 * LiteGridSettings: struttura dati per passare le opzioni di configurazione della griglia
*/

namespace Dalvato.Go.Presentation.Web
{
    /// <summary>
    /// Lite-Grid: UI principale di Go
    /// Rappresenta le risorse in una tabella a più colonne
    /// E' Statica.
    /// </summary>
    internal static class LiteGrid
    {
        #region Public methods

        /// <summary>
        /// Only resources in the projection are tested, and a form field that is absent counts as
        /// unticked through the ?? "" fallback. ToList materializes the result, so the request form
        /// is read once, here, rather than on each later enumeration.
        /// </summary>
        public static IEnumerable<BusinessObjects.Ids.ResourceCoordinates> GetPostedData(HttpRequest request,
            SiteProjection projection)
        {
            return projection.ResourceCoordinates.Where(resourceCoordinates => (request.Form["chkres_" + resourceCoordinates] ?? "") == "on").ToList();
        }

        /// <summary>
        /// The loop runs from Minimum to Maximum inclusive, since !(i &gt; Maximum) is i &lt;=
        /// Maximum. With a minimum of 1 and a maximum of 3 it adds items valued "1", "2" and "3",
        /// and only the first gets the singular COLUMN label.
        /// </summary>
        public static void PopulateNumberOfColumnsList(CultureInfo culture, DropDownList dropDownList)
        {
            for (int i = GenericSettings.LiteGridNumberOfColumns.Minimum; !(i > GenericSettings.LiteGridNumberOfColumns.Maximum); i++)
            {
                string text = i == 1 ? DictionaryConstants.COLUMN[culture] : DictionaryConstants.COLUMNS[culture];
                dropDownList.Items.Add(new ListItem(string.Format("{0} {1}", i, text), i.ToString()));
            }
        }

        /// <summary>
        /// Nothing is written when the projection has no interfaces. An interface whose resource
        /// set in the projection is empty is skipped entirely, header included, so it contributes
        /// no markup.
        /// </summary>
        public static void RenderLiteTable(StringBuilder builder,
            LiteGridSettings settings,
            CultureInfo culture,
            bool fluentLayout = false)
        {
            ReadOnlyList<IGeneralNetwork> interfaces = settings.Projection.Interfaces;
            if (interfaces.Count <= 0) return;
            builder.Append("<div class=\"wrpLiteGridNetTable\">");
            foreach (IGeneralNetwork @interface in interfaces)
            {
                if (settings.Projection.ResourceCodomain(@interface.Coordinates).Count == 0) continue;
                RenderInterfaceHeader(builder, @interface, settings, culture);
                if (fluentLayout)
                {
                    builder.Append("<div ID=\"tblGrids\">");
                    RenderDevicesForInterface(builder, @interface, settings, culture, fluentLayout);
                    builder.Append("</div><div style=\"clear:both\"></div>");
                }
                else
                {
                    builder.Append("<table ID=\"tblGrids\">");
                    RenderDevicesForInterface(builder, @interface, settings, culture, fluentLayout);
                    builder.Append("</table>");
                }
            }

            builder.Append("</div>");
        }

        /// <summary>
        /// Maps a setting value N to list index N-1. This lines up with the items only when the
        /// list starts at 1, which is how PopulateNumberOfColumnsList fills it when the setting's
        /// Minimum is 1.
        /// </summary>
        public static void SelectNumberOfColumns(DropDownList dropDownList)
        {
            dropDownList.SelectedIndex = (int) GenericSettings.LiteGridNumberOfColumns - 1;
        }

        public static void SetNumberOfColumns(DropDownList dropDownList)
        {
            // The current setting value is passed as the fallback argument of TryParse, so the
            // setting is only replaced by what the selected value parses to.
            GenericSettings.LiteGridNumberOfColumns.Value = dropDownList.SelectedValue.TryParse(GenericSettings.LiteGridNumberOfColumns.Value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Splits devices into weight-balanced buckets, where each device weighs its resource count
        /// plus one. The target per bucket is (resources + devices) / Columns, truncated and at
        /// least 1. The caller must pass settings.Columns initialized lists, because this method
        /// only adds to them.
        /// </summary>
        private static void CreateBuckets(List<IGeneralDevice>[] buckets, IGeneralNetwork @interface, LiteGridSettings settings)
        {
            int buckedsCount = settings.Columns;
            SiteProjection site = settings.Projection;

            ReadOnlyList<IGeneralDevice> devices = site.DeviceCodomain(@interface.Coordinates);
            decimal resourceCount = 1.0m * site.ResourceCodomain(@interface.Coordinates).Count;
            decimal deviceCount = 1.0m * site.DeviceCodomain(@interface.Coordinates).Count;

            // Example: 3 columns and devices with 2, 2 and 5 resources give (9 + 3) / 3 = 4.
            int bucketSize = (int)((resourceCount + deviceCount) / Math.Max(1, buckedsCount));
            if (bucketSize == 0) bucketSize = 1;

            int currentVirtualBucketSize = 0;
            var bucketIndex = 0;
            foreach (var device in devices)
            {
                buckets[bucketIndex].Add(device);
                currentVirtualBucketSize += site.ResourceCodomain(device.Coordinates).Count + 1;
                // Tracing that example: the first device brings the weight to 3 and stays in
                // bucket 0. The second reaches 6, so 4 is subtracted, leaving 2, and the index
                // moves to 1. The third reaches 8, leaving 4, and the index moves to 2. Once the
                // last bucket is reached the index stops advancing, so it absorbs every remaining
                // device.
                if (currentVirtualBucketSize >= bucketSize)
                {
                    currentVirtualBucketSize -= bucketSize;
                    if (bucketIndex < buckedsCount - 1) bucketIndex++;
                }
            }
        }

        /// <summary>
        /// Deals devices round-robin: device i goes to bucket i % Columns. Five devices in two
        /// columns give [d0, d2, d4] and [d1, d3]. Columns must be at least 1, since the modulo by
        /// zero would throw DivideByZeroException.
        /// </summary>
        private static void CreateBucketsSimple(List<IGeneralDevice>[] buckets, IGeneralNetwork @interface, LiteGridSettings settings)
        {
            int buckedsCount = settings.Columns;
            SiteProjection site = settings.Projection;

            var devices = site.DeviceCodomain(@interface.Coordinates);
            var index = 0;
            foreach (var device in devices)
            {
                buckets[index].Add(device);
                index = (index + 1) % buckedsCount;
            }
        }

        private static string CurrentDeviceCategoryImage(IGeneralDevice device, ResourceCategory category)
        {
            // The icon is chosen from three flags: whether any resource of the category has a
            // non-null current value that is active, whether the device has no link, and whether
            // the device has any resource of that category at all.
            return Helpers.Images.ResourceCategory(category, device.ResourcesOfCategory(category).Count(r => r.CurrentValue != null && r.CurrentValue.IsActive) > 0, device.IsNoLink,
                device.ResourcesOfCategory(category).Count() > 0);
        }

        private static string GetDeviceTooltip(IGeneralDevice device, CultureInfo c)
        {
            // Each text piece (labels, device id and model name) is sanitized separately before
            // the fixed span and line-break markup joins them. RenderDeviceFatherAndChild then
            // places the result in the header row's tip attribute.
            return "<span>" + SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS[c]) + ":</span> " + SanitizationHelper.Sanitize(device.Coordinates.DeviceId.ToString()) + "</br><span>" + SanitizationHelper.Sanitize(DictionaryConstants.MODEL[c]) + ":</span> " + SanitizationHelper.Sanitize(device.ModelName);
        }

        private static void RenderDevice(StringBuilder builder, IGeneralDevice device, LiteGridSettings settings, CultureInfo culture)
        {
            SiteProjection site = settings.Projection;
            BusinessObjects.Ids.DeviceCoordinates devCoords = device.Coordinates;
            List<BusinessObjects.Ids.ResourceCoordinates> selectedResources = settings.SelectedResources.ToList();
            // The resources are sorted once here, and this same list drives both the checkbox
            // state of the device and the order of the resource rows below.
            ReadOnlyList<IGeneralResource> resources = ResourceFormatter.Sorted(site.ResourceCodomain(devCoords), ResourceSorting.ByDeviceThenTypeThenIndex);

            // Despite its name, this is true as soon as any one of the device's resources is in
            // the selection, because the test is Any, not All.
            bool allResourcesOfThisDeviceSelected =
                resources.Select(r => r.Coordinates)
                    .Any(selectedResources.Contains);

            // Hidden checkboxes are kept in the markup with display:none rather than omitted, so
            // every row keeps the same cell layout.
            string td = settings.ShowSelectionCheckboxes ? "" : " style=\"display:none\"";
            string chk = allResourcesOfThisDeviceSelected ? "checked=\"checked\"" : string.Empty;

            // The device checkbox is named "chkdev_" plus the coordinates. GetPostedData reads
            // only "chkres_" fields, so this checkbox never adds to the posted selection.
            string CHKRES = "<td class=\"liteGridRowCheck\"" + td + ">" + string.Format("<input type=\"checkbox\" {0} id=\"chkdev_{1}\" name=\"chkdev_{2}\" value=\"on\" class=\"sgnSelector\">", chk, devCoords, devCoords) + "</td>";

            builder.Append("<table id=\"gridRealTime\" class=\"grdDevicesTable sgnDevicesTable\" style=\"border-collapse:collapse; float:left; width:100%\" cellspacing=\"0\"><tbody>");
            RenderDeviceFatherAndChild(builder, device, settings, CHKRES, culture);

            // child
            string childSuppressed = settings.StartCollapsed ? " suppressed" : "";
            // The child row's id is the header row's id "ifc{coords}" with "_child" appended. When
            // StartCollapsed is set, the "suppressed" class is added to it.
            builder.Append(string.Format("<tr id=\"ifc{0}_child\" class=\"hdwDeviceChild{1}\">", devCoords, childSuppressed) + "<td class=\"grdSpan\" colspan=\"8\"><div><table class=\"grdResourcesTable\" id=\"gridRealTimeDetails\" style=\"border-collapse: collapse;\" cellspacing=\"0\" ><tbody>");
            foreach (IGeneralResource resource in resources)
            {
                bool resourceChecked = selectedResources.Contains(resource.Coordinates);
                RenderResource(builder, resource, settings, resourceChecked, culture);
            }
            // Closes the inner resources table, its cell and row, and the device table opened
            // before the header row.
            builder.Append("</tbody></table></div></td></tr></tbody></table>");
        }

        private static void RenderDeviceFatherAndChild(StringBuilder builder, IGeneralDevice device, LiteGridSettings settings, string checkBoxMarkup, CultureInfo culture)
        {
            // When a historical coalescence is supplied, the no-link state comes from the device's
            // External status in it. Otherwise it comes from the live device.
            bool deviceIsNoLink = settings.Coalescence != null ? settings.Coalescence[device.Coordinates].External == DeviceStatus.NoLink : device.IsNoLink;

            SiteProjection site = settings.Projection;

            builder.Append(string.Format("<tr id=\"ifc{0}\" class=\"hdwDevice tipped\" tip=\"{1}\">", device.Coordinates, GetDeviceTooltip(device, culture)));
            builder.Append(checkBoxMarkup);
            builder.Append("<th class=\"" + (deviceIsNoLink ? "nolink" : "normal") + "\"></th>");

            string deviceNickname = DeviceFormatter.Name(device, NamingPriority.LongAliasThenLongName);

            builder.Append("</td><td class=\"grdInstrumentName\"><nobr>" + SanitizationHelper.Sanitize(deviceNickname) + "</nobr></td>");

            if (settings.ShowRealTimeValues)
            {
                // The four status icons always appear in the order Door, Defrost, Fan, Compressor,
                // and only when real-time values are shown.
                builder.AppendFormat("<td class=\"grdIconsStatus\"><img src=\"{0}\" style=\"border-width: 0px;\"></td>", CurrentDeviceCategoryImage(device, ResourceCategory.Door));
                builder.AppendFormat("<td class=\"grdIconsStatus\"><img src=\"{0}\" style=\"border-width: 0px;\"></td>", CurrentDeviceCategoryImage(device, ResourceCategory.Defrost));
                builder.AppendFormat("<td class=\"grdIconsStatus\"><img src=\"{0}\" style=\"border-width: 0px;\"></td>", CurrentDeviceCategoryImage(device, ResourceCategory.Fan));
                builder.AppendFormat("<td class=\"grdIconsStatus\"><img src=\"{0}\" style=\"border-width: 0px;\"></td>", CurrentDeviceCategoryImage(device, ResourceCategory.Compressor));
            }

            if (settings.ShowChildrenCount)
            {
                // The count comes from the projection when there is one, which can be fewer than
                // device.Resources. With no projection, every resource of the device is counted.
                builder.Append("</td><td class=\"grdInstrumentName\"><nobr>" + string.Format("{0}", site?.ResourceCodomain(device.Coordinates).Count ?? device.Resources.Count()) + "</nobr></td>");
            }

            // Each literal carries the closing quote of the class attribute and the '>' of the
            // anchor, followed by the glyph. A grid that starts collapsed therefore shows "+", and
            // an expanded one shows "-".
            string expandOrCollapse = settings.StartCollapsed ? "grtExpandButton\">+" : "grtCollapseButton\">-";

            builder.Append("<td class=\"grdCmds\" style=\"width: 16px;\"><a href=\"javascript: void(0);\" onclick=\"toggleRow(this); return false;\" class=\"" + expandOrCollapse + "</a><input name=\"e0\" id=\"e0\" value=\"Exp\" type=\"hidden\"/></td></tr>");
        }

        private static void RenderDevicesForInterface(StringBuilder builder, IGeneralNetwork @interface, LiteGridSettings settings, CultureInfo culture, bool fluentLayout = false)
        {
            int columns = settings.Columns;
            SiteProjection site = settings.Projection;

            var devices = site.DeviceCodomain(@interface.Coordinates);

            // In fluent layout, devices follow one another in projection order. Otherwise a single
            // table row is built with Columns cells.
            if (fluentLayout)
            {
                foreach (var device in devices)
                {
                    RenderDevice(builder, device, settings, culture);
                }
            }
            else
            {
                // Every bucket is created empty before CreateBucketsSimple runs, because it only
                // appends and would fail on a null slot.
                List<IGeneralDevice>[] buckets = new List<IGeneralDevice>[columns];
                for (int i = 0; i < columns; i++) buckets[i] = new List<IGeneralDevice>();
                CreateBucketsSimple(buckets, @interface, settings);
                builder.Append("<tr>");
                for (int i = 0; i < columns; i++)
                {
                    builder.Append("<td width=1px style=\"vertical-align:top;\"><table>");
                    foreach (IGeneralDevice device in buckets[i])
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

        private static void RenderInterfaceHeader(StringBuilder builder, IGeneralNetwork @interface, LiteGridSettings settings, CultureInfo culture)
        {
            SiteProjection site = settings.Projection;
            string fieldbus = TranslationHelper.Inject(DeviceFormatter.InterfaceHardwareType(@interface));
            // The leading space separates the fieldbus text from the id span that precedes it.
            if (settings.ShowInterfaceId) fieldbus = " " + fieldbus;

            string name = DeviceFormatter.InterfaceName(@interface, string.Empty);
            // A non-empty interface name becomes " (name)". An empty one adds nothing.
            if (!string.IsNullOrEmpty(name)) name = " " + "(" + name + ")";

            // Pads the id to three characters and turns the spaces into dots. Id 5 becomes "5 ",
            // then " 5 ", then ".5.". Id 12 becomes ".12". Id 123 is unchanged.
            string address = settings.ShowInterfaceId ? @interface.Coordinates.Id.ToString(CultureInfo.InvariantCulture).PadRight(2).PadLeft(3).Replace(" ", ".") : "";

            // Both counts prefer the projection's view and fall back to everything on the
            // interface only when no projection is set. The singular label is used only for
            // exactly 1.
            int deviceCount = site?.DeviceCodomain(@interface.Coordinates).Count ?? @interface.Devices.Count();
            string devices = deviceCount == 1 ? DictionaryConstants.DEVICE[culture] : DictionaryConstants.DEVICES[culture];
            devices = devices.ToLower(culture);

            int resourceCount = site?.ResourceCodomain(@interface.Coordinates).Count ?? @interface.Resources().Count();
            string resources = resourceCount == 1 ? DictionaryConstants.RESOURCE[culture] : DictionaryConstants.RESOURCES[culture];
            resources = resources.ToLower(culture);

            PhysicalInterface physicalInterface = @interface as PhysicalInterface;
            string estimatedLoopTime = "";
            // The loop-time suffix appears only for physical interfaces when real-time values are
            // shown. Otherwise it stays empty and the header ends after the resource count.
            if (physicalInterface != null && settings.ShowRealTimeValues)
            {
                PhysicalInterfaceInfo i = physicalInterface.AcquisitionLoopInfo;
                string duration = Translation.TimeSpan(culture, i.EstimatedLoopTime, new TimeSpanFormat(TimeSpanElement.Seconds, TimeSpanElement.Minutes, true, true) { UseIsUnits = true, FractionalLastElement = false });
                // A null LoopCount is passed as 0 through GetValueOrDefault.
                estimatedLoopTime = "- <span><img src=\"" + WebImagesConstants.Count8(physicalInterface.LoopCount.GetValueOrDefault()) + "\" class=\"sunken\"/> " + SanitizationHelper.Sanitize(duration) + "</span>";
            }

            builder.Append("<div class=\"liteGridInterface\">" +
                           "<span class=\"idValue\">" + address + "</span>" +
                           "<span class=\"fieldbus\">" + SanitizationHelper.Sanitize(fieldbus) + "</span>" +
                           "<span class=\"address\">" + SanitizationHelper.Sanitize(name) + "</span> - " +
                           string.Format("{0} {1}, {2} {3} {4}", deviceCount, SanitizationHelper.Sanitize(devices), resourceCount, SanitizationHelper.Sanitize(resources), estimatedLoopTime) +
                           "</div>");
        }

        /// <summary>
        /// Gives the CSS class of each resource row. A resource type missing from this map makes
        /// the indexer in RenderResource throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ResourceType, string> MapResourceTypeCss = new Dictionary<ResourceType, string>
        {
            {ResourceType.Alarm, "hdwResAlarm"},
            {ResourceType.AnalogInput, "hdwResAnalog"},
            {ResourceType.AnalogOutput, "hdwResAnalog"},
            {ResourceType.DigitalInput, "hdwResDigital"},
            {ResourceType.DigitalOutput, "hdwResDigital"},
            {ResourceType.Status, "hdwResState"},
            {ResourceType.Unknown, "hdwResource"}
        };

        private static void RenderResource(StringBuilder builder, IGeneralResource resource, LiteGridSettings settings, bool @checked, CultureInfo culture)
        {
            // The sanitized coordinates are used for both the row id and the checkbox name. The
            // name "chkres_" plus coordinates is the form field that GetPostedData checks for
            // "on".
            string coords = SanitizationHelper.Sanitize(resource.Coordinates.ToString());
            builder.Append("<tr id=\"ifc" + coords + "\" class=\"hdwResource " + MapResourceTypeCss[resource.ResourceType] + "\">");

            // Checkbox
            builder.Append("<td class=\"liteGridRowCheck\"" + (settings.ShowSelectionCheckboxes ? "" : " style=\"display:none\"") + "><input type=\"checkbox\" " + (@checked ? "checked=\"checked\"" : string.Empty) + " id=\"chkres_" + coords + "\" name=\"chkres_" + coords + "\" value=\"on\" class=\"sgnSelector\"></td>");

            // Icona
            builder.Append("<th>&nbsp;</th>");
            
            // Nickname
            builder.Append("<td class=\"liteGridRowName\">" +
                           SanitizationHelper.Sanitize(ResourceFormatter.Name(culture, resource, NamingPriority.LongAliasThenLongName)) + "&nbsp;</td>");

            if (settings.ShowShortAlias)
            {
                // Short
                builder.Append("<td class=\"liteGridRowName\">" + SanitizationHelper.Sanitize(ResourceFormatter.Name(culture, resource, NamingPriority.ShortAlias)) + "</td>");
            }

            if (settings.ShowRealTimeValues)
            {
                // Valore
                builder.Append("<td class=\"liteGridRowValue\">");
                // With a coalescence, the value is built from the historical resource and device
                // entries with AsNumber set to true. Otherwise it comes from the resource's
                // current value with AsNumber false. Both paths use the same pattern and glyph
                // options.
                if (settings.Coalescence != null)
                {
                    var options = new ValuePresentationOptions
                    {
                        Culture = culture,
                        Fallback = true,
                        UseGlyphs = true,
                        IncludeMeasurementUnit = true,
                        UseMetadataGlyphs = true,
                        AsNumber = true,
                        Pattern = "{0} {1}"
                    };
                    HistoricalResourceValue res = settings.Coalescence[resource.Coordinates];
                    HistoricalDeviceValue dev = settings.Coalescence[resource.Device.Coordinates];
                    builder.Append(SanitizationHelper.Sanitize(ResourceFormatter.Value(res, dev, resource, options)));
                }
                else
                {
                    var options = new ValuePresentationOptions
                    {
                        Culture = culture,
                        Fallback = true,
                        UseGlyphs = true,
                        IncludeMeasurementUnit = true,
                        UseMetadataGlyphs = true,
                        AsNumber = false,
                        Pattern = "{0} {1}"
                    };
                    builder.Append(SanitizationHelper.Sanitize(ResourceFormatter.Value(resource.CurrentValue, options)));
                }

                builder.Append("</td>");
            }

            builder.Append("</tr>");
        }

        #endregion
    }

    /// <summary>
    /// Non statica, istanziata all'inizio della generazione della griglia su una pagina.
    /// </summary>
    internal sealed class LiteGridSettings
    {
        /// <summary>
        /// Backing field for SelectedResources. The getter replaces null with a new empty list, so
        /// readers never see null, and assigning null resets it to empty on the next read.
        /// </summary>
        private IEnumerable<BusinessObjects.Ids.ResourceCoordinates> _selectedResources;

        /// <summary>
        /// Numero di colonne.
        /// </summary>
        public int Columns;

        public string DeviceLongNameFilter;

        /// <summary>
        /// Coalescenza storica utilizzata per il recupero dei valori di device e risorse
        /// </summary>
        public HistoricalCoalescence Coalescence { get; set; }

        /// <summary>
        /// Elenco dei coordinate delle risorse attualmente selezionate
        /// </summary>
        public IEnumerable<BusinessObjects.Ids.ResourceCoordinates> SelectedResources
        {
            get { return _selectedResources ?? (_selectedResources = new List<BusinessObjects.Ids.ResourceCoordinates>()); }
            set { _selectedResources = value; }
        }

        /// <summary>
        /// Source of every interface, device and resource the grid draws. RenderLiteTable
        /// dereferences it directly, so it must be set before rendering.
        /// </summary>
        public SiteProjection Projection;
        public bool ShowChildrenCount;
        public bool ShowInterfaceId;
        public bool ShowRealTimeValues;
        public bool ShowSelectionCheckboxes;
        public bool ShowShortAlias;
        public bool StartCollapsed;
        public bool FluentRender;
    }
}
