/*
 * Builds the HTML for a three-level grid of networks, the devices on each network and the
 * resources on each device, and reads the matching form fields back after a post. In OnPreRender,
 * Render creates a new shared _html builder and sets each level's visibility from ShowLevel. It
 * then descends through RenderTable into the per-level table and row methods, which nest each
 * child table inside a spanning cell of its parent row. The static LoadPostedItems walks the same
 * network collection and uses the ids built into the field names to produce a
 * NetworkGridPostedSiteInfo. When that object is assigned to PostedData and KeepPostedData is set,
 * the public value and selection helpers return posted values in place of DTO values. A hidden
 * field written at the end of Render marks a post as coming from this grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using static Dalvato.Go.Common.Helpers.TryParseExtension;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.NetworkGrid;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// This User Control creates a html grid, based on an IList of NetworkGridNetworkDTO's.
    /// The user can define nr of levels displayed, as well as column set for each level.
    /// 
    /// Initially built for the Devices page, this control allows use of multiple grids in a tree-like hierachical form.
    /// 
    /// The only provisions to this control are:
    ///   - columnsDictionary "key" value must match enum value
    ///   - columnsDictionary "Visible" property should only be edited for Level1 or Level2, as the grid will match devices - buttons, so both must have
    ///     the same columns visible simultaneously.
    /// </summary>
    public class NetworkGridControl : UserControl
    {
        /// <summary>
        /// Name and value of the hidden field written at the end of Render. LoadPostedItems returns
        /// null unless the posted form carries exactly this value under this name, so the writer
        /// and the reader must stay in step.
        /// </summary>
        private const string TestimonyId = "ngTestimony";
        private const string TestimonyValue = "beholder";

        /// <summary>
        /// Output buffer shared by every Render* method. Render replaces it with a new builder on
        /// each call, so those methods only produce output while a Render call is running.
        /// </summary>
        private System.Text.StringBuilder _html;
        /// <summary>
        /// Backing fields for the level 2 and level 3 check modes. The property setters keep at
        /// most one mode true per level by clearing the others whenever one is set to true.
        /// </summary>
        private bool _level2CheckedOnOnLine;
        private bool _level2CheckedOnPreCheck;
        private bool _level2CheckedOnState;
        private bool _level3CheckedOnOnLine;
        private bool _level3CheckedOnPreCheck;

        /// <summary>
        /// Receives the whole generated grid markup in OnPreRender.
        /// </summary>
        protected Literal litGrid;

        /// <summary>
        /// Substrings stripped from posted device and resource names by RemoveInvalidCharacters.
        /// Each entry is removed wherever it occurs in the text, not only at the ends.
        /// </summary>
        private static readonly string[] InvalidCharacters = new[]  { "§", "!", "\"", "#", "$", "%", "&", "'", "<", ">", "?", "@", "^", "`", "~", "¢", "£", "¥", "¿", "«", "»" };

        /// <summary>
        /// Loads values posted from this control, and generates a NetworkGridPostedSiteInfo object containing this information.
        /// The "maxLevel" parameter specifies the number of levels to be analysed in the posted data - this must respect the max level used
        /// when generating the networkgrid html in the page.
        /// </summary>
        /// <param name="networksToSearchInPostedData">Must be the same networkDTO collection that generated the html</param>
        public static NetworkGridPostedSiteInfo LoadPostedItems(System.Web.HttpRequest request, IList<NetworkGridNetworkDto> networksToSearchInPostedData, byte maxLevel)
        {
            //A simple test to know if the request has posted data with test id and value

            var myTestimony = (request.Form.Get(TestimonyId) ?? "");
            // A missing field reads as "" and so also fails this test. Returning null tells the
            // caller that the post did not come from a rendered grid.
            if (myTestimony != TestimonyValue)
            {
                return null;
            }

            // The result mirrors the hierarchy of the supplied collection, not the form. Every
            // network in the collection gets an entry, even one with no posted fields; such an
            // entry has Selected false and zero ranges.
            var siteInfo = new NetworkGridPostedSiteInfo();
            foreach (NetworkGridNetworkDto network in networksToSearchInPostedData)
            {
                var postedNetworkInfo = new NetworkGridPostedNetworkInfo { Id = network.Id };
                postedNetworkInfo.Selected = false;

                // A network is selected by a per-network checkbox ("on" when ticked) or by the
                // single radio group shared by all networks, whose value names the chosen one. For
                // example, radifc posted as "radifc7" selects only the network with id 7.
                if ((request.Form.Get("chkifc_" + network.Id) ?? "") == "on") postedNetworkInfo.Selected = true;
                if ((request.Form.Get("radifc") ?? "") == "radifc" + postedNetworkInfo.Id) postedNetworkInfo.Selected = true;

                // For the network whose id equals the algorithms interface identifier, a 0 is
                // replaced by the Algorithms setting. Because ParseInt32 returns 0 for missing or
                // unparsable text, those cases also become Algorithms. Every other network casts
                // the posted number as it is.
                int fieldBusAsInt = ParseInt32(request, "fieldbusifc" + network.Id);
                postedNetworkInfo.FieldBus = (FieldBusCommunicationSettings)(network.Id == GenericSettings.AlgorithmsInterfaceIdentifier.ToString() && fieldBusAsInt == 0 ? (int)FieldBusCommunicationSettings.Algorithms : fieldBusAsInt);
                // Scan range bounds. A missing or non-numeric field yields 0, and a number too
                // large for a short yields short.MaxValue, as ParseInt16 decides.
                short tempShort = ParseInt16(request, "startfamilyifc" + network.Id);
                postedNetworkInfo.StartFamily = tempShort;
                tempShort = ParseInt16(request, "startaddressifc" + network.Id);
                postedNetworkInfo.StartAddress = tempShort;
                tempShort = ParseInt16(request, "endfamilyifc" + network.Id);
                postedNetworkInfo.EndFamily = tempShort;
                tempShort = ParseInt16(request, "endaddressifc" + network.Id);
                postedNetworkInfo.EndAddress = tempShort;
                // The address list is parsed only when the field is non-empty. Otherwise
                // FamilyAddressPairs keeps whatever value a new NetworkGridPostedNetworkInfo
                // holds.
                if ((request.Form.Get("selectedaddressforscan" + postedNetworkInfo.Id) ?? "") != "")
                    postedNetworkInfo.FamilyAddressPairs = ParsePairListInt16(request, "selectedaddressforscan" + postedNetworkInfo.Id);

                // maxLevel must match the levels that were rendered. With 1 only networks are
                // read, 2 adds devices, and 3 or more also adds each device's resources.
                if (maxLevel > 1)
                {
                    foreach (NetworkGridDeviceDTO device in network.Devices)
                    {
                        var postedDeviceInfo = new NetworkGridPostedDeviceInfo { Id = device.Id };
                        postedDeviceInfo.Selected = false;

                        // Same selection rule as for networks, with the chkdev_ checkbox or the
                        // raddev radio group whose value names the device.
                        if ((request.Form.Get("chkdev_" + device.Id) ?? "") == "on") postedDeviceInfo.Selected = true;
                        if ((request.Form.Get("raddev") ?? "") == "raddev" + postedDeviceInfo.Id) postedDeviceInfo.Selected = true;
                        fieldBusAsInt = ParseInt32(request, "fieldbusdev" + device.Id);
                        postedDeviceInfo.FieldBus = fieldBusAsInt;
                        // The text is trimmed before the invalid characters are removed. For
                        // example " a!b " becomes "a!b", then "ab".
                        postedDeviceInfo.Name = RemoveInvalidCharacters((request.Form.Get("descriptiondev" + device.Id) ?? "").Trim());

                        postedDeviceInfo.ShortName = RemoveInvalidCharacters((request.Form.Get("descriptiondev" + device.Id) ?? "").Trim());
                        // The period is stored as the string form of the parsed integer, so a
                        // missing or non-numeric field becomes "0".
                        postedDeviceInfo.plcPeriod = ParseInt32(request, "plcperiod" + device.Id).ToString();

                        if (maxLevel > 2)
                        {
                            foreach (NetworkGridResourceDTO resource in device.Resources)
                            {
                                var postedResourceInfo = new NetworkGridPostedResourceInfo { Id = resource.Id };
                                postedResourceInfo.Selected = false;

                                if ((request.Form.Get("chkres_" + resource.Id) ?? "") == "on") postedResourceInfo.Selected = true;
                                if ((request.Form.Get("radres") ?? "") == "radres" + postedResourceInfo.Id) postedResourceInfo.Selected = true;

                                postedResourceInfo.Name = RemoveInvalidCharacters((request.Form.Get("descriptionres" + resource.Id) ?? "").Trim());

                                postedResourceInfo.ShortName = RemoveInvalidCharacters((request.Form.Get("descriptionres" + resource.Id) ?? "").Trim());

                                // The delay goes through the same integer parser, so non-numeric
                                // input becomes 0 rather than failing the whole post.
                                fieldBusAsInt = ParseInt32(request, "delayres" + resource.Id);
                                postedResourceInfo.Delay = fieldBusAsInt;
                                // The colour is kept as raw posted text, or "" when the field is
                                // absent.
                                postedResourceInfo.Color = request.Form.Get("colorres" + resource.Id) ?? "";
                                decimal threshold;
                                // decimal.TryParse without a culture uses the current thread
                                // culture. Text that does not parse, including an empty field,
                                // leaves the threshold null rather than zero.
                                if (decimal.TryParse(request.Form.Get("userdefinedalarmthresholdlowres" + resource.Id) ?? "", out threshold))
                                    postedResourceInfo.UserDefinedAlarmThresholdLow = threshold;
                                else postedResourceInfo.UserDefinedAlarmThresholdLow = null;

                                if (decimal.TryParse(request.Form.Get("userdefinedalarmthresholdhighres" + resource.Id) ?? "", out threshold))
                                    postedResourceInfo.UserDefinedAlarmThresholdHigh = threshold;
                                else postedResourceInfo.UserDefinedAlarmThresholdHigh = null;

                                // The resource is attached to its device here, the device to its
                                // network below, and the network to the site last, so the posted
                                // tree has the same shape as the input tree.
                                postedDeviceInfo.PostedResources.Add(postedResourceInfo);
                            }
                        }
                        postedNetworkInfo.PostedDevices.Add(postedDeviceInfo);
                    }
                }
                siteInfo.PostedNetworks.Add(postedNetworkInfo);
            }
            return siteInfo;
        }

        /// <summary>
        /// Error proof approach to parse data posted on the page. The parse should never fail, but if it does we want the application to keep running.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="controlName"></param>
        /// <returns></returns>
        private static short ParseInt16(System.Web.HttpRequest request, string controlName)
        {
            object v = request.Form.Get(controlName);

            // A missing or empty field gives 0. Any overflow clamps to short.MaxValue, even for a
            // large negative number: "-40000" gives 32767. Text such as "12a" gives 0.
            if ((v != null) && (v.ToString().Length > 0))
            {
                try
                {
                    return short.Parse(v.ToString());
                }
                catch (OverflowException)
                {
                    return short.MaxValue;
                }
                catch (System.FormatException)
                {
                    return 0;
                }
            }
            else return 0;
        }
        /// <summary>
        /// Error proof approach to parse data posted on the page. The parse should never fail, but if it does we want the application to keep running.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="controlName"></param>
        /// <returns></returns>
        private static int ParseInt32(System.Web.HttpRequest request, string controlName)
        {
            object v = request.Form.Get(controlName);

            if ((v != null) && (v.ToString().Length > 0))
            {
                try
                {
                    // Parsing goes through the TryParse extension with fallback 0. If that call
                    // throws, the handlers below return Int32.MaxValue on overflow and 0 on a
                    // format error, matching ParseInt16.
                    return v.ToString().TryParse(0);
                }
                catch (OverflowException)
                {
                    return Int32.MaxValue;
                }
                catch (System.FormatException)
                {
                    return 0;
                }
            }
            else return 0;
        }

        /// <summary>
        /// Error proof approach to parse data posted on the page. The parse should never fail, but if it does we want the application to keep running.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="controlName"></param>
        /// <returns></returns>
        private static List<Pair<short, short>> ParsePairListInt16(System.Web.HttpRequest request, string controlName)
        {
            // The posted text is a comma-separated list of "family:address" pairs. Empty segments
            // between commas are dropped by RemoveEmptyEntries.
            var result = new List<Pair<short, short>>();
            object postedTextValueObject = request.Form.Get(controlName);

            if ((postedTextValueObject != null) && (postedTextValueObject.ToString().Length > 0))
            {
                try
                {
                    string[] franticaAddressPairs = postedTextValueObject.ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in franticaAddressPairs)
                    {
                        string[] fa = item.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A segment that does not split into exactly two parts, such as "5" or
                        // "1:2:3", is skipped and parsing goes on. Empty parts are removed first,
                        // so "1::3" still yields the pair (1,3).
                        if (fa.Length != 2) continue;
                        short f = short.Parse(fa[0]); // family and address always coexist in pairs. Do not alter original values.
                        short a = short.Parse(fa[1]);
                        result.Add(new Pair<short, short>(f, a));
                    }
                }
                catch (System.FormatException)
                {
                    // A non-numeric entry stops parsing, and the pairs read before it are still
                    // returned. For example "1:3,x:4,2:5" gives only (1,3). An out-of-range number
                    // stops it the same way, in the OverflowException handler.
                    return result;
                }
                catch (OverflowException)
                {
                    return result;
                }
                return result;
            }
            else return result;
        }

        /// <summary>
        /// Returns " italic", with a leading space so it can be appended directly to a class list,
        /// for partially compatible devices, and an empty string otherwise.
        /// </summary>
        private static string CssClassFromCompatibility(NetworkGridDeviceDTO device)
        {
            string cssClass = string.Empty;
            if (device.IsPartiallyCompatible == true) cssClass = " italic";
            return cssClass;
        }

        /// <summary>
        /// Maps the device state to a colour class that also carries a leading space. Replaced and
        /// New share green. Unknown, None and Unchanged add nothing. Any other state throws
        /// ArgumentOutOfRangeException, which stops the rendering of the whole grid.
        /// </summary>
        private static string CssClassFromDeviceState(NetworkGridDeviceDTO device)
        {
            string cssClass = string.Empty;
            switch (device.DeviceState)
            {
                case DeviceState.Replaced:
                case DeviceState.New:
                    cssClass = " green";
                    break;
                case DeviceState.NotSupported:
                    cssClass = " red";
                    break;
                case DeviceState.NotDetected:
                    cssClass = " gray";
                    break;
                case DeviceState.Unknown:
                case DeviceState.None:
                case DeviceState.Unchanged:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return cssClass;
        }

        #region Properties

        /// <summary>
        /// Turns device coordinates into a URL for the row's click handler. When this is null or
        /// returns an empty string, device rows get neither the clickable classes nor an onclick.
        /// </summary>
        public System.Func<DeviceCoordinates, string> DeviceLinkProvider { get; set; }
        /// <summary>
        /// The constructor sets this to true. IsDeviceSelectable uses it to make devices on a
        /// NoLink network unselectable.
        /// </summary>
        public bool DisableDevicesInNoLink { get; set; }
        /// <summary>
        /// Used in IsDeviceSelectable and also by RenderDataRowLevel2 to add the disabled class to
        /// rows of devices without commands.
        /// </summary>
        public bool DisableDevicesWithoutCommands { get; set; }
        /// <summary>
        /// Used in IsDeviceSelectable and also by RenderDataRowLevel2 to add the disabled class to
        /// rows of devices without parameters.
        /// </summary>
        public bool DisableDevicesWithoutParameters { get; set; }
        /// <summary>
        /// When set, the device tables skip devices whose HasRvd is false, both in the nested
        /// per-network tables and in the flat table.
        /// </summary>
        public bool HideDevicesWithoutRvd { get; set; }
        /// <summary>
        /// When set, RenderDataRowLevel3 emits no row for a resource whose IsOnLine is false.
        /// </summary>
        public bool HideOfflineResources { get; set; }
        /// <summary>
        /// Together with a non-null PostedData, makes the value and selection helpers prefer posted
        /// values over the values in the DTOs.
        /// </summary>
        public bool KeepPostedData { get; set; }
        public NetworkGridLevel Level1 { get; set; }
        /// <summary>
        /// Fallback selection state for networks when no posted data is used and
        /// Level1CheckedOnPreCheck is false.
        /// </summary>
        public bool Level1Checked { get; set; }
        public bool Level1CheckedOnPreCheck { get; set; }
        public bool Level1Compressed { get; set; }
        public NetworkGridLevel Level2 { get; set; }
        public bool Level2Checked { get; set; }

        /// <summary>
        /// Setting this mode to true clears the State and PreCheck modes; setting it to false
        /// changes nothing else. IsDeviceSelected tests State, then OnLine, then PreCheck, before
        /// falling back to Level2Checked.
        /// </summary>
        public bool Level2CheckedOnOnLine
        {
            get { return _level2CheckedOnOnLine; }
            set
            {
                _level2CheckedOnOnLine = value;
                if (value)
                {
                    _level2CheckedOnState = false;
                    _level2CheckedOnPreCheck = false;
                }
            }
        }

        /// <summary>
        /// Setting this mode to true clears the State and OnLine modes.
        /// </summary>
        public bool Level2CheckedOnPreCheck
        {
            get { return _level2CheckedOnPreCheck; }
            set
            {
                _level2CheckedOnPreCheck = value;
                if (value)
                {
                    _level2CheckedOnState = false;
                    _level2CheckedOnOnLine = false;
                }
            }
        }

        /// <summary>
        /// Setting this mode to true clears the OnLine and PreCheck modes. While it is set,
        /// IsDeviceSelected returns true for every device.
        /// </summary>
        public bool Level2CheckedOnState
        {
            get { return _level2CheckedOnState; }
            set
            {
                _level2CheckedOnState = value;
                if (value)
                {
                    _level2CheckedOnOnLine = false;
                    _level2CheckedOnPreCheck = false;
                }
            }
        }

        public bool Level2Compressed { get; set; }

        public NetworkGridLevel Level3 { get; set; }
        public bool Level3Checked { get; set; }

        /// <summary>
        /// Level 3 has only two check modes, and they exclude each other in the same way as the
        /// level 2 modes.
        /// </summary>
        public bool Level3CheckedOnOnLine
        {
            get { return _level3CheckedOnOnLine; }
            set
            {
                _level3CheckedOnOnLine = value;
                if (value) _level3CheckedOnPreCheck = false;
            }
        }

        public bool Level3CheckedOnPreCheck
        {
            get { return _level3CheckedOnPreCheck; }
            set
            {
                _level3CheckedOnPreCheck = value;
                if (value) _level3CheckedOnOnLine = false;
            }
        }

        /// <summary>
        /// The data to render. When this is null or empty, RenderTable writes a localized message
        /// instead of a table.
        /// </summary>
        public IList<NetworkGridNetworkDto> Networks { get; set; }
        /// <summary>
        /// Posted values, usually the result of LoadPostedItems. They are only consulted while
        /// KeepPostedData is true.
        /// </summary>
        public NetworkGridPostedSiteInfo PostedData { get; set; }
        public bool ShowAlarmStatus { get; set; }
        /// <summary>
        /// Read in Render to set each level's Visible flag, and in RenderTableHeader to decide
        /// which tables carry the filter caption.
        /// </summary>
        public VisibleLevel ShowLevel { get; set; }
        public ResourceTypeFlag VisibleResourceTypes { get; set; }

        /// <summary>
        /// Each access builds a new SessionHelper over the current HttpContext, so this is only
        /// usable while a request is in progress.
        /// </summary>
        public string CultureCode
        {
            get
            {
                return (this.SessionHelper.CultureCode);
            }
        }
        public System.Globalization.CultureInfo CultureInfo
        {
            get
            {
                return (this.SessionHelper.CultureInfo);
            }
        }
        /// <summary>
        /// Returns a new helper on every get. Nothing is cached between calls.
        /// </summary>
        public SessionHelper SessionHelper
        {
            get
            {
                return (new SessionHelper(this.Context));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registers every supported column type for each level, all hidden. A page shows the
        /// columns it needs by their key, which CreateStandardColumns makes the enum name. The
        /// properties set after the columns give the defaults: all levels shown, device rows get
        /// the folding classes and network rows do not, the NoLink rule is on, and the listed
        /// resource types are visible.
        /// </summary>
        protected NetworkGridControl()
        {
            DisableDevicesInNoLink = true;
            Level3 = new NetworkGridLevel(GridLevel.Three);
            Level2 = new NetworkGridLevel(GridLevel.Two);
            Level1 = new NetworkGridLevel(GridLevel.One);
            CreateStandardColumns(Level1, ColumnType.Icon, false);
            CreateStandardColumns(Level1, ColumnType.Level1AlarmStatus, false);
            CreateStandardColumns(Level1, ColumnType.CommandSelect, false);
            CreateStandardColumns(Level1, ColumnType.Level1EditButton, false);
            CreateStandardColumns(Level1, ColumnType.Level1Interface, false);
            CreateStandardColumns(Level1, ColumnType.Level1License, false);
            CreateStandardColumns(Level1, ColumnType.Level1Port, false);
            CreateStandardColumns(Level1, ColumnType.Level1Protocol, false);
            CreateStandardColumns(Level1, ColumnType.Level1Profile, false);
            CreateStandardColumns(Level1, ColumnType.Level1ProfileSelect, false);
            CreateStandardColumns(Level1, ColumnType.Level1ScanRange, false);
            CreateStandardColumns(Level1, ColumnType.Level1ScanAddressMatrix, false);
            CreateStandardColumns(Level1, ColumnType.Level1DevicesCount, false);

            CreateStandardColumns(Level2, ColumnType.Icon, false);
            CreateStandardColumns(Level2, ColumnType.Level2AlarmStatus, false);
            CreateStandardColumns(Level2, ColumnType.CommandSelect, false);
            CreateStandardColumns(Level2, ColumnType.CommandSelectExclusive, false);
            CreateStandardColumns(Level2, ColumnType.Level2Address, false);
            CreateStandardColumns(Level2, ColumnType.Level2EditButton, false);
            CreateStandardColumns(Level2, ColumnType.Level2CopyButton, false);
            CreateStandardColumns(Level2, ColumnType.Level2PhysicalName_never_used, false);
            CreateStandardColumns(Level2, ColumnType.Level2PhysicalShortName_aka_model, false);
            CreateStandardColumns(Level2, ColumnType.Level2DeviceVersion, false);
            CreateStandardColumns(Level2, ColumnType.Level2CalculatedName, false);
            CreateStandardColumns(Level2, ColumnType.Level2CalculatedShortName, false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalName_never_used, false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalNameEdit, false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalShortName_never_used, false);
            CreateStandardColumns(Level2, ColumnType.Level2LogicalShortNameEdit, false);
            CreateStandardColumns(Level2, ColumnType.Level2Profile, false);
            CreateStandardColumns(Level2, ColumnType.Level2ProfileSelect, false);
            CreateStandardColumns(Level2, ColumnType.Level2DeviceStateAfterScan, false);
            CreateStandardColumns(Level2, ColumnType.Level2DeviceStateAfterOfflineScan, false);
            CreateStandardColumns(Level2, ColumnType.Level2CommandResult, false);
            CreateStandardColumns(Level2, ColumnType.Level2ResourcesCount, false);
            CreateStandardColumns(Level2, ColumnType.Level2InstancePoli, false);
            CreateStandardColumns(Level2, ColumnType.Level2InstancePort, false);
            CreateStandardColumns(Level2, ColumnType.Level2InstanceCyclePeriodEdit, false);

            CreateStandardColumns(Level3, ColumnType.Icon, false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmStatus, false);
            CreateStandardColumns(Level3, ColumnType.CommandSelect, false);
            CreateStandardColumns(Level3, ColumnType.CommandSelectExclusive, false);
            CreateStandardColumns(Level3, ColumnType.Level3DeviceStateAfterOfflineScan, false);
            CreateStandardColumns(Level3, ColumnType.Level3Code_never_used, false);
            CreateStandardColumns(Level3, ColumnType.Level3PhysicalName, false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalName, false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalNameEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3CalculatedName, false);
            CreateStandardColumns(Level3, ColumnType.Level3PhysicalShortName_showsResourceCode, false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalShortName, false);
            CreateStandardColumns(Level3, ColumnType.Level3LogicalShortNameEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3CalculatedShortName, false);
            CreateStandardColumns(Level3, ColumnType.Level3Color, false);
            CreateStandardColumns(Level3, ColumnType.Level3ColorEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdLow, false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdHigh, false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdLowEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3UserDefinedAlarmThresholdHighEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmDelay, false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmDelayEdit, false);
            CreateStandardColumns(Level3, ColumnType.Level3AlarmElapsedTime, false);

            ShowLevel = VisibleLevel.All;
            Level1Compressed = false;
            Level2Compressed = true;
            VisibleResourceTypes = ResourceTypeFlag.None | ResourceTypeFlag.AnalogInput | ResourceTypeFlag.DigitalInput | ResourceTypeFlag.Status | ResourceTypeFlag.Alarm |
                                   ResourceTypeFlag.AnalogOutput | ResourceTypeFlag.DigitalOutput;   // 1 + 2 + 4 + 8 + 16 + 32 + 64

        }
        #endregion


        #region Methods

        /// <summary>
        /// Follows the same pattern as the other value helpers. The DTO value is used unless posted
        /// data is kept and present, and it is also used when the resource has no posted entry.
        /// </summary>
        public int AlarmDelay(NetworkGridResourceDTO resource)
        {
            if (!KeepPostedData || PostedData == null)
                return resource.AlarmDelay;
            NetworkGridPostedResourceInfo postedInfo = PostedData.GetPostedResourceInfo(resource.Id);
            return (postedInfo == null) ? resource.AlarmDelay : postedInfo.Delay;
        }

        /// <summary>
        /// The key is the enum name, which is also how RenderDataRowLevel1 looks up the
        /// Level1ScanAddressMatrix column. The column is constructed with true, and its Visible is
        /// then set from the argument.
        /// </summary>
        private void CreateStandardColumns(NetworkGridLevel level, ColumnType columnType, bool visible)
        {
            level.ColumnsDictionary.Add(columnType.ToString(), new NetworkGridColumn(this, columnType, true));
            level.ColumnsDictionary[columnType.ToString()].Visible = visible;
        }

        public string DeviceName(NetworkGridDeviceDTO device)
        {
            if (!KeepPostedData || PostedData == null)
                return device.LogicalName;

            NetworkGridPostedDeviceInfo postedInfo = PostedData.GetPostedDeviceInfo(device.Id);
            return (postedInfo == null) ? device.LogicalName : postedInfo.Name;
        }

        public string DeviceShortName(NetworkGridDeviceDTO device)
        {
            if (!KeepPostedData || PostedData == null)
                return device.LogicalShortName;
            NetworkGridPostedDeviceInfo postedInfo = PostedData.GetPostedDeviceInfo(device.Id);
            return (postedInfo == null) ? device.LogicalShortName : postedInfo.ShortName;
        }

        /// <summary>
        /// In the posted branch, a network missing from the posted data falls back to 14. In the
        /// DTO branch, the maximum of AvailableScanRange is used, or 14 when the range is null.
        /// EndFamily below follows the same rules.
        /// </summary>
        public short EndAddress(NetworkGridNetworkDto network)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedNetworkInfo info = PostedData.GetPostedNetworkInfo(network.Id);
                return (info != null ? info.EndAddress : (short)14);
            }
            return (short)(network.AvailableScanRange?.Max.LowAddress ?? 14);
        }

        public short EndFamily(NetworkGridNetworkDto network)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedNetworkInfo info = PostedData.GetPostedNetworkInfo(network.Id);
                return (info != null ? info.EndFamily : (short)14);
            }
            return (short)(network.AvailableScanRange?.Max.Family ?? 14);
        }

        /// <summary>
        /// Adds to ColSpan once for each visible Icon, command-select or alarm-status column, and
        /// picks the leader column. Icon always becomes the leader when it is visible; otherwise
        /// the first other counted column becomes the leader. For example, with CommandSelect and
        /// Icon both visible, ColSpan grows by 2 and the leader ends as Icon whatever their order.
        /// </summary>
        private MergedColumnsInfo EvaluateMergedColumns(GridLevel level)
        {
            NetworkGridLevel levelObject;
            switch (level)
            {
                case GridLevel.One:
                    levelObject = Level1;
                    break;
                case GridLevel.Two:
                    levelObject = Level2;
                    break;
                case GridLevel.Three:
                    levelObject = Level3;
                    break;
                default:
                    throw new Exception("invalid parameter in NetworksGrid VisibleCommandsCount");
            }
            var resultingData = new MergedColumnsInfo();
            foreach (NetworkGridColumn visitedColumn in levelObject.ColumnsDictionary.Values)
            {
                if (!visitedColumn.Visible) continue;
                switch (visitedColumn.Type)
                {
                    case ColumnType.Icon:
                        resultingData.LeaderColumn = ColumnType.Icon;
                        resultingData.ColSpan++;
                        break;
                    case ColumnType.CommandSelect:
                    case ColumnType.CommandSelectExclusive:
                    case ColumnType.Level1AlarmStatus:
                    case ColumnType.Level2AlarmStatus:
                    case ColumnType.Level3AlarmStatus:
                        resultingData.ColSpan++;
                        if (resultingData.LeaderColumn == ColumnType.None) resultingData.LeaderColumn = visitedColumn.Type;
                        break;
                }
            }

            return resultingData;
        }

        /// <summary>
        /// The thresholds come from the DTO only, never from posted data, unlike the names and the
        /// delay. They are formatted with the default ToString, so the current culture applies.
        /// </summary>
        public string UserDefinedAlarmThresholdLow(NetworkGridResourceDTO resource)
        {
            return (resource.UserDefinedAlarmThresholdLow.ToString());
        }

        public string UserDefinedAlarmThresholdHigh(NetworkGridResourceDTO resource)
        {
            return (resource.UserDefinedAlarmThresholdHigh.ToString());
        }

        /// <summary>
        /// A device must be enabled, and each active Disable* rule must pass. For example, with the
        /// constructor default DisableDevicesInNoLink true, an enabled device on a NoLink network
        /// is not selectable.
        /// </summary>
        public bool IsDeviceSelectable(NetworkGridDeviceDTO deviceDto)
        {
            return (deviceDto.Enabled &&
                (!DisableDevicesInNoLink || !deviceDto.IsNoLink) &&
                (!DisableDevicesWithoutParameters || deviceDto.HasParameters) &&
                (!DisableDevicesWithoutCommands || deviceDto.HasCommands)
                );
        }

        /// <summary>
        /// When posted data is kept, it alone decides, and a device missing from it is unselected
        /// even if Level2Checked is true. Otherwise the check modes apply in the order State,
        /// OnLine, PreCheck, and then Level2Checked.
        /// </summary>
        public bool IsDeviceSelected(NetworkGridDeviceDTO device)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedDeviceInfo info = PostedData.GetPostedDeviceInfo(device.Id);
                return info != null && info.Selected;
            }
            if (Level2CheckedOnState)
                return (true);
            if (Level2CheckedOnOnLine)
                return device.IsOnLine;
            if (Level2CheckedOnPreCheck)
                return device.PreCheck;
            return Level2Checked;
        }

        /// <summary>
        /// When posted data is kept, it decides alone. Otherwise Level1CheckedOnPreCheck uses the
        /// network's PreCheck, and Level1Checked is the fallback.
        /// </summary>
        public bool IsNetworkSelected(NetworkGridNetworkDto network)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedNetworkInfo info = PostedData.GetPostedNetworkInfo(network.Id);
                return info != null && info.Selected;
            }
            if (Level1CheckedOnPreCheck)
                return network.PreCheck;
            return Level1Checked;
        }

        /// <summary>
        /// When posted data is kept, it decides alone. Otherwise the OnLine mode is checked before
        /// the PreCheck mode, and Level3Checked is the fallback.
        /// </summary>
        public bool IsResourceSelected(NetworkGridResourceDTO resource)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedResourceInfo info = PostedData.GetPostedResourceInfo(resource.Id);
                return info != null && info.Selected;
            }
            if (Level3CheckedOnOnLine) return resource.IsOnLine;
            if (Level3CheckedOnPreCheck) return resource.PreCheck;
            return Level3Checked;
        }

        /// <summary>
        /// Decides whether a level's tables get the extra fold-button column. Level three never has
        /// one, and any value outside One to Three answers true.
        /// </summary>
        public bool NextLevelIsVisible(GridLevel currentLevel)
        {
            switch (currentLevel)
            {
                case GridLevel.One:
                    return Level2.Visible;
                case GridLevel.Two:
                    return Level3.Visible;
                case GridLevel.Three:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Gives the posted name when kept posted data holds this resource, and the DTO's
        /// LogicalName otherwise. ResourceShortName follows the same rule.
        /// </summary>
        public string ResourceName(NetworkGridResourceDTO resource)
        {
            if (!KeepPostedData || PostedData == null)
                return resource.LogicalName;

            NetworkGridPostedResourceInfo postedInfo = PostedData.GetPostedResourceInfo(resource.Id);
            return (postedInfo == null) ? resource.LogicalName : postedInfo.Name;
        }

        public string ResourceShortName(NetworkGridResourceDTO resource)
        {
            if (!KeepPostedData || PostedData == null)
                return resource.LogicalShortName;

            NetworkGridPostedResourceInfo postedInfo = PostedData.GetPostedResourceInfo(resource.Id);
            return (postedInfo == null) ? resource.LogicalShortName : postedInfo.ShortName;
        }

        /// <summary>
        /// Turns the enum's underlying value n into the single bit 2^n and requires that bit in
        /// VisibleResourceTypes. For example, a value of 3 becomes flag 8 and renders only if bit 8
        /// is set.
        /// </summary>
        public bool ResourceTypeMustBeRendered(ResourceType type)
        {
            var typeAsFlag = (ResourceTypeFlag)(int)Math.Pow(2, (int)type);
            return (typeAsFlag & VisibleResourceTypes) == typeAsFlag;
        }

        /// <summary>
        /// Same rules as EndAddress, with 0 as the fallback and the minimum of AvailableScanRange
        /// in place of the maximum. StartFamily follows the same rules.
        /// </summary>
        public short StartAddress(NetworkGridNetworkDto network)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedNetworkInfo info = PostedData.GetPostedNetworkInfo(network.Id);
                return (info != null ? info.StartAddress : (short)0);
            }
            return ((short)(network.AvailableScanRange?.Min.LowAddress ?? 0));
        }

        public short StartFamily(NetworkGridNetworkDto network)
        {
            if (KeepPostedData && PostedData != null)
            {
                NetworkGridPostedNetworkInfo info = PostedData.GetPostedNetworkInfo(network.Id);
                return (info != null ? info.StartFamily : (short)0);
            }
            return (short)(network.AvailableScanRange?.Min.Family ?? 0);
        }

        #endregion

        #region Rendering methods

        /// <summary>
        /// Every level gets the same colgroup class. After the per-column col elements, one more
        /// col is added for the fold-button column when the next level is shown.
        /// </summary>
        private void RenderColGroup(GridLevel currentLevel)
        {
            string thisCssClass;
            switch (currentLevel)
            {
                case GridLevel.One:
                    thisCssClass = "sgnColGrp";
                    break;
                case GridLevel.Two:
                    thisCssClass = "sgnColGrp";
                    break;
                case GridLevel.Three:
                    thisCssClass = "sgnColGrp";
                    break;
                default:
                    thisCssClass = "";
                    break;
            }
            _html.Append("<colgroup class=\"" + thisCssClass + "\" >");
            RenderColGroupColumns(currentLevel);
            // If the next level is visible, we will render its expand button
            if (NextLevelIsVisible(currentLevel))
                _html.Append("<col class=\"sgnCmd\" />");
            _html.Append("</colgroup>");
        }

        /// <summary>
        /// The loop does not filter on Visible. Each column's ColGroupRendering is appended as it
        /// returns.
        /// </summary>
        private void RenderColGroupColumns(GridLevel currentLevel)
        {
            NetworkGridLevel levelObject;
            switch (currentLevel)
            {
                case GridLevel.One:
                    levelObject = Level1;
                    break;
                case GridLevel.Two:
                    levelObject = Level2;
                    break;
                case GridLevel.Three:
                    levelObject = Level3;
                    break;
                default:
                    throw new Exception("invalid level parameter in colgroup rendering");
            }
            foreach (NetworkGridColumn visitedColumn in levelObject.ColumnsDictionary.Values)
                _html.Append(visitedColumn.ColGroupRendering());
        }

        /// <summary>
        /// mergingInfo is computed before the level switch, so an invalid level throws from
        /// EvaluateMergedColumns first. The same merging info is passed to every column's
        /// HeaderRendering.
        /// </summary>
        private void RenderColHeader(GridLevel currentLevel)
        {
            _html.Append("<thead><tr>");

            NetworkGridLevel levelObject;
            MergedColumnsInfo mergingInfo = EvaluateMergedColumns(currentLevel);

            switch (currentLevel)
            {
                case GridLevel.One:
                    levelObject = Level1;
                    break;
                case GridLevel.Two:
                    levelObject = Level2;
                    break;
                case GridLevel.Three:
                    levelObject = Level3;
                    break;
                default:
                    throw new Exception("invalid level parameter in colgroup rendering");
            }
            foreach (NetworkGridColumn visitedColumn in levelObject.ColumnsDictionary.Values)
                _html.Append(visitedColumn.HeaderRendering(mergingInfo));
            // If the next level is visible, we will render its expand button
            if (NextLevelIsVisible(currentLevel))
                _html.Append("<th scope=\"col\"></th>");
            _html.Append("</tr></thead>");
        }

        /// <summary>
        /// Emits the network row with its fold-button cell, followed, when needed, by a child row
        /// that holds either a nested device table or the address matrix. With Level1Compressed
        /// set, the network row gets " childwasfolded" and the child row gets " folded".
        /// </summary>
        private void RenderDataRowLevel1(NetworkGridNetworkDto network)
        {
            string childFoldingHelperClass = "";
            string buttonFoldingHelperClass = "";

            if (Level1Compressed)
            {
                childFoldingHelperClass += " childwasfolded";
                buttonFoldingHelperClass += " folded";
            }
            if (network.Status == PhysicalNetworkStatus.NoLink)
                _html.Append("<tr class=\"hdwInterface hdwInterfaceNoLink");
            else
                _html.Append("<tr class=\"hdwInterface");
            _html.Append(childFoldingHelperClass + "\" id=\"" + network.HierarchicalId + "\" >");
            foreach (NetworkGridColumn visitedColumn in Level1.ColumnsDictionary.Values)
                _html.Append(visitedColumn.DataRendering(network, GridLevel.One));
            bool networkHasDevices = network.Devices.Count > 0;
            // Whether the network has free end points depends on the visibility of the scan
            // address matrix column, not on the network's data.
            bool networkHasFreeEndPoints = Level1.ColumnsDictionary[ColumnType.Level1ScanAddressMatrix.ToString()].Visible;

            if (Level2.Visible)
            {
                _html.Append("<td>");
                if (networkHasDevices || networkHasFreeEndPoints)
                    _html.Append("<a href=\"#\" class=\"sgnFoldingButton\">+</a>");
                _html.Append("</td>");
            }
            _html.Append("</tr>");
            // The child row is written only when level 2 is shown and there are devices or the
            // matrix column is visible.
            if (!(Level2.Visible && (networkHasDevices || networkHasFreeEndPoints)))
                // Se il livello 2 non è visibile, oppure se l'interfaccia non ha devices, non va visualizzato
                // il livello 2 di tale interfaccia
                return;
            // The child row has an empty first cell and one cell spanning the count of visible
            // level 1 columns. For example, with 5 visible columns it holds an empty cell and then
            // a cell with colspan 5.
            _html.Append("<tr class=\"hdwInterfaceChild" + buttonFoldingHelperClass +
                         "\" id=\"" + network.HierarchicalId + "_child\"><td></td>" +
                         string.Format("<td class=\"sgnSpan\" colspan=\"{0}\">", VisibleColumnCount(GridLevel.One)));

            // When the matrix column is visible, the empty matrix table takes the place of the
            // device table, even if the network has devices.
            if (networkHasFreeEndPoints)
            {
                RenderTableLevel2ForAddressMatrix(network);
            }
            else
            {
                RenderTableLevel2(network);
            }
            
            _html.Append("</td></tr>");
        }

        /// <summary>
        /// Emits the device row and, when level 3 is shown and the device has resources, a child
        /// row with the resource table. The same folding classes as level 1 come from
        /// Level2Compressed.
        /// </summary>
        private void RenderDataRowLevel2(NetworkGridDeviceDTO device)
        {
            string childFoldingHelperClass = "";
            string buttonFoldingHelperClass = "";
            string link = DeviceLinkProvider?.Invoke(device.Coordinates);
            // Per verificare se la riga del device non è abilitata in quanto non abilitata "direttamente"
            // oppure legata a lcini errori di sistema (ex IoError), oppure a decisione del progettista
            // abbiamo bisogno di una variabile di appoggio rispetto alla funzione IsDeviceSelected

            bool disabled = ((!device.IsOnLine) && (device.DeviceState != DeviceState.Replaced && device.DeviceState != DeviceState.NotSupported));

            if (DisableDevicesWithoutParameters && (!device.HasParameters))
            {
                disabled = true;
            }
            if (DisableDevicesWithoutCommands && (!device.HasCommands))
            {
                disabled = true;
            }
            // Selectability is computed separately from disabled. Only selectability and a
            // non-empty link add the clickable classes and the onclick handler.
            bool canBeSelected = IsDeviceSelectable(device);
            if (Level2Compressed)
            {
                childFoldingHelperClass += " childwasfolded";
                buttonFoldingHelperClass += " folded";
            }
            _html.Append("<tr class=\"hdwDevice");
            if (device.Network.Status == PhysicalNetworkStatus.NoLink)
            {
                _html.Append(" hdwDeviceNoLink");
            }
            _html.Append(childFoldingHelperClass);
            _html.Append(CssClassFromDeviceState(device));
            if (canBeSelected && !string.IsNullOrEmpty(link))
            {
                _html.Append(" highlightingRow clickable");
            }
            _html.Append(CssClassFromCompatibility(device));
            if (disabled)
            {
                _html.Append(" disabled");
            }

            // None and Ended add no class. An AlarmsStatus value without a
            // case throws.
            if (ShowAlarmStatus)
                switch (device.AlarmsStatus)
                {
                    // Gli switch case sono qui in questa forma per aver presente i valori della libreria del [Go]
                    case AlarmsStatus.None:
                    case AlarmsStatus.Ended:
                        break;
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

            // Closes the class attribute, which collects in order the NoLink, folding, state,
            // clickable, compatibility, disabled and alarm classes.
            _html.Append("\" id=\"" + device.HierarchicalId + "\"");
            if (canBeSelected && !string.IsNullOrEmpty(link))
            {
                // The link is sanitized before it is placed inside the script string. If
                // sanitizing leaves nothing, the row gets no onclick.
                string linkEncodedAndSanitized = SanitizationHelper.Sanitize(link);
                if (!string.IsNullOrEmpty(linkEncodedAndSanitized))
                {
                    _html.Append(" onclick=\"window.top.frmOperational.window.location.href='" + linkEncodedAndSanitized + "';\"");
                }
            }
            _html.Append(">");
            foreach (NetworkGridColumn visitedColumn in Level2.ColumnsDictionary.Values)
                _html.Append(visitedColumn.DataRendering(device, GridLevel.Two));

            // The fold-button cell is present whenever level 3 is shown, but its button appears
            // only for devices with resources.
            if (Level3.Visible)
            {
                _html.Append("<td>");
                if (device.Resources.Count > 0)
                {
                    _html.Append("<a href=\"#\" class=\"sgnFoldingButton\">+</a>");
                }
                _html.Append("</td>");
            }
            _html.Append("</tr>");
            if (!Level3.Visible || device.Resources.Count <= 0)
                // Se il livello 3 non è visibile oppure se il device non ha resources, non va visualizzato
                // il livello 3 di tale device
                return;
            // Unlike level 1, the spanning cell covers the visible level 2 columns minus one, and
            // an empty cell is added after the nested table. For example, with 6 visible columns
            // the row has an empty cell, a cell with colspan 5 and another empty cell.
            _html.Append("<tr class=\"hdwDeviceChild" + buttonFoldingHelperClass + "\" id=\"" + device.HierarchicalId + "_child\"><td></td>" +
                         string.Format("<td class=\"sgnSpan\" colspan=\"{0}\">", VisibleColumnCount(GridLevel.Two) - 1));
            RenderTableLevel3(device);
            _html.Append("</td><td></td></tr>");
        }

        /// <summary>
        /// Resources of a type outside VisibleResourceTypes, or offline while HideOfflineResources
        /// is set, produce no row. Resource rows have no fold-button cell because there is no
        /// deeper level.
        /// </summary>
        private void RenderDataRowLevel3(NetworkGridResourceDTO resource)
        {
            if (!ResourceTypeMustBeRendered(resource.ResourceType)) return;
            if (!resource.IsOnLine && HideOfflineResources) return;
            _html.Append("<tr class=\"" + ResourceCssClass(resource.ResourceType));
            if (!resource.Enabled)
                _html.Append(" disabled");
            // Only Alarm resources get alarm classes. Unknown and any state without a case show as
            // sleeping, so no AlarmInternalState value throws here.
            if (ShowAlarmStatus && resource.ResourceType == ResourceType.Alarm)
                switch (resource.AlarmState)
                {
                    case AlarmInternalState.Active:
                        _html.Append(" alrActive");
                        break;
                    case AlarmInternalState.Sleeping:
                    case AlarmInternalState.Unknown:
                        _html.Append(" alrSleeping");
                        break;
                    case AlarmInternalState.Confirmed:
                        _html.Append(" alrConfirmed");
                        break;
                    default:
                        _html.Append(" alrSleeping");
                        break;
                }
            _html.Append("\" id=\"" + resource.HierarchicalId + "\">");
            foreach (NetworkGridColumn visitedColumn in Level3.ColumnsDictionary.Values)
                _html.Append(visitedColumn.DataRendering(resource, GridLevel.Three));
            _html.Append("</tr>");
        }

        /// <summary>
        /// When level 1 is hidden (ShowLevel TwoThree), RenderTableLevel2 puts the devices of every
        /// network into one flat table.
        /// </summary>
        private void RenderTable()
        {
            if (Networks == null || Networks.Count == 0)
            {
                _html.Append(SanitizationHelper.Sanitize(DictionaryFacade.GetDictionaryItem(CultureCode,(int)DictionaryModuleEnum.Web,
                    Convert.ToInt32(DictionaryConstants.THERE_ARE_NO_NETWORK_INTERFACES_AVAILABLE_1))));
            }
            else
            {
                if (Level1.Visible)
                    RenderTableLevel1();
                else
                    RenderTableLevel2();
            }
        }

        private void RenderTableFooter()
        {
            _html.Append("</tbody>");
            _html.Append("</table>");
        }

        /// <summary>
        /// Opens a table with the level's class, then adds the colgroup, the header row and an open
        /// tbody, which RenderTableFooter closes. A level outside One to Three gets an empty class.
        /// </summary>
        private void RenderTableHeader(GridLevel level)
        {
            string cssClass = "";
            switch (level)
            {
                case GridLevel.One:
                    cssClass = "sgnInterfacesTable";
                    break;
                case GridLevel.Two:
                    cssClass = "sgnDevicesTable";
                    break;
                case GridLevel.Three:
                    cssClass = "sgnResourcesTable";
                    break;
            }
            _html.Append("<table class=\"" + cssClass + "\" >");
            // The filter caption goes on every table for All and OneOnly, only on level 1 tables
            // for OneTwo, and only on level 2 tables for TwoThree. It starts hidden through its
            // inline style.
            if (ShowLevel == VisibleLevel.All || ShowLevel == VisibleLevel.OneOnly || (ShowLevel == VisibleLevel.OneTwo && level == GridLevel.One) || (ShowLevel == VisibleLevel.TwoThree && level == GridLevel.Two))
            {
                string cancelFilters = DictionaryFacade.GetDictionaryItem(CultureCode, (int)DictionaryModuleEnum.Web, Convert.ToInt32(DictionaryConstants.RESET_FILTERS_1));
                string showOnScreen = DictionaryFacade.GetDictionaryItem(CultureCode, (int)DictionaryModuleEnum.Web, Convert.ToInt32(DictionaryConstants.SOME_INFORMATION_ARE_HIDDEN_BECAUSE_OF_THE_FILTERS_WHICH_ARE_ACTUALLY_ACTIVE_1));


                _html.Append("<caption id=\"sgnVisualShow_Suppression\" style=\"display:none;\">" +
                             "<img class=\"imgCommandClearFilter\" src=\"/media/img/Toolbar/ClearFilter.png\" title=\"" + SanitizationHelper.Sanitize(cancelFilters) + "\" style=\"margin: -3px 0 -3px 10px;float:left;cursor:pointer\">" +
                             SanitizationHelper.Sanitize(showOnScreen) +"</caption>");
            }
            RenderColGroup(level);
            RenderColHeader(level);
            _html.Append("<tbody>");
        }

        /// <summary>
        /// Top of the nested layout: one network table, in which each row may carry its own device
        /// and resource tables.
        /// </summary>
        private void RenderTableLevel1()
        {
            if (Networks == null) return;
            RenderTableHeader(GridLevel.One);
            foreach (NetworkGridNetworkDto visitedNetwork in Networks)
                RenderDataRowLevel1(visitedNetwork);
            RenderTableFooter();
        }

        /// <summary>
        /// Flat variant used when level 1 is hidden. It renders under a single header the devices
        /// of all networks that pass the RVD filter.
        /// </summary>
        private void RenderTableLevel2()
        {
            RenderTableHeader(GridLevel.Two);
            foreach (NetworkGridNetworkDto network in Networks)
                foreach (NetworkGridDeviceDTO device in network.Devices)
                    if (!HideDevicesWithoutRvd || device.HasRvd)
                        RenderDataRowLevel2(device);
            RenderTableFooter();
        }

        /// <summary>
        /// Nested variant called from a network's child row. It renders only that network's
        /// devices.
        /// </summary>
        private void RenderTableLevel2(NetworkGridNetworkDto network)
        {
            RenderTableHeader(GridLevel.Two);
            foreach (NetworkGridDeviceDTO device in network.Devices)
                if (!HideDevicesWithoutRvd || device.HasRvd)
                    RenderDataRowLevel2(device);
            RenderTableFooter();
        }

        /// <summary>
        /// Writes only an empty table body tagged with the network id. This method produces no
        /// address rows.
        /// </summary>
        private void RenderTableLevel2ForAddressMatrix(NetworkGridNetworkDto network)
        {
            _html.Append(
                "<table cellpadding =\"0\" cellspacing = \"0\" class=\"tableAddressSelection\"><thead></thead><tbody class=\"tableBodyAddressSelection\" data-networkid=\"" +
                network.Id + "\"></tbody></table>");

        }

        private void RenderTableLevel3(NetworkGridDeviceDTO device)
        {
            RenderTableHeader(GridLevel.Three);
            foreach (NetworkGridResourceDTO resource in device.Resources)
                RenderDataRowLevel3(resource);
            RenderTableFooter();
        }

        /// <summary>
        /// Types without a case, such as ones only some pages use, get an empty class, so their
        /// row's class attribute starts with any added state classes.
        /// </summary>
        private string ResourceCssClass(ResourceType resourceType)
        {
            string cssClass = string.Empty;
            switch (resourceType)
            {
                case ResourceType.Analog:
                case ResourceType.AnalogFloat:
                    cssClass = "hdwResAnalog";
                    break;
                case ResourceType.Digital:
                case ResourceType.DigitalBitmask:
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

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The markup is built at prerender, so it uses the property values the page has set up to
        /// this stage.
        /// </summary>
        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            litGrid.Text=Render();
        }

        /// <summary>
        /// Applies each Replace in turn over the list. For example, "A&amp;B&lt;C" becomes "ABC".
        /// </summary>
        private static string RemoveInvalidCharacters(string text)
        {
            return InvalidCharacters.Aggregate(text, (current, c) => current.Replace(c, string.Empty));
        }

        /// <summary>
        /// Returns an empty string when the control is hidden. Otherwise it writes a wrapper div
        /// with a localized loading message, the table or tables, and the hidden marker field.
        /// </summary>
        private string Render()
        {
            if (!this.Visible) return string.Empty;
            string loaderMessage = DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, (int)DictionaryModuleEnum.Web,
                        Convert.ToInt32(DictionaryConstants.LOADING_IN_PROGRESS_1));
            _html = new System.Text.StringBuilder();
            _html.Append("<div class=\"wrpSuperGridNetworkTable sgnWaitLoading\"><div id=\"sgnLoader\" class=\"generalmessage updateprogress\"><p>" +
                        "<img src=\"/media/img/Common/Ajax/Progress.gif\" alt=\"\"/>" + SanitizationHelper.Sanitize(loaderMessage) + "</p></div>");
            // All three levels are made visible on every call before ShowLevel is applied. Any
            // Visible value a page set on Level1, Level2 or Level3 is therefore overwritten, and
            // All leaves every level shown.
            Level2.Visible =
                Level3.Visible = Level1.Visible = true;
            switch (ShowLevel)
            {
                case VisibleLevel.OneOnly:
                    Level2.Visible =
                        Level3.Visible = false;
                    break;
                case VisibleLevel.OneTwo:
                    Level3.Visible = false;
                    break;
                case VisibleLevel.TwoThree:
                    Level1.Visible = false;
                    break;
            }
            RenderTable();
            // Written after the tables so that any post of this form carries the marker
            // LoadPostedItems checks for.
            this._html.Append($"<input id=\"{TestimonyId}\" name=\"{TestimonyId}\" type=\"hidden\" value=\"{TestimonyValue}\"/>");
            
            // Closes the wrapper div opened at the start of Render.
            _html.Append("</div>");
            return _html.ToString();
        }

        /// <summary>
        /// Counts the columns whose Visible is true. Row methods use this count for the colspan of
        /// nested child tables.
        /// </summary>
        private short VisibleColumnCount(GridLevel level)
        {
            short result = 0;
            NetworkGridLevel levelObject;

            switch (level)
            {
                case GridLevel.One:
                    levelObject = Level1;
                    break;
                case GridLevel.Two:
                    levelObject = Level2;
                    break;
                case GridLevel.Three:
                    levelObject = Level3;
                    break;
                default:
                    throw new ArgumentException("Invalid parameter in NetworkGridControl.VisibleColumnCount ", "level");
            }
            foreach (NetworkGridColumn visitedColumn in levelObject.ColumnsDictionary.Values)
                if (visitedColumn.Visible)
                    result++;
            return result;
        }

        #endregion
    }
}
