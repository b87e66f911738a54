/*
 * Renders the alarm-category settings page and handles saving and deleting categories on postback.
 * Page_Load fetches one SettingsAlarmsCategoriesDto and uses it to fill the category, action and
 * timeframe grids, the network and alarm pickers, and the hidden universal filters. When the page
 * is posted, ActionProcess reads the wdeUserAction and wdeRecordId form fields. It then either
 * deletes a category or validates and posts an edited one, and refills the category grid from the
 * service's answer. CategoriesToSerialize and the nested Serializable classes turn each category
 * into an object whose field names match the keys of the connector's RecordStruct, so grid rows
 * and edit fields line up on the client.
 */
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Shared.Dto.NetworkGrid;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.SharedLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_Categories : WebPage
    {
        /// <summary>
        /// Dictionary key used as the empty-data message of the categories, timeframes and actions
        /// grids.
        /// </summary>
        private const short MandatoryInfoMissingNewKey = 1158;

        /// <summary>
        /// FillIcon picks one device icon and one alarm icon per category: an "All" icon when the
        /// category covers everything, otherwise a "Filter" icon.
        /// </summary>
        private readonly string _allAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaAll.gif";

        private readonly string _allDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevAll.gif";

        private readonly string _filterAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaFilter.gif";

        private readonly string _filterDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevFilter.gif";

        public override string RouteId { get { return "alarms-settings"; } }

        protected override int BusinessFunctionId
        {
            get
            {
                return 0;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // One fetch supplies everything the page shows: actions, timeframes, universal
            // filters, the site's networks, alarms with their devices, and the categories. On a
            // postback the same result also serves as the reference list for ReadPostedData.
            var categoriesDto = Get<Dto<SettingsAlarmsCategoriesDto>>("settings-alarms", "categories").Data;
            // Actions and timeframes are shown as plain id/name pairs. The row checkboxes are
            // later matched against these ids when a save is read.
            var actions = categoriesDto.Result.Actions.Select(x => new GenericObject(x.Id, x.Name));
            var timeFrames = categoriesDto.Result.TimeFrames.Select(x => new GenericObject(x.Id, x.Name));

            gGridTimeFrames.ObjectList = timeFrames.Cast<Object>().ToList();
            gGridActions.ObjectList = actions.Cast<Object>().ToList();
            InitializeAllDeviceXml(categoriesDto.Result.UniversalDeviceFilter);
            InitializeAllAlarmXml(categoriesDto.Result.UniversalAlarmFilter);
            decFilter.Label = GenerateFilterHtml();

            var networkDto = categoriesDto.Result.Site;

            // The grid is filled from the fetched state first. On a postback ActionProcess below
            // may call LoadData again, replacing the list with the state the service returns after
            // the delete or save.
            LoadData(categoriesDto.Result);

            LoadNetworksGrid(networkDto);

            LoadAlarmsGrid(categoriesDto.Result);

            // Maps each client-side key to the id of the edit control that shows it. The keys
            // match the field names of SerializableAlarmCategory, so a serialized category can
            // fill the edit controls. The decActions and decTimeframes entries name the sub-fields
            // of SerializableAction and SerializableTimeframe. The JSON is HTML-encoded because it
            // is written into the page.
            GenericClientServerConnector1.RecordStruct = Context.Server.HtmlEncode("{\"recid\":\"wdeRecordId\"" + ", \"name\":\"cName\"" +
                ",\"isactive\":\"cEnabled\"" + ",\"escalate\":\"cEscalate\"" + ",\"deviceAlarm\":\"alarmEditor\"" + ",\"deviceFilter\":\"deviceEditor\"" +
                ",\"decActions\":{\"subid\":\"ActionID\",\"subvalue\":\"Active\"},\"decTimeframes\":{\"subid\":\"TimeframeID\",\"subvalue\":\"Active\"}" +
                ", \"appliesToAllDevices\":\"appliesToAllDevices\"" +
                ", \"appliesToAllAlarms\":\"appliesToAllAlarms\"" +
                ", \"preSelectedDeviceIds\":\"preSelectedDeviceIds\"," +
                " \"preSelectedAlarmIds\":\"preSelectedAlarmIds\"," +
                " \"postSelectedDeviceIds\":\"postSelectedDeviceIds\"," +
                " \"postSelectedAlarmIds\":\"postSelectedAlarmIds\"}");
            // Runs after the grids are loaded, so a failed save or delete can overwrite the
            // connector's record id, action and result type before rendering.
            if (IsPostBack)
            {
                ActionProcess(categoriesDto.Result);
            }

            SetLabels();
            SetFilter();
            SetJsStartupData();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            categoryListTitle.InnerText = Translate(DictionaryConstants.ALARM_CATEGORIES);
            colName.HeaderText = Translate(DictionaryConstants.NAME).Sanitize();
            colLevel.HeaderText = Translate(DictionaryConstants.LEVEL).Sanitize();
            detailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            cEscalate.Label = Translate(DictionaryConstants.ESCALATE).Sanitize();
            cEnabled.Label = Translate(DictionaryConstants.ENABLED).Sanitize();
            // The asterisk marks the name as required; CheckData rejects a blank name.
            lblName.Label = Translate(DictionaryConstants.NAME).Sanitize() + "*";
            gGridCategories.EmptyDataMessage = Translate(MandatoryInfoMissingNewKey).Sanitize();
            gGridTimeFrames.EmptyDataMessage = Translate(MandatoryInfoMissingNewKey).Sanitize();
            gGridActions.EmptyDataMessage = Translate(MandatoryInfoMissingNewKey).Sanitize();
            actionsAndTimeframesTitle.InnerText = Translate(DictionaryConstants.ACTIONS) + " " + Translate(DictionaryConstants.AND) + " " + Translate(DictionaryConstants.TIME_INTERVALS);
            colActions.Text = Translate(DictionaryConstants.ACTIONS).Sanitize();
            colTimeFrames.Text = Translate(DictionaryConstants.TIME_INTERVALS).Sanitize();
            filtersTitle.InnerText = Translate(DictionaryConstants.FILTERS);
            lblColSelectAllDevices.Text = Translate(DictionaryConstants.ALL_DEVICES).Sanitize();
            lblColSelectAllAlarms.Text = Translate(DictionaryConstants.ALL_ALARMS).Sanitize();
            btnDeviceSelectAll.Attributes["value"] = Translate(DictionaryConstants.SELECT_ALL).Sanitize();
            btnAlarmSelectAll.Attributes["value"] = Translate(DictionaryConstants.SELECT_ALL).Sanitize();
            btnGetDevices.InnerText = Translate(DictionaryConstants.SAVE);
            btnCloseDevices.InnerText = Translate(DictionaryConstants.CANCEL);
            btnSelectAllDeviceFromList.InnerText = Translate(DictionaryConstants.SELECT_ALL);
            btnUnselectAllDeviceFromList.InnerText = Translate(DictionaryConstants.UNSELECT_ALL);
            btnGetAlarms.InnerText = Translate(DictionaryConstants.SAVE);
            btnCloseAlarms.InnerText = Translate(DictionaryConstants.CANCEL);
            btnSelectAllAlarmFromList.InnerText = Translate(DictionaryConstants.SELECT_ALL);
            btnUnselectAllAlarmFromList.InnerText = Translate(DictionaryConstants.UNSELECT_ALL);
            // The filter preview is hidden while the session is in offline network mode.
            ToolBar1.FilterPreviewVisible = !SessionHelper.IsInOfflineNetworkMode;
        }

        protected override void SetTitle()
        {
            // Levels are added in order, giving the title path Settings > Alarms > Alarm
            // categories.
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARM_CATEGORIES));
        }

        /// <summary>
        /// Has the GenericGrid.GetObjectToSerialize shape, so the categories grid can turn each row
        /// object into its client form. The argument must be an AlarmCategoryEditDto, or the cast
        /// throws.
        /// </summary>
        private static object CategoriesToSerialize(object o)
        {
            var alarmCategory = (AlarmCategoryEditDto)o;

            var serializableAlarmCategory = new SerializableAlarmCategory
                                                {
                                                    wdeRecordId = alarmCategory.Id,
                                                    cName = alarmCategory.Name ?? String.Empty,
                                                    cEnabled = alarmCategory.Enabled,
                                                    cEscalate = alarmCategory.Escalate,
                                                    deviceEditor = alarmCategory.DeviceFilter,
                                                    alarmEditor = alarmCategory.AlarmFilter,
                                                    appliesToAllDevices = alarmCategory.AppliesToAllDevices,
                                                    appliesToAllAlarms = alarmCategory.AppliesToAllAlarms,
                                                    preSelectedDeviceIds = alarmCategory.PreSelectedDeviceIds,
                                                    preSelectedAlarmIds = alarmCategory.PreSelectedAlarmIds,
                                                    postSelectedDeviceIds = alarmCategory.PostSelectedDeviceIds,
                                                    postSelectedAlarmIds = alarmCategory.PostSelectedAlarmIds
                                                };

            // Each action id stored on the category becomes an entry marked active. Actions not
            // linked to the category are simply absent rather than sent as inactive. For example,
            // actions [3, 8] become two entries: {ActionID 3, Active true} and {ActionID 8, Active
            // true}.
            foreach (var actionId in alarmCategory.Actions)
            {
                serializableAlarmCategory.decActions.Add(new SerializableAction { ActionID = actionId, Active = true });
            }

            foreach (var timeframeId in alarmCategory.Timeframes)
            {
                serializableAlarmCategory.decTimeframes.Add(new SerializableTimeframe { TimeframeID = timeframeId, Active = true });
            }

            return serializableAlarmCategory;
        }

        /// <summary>
        /// A category is valid only if all three rules hold: the name is not blank, and the device
        /// and alarm selections are either "all" or a non-empty id list. For example,
        /// AppliesToAllDevices false with an empty PostSelectedDeviceIds fails. Name must not be
        /// null because it is trimmed here; ReadPostedData guarantees this by defaulting it to an
        /// empty string.
        /// </summary>
        private static bool CheckData(AlarmCategoryEditDto data)
        {
            if (string.IsNullOrEmpty(data.Name.Trim()))
            {
                return false;
            }

            if (!data.AppliesToAllDevices && string.IsNullOrEmpty(data.PostSelectedDeviceIds))
            {
                return false;
            }

            if (!data.AppliesToAllAlarms && string.IsNullOrEmpty(data.PostSelectedAlarmIds))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles the posted user action. Only "deleting" and "saving" do anything; any other
        /// value, or no value, leaves the page as Page_Load built it.
        /// </summary>
        private void ActionProcess(SettingsAlarmsCategoriesDto originalDto)
        {
            var userAction = Request.Form.Get("wdeUserAction");
            var alarmCategory = new AlarmCategoryEditDto();

            // A missing or non-numeric wdeRecordId leaves recordId at 0.
            int.TryParse(Request.Form.Get("wdeRecordId") ?? "", out var recordId);
            alarmCategory.Id = recordId;

            switch (userAction)
            {
                case "deleting":
                    // The service answers a delete with the full page state. On success, that
                    // state refills the categories grid.
                    var deleteResult = Post<int, SettingsAlarmsCategoriesDto>(recordId, "settings-alarms", "categories", "delete").Data;

                    if (deleteResult.IsError)
                    {
                        GeneralMessage1.Text = deleteResult.Message;
                        // On failure, the error message is shown and the connector is told the
                        // record id and an ErrorOnSave result, with the user action reported as
                        // "saving".
                        GenericClientServerConnector1.RecordId = alarmCategory.Id.ToString();
                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                        return;
                    }
                    LoadData(deleteResult.Result);
                    return;
                case "saving":
                    // Fills the new DTO from the form, using the originally fetched actions,
                    // timeframes and universal filters.
                    alarmCategory = ReadPostedData(alarmCategory, originalDto);

                    if (CheckData(alarmCategory))
                    {
                        // The save posts the whole edited category. On success the returned
                        // categories refill the grid, and the connector is pointed at
                        // UpdatedCategoryId. If the service sends no such id, RecordId becomes
                        // null because of the ?. operator.
                        var saveResult = Post<AlarmCategoryEditDto, SettingsAlarmsCategoriesDto>(alarmCategory, "settings-alarms", "categories").Data;
                        if (saveResult.IsError)
                        {
                            GeneralMessage1.Text = saveResult.Message;
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                            // On a failed save the submitted values are sent back in serialized
                            // form, so the edit fields can show what the user entered.
                            GenericClientServerConnector1.UserActionResultSubmittedData = CategoriesToSerialize(alarmCategory);
                            GenericClientServerConnector1.RecordId = alarmCategory.Id.ToString();
                            return;
                        }
                        LoadData(saveResult.Result);
                        GenericClientServerConnector1.RecordId = saveResult.Result.UpdatedCategoryId?.ToString();
                        return;
                    }

                    // Failed validation never reaches the service. The user sees the
                    // mandatory-data message, gets an ErrorOnValidate result and has their input
                    // echoed back.
                    GeneralMessage1.Text = Translate(DictionaryConstants.MandatoryDataIsMissing);
                    GenericClientServerConnector1.RecordId = alarmCategory.Id.ToString();
                    GenericClientServerConnector1.UserAction = "saving";
                    GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                    GenericClientServerConnector1.UserActionResultSubmittedData = CategoriesToSerialize(alarmCategory);
                    return;
            }
        }

        /// <summary>
        /// Overwrites the category's Icon with a small HTML table: the level, then the device icon,
        /// then the alarm icon. For example, AppliesToAllDevices true and AppliesToAllAlarms false
        /// give CatLevelDevAll.gif followed by CatLevelAlaFilter.gif.
        /// </summary>
        private void FillIcon(AlarmCategoryEditDto categoryDetailDto)
        {
            var deviceColumnType = categoryDetailDto.AppliesToAllDevices ? _allDeviceIcon : _filterDeviceIcon;
            var alarmColumnType = categoryDetailDto.AppliesToAllAlarms ? _allAlarmIcon : _filterAlarmIcon;

            categoryDetailDto.Icon = "<table class='filterImageListContainer'><tr>" +
                string.Format("<td>{0}</td>", categoryDetailDto.Level) +
                "<td><img src='" + deviceColumnType + "'></img></td><td><img src='" + alarmColumnType + "'></img></td></tr></table>";
        }

        /// <summary>
        /// Builds the filter-level header. It starts with both "All" icons and a translated
        /// "undefined" level. The DeviceImageLevel, AlarmImageLevel and FilterLevel ids give fixed
        /// handles for these elements in the page.
        /// </summary>
        private string GenerateFilterHtml()
        {
            var sb = new StringBuilder();
            sb.Append("<img src=\"../media/img/Entities/Items/CatLevelDevAll.gif\" id=\"DeviceImageLevel\" height=\"16\" width=\"16\" style=\"margin-right: 5px\" />");
            sb.Append("<img src=\"../media/img/Entities/Items/CatLevelAlaAll.gif\" id=\"AlarmImageLevel\" height=\"16\" width=\"16\" style=\"margin-right: 5px\" />");
            sb.AppendFormat("<span>{0}:</span>", Translate(DictionaryConstants.LEVEL).Sanitize());
            sb.AppendFormat("<span ID=\"FilterLevel\">{0}</span>", (Translate(DictionaryConstants.UNDEFINED).Sanitize()));

            return sb.ToString();
        }

        private void InitializeAllAlarmXml(string alarmCategoryUniversalAlarmFilter)
        {
            // Stores the universal alarm filter string in a hidden input. The same dto value
            // becomes AlarmFilter on save when the category applies to all alarms.
            allAlarmsXml.Attributes["value"] = alarmCategoryUniversalAlarmFilter;
        }

        private void InitializeAllDeviceXml(string alarmCategoryUniversalDeviceFilter)
        {
            // Stores the universal device filter string in a hidden input. The same dto value
            // becomes DeviceFilter on save when the category applies to all devices.
            allDevicesXml.Attributes["value"] = alarmCategoryUniversalDeviceFilter;
        }

        /// <summary>
        /// Writes the alarm picker as raw HTML, one row per alarm. Each row holds a checkbox and
        /// the alarm's sanitized name.
        /// </summary>
        private void LoadAlarmsGrid(SettingsAlarmsCategoriesDto dto)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("<table width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" id=\"alarmListPick\">");
            // ReSharper disable once StyleCop.SA1305
            var alarmsOf = DictionaryFacade.WithModuleAndKey(SessionHelper.CultureCode, 1, 1209).Sanitize();
            // The caption text is a dictionary entry, and the caption is rendered hidden.
            stringBuilder.AppendFormat("<caption id=\"alarmsGridCaption\" style=\"display:none;\">{0}</caption>", alarmsOf);
            stringBuilder.Append("<thead>");
            stringBuilder.Append("<tr>");
            stringBuilder.AppendFormat("<th>{0}</th>", string.Empty);
            stringBuilder.AppendFormat("<th>{0}</th>", Translate(DictionaryConstants.DESCRIPTION).Sanitize());
            stringBuilder.Append("</tr>");
            stringBuilder.Append("</thead><tbody>");

            foreach (var alarm in dto.AlarmAndDevices)
            {
                // The alarm's device ids are comma-joined into a data attribute. For example,
                // devices 4 and 9 give data-device-ids="4,9".
                var deviceIds = string.Join(",", alarm.Devices);
                var alarmId = alarm.AlarmId;

                // Each checkbox id is "chkala_" plus the alarm id, and every checkbox starts
                // checked.
                var cbxAlarm = string.Format("<input class=\"alaSelector\" type=\"checkbox\" id=\"chkala_{0}\" data-device-ids=\"{1}\" value=\"on\" checked=\"checked\" />", alarmId, deviceIds);
                // ReSharper disable once StyleCop.SA1305
                var alarmDescription = alarm.AlarmName.Sanitize();
                var truncatedAlarmDescription = TruncateWithEllipsis(alarmDescription);

                stringBuilder.Append("<tr>");
                stringBuilder.AppendFormat("<td class=\"first-cell\">{0}</td>", cbxAlarm);
                // Only a shortened name gets a title attribute holding the full text. Names of 50
                // characters or fewer are written as they are.
                if (alarmDescription == truncatedAlarmDescription)
                {
                    stringBuilder.AppendFormat("<td>{0}</td>", alarmDescription);
                }
                else
                {
                    stringBuilder.AppendFormat("<td title=\"{0}\">{1}</td>", alarmDescription, truncatedAlarmDescription);
                }

                stringBuilder.Append("</tr>");
            }

            stringBuilder.Append("</tbody></table>");

            ltrAlarmTable.Text = stringBuilder.ToString();
        }

        /// <summary>
        /// Assigns the row transformer, stamps each category's Icon, then hands the list to the
        /// grid. The transformer is set before the list, which keeps both in place before
        /// rendering.
        /// </summary>
        private void LoadData(SettingsAlarmsCategoriesDto dto)
        {
            GenericGrid.GetObjectToSerialize transformer = CategoriesToSerialize;
            gGridCategories.Transformer = transformer;
            dto.Categories.ForEach(FillIcon);
            gGridCategories.ObjectList = dto.Categories.Cast<Object>().ToList();
        }

        /// <summary>
        /// Shows the site's networks in two levels, with the select and icon columns turned on at
        /// both levels. Level 2 hides the address and resource-count columns and shows the
        /// calculated name instead.
        /// </summary>
        private void LoadNetworksGrid(NetworkGridSiteDto siteDto)
        {
            NetworksGrid1.Networks = siteDto.Networks;
            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.DisableDevicesInNoLink = false;

            // Columns are looked up by the ColumnType enum name as a string key.
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[NetworkGrid.ColumnType.Level1DevicesCount.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2Address.ToString()].Visible = false;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[NetworkGrid.ColumnType.Level2ResourcesCount.ToString()].Visible = false;
        }

        /// <summary>
        /// Fills the given DTO from the posted form and returns that same instance. The flags and
        /// grid-structure loads on the checkbox controls come before their SelectedKeys are read
        /// below.
        /// </summary>
        private AlarmCategoryEditDto ReadPostedData(AlarmCategoryEditDto postedAlarmCategory, SettingsAlarmsCategoriesDto dto)
        {
            cName.ReadFromPost = true;
            cEscalate.ReadFromPost = true;
            decActions.ReadFromPost = true;
            decTimeframes.ReadFromPost = true;

            gGridActions.LoadRenderingStructure();
            gGridTimeFrames.LoadRenderingStructure();

            // A missing name field becomes an empty string and is trimmed, so CheckData always
            // gets a non-null Name.
            postedAlarmCategory.Name = (Request.Form.Get("cName") ?? String.Empty).Trim();

            var cEnabledString = Request.Form.Get("cEnabled");
            // A checkbox counts as set when its field is present and not "0". For example, "1" or
            // "on" means true, while a missing field or "0" means false.
            postedAlarmCategory.Enabled = cEnabledString != null && cEnabledString != "0";

            var cEscalateString = Request.Form.Get("cEscalate");
            postedAlarmCategory.Escalate = cEscalateString != null && cEscalateString != "0";

            // Only actions from the fetched list can be picked up. Action 7 is added when
            // SelectedKeys contains "decActions_7"; posted keys for unknown ids are ignored.
            foreach (var action in dto.Actions)
            {
                if (decActions.SelectedKeys.Contains("decActions_" + action.Id.ToString()))
                {
                    postedAlarmCategory.Actions.Add(action.Id);
                }
            }

            // Timeframes follow the same rule as actions, using the "decTimeframes_" prefix.
            foreach (var timeFrame in dto.TimeFrames)
            {
                if (decTimeframes.SelectedKeys.Contains("decTimeframes_" + timeFrame.Id.ToString()))
                {
                    postedAlarmCategory.Timeframes.Add(timeFrame.Id);
                }
            }

            var appliesToAllDevices = Request.Form.Get("appliesToAllDevices");
            var appliesToAllAlarms = Request.Form.Get("appliesToAllAlarms");

            postedAlarmCategory.AppliesToAllDevices = appliesToAllDevices != null && appliesToAllDevices != "0";
            postedAlarmCategory.AppliesToAllAlarms = appliesToAllAlarms != null && appliesToAllAlarms != "0";
            // These are the raw id lists the user picked. They are kept for validation and echoed
            // back on errors.
            postedAlarmCategory.PostSelectedDeviceIds = Request.Form.Get("postSelectedDeviceIds");
            postedAlarmCategory.PostSelectedAlarmIds = Request.Form.Get("postSelectedAlarmIds");

            // The stored filter is either the server's universal device filter or XML built from
            // the picked device ids, depending on the applies-to-all flag.
            postedAlarmCategory.DeviceFilter = postedAlarmCategory.AppliesToAllDevices ? dto.UniversalDeviceFilter :
                AlarmCategoryEditDtoHelpers.GetDeviceFilterXml(postedAlarmCategory.PostSelectedDeviceIds);

            // Alarms use the same choice: the universal alarm filter or XML built from the picked
            // alarm ids.
            postedAlarmCategory.AlarmFilter = postedAlarmCategory.AppliesToAllAlarms ? dto.UniversalAlarmFilter :
                AlarmCategoryEditDtoHelpers.GetAlarmsFilterXml(postedAlarmCategory.PostSelectedAlarmIds);

            return postedAlarmCategory;
        }

        /// <summary>
        /// Renders inline search sections for the device and alarm pickers. The description column
        /// is 3 in the network grid and 2 in the alarm table; the alarm table's second column holds
        /// the description.
        /// </summary>
        private void SetFilter()
        {
            var gridDescriptionSection = new NetworkFilterDevicesSection { Visible = true, ColumnDescriptionPosition1Based = 3 };
            gridDescriptionSection.Visible = true;
            gridDescriptionSection.CultureInfo = CultureInfo;
            literalDeviceSearch.Text = gridDescriptionSection.RenderInline();
            var alarmDescriptionSection = new NetworkFilterAlarmDescriptionSection { Visible = true, ColumnDescriptionPosition1Based = 2 };
            alarmDescriptionSection.Visible = true;
            alarmDescriptionSection.CultureInfo = CultureInfo;
            literalAlarmSearch.Text = alarmDescriptionSection.RenderInline();
        }

        private void SetJsStartupData()
        {
            // The only startup value passed to the page script is whether the session is in
            // offline network mode, published as "startUpData".
            var serverData = new ServerData<bool>(SessionHelper.IsInOfflineNetworkMode);
            LiteralJsStartupData.SetStartUpData(serverData, "startUpData");
        }

        /// <summary>
        /// Strings longer than 50 characters are cut to 48 characters and get "..." added, so the
        /// result is 51 characters. For example, a 60-character name becomes its first 48
        /// characters plus "...". Null, empty and strings of 50 characters or fewer are returned
        /// unchanged.
        /// </summary>
        private string TruncateWithEllipsis(string stringToTruncate)
        {
            const int maxLength = 50;
            const int offset = 2;
            var returnValue = stringToTruncate;

            if (string.IsNullOrEmpty(stringToTruncate) || stringToTruncate.Length <= maxLength)
            {
                return returnValue;
            }

            returnValue = stringToTruncate.Substring(0, maxLength - offset) + "...";
            return returnValue;
        }

        /// <summary>
        /// One entry in a category's decActions list. Its field names match the subid and subvalue
        /// names declared for decActions in RecordStruct.
        /// </summary>
        private class SerializableAction
        {
            public int ActionID;

            public bool Active;
        }

        /// <summary>
        /// The client form of a category. Its lowercase field names match the keys of the
        /// connector's RecordStruct, so they must change together.
        /// </summary>
        private class SerializableAlarmCategory
        {
            public readonly IList<SerializableAction> decActions;

            public readonly IList<SerializableTimeframe> decTimeframes;

            public string alarmEditor;

            public bool appliesToAllAlarms;

            public bool appliesToAllDevices;

            public bool cEnabled;

            public bool cEscalate;

            public string cName;

            public string deviceEditor;

            public string postSelectedAlarmIds;

            public string postSelectedDeviceIds;

            public IList<string> preSelectedAlarmIds;

            public IList<string> preSelectedDeviceIds;

            public int wdeRecordId;

            /// <summary>
            /// The lists start empty so CategoriesToSerialize can add to decActions and
            /// decTimeframes. The object initializer there replaces the pre- and post-selected
            /// values afterwards.
            /// </summary>
            public SerializableAlarmCategory()
            {
                decActions = new List<SerializableAction>();
                decTimeframes = new List<SerializableTimeframe>();
                preSelectedDeviceIds = new List<string>();
                preSelectedAlarmIds = new List<string>();
                postSelectedDeviceIds = string.Empty;
                postSelectedAlarmIds = string.Empty;
            }
        }

        /// <summary>
        /// One entry in a category's decTimeframes list, paired by name with the decTimeframes
        /// subid and subvalue in RecordStruct.
        /// </summary>
        private class SerializableTimeframe
        {
            public bool Active;

            public int TimeframeID;
        }
    }
}
