/*
 * Builds an HTML grid of networks, the devices on each network and the resources of each device,
 * as up to three levels of nested tables, and reads the user's edits back from the posted form.
 * During pre-render, Render fills one shared StringBuilder by walking Networks from the top down.
 * For each level it asks that level's column objects for colgroup, header and cell markup, then
 * writes the result into the litGrid literal along with a hidden marker field. On a postback, the
 * static LoadPostedItems checks for that marker and reads fields named by a prefix plus an id into
 * a tree of posted info, which MapToDto copies into DTOs. When KeepPostedData is set and
 * PostedData is assigned, the public accessors prefer the posted values over the DTO values, so a
 * redisplayed grid keeps what the user entered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// The hosting page configures the control through its properties. Column visibility,
    /// ShowLevel, the check flags, Networks and PostedData must all be set before pre-render,
    /// because Render reads them only during OnPreRender.
    /// </summary>
    public class NetworkGridControl : System.Web.UI.UserControl
    {

        /// <summary>
        /// RemoveInvalidCharacter strips these strings from posted device and resource names. Each
        /// entry is removed wherever it appears, so "Pump &lt;A&gt;!" becomes "Pump A".
        /// </summary>
        private static readonly string[] InvalidCharsDeviceNameResourceName = { "§", "!", "\"", "#", "$", "%", "&", "'", "<", ">", "?", "@", "^", "`", "~", "¢", "£", "¥", "¿", "«", "»" };
        /// <summary>
        /// Render writes a hidden input with this value under TestimonyId, and LoadPostedItems
        /// requires it. Render spells the same name and value out as a literal, so changing one
        /// side without the other makes every postback look like it carries no grid data.
        /// </summary>
        private const string                   TestimonyValue            = "beholder";
        private const string                   TestimonyId               = "ngTestimony";
        /// <summary>
        /// Backing fields for the level 2 and level 3 "checked on" flags. Their setters keep at
        /// most one flag in each group true.
        /// </summary>
        private       bool                     _level2CheckedOnOnLine;
        private       bool                     _level2CheckedOnPreCheck;
        private       bool                     _level2CheckedOnState;
        private       bool                     _level3CheckedOnOnLine;
        private       bool                     _level3CheckedOnPreCheck;
        /// <summary>
        /// Output buffer. Each Render call creates it anew and every Render* helper appends to it,
        /// so the helpers work only when reached through Render.
        /// </summary>
        private       StringBuilder _html;
        protected     System.Web.UI.WebControls.Literal litGrid;
        /// <summary>
        /// Reads the submitted grid back into a tree of posted networks, devices and resources. It
        /// creates one entry per DTO in networksToSearchInPostedData, whether or not that item was
        /// selected. maxLevel sets the depth: 1 reads networks only, 2 adds devices, and 3 or more
        /// adds resources. It returns null when the marker field is missing, which lets callers
        /// tell a grid postback from any other request.
        /// </summary>
        public static NetworkGridPostedSiteInfo LoadPostedItems( HttpRequest request, IList<NetworkGridNetworkDto> networksToSearchInPostedData, byte maxLevel, int genericSettingsAlgorithmsInterfaceIdentifier)
        {

            // An absent field is read as an empty string, so a request without the hidden input
            // fails this comparison and yields null.
            if ((request.Form.Get(TestimonyId) ?? "") != TestimonyValue)
                return null;

            var retVal = new NetworkGridPostedSiteInfo();
            foreach (var networkDto in networksToSearchInPostedData )
            {
                // Each network starts unselected. It becomes selected if its checkbox
                // "chkifc_<id>" posted "on", or if the shared radio group "radifc" posted
                // "radifc<id>", so multi-select and single-select grids both end up in Selected.
                var network = new NetworkGridPostedNetworkInfo
                {
                    Id       = networkDto.Id, Selected = false
                };
                if ((request.Form.Get("chkifc_" + networkDto.Id) ?? "") == "on") { network.Selected = true; }
                if ((request.Form.Get("radifc") ?? "") == "radifc" + network.Id) { network.Selected = true; }
                // A blank or non-numeric fieldbus value parses to 0. Only for the network whose id
                // equals genericSettingsAlgorithmsInterfaceIdentifier as text is a 0 replaced by
                // the fixed value 6; every other value is cast to the enum as posted.
                var fieldBusTemp = ParseInt32(request, "fieldbusifc" + networkDto.Id);
                if(networkDto.Id == genericSettingsAlgorithmsInterfaceIdentifier.ToString() && fieldBusTemp == 0)
                    network.FieldBus = (FieldBusCommunicationSettings)6;
                else
                    network.FieldBus = (FieldBusCommunicationSettings)fieldBusTemp;
                // Scan range bounds. A blank or malformed field gives 0, and a value beyond the
                // short range, such as "40000", gives short.MaxValue through ParseInt16.
                var tempShort    = ParseInt16(request, "startfamilyifc" + networkDto.Id);
                network.StartFamily = tempShort;
                tempShort           = ParseInt16(request, "startaddressifc" + networkDto.Id);
                network.StartAddress = tempShort;
                tempShort           = ParseInt16(request, "endfamilyifc" + networkDto.Id);
                network.EndFamily = tempShort;
                tempShort        = ParseInt16(request, "endaddressifc" + networkDto.Id);
                network.EndAddress = tempShort;
                // The pair list is parsed only when the field has text. Otherwise
                // FamilyAddressPairs keeps whatever value the new object starts with.
                if (!string.IsNullOrEmpty(request.Form.Get("selectedaddressforscan" + network.Id) ?? ""))
                {
                    network.FamilyAddressPairs = ParsePairListInt16(request, "selectedaddressforscan" + network.Id);
                }

                // Devices are read only at depth 2 or more, and only when the DTO carries a device
                // list.
                if (maxLevel > 1 && networkDto.Devices != null)
                {
                    foreach (var deviceDto in networkDto.Devices)
                    {
                        var device = new NetworkGridPostedDeviceInfo
                        {
                            Id       = deviceDto.Id, Selected = false
                        };
                        // Uses the same checkbox-or-radio rule as networks, with the "chkdev_"
                        // prefix and the "raddev" radio group.
                        if ((request.Form.Get("chkdev_" + deviceDto.Id) ?? "") == "on") { device.Selected         = true; }
                        if ((request.Form.Get("raddev") ?? "") == "raddev" + device.Id) { device.Selected         = true; }
                        device.FieldBus  = ParseInt32(request, "fieldbusdev" + deviceDto.Id);
                        // The name is trimmed and then stripped of the invalid strings. ShortName,
                        // on the next line, is built from the same "descriptiondev<id>" field.
                        device.Name      = RemoveInvalidCharacter((request.Form.Get("descriptiondev" + deviceDto.Id) ?? "").Trim(), InvalidCharsDeviceNameResourceName);
                        device.ShortName = RemoveInvalidCharacter((request.Form.Get("descriptiondev" + deviceDto.Id) ?? "").Trim(), InvalidCharsDeviceNameResourceName);
                        // plcPeriod is stored as the text of the parsed integer, so a blank or
                        // non-numeric entry is kept as "0".
                        device.plcPeriod = ParseInt32(request, "plcperiod" + deviceDto.Id).ToString();
                        if (maxLevel > 2)
                        {
                            // Resources are read only when maxLevel is above 2. ResourceId comes
                            // from the DTO's coordinates, not from the form.
                            foreach (var resourceDto in deviceDto.Resources)
                            {
                                var resource = new NetworkGridPostedResourceInfo
                                {
                                    Id         = resourceDto.Id,
                                    ResourceId = resourceDto.Coordinates.ResourceId,
                                    Selected   = false
                                };
                                // Uses the same checkbox-or-radio rule again, with the "chkres_"
                                // prefix and the "radres" radio group.
                                if ((request.Form.Get("chkres_" + resourceDto.Id) ?? "") == "on")
                                    resource.Selected = true;
                                if ((request.Form.Get("radres") ?? "") == "radres" + resource.Id)
                                    resource.Selected = true;
                                resource.Name      = RemoveInvalidCharacter((request.Form.Get("descriptionres" + resourceDto.Id) ?? "").Trim(), InvalidCharsDeviceNameResourceName);
                                resource.ShortName = RemoveInvalidCharacter((request.Form.Get("descriptionres" + resourceDto.Id) ?? "").Trim(), InvalidCharsDeviceNameResourceName);
                                // The alarm delay follows ParseInt32, so text that is blank,
                                // non-numeric or out of range becomes 0.
                                resource.Delay     = ParseInt32(request, "delayres" + resourceDto.Id);
                                resource.Color     = request.Form.Get("colorres" + resourceDto.Id) ?? "";
                                // decimal.TryParse without a culture argument uses the current
                                // thread culture, so "1,5" reads as 1.5 under a comma-decimal
                                // culture. Blank or unparsable text leaves the threshold null
                                // rather than 0.
                                if (decimal.TryParse(request.Form.Get("userdefinedalarmthresholdlowres" + resourceDto.Id) ?? "", out var tempLow))
                                    resource.UserDefinedAlarmThresholdLow = tempLow;
                                else
                                    resource.UserDefinedAlarmThresholdLow = null;
                                if (decimal.TryParse(request.Form.Get("userdefinedalarmthresholdhighres" + resourceDto.Id) ?? "", out var tempHigh))
                                    resource.UserDefinedAlarmThresholdHigh = tempHigh;
                                else
                                    resource.UserDefinedAlarmThresholdHigh = null;
                                device.PostedResources.Add(resource);
                            }
                        }

                        network.PostedDevices.Add(device);
                    }
                }

                retVal.PostedNetworks.Add(network);
            }

            return retVal;
        }

        /// <summary>
        /// Converts the posted-info tree into the DTO tree by recursing through the private
        /// overloads, from network to device to resource. A null collection at any level is
        /// skipped, and that DTO's list stays as constructed.
        /// </summary>
        public static NetworkGridPostedSiteDto MapToDto(NetworkGridPostedSiteInfo siteInfo)
        {
            var retVal = new NetworkGridPostedSiteDto();
            if (siteInfo.PostedNetworks != null)
            {
                foreach (var networkInfo in siteInfo.PostedNetworks)
                {
                    var networkDto = MapToDto(networkInfo);
                    retVal.PostedNetworks.Add(networkDto);
                }
            }
            return retVal;
        }

        private static NetworkGridPostedNetworkDto MapToDto(NetworkGridPostedNetworkInfo networkInfo)
        {
            // The FieldBus enum is converted back to its integer value. All other network fields
            // are carried over one to one.
            var retVal = new NetworkGridPostedNetworkDto
            {
                Id                 = networkInfo.Id,
                FieldBus           = (int)networkInfo.FieldBus,
                Selected           = networkInfo.Selected,
                FamilyAddressPairs = networkInfo.FamilyAddressPairs,
                StartFamily        = networkInfo.StartFamily,
                StartAddress       = networkInfo.StartAddress,
                EndFamily          = networkInfo.EndFamily,
                EndAddress         = networkInfo.EndAddress
            };
            if (networkInfo.PostedDevices != null)
            {
                foreach (var deviceInfo in networkInfo.PostedDevices)
                {
                    var deviceDto = MapToDto(deviceInfo);
                    retVal.PostedDevices.Add(deviceDto);
                }
            }
            return retVal;
        }

        private static NetworkGridPostedDeviceDto MapToDto(NetworkGridPostedDeviceInfo deviceInfo)
        {
            // Copies the device fields, including the text plcPeriod, then maps each posted
            // resource into the device DTO.
            var retVal = new NetworkGridPostedDeviceDto
            {
                Id        = deviceInfo.Id,
                Name      = deviceInfo.Name,
                FieldBus  = deviceInfo.FieldBus,
                Selected  = deviceInfo.Selected,
                plcPeriod = deviceInfo.plcPeriod,
                ShortName = deviceInfo.ShortName
            };
            if (deviceInfo.PostedResources != null)
            {
                foreach (var resourceInfo in deviceInfo.PostedResources)
                {
                    var resourceDto = MapToDto(resourceInfo);
                    retVal.PostedResources.Add(resourceDto);
                }
            }
            return retVal;
        }

        private static NetworkGridPostedResourceDto MapToDto(NetworkGridPostedResourceInfo resourceInfo)
        {
            // Leaf of the recursion. A resource has no children, so a single initializer copies
            // every field, including null thresholds.
            return new NetworkGridPostedResourceDto
            {
                Id                            = resourceInfo.Id,
                Name                          = resourceInfo.Name,
                ShortName                     = resourceInfo.ShortName,
                Selected                      = resourceInfo.Selected,
                Delay                         = resourceInfo.Delay,
                Color                         = resourceInfo.Color,
                UserDefinedAlarmThresholdHigh = resourceInfo.UserDefinedAlarmThresholdHigh,
                UserDefinedAlarmThresholdLow  = resourceInfo.UserDefinedAlarmThresholdLow
            };
        }

        // ****************************************** static utilities *******************************************

        private static short ParseInt16(HttpRequest request, string controlName)
        {
            // An absent or blank field gives 0. short.Parse uses the current culture. An overflow
            // clamps to short.MaxValue in either direction, so both "40000" and "-40000" give
            // 32767, and "abc" gives 0.
            object controlValue = request.Form.Get(controlName);
            if (controlValue == null || controlValue.ToString().Length <= 0)
                return 0;
            try
            {
                return short.Parse(controlValue.ToString());
            }
            catch (OverflowException)
            {
                return short.MaxValue;
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        private static int ParseInt32(HttpRequest request, string controlName)
        {
            // Same blank-field rule as ParseInt16.
            object controlValue = request.Form.Get(controlName);
            if (controlValue == null || controlValue.ToString().Length <= 0)
                return 0;
            try
            {
                // int.TryParse sets res to 0 whenever parsing fails, so "abc" and "3000000000"
                // both come back as 0.
                int.TryParse(controlValue.ToString(), out int res);
                return res;
            }
            catch (OverflowException)
            {
                return int.MaxValue;
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Parses a comma-separated list of "key:value" short pairs. For example, "1:5,2:7" gives
        /// (1,5) and (2,7), and empty segments are dropped, so "1:5,,2:7" gives the same result.
        /// </summary>
        private static List<KeyValuePair<short, short>> ParsePairListInt16(HttpRequest request, string controlName)
        {
            var keyValueList = new List<KeyValuePair<short, short>>();
            object controlValue = request.Form.Get(controlName);
            if (controlValue == null || controlValue.ToString().Length <= 0)
                return keyValueList;
            try
            {
                var pairStrArray = controlValue.ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var kvpStr in pairStrArray)
                {
                    // A segment that does not split into exactly two parts, such as "3" or
                    // "1:2:3", is skipped. Parsing carries on with the next segment.
                    var kvpArray = kvpStr.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (kvpArray.Length != 2) continue;
                    var key   = short.Parse(kvpArray[0]);
                    var value = short.Parse(kvpArray[1]);
                    keyValueList.Add(new KeyValuePair<short, short>(key, value));
                }
            }
            catch (FormatException)
            {
                // A non-numeric or out-of-range number stops the loop and returns the pairs read
                // so far, so "1:5,x:2,2:7" yields only (1,5).
                return keyValueList;
            }
            catch (OverflowException)
            {
                return keyValueList;
            }
            return keyValueList;
        }

        private static string RemoveInvalidCharacter(string str, IEnumerable<string> charsToRemove)
        {
            // Removes each listed string in turn, starting from str. str must not be null, which
            // callers ensure with ?? "".
            return charsToRemove.Aggregate(str, (current, c) => current.Replace(c, string.Empty));
        }

        /// <summary>
        /// Creates the three levels and registers every column the grid can render, all of them
        /// hidden. The hosting page then turns on the columns it needs through Level1, Level2 and
        /// Level3.ColumnsDictionary. The defaults disable devices on no-link networks, show all
        /// levels, expand networks, fold devices and render the resource types listed in
        /// VisibleResourceTypes.
        /// </summary>
        protected NetworkGridControl()
        {

            DisableDevicesInNoLink = true;
            Level3                 = new NetworkGridLevel(GridLevel.Three);
            Level2                 = new NetworkGridLevel(GridLevel.Two);
            Level1                 = new NetworkGridLevel(GridLevel.One);

            //level1
            CreateStandardColumns(Level1, ColumnType.Icon,                       false);
            CreateStandardColumns(Level1, ColumnType.Level1AlarmStatus,          false);
            CreateStandardColumns(Level1, ColumnType.CommandSelect,              false);
            CreateStandardColumns(Level1, ColumnType.Level1EditButton,           false);
            CreateStandardColumns(Level1, ColumnType.Level1Interface,            false);
            CreateStandardColumns(Level1, ColumnType.Level1License,              false);
            CreateStandardColumns(Level1, ColumnType.Level1Port,                 false);
            CreateStandardColumns(Level1, ColumnType.Level1Protocol,             false);
            CreateStandardColumns(Level1, ColumnType.Level1Profile,              false);
            CreateStandardColumns(Level1, ColumnType.Level1ProfileSelect,        false);
            CreateStandardColumns(Level1, ColumnType.Level1ScanRange,            false);
            CreateStandardColumns(Level1, ColumnType.Level1ScanAddressMatrix,    false);
            CreateStandardColumns(Level1, ColumnType.Level1DevicesCount,         false);

            //level2
            CreateStandardColumns(Level2, ColumnType.Icon,                        false);
            CreateStandardColumns(Level2, ColumnType.Level2AlarmStatus,           false);
            CreateStandardColumns(Level2, ColumnType.CommandSelect,               false);
            CreateStandardColumns(Level2, ColumnType.CommandSelectExclusive,      false);
            CreateStandardColumns(Level2, ColumnType.Level2Address,               false);
            CreateStandardColumns(Level2, ColumnType.Level2EditButton,            false);
            CreateStandardColumns(Level2, ColumnType.Level2CopyButton,            false);
            CreateStandardColumns(Level2, ColumnType.Level2PhysicalName_never_used,       false);
            CreateStandardColumns(Level2, ColumnType.Level2PhysicalShortName_aka_model,   false);
            CreateStandardColumns(Level2, ColumnType.Level2DeviceVersion,         false);
            CreateStandardColumns(Level2, ColumnType.Level2CalculatedName,        false);
            CreateStandardColumns(Level2, ColumnType.Level2CalculatedShortName,   false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalName_never_used,        false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalNameEdit,       false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalShortName_never_used,   false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalShortNameEdit,  false);
            CreateStandardColumns(Level2, ColumnType.Level2Profile,               false);
            CreateStandardColumns(Level2, ColumnType.Level2ProfileSelect,         false);
            CreateStandardColumns(Level2, ColumnType.Level2DeviceStateAfterScan,  false);
            CreateStandardColumns(Level2, ColumnType.Level2DeviceStateAfterOfflineScan, false);
            CreateStandardColumns(Level2, ColumnType.Level2CommandResult,         false);
            CreateStandardColumns(Level2, ColumnType.Level2ResourcesCount,        false);
            CreateStandardColumns(Level2, ColumnType.Level2InstancePoli,          false);
            CreateStandardColumns(Level2, ColumnType.Level2InstancePort,          false);
            CreateStandardColumns(Level2, ColumnType.Level2InstanceCyclePeriodEdit,          false);

            //level3
            CreateStandardColumns(Level3, ColumnType.Icon,                        false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmStatus,           false);
            CreateStandardColumns(Level3, ColumnType.CommandSelect,               false);
            CreateStandardColumns(Level3, ColumnType.CommandSelectExclusive,      false);
            CreateStandardColumns(Level3, ColumnType.Level3DeviceStateAfterOfflineScan, false);
            CreateStandardColumns(Level3, ColumnType.Level3Code_never_used,               false);
            CreateStandardColumns(Level3, ColumnType.Level3PhysicalName,          false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalName,           false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalNameEdit,       false);
            CreateStandardColumns(Level3, ColumnType.Level3CalculatedName,        false);
            CreateStandardColumns(Level3, ColumnType.Level3PhysicalShortName_showsResourceCode, false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalShortName,      false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalShortNameEdit,  false);
            CreateStandardColumns(Level3, ColumnType.Level3CalculatedShortName,        false);
            CreateStandardColumns(Level3, ColumnType.Level3Color,  false);
            CreateStandardColumns(Level3, ColumnType.Level3ColorEdit,             false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdLow,  false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdHigh, false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdLowEdit,  false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdHighEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmDelay,            false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmDelayEdit,        false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmElapsedTime,      false);

            // All levels are visible by default. Render turns this setting into the Visible flags
            // of the three levels.
            ShowLevel              = VisibleLevel.All;

            // Level1Compressed false leaves the device tables under each network unfolded.
            // Level2Compressed true marks the resource tables under each device as folded.
            Level1Compressed       = false;
            Level2Compressed       = true;

            // ResourceTypeMustBeRendered tests every resource row against these flags. A type
            // missing here produces no row at all.
            VisibleResourceTypes   = ResourceTypeFlag.None | ResourceTypeFlag.AnalogInput | ResourceTypeFlag.DigitalInput | ResourceTypeFlag.Status | ResourceTypeFlag.Alarm | ResourceTypeFlag.AnalogOutput | ResourceTypeFlag.DigitalOutput;
        }

        private void CreateStandardColumns(NetworkGridLevel level, ColumnType columnType, bool visible)
        {
            // Columns are keyed by columnType.ToString(), and RenderDataRowLevel1 looks up
            // Level1ScanAddressMatrix by that key. The column is built with true and then
            // immediately set to the requested visibility.
            level.ColumnsDictionary.Add(columnType.ToString(), new NetworkGridColumn(this, columnType, true ));
            level.ColumnsDictionary[columnType.ToString()].Visible = visible;
        }

        // PUBLIC ================================================================================

        public int AlarmDelay(NetworkGridResourceDto resource)
        {
            // With posted data kept, the delay comes from the posted resource entry. A resource
            // without a posted entry falls back to the DTO's AlarmDelay.
            if (!KeepPostedData || PostedData == null)
                return resource.AlarmDelay;
            return PostedData.GetPostedResourceInfo(resource.Id)?.Delay ?? resource.AlarmDelay;
        }

        /// <summary>
        /// Read from a fresh SessionHelper on each access, so it reflects the session of the
        /// current request.
        /// </summary>
        public string CultureCode => SessionHelper.CultureCode;

        public CultureInfo CultureInfo => SessionHelper.CultureInfo;

        /// <summary>
        /// Optional. When it is null or returns an empty string, device rows get no click
        /// navigation and no clickable class.
        /// </summary>
        public Func<NetworkGridDeviceDto, string> DeviceLinkProvider { get; set; }

        /// <summary>
        /// With posted data kept, the name comes from the posted entry; a device with no posted
        /// entry keeps its logical name.
        /// </summary>
        public string DeviceName(NetworkGridDeviceDto device)
        {
            if (!KeepPostedData || PostedData == null)
                return device.LogicalName;
            var postedInfo = PostedData.GetPostedDeviceInfo(device.Id);
            return (postedInfo == null) ? device.LogicalName : postedInfo.Name;
        }

        public string DeviceShortName(NetworkGridDeviceDto device)
        {
            // Works the same way as DeviceName, using LogicalShortName as the fallback and the
            // posted ShortName otherwise.
            if (!KeepPostedData || PostedData == null)
                return device.LogicalShortName;
            var postedInfo = PostedData.GetPostedDeviceInfo(device.Id);
            return (postedInfo == null) ? device.LogicalShortName : postedInfo.ShortName;
        }

        /// <summary>
        /// Set to true by the constructor. All four Disable flags feed IsDeviceSelectable, but only
        /// the parameter and command flags also add the "disabled" class in RenderDataRowLevel2.
        /// </summary>
        public bool DisableDevicesInNoLink           { get; set; }
        public bool DisableDevicesWithoutCommands    { get; set; }
        public bool DisableDevicesWithoutParameters  { get; set; }
        /// <summary>
        /// HideDevicesWithoutRvd skips device rows in both level 2 table builders.
        /// HideOfflineResources skips offline resource rows in RenderDataRowLevel3.
        /// </summary>
        public bool HideDevicesWithoutRvd            { get; set; }
        public bool HideOfflineResources             { get; set; }
        /// <summary>
        /// Takes effect only when PostedData is also set. Every posted-aware accessor checks both.
        /// </summary>
        public bool KeepPostedData                   { get; set; }
        public bool DisableDevicesInterfaceInNoLink  { get; set; }

        public short EndAddress(NetworkGridNetworkDto network)
        {
            // With posted data kept, a network that has no posted entry gets the fixed value
            // 0x000E. Without posted data, the value comes from the DTO's
            // AvailableScanRangeMaxLowAddress.
            if (KeepPostedData && PostedData != null)
            {
                var postedNetwork1 = PostedData.GetPostedNetworkInfo(network.Id);
                if (postedNetwork1 == null)
                    return 0x000E;
                return postedNetwork1.EndAddress;
            }
            return (short)network.AvailableScanRangeMaxLowAddress;
        }

        public short EndFamily(NetworkGridNetworkDto network)
        {
            // Same pattern as EndAddress: the fixed value 0x000E when the posted entry is missing,
            // and otherwise the DTO's AvailableScanRangeMaxFamily.
            if (KeepPostedData && PostedData != null)
            {
                var postedNetwork = PostedData.GetPostedNetworkInfo(network.Id);
                if (postedNetwork == null)
                    return 0x000E;
                return postedNetwork.EndFamily;
            }
            return (short)network.AvailableScanRangeMaxFamily;
        }

        public bool IsDeviceSelectable(NetworkGridDeviceDto deviceDto)
        {
            // The checks run in order and the first failing one returns false. A disabled device
            // is never selectable, whatever the flags say.
            if (!deviceDto.Enabled)
                return false;
            if (DisableDevicesInNoLink && deviceDto.IsNoLink)
                return false;
            if (DisableDevicesWithoutParameters && !deviceDto.HasParameters)
                return false;
            if (DisableDevicesWithoutCommands && !deviceDto.HasCommands)
                return false;

            return true;
        }

        public bool IsDeviceSelected(NetworkGridDeviceDto device)
        {
            // Once posted data is in use, only the posted Selected value counts, and a device
            // missing from the posted tree reads as unselected. Otherwise State wins over OnLine,
            // which wins over PreCheck, and Level2Checked is the final fallback.
            if (KeepPostedData && PostedData != null)
            {
                var postedDevice = PostedData.GetPostedDeviceInfo(device.Id);
                return postedDevice != null && postedDevice.Selected;
            }

            if (Level2CheckedOnState)
                return true;

            if (Level2CheckedOnOnLine)
                return device.IsOnLine;

            if (Level2CheckedOnPreCheck)
                return device.PreCheck;

            return Level2Checked;
        }

        public bool IsNetworkSelected(NetworkGridNetworkDto network)
        {
            // Works like IsDeviceSelected. Posted data decides if present, then PreCheck, then the
            // fixed Level1Checked.
            if (KeepPostedData && PostedData != null)
            {
                var postedNetwork = PostedData.GetPostedNetworkInfo(network.Id);
                return postedNetwork != null && postedNetwork.Selected;
            }

            if (Level1CheckedOnPreCheck)
                return network.PreCheck;

            return Level1Checked;
        }

        public bool IsResourceSelected(NetworkGridResourceDto resource)
        {
            // Posted data decides first. Otherwise a resource's online state or PreCheck decides,
            // depending on which level 3 flag is set, and Level3Checked applies when neither is
            // set.
            if (KeepPostedData && PostedData != null)
            {
                var postedResource = PostedData.GetPostedResourceInfo(resource.Id);
                return postedResource != null && postedResource.Selected;
            }

            if (Level3CheckedOnOnLine)
                return resource.IsOnLine;

            if (Level3CheckedOnPreCheck)
                return resource.PreCheck;

            return Level3Checked;
        }

        public bool Level1Checked                { get; set; }
        public bool Level1CheckedOnPreCheck      { get; set; }
        public bool Level1Compressed             { get; set; }
        public bool Level2Checked                { get; set; }

        /// <summary>
        /// Setting this to true clears the State and PreCheck flags, while setting it to false
        /// leaves them unchanged. For example, setting State true and then OnLine true leaves only
        /// OnLine true.
        /// </summary>
        public bool Level2CheckedOnOnLine
        {
            get => _level2CheckedOnOnLine;
            set
            {
                _level2CheckedOnOnLine = value;
                if (!value)
                    return;
                _level2CheckedOnState    = false;
                _level2CheckedOnPreCheck = false;
            }
        }

        /// <summary>
        /// Setting this to true clears the State and OnLine flags, so the three modes exclude one
        /// another.
        /// </summary>
        public bool Level2CheckedOnPreCheck
        {
            get => _level2CheckedOnPreCheck;
            set
            {
                _level2CheckedOnPreCheck = value;
                if (!value)
                    return;
                _level2CheckedOnState    = false;
                _level2CheckedOnOnLine   = false;
            }
        }

        /// <summary>
        /// IsDeviceSelected checks this flag first, so when it is true every device starts checked
        /// when no posted data is used.
        /// </summary>
        public bool Level2CheckedOnState
        {
            get => _level2CheckedOnState;
            set
            {
                _level2CheckedOnState = value;
                if (!value)
                    return;
                _level2CheckedOnOnLine   = false;
                _level2CheckedOnPreCheck = false;
            }
        }

        public bool Level2Compressed
        {
            get;
            set;
        }

        public bool Level3Checked { get; set; }

        /// <summary>
        /// Forms a mutually exclusive pair with Level3CheckedOnPreCheck: setting either one true
        /// clears the other.
        /// </summary>
        public bool Level3CheckedOnOnLine
        {
            get => _level3CheckedOnOnLine;
            set
            {
                _level3CheckedOnOnLine = value;
                if (value) _level3CheckedOnPreCheck = false;
            }
        }

        public bool Level3CheckedOnPreCheck
        {
            get => _level3CheckedOnPreCheck;
            set
            {
                _level3CheckedOnPreCheck = value;
                if (value) _level3CheckedOnOnLine = false;
            }
        }

        /// <summary>
        /// Root of the data that Render walks. When it is null or empty, a dictionary message is
        /// rendered in place of a table.
        /// </summary>
        public IList<NetworkGridNetworkDto> Networks
        {
            get;
            set;
        }

        public bool NextLevelIsVisible(GridLevel currentLevel)
        {
            // Reads the Visible flags that Render sets, so the answer is meaningful only during or
            // after Render. Level three has no next level.
            switch (currentLevel)
            {
                case GridLevel.One:
                    return Level2.Visible;
                case GridLevel.Two:
                    return Level3.Visible;
                case GridLevel.Three:
                    return false;
            }
            // Values outside One through Three count as having a visible next level.
            return true;
        }

        /// <summary>
        /// Usually the result of LoadPostedItems. When it is null, every accessor falls back to the
        /// DTO values even if KeepPostedData is set.
        /// </summary>
        public NetworkGridPostedSiteInfo PostedData
        {
            get;
            set;
        }

        public string ResourceName(NetworkGridResourceDto resource)
        {
            // Works like DeviceName, for resources: the posted Name when an entry exists, and
            // LogicalName otherwise.
            if (!KeepPostedData || PostedData == null)
                return resource.LogicalName;
            var postedInfo = PostedData.GetPostedResourceInfo(resource.Id);
            return (postedInfo == null) ? resource.LogicalName : postedInfo.Name;
        }

        public string ResourceShortName(NetworkGridResourceDto resource)
        {
            // Posted ShortName when an entry exists, otherwise the DTO's LogicalShortName.
            if (!KeepPostedData || PostedData == null)
                return resource.LogicalShortName;
            var postedInfo = PostedData.GetPostedResourceInfo(resource.Id);
            return (postedInfo == null) ? resource.LogicalShortName : postedInfo.ShortName;
        }

        /// <summary>
        /// Builds a new helper over the current HttpContext on every access, so it holds no state
        /// between calls.
        /// </summary>
        public SessionHelper SessionHelper => new SessionHelper(Context);

        public bool ResourceTypeMustBeRendered(ResourceType type)
        {
            // The resource type's number becomes a single-bit flag. Type value 3 becomes 2^3 = 8,
            // and the row is rendered only if bit 8 is set in VisibleResourceTypes.
            var typeAsFlag = (ResourceTypeFlag)Math.Pow(2, (int)type);

            return (typeAsFlag & VisibleResourceTypes) == typeAsFlag;
        }

        /// <summary>
        /// Adds alarm CSS classes to device rows and to alarm resource rows.
        /// </summary>
        public bool ShowAlarmStatus { get; set; }

        /// <summary>
        /// Read by Render, which sets the level Visible flags, and by RenderTableHeader, which
        /// decides where the filter caption goes.
        /// </summary>
        public VisibleLevel ShowLevel { get; set; }

        public short StartAddress(NetworkGridNetworkDto network)
        {
            // Same pattern as EndAddress, but the fallback for a missing posted entry is 0x0000.
            if (KeepPostedData && PostedData != null)
            {
                var postedNetwork = PostedData.GetPostedNetworkInfo(network.Id);
                if (postedNetwork == null)
                    return 0x0000;
                return postedNetwork.StartAddress;
            }
            return (short)network.AvailableScanRangeMinLowAddress;
        }

        public short StartFamily(NetworkGridNetworkDto network)
        {
            // Same pattern as EndFamily, with 0x0000 when the network has no posted entry.
            if (KeepPostedData && PostedData != null)
            {
                var postedNetwork = PostedData.GetPostedNetworkInfo(network.Id);
                if (postedNetwork == null)
                    return 0x0000;
                return postedNetwork.StartFamily;
            }
            return (short)network.AvailableScanRangeMinFamily;
        }

        public ResourceTypeFlag VisibleResourceTypes { get; set; }

        public string UserDefinedAlarmThresholdLow(NetworkGridResourceDto resource)
        {
            // Reads the DTO value directly, so posted thresholds are not reflected here, unlike
            // names and delay.
            return resource.UserDefinedAlarmThresholdLow.ToString();
        }

        public string UserDefinedAlarmThresholdHigh(NetworkGridResourceDto resource)
        {
            return resource.UserDefinedAlarmThresholdHigh.ToString();
        }

        /// <summary>
        /// Created by the constructor. Render overwrites their Visible flags on every call
        /// according to ShowLevel.
        /// </summary>
        public NetworkGridLevel Level1 { get; set; }
        public NetworkGridLevel Level2 { get; set; }
        public NetworkGridLevel Level3 { get; set; }

        // **************************************** private utilities *********************************************


        private MergedColumnsInfo EvaluateMergedColumns(GridLevel level)
        {
            // Counts the visible selector, alarm-status and icon columns of a level, which header
            // rendering receives as merge info. LeaderColumn is the first of these columns seen,
            // except that a visible Icon always takes over. For example, with Icon, CommandSelect
            // and Level2AlarmStatus visible, the result is a ColSpan of 3 with Icon as the leader.
            NetworkGridLevel netLevel;
            switch (level)
            {
                case(GridLevel.One): netLevel = Level1; break;
                case(GridLevel.Two): netLevel = Level2; break;
                case(GridLevel.Three): netLevel = Level3; break;
                // Only the three grid levels are valid. Any other value throws.
                default: throw new Exception("invalid parameter in NetworksGrid VisibleCommandsCount");
            }
            var retVal = new MergedColumnsInfo();
            foreach (var column in netLevel.ColumnsDictionary.Values )
            {
                if (!column.Visible)
                    continue;
                switch (column.Type)
                {
                    case ColumnType.CommandSelect:
                    case ColumnType.CommandSelectExclusive:
                    case ColumnType.Level1AlarmStatus:
                    case ColumnType.Level2AlarmStatus:
                    case ColumnType.Level3AlarmStatus:
                        retVal.ColSpan++;
                        if (retVal.LeaderColumn == ColumnType.None)
                        {
                            retVal.LeaderColumn = column.Type;
                        }
                        break;
                    case ColumnType.Icon:
                        retVal.LeaderColumn = ColumnType.Icon;
                        retVal.ColSpan++;
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Does nothing. All output is produced in OnPreRender.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Rendering happens here so that properties the page sets during its own load and
            // event handlers are already in place.
            base.OnPreRender(e);
            litGrid.Text = Render();
        }

        /// <summary>
        /// Renders the control as HTML.
        /// </summary>
        /// <returns>The control rendered as a string.</returns>
        private string Render()
        {
            // A hidden control produces no markup at all, including no marker field, so the next
            // postback's LoadPostedItems returns null.
            if (!Visible)
                return string.Empty;

            // Text shown in the loading box, fetched from the dictionary in the session culture
            // and sanitized before it is inserted.
            var warningDescription = Dictionary.DictionaryFacade.WithModuleAndKey( SessionHelper.CultureCode, 1, 1177);

            _html = new StringBuilder();
            _html.Append("<div class=\"wrpSuperGridNetworkTable sgnWaitLoading\">");
            _html.Append("<div id=\"sgnLoader\" class=\"generalmessage updateprogress\"><p><img src=\"/media/img/Common/Ajax/Progress.gif\" alt=\"\"/>" + System.SanitizationHelper.Sanitize(warningDescription) + "</p></div>");

            // All three levels are reset to visible and then hidden according to ShowLevel. For
            // example, OneTwo hides Level3, so devices get no fold cell and no resource tables.
            Level2.Visible = Level3.Visible = Level1.Visible = true;
            switch (ShowLevel)
            {
                case(VisibleLevel.OneOnly):
                    Level2.Visible=false;
                    Level3.Visible=false;
                break;
                case(VisibleLevel.OneTwo):
                    Level3.Visible=false;
                break;
                case(VisibleLevel.TwoThree):
                    Level1.Visible=false;
                break;
                case(VisibleLevel.All):
                break;
            }

            // This must run after the Visible flags are set, because the table and row builders
            // read them.
            RenderTable();

            // The marker that LoadPostedItems looks for. Its name and value match TestimonyId and
            // TestimonyValue.
            _html.Append("<input id=\"ngTestimony\" name=\"ngTestimony\" type=\"hidden\" value=\"beholder\"/>");

            _html.Append("</div>");
            return _html.ToString();
        }

        private void RenderColGroup(GridLevel currentLevel)
        {
            // Every valid level uses the same class. Only an out-of-range value gets an empty
            // class.
            string className;
            switch (currentLevel)
            {
                case GridLevel.One:
                    className = "sgnColGrp";
                    break;

                case GridLevel.Two:
                    className = "sgnColGrp";
                    break;

                case GridLevel.Three:
                    className = "sgnColGrp";
                    break;

                default:
                    className = "";
                    break;
            }

            _html.Append("<colgroup class=\"" + className + "\" >");

            RenderColGroupColumns(currentLevel);

            // Adds an extra col for the fold-button cell that the data rows append when the next
            // level is visible.
            if (NextLevelIsVisible(currentLevel))
                _html.Append("<col class=\"sgnCmd\" />");
            _html.Append("</colgroup>");
        }

        private void RenderColGroupColumns(GridLevel currentLevel)
        {
            // Resolves the level object the same way as RenderColHeader and throws for values
            // outside One through Three.
            NetworkGridLevel level;
            switch (currentLevel)
            {
                case GridLevel.One:   level = Level1; break;
                case GridLevel.Two:   level = Level2; break;
                case GridLevel.Three: level = Level3; break;
                default: throw new Exception("invalid level parameter in colgroup rendering");
            }

            foreach (var column in level.ColumnsDictionary.Values)
            {
                // Each column writes its own col element, including hidden columns, whose markup
                // is left to NetworkGridColumn.
                _html.Append(column.ColGroupRendering());
            }
        }

        private void RenderColHeader(GridLevel currentLevel)
        {
            // Each header cell receives the merge info from EvaluateMergedColumns, so the
            // selector, alarm and icon columns can share one header.
            _html.Append("<thead><tr>");

            var columnLevel = EvaluateMergedColumns(currentLevel);
            NetworkGridLevel level;
            switch (currentLevel)
            {
                case GridLevel.One:   level = Level1; break;
                case GridLevel.Two:   level = Level2; break;
                case GridLevel.Three: level = Level3; break;
                default: throw new Exception("invalid level parameter in colgroup rendering");
            }

            foreach (var column in level.ColumnsDictionary.Values)
            {
                _html.Append(column.HeaderRendering(columnLevel));
            }

            // extension column
            if (NextLevelIsVisible(currentLevel))
            {
                // An empty header for the fold-button column, which keeps header and data rows at
                // the same cell count.
                _html.Append("<th scope=\"col\"></th>");
            }

            _html.Append("</tr></thead>");
        }

        private void RenderDataRowLevel1(NetworkGridNetworkDto network)
        {
            // When networks are compressed, each row is marked with "childwasfolded" and its child
            // row with "folded".
            string detailClass = "";
            string divClass    = "";

            if (Level1Compressed)
            {
                detailClass += " childwasfolded";
                divClass +=    " folded";
            }
            // A network with PhysicalNetworkStatus 3 gets the extra hdwInterfaceNoLink class.
            _html.Append(network.PhysicalNetworkStatus == 3 ? "<tr class=\"hdwInterface hdwInterfaceNoLink" : "<tr class=\"hdwInterface");
            _html.Append(detailClass + "\" id=\"" + network.HierarchicalId + "\" >");
            foreach (var column in Level1.ColumnsDictionary.Values)
            {
                _html.Append(column.DataRendering(network, GridLevel.One));
            }

            // A null device list counts as having no devices.
            bool hasDevices = (network.Devices?.Count ?? 0) > 0;
            bool hasAddressMatrix = Level1.ColumnsDictionary[ColumnType.Level1ScanAddressMatrix.ToString()].Visible;

            // The fold cell is written whenever Level2 is visible, even when empty, so every row
            // matches the header's extension column. The button appears only when there is
            // something to unfold.
            if (Level2.Visible)
            {
                _html.Append("<td>");

                if (hasDevices || hasAddressMatrix)
                    _html.Append("<a href=\"#\" class=\"sgnFoldingButton\">+</a>");
                _html.Append("</td>");
            }

            _html.Append("</tr>");

            // No child row is written when devices are hidden or when there are neither devices
            // nor an address matrix.
            if (!Level2.Visible || (!hasAddressMatrix && !hasDevices))
                return;

            // An empty cell plus a span over VisibleColumnCount(One) cells matches the parent row.
            // With 4 visible columns the parent has 4 + 1 cells and the child has 1 + 4.
            _html.Append("<tr class=\"hdwInterfaceChild" + divClass + "\" id=\"" + network.HierarchicalId + "_child\"><td></td>" +
                         string.Format("<td class=\"sgnSpan\" colspan=\"{0}\">", VisibleColumnCount(GridLevel.One)));
            // render Level2

            if (hasAddressMatrix)
            {
                // When the address-matrix column is visible, it replaces the device table, even if
                // the network has devices.
                RenderTableLevel2ForAddressMatrix(network);
            }
            else
            {
                RenderTableLevel2(network);
            }
            _html.Append("</td></tr>");
        }

        private void RenderDataRowLevel2(NetworkGridDeviceDto device, NetworkGridNetworkDto network)
        {
            string detailClass = "";
            string divClass    = "";
            // The link is computed once and used both for the clickable class and for the onclick
            // handler.
            var    url         = DeviceLinkProvider?.Invoke(device);

            // A device that is offline is shown disabled unless its state is Replaced, Unknown or
            // NotDetected. The two Disable flags below can also force the class on.
            var disabledCssClass = !device.IsOnLine && device.DeviceState != (int)DeviceState.Replaced && device.DeviceState != (int)DeviceState.Unknown && device.DeviceState != (int)DeviceState.NotDetected;

            if (DisableDevicesWithoutParameters && !device.HasParameters)
                disabledCssClass = true;
            if (DisableDevicesWithoutCommands && !device.HasCommands)
                disabledCssClass = true;

            // Selectability decides only whether the row is clickable. A device that cannot be
            // selected may still lack the disabled class, for example when disabled only for
            // no-link.
            var deviceIsSelectable = IsDeviceSelectable(device);

            if (Level2Compressed)
            {
                detailClass += " childwasfolded";
                divClass += " folded";
            }

            _html.Append("<tr class=\"hdwDevice");
            // Devices on a network with PhysicalNetworkStatus 3 get the hdwDeviceNoLink class.
            if (network.PhysicalNetworkStatus == 3)
                _html.Append(" hdwDeviceNoLink");
            _html.Append(detailClass);
            _html.Append(CssClassFromDeviceState(device));
            // A row is clickable only when the device is selectable and the link provider returned
            // a non-empty URL.
            if (deviceIsSelectable && !string.IsNullOrEmpty(url))
            {
                _html.Append(" highlightingRow clickable");
            }
            _html.Append(CssClassFromCompatibility(device));
            if (disabledCssClass)
            {
                _html.Append(" disabled");
            }

            // output CSS class based on device alarm status
            if (ShowAlarmStatus)
            {
                // None and Ended add no class. A status value outside the listed ones throws
                // ArgumentOutOfRangeException and aborts the whole render.
                switch ((AlarmsStatus) device.AlarmsStatus)
                {
                    case AlarmsStatus.None: break;
                    case AlarmsStatus.Ended: break;
                    case AlarmsStatus.Sleeping:
                        _html.Append(" deviceWithAlrSleeping");
                        break;
                    case AlarmsStatus.Confirmed:
                        _html.Append(" deviceWithAlrConfirmed");
                        break;
                    case AlarmsStatus.Active:
                        _html.Append(" deviceWithAlrActive");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            _html.Append("\"");
            _html.Append(" id=\"" + device.HierarchicalId + "\"");
            if (deviceIsSelectable && !string.IsNullOrEmpty(url))
            {
                // The URL is sanitized before it goes into the onclick script. An empty result
                // after sanitizing leaves the row without a handler.
                var navigationUrl = System.SanitizationHelper.Sanitize(url);
                if (!string.IsNullOrEmpty(navigationUrl))
                {
                    _html.Append(" onclick=\"window.location.href='" + navigationUrl + "';\"");
                }
            }
            _html.Append(">");

            foreach (var column in Level2.ColumnsDictionary.Values )
            {
                _html.Append(column.DataRendering(device, GridLevel.Two));
            }

            // Same fold-cell rule as level 1. The cell is always present when Level3 is visible,
            // and the button appears only when the device has resources.
            if (Level3.Visible)
            {
                _html.Append("<td>");

                if (device.Resources.Count > 0)
                    _html.Append("<a href=\"#\" class=\"sgnFoldingButton\">+</a>");
                _html.Append("</td>");
            }
            _html.Append("</tr>");

            // No child row when resources are hidden or the device has none.
            if (!Level3.Visible || device.Resources.Count <= 0)
                return;

            // Unlike level 1, the child row has cells before and after the span, so the span is
            // one less. With 5 visible columns the parent has 5 + 1 cells and the child has 1 + 4
            // + 1.
            _html.Append("<tr class=\"hdwDeviceChild" + divClass + "\" id=\"" + device.HierarchicalId + "_child\"><td></td>" +
                         string.Format("<td class=\"sgnSpan\" colspan=\"{0}\">", (VisibleColumnCount(GridLevel.Two) - 1)));
            // render Level3
            RenderTableLevel3(device);
            _html.Append("</td><td></td></tr>");
        }

        private void RenderDataRowLevel3(NetworkGridResourceDto resource)
        {
            // Both filters run before any markup is written, so a skipped resource leaves no trace
            // in its table.
            if (!ResourceTypeMustBeRendered((ResourceType)resource.ResourceType))
                return;
            if (!resource.IsOnLine && HideOfflineResources)
                return;

            _html.Append("<tr class=\"");
            _html.Append(ResourceCssClass((ResourceType)resource.ResourceType));
            if (!resource.Enabled)
            {
                _html.Append(" disabled");
            }
            // Alarm classes apply only to alarm resources. Any state not listed falls back to
            // "alrSleeping".
            if (ShowAlarmStatus && (ResourceType)resource.ResourceType == ResourceType.Alarm)
            {
                // ReSharper disable once SwitchStatementMissingSomeCases
                switch ((AlarmInternalState)resource.AlarmInternalState)
                {
                    case AlarmInternalState.Active:
                        _html.Append(" alrActive");
                        break;
                    case AlarmInternalState.Suppressed:
                    case AlarmInternalState.Sleeping:
                        _html.Append(" alrSleeping");
                        break;
                    case AlarmInternalState.Confirmed:
                        _html.Append(" alrConfirmed");
                        break;
                    default:
                        _html.Append(" alrSleeping");
                        break;
                }
            }

            _html.Append("\" id=\"" + resource.HierarchicalId + "\">");

            foreach (var column in Level3.ColumnsDictionary.Values)
            {
                _html.Append(column.DataRendering(resource, GridLevel.Three));
            }
            _html.Append("</tr>");
        }

        private void RenderTable()
        {
            // An empty grid shows a dictionary message, sanitized, and still ends up inside the
            // wrapper div that contains the marker field.
            if (Networks == null || Networks.Count == 0)
            {
                _html.Append(System.SanitizationHelper.Sanitize(Dictionary.DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1158)));
                return;
            }

            // With Level1 hidden (TwoThree), devices from all networks go into one flat table
            // instead of nested tables.
            if (Level1.Visible)
                RenderTableLevel1();

            else
                RenderTableLevel2();
        }

        private void RenderTableFooter()
        {
            // Closes the tbody and table opened by RenderTableHeader. Every header call must be
            // paired with one footer call.
            _html.Append("</tbody>");
            _html.Append("</table>");
        }

        private void RenderTableHeader(GridLevel level)
        {
            // Only the three grid levels get a table class. Any other value gives an empty class.
            string tableClass = "";

            switch (level)
            {
                case GridLevel.One:
                    tableClass = "sgnInterfacesTable";
                    break;
                case GridLevel.Two:
                    tableClass = "sgnDevicesTable";
                    break;
                case GridLevel.Three:
                    tableClass = "sgnResourcesTable";
                    break;
            }

            _html.Append("<table class=\"" + tableClass + "\" >");

            // The hidden filter caption is added to every table for All and OneOnly. For OneTwo it
            // goes only on level 1 tables, and for TwoThree only on level 2 tables.
            if (ShowLevel == VisibleLevel.All || ShowLevel == VisibleLevel.OneOnly || (ShowLevel == VisibleLevel.OneTwo && level == GridLevel.One) || (ShowLevel == VisibleLevel.TwoThree && level == GridLevel.Two))
            {
                var sgnVisFilterClear     = Dictionary.DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1111);
                var sgnVisFilterClearText = Dictionary.DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1209);

                _html.Append("<caption id=\"sgnVisualShow_Suppression\" style=\"display:none;\"><img class=\"imgCommandClearFilter\" src=\"/media/img/Toolbar/ClearFilter.png\" title=\"" + sgnVisFilterClear + "\" style=\"margin: -3px 0 -3px 10px;float:left;cursor:pointer\">" + sgnVisFilterClearText + "</caption>");
            }
            // The colgroup must come before the header, and the tbody opens last so that the row
            // builders can append straight into it.
            RenderColGroup(level);

            RenderColHeader(level);

            _html.Append("<tbody>");
        }

        private void RenderTableLevel1()
        {
            // Guards a direct call. RenderTable has already excluded a null or empty list.
            if (Networks == null)
                return;
            RenderTableHeader(GridLevel.One);
            foreach (var network in Networks)
            {
                RenderDataRowLevel1(network);
            }

            RenderTableFooter();
        }

        private void RenderTableLevel2()
        {
            RenderTableHeader(GridLevel.Two);

            // Walks every network's devices into one table and applies the same Rvd filter as the
            // nested version.
            foreach (var network in Networks)
                foreach (var device in network.Devices)
                {
                    if(HideDevicesWithoutRvd && !device.HasRvd)
                        continue;
                    RenderDataRowLevel2(device, network);
                }

            RenderTableFooter();
        }

        private void RenderTableLevel2(NetworkGridNetworkDto network)
        {
            // Builds the nested device table for a single network inside its child row.
            RenderTableHeader(GridLevel.Two);

                foreach (var device in network.Devices)
                {
                    if(HideDevicesWithoutRvd && !device.HasRvd)
                        continue;
                    RenderDataRowLevel2(device, network);
                }
            
            RenderTableFooter();
        }

        private void RenderTableLevel2ForAddressMatrix(NetworkGridNetworkDto network)
        {
            // Writes an empty table whose body carries only the network id in data-networkid, and
            // no device rows.
            _html.Append("<table cellpadding =\"0\" cellspacing = \"0\" class=\"tableAddressSelection\">" +
                            "<thead></thead>" +
                            "<tbody class=\"tableBodyAddressSelection\" data-networkid=\"" + network.Id + "\"></tbody>" +
                         "</table>");
        }

        private void RenderTableLevel3(NetworkGridDeviceDto device)
        {
            // One resource table per device. Rows may be filtered out by type or online state,
            // leaving an empty tbody.
            RenderTableHeader(GridLevel.Three);

            foreach (var resource in device.Resources)
                RenderDataRowLevel3(resource);

            RenderTableFooter();
        }

        /// <summary>
        /// Determines a CSS class for a resource type.
        /// </summary>
        /// <param name="resourceType">The resource type.</param>
        /// <returns>A CSS class name.</returns>
        private string ResourceCssClass(ResourceType resourceType)
        {
            // Resource types not listed below get an empty string, leaving the row with no type
            // class.
            var cssClass = String.Empty;

            switch (resourceType)
            {
                case ResourceType.AnalogInput:
                case ResourceType.AnalogOutput:
                    cssClass = "hdwResAnalog";
                    break;

                case ResourceType.DigitalInput:
                case ResourceType.DigitalOutput:
                    cssClass = "hdwResDigital";
                    break;

                case ResourceType.Status:
                    cssClass = "hdwResState";
                    break;

                case ResourceType.Alarm:
                    cssClass = "hdwResAlarm";
                    break;
            }

            return cssClass;
        }

        private short VisibleColumnCount(GridLevel level) 
        {
            // Counts only the visible columns of the level. The level 1 and level 2 child rows use
            // this count to size their spanning cell.
            short retVal = 0;

            NetworkGridLevel netLevel;
            switch (level) 
            {
                case(GridLevel.One): netLevel=Level1; break;
                case(GridLevel.Two): netLevel=Level2; break;
                case(GridLevel.Three): netLevel=Level3; break;
                default: throw new Exception("invalid parameter in NetworksGrid VisibleCommandsCount"); 
            }
            foreach ( var column in netLevel.ColumnsDictionary.Values )
            {
                if (!column.Visible) 
                    continue;

                retVal++;
            }
                
            return retVal;
        }

        private static string CssClassFromCompatibility(NetworkGridDeviceDto device)
        {
            var cssClass = string.Empty;
            // A null IsPartiallyCompatible counts as false, so only an explicit true marks the row
            // italic.
            if (device.IsPartiallyCompatible.GetValueOrDefault())
            {
                cssClass = " italic";
            }
            return cssClass;
        }

        private static string CssClassFromDeviceState(NetworkGridDeviceDto device)
        {
            var cssClass = string.Empty;
            // Replaced and New show green, NotSupported and Unknown red, NotDetected gray, and
            // Unchanged and None add nothing. Any other state value throws and aborts the render.
            switch ((DeviceState)device.DeviceState)
            {
                case(DeviceState.Replaced):
                case(DeviceState.New):
                    cssClass = " green";
                    break;
                case(DeviceState.NotSupported):
                case(DeviceState.Unknown):
                    cssClass = " red";
                    break;
                case(DeviceState.NotDetected):
                    cssClass = " gray";
                    break;
                case(DeviceState.Unchanged):
                case(DeviceState.None):
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return cssClass;
        }
    }
}
