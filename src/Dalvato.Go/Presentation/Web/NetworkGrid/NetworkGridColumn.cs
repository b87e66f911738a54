/*
 * Builds the HTML for one column of a three-level grid, where level one holds networks, level two
 * holds devices and level three holds resources. It produces three pieces: the column's col
 * element, its header cell and its data cell for one row object. The column's ColumnType drives a
 * switch in each renderer. DataRendering first checks that the row object matches the grid level,
 * then renders the select and icon cells itself and hands every other type to a per-level helper.
 * Selection state, disable flags, culture, names, ranges, delays and thresholds come from the
 * owning NetworkGridControl. Labels are looked up in DictionaryConstants by culture and passed
 * through Sanitize before output.
 */
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.UC;
using System.Linq;
using System.Text;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// Each instance holds only a ColumnType, a visibility flag and its owning control, and keeps
    /// no per-row state, so one instance can render the header and every row of its column. Type is
    /// fixed at construction, while Visible can change later.
    /// </summary>
    public sealed class NetworkGridColumn
    {
        /// <summary>
        /// These codes are compared with DTO fields. NetworkStatusNoLink is checked against a
        /// network's PhysicalNetworkStatus. The hardware types choose which field the Port cell
        /// shows. The resource types decide whether the delay and threshold cells get content.
        /// </summary>
        const int NetworkStatusNoLink = 3;
        const int HardwareTypeGeneric = 2;
        const int HardwareTypeGlobalCacheGateway = 6;
        const int ResourceTypeAnalog = 1;
        const int ResourceTypeAlarm = 4;
        const int ResourceTypeSetpoint = 5;

        /// <summary>
        /// Used only by the level-three alarm cell. The level-one and level-two alarm cells spell
        /// the same folder path inline, so a path change has to be made in all three places.
        /// </summary>
        const string AlarmsImageFolder = "/media/img/Networks/Alarms/";
        const string AlarmDetailsPageUrl = "/Alarms/AlarmHistory03_dets.aspx";

        /// <summary>
        /// An Empty column is visible and still emits the default sgnData col element. It matches
        /// no case in DataRendering or HeaderRendering, so it produces no header or data markup.
        /// </summary>
        public NetworkGridColumn(NetworkGridControl father)
        {
            this.Father = father;
            this.Type = ColumnType.Empty;
            this.Visible = true;
        }

        /// <summary>
        /// The visible argument sets the initial state only; Visible can still be changed
        /// afterwards.
        /// </summary>
        public NetworkGridColumn(NetworkGridControl father, ColumnType type, bool visible)
        {
            this.Father = father;
            this.Type = type;
            this.Visible = visible;
        }

        public ColumnType Type { get; }

        bool _visible;
        /// <summary>
        /// Each of the three renderers tests this first and returns an empty string when it is
        /// false. A hidden column therefore adds nothing to the colgroup, the header row or any
        /// data row.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// The owning grid control. Every lookup that depends on grid-wide settings or the current
        /// selection goes through it: culture, IsNetworkSelected and similar, the Disable* flags,
        /// names, scan ranges, alarm delay and thresholds.
        /// </summary>
        NetworkGridControl Father { get; }

        /// <summary>
        /// Picks a CSS class for the col element from the column kind. Select columns get sgnCmd,
        /// icon and alarm-status columns get sgnIco, and every other type, including Empty, gets
        /// sgnData.
        /// </summary>
        public string ColGroupRendering()
        {
            if (!Visible) return string.Empty;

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
            };
        }

        /// <summary>
        /// Returns one data cell for a network, device or resource row, or "[ERROR]" when the
        /// object does not match the given level. Level values other than One, Two and Three skip
        /// all three checks. The caller must pass the level that the object belongs to, because the
        /// select cases cast on that level.
        /// </summary>
        public string DataRendering(object genericHardware, GridLevel level)
        {
            if (!Visible) return string.Empty;

            var isNetwork  = genericHardware is NetworkGridNetworkDto;
            // Each level test returns a plain "[ERROR]" text instead of a td element, so a
            // mismatch shows up in the rendered row rather than throwing a cast exception further
            // down.
            if (level == GridLevel.One && !isNetwork) return "[ERROR]";

            var isDevice = genericHardware is NetworkGridDeviceDto;
            if (level == GridLevel.Two && !isDevice) return "[ERROR]";

            var isResource = genericHardware is NetworkGridResourceDto;
            if (level == GridLevel.Three && !isResource) return "[ERROR]";

            switch (Type)
            {
                case ColumnType.CommandSelect:
                    {
                        // At most one of these two is ever filled. A disabled checkbox is never
                        // marked checked, and a checked one is never disabled.
                        var disabled = string.Empty;
                        var _checked = string.Empty;
                        switch (level)
                        {
                            case GridLevel.One:
                                {
                                    var network = (NetworkGridNetworkDto)genericHardware;

                                    // A network checkbox is disabled only when the owner's
                                    // DisableDevicesInterfaceInNoLink flag is on and the network's
                                    // physical status equals the no-link code. Otherwise its
                                    // checked state comes from the owner's selection.
                                    if (Father.DisableDevicesInterfaceInNoLink && network.PhysicalNetworkStatus == NetworkStatusNoLink)
                                    {
                                        disabled = " disabled=\"disabled\"";
                                    }
                                    else
                                    {
                                        _checked = Father.IsNetworkSelected(network) ? " checked=\"checked\"" : string.Empty;
                                    }

                                    // The name and id carry the network Id after the chkifc_
                                    // prefix, so each submitted checkbox identifies its record.
                                    // Devices use chkdev_ and resources use chkres_ in the same
                                    // way.
                                    return $"<td><input class=\"sgnSelector\" type=\"checkbox\" value=\"on\" name=\"chkifc_{network.Id}\" id=\"chkifc_{network.Id}\"{_checked}{disabled} /></td>";
                                }

                            case GridLevel.Two:
                                {
                                    var device = (NetworkGridDeviceDto)genericHardware;

                                    // Any one condition disables the device checkbox: the device
                                    // is not enabled, or an owner flag is set together with the
                                    // matching device condition (no link, no commands, no
                                    // parameters). For example, with DisableDevicesWithoutCommands
                                    // on, a device whose HasCommands is false is disabled even if
                                    // it is currently selected.
                                    if (!device.Enabled ||
                                        (Father.DisableDevicesInNoLink && device.IsNoLink) || 
                                        (Father.DisableDevicesWithoutCommands && !device.HasCommands) ||
                                        (Father.DisableDevicesWithoutParameters && !device.HasParameters)
                                        )
                                    {
                                        disabled = " disabled=\"disabled\"";
                                    }
                                    else
                                    {
                                        _checked = Father.IsDeviceSelected(device) ? " checked=\"checked\"" : string.Empty;
                                    }

                                    return $"<td><input class=\"sgnSelector\" type=\"checkbox\" value=\"on\" name=\"chkdev_{device.Id}\" id=\"chkdev_{device.Id}\"{_checked}{disabled} /></td>";
                                }

                            case GridLevel.Three:
                                {
                                    var resource = (NetworkGridResourceDto)genericHardware;

                                    // Resource checkboxes have no disable rule, so disabled stays
                                    // empty here and only the selection state is applied.
                                    _checked = Father.IsResourceSelected(resource) ? " checked=\"checked\"" : string.Empty;

                                    return $"<td style=\"min-width:16px;\"><input class=\"sgnSelector\" type=\"checkbox\" value=\"on\" name=\"chkres_{resource.Id}\" id=\"chkres_{resource.Id}\"{_checked} {disabled} /></td>";
                                }
                        }
                        // Reached only when level is none of One, Two or Three. Control then
                        // leaves the outer switch and the method returns an empty string.
                        break;
                    }

                case ColumnType.CommandSelectExclusive:
                    {
                        var _checked = string.Empty;

                        switch (level)
                        {
                            case GridLevel.One:
                                {
                                    var network = (NetworkGridNetworkDto)genericHardware;

                                    var recordId = network.Id;
                                    // Unlike the checkbox case, the attribute text has no leading
                                    // space, because the interpolated template below puts one
                                    // before it.
                                    _checked = Father.IsNetworkSelected(network) ? "checked=\"checked\"" : string.Empty;

                                    // All level-one radios share the name radifc, so the browser
                                    // keeps at most one of them checked. The value joins the
                                    // prefix and the record Id, for example radifc12, so the
                                    // submitted value names the chosen network.
                                    return $"<td><input class=\"sgnSelector\" type=\"radio\" name=\"radifc\" value=\"radifc{recordId}\" {_checked}/></td>";
                                }

                            case GridLevel.Two:
                                {
                                    var device = (NetworkGridDeviceDto)genericHardware;

                                    // For devices, being unselectable wins over being selected. A
                                    // device the owner reports as not selectable gets disabled in
                                    // place of checked, so it can never be shown as the chosen
                                    // radio.
                                    _checked = !Father.IsDeviceSelectable(device) ? "disabled=\"disabled\"" : 
                                        Father.IsDeviceSelected(device) ? "checked=\"checked\"" : string.Empty;

                                    return $"<td><input class=\"sgnSelector\" type=\"radio\" name=\"raddev\" value=\"raddev{device.Id}\" {_checked}/></td>";
                                }

                            case GridLevel.Three:
                                {
                                    var resource = (NetworkGridResourceDto)genericHardware;
                                    _checked = Father.IsResourceSelected(resource) ? "checked=\"checked\"" : string.Empty;

                                    return $"<td><input class=\"sgnSelector\" type=\"radio\" name=\"radres\" value=\"radres{resource.Id}\" {_checked}/></td>";
                                }
                        }
                        break;
                    }

                // Renders a status marker as a th cell whose class reflects the row's state.
                // Network rows, and any level other than Two or Three, keep both flags false and
                // so get a bare th.
                case ColumnType.Icon:
                    {
                        var disabled = false;
                        var nolink = false;

                        switch (level)
                        {
                            case GridLevel.Two:
                                {
                                    var device = (NetworkGridDeviceDto)genericHardware;
                                    // A device can be both disabled and without link. A resource
                                    // can only be disabled, because nolink stays false at level
                                    // three.
                                    disabled = !device.Enabled;
                                    nolink = device.IsNoLink;
                                    break;
                                }
                            case GridLevel.Three:
                                {
                                    var resource = (NetworkGridResourceDto)genericHardware;
                                    disabled = !resource.Enabled;
                                    break;
                                }
                        }

                        // A plain th is returned when neither state applies, so no empty class
                        // attribute is written.
                        if (!disabled && !nolink) return "<th></th>";

                        // The two words are joined with a space and then trimmed. Disabled only
                        // gives "disabled " and becomes "disabled". Nolink only gives " nolink"
                        // and becomes "nolink". Both give "disabled nolink".
                        var statuses = (disabled ? "disabled" : string.Empty) + " " + (nolink ? "nolink" : string.Empty);

                        return $"<th class=\"{statuses.Trim()}\"></th>";

                    }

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

                    // Level-one types are dispatched with an as-cast, while level-two and
                    // level-three types below use direct casts, which throw InvalidCastException
                    // if the object is not of that level.
                    return Level1DataRendering(genericHardware as NetworkGridNetworkDto);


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
                    // The column type names the level, so this cast requires the row object to be
                    // a device. A level-two column rendered for a resource row throws here.
                    return Level2DataRendering((NetworkGridDeviceDto)genericHardware);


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
                    // Resource types go to Level3DataRendering, which returns "<td> </td>" for
                    // types it leaves blank, so resource rows keep their column alignment.
                    return Level3DataRendering((NetworkGridResourceDto)genericHardware);
            };
            // Reached for Empty and any other type not listed above, and after a select case whose
            // level matched no inner case.
            return string.Empty;
        }

        /// <summary>
        /// Returns the th for this column, or an empty string when the column is hidden or merged
        /// under another column. Labels come from DictionaryConstants indexed by the owner's
        /// CultureCode and are passed through Sanitize.
        /// </summary>
        public string HeaderRendering(MergedColumnsInfo mergedColumnsInfo)
        {
            if (!Visible) return string.Empty;

            var cultureCode = Father.CultureCode;
            // The unstyled opening tag is built once. Edit and select columns that need a minimum
            // width call OpenTh with a style in place of it.
            var th = OpenTh();

            switch (Type)
            {
                case ColumnType.Icon:
                case ColumnType.CommandSelect:
                case ColumnType.CommandSelectExclusive:
                case ColumnType.Level1AlarmStatus:
                case ColumnType.Level2AlarmStatus:
                case ColumnType.Level3AlarmStatus:
                    // Icon, select and alarm-status columns can share one header. Only the column
                    // named as LeaderColumn emits a th, with colspan set to ColSpan; the others
                    // return nothing. With ColSpan 3, the leader writes colspan="3" and the two
                    // followers write nothing, so the header row still has one cell per data
                    // column.
                    if (mergedColumnsInfo.LeaderColumn != Type) return string.Empty;
                    return $"<th scope=\"col\" colspan=\"{mergedColumnsInfo.ColSpan}\"></th>";

                case ColumnType.Level1Interface:
                    return th + DictionaryConstants.INTERFACE[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1DevicesCount:
                    return th + DictionaryConstants.DEVICES[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1License:
                    return th + DictionaryConstants.ID[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1Port:
                    return th + DictionaryConstants.ADDRESS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1Profile:
                    return th + DictionaryConstants.FIELDBUS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1ProfileSelect:
                    // The min-width keeps the header at least as wide as the select element
                    // rendered in the data cells.
                    return OpenTh("min-width:150px") + DictionaryConstants.FIELDBUS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1ScanRange:
                    return th + DictionaryConstants.DISCOVERY_RANGE[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1ScanAddressMatrix:
                    // Button and matrix columns get an empty labelled header, which keeps one th
                    // per data cell.
                    return th + "</th>";

                case ColumnType.Level1Protocol:
                    return th + DictionaryConstants.PROTOCOL[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level1EditButton:
                    return th + "</th>";

                case ColumnType.Level2Address:
                    return th + DictionaryConstants.ADDRESS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2EditButton:
                    return th + "</th>";

                case ColumnType.Level2CopyButton:
                    return th + "</th>";

                case ColumnType.Level2PhysicalName_never_used:
                    return th + DictionaryConstants.NAME[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2LogicalName_never_used:
                    return th + DictionaryConstants.ALIAS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2LogicalNameEdit:
                    return OpenTh("min-width:150px") + DictionaryConstants.DESCRIPTION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3Color:
                    return th + DictionaryConstants.GRAPH[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3ColorEdit:
                    return th + DictionaryConstants.GRAPH[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2CalculatedName:
                    return th + DictionaryConstants.DESCRIPTION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2PhysicalShortName_aka_model:
                    return th + DictionaryConstants.MODEL[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2LogicalShortName_never_used:
                    return th + DictionaryConstants.SHORT_ALIAS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2LogicalShortNameEdit:
                    return OpenTh("min-width:50px") + DictionaryConstants.SHORT_DESCRIPTION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2CalculatedShortName:
                    return th + DictionaryConstants.SHORT_DESCRIPTION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2Profile:
                    return th + DictionaryConstants.FIELDBUS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2ProfileSelect:
                    return OpenTh("min-width:150px") + DictionaryConstants.FIELDBUS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2DeviceStateAfterScan:
                    return th + DictionaryConstants.STATE[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2DeviceStateAfterOfflineScan:
                    return th + DictionaryConstants.RESULT[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2DeviceVersion:
                    return th + DictionaryConstants.VERSION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2CommandResult:
                    return th + DictionaryConstants.RESULT[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2ResourcesCount:
                    return th + DictionaryConstants.RESOURCES[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2InstancePoli:
                    return th + DictionaryConstants.MODEL[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2InstancePort:
                    return th + DictionaryConstants.PORT[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level2InstanceCyclePeriodEdit:
                    return th + DictionaryConstants.PERIOD[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3Code_never_used:
                    return th + DictionaryConstants.RESOURCE_CODE[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3PhysicalName:
                    return th + DictionaryConstants.NAME[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3LogicalName:
                    return th + DictionaryConstants.ALIAS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3LogicalNameEdit:
                    return OpenTh("min-width:150px") + DictionaryConstants.ALIAS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3CalculatedName:
                    return th + DictionaryConstants.DESCRIPTION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3PhysicalShortName_showsResourceCode:
                    return th + DictionaryConstants.CODE[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3LogicalShortName:
                    return th + DictionaryConstants.SHORT_ALIAS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3LogicalShortNameEdit:
                    return OpenTh("min-width:50px") + DictionaryConstants.SHORT_ALIAS[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3CalculatedShortName:
                    return th + DictionaryConstants.SHORT_DESCRIPTION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3AlarmDelay:
                    return th + DictionaryConstants.DELAY_MINUTES[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3AlarmDelayEdit:
                    return OpenTh("min-width:30px") + DictionaryConstants.DELAY_MINUTES[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3AlarmElapsedTime:
                    return th + DictionaryConstants.DURATION[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3DeviceStateAfterOfflineScan:
                    return th + "</th>";

                case ColumnType.Level3UserDefinedAlarmThresholdLow:
                    return th + DictionaryConstants.ThresholdLow[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3UserDefinedAlarmThresholdHigh:
                    return th + DictionaryConstants.ThresholdHigh[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3UserDefinedAlarmThresholdLowEdit:
                    return OpenTh("min-width:30px") + DictionaryConstants.ThresholdLow[cultureCode].Sanitize() + "</th>";

                case ColumnType.Level3UserDefinedAlarmThresholdHighEdit:
                    return OpenTh("min-width:30px") + DictionaryConstants.ThresholdHigh[cultureCode].Sanitize() + "</th>";
            }

            return string.Empty;
        }

        /// <summary>
        /// Renders a level-one data cell for a network. Culture is taken as CultureInfo here, which
        /// the range labels use, while the edit label uses CultureCode.
        /// </summary>
        string Level1DataRendering(NetworkGridNetworkDto network)
        {
            var culture = Father.CultureInfo;

            switch (Type)
            {
                case ColumnType.Level1AlarmStatus:
                    // This cell shows the active-alarm image for every network, whatever the
                    // network's own state.
                    return "<td class=\"ico\"><img src=\"/media/img/Networks/Alarms/AlarmActiveAnimated.gif\" /></td>";

                case ColumnType.Level1Interface:
                    return $"<td>{network.DeviceType.Sanitize()}</td>";

                case ColumnType.Level1License:
                    return $"<td>{network.Id}</td>";

                case ColumnType.Level1EditButton:
                {
                    // The edit tooltip is looked up through DictionaryFacade.WithEntry, unlike the
                    // device edit button, which indexes DictionaryConstants.EDIT directly.
                    var edit = DictionaryFacade.WithEntry(Father.CultureCode, DictionaryConstants.EDIT).Sanitize();
                    return $"<td class='td-edit-interface-button'><input type='button' class='edit-interface copy-edit-button' name=\"editinterface{network.Id}\" id=\"editinterface{network.Id}\" value='' title=\"{edit}\"></td>";
                }

                case ColumnType.Level1Port:
                    
                    // Networks whose HardwareType is the generic or the gateway code show their
                    // Address. Every other hardware type shows ComName.
                    var address = (network.HardwareType == HardwareTypeGeneric || network.HardwareType == HardwareTypeGlobalCacheGateway) ? network.Address : network.ComName;
                    return $"<td>{address}</td>";

                case ColumnType.Level1Protocol:
                    
                    return $"<td>{network.ProtocolTranslation.Sanitize()}</td>";

                case ColumnType.Level1Profile:
                {
                        return $"<td>{network.ScanAdapterProfileTranslation.Sanitize()}</td>";
                }

                case ColumnType.Level1ProfileSelect:
                {
                    // The select name is fieldbusifc followed by the network Id, so the submitted
                    // profile can be matched to its network.
                    var adapters = new StringBuilder("<td><select name=\"fieldbusifc" + network.Id + "\">");
                    foreach (var option in network.FieldBusDictionary)
                    {
                        var itemValue = option.Key;
                        var itemText = option.Value;
                        // An option is marked selected when its key equals the network's
                        // ScanAdapterProfile. The key is the option value and the sanitized
                        // dictionary text is the label. If no key matches, no option is marked and
                        // the browser shows the first one.
                        var _selected = itemValue == network.ScanAdapterProfile ? " selected=\"selected\"" : string.Empty;
                        adapters.Append($"<option value=\"{itemValue}\"{_selected}>{itemText.Sanitize()}</option>");
                    }
                    adapters.Append("</select></td>");

                    return adapters.ToString();
                }

                case ColumnType.Level1ScanRange:
                {
                    // The owner's start and end values are cast to short and passed on as the
                    // preselected value of each select. The min and max bounds come from the
                    // network's available scan range.
                    var startFamily = (short)Father.StartFamily(network);
                    var endFamily = (short)Father.EndFamily(network);

                    var startAddress = (short)Father.StartAddress(network);
                    var endAddress = (short)Father.EndAddress(network);

                    var minFamily = network.AvailableScanRangeMinFamily;
                    var minAddress = network.AvailableScanRangeMinLowAddress;

                    var maxFamily = network.AvailableScanRangeMaxFamily;
                    var maxAddress = network.AvailableScanRangeMaxLowAddress;

                    // Four selects are built: start family, start address, end family and end
                    // address. Their names are the prefix followed by the network Id, for example
                    // startfamilyifc plus the Id. Family selects share one bound pair and address
                    // selects share the other.
                    var startFamilyDdl = RangeSelectorRendering("startfamilyifc", network.Id, minFamily, startFamily, maxFamily);
                    var startAddressDdl = RangeSelectorRendering("startaddressifc", network.Id, minAddress, startAddress, maxAddress);

                    var endFamilyDdl = RangeSelectorRendering("endfamilyifc", network.Id, minFamily, endFamily, maxFamily);
                    var endAddressDdl = RangeSelectorRendering("endaddressifc", network.Id, minAddress, endAddress, maxAddress);

                    // The From and To labels are indexed by CultureInfo and are not passed through
                    // Sanitize, unlike the other labels in this class.
                    return $"<td><table class=\"rangefromto\"><tr><td>{DictionaryConstants.FROM[culture]}</td><td>{startFamilyDdl}</td><td>{startAddressDdl}</td><td></td><td>{DictionaryConstants.TO[culture]}</td><td>{endFamilyDdl}</td><td>{endAddressDdl}</td></tr></table></td>";
                }

                case ColumnType.Level1ScanAddressMatrix:
                    // Two inputs keyed by network Id. The first is a disabled, narrow, centered
                    // text box. The second is a text box hidden by display:none. Both start with
                    // an empty value.
                    return $"<td><input type='text' name=\"selecteddevicecountforscan{network.Id}\" id=\"selecteddevicecountforscan{network.Id}\" value='' disabled style=\"width:50px;text-align:center;\"> <input type='text' name=\"selectedaddressforscan{network.Id}\" id=\"selectedaddressforscan{network.Id}\" value='' style=\"display:none;\"></td>";

                case ColumnType.Level1DevicesCount:
                    // A null Devices collection is shown as 0 rather than throwing.
                    return $"<td>{(network.Devices?.Count ?? 0)}</td>";
            }

            return string.Empty;
        }

        /// <summary>
        /// Renders a level-two data cell for a device. Types with no matching case return a single
        /// space and not a td element.
        /// </summary>
        string Level2DataRendering(NetworkGridDeviceDto device)
        {
            var cultureCode = Father.CultureCode;

            switch (Type)
            {
                case ColumnType.Level2AlarmStatus:
                {
                    string alarmStatus;

                    // Maps the device's numeric AlarmsStatus to an image file. None and Sleeping
                    // share the sleeping image.
                    switch ((AlarmsStatus)device.AlarmsStatus)
                    {
                        
                        case AlarmsStatus.Sleeping:
                            alarmStatus = "AlarmSleeping.gif";
                            break;

                        case AlarmsStatus.Confirmed:
                            alarmStatus = "AlarmConfirmed.gif";
                            break;

                        case AlarmsStatus.Active:
                            alarmStatus = "AlarmActiveAnimated.gif";
                            break;

                        case AlarmsStatus.None:
                            alarmStatus = "AlarmSleeping.gif";
                            break;

                        case AlarmsStatus.Ended:
                            alarmStatus = "AlarmEnded.gif";
                            break;

                        // Any value outside the five listed states throws here, and the exception
                        // escapes DataRendering. The level-three alarm cell instead falls back to
                        // a default image.
                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }

                    var imgUrl = "/media/img/Networks/Alarms/" + alarmStatus;
                    return "<td class=\"ico\"><img src=\"" + imgUrl + "\" /></td>";
                }

                case ColumnType.Level2Address:
                    return $"<td>{device.NetworkAddress}</td>";

                case ColumnType.Level2EditButton:
                    {
                        // The tooltip text is the localized edit label. The button's name and id
                        // carry the device Id after editdev.
                        var edit = DictionaryConstants.EDIT[cultureCode].Sanitize();
                        return $"<td class='td-edit-button'><input type='button' class='edit-device copy-edit-button' name=\"editdev{device.Id}\" id=\"editdev{device.Id}\" value='' title=\"{edit}\"></td>";
                    }

                case ColumnType.Level2CopyButton:
                    {
                        var copyTo = DictionaryConstants.COPY_TO[cultureCode].Sanitize();
                        return $"<td class='td-copy-button'><input type='button' class='copy-device copy-edit-button' name=\"copydev{device.Id}\" id=\"copydev{device.Id}\" value='' title=\"{copyTo}\"></td>";
                    }

                case ColumnType.Level2PhysicalName_never_used:
                    return $"<td>{device.PhysicalName.Sanitize()}</td>";

                case ColumnType.Level2LogicalName_never_used:
                    return $"<td>{device.LogicalName.Sanitize()}</td>";

                case ColumnType.Level2LogicalNameEdit:
                    {
                        // The edit box starts from the owner's DeviceName for the device. The same
                        // value is written to data-original, so the starting value stays on the
                        // element after the user changes the input.
                        var deviceName = Father.DeviceName(device).Sanitize();
                        return $"<td><input type=\"text\" name=\"descriptiondev{device.Id}\" id=\"descriptiondev{device.Id}\" value=\"{deviceName}\" data-original=\"{deviceName}\" /></td>";
                    }

                case ColumnType.Level2CalculatedName:
                    // Names longer than 50 characters are cut by TruncateWithEllipsis. A
                    // 60-character name becomes its first 48 characters plus "...".
                    return $"<td>{TruncateWithEllipsis(device.CalculatedName, 50).Sanitize()}</td>";

                case ColumnType.Level2PhysicalShortName_aka_model:
                    // The model cell shows PhysicalShortName, and hovering it shows the device's
                    // IdentificationInfo as the title.
                    return $"<td title=\"{device.IdentificationInfo}\">{device.PhysicalShortName.Sanitize()}</td>";

                case ColumnType.Level2LogicalShortName_never_used:
                    return $"<td>{device.LogicalShortName.Sanitize()}</td>";

                case ColumnType.Level2LogicalShortNameEdit:
                    {
                        var shorDeviceName = Father.DeviceShortName(device).Sanitize();
                        return $"<td><input type=\"text\" name=\"shortdescriptiondev{device.Id}\" id=\"shortdescriptiondev{device.Id}\" value=\"{shorDeviceName}\" /></td>";
                    }

                case ColumnType.Level2CalculatedShortName:
                    return $"<td>{device.CalculatedShortName.Sanitize()}</td>";

                case ColumnType.Level2Profile:
                    return $"<td>{device.AdapterProfileTranslation.Sanitize()}</td>";

                case ColumnType.Level2ProfileSelect:
                    {
                        // The select name is fieldbusdev followed by the device Id. The option
                        // whose key equals the device's AdapterProfile is preselected, in the same
                        // way as the network profile select.
                        var deviceAdapters = new StringBuilder("<td><select name=\"fieldbusdev" + device.Id + "\">");
                        foreach (var option in device.FieldBusDictionary)
                        {
                            var itemValue = option.Key;
                            var itemText = option.Value;
                            var _selected = itemValue == device.AdapterProfile ? " selected=\"selected\"" : string.Empty;
                            deviceAdapters.Append($"<option value=\"{itemValue}\"{_selected}>{itemText.Sanitize()}</option>");
                        }
                        deviceAdapters.Append("</select></td>");

                        return deviceAdapters.ToString();
                    }

                case ColumnType.Level2DeviceVersion:
                    return $"<td>{device.IdentificationInfo}</td>";

                case ColumnType.Level2DeviceStateAfterScan:
                    // Each known DeviceState maps to a localized word. Unchanged shows a blank
                    // cell and None is shown as the error label.
                    switch ((DeviceState)device.DeviceState)
                    {
                        case DeviceState.New:
                          return $"<td>{DictionaryConstants.NEW[cultureCode].Sanitize()}</td>";
                        case DeviceState.None:
                            return $"<td>{DictionaryConstants.ERROR[cultureCode].Sanitize()}</td>";
                        case DeviceState.NotDetected:
                            // Always provide information about the out of network states (OutOfNetwork - discovery not performed - and NotDetected - discovery performed and not found)
                            if (device.IsOnLine)
                                return $"<td>{DictionaryConstants.NOT_DETECTED_MALE[cultureCode].Sanitize()}</td>";
                            return $"<td>{DictionaryConstants.OUT_OF_NETWORK[cultureCode].Sanitize()}</td>";
                        case DeviceState.NotSupported:
                            return $"<td>{DictionaryConstants.MISSING_DRIVER[cultureCode].Sanitize()}</td>";
                        case DeviceState.Replaced:
                            return $"<td>{DictionaryConstants.REPLACED[cultureCode].Sanitize()}</td>";
                        case DeviceState.Unchanged:
                            return "<td> </td>";
                        case DeviceState.Unknown:
                            return $"<td>{DictionaryConstants.UNKNOWN[cultureCode].Sanitize()}</td>";
                        default:
                            // Values outside the listed states are printed as the raw DeviceState
                            // number.
                            return $"<td>{device.DeviceState}</td>";
                    }

                case ColumnType.Level2DeviceStateAfterOfflineScan:

                    // Each offline-scan outcome gets its own CSS class and an empty div before the
                    // localized text. Unlisted values print the raw number without any class.
                    switch ((DeviceStateAfterOfflineScan)device.DeviceStateAfterOfflineScan)
                    {
                        case DeviceStateAfterOfflineScan.DeviceNotFound:
                            return $"<td class='offline-scan offline-scan-not-found'><div></div>{DictionaryConstants.NOT_FOUND[cultureCode].Sanitize()}</td>";
                        case DeviceStateAfterOfflineScan.DeviceFoundAndNoneOfEnabledResourcesMatched:
                            return $"<td class='offline-scan offline-scan-none-found'><div></div>{DictionaryConstants.NO_RESOURCES_MATCHED[cultureCode].Sanitize()}</td>";
                        case DeviceStateAfterOfflineScan.DeviceFoundAndSomeOfEnabledResourceMatched:
                            return $"<td class='offline-scan offline-scan-some-found'><div></div>{DictionaryConstants.SOME_RESOURTCES_MATCHED[cultureCode].Sanitize()}</td>";
                        case DeviceStateAfterOfflineScan.DeviceFoundAndAllOfEnabledResourcesMatched:
                            return $"<td class='offline-scan offline-scan-all-found'><div></div>{DictionaryConstants.ALL_RESOURCES_MATCHED[cultureCode].Sanitize()}</td>";
                        default:
                            return $"<td>{device.DeviceStateAfterOfflineScan}</td>";
                    }

                case ColumnType.Level2CommandResult:
                    // Results are shown only for devices the owner reports as selected. Unselected
                    // devices get a blank cell even when a result exists.
                    if (!Father.IsDeviceSelected(device)) return "<td>&nbsp</td>";

                    if (!device.CommandResult.HasValue)
                        return "<td>&nbsp</td>";
                    else
                    {
                        // A null CommandResult gives a blank cell and true gives the done label.
                        // False gives the error label; when a CommandExecutionMessage is present,
                        // the span also carries the message and an errors title as tip attributes
                        // with the tipped-grid class.
                        if (device.CommandResult.Value)
                            return $"<td><span class=\"highlight\">{DictionaryConstants.DONE[cultureCode].Sanitize()}</span></td>";
                        else
                        {
                            if (string.IsNullOrEmpty(device.CommandExecutionMessage))
                                return $"<td><span class=\"highlight\">{DictionaryConstants.ERROR[cultureCode].Sanitize()}</span></td>";
                            else
                                return $"<td><span tipTitle=\"{DictionaryConstants.ERRORS[cultureCode].Sanitize()}\" tip=\"{device.CommandExecutionMessage.Sanitize()}\" class=\"highlight tipped-grid\">{DictionaryConstants.ERROR[cultureCode].Sanitize()}</span></td>";
                        }
                    }

                case ColumnType.Level2ResourcesCount:
                    // Shows online resources over all resources. With five resources of which
                    // three report IsOnLine, the cell reads 3/5.
                    return $"<td>{device.Resources.Count(x => x.IsOnLine)}/{device.Resources.Count}</td>";

                case ColumnType.Level2InstancePoli:
                    return $"<td>{device.InstancePoli.Sanitize()}</td>";

                case ColumnType.Level2InstancePort:
                    return $"<td>{device.InstancePort.Sanitize()}</td>";

                case ColumnType.Level2InstanceCyclePeriodEdit:
                    {
                        // The cycle period in seconds is written unformatted as the input value,
                        // in a field named plcperiod followed by the device Id.
                        var cyclePeriod = device.InstanceCyclePeriodInSeconds;
                        return $"<td><input type=\"text\" name=\"plcperiod{device.Id}\" id=\"plcperiod{device.Id}\" " +
                            $"value=\"{cyclePeriod}\" " +
                            $"style=\"width: 30%;\" /></td>";
                    }
            }

            // This fallback is a single space and not a td element, so an unmatched type adds no
            // cell to the row.
            return " ";
        }

        /// <summary>
        /// Renders a level-three data cell for a resource. Types that do not apply to the
        /// resource's ResourceType fall to the shared blank cell at the end, so resource rows keep
        /// one cell per column.
        /// </summary>
        string Level3DataRendering(NetworkGridResourceDto resource)
        {
            var recordId = resource.Id;
            // Both thresholds are fetched from the owner and sanitized before the switch, on every
            // call, even for column types that never use them.
            var hlimit = Father.UserDefinedAlarmThresholdHigh(resource).Sanitize();
            var llimit = Father.UserDefinedAlarmThresholdLow(resource).Sanitize();

            switch (Type)
            {
                case ColumnType.Level3Color:
                    return $"<td style=\"width:20px;\"><div class=\"divColorView\" name=\"colorres{recordId}\" id=\"colorres{recordId}\" value=\"{resource.Color.Sanitize()}\" style=\"background-color:{resource.Color.Sanitize()};\"></div></td>";

                case ColumnType.Level3ColorEdit:
                    return $"<td><input class=\"inpColorPicker\" type=\"text\" name=\"colorres{recordId}\" id=\"colorres{recordId}\" value=\"{resource.Color.Sanitize()}\" style=\"font-size: 0px;background-color:'{resource.Color.Sanitize()}';\" /></td>";

                case ColumnType.Level3AlarmStatus:
                    {
                        // A non-null AlarmInstanceId decides below whether the alarm image is
                        // wrapped in a link.
                        var hasRiconcilableAlarm = resource.AlarmInstanceId;

                        string alarmStatus;
                        // Maps the resource's AlarmInternalState to an image. Sleeping and
                        // Suppressed share one image, and any unlisted state uses the
                        // not-computable image instead of throwing.
                        switch ((AlarmInternalState)resource.AlarmInternalState)
                        {
                            case AlarmInternalState.Active:
                                alarmStatus = "AlarmActiveAnimated.gif";
                                break;

                            case AlarmInternalState.Sleeping:
                            case AlarmInternalState.Suppressed:
                                alarmStatus = "AlarmSleeping.gif";
                                break;

                            case AlarmInternalState.Confirmed:
                                alarmStatus = "AlarmConfirmed.gif";
                                break;

                            default:
                                alarmStatus = "AlarmNotComputable.gif";
                                break;
                        }

                        // Without an alarm instance the image is shown alone. With one, it links
                        // to the alarm details page in a new tab.
                        if (!hasRiconcilableAlarm.HasValue)
                        {
                            return $"<td class=\"ico\"><img src=\"{AlarmsImageFolder}{alarmStatus}\" /></td>";
                        }
                        else
                        {
                            // The query carries the instance id as ai. An instance id of 42 gives
                            // href="/Alarms/AlarmHistory03_dets.aspx?ai=42".
                            var query = $"ai={hasRiconcilableAlarm.Value}";
                            return $"<td class=\"ico\"><a target=\"_blank\" href=\"{AlarmDetailsPageUrl}?{query}\"><img src=\"{AlarmsImageFolder}{alarmStatus}\" /></a></td>";
                        }
                    }

                case ColumnType.Level3Code_never_used:
                    return $"<td>{resource.ResourceCode.Sanitize()}</td>";

                case ColumnType.Level3DeviceStateAfterOfflineScan:
                    // Only a true match gives the good class. Both false and null give the bad
                    // class.
                    return resource.ResourceMatchedAfterOfflineScan == true ? "<td class='offline-scan offline-scan-good'><div></div></td>"
                        : "<td class='offline-scan offline-scan-bad'><div></div></td>";

                case ColumnType.Level3PhysicalName:
                    // The full physical name goes in the title and the cell text is truncated to
                    // 50 characters.
                    return $"<td title=\"{resource.PhysicalName.Sanitize()}\">{TruncateWithEllipsis(resource.PhysicalName, 50).Sanitize()}</td>";

                case ColumnType.Level3LogicalName:
                    return $"<td>{resource.LogicalName.Sanitize()}</td>";

                case ColumnType.Level3LogicalNameEdit:
                    return $"<td><input type=\"text\" name=\"descriptionres{recordId}\" id=\"descriptionres{recordId}\" value=\"{Father.ResourceName(resource).Sanitize()}\" /></td>";

                case ColumnType.Level3CalculatedName:
                    // Unlike the helper used elsewhere, this keeps exactly the first 50 characters
                    // and appends "...". A 70-character name shows 50 characters plus "...", with
                    // the full name in the title. A null name skips the check and goes to the else
                    // branch.
                    if (resource.CalculatedName != null && resource.CalculatedName.Length > 50)
                    {
                        return $"<td title=\"{resource.CalculatedName.Sanitize()}\">{resource.CalculatedName.Substring(0, 50).Sanitize()}...</td>";
                    }
                    else
                    {
                        return $"<td>{resource.CalculatedName.Sanitize()}</td>";
                    }

                case ColumnType.Level3PhysicalShortName_showsResourceCode:
                    // The short name is cut with a limit of 15. A 20-character name becomes its
                    // first 13 characters plus "..."; the full value stays in the title.
                    return $"<td title=\"{resource.PhysicalShortName.Sanitize()}\">{TruncateWithEllipsis(resource.PhysicalShortName, 15).Sanitize()}</ td>";

                case ColumnType.Level3LogicalShortName:
                    return $"<td>{resource.LogicalShortName.Sanitize()}</td>";

                case ColumnType.Level3LogicalShortNameEdit:
                    return $"<td><input type=\"text\" name=\"shortdescriptionres{recordId}\" id=\"shortdescriptionres{recordId}\" value=\"{Father.ResourceShortName(resource).Sanitize()}\" /></td>";

                case ColumnType.Level3CalculatedShortName:
                    return $"<td>{resource.CalculatedShortName.Sanitize()}</td>";

                case ColumnType.Level3AlarmDelay:
                    // The delay is shown only for alarm-type resources. Other types break out to
                    // the blank cell at the end.
                    if (resource.ResourceType == ResourceTypeAlarm)
                        return $"<td>{Father.AlarmDelay(resource)}</td>";
                    break;

                case ColumnType.Level3AlarmDelayEdit:
                    if (resource.ResourceType == ResourceTypeAlarm)
                    {
                        var alarmDelay = Father.AlarmDelay(resource);
                        // The delay input is named delayres followed by the record Id and is
                        // limited to four characters.
                        return $"<td><input type=\"text\" name=\"delayres{recordId}\" id=\"delayres{recordId}\" " +
                                $"value=\"{alarmDelay}\" " +
                                $"maxlength=\"4\" /></td>";
                    }
                    break;

                case ColumnType.Level3AlarmElapsedTime:
                {
                    // The begin label is indexed by CultureInfo. The hover title joins it with
                    // AlarmActiveSince, and the visible text is AlarmElapsedTime.
                    var begin = DictionaryConstants.BEGIN[Father.CultureInfo];
                    return $"<td><span title=\"{begin}: {resource.AlarmActiveSince}\">{resource.AlarmElapsedTime}</span></td>";
                }

                case ColumnType.Level3UserDefinedAlarmThresholdLow:
                    // Low and high threshold cells apply only to analog and setpoint resources.
                    // Every other type falls through to the blank cell.
                    if (resource.ResourceType is ResourceTypeAnalog
                        or ResourceTypeSetpoint)
                    {
                        return $"<td>{llimit}</td>";
                    }
                    break;

                case ColumnType.Level3UserDefinedAlarmThresholdHigh:
                    if (resource.ResourceType is ResourceTypeAnalog
                        or ResourceTypeSetpoint)
                    {
                        return $"<td>{hlimit}</td>";
                    }
                    break;

                case ColumnType.Level3UserDefinedAlarmThresholdLowEdit:
                    if (resource.ResourceType is ResourceTypeAnalog
                        or ResourceTypeSetpoint)
                    {
                        // The threshold inputs are named by direction plus the record Id and allow
                        // up to ten characters.
                        return
                            $"<td><input type=\"text\" name=\"userdefinedalarmthresholdlowres{recordId}\" id=\"userdefinedalarmthresholdlowres{recordId}\" value=\"{llimit}\" maxlength=\"10\" /></td>";
                    }
                    else
                    {
                        // This else branch gives the same blank cell that the break after the
                        // high-threshold edit case reaches.
                        return "<td> </td>";
                    }

                case ColumnType.Level3UserDefinedAlarmThresholdHighEdit:
                    if (resource.ResourceType is ResourceTypeAnalog
                        or ResourceTypeSetpoint)
                    {
                        return
                            $"<td><input type=\"text\" name=\"userdefinedalarmthresholdhighres{recordId}\" id=\"userdefinedalarmthresholdhighres{recordId}\" value=\"{hlimit}\" maxlength=\"10\" /></td>";
                    }
                    break;
            }
            // The shared blank cell for non-applicable or unmatched types, which keeps the row
            // aligned with its headers.
            return "<td> </td>";
        }

        /// <summary>
        /// Builds the opening header tag. With no styles it is a plain scoped th. With styles they
        /// are joined by semicolons and given a closing semicolon, so OpenTh("min-width:150px")
        /// yields style="min-width:150px;".
        /// </summary>
        string OpenTh(params string[] styles)
        {
            return styles.Any()
                ? "<th scope=\"col\" style=\"" + string.Join(";", styles) + ";\">"
                : "<th scope=\"col\">";
        }

        /// <summary>
        /// Builds a select whose name is nameSuffix followed by recordId, with one option per
        /// integer in the range and the option equal to selectedValue preselected.
        /// </summary>
        string RangeSelectorRendering(string nameSuffix, string recordId, int min, int selectedValue, int max)
        {
            var code = new StringBuilder();
            code.Append("<select name=\"" + nameSuffix + recordId + "\">");
            // The bounds are ordered first, so reversed input still gives an ascending list. With
            // min 5 and max 2, the loop runs from 2 to 5. If min equals max, there is exactly one
            // option.
            var rangeMin = System.Math.Min(min, max);
            var rangeMax = System.Math.Max(min, max);

            for (var i = rangeMin; i <= rangeMax; ++i)
            {
                var _selected = i == selectedValue ? " selected=\"selected\"" : string.Empty;
                // Option labels use the format 00, so 3 displays as 03 while its value stays 3.
                // Values of 100 or more are shown with all their digits.
                code.Append($"<option value=\"{i}\"{_selected}>{i:00}</option>");
            }
            code.Append("</select>");
            return code.ToString();
        }
    
        /// <summary>
        /// Shortens text longer than maxlength by keeping maxlength minus 2 characters and
        /// appending "...". With maxlength 50, a 60-character string keeps 48 characters and ends
        /// up 51 characters long.
        /// </summary>
        private string TruncateWithEllipsis(string stringToTruncate, int maxlength)
        {
            // Null and empty input are returned unchanged, so callers such as Sanitize receive the
            // same null or empty value.
            if (string.IsNullOrEmpty(stringToTruncate))
                return stringToTruncate;

            return stringToTruncate.Length <= maxlength
                ? stringToTruncate
                : stringToTruncate.Substring(0, maxlength - 2) + "...";
        }

    }
}
