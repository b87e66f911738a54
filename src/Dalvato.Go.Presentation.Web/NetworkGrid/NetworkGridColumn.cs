/*
 * Builds the HTML for one column of a three-level network grid: its colgroup entry, its header
 * cell and the cell it contributes to each data row. The owning grid control, held in Father,
 * supplies the culture, selection state, editable per-record values and the flags that disable
 * rows. Each method switches on the column's fixed ColumnType. DataRendering first checks that the
 * row object matches the grid level: a network at level one, a device at level two, a resource at
 * level three. It renders selection and icon cells itself and passes data columns to a per-level
 * renderer. A hidden column makes every public renderer return an empty string, so the colgroup,
 * the header and the rows keep the same column count.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Newtonsoft.Json;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Type is fixed at construction, but Visible can be changed later and affects every render
    /// call made after the change.
    /// </summary>
    public sealed class NetworkGridColumn
    {
        /// <summary>
        /// The owning grid control. Culture, selection checks, disable flags and the current
        /// editable values of names, delays, thresholds and scan ranges are all read from here at
        /// render time.
        /// </summary>
        private UC.NetworkGridControl Father { get; }

        /// <summary>
        /// A column built this way has type Empty, so DataRendering and HeaderRendering fall to
        /// their defaults and return "", while ColGroupRendering still emits a data col because
        /// Visible is true.
        /// </summary>
        public NetworkGridColumn(UC.NetworkGridControl father)
        {
            Father = father;
            Type = ColumnType.Empty;
            Visible = true;
        }

        /// <summary>
        /// Father is assumed non-null; most render paths dereference it without a check.
        /// </summary>
        public NetworkGridColumn(UC.NetworkGridControl father, ColumnType type, bool visible)
        {
            Father = father;
            Type = type;
            Visible = visible;
        }

        /// <summary>
        /// Produces the col element that matches this column's cell. It returns nothing when
        /// hidden, so the colgroup has the same count as the visible cells in each row.
        /// </summary>
        public string ColGroupRendering()
        {
            if (!Visible)
                return ("");

            // Selection columns get "sgnCmd", icon and alarm-status columns get "sgnIco", and
            // every other type, including Empty, gets "sgnData".
            switch (Type)
            {
                case ColumnType.CommandSelect:
                case ColumnType.CommandSelectExclusive:
                    return "<col class=\"sgnCmd\" />";

                case ColumnType.Icon:
                case ColumnType.Level1AlarmStatus:
                case ColumnType.Level2AlarmStatus:
                case ColumnType.Level3AlarmStatus:
                    return "<col class=\"sgnIco\" />";

                default:
                    return "<col class=\"sgnData\" />";
            }
        }

        /// <summary>
        /// Returns the single cell this column adds to the row for genericHardware at the given
        /// level. A hidden column returns "". A row object of the wrong kind for the level returns
        /// the literal "[ERROR]" instead of a cell.
        /// </summary>
        public string DataRendering(object genericHardware, GridLevel level)
        {
            if (!Visible)
                return ("");

            // Every candidate cast is tried with "as", so at most one of the three locals is
            // non-null for any given object. Each level check below tests only the local that
            // belongs to that level.
            var interfaceDto = genericHardware as NetworkGridNetworkDto;

            if (level == GridLevel.One && interfaceDto == null) return ("[ERROR]");

            var deviceDto = genericHardware as NetworkGridDeviceDTO;

            if (level == GridLevel.Two && deviceDto == null) return ("[ERROR]");

            var resourceDto = genericHardware as NetworkGridResourceDTO;

            if (level == GridLevel.Three && resourceDto == null) return ("[ERROR]");

            // These locals are shared by the selection and icon branches and are assigned inside
            // each branch before use.
            string checkboxAttributes, checkedAttribute, disabledAttribute;

            bool disabled, nolink;
            string sgnMask;

            switch (Type)
            {
                // Renders a checkbox whose name and id combine a level prefix (chkifc_, chkdev_,
                // chkres_) with the record Id, so every row's box is distinct within the page.
                // Being disabled wins over being checked: a disabled box is never marked checked
                // here.
                case ColumnType.CommandSelect:
                    checkboxAttributes = string.Empty;
                    checkedAttribute = string.Empty;
                    switch (level)
                    {
                        case GridLevel.One:
                            Debug.Assert(interfaceDto != null, "interfaceDto != null");
                            // A network whose status is Available gets a disabled box and is not
                            // asked about its selection.
                            if (interfaceDto.Status == PhysicalNetworkStatus.Available)
                            {
                                checkboxAttributes = " disabled=\"disabled\"";
                            }
                            else if (Father.IsNetworkSelected(interfaceDto))
                            {
                                checkedAttribute = " checked=\"checked\"";
                            }
                            return ("<td><input class=\"sgnSelector\" type=\"checkbox\" value=\"on\" name=\"chkifc_" + interfaceDto.Id + "\" id=\"chkifc_" + interfaceDto.Id + "\"" + checkedAttribute + checkboxAttributes + " /></td>");
                        case GridLevel.Two:
                            Debug.Assert(deviceDto != null, "deviceDto != null");

                            // A device is disabled if it is not enabled. Each of the other three
                            // conditions disables it only when the matching Father flag is on. For
                            // example, a no-link device is still selectable when
                            // DisableDevicesInNoLink is false.
                            if (!deviceDto.Enabled || (Father.DisableDevicesInNoLink && deviceDto.IsNoLink) || (Father.DisableDevicesWithoutCommands && !deviceDto.HasCommands) || (Father.DisableDevicesWithoutParameters && !deviceDto.HasParameters))
                            {
                                checkboxAttributes = " disabled=\"disabled\"";
                            }
                            else if (Father.IsDeviceSelected(deviceDto))
                            {
                                checkedAttribute = " checked=\"checked\"";
                            }
                            return ("<td><input class=\"sgnSelector\" type=\"checkbox\" value=\"on\" name=\"chkdev_" + deviceDto.Id + "\" id=\"chkdev_" + deviceDto.Id + "\"" + checkedAttribute + checkboxAttributes + " /></td>");
                        // Resource checkboxes are never disabled here. checkboxAttributes stays
                        // empty, so only a space is added where the attribute would go.
                        case GridLevel.Three:
                            Debug.Assert(resourceDto != null, "resourceDto != null");
                            if (Father.IsResourceSelected(resourceDto)) checkedAttribute = " checked=\"checked\"";
                            return ("<td style=\"min-width:16px;\"><input class=\"sgnSelector\" type=\"checkbox\" value=\"on\" name=\"chkres_" + resourceDto.Id + "\" id=\"chkres_" + resourceDto.Id + "\"" + checkedAttribute + " " + checkboxAttributes + " /></td>");
                        default:
                            return ("");
                    }

                // Renders radio buttons that share one name per level (radifc, raddev, radres). A
                // browser lets only one button in each group be checked at a time, and the value
                // carries the prefix plus the record Id.
                case ColumnType.CommandSelectExclusive:
                    switch (level)
                    {
                        case GridLevel.One:
                            Debug.Assert(interfaceDto != null, "interfaceDto != null");
                            var ifcId = interfaceDto.Id;
                            // Unlike the checkbox path, networks have no disabled case here,
                            // whatever their status.
                            checkedAttribute = Father.IsNetworkSelected(interfaceDto) ? "checked=\"checked\"" : "";
                            return ("<td><input class=\"sgnSelector\" type=\"radio\" name=\"radifc\" value=\"radifc" + ifcId + "\" " + checkedAttribute + "/></td>");
                        case GridLevel.Two:
                            Debug.Assert(deviceDto != null, "deviceDto != null");
                            // Father.IsDeviceSelectable decides first: a device that is not
                            // selectable is disabled and never shown as checked.
                            checkedAttribute = !Father.IsDeviceSelectable(deviceDto) ? "disabled=\"disabled\"" : Father.IsDeviceSelected(deviceDto) ? "checked=\"checked\"" : "";
                            return ("<td><input class=\"sgnSelector\" type=\"radio\" name=\"raddev\" value=\"raddev" + deviceDto.Id + "\" " + checkedAttribute + "/></td>");
                        case GridLevel.Three:
                            Debug.Assert(resourceDto != null, "resourceDto != null");
                            checkedAttribute = Father.IsResourceSelected(resourceDto) ? "checked=\"checked\"" : "";
                            return ("<td><input class=\"sgnSelector\" type=\"radio\" name=\"radres\" value=\"radres" + resourceDto.Id + "\" " + checkedAttribute + "/></td>");
                        default:
                            return ("");
                    }

                // Emits a header-style cell whose class signals the row's state. At level one both
                // flags stay false, so a network row always gets a plain "<th></th>". Resources
                // can only be disabled, never no-link.
                case ColumnType.Icon:
                    disabled = false;
                    nolink = false;
                    switch (level)
                    {
                        case GridLevel.One:
                            break;
                        case GridLevel.Two:
                            Debug.Assert(deviceDto != null, "deviceDto != null");
                            disabled = !deviceDto.Enabled;
                            nolink = deviceDto.IsNoLink;
                            break;
                        case GridLevel.Three:
                            Debug.Assert(resourceDto != null, "resourceDto != null");
                            disabled = !resourceDto.Enabled;
                            break;
                    }
                    // The common case, with neither flag set, skips building a class attribute.
                    if (!disabled && !nolink) return ("<th></th>");
                    // The mask always has a middle space. For example, disabled only gives
                    // "disabled " and Trim turns it into "disabled", while both flags give
                    // "disabled nolink".
                    sgnMask = (disabled ? "disabled" : string.Empty) + " " + (nolink ? "nolink" : string.Empty);
                    return ("<th class=\"" + sgnMask.Trim() + "\"></th>");

                // Network data columns use the "as" result. At level one it has already been
                // checked non-null above.
                case ColumnType.Level1Interface:
                case ColumnType.Level1License:
                case ColumnType.Level1EditButton:
                case ColumnType.Level1Port:
                case ColumnType.Level1Protocol:
                case ColumnType.Level1Profile:
                case ColumnType.Level1ProfileSelect:
                case ColumnType.Level1DevicesCount:
                case ColumnType.Level1ScanRange:
                case ColumnType.Level1ScanAddressMatrix:
                case ColumnType.Level1AlarmStatus:
                    return (Level1DataRendering(interfaceDto));

                case ColumnType.Level2Address:
                case ColumnType.Level2EditButton:
                case ColumnType.Level2CopyButton:
                case ColumnType.Level2PhysicalName_never_used:
                case ColumnType.Level2LogicalName_never_used:
                case ColumnType.Level2LogicalNameEdit:
                case ColumnType.Level2CalculatedName:
                case ColumnType.Level2PhysicalShortName_aka_model:
                case ColumnType.Level2LogicalShortName_never_used:
                case ColumnType.Level2LogicalShortNameEdit:
                case ColumnType.Level2CalculatedShortName:
                case ColumnType.Level2Profile:
                case ColumnType.Level2ProfileSelect:
                case ColumnType.Level2DeviceStateAfterScan:
                case ColumnType.Level2DeviceStateAfterOfflineScan:
                case ColumnType.Level2ResourcesCount:
                case ColumnType.Level2DeviceVersion:
                case ColumnType.Level2InstancePoli:
                case ColumnType.Level2InstancePort:
                case ColumnType.Level2InstanceCyclePeriodEdit:
                case ColumnType.Level2AlarmStatus:
                case ColumnType.Level2CommandResult:
                    // A direct cast is used here, so an object that is not a NetworkGridDeviceDTO
                    // throws InvalidCastException rather than returning "[ERROR]" as the level
                    // checks do.
                    return (Level2DataRendering((NetworkGridDeviceDTO)genericHardware));
                case ColumnType.Level3Code_never_used:
                case ColumnType.Level3PhysicalName:
                case ColumnType.Level3LogicalName:
                case ColumnType.Level3LogicalNameEdit:
                case ColumnType.Level3CalculatedName:
                case ColumnType.Level3PhysicalShortName_showsResourceCode:
                case ColumnType.Level3LogicalShortName:
                case ColumnType.Level3LogicalShortNameEdit:
                case ColumnType.Level3CalculatedShortName:
                case ColumnType.Level3AlarmDelay:
                case ColumnType.Level3AlarmDelayEdit:
                case ColumnType.Level3AlarmStatus:
                case ColumnType.Level3AlarmElapsedTime:
                case ColumnType.Level3Color:
                case ColumnType.Level3ColorEdit:
                case ColumnType.Level3DeviceStateAfterOfflineScan:
                case ColumnType.Level3UserDefinedAlarmThresholdLow:
                case ColumnType.Level3UserDefinedAlarmThresholdHigh:
                case ColumnType.Level3UserDefinedAlarmThresholdLowEdit:
                case ColumnType.Level3UserDefinedAlarmThresholdHighEdit:
                    // The same direct-cast behaviour applies for resource columns.
                    return (Level3DataRendering((NetworkGridResourceDTO)genericHardware));
                default:
                    return ("");
            }
        }

        /// <summary>
        /// Builds this column's header cell, labelled from culture-indexed dictionaries and
        /// sanitized. mergedColumnsInfo lets several narrow columns share one header cell.
        /// </summary>
        public string HeaderRendering(MergedColumnsInfo mergedColumnsInfo)
        {
            if (!Visible)
                return ("");

            // Headers index the dictionaries by Father.CultureCode, while the data renderers use
            // Father.CultureInfo.
            var culture = Father.CultureCode;

            // Built once as the plain header opener. Cases that need a minimum width call OpenTh
            // with a style instead.
            var th = OpenTh();
            switch (Type)
            {
                case ColumnType.Icon:
                case ColumnType.CommandSelect:
                case ColumnType.CommandSelectExclusive:
                case ColumnType.Level1AlarmStatus:
                case ColumnType.Level2AlarmStatus:
                case ColumnType.Level3AlarmStatus:
                    // Only the leader of a merged group emits a cell, spanning ColSpan columns,
                    // and the other members return "". For example, with leader CommandSelect and
                    // ColSpan 3, that column writes <th scope="col" colspan="3"></th> and the Icon
                    // and alarm columns in the group write nothing. This keeps the header's span
                    // total equal to the row's cell count.
                    return (mergedColumnsInfo.LeaderColumn == Type ? string.Format("<th scope=\"col\" colspan=\"{0}\"></th>", mergedColumnsInfo.ColSpan) : string.Empty);
                case ColumnType.Level1Interface:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.INTERFACE[culture]) + "</th>");
                case ColumnType.Level1DevicesCount:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.DEVICES[culture]) + "</th>");
                case ColumnType.Level1License:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ID[culture]) + "</th>");
                case ColumnType.Level1Port:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS[culture]) + "</th>");
                case ColumnType.Level1Profile:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.FIELDBUS[culture]) + "</th>");
                case ColumnType.Level1ProfileSelect:
                    // The editable and select types pair with a min-width header so their inputs
                    // have room. The width is set on the header only, not on the data cells.
                    return (OpenTh("min-width:150px") + SanitizationHelper.Sanitize(DictionaryConstants.FIELDBUS[culture]) + "</th>");
                case ColumnType.Level1ScanRange:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.DISCOVERY_RANGE[culture]) + "</th>");
                case ColumnType.Level1ScanAddressMatrix:
                    // Button, matrix and offline-scan columns get an empty but still present
                    // header, which keeps the header aligned with the data cells.
                    return (th + "</th>");
                case ColumnType.Level1Protocol:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.PROTOCOL[culture]) + "</th>");
                case ColumnType.Level1EditButton:
                    return (th + "</th>");
                case ColumnType.Level2Address:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ADDRESS[culture]) + "</th>");
                case ColumnType.Level2EditButton:
                    return (th + "</th>");
                case ColumnType.Level2CopyButton:
                    return (th + "</th>");
                case ColumnType.Level2PhysicalName_never_used:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.NAME[culture]) + "</th>");
                case ColumnType.Level2LogicalName_never_used:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ALIAS[culture]) + "</th>");
                case ColumnType.Level2LogicalNameEdit:
                    return (OpenTh("min-width:150px") + SanitizationHelper.Sanitize(DictionaryConstants.DESCRIPTION[culture]) + "</th>");
                case ColumnType.Level3Color:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.GRAPH[culture]) + "</th>");
                case ColumnType.Level3ColorEdit:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.GRAPH[culture]) + "</th>");
                case ColumnType.Level2CalculatedName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.DESCRIPTION[culture]) + "</th>");
                case ColumnType.Level2PhysicalShortName_aka_model:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.MODEL[culture]) + "</th>");
                case ColumnType.Level2LogicalShortName_never_used:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.SHORT_ALIAS[culture]) + "</th>");
                case ColumnType.Level2LogicalShortNameEdit:
                    return (OpenTh("min-width:50px") + SanitizationHelper.Sanitize(DictionaryConstants.SHORT_DESCRIPTION[culture]) + "</th>");
                case ColumnType.Level2CalculatedShortName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.SHORT_DESCRIPTION[culture]) + "</th>");
                case ColumnType.Level2Profile:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.FIELDBUS[culture]) + "</th>");
                case ColumnType.Level2ProfileSelect:
                    return (OpenTh("min-width:150px") + SanitizationHelper.Sanitize(DictionaryConstants.FIELDBUS[culture]) + "</th>");
                case ColumnType.Level2DeviceStateAfterScan:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.STATE[culture]) + "</th>");
                case ColumnType.Level2DeviceStateAfterOfflineScan:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.RESULT[culture]) + "</th>");
                case ColumnType.Level2DeviceVersion:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.VERSION[culture]) + "</th>");
                case ColumnType.Level2CommandResult:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.RESULT[culture]) + "</th>");
                case ColumnType.Level2ResourcesCount:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.RESOURCES[culture]) + "</th>");
                case ColumnType.Level2InstancePoli:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.MODEL[culture]) + "</th>");
                case ColumnType.Level2InstancePort:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.PORT[culture]) + "</th>");
                case ColumnType.Level2InstanceCyclePeriodEdit:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.PERIOD[culture]) + "</th>");
                case ColumnType.Level3Code_never_used:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.RESOURCE_CODE[culture]) + "</th>");
                case ColumnType.Level3PhysicalName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.NAME[culture]) + "</th>");
                case ColumnType.Level3LogicalName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ALIAS[culture]) + "</th>");
                case ColumnType.Level3LogicalNameEdit:
                    return (OpenTh("min-width:150px") + SanitizationHelper.Sanitize(DictionaryConstants.ALIAS[culture]) + "</th>");
                case ColumnType.Level3CalculatedName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.DESCRIPTION[culture]) + "</th>");
                case ColumnType.Level3PhysicalShortName_showsResourceCode:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.CODE[culture]) + "</th>");
                case ColumnType.Level3LogicalShortName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.SHORT_ALIAS[culture]) + "</th>");
                case ColumnType.Level3LogicalShortNameEdit:
                    return (OpenTh("min-width:50px") + SanitizationHelper.Sanitize(DictionaryConstants.SHORT_ALIAS[culture]) + "</th>");
                case ColumnType.Level3CalculatedShortName:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.SHORT_DESCRIPTION[culture]) + "</th>");
                case ColumnType.Level3AlarmDelay:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.DELAY_MINUTES[culture]) + "</th>");
                case ColumnType.Level3AlarmDelayEdit:
                    return (OpenTh("min-width:30px") + SanitizationHelper.Sanitize(DictionaryConstants.DELAY_MINUTES[culture]) + "</th>");
                case ColumnType.Level3AlarmElapsedTime:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.DURATION[culture]) + "</th>");
                case ColumnType.Level3DeviceStateAfterOfflineScan:
                    return (th + "</th>");
                case ColumnType.Level3UserDefinedAlarmThresholdLow:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ThresholdLow[culture]) + "</th>");
                case ColumnType.Level3UserDefinedAlarmThresholdHigh:
                    return (th + SanitizationHelper.Sanitize(DictionaryConstants.ThresholdHigh[culture]) + "</th>");
                case ColumnType.Level3UserDefinedAlarmThresholdLowEdit:
                    return (OpenTh("min-width:30px") + SanitizationHelper.Sanitize(DictionaryConstants.ThresholdLow[culture]) + "</th>");
                case ColumnType.Level3UserDefinedAlarmThresholdHighEdit:
                    return (OpenTh("min-width:30px") + SanitizationHelper.Sanitize(DictionaryConstants.ThresholdHigh[culture]) + "</th>");
                default:
                    return ("");
            }
        }

        /// <summary>
        /// Decides which branch every renderer takes. It is read-only after construction.
        /// </summary>
        public ColumnType Type { get; }

        /// <summary>
        /// Checked first by all three public renderers. When false, they return "".
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Renders a network row's cell for a Level1 column type. network is dereferenced without a
        /// null check, so the caller must pass a real network.
        /// </summary>
        private string Level1DataRendering(NetworkGridNetworkDto network)
        {
            var cultureInfo = Father.CultureInfo;
            switch (Type)
            {
                case ColumnType.Level1AlarmStatus:
                    return "<td class=\"ico\"><img src=\"/media/img/Networks/Alarms/AlarmActiveAnimated.gif\" /></td>";
                case ColumnType.Level1Interface:
                    return "<td>" + SanitizationHelper.Sanitize(network.DeviceType) + "</td>";
                case ColumnType.Level1License:
                    return "<td>" + network.Id + "</td>";
                case ColumnType.Level1EditButton:
                    return "<td class='td-edit-interface-button'><input type='button' class='edit-interface copy-edit-button' name=\"editinterface" + network.Id + "\" id=\"editinterface" + network.Id + "\" value='' title=\"" + SanitizationHelper.Sanitize(DictionaryConstants.EDIT[cultureInfo]) + "\"></td>";
                case ColumnType.Level1Port:
                    // LAN adapters and Modbus TCP interfaces are shown by network address, and
                    // every other hardware type by its COM port name. This value is written
                    // without sanitizing.
                    var port = network.HardwareType == NetworkInterfaceHardwareType.LanAdapter || network.HardwareType == NetworkInterfaceHardwareType.ModbusTcp ? network.Address : network.ComName;
                    return "<td>" + port + "</td>";
                case ColumnType.Level1Protocol:
                    // The protocol is stored as a string and parsed to an int for the translation
                    // lookup. int.Parse throws FormatException if it is not numeric.
                    var protocol = Translation.NetworkProtocol(cultureInfo, int.Parse(network.Protocol));
                    return "<td>" + SanitizationHelper.Sanitize(protocol) + "</td>";
                case ColumnType.Level1Profile:
                    // The profile enum is converted to its int value and looked up in the
                    // English-only dictionary, so this label does not follow the page culture.
                    var adapterProfile = EnglishDictionaryConstants.FieldBusCommunicationDictionary[(int)network.ScanAdapterProfile];
                    return "<td>" + SanitizationHelper.Sanitize(adapterProfile) + "</td>";
                case ColumnType.Level1ProfileSelect:
                    // The select name is "fieldbusifc" plus the network Id, which ties the posted
                    // value to its network.
                    var stringBuilder = new StringBuilder("<td><select name=\"fieldbusifc" + network.Id + "\">");
                    // This default interface-type string applies when DeviceType is null and the
                    // profile is neither LAN adapter variant. It picks which profile list is
                    // offered.
                    var networkInterfaceType = "TelevisGo";
                    // A null DeviceType means the type is inferred from the current profile. Only
                    // LanAdapter and LanAdapterWiFi change the label, and any other profile keeps
                    // the default.
                    if (network.DeviceType == null)
                    {
                        switch (network.ScanAdapterProfile)
                        {
                            case FieldBusCommunicationSettings.LanAdapter:
                                networkInterfaceType = "LAN Adapter";
                                break;
                            case FieldBusCommunicationSettings.LanAdapterWiFi:
                                networkInterfaceType = "LAN Adapter WiFi";
                                break;
                        }
                    }
                    else
                    {
                        networkInterfaceType = network.DeviceType;
                    }
                    // Only profiles valid for the resolved interface type are listed. If the
                    // current profile is not among them, no option is marked selected and the
                    // browser shows the first one.
                    foreach (var iop in EnglishDictionaryConstants.FieldBusCommunicationDictionaryByInterfaceType(networkInterfaceType))
                    {
                        var key = iop.Key;
                        var value = iop.Value;
                        // The option whose key equals the network's current profile number is
                        // marked selected.
                        var isSelected = key == (int)network.ScanAdapterProfile ? " selected=\"selected\"" : "";
                        stringBuilder.Append(string.Format("<option value=\"{0}\"{1}>{2}</option>", key, isSelected, SanitizationHelper.Sanitize(value)));
                    }
                    stringBuilder.Append("</select></td>");
                    return (stringBuilder.ToString());
                case ColumnType.Level1ScanRange:
                    // The current start and end come from Father, which may hold edited values.
                    // The option bounds come from the network's available scan range. Families and
                    // low addresses each get their own min/max pair.
                    var startFamily = Father.StartFamily(network);
                    var endFamily = Father.EndFamily(network);
                    var startAddress = Father.StartAddress(network);
                    var endAddress = Father.EndAddress(network);
                    var minFamily = network.AvailableScanRange.Min.Family;
                    var minAddress = network.AvailableScanRange.Min.LowAddress;
                    var maxFamily = network.AvailableScanRange.Max.Family;
                    var maxAddress = network.AvailableScanRange.Max.LowAddress;
                    // Each of the four selects is named with its own prefix plus the network Id,
                    // so the start family, start address, end family and end address post as
                    // separate fields.
                    var startFamilySelector = RangeSelectorRendering("startfamilyifc", network.Id, minFamily, startFamily, maxFamily);
                    var startAddressSelector = RangeSelectorRendering("startaddressifc", network.Id, minAddress, startAddress, maxAddress);
                    var endFamilySelector = RangeSelectorRendering("endfamilyifc", network.Id, minFamily, endFamily, maxFamily);
                    var endAddressSelector = RangeSelectorRendering("endaddressifc", network.Id, minAddress, endAddress, maxAddress);
                    // The FROM and TO labels are inserted without sanitizing, unlike most
                    // dictionary text in this class.
                    return "<td><table class=\"rangefromto\"><tr><td>" + DictionaryConstants.FROM[cultureInfo] + "</td><td>" +
                           startFamilySelector + "</td><td>" + startAddressSelector + "</td><td></td><td>" + DictionaryConstants.TO[cultureInfo] + "</td><td>" +
                           endFamilySelector + "</td><td>" + endAddressSelector + "</td></tr></table></td>";
                case ColumnType.Level1ScanAddressMatrix:
                    // Both inputs start empty. The visible count box is disabled, and browsers do
                    // not submit disabled controls. The address field is only hidden by style, so
                    // it is still submitted with the form.
                    return "<td><input type='text' name=\"selecteddevicecountforscan" + network.Id + "\" id=\"selecteddevicecountforscan" + network.Id + "\" value='' disabled style=\"width:50px;text-align:center;\"> <input type='text' name=\"selectedaddressforscan" + network.Id + "\" id=\"selectedaddressforscan" + network.Id + "\" value='' style=\"display:none;\"></td>";
                case ColumnType.Level1DevicesCount:
                    // This shows the number of devices the network DTO currently holds.
                    return string.Format("<td>{0}</td>", network.Devices.Count);
                default:
                    return ("");
            }
        }

        /// <summary>
        /// Renders a device row's cell for a Level2 column type. The branches build html and a
        /// single return hands it back; a type with no branch gives a lone space.
        /// </summary>
        private string Level2DataRendering(NetworkGridDeviceDTO device)
        {
            var cultureInfo = Father.CultureInfo;
            string html;
            switch (Type)
            {
                case ColumnType.Level2AlarmStatus:
                    string alarmStatusImageFilename;
                    // Sleeping and None share the sleeping image, and Active uses the animated
                    // one.
                    switch (device.AlarmsStatus)
                    {
                        case AlarmsStatus.Sleeping:
                            alarmStatusImageFilename = "AlarmSleeping.gif";
                            break;
                        case AlarmsStatus.Confirmed:
                            alarmStatusImageFilename = "AlarmConfirmed.gif";
                            break;
                        case AlarmsStatus.Active:
                            alarmStatusImageFilename = "AlarmActiveAnimated.gif";
                            break;
                        case AlarmsStatus.None:
                            alarmStatusImageFilename = "AlarmSleeping.gif";
                            break;
                        case AlarmsStatus.Ended:
                            alarmStatusImageFilename = "AlarmEnded.gif";
                            break;
                        default:
                            // An AlarmsStatus value outside the five listed throws instead of
                            // rendering a fallback image. The Level3 alarm column handles its
                            // unlisted states differently.
                            throw new ArgumentOutOfRangeException();
                    }
                    var alarmImgSrc = "/media/img/Networks/Alarms/" + alarmStatusImageFilename;
                    html = "<td class=\"ico\"><img src=\"" + alarmImgSrc + "\" /></td>";
                    break;

                case ColumnType.Level2Address:
                    html = "<td>" + device.NetworkAddress + "</td>";
                    break;

                case ColumnType.Level2EditButton:
                    html = "<td class='td-edit-button'><input type='button' class='edit-device copy-edit-button' name=\"editdev" + device.Id + "\" id=\"editdev" + device.Id + "\" value='' title=\"" + SanitizationHelper.Sanitize(DictionaryConstants.EDIT[cultureInfo]) + "\"></td>";
                    break;

                case ColumnType.Level2CopyButton:
                    html = "<td class='td-copy-button'><input type='button' class='copy-device copy-edit-button' name=\"copydev" + device.Id + "\" id=\"copydev" + device.Id + "\" value='' title=\"" + SanitizationHelper.Sanitize(DictionaryConstants.COPY_TO[cultureInfo]) + "\"></td>";
                    break;

                case ColumnType.Level2PhysicalName_never_used:
                    html = "<td>" + SanitizationHelper.Sanitize(device.PhysicalName) + "</td>";
                    break;

                case ColumnType.Level2LogicalName_never_used:
                    html = "<td>" + SanitizationHelper.Sanitize(device.LogicalName) + "</td>";
                    break;

                case ColumnType.Level2LogicalNameEdit:
                    // The value comes from Father, so an edited name survives re-rendering. The
                    // same sanitized text goes into data-original, which keeps the starting value
                    // beside the editable one.
                    var description = SanitizationHelper.Sanitize(Father.DeviceName(device));
                    html = "<td><input type=\"text\" name=\"descriptiondev" + device.Id + "\" id=\"descriptiondev" + device.Id + "\" value=\"" + description + "\" data-original=\"" + description + "\" /></td>";
                    break;

                case ColumnType.Level2CalculatedName:
                    // The name is cut to 50 characters with an ellipsis, and no title attribute
                    // keeps the full name.
                    var truncatedDeviceName = TruncateWithEllipsis(device.CalculatedName, 50);
                    html = "<td>" + SanitizationHelper.Sanitize(truncatedDeviceName) + "</td>";
                    break;

                case ColumnType.Level2PhysicalShortName_aka_model:
                    // The model name is the cell text, and the identification info appears as its
                    // hover title.
                    html = "<td title=\"" + SanitizationHelper.Sanitize(device.IdentificationInfo) + "\">" + SanitizationHelper.Sanitize(device.PhysicalShortName) + "</td>";
                    break;

                case ColumnType.Level2LogicalShortName_never_used:
                    html = "<td>" + SanitizationHelper.Sanitize(device.LogicalShortName) + "</td>";
                    break;

                case ColumnType.Level2LogicalShortNameEdit:
                    var shortDescription = SanitizationHelper.Sanitize(Father.DeviceShortName(device));
                    html = "<td><input type=\"text\" name=\"shortdescriptiondev" + device.Id + "\" id=\"shortdescriptiondev" + device.Id + "\" value=\"" + shortDescription + "\" /></td>";
                    break;

                case ColumnType.Level2CalculatedShortName:
                    html = "<td>" + SanitizationHelper.Sanitize(device.CalculatedShortName) + "</td>";
                    break;

                case ColumnType.Level2Profile:
                    var adapterProfile = EnglishDictionaryConstants.FieldBusCommunicationDictionary[(int)device.AdapterProfile];
                    html = "<td>" + SanitizationHelper.Sanitize(adapterProfile) + "</td>";
                    break;

                case ColumnType.Level2ProfileSelect:
                    var stringBuilder = new StringBuilder("<td><select name=\"fieldbusdev" + device.Id + "\">");
                    // The profile list is chosen by the device's parent network DeviceType. Unlike
                    // the network select, no fallback is applied when that is null.
                    var profileDictionary = EnglishDictionaryConstants.FieldBusCommunicationDictionaryByInterfaceType(device.Network.DeviceType);
                    foreach (var profileEntry in profileDictionary)
                    {
                        var profileKey = profileEntry.Key;
                        var profileName = profileEntry.Value;
                        var isSelected = profileKey == (int)device.AdapterProfile ? " selected=\"selected\"" : "";
                        stringBuilder.Append(string.Format("<option value=\"{0}\"{1}>{2}</option>", profileKey, isSelected, SanitizationHelper.Sanitize(profileName)));
                    }
                    stringBuilder.Append("</select></td>");
                    html = stringBuilder.ToString();
                    break;

                case ColumnType.Level2DeviceVersion:
                    html = "<td>" + SanitizationHelper.Sanitize(device.IdentificationInfo) + "</td>";
                    break;

                case ColumnType.Level2DeviceStateAfterScan:
                    // Maps the scan outcome to a localized word. None is shown as an error, and
                    // Unchanged is shown as a blank cell.
                    switch (device.DeviceState)
                    {
                        case DeviceState.New:
                            html = "<td>" + SanitizationHelper.Sanitize(DictionaryConstants.NEW[cultureInfo]) + "</td>";
                            break;
                        case DeviceState.None:
                            html = "<td>" + SanitizationHelper.Sanitize(DictionaryConstants.ERROR[cultureInfo]) + "</td>";
                            break;
                        case DeviceState.NotDetected:
                            // A device that was not detected is labelled "not detected" if it is
                            // still marked online, and "out of network" otherwise.
                            html = "<td>" + (device.IsOnLine ? SanitizationHelper.Sanitize(DictionaryConstants.NOT_DETECTED_MALE[cultureInfo]) : SanitizationHelper.Sanitize(DictionaryConstants.OUT_OF_NETWORK[cultureInfo])) + "</td>";
                            break;
                        case DeviceState.NotSupported:
                            html = "<td>" + SanitizationHelper.Sanitize(DictionaryConstants.NOT_SUPPORTED[cultureInfo]) + "</td>";
                            break;
                        case DeviceState.Replaced:
                            html = "<td>" + SanitizationHelper.Sanitize(DictionaryConstants.REPLACED[cultureInfo]) + "</td>";
                            break;
                        case DeviceState.Unchanged:
                            // Unchanged devices get an empty cell so that only changes stand out.
                            html = "<td> </td>";
                            break;
                        case DeviceState.Unknown:
                            html = "<td>" + SanitizationHelper.Sanitize(DictionaryConstants.UNKNOWN[cultureInfo]) + "</td>";
                            break;
                        default:
                            // Any unlisted state prints the enum's own string form.
                            html = string.Format("<td>{0}</td>", device.DeviceState);
                            break;
                    }
                    break;

                case ColumnType.Level2DeviceStateAfterOfflineScan:
                    // Each of the four matched outcomes gets a CSS class, an empty div for the
                    // styled marker and a localized label. Unlisted values print the enum's string
                    // form, as on the online-scan column.
                    switch (device.DeviceStateAfterOfflineScan)
                    {
                        case DeviceStateAfterOfflineScan.DeviceNotFound:
                            html = "<td class='offline-scan offline-scan-not-found'><div></div>" + SanitizationHelper.Sanitize(DictionaryConstants.NOT_FOUND[cultureInfo]) + "</td>";
                            break;
                        case DeviceStateAfterOfflineScan.DeviceFoundAndNoneOfEnabledResourcesMatched:
                            html = "<td class='offline-scan offline-scan-none-found'><div></div>" + SanitizationHelper.Sanitize(DictionaryConstants.NO_RESOURCES_MATCHED[cultureInfo]) + "</td>";
                            break;
                        case DeviceStateAfterOfflineScan.DeviceFoundAndSomeOfEnabledResourceMatched:
                            html = "<td class='offline-scan offline-scan-some-found'><div></div>" + SanitizationHelper.Sanitize(DictionaryConstants.SOME_RESOURTCES_MATCHED[cultureInfo]) + "</td>";
                            break;
                        case DeviceStateAfterOfflineScan.DeviceFoundAndAllOfEnabledResourcesMatched:
                            html = "<td class='offline-scan offline-scan-all-found'><div></div>" + SanitizationHelper.Sanitize(DictionaryConstants.ALL_RESOURCES_MATCHED[cultureInfo]) + "</td>";
                            break;
                        default:
                            // This fallback writes the raw enum value and adds no offline-scan
                            // class.
                            html = string.Format("<td>{0}</td>", device.DeviceStateAfterOfflineScan);
                            break;
                    }
                    break;

                case ColumnType.Level2CommandResult:
                    // A result is shown only for devices that are currently selected. Others get a
                    // blank cell even if they hold a stale result.
                    if (!Father.IsDeviceSelected(device))
                    {
                        html = "<td>&nbsp</td>";
                    }
                    else
                    {
                        if (device.CommandResult == null)
                        {
                            html = "<td>&nbsp</td>";
                        }
                        else
                        {
                            // CommandResult is a nullable bool. Null means no result yet, true
                            // means done, and false means an error.
                            if ((bool)device.CommandResult)
                            {
                                html = "<td><span class=\"highlight\">" + SanitizationHelper.Sanitize(DictionaryConstants.DONE[cultureInfo]) + "</span></td>";
                            }
                            else
                            {
                                // With an error message present, the error word carries tipTitle
                                // and tip attributes and the extra tipped-grid class, so the
                                // message can be shown as a tooltip. Without a message only the
                                // word is shown.
                                if (string.IsNullOrEmpty(device.CommandExecutionMessage))
                                {
                                    html = "<td><span class=\"highlight\">" + SanitizationHelper.Sanitize(DictionaryConstants.ERROR[cultureInfo]) + "</span></td>";
                                }
                                else
                                {
                                    html = "<td><span tipTitle=\"" + SanitizationHelper.Sanitize(DictionaryConstants.ERRORS[cultureInfo]) + "\" tip=\"" + SanitizationHelper.Sanitize(device.CommandExecutionMessage) + "\" class=\"highlight tipped-grid\">" + SanitizationHelper.Sanitize(DictionaryConstants.ERROR[cultureInfo]) + "</span></td>";
                                }
                            }
                        }
                    }
                    break;

                case ColumnType.Level2ResourcesCount:
                    // Shows online resources over all resources. For example, 3 of 5 resources
                    // online prints "3/5".
                    html = string.Format("<td>{0}/{1}</td>", device.Resources.Count((x) => x.IsOnLine), device.Resources.Count);
                    break;

                case ColumnType.Level2InstancePoli:
                    html = "<td>" + SanitizationHelper.Sanitize(device.InstancePoli) + "</td>";
                    break;

                case ColumnType.Level2InstancePort:
                    html = "<td>" + SanitizationHelper.Sanitize(device.InstancePort) + "</td>";
                    break;

                case ColumnType.Level2InstanceCyclePeriodEdit:
                    var cyclePeriod = device.InstanceCyclePeriod;
                    // The cycle period input is named "plcperiod" plus the device Id and is styled
                    // to 30% of the cell width.
                    html = "<td><input type=\"text\" name=\"plcperiod" + device.Id + "\" id=\"plcperiod" + device.Id + "\" value=\"" + SanitizationHelper.Sanitize(cyclePeriod) + "\" style=\"width: 30%;\" /></td>";
                    break;

                default:
                    // Column types with no branch here produce a single space, not a td element.
                    html = " ";
                    break;
            }
            return (html);
        }

        /// <summary>
        /// Renders a resource row's cell for a Level3 column type. The live lookup and both
        /// thresholds are fetched before the switch, for every column type, not only the ones that
        /// use them.
        /// </summary>
        private string Level3DataRendering(NetworkGridResourceDTO resource)
        {
            var cultureInfo = Father.CultureInfo;
            // The live resource is read from the supervisor's current site by the resource's
            // coordinates. Only the alarm-status branch uses it.
            var resourceLive = TheSupervisor.Instance.CurrentSite[resource.Coordinates];
            var resourceId = resource.Id;
            // Both thresholds come from Father, so edited values are what gets displayed, and they
            // are sanitized once for both the display and edit columns.
            var userDefinedAlarmThresholdHigh = SanitizationHelper.Sanitize(Father.UserDefinedAlarmThresholdHigh(resource));
            var userDefinedAlarmThresholdLow = SanitizationHelper.Sanitize(Father.UserDefinedAlarmThresholdLow(resource));

            switch (Type)
            {
                case ColumnType.Level3Color:
                    var viewColor = SanitizationHelper.Sanitize(resource.Color);
                    // The colour is shown as a div filled with that colour. The value attribute on
                    // the div mirrors the colour string.
                    return "<td style=\"width:20px;\"><div class=\"divColorView\" name=\"colorres" + resourceId + "\" id=\"colorres" + resourceId + "\" value=\"" + viewColor + "\" style=\"background-color:" + viewColor + ";\"></div></td>";
                case ColumnType.Level3ColorEdit:
                    var editColor = SanitizationHelper.Sanitize(resource.Color);
                    // The edit box uses a 0px font, so the colour string is not visible inside the
                    // input, and the background is set from the same value.
                    return "<td><input class=\"inpColorPicker\" type=\"text\" name=\"colorres" + resourceId + "\" id=\"colorres" + resourceId + "\" value=\"" + editColor + "\" style=\"font-size: 0px;background-color:'" + editColor + "';\" /></td>";
                case ColumnType.Level3AlarmStatus:
                    int? alarmPersistenceStateId = null;
                    // A link id is taken only when the live value is an alarm-state value with a
                    // current instance. In every other case alarmPersistenceStateId stays null and
                    // no link is made.
                    var value = resourceLive.CurrentValue as AlarmStateResourceValue;
                    if (value?.Alarm?.CurrentInstance != null)
                        alarmPersistenceStateId = value.Alarm.CurrentInstance.PersistenceState.Id;
                    string alarmStatusImageFilename;
                    // Suppressed and Inactive share the sleeping image. Any state not listed shows
                    // the not-computable image instead of throwing.
                    switch (resource.AlarmState)
                    {
                        case AlarmInternalState.Active: alarmStatusImageFilename = "AlarmActiveAnimated.gif"; break;
                        case AlarmInternalState.Suppressed:
                        case AlarmInternalState.Inactive: alarmStatusImageFilename = "AlarmSleeping.gif"; break;
                        case AlarmInternalState.Acknowledged: alarmStatusImageFilename = "AlarmConfirmed.gif"; break;
                        default: alarmStatusImageFilename = "AlarmNotComputable.gif"; break;
                    }
                    const string ALARM_HISTORY_LINK = "/Alarms/AlarmHistory03_dets.aspx";
                    const string ALARM_IMAGE_FOLDER = "/media/img/Networks/Alarms/";
                    // With an id, the image links to the alarm history page in a new tab, passing
                    // the id as the ai query value, for example ai=42. Without one, the image is
                    // shown plain.
                    return alarmPersistenceStateId.HasValue
                        ? string.Format("<td class=\"ico\"><a target=\"_blank\" href=\"{0}?ai={1}\"><img src=\"{2}{3}\" /></a></td>", ALARM_HISTORY_LINK, alarmPersistenceStateId.Value, ALARM_IMAGE_FOLDER, alarmStatusImageFilename)
                        : "<td class=\"ico\"><img src=\"" + ALARM_IMAGE_FOLDER + alarmStatusImageFilename + "\" /></td>";
                case ColumnType.Level3Code_never_used:
                    return "<td>" + SanitizationHelper.Sanitize(resource.ResourceCode) + "</td>";
                case ColumnType.Level3DeviceStateAfterOfflineScan:
                    // Only an explicit true is counted as matched. A null or false value gets the
                    // bad marker class.
                    return (resource.ResourceMatchedAfterOfflineScan == null || resource.ResourceMatchedAfterOfflineScan != true) ? "<td class='offline-scan offline-scan-bad'><div></div></td>" : "<td class='offline-scan offline-scan-good'><div></div></td>";
                case ColumnType.Level3PhysicalName:
                    var truncatedResourcePhysicalName = TruncateWithEllipsis(resource.PhysicalName, 50);
                    // The cell shows up to 50 characters, and the title attribute holds the full
                    // physical name for hovering.
                    return "<td title=\"" + SanitizationHelper.Sanitize(resource.PhysicalName) + "\">" + SanitizationHelper.Sanitize(truncatedResourcePhysicalName) + "</td>";
                case ColumnType.Level3LogicalName:
                    return "<td>" + SanitizationHelper.Sanitize(resource.LogicalName) + "</td>";
                case ColumnType.Level3LogicalNameEdit:
                    return "<td><input type=\"text\" name=\"descriptionres" + resourceId + "\" id=\"descriptionres" + resourceId + "\" value=\"" + SanitizationHelper.Sanitize(Father.ResourceName(resource)) + "\" /></td>";
                case ColumnType.Level3CalculatedName:
                    // The full name is shown as-is when LogicalShortName is null or the calculated
                    // name is at most 50 characters. Otherwise a truncated name is shown with the
                    // full text in the title.
                    return (resource.LogicalShortName == null || resource.CalculatedName.Length <= 50) ? "<td>" + SanitizationHelper.Sanitize(resource.CalculatedName) + "</td>" : "<td title=\"" + SanitizationHelper.Sanitize(resource.CalculatedName) + "\">" + SanitizationHelper.Sanitize(TruncateWithEllipsis(resource.CalculatedName, 50)) + "</td>";
                case ColumnType.Level3PhysicalShortName_showsResourceCode:
                    var truncatedResourcePhysicalShortName = TruncateWithEllipsis(resource.PhysicalShortName, 15);
                    // The short name is truncated to 15 characters, so a 20-character code shows
                    // its first 13 characters plus "...", with the full code in the title.
                    return "<td title=\"" + SanitizationHelper.Sanitize(resource.PhysicalShortName) + "\">" + SanitizationHelper.Sanitize(truncatedResourcePhysicalShortName) + "</ td>";
                case ColumnType.Level3LogicalShortName:
                    return "<td>" + SanitizationHelper.Sanitize(resource.LogicalShortName) + "</td>";
                case ColumnType.Level3LogicalShortNameEdit:
                    return "<td><input type=\"text\" name=\"shortdescriptionres" + resourceId + "\" id=\"shortdescriptionres" + resourceId + "\" value=\"" + SanitizationHelper.Sanitize(Father.ResourceShortName(resource)) + "\" /></td>";
                case ColumnType.Level3CalculatedShortName:
                    return "<td>" + SanitizationHelper.Sanitize(resource.CalculatedShortName) + "</td>";
                case ColumnType.Level3AlarmDelay:
                    // A delay is shown only for Alarm resources, and every other resource type
                    // gets a blank cell.
                    return (resource.ResourceType == ResourceType.Alarm) ? string.Format("<td>{0}</td>", Father.AlarmDelay(resource)) : "<td> </td>";
                case ColumnType.Level3AlarmDelayEdit:
                    // The delay input accepts at most 4 characters and is named "delayres" plus
                    // the resource Id.
                    return (resource.ResourceType == ResourceType.Alarm) ? "<td><input type=\"text\" name=\"delayres" + resourceId + "\" id=\"delayres" + resourceId + "\" " + string.Format("value=\"{0}\" ", Father.AlarmDelay(resource)) + "maxlength=\"4\" /></td>" : "<td> </td>";
                case ColumnType.Level3AlarmElapsedTime:
                    // The hover title pairs the localized begin label with AlarmActiveSince in its
                    // default string form, and the cell text is the elapsed time.
                    return string.Format("<td><span title=\"{0}: {1}\">", SanitizationHelper.Sanitize(DictionaryConstants.BEGIN[cultureInfo]), resource.AlarmActiveSince) + SanitizationHelper.Sanitize(resource.AlarmElapsedTime) + "</span></td>";
                case ColumnType.Level3UserDefinedAlarmThresholdLow:
                    // Thresholds apply only to Variable and ScanVariable resources. Other types
                    // get a blank cell in both the display and edit columns.
                    return (resource.ResourceType == ResourceType.Variable || resource.ResourceType == ResourceType.ScanVariable) ? "<td>" + userDefinedAlarmThresholdLow + "</td>" : "<td> </td>";
                case ColumnType.Level3UserDefinedAlarmThresholdHigh:
                    return (resource.ResourceType == ResourceType.Variable || resource.ResourceType == ResourceType.ScanVariable) ? "<td>" + userDefinedAlarmThresholdHigh + "</td>" : "<td> </td>";
                case ColumnType.Level3UserDefinedAlarmThresholdLowEdit:
                    return (resource.ResourceType == ResourceType.Variable || resource.ResourceType == ResourceType.ScanVariable) ? "<td><input type=\"text\" name=\"userdefinedalarmthresholdlowres" + resourceId + "\" id=\"userdefinedalarmthresholdlowres" + resourceId + "\" value=\"" + userDefinedAlarmThresholdLow + "\" maxlength=\"10\" /></td>" : "<td> </td>";
                case ColumnType.Level3UserDefinedAlarmThresholdHighEdit:
                    return (resource.ResourceType == ResourceType.Variable || resource.ResourceType == ResourceType.ScanVariable) ? "<td><input type=\"text\" name=\"userdefinedalarmthresholdhighres" + resourceId + "\" id=\"userdefinedalarmthresholdhighres" + resourceId + "\" value=\"" + userDefinedAlarmThresholdHigh + "\" maxlength=\"10\" /></td>" : "<td> </td>";
                default:
                    // Unlisted Level3 types still produce an empty td, so the row keeps its cell
                    // count.
                    return "<td> </td>";
            }
        }

        /// <summary>
        /// Opens a header cell with optional inline styles. The styles are joined by
        /// StringHelper.Listing with ';' and a closing ';' is added. For example,
        /// OpenTh("min-width:150px") gives &lt;th scope="col" style="min-width:150px;"&gt;.
        /// </summary>
        private string OpenTh(params string[] styles)
        {
            return (styles.Length == 0 ? "<th scope=\"col\">" : "<th scope=\"col\" style=\"" + StringHelper.Listing(styles, ";") + ";\">");
        }

        /// <summary>
        /// Builds a select named nameSuffix plus recordId, with one option for each integer across
        /// the range. The option whose number equals selectedValue is marked selected.
        /// </summary>
        private string RangeSelectorRendering(string nameSuffix, string recordId, int min, int selectedValue, int max)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("<select name=\"" + nameSuffix + recordId + "\">");
            // The bounds are ordered with Min and Max, so a reversed min and max still list the
            // full range. For example, min 5 and max 2 list 2, 3, 4 and 5.
            for (var i = Math.Min(min, max); i <= Math.Max(min, max); i++)
            {
                var isSelected = i == selectedValue ? " selected=\"selected\"" : "";
                // The value is the plain number, and the label is padded to two digits with "00".
                // For example, 7 gives value 7 and label "07". If selectedValue is outside the
                // range, no option is selected.
                stringBuilder.Append(string.Format("<option value=\"{0}\"{1}>{2:00}</option>", i, isSelected, i));
            }
            stringBuilder.Append("</select>");
            return (stringBuilder.ToString());
        }

        /// <summary>
        /// Shortens text for display. Null or empty input, or text at most maxlength long, is
        /// returned unchanged.
        /// </summary>
        private string TruncateWithEllipsis(string stringToTruncate, int maxlength)
        {
            // Longer text keeps maxlength - 2 characters and adds "...". For example, a
            // 60-character name with maxlength 50 becomes 48 characters plus the ellipsis, 51 in
            // total.
            return (string.IsNullOrEmpty(stringToTruncate) || stringToTruncate.Length <= maxlength) ? stringToTruncate : stringToTruncate.Substring(0, maxlength - 2) + "...";
        }
    }
}
