/*
 * Renders the HTML progress view for the supervisor's most recent device discovery. GetProgress
 * lays each interface discoverer out in a grid, skipping the algorithms interface. An enabled one
 * gets a header with percent done and found/scanned counts, an address map from GetDiscoveryTable
 * and a list of found devices. GetDiscoveryTable first builds one DiscoveryFamily per family in
 * the scan range, holding the state of addresses 0 to 15. It then renders one row per family that
 * has planned addresses and collapses runs of families with none into a single placeholder row.
 * The header row is built once and cached in a static field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Discovery;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public static class DiscoveryFeedbackHelper
    {
        /// <summary>
        /// Cached header row; it does not depend on any input, so RenderHeader builds it on the
        /// first call and every later call returns the same string.
        /// </summary>
        private static string discoveryReportTableHeader;

        public static string GetProgress(CultureInfo culture, int maxColumns)
        {
            var interfaceDiscoverers = TheSupervisor.Instance.LastDiscoverer.InterfaceDiscoverers
                .Where(x => x.Interface.Id != GenericSettings.AlgorithmsInterfaceIdentifier).ToList();
            var stringBuilder = new StringBuilder();

            // maxColumns is passed through Between(1, 5) before it is used as the divisor for the
            // row count below.
            maxColumns = maxColumns.Between(1, 5);

            // Example: 7 discoverers and maxColumns 3 give 3 columns and Ceiling(7/3) = 3 rows; 2
            // discoverers and maxColumns 5 give 2 columns and 1 row. The 1M forces decimal
            // division, because integer division would truncate 7/3 to 2 and drop the last row.
            // With no discoverers both counts are 0 and only the empty table tags are written.
            var numberOfColumns = Math.Min(interfaceDiscoverers.Count, maxColumns);
            var numberOfRows = Convert.ToInt32(Math.Ceiling(1M * interfaceDiscoverers.Count / maxColumns));

            stringBuilder.Append(@"<table class=""discoveryLayout"">");
            for (var row = 0; row < numberOfRows; row++)
            {
                stringBuilder.Append(@"<tr>");
                for (var column = 0; column < numberOfColumns; column++)
                {
                    // Cells fill row by row, so the last row may be short: with 7 discoverers in 3
                    // columns, row 2 columns 1 and 2 give indexes 7 and 8 and emit no cell.
                    var index = row * numberOfColumns + column;
                    if (index >= interfaceDiscoverers.Count)
                    {
                        continue;
                    }

                    var interfaceDiscoverer = interfaceDiscoverers[index];
                    // Dashed borders appear only between cells: a right border on every column but
                    // the last, and a bottom border on every row but the last.
                    var tdStyle =
                        (column + 1 < numberOfColumns ? "border-right: 1px dashed lightgrey; " : "")
                        + (row + 1 < numberOfRows ? "border-bottom: 1px dashed lightgrey;" : "");
                    stringBuilder.Append(@"<td style=""" + tdStyle + @""">");

                    // A disabled interface shows only its greyed name and the lower-cased "not
                    // detected" text, with no address map or device list.
                    if (!interfaceDiscoverer.IsEnabled)
                    {
                        stringBuilder.Append(@"<p class=""interfaceHeader"" style=""color:grey;""><b>"
                                             + SanitizationHelper.Sanitize(interfaceDiscoverer.Interface.Name)
                                             + @"</b> &mdash; "
                                             + SanitizationHelper.Sanitize(
                                                 DictionaryConstants.NOT_DETECTED_FEMALE[culture].ToLower(culture))
                                             + @"</p>");
                    }
                    else
                    {
                        var foundDevices = interfaceDiscoverer.DiscoveredDeviceInfoList;

                        stringBuilder.Append(@"<p class=""interfaceHeader""><b>"
                                             + SanitizationHelper.Sanitize(interfaceDiscoverer.Interface.Name)
                                             + @"</b> &mdash; "
                                             + string.Format("{0:P00} &mdash; ", interfaceDiscoverer.ProgressPercent)
                                             + SanitizationHelper.Sanitize(
                                                 DictionaryConstants.FOUND_DEVICES[culture].ToLower(culture))
                                             + " "
                                             + string.Format("{0}/{1}", foundDevices.Count,
                                                 interfaceDiscoverer.ScanRange.Count())
                                             + @"</p>");

                        stringBuilder.Append(@"<p>" + GetDiscoveryTable(interfaceDiscoverer) + @"</p>");

                        stringBuilder.Append(@"<p class=""foundDeviceList"">");
                        // The flag writes a line break between entries but not before the first,
                        // so a list with one device has no break at all.
                        var first = true;
                        foreach (var foundDevice in foundDevices)
                        {
                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                stringBuilder.Append(@"<br/>");
                            }

                            stringBuilder.Append(string.Format("{0} &nbsp;&nbsp; {1}", foundDevice.Id,
                                SanitizationHelper.Sanitize(foundDevice.Name)));
                        }

                        stringBuilder.Append(@"</p>");
                    }

                    stringBuilder.Append(@"</td>");
                }

                stringBuilder.Append(@"</tr>");
            }

            stringBuilder.Append(@"</table>");
            var result = stringBuilder.ToString();
            return result;
        }

        /// <summary>
        /// Maps each address state to the CSS class of its cell; Unplanned and any other state get
        /// an empty class.
        /// </summary>
        private static string GetAddressClass(AddressDiscoveryState state)
        {
            switch (state)
            {
                case AddressDiscoveryState.ScanInProgress:
                    return "toBeScanned";
                case AddressDiscoveryState.ResponseReceived:
                    return "hit";
                case AddressDiscoveryState.Identified:
                    return "identified";
                case AddressDiscoveryState.NoResponse:
                    return "miss";
                default:
                    return "";
            }
        }

        private static string GetDiscoveryTable(InterfaceDiscoverer discoverer)
        {
            // Costruzione del log già trasformato in una struttura-dati
            var families = new List<DiscoveryFamily>();
            // With an empty scan range no family is built and the table holds only the header row.
            if (!discoverer.ScanRange.IsEmpty)
            {
                // Every family from Min to Max inclusive gets an entry, including families with
                // nothing planned. Each entry stores all 16 addresses, which RenderFamilyRow
                // relies on when it reads States[0] to States[15].
                for (var family = discoverer.ScanRange.Min.Family;
                    family <= discoverer.ScanRange.Max.Family;
                    family++)
                {
                    var discoveryFamily = new DiscoveryFamily(family);
                    families.Add(discoveryFamily);

                    for (var address = 0; address <= 15; address++)
                    {
                        var state = discoverer[new DeviceId(family, address)];
                        // A family stays empty only if all 16 of its addresses are Unplanned.
                        if (state != AddressDiscoveryState.Unplanned)
                        {
                            discoveryFamily.IsEmpty = false;
                        }

                        discoveryFamily.States.Add(address, state);
                    }
                }
            }

            // Renderizzazione della tabella HTML
            var table = "";
            table += @"<table class=""discoveryTable"">";
            table += RenderHeader();

            // Collects the numbers of consecutive empty families; the lambda gives the successor
            // of a family number.
            var voidFamilies = new RangeSet<int>(family => family + 1);
            foreach (var family in families)
            {
                // A non-empty family first flushes any pending empty families as one placeholder
                // row. Example: families 1 and 2 empty and 3 used give a "···" row, then row 03.
                // Empty families after the last used one are never flushed, so they produce no
                // row.
                if (!family.IsEmpty)
                {
                    table += RenderVoidFamiliesRow(voidFamilies);
                    table += RenderFamilyRow(family);
                }
                else
                {
                    voidFamilies.Add(family.Family);
                }
            }

            table += @"</table>";
            return table;
        }

        private static string RenderFamilyRow(DiscoveryFamily family)
        {
            // D2 pads the family number to two digits, so 3 prints as "03".
            var result = string.Format("<tr><td class=\"firstColumn\">{0:D2}</td>", family.Family);
            for (var i = 0; i <= 15; i++)
            {
                var addressClass = GetAddressClass(family.States[i]);
                result = result + "<td class=\"" + addressClass + "\">&nbsp;</td>";
            }

            result += "</tr>";
            return result;
        }

        private static string RenderHeader()
        {
            if (!string.IsNullOrEmpty(discoveryReportTableHeader))
            {
                return discoveryReportTableHeader;
            }

            // Labels the first column, then the address columns 00 to 15 in the same order the
            // family rows use.
            var header = "<tr><th class=\"firstColumn\">FAA</th>";
            for (var address = 0; address <= 15; address++)
            {
                header += string.Format("<th>{0:D2}</th>", address);
            }

            header += "</tr>";
            discoveryReportTableHeader = header;
            return header;
        }

        private static string RenderVoidFamiliesRow(RangeSet<int> voidFamilies)
        {
            // The set is cleared once it is rendered, so the next run of empty families starts
            // again from nothing. The placeholder spans 16 cells to line up with the address
            // columns.
            if (voidFamilies.IsEmpty)
            {
                return "";
            }

            voidFamilies.Clear();
            return "<tr class=\"empty\"><td class=\"firstColumn\">···</td><td colspan=\"16\"></td>";
        }

        private class DiscoveryFamily
        {
            /// <summary>
            /// Created on first access to States, with capacity for the 16 addresses of a family.
            /// </summary>
            private Dictionary<int, AddressDiscoveryState> _states;

            public DiscoveryFamily(int family)
            {
                this.Family = family;
                // Starts empty; GetDiscoveryTable clears the flag when it finds any planned
                // address.
                this.IsEmpty = true;
            }

            public int Family { get; }

            public bool IsEmpty { get; set; }

            public Dictionary<int, AddressDiscoveryState> States
            {
                get { return this._states ?? (this._states = new Dictionary<int, AddressDiscoveryState>(16)); }
            }
        }
    }
}
