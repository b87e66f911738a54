/*
 * Code-behind for the settings page that edits the alarm categories of the offline site held in
 * the session. Page_Load builds the category, action and timeframe grids and an HTML table of the
 * site's online alarm resources. On postback it runs the posted delete or save through
 * ActionProcess, then reloads the category grid so the result shows. Saving reads the form into an
 * AlarmCategoryDTO, validates it, and writes an OfflineAlarmCategory that stores actions and
 * timeframes by name. AlarmCategoryDTO turns those names back into persistence ids, and the
 * Serializable* classes give the shape the client connector expects.
 */
using System.Globalization;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Text;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Alarms.Timeframes;
using System.ComponentModel;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Dictionary;
using System.Collections;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Networks_Offline_Alarms_Categories : WebPage
    {
        #region Constructors (1)

        /// <summary>
        /// Keeps a reference to the OfflineNetworksManager singleton; Delete and Save call
        /// OfflineNetworksManager.Instance directly.
        /// </summary>
        public Networks_Offline_Alarms_Categories()
        {
            _offlineNetworksManager = OfflineNetworksManager.Instance;
        }

        #endregion Constructors

        #region Fields (7)

        /// <summary>
        /// Element and attribute names for the filter XML; GetDeviceFilterXml uses the interface
        /// tag and id names when it opens each interface element.
        /// </summary>
        private const string FILTER_XML_DEVICE_ADDRESS = "address";
        private const string FILTER_XML_DEVICE_TAG = "device";
        private const string FILTER_XML_INTERFACE_ID = "id";
        private const string FILTER_XML_INTERFACE_TAG = "interface";
        private const string FILTER_XML_RESOURCE_ID = "id";
        private const string FILTER_XML_RESOURCE_TAG = "resource";
        private OfflineNetworksManager _offlineNetworksManager;

        #endregion Fields

        #region Properties (1)

        protected override int BusinessFunctionId
        {
            get { return 0; }
        }

        #endregion Properties

        #region Methods (21)

        /// <summary>
        /// Turns an AlarmCategoryDTO into the flat object the grid and the client connector
        /// serialize, with field names matching the keys of the RecordStruct set in Page_Load. Any
        /// other argument type makes the cast throw InvalidCastException.
        /// </summary>
        private static object CategoriesToSerialize(object o)
        {
            var item = (AlarmCategoryDTO)o;

            var newItem = new SerializableAlarmCategory
            {
                wdeRecordId = item.Id,
                cName = item.Name ?? string.Empty,
                cEnabled = item.Enabled,
                cEscalate = item.Escalate,
                deviceEditor = item.DeviceFilter,
                alarmEditor = item.AlarmFilter,
                appliesToAllDevices = item.AppliesToAllDevices,
                appliesToAllAlarms = item.AppliesToAllAlarms,
                preSelectedDeviceIds = item.PreSelectedDeviceIds,
                preSelectedAlarmIds = item.PreSelectedAlarmIds,
                postSelectedDeviceIds = item.PostSelectedDeviceIds,
                postSelectedAlarmIds = item.PostSelectedAlarmIds
            };
            // The DTO holds only selected ids, so each one becomes an entry marked Active; ids
            // that are not selected are simply absent.
            foreach (var actionId in item.Actions)
            {
                newItem.decActions.Add(new SerializableAction
                {
                    ActionID = actionId,
                    Active = true,
                });
            }
            foreach (var timeframeId in item.Timeframes)
            {
                newItem.decTimeframes.Add(new SerializableTimeframe
                {
                    TimeframeID = timeframeId,
                    Active = true,
                });
            }

            return newItem;
        }

        /// <summary>
        /// A category is valid only with a non-blank name, and with a non-empty posted id list for
        /// each dimension (devices, alarms) that is not set to "all". ReadPostedData never leaves
        /// Name null, so Trim here is safe for posted data.
        /// </summary>
        private static bool CheckData(AlarmCategoryDTO data)
        {
            if (string.IsNullOrEmpty(data.Name.Trim()))
                return false;

            if (!data.AppliesToAllDevices && string.IsNullOrEmpty(data.PostSelectedDeviceIds))
                return false;

            if (!data.AppliesToAllAlarms && string.IsNullOrEmpty(data.PostSelectedAlarmIds))
                return false;

            return true;
        }

        /// <summary>
        /// Strings of up to 50 characters come back unchanged; longer ones keep 48 characters plus
        /// "...". A 60-character description therefore becomes 51 characters, and null or empty
        /// input is returned as is.
        /// </summary>
        private static string TruncateWithEllipsis(string stringToTruncate)
        {
            return (string.IsNullOrEmpty(stringToTruncate) || stringToTruncate.Length <= 50)
                ? stringToTruncate
                : stringToTruncate.Substring(0, 48) + "...";
        }
        /// <summary>
        /// Dispatches the posted user action; only "deleting" and "saving" do anything, and any
        /// other value leaves the page untouched.
        /// </summary>
        private void ActionProcess(OfflineSite offlineSite)
        {
            // Every branch needs the record id, so it is read and parsed before the switch; a form
            // without wdeRecordId gives null, and calling ToString on it throws.
            var userAction = Request.Form.Get("wdeUserAction");

            // Dummy DTO used to carry Id only: mandatory on all branches.
            var dto = new AlarmCategoryDTO();
            var idAsObject = Request.Form.Get("wdeRecordId");
            // TryParse is given -1 as its fallback value for text that does not parse.
            var id = (idAsObject).ToString().TryParse(-1, CultureInfo.InvariantCulture);
            dto.Id = id;

            switch (userAction)
            {
                case "deleting":
                    var deletingResult = Delete(offlineSite, dto);
                    if (deletingResult.Type != ActionResultType.Success)
                    {
                        GeneralMessage1.Text = deletingResult.GetMessage(CultureInfo);
                        // On failure the connector is told the record and an ErrorOnSave result,
                        // so the client can keep the record open and show GeneralMessage1.
                        GenericClientServerConnector1.RecordId = dto.Id.ToString();
                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                    }
                    break;

                // Saving only reaches Save when CheckData passes; otherwise the posted values are
                // echoed back with ErrorOnValidate so the form can be redisplayed.
                case "saving":
                    dto = ReadPostedData(dto);
                    if (CheckData(dto))
                    {
                        var savingResult = Save(offlineSite, dto);
                        // RecordId is set after Save, because Save writes the stored category's id
                        // back into dto.Id; for a new category this is how the client learns the
                        // id.
                        GenericClientServerConnector1.RecordId = dto.Id.ToString();
                        if (savingResult.Type != ActionResultType.Success)
                        {
                            GeneralMessage1.Text = savingResult.GetMessage(CultureInfo);
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                            // Echoes the submitted values back so the user's edits are not lost
                            // when the save is rejected, for example on a duplicate name.
                            GenericClientServerConnector1.UserActionResultSubmittedData = CategoriesToSerialize(dto);
                        }
                    }
                    else
                    {
                        // Shows the translated dictionary entry 1146 as the message for data that
                        // fails CheckData.
                        GeneralMessage1.Text = Translate((short)1146);
                        GenericClientServerConnector1.RecordId = dto.Id.ToString();
                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                        GenericClientServerConnector1.UserActionResultSubmittedData = CategoriesToSerialize(dto);
                    }
                    break;
            }
        }
        /// <summary>
        /// Removes the category with the posted id from the site at OfflineSiteIndex and always
        /// reports success.
        /// </summary>
        private ActionResult Delete(OfflineSite offlineSite, AlarmCategoryDTO toDelete)
        {
            OfflineNetworksManager.Instance.DeleteAlarmCategory(offlineSite.OfflineSiteIndex, toDelete.Id);
            return ActionResult.Success();
        }
        /// <summary>
        /// Builds the filter label markup: two 16-pixel "all" level icons, the translated "Level"
        /// caption and a FilterLevel span that starts with the translated "undefined" text.
        /// Translations are sanitized before they are put into the HTML.
        /// </summary>
        private string GenerateFilterHtml()
        {
            return "<img src=\"../media/img/Entities/Items/CatLevelDevAll.gif\" id=\"DeviceImageLevel\" height=\"16\" width=\"16\" style=\"margin-right: 5px\" />" +
                   "<img src=\"../media/img/Entities/Items/CatLevelAlaAll.gif\" id=\"AlarmImageLevel\" height=\"16\" width=\"16\" style=\"margin-right: 5px\" />" +
                   "<span>"+SanitizationHelper.Sanitize(Translate(DictionaryConstants.LEVEL))+":</span>" +
                   "<span ID=\"FilterLevel\">"+ SanitizationHelper.Sanitize(Translate(DictionaryConstants.UNDEFINED)) +"</span>";

        }

        /// <summary>
        /// Converts a comma-separated alarm id list into one resource element per id, each on its
        /// own line; "3,7" gives a resource element with id 3 followed by one with id 7. Null or
        /// empty input gives an empty string, and the ids are not trimmed, so spaces are kept
        /// inside the attribute.
        /// </summary>
        private static string GetAlarmsFilterXml(string selectedAlarms)
        {
            if (string.IsNullOrEmpty(selectedAlarms))
                return string.Empty;

            var selectedAlarmArray = selectedAlarms.Split(',');
            var buffer = new StringBuilder();

            foreach (var selectedAlarm in selectedAlarmArray)
            {
                // The id is copied verbatim into the attribute value.
                var line = "<resource id=\"" + selectedAlarm + "\"/>";
                buffer.AppendLine(line);
            }

            var xml = buffer.ToString();
            return xml;
        }

        /// <summary>
        /// Converts a comma-separated list of "interfaceId.address" entries into interface elements
        /// that hold device elements. For "1.5,1.6,2.3" it emits an interface with id 1 holding
        /// devices 5 and 6, then an interface with id 2 holding device 3. Only consecutive entries
        /// share an interface element, so an id that comes back after a different one opens a new
        /// element. Null or empty input gives an empty string.
        /// </summary>
        private static string GetDeviceFilterXml(string selectedDevices)
        {
            if (string.IsNullOrEmpty(selectedDevices))
                return string.Empty;

            var pickedDeviceArray = selectedDevices.Split(',');

            var buffer = new StringBuilder();
            // -1 marks that no interface element is open yet, so the first entry always opens one
            // and the closing tag is only written after something was opened.
            var currentInterfaceId = -1;
            foreach (var selectedDevice in pickedDeviceArray)
            {
                // Only the first two dot-separated parts are used; an entry without a dot makes
                // addressPair[1] throw IndexOutOfRangeException, and a non-numeric interface part
                // makes int.Parse throw FormatException.
                var addressPair = selectedDevice.Split('.');

                var interfaceId = int.Parse(addressPair[0]);
                var deviceAddress = addressPair[1];

                // This is the first device for interface interfaceId?
                if (currentInterfaceId != interfaceId)
                {
                    // Close pervious interface tag, if any
                    if (currentInterfaceId != -1)
                        buffer.AppendLine("</interface>");

                    // Open new interface element.
                    currentInterfaceId = interfaceId;

                    buffer.AppendLine(string.Format("<{0} {1}=\"{2}\">",
                      FILTER_XML_INTERFACE_TAG, FILTER_XML_INTERFACE_ID, interfaceId));
                }
                var line = "<device address=\"" + deviceAddress + "\"/>";
                buffer.AppendLine(line);
            }

            // Close last interface
            if (currentInterfaceId != -1)
                buffer.AppendLine("</interface>");

            var xml = buffer.ToString();
            return xml;
        }

        /// <summary>
        /// Puts the "all alarms" filter XML into the hidden field; it is the same literal
        /// ReadPostedData stores when AppliesToAllAlarms is set.
        /// </summary>
        private void InitializeAllAlarmXml()
        {
            allAlarmsXml.Attributes["value"] = "<resource/>";
        }

        /// <summary>
        /// Puts the "all devices" filter XML into the hidden field; it matches the literal
        /// ReadPostedData uses when AppliesToAllDevices is set.
        /// </summary>
        private void InitializeAllDeviceXml()
        {
            allDevicesXml.Attributes["value"] = "<interface><device/></interface>";
        }

        /// <summary>
        /// Renders the alarm picker as raw HTML into ltrAlarmTable, one row per alarm resource
        /// ordered by ResourceId. Each row has a checkbox, checked by default, whose id is
        /// "chkala_" plus the ResourceId and whose data-device-ids attribute lists every device on
        /// the site that carries a resource with that ResourceId.
        /// </summary>
        private void LoadAlarmsGrid(List<OfflineResource> activeAlarmOfflineResourceDistinctList,
            List<OfflineDevice> allOfflineDeviceList)
        {
            var literal = new StringBuilder();

            // The caption comes from dictionary item 1209 in group 1 and is sanitized; the inline
            // style keeps it hidden.
            var caption = SanitizationHelper.Sanitize(DictionaryFacade.GetDictionaryItem(SessionHelper.CultureCode, 1, 1209));
            literal.Append("<table width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" id=\"alarmListPick\">" +
                               "<caption id=\"alarmsGridCaption\" style=\"display:none;\">" + caption + "</caption>" +
                               "<thead>" +
                               "<tr>" +
                               "<th></th>" +
                               "<th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION)) + "</th>" +
                               "</tr>" +
                               "</thead>" +
                               "<tbody>");

            foreach (var alarm in activeAlarmOfflineResourceDistinctList.OrderBy(r => r.Coordinates.ResourceId))
            {
                // For each alarm this scans every device and its resources, so the cost grows with
                // alarms times devices.
                var matchingDevices = allOfflineDeviceList
                                        .Where(x => x.Resources
                                                     .Any(y => y.Coordinates.ResourceId == alarm.Coordinates.ResourceId)).ToList();
                var matchingDevicesStringArray =
                    matchingDevices.Select(x => x.Coordinates.ToString()).ToArray();
                var concatenatedString = string.Join(",", matchingDevicesStringArray);

                var tempId = alarm.Coordinates.ResourceId.ToString();
                // data-device-ids holds the device coordinates joined by commas, in the order of
                // allOfflineDeviceList.
                var checkBox = "<input class=\"alaSelector\" type=\"checkbox\" id=\"chkala_" + tempId + "\" data-device-ids=\"" + concatenatedString + "\" value=\"on\" checked=\"checked\" />";

                // The description is sanitized first and truncated afterwards, so both the cell
                // text and the title attribute hold sanitized text.
                var fullDescription = SanitizationHelper.Sanitize(NetworkGridProvider.ResourceFormatterNameForOffline(SessionHelper.CultureInfo, alarm, NamingPriority.ShortAliasThenShortName));
                var trimmedDescription = TruncateWithEllipsis(fullDescription);


                literal.Append("<tr><td class=\"first-cell\">" + checkBox + "</td>");
                // A shortened description keeps the full text in the title attribute; otherwise
                // the cell holds the plain description.
                literal.Append(fullDescription == trimmedDescription
                                   ? "<td>" + fullDescription + "</td>"
                                   : "<td title=\"" + fullDescription + "\">" + trimmedDescription + "</td>");

                literal.Append("</tr>");
            }

            literal.Append("</tbody></table>");
            ltrAlarmTable.Text = literal.ToString();
        }

        /// <summary>
        /// Loads the site's offline categories into gGridCategories, ordered by name, converting
        /// stored action and timeframe names back to persistence ids.
        /// </summary>
        private void LoadData(OfflineSite offlineSite, List<OfflineResource> activeAlarmsOfSiteDistinctList)
        {
            var allDistinctAlarmsResourceIdList = activeAlarmsOfSiteDistinctList.Select(x => x.Coordinates.ResourceId).Distinct().ToList();

            // Only the first action with a given name gets into the map, so with duplicate names
            // every category name maps to that first id.
            var actionIdByNameDictionary = new Dictionary<string, int>();
            foreach (AbstractBusinessAction action in ActionProvider.Actions)
                if (!actionIdByNameDictionary.ContainsKey(action.Name))
                    actionIdByNameDictionary.Add(action.Name, action.PersistenceState.Id);

            var timeFrameByNameDictionary = new Dictionary<string, int>();
            foreach (AbstractTimeframe timeframe in TheSupervisor.Instance.Timeframes)
                if (!timeFrameByNameDictionary.ContainsKey(timeframe.Name))
                    timeFrameByNameDictionary.Add(timeframe.Name, timeframe.PersistenceState.Id);

            // Each DTO keeps only alarm ids that are among the site's active alarms; the query
            // runs when ToList materializes it below.
            var data = offlineSite.AlarmCategories
                .OrderBy(x => x.Name)
                .Select(c => new AlarmCategoryDTO(c, allDistinctAlarmsResourceIdList, actionIdByNameDictionary, timeFrameByNameDictionary));

            gGridCategories.ObjectList = data.Cast<object>().ToList();
        }

        /// <summary>
        /// Binds the offline site's networks to NetworksGrid1, showing levels one and two with the
        /// listed columns switched on or off.
        /// </summary>
        private void LoadNetworksGrid(OfflineSite offlineSite)
        {
            var networkGridSiteDto = NetworkGridProvider.TransformAndTranslateForOffline(offlineSite, CultureInfo, GridLevel.Three);
            NetworksGrid1.Networks = networkGridSiteDto.Networks;
            NetworksGrid1.Level1Compressed = false;
            // The data is built to level three while only levels one and two are visible.
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.DisableDevicesInNoLink = false;

            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = false;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = false;

        }

        /// <summary>
        /// Runs on every request. The selection grids, hidden XML, filter label and category
        /// transformer are set up before LoadData, so the category grid is bound with
        /// CategoriesToSerialize in place.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // While data acquisition is running the normal page and record edit commands are
            // hidden and the command for editing during acquisition is shown instead.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.RecordEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            // Each action is listed by persistence id with its name and short formatted text; the
            // code returned through the out parameter is not used.
            var actions = ActionProvider.Actions.Select(a =>
            {
                int code;
                return new GenericObject(
                    a.PersistenceState.Id,
                    a.Name + ": " + ActionFormatter.Short(a, " ", CultureInfo, out code));
            });

            // Each timeframe is listed by persistence id with its translated name and the
            // description built by TimeframeDTO.
            var timeframes = TheSupervisor.Instance.Timeframes.Select(t =>
                    new GenericObject(
                        t.PersistenceState.Id,
                        Translation.TimeframeName(CultureInfo, t) + ": " + new Alarms_Timeframes.TimeframeDTO(t, CultureInfo).Description
                    ));

            gGridTimeFrames.ObjectList = timeframes.Cast<object>().ToList();
            gGridActions.ObjectList = actions.Cast<object>().ToList();

            InitializeAllDeviceXml();
            InitializeAllAlarmXml();
            decFilter.Label = GenerateFilterHtml();

            // The grid passes each category object through CategoriesToSerialize before
            // serializing it.
            var serializer1 = new GenericGrid.GetObjectToSerialize(CategoriesToSerialize);
            gGridCategories.Transformer = serializer1;

            var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

            var activeAlarmResources = offlineSite.Interfaces.SelectMany(x => x.Devices.SelectMany(y => y.Resources));

            // Keeps online alarm resources and takes the first of each group with the same
            // ResourceId and LongName, so one ResourceId can still appear more than once when long
            // names differ.
            var activeAlarmsOfSiteDistinctList = activeAlarmResources.Where(x => x.ResourceType == ResourceType.Alarm && x.UserDefinedValues.IsOnline).GroupBy(x => new { x.Coordinates.ResourceId, x.UserDefinedValues.LongName }).Select(x => x.FirstOrDefault()).ToList();

            var allOfflineDeviceList = offlineSite.Interfaces.SelectMany(x => x.Devices).ToList();

            LoadData(offlineSite, activeAlarmsOfSiteDistinctList);
            LoadNetworksGrid(offlineSite);
            LoadAlarmsGrid(activeAlarmsOfSiteDistinctList, allOfflineDeviceList);

            // Maps the client record keys to the field names of SerializableAlarmCategory;
            // renaming a field on either side breaks the client binding.
            GenericClientServerConnector1.RecordStruct =
                SanitizationHelper.Sanitize("{recid:\"wdeRecordId\", name:\"cName\",isactive:\"cEnabled\",escalate:\"cEscalate\",deviceAlarm:\"alarmEditor\",deviceFilter:\"deviceEditor\",decActions:{subid:\"ActionID\",subvalue:\"Active\"},decTimeframes:{subid:\"TimeframeID\",subvalue:\"Active\"}, appliesToAllDevices:\"appliesToAllDevices\", appliesToAllAlarms:\"appliesToAllAlarms\", preSelectedDeviceIds:\"preSelectedDeviceIds\", preSelectedAlarmIds:\"preSelectedAlarmIds\", postSelectedDeviceIds:\"postSelectedDeviceIds\", postSelectedAlarmIds:\"postSelectedAlarmIds\"}");

            // On postback the posted action runs first and the category grid is then rebuilt, so a
            // saved, renamed or deleted category shows at once.
            if (IsPostBack)
            {
                ActionProcess(offlineSite);
                LoadData(offlineSite, activeAlarmsOfSiteDistinctList);
            }

            SetLabels();
            SetFilter();

            SetJsStartupData();
        }

        /// <summary>
        /// Fills the given DTO from the posted form and returns it. Actions and timeframes are
        /// appended to the DTO's lists, so a fresh DTO is expected.
        /// </summary>
        private AlarmCategoryDTO ReadPostedData(AlarmCategoryDTO postedAlarmCategory)
        {
            // Param set by Post by other controls...
            // We force no loading from session (overriding the session) in a central position (here).
            cName.ReadFromPost = true;
            cEscalate.ReadFromPost = true;
            decActions.ReadFromPost = true;
            decTimeframes.ReadFromPost = true;
            // The action and timeframe grids load their rendering structure before the
            // SelectedKeys of decActions and decTimeframes are read below.
            gGridActions.LoadRenderingStructure();
            gGridTimeFrames.LoadRenderingStructure();

            postedAlarmCategory.Name = (Request.Form.Get("cName") ?? "").Trim();
            var enabled = Request.Form.Get("cEnabled");
            // A checkbox value counts as true unless it is missing or "0"; this rule is used for
            // enabled, escalate and both "applies to all" flags.
            postedAlarmCategory.Enabled = (enabled != null && enabled != "0");
            var escalate = Request.Form.Get("cEscalate");
            postedAlarmCategory.Escalate = (escalate != null && escalate != "0");

            // An action is selected when its key "decActions_" plus its persistence id was posted;
            // timeframes follow the same rule with the "decTimeframes_" prefix.
            foreach (AbstractBusinessAction action in ActionProvider.Actions)
            {
                if (decActions.SelectedKeys.Contains("decActions_" + action.PersistenceState.Id.ToString()))
                    postedAlarmCategory.Actions.Add(action.PersistenceState.Id);
            }

            foreach (AbstractTimeframe timeframe in TheSupervisor.Instance.Timeframes)
            {
                if (decTimeframes.SelectedKeys.Contains("decTimeframes_" + timeframe.PersistenceState.Id.ToString()))
                    postedAlarmCategory.Timeframes.Add(timeframe.PersistenceState.Id);
            }

            var allDevicesData = Request.Form.Get("appliesToAllDevices");
            var allAlarmsData = Request.Form.Get("appliesToAllAlarms");

            postedAlarmCategory.AppliesToAllDevices = allDevicesData != null && allDevicesData != "0";
            postedAlarmCategory.AppliesToAllAlarms = allAlarmsData != null && allAlarmsData != "0";

            postedAlarmCategory.PostSelectedDeviceIds = Request.Form.Get("postSelectedDeviceIds");
            postedAlarmCategory.PostSelectedAlarmIds = Request.Form.Get("postSelectedAlarmIds");

            // With "all" set the fixed catch-all XML is stored; otherwise the XML is built from
            // the posted id list, for example "1.5,1.6" giving one interface element with two
            // devices.
            postedAlarmCategory.DeviceFilter = postedAlarmCategory.AppliesToAllDevices
                                                   ? "<interface><device/></interface>"
                                                   : GetDeviceFilterXml(postedAlarmCategory.PostSelectedDeviceIds);

            postedAlarmCategory.AlarmFilter = postedAlarmCategory.AppliesToAllAlarms
                                                  ? "<resource/>"
                                                  : GetAlarmsFilterXml(postedAlarmCategory.PostSelectedAlarmIds);

            return postedAlarmCategory;
        }
        /// <summary>
        /// Writes a validated DTO into the site's offline categories and returns Success, or an
        /// error when another category already uses the name.
        /// </summary>
        private ActionResult Save(OfflineSite offlineSite, AlarmCategoryDTO toSave)
        {
            // Names are compared trimmed and upper-cased while the category's own id is skipped,
            // so saving " pumps " as id 7 fails when id 4 is named "Pumps", but renaming id 4
            // itself to "PUMPS" passes.
            var existing = offlineSite.AlarmCategories.FirstOrDefault(x => toSave.Id != x.OfflineAlarmCategoryId &&
                                                                    (toSave.Name ?? "").Trim().ToUpper() == (x.Name ?? "").Trim().ToUpper());

            if (existing != null)
                return ActionResult.Error(msg => Translate((short)1211));

            // We get the existing or create a new AlarmCategory.
            var offlineAlarmCategory = offlineSite.AlarmCategories.FirstOrDefault(x => x.OfflineAlarmCategoryId == toSave.Id) ??
                                       new OfflineAlarmCategory();

            // A DTO id that matches no stored category leads to a new OfflineAlarmCategory.
            offlineAlarmCategory.Name = toSave.Name;
            offlineAlarmCategory.IsEnabled = toSave.Enabled;
            offlineAlarmCategory.Escalate = toSave.Escalate;
            // The comma lists are stored as string lists; an empty string splits into a list
            // holding one empty string.
            offlineAlarmCategory.DeviceIdList = (toSave.PostSelectedDeviceIds ?? "").Split(',').ToList();
            offlineAlarmCategory.AlarmResourceIdList = (toSave.PostSelectedAlarmIds ?? "").Split(',').ToList();

            // Timeframes and actions are stored by name, resolved from their persistence ids; the
            // lists are cleared first so an existing category keeps only the posted selection.
            offlineAlarmCategory.OfflineTimeframeNameList.Clear();
            foreach (var timeFramePersistenceId in toSave.Timeframes)
            {
                var timeFrame = TheSupervisor.Instance.Timeframes.GetByPersistenceId(timeFramePersistenceId);
                offlineAlarmCategory.OfflineTimeframeNameList.Add(timeFrame.Name);
            }

            offlineAlarmCategory.OfflineActionNameList.Clear();
            foreach (var actionPersistenceId in toSave.Actions)
            {
                var action = ActionProvider.Get(actionPersistenceId);
                offlineAlarmCategory.OfflineActionNameList.Add(action.Name);
            }

            OfflineNetworksManager.Instance.AddOrReplaceAlarmCategory(offlineSite.OfflineSiteIndex, offlineAlarmCategory);
            // The id is read back after AddOrReplaceAlarmCategory, so ActionProcess can send the
            // stored category's id to the client.
            toSave.Id = offlineAlarmCategory.OfflineAlarmCategoryId;

            return ActionResult.Success();
        }
        /// <summary>
        /// Renders the inline search filters for the device list and the alarm list.
        /// </summary>
        protected void SetFilter()
        {
            // The device search targets the third column and the alarm search the second, counted
            // from 1.
            var filterManager = new NetworkFilterDevicesSection
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 3,
            };

            filterManager.Visible = true;
            filterManager.CultureInfo = CultureInfo;

            // details: there is no need to sanitize beacuse it is sanitize in the internal method.
            literalDeviceSearch.Text = filterManager.RenderInline();

            var alarmManager = new NetworkFilterAlarmDescriptionSection
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 2,
            };

            alarmManager.Visible = true;
            alarmManager.CultureInfo = CultureInfo;
            // details: there is no need to sanitize beacuse it is sanitize in the internal method.
            literalAlarmSearch.Text = alarmManager.RenderInline();
        }

        protected override void SetImages()
        {
        }
        /// <summary>
        /// Passes whether the session is in offline network mode to client script under the name
        /// startUpData.
        /// </summary>
        private void SetJsStartupData()
        {
            var startUp = new
            {
                IsOfflineNetworkMode = SessionHelper.IsInOfflineNetworkMode
            };
            LiteralJsStartupData.SetStartUpData(startUp, "startUpData");
        }

        /// <summary>
        /// Sets the translated texts of the page's controls.
        /// </summary>
        protected   override void SetLabels()
        {
            categoryListTitle.InnerText = Translate(DictionaryConstants.ALARM_CATEGORIES);
            colName.HeaderText = Translate(DictionaryConstants.NAME);
            colLevel.HeaderText = Translate(DictionaryConstants.LEVEL);

            detailsTitle.InnerText = Translate(DictionaryConstants.DETAILS);
            cEscalate.Label = Translate(DictionaryConstants.ESCALATE);
            cEnabled.Label = Translate(DictionaryConstants.ENABLED);
            // The asterisk marks the name as the field CheckData requires.
            lblName.Label = Translate(DictionaryConstants.NAME) + "*";

            gGridCategories.EmptyDataMessage = Translate((short)1158);
            gGridTimeFrames.EmptyDataMessage = Translate((short)1158);
            gGridActions.EmptyDataMessage = Translate((short)1158);

            actionsAndTimeframesTitle.InnerText = Translate(DictionaryConstants.ACTIONS) + " " + Translate(DictionaryConstants.AND) + " " + Translate(DictionaryConstants.TIME_INTERVALS);
            colActions.Text = Translate(DictionaryConstants.ACTIONS);
            colTimeFrames.Text = Translate(DictionaryConstants.TIME_INTERVALS);

            filtersTitle.InnerText = Translate(DictionaryConstants.FILTERS);
            lblColSelectAllDevices.Text = Translate(DictionaryConstants.ALL_DEVICES);
            lblColSelectAllAlarms.Text = Translate(DictionaryConstants.ALL_ALARMS);

            btnDeviceSelectAll.Attributes["value"] = Translate(DictionaryConstants.SELECT_ALL);
            btnAlarmSelectAll.Attributes["value"] = Translate(DictionaryConstants.SELECT_ALL);


            btnGetDevices.InnerText = Translate(DictionaryConstants.SAVE);
            btnCloseDevices.InnerText = Translate(DictionaryConstants.CANCEL);
            btnSelectAllDeviceFromList.InnerText = Translate(DictionaryConstants.SELECT_ALL);
            btnUnselectAllDeviceFromList.InnerText = Translate(DictionaryConstants.UNSELECT_ALL);

            btnGetAlarms.InnerText = Translate(DictionaryConstants.SAVE);
            btnCloseAlarms.InnerText = Translate(DictionaryConstants.CANCEL);
            btnSelectAllAlarmFromList.InnerText = Translate(DictionaryConstants.SELECT_ALL);
            btnUnselectAllAlarmFromList.InnerText = Translate(DictionaryConstants.UNSELECT_ALL);

            // The filter preview command is hidden in offline network mode.
            ToolBar1.FilterPreviewVisible = !SessionHelper.IsInOfflineNetworkMode;
        }

        /// <summary>
        /// Builds the three-level page title: settings, alarms, alarm categories.
        /// </summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARM_CATEGORIES));
        }

        #endregion Methods

        #region Classes (4)

        /// <summary>
        /// Page-side view of one alarm category, filled from an online AlarmCategory, an
        /// OfflineAlarmCategory or posted form data. PreSelected lists hold the stored selection;
        /// the PostSelected strings hold the comma list that the form posts back and Save splits.
        /// </summary>
        private sealed class AlarmCategoryDTO
        {
            /// <summary>
            /// Icon paths used by the Icon property for the "all" and "filtered" states of each
            /// dimension.
            /// </summary>
            private readonly string _allAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaAll.gif";
            private readonly string _allDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevAll.gif";
            private readonly string _filterAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaFilter.gif";
            private readonly string _filterDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevFilter.gif";

            #region Constructors (3)

            /// <summary>
            /// Initializes every list and id string to empty, so later code can append to them and
            /// test them without null checks.
            /// </summary>
            public AlarmCategoryDTO()
            {
                Actions = new List<Int32>();
                Timeframes = new List<Int32>();
                PreSelectedDeviceIds = new List<string>();
                PreSelectedAlarmIds = new List<string>();
                PostSelectedDeviceIds = "";
                PostSelectedAlarmIds = "";
            }

            /// <summary>
            /// Fills the DTO from an online category. Alarm ids are kept only when they are in
            /// allDistinctAlarmsResourceIdList and in the category's AlarmCoordinates, in the order
            /// of that list.
            /// </summary>
            public AlarmCategoryDTO(AlarmCategory category, List<ResourceId> allDistinctAlarmsResourceIdList) : this()
            {
                Name = category.Name;
                Enabled = category.IsEnabled;
                Escalate = category.Escalate;
                Id = category.PersistenceState.Id;
                DeviceFilter = category.DeviceFilter;
                AlarmFilter = category.AlarmFilter;
                Level = category.LevelNumeric;
                AppliesToAllAlarms = category.AppliesToAllAlarms;
                AppliesToAllDevices = category.AppliesToAllDevices;

                foreach (AbstractTimeframe timeframe in category.Timeframes)
                    Timeframes.Add(timeframe.PersistenceState.Id);

                foreach (AbstractBusinessAction action in category.Actions)
                    Actions.Add(action.PersistenceState.Id);

                Set<DeviceCoordinates> selectedDevices = category.DeviceCoordinates;
                foreach (var deviceCoordinates in selectedDevices)
                {
                    PreSelectedDeviceIds.Add(deviceCoordinates.ToString());
                }
                PostSelectedDeviceIds = StringHelper.Listing(PreSelectedDeviceIds, ",");

                // An alarm of the category that is not among the site's distinct active alarms is
                // left out of both alarm id lists.
                Set<ResourceCoordinates> selectedAlarmResources = category.AlarmCoordinates;
                foreach (var alarmResourceId in allDistinctAlarmsResourceIdList)
                {
                    if (selectedAlarmResources.Any(x => alarmResourceId == x.ResourceId))
                    {
                        PreSelectedAlarmIds.Add(alarmResourceId.ToString());
                    }
                }

                PostSelectedAlarmIds = StringHelper.Listing(PreSelectedAlarmIds, ",");
            }

            /// <summary>
            /// Fills the DTO from an offline category, whose filter XML is not kept, so both
            /// filters start empty.
            /// </summary>
            public AlarmCategoryDTO(OfflineAlarmCategory category, List<ResourceId> allDistinctAlarmsResourceIdList, Dictionary<string, int> actionIdByNameDictionary, Dictionary<string, int> timeFrameByNameDictionary) : this()
            {
                Name = category.Name;
                Enabled = category.IsEnabled;
                Escalate = category.Escalate;
                Id = category.OfflineAlarmCategoryId;
                DeviceFilter = "";
                AlarmFilter = "";
                Level = category.LevelNumeric;
                AppliesToAllAlarms = category.AppliesToAllAlarms;
                AppliesToAllDevices = category.AppliesToAllDevices;

                // Timeframes and actions are stored by name; names missing from the lookup maps
                // built in LoadData are skipped.
                foreach (var offlineTimeFrame in category.OfflineTimeframeNameList)
                {
                    if (timeFrameByNameDictionary.ContainsKey(offlineTimeFrame))
                        Timeframes.Add(timeFrameByNameDictionary[offlineTimeFrame]);
                }

                foreach (var offlineAction in category.OfflineActionNameList)
                {
                    if (actionIdByNameDictionary.ContainsKey(offlineAction))
                        Actions.Add(actionIdByNameDictionary[offlineAction]);
                }

                var selectedDevices = category.DeviceIdList;
                foreach (var deviceCoordinates in selectedDevices)
                {
                    PreSelectedDeviceIds.Add(deviceCoordinates);
                }
                PostSelectedDeviceIds = StringHelper.Listing(PreSelectedDeviceIds, ",");

                // Alarm ids are compared as strings and kept only when they are among the site's
                // active alarms, in that list's order.
                var selectedAlarmResources = category.AlarmResourceIdList;
                foreach (var alarmResourceId in allDistinctAlarmsResourceIdList)
                {
                    if (selectedAlarmResources.Any(x => alarmResourceId.ToString() == x))
                    {
                        PreSelectedAlarmIds.Add(alarmResourceId.ToString());
                    }
                }

                PostSelectedAlarmIds = StringHelper.Listing(PreSelectedAlarmIds, ",");
            }

            #endregion Constructors

            #region Properties (16)

            public List<int> Actions
            {
                get; private set;
            }

            public string AlarmFilter
            {
                get; set;
            }

            public bool AppliesToAllAlarms
            {
                get; set;
            }

            public bool AppliesToAllDevices
            {
                get; set;
            }

            public string DeviceFilter
            {
                get; set;
            }

            public bool Enabled
            {
                get; set;
            }

            public bool Escalate
            {
                get; set;
            }

            /// <summary>
            /// Builds the grid's level cell as a small table: the numeric level, then the device
            /// icon and the alarm icon. For level 2 with all devices and filtered alarms it shows
            /// "2", CatLevelDevAll.gif and CatLevelAlaFilter.gif.
            /// </summary>
            public string Icon
            {
                get
                {
                    return "<table class='filterImageListContainer'>" +
                                        "<tr>" +
                                            string.Format("<td>{0}</td>", Level) +
                                            "<td><img src='" + (AppliesToAllDevices ? _allDeviceIcon : _filterDeviceIcon) + "'></img></td>" +
                                            "<td><img src='" + (AppliesToAllAlarms ? _allAlarmIcon : _filterAlarmIcon) + "'></img></td>" +
                                        "</tr></table>";
                }
            }

            public int Id
            {
                get; set;
            }

            public int Level
            {
                get; private set;
            }

            public string Name
            {
                get; set;
            }

            /// <summary>
            /// Comma-separated alarm ids as posted back; CheckData requires it non-empty unless
            /// AppliesToAllAlarms is set.
            /// </summary>
            public string PostSelectedAlarmIds
            {
                get; set;
            }

            public string PostSelectedDeviceIds
            {
                get; set;
            }

            /// <summary>
            /// Alarm ids of the stored selection; the constructors build PostSelectedAlarmIds from
            /// it.
            /// </summary>
            public List<string> PreSelectedAlarmIds
            {
                get; private set;
            }

            public List<string> PreSelectedDeviceIds
            {
                get; private set;
            }

            public List<int> Timeframes
            {
                get; private set;
            }

            #endregion Properties
        }

        /// <summary>
        /// One action entry in the serialized category; CategoriesToSerialize marks every entry
        /// Active.
        /// </summary>
        private class SerializableAction
        {
            public int ActionID;
            public bool Active;
        }

        /// <summary>
        /// Serialized form of a category; its field names are the values in the RecordStruct set in
        /// Page_Load.
        /// </summary>
        private class SerializableAlarmCategory
        {
            public string alarmEditor;

            public bool appliesToAllAlarms;

            public bool appliesToAllDevices;

            public bool cEnabled;

            public bool cEscalate;

            public string cName;

            public readonly IList<SerializableAction> decActions;

            public readonly IList<SerializableTimeframe> decTimeframes;

            public string deviceEditor;

            public string postSelectedAlarmIds;

            public string postSelectedDeviceIds;

            public IList<string> preSelectedAlarmIds;

            public IList<string> preSelectedDeviceIds;

            public int wdeRecordId;

            /// <summary>
            /// CategoriesToSerialize's object initializer runs after this constructor and replaces
            /// the id lists and strings with the DTO's values, while the readonly action and
            /// timeframe lists stay and are filled afterwards.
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
        /// One timeframe entry in the serialized category; CategoriesToSerialize marks every entry
        /// Active.
        /// </summary>
        private class SerializableTimeframe
        {
            public bool Active;
            public int TimeframeID;
        }

        #endregion Classes
    }
}
