/*
 * Lists alarm categories on an ASP.NET settings page and lets the user create, edit or delete one
 * through posted form fields. Page_Load fills the category, action and timeframe grids and the
 * device and alarm pickers. On a postback it runs ActionProcess, which switches on wdeUserAction:
 * deleting goes to Delete, and saving goes to ReadPostedData, CheckData and Save in turn. It then
 * reloads the category grid so the result shows. ReadPostedData turns the comma-separated device
 * and alarm selections into the XML filters stored on a category, and AlarmCategoryDTO carries
 * category data both into and out of the page. CategoriesToSerialize flattens that DTO into the
 * field names listed in the record structure given to the client connector, and a failed save or
 * validation hands the submitted data back through it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.NetworkFilter;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.UserActivityLogging;

#endregion

namespace Dalvato.Go.Presentation.Web.Settings
{
    using User = Dalvato.Go.Business.Users.User;

    public partial class Alarms_Categories : WebPage
    {
        #region Constants

        /// <summary>
        /// Names for the filter XML elements and attributes. GetDeviceFilterXml builds its opening
        /// interface tag from FilterXmlInterfaceTag and FilterXmlInterfaceId. The device, resource
        /// and closing tags are written as literal strings in the builders, so renaming an element
        /// here also means editing those literals.
        /// </summary>
        private const string FilterXmlDeviceAddress = "address";
        private const string FilterXmlDeviceTag = "device";
        private const string FilterXmlInterfaceId = "id";
        private const string FilterXmlInterfaceTag = "interface";
        private const string FilterXmlResourceId = "id";
        private const string FilterXmlResourceTag = "resource";

        #endregion

        #region Data Members

        /// <summary>
        /// Overwritten on every pass of the action loop in ReadPostedData. It holds the id of the
        /// action examined last.
        /// </summary>
        private int actionId;

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Makes one self-closing resource element per distinct id, each on its own line, with no
        /// enclosing root element. For example, "5,7,5" gives two lines, resource id 5 and resource
        /// id 7. Null or empty input gives an empty string, which CheckData's own checks keep from
        /// being saved unless all alarms apply.
        /// </summary>
        public static string GetAlarmsFilterXml(string selectedAlarms)
        {
            if (string.IsNullOrEmpty(selectedAlarms))
            {
                return string.Empty;
            }

            // Ids are not trimmed, so a space after a comma stays part of the id and makes it
            // distinct from the same id without the space.
            IEnumerable<string> selectedAlarmsArray = selectedAlarms.Split(',').Distinct();
            StringBuilder xmlMessage = new StringBuilder();

            foreach (string selectedAlarmID in selectedAlarmsArray)
            {
                // SecurityElement.Escape replaces the characters <, >, &, the double quote and the
                // apostrophe with XML entities, so the posted text stays inside the attribute
                // value.
                string attribute = "<resource id=\"" + System.Security.SecurityElement.Escape(selectedAlarmID) + "\"/>";
                xmlMessage.AppendLine(attribute);
            }

            string completeString = xmlMessage.ToString();
            return completeString;
        }

        /// <summary>
        /// Groups devices under interface elements and opens a new interface element whenever an
        /// entry's interface number differs from the one before it. Example: "1.164,1.165,2.3"
        /// gives interface 1 holding devices 164 and 165, then a close, then interface 2 holding
        /// device 3, then a close. Grouping only compares with the previous entry, so "1.5,2.3,1.6"
        /// produces two separate interface 1 elements.
        /// </summary>
        public static string GetDeviceFilterXml(string selectedDevices)
        {
            if (string.IsNullOrEmpty(selectedDevices))
            {
                return string.Empty;
            }

            string[] selectedDeviceIdsSplitted = selectedDevices.Split(','); // Formato: Interface.Address (es: 1.164)
            StringBuilder xmlMessage = new StringBuilder();
            // -1 means no interface element is open yet, so no closing tag is written before the
            // first opening one.
            int lastInterface = -1;

            foreach (string selectedDeviceId in selectedDeviceIdsSplitted)
            {
                // Split cuts the entry at every dot; part 0 is the interface and part 1 the
                // address. int.Parse throws FormatException when the interface part is not a
                // number, and an entry with no dot has no part 1, so indexing it throws.
                string[] splittedDeviceId = selectedDeviceId.Split('.');
                int iface = int.Parse(splittedDeviceId[0]);
                string address = splittedDeviceId[1];

                if (lastInterface != iface)
                {
                    if (lastInterface != -1)
                    {
                        xmlMessage.AppendLine("</interface>");
                    }

                    lastInterface = iface;
                    xmlMessage.AppendLine(string.Format("<{0} {1}=\"{2}\">", FilterXmlInterfaceTag, FilterXmlInterfaceId, iface));
                }

                xmlMessage.AppendLine("<device address=\"" + System.Security.SecurityElement.Escape(address) + "\"/>");
            }

            // Closes the interface element the loop left open after its last entry.
            if (lastInterface != -1)
            {
                xmlMessage.AppendLine("</interface>");
            }

            string completeString = xmlMessage.ToString();
            return completeString;
        }

        /// <summary>
        /// Writes a posted category into the supervisor's collection. It rejects a name already
        /// used by another category, finds the category by persistence id or creates a new one, and
        /// refuses changes that would drop the last protected category below plant level. Then it
        /// copies the scalar fields, logs the change, replaces all timeframe and action links, and
        /// introduces the category. Error messages are delegates, so the caller translates them
        /// later with GetMessage and a culture.
        /// </summary>
        public static ActionResult Save(AlarmCategoryDTO toSave, WebPage webPage)
        {
            // The category's own Id is excluded, so saving a category under its unchanged name
            // passes. The names are compared with EqualsInvariant, and a null name counts as an
            // empty string on either side.
            AlarmCategory crtAlarmCategory = TheSupervisor.Instance.AlarmCategories.FirstOrDefault(x => toSave.Id != x.PersistenceState.Id && StringHelper.EqualsInvariant(toSave.Name ?? "", x.Name ?? ""));
            if (crtAlarmCategory != null)
                return ActionResult.Error(delegate (System.Globalization.CultureInfo culture)
                {
                    // This message comes from the page's Translate, not from the culture the
                    // delegate receives.
                    return webPage.Translate((short)1211);
                });

            // When no category has this persistence Id (a new record posts the -1 default from
            // ActionProcess), a new one is created, and the real Id is read back after Introduce.
            AlarmCategory alarmCategory = TheSupervisor.Instance.AlarmCategories.GetByPersistenceId(toSave.Id);
            if (alarmCategory == null)
            {
                alarmCategory = new AlarmCategory();
            }

            // Applies to new and existing categories alike. When the collection says the category
            // is not safe to delete, the save goes ahead only if ComputeLevel on the posted
            // filters still yields AlarmLevel.Plant. Otherwise nothing has been changed yet and
            // the error names the category.
            if (!TheSupervisor.Instance.AlarmCategories.IsSafeToDelete(alarmCategory) && AlarmCategory.ComputeLevel(toSave.DeviceFilter, toSave.AlarmFilter) != AlarmLevel.Plant)
            {
                return ActionResult.Error(
                        delegate(System.Globalization.CultureInfo culture)
                            {
                                TranslationEntry txt = DictionaryConstants.CANT_REMOVE_OR_EDIT_LAST_PLANT_LEVEL_ALARM_CATEGORY;
                                // The delegate runs after this method returns, but no fields were
                                // copied before the early return, so the name shown is the stored
                                // one, not the posted one.
                                return String.Format(txt[culture], alarmCategory.Name);
                            });
            }

            alarmCategory.Name = toSave.Name;
            alarmCategory.IsEnabled = toSave.Enabled;
            alarmCategory.Escalate = toSave.Escalate;
            alarmCategory.DeviceFilter = toSave.DeviceFilter;
            alarmCategory.AlarmFilter = toSave.AlarmFilter;
            // The as cast gives null, not an exception, when the session has no WebUser entry or
            // it is not a User.
            User user = webPage.Session["WebUser"] as User;
            // The trace runs after the name, flags and filters are copied but before the links are
            // replaced and Introduce is called. The logged info therefore shows the new scalar
            // values.
            UserAction.Instance.Trace(user, UserActivityLoggingType.AlarmsCategoryCreateAndModify, UserActivityLoggingMessages.AlarmsCategoryCreateAndModify, new AlarmsCategoryInfo(alarmCategory.ToString(), alarmCategory.IsEnabled, alarmCategory.Escalate, alarmCategory.DeviceFilter, alarmCategory.AlarmFilter));
            // Taking index 0 until the count reaches zero empties the list without enumerating it
            // while it changes. The posted lists then fully replace the old links instead of
            // adding to them.
            while (alarmCategory.Timeframes.Count > 0)
            {
                alarmCategory.Remove(alarmCategory.Timeframes[0]);
            }
            // The ids come from ReadPostedData, which only collects ids of timeframes that exist
            // in the supervisor when the form is read.
            foreach (int timeframeToAdd in toSave.Timeframes)
            {
                alarmCategory.Add(TheSupervisor.Instance.Timeframes.GetByPersistenceId(timeframeToAdd));
            }
            while (alarmCategory.Actions.Count > 0)
            {
                alarmCategory.Remove(alarmCategory.Actions[0]);
            }
            // The action links are replaced the same way; each posted id is resolved through
            // ActionProvider.Get.
            foreach (int actionToAdd in toSave.Actions)
            {
                alarmCategory.Add(ActionProvider.Get(actionToAdd));
            }
            // ActionProcess reads toSave.Id after this returns and sends it to the client as the
            // selected record. A new category therefore comes back with its stored id, not the
            // posted one.
            TheSupervisor.Instance.AlarmCategories.Introduce(alarmCategory);
            toSave.Id = alarmCategory.PersistenceState.Id;
            return ActionResult.Success();
        }

        /// <summary>
        /// Has the GetObjectToSerialize delegate shape, so it takes an object and casts it to
        /// AlarmCategoryDTO; any other type throws InvalidCastException. The field names it fills
        /// are the ones named in the RecordStruct string in Page_Load, so a rename must be made in
        /// both places. A null name becomes an empty string.
        /// </summary>
        private static object CategoriesToSerialize(object o)
        {
            var crtAlarmDTO = (AlarmCategoryDTO) o;

            var toRet = new SerializableAlarmCategory
                {
                    wdeRecordId = crtAlarmDTO.Id,
                    cName = crtAlarmDTO.Name ?? string.Empty,
                    cEnabled = crtAlarmDTO.Enabled,
                    cEscalate = crtAlarmDTO.Escalate,
                    deviceEditor = crtAlarmDTO.DeviceFilter,
                    alarmEditor = crtAlarmDTO.AlarmFilter,
                    appliesToAllDevices = crtAlarmDTO.AppliesToAllDevices,
                    appliesToAllAlarms = crtAlarmDTO.AppliesToAllAlarms,
                    preSelectedDeviceIds = crtAlarmDTO.PreSelectedDeviceIds,
                    preSelectedAlarmIds = crtAlarmDTO.PreSelectedAlarmIds,
                    postSelectedDeviceIds = crtAlarmDTO.PostSelectedDeviceIds,
                    postSelectedAlarmIds = crtAlarmDTO.PostSelectedAlarmIds,
                };

            // Only linked actions and timeframes are listed, each marked Active. This matches the
            // subid and subvalue pairs declared for decActions and decTimeframes in the record
            // structure.
            foreach (int actionID in crtAlarmDTO.Actions)
            {
                toRet.decActions.Add(new SerializableAction {ActionID = actionID, Active = true});
            }

            foreach (int timeframeId in crtAlarmDTO.Timeframes)
            {
                toRet.decTimeframes.Add(new SerializableTimeframe {TimeframeID = timeframeId, Active = true});
            }

            return toRet;
        }

        /// <summary>
        /// Returns false for a blank name, or when devices or alarms are limited to a selection but
        /// that selection string is empty. Example: AppliesToAllDevices false with
        /// PostSelectedDeviceIds "" fails. Name must not be null here; ReadPostedData always sets
        /// it to a trimmed string.
        /// </summary>
        private static bool CheckData(AlarmCategoryDTO data)
        {
            if (string.IsNullOrEmpty(data.Name.Trim()))
            {
                return false;
            }

            if (!data.AppliesToAllDevices && string.IsNullOrEmpty((data.PostSelectedDeviceIds)))
            {
                return false;
            }

            if (!data.AppliesToAllAlarms && string.IsNullOrEmpty((data.PostSelectedAlarmIds)))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // While lean data acquisition is running, the page and record edit commands are hidden
            // and the toolbar shows its option for editing during acquisition instead.
            if (TheSupervisor.Instance.LeanDataAcquisitionStatus == DataAcquisitionStatus.Running)
            {
                ToolBar1.PageEditCommandsVisible = false;
                ToolBar1.RecordEditCommandsVisible = false;
                ToolBar1.EditPageWhenAcquisitionRunningVisible = true;
            }

            // Each action becomes an item keyed by its persistence id with the text "name: short
            // description". The out value from ActionFormatter.Short is not used.
            IEnumerable<GenericObject> actionsList = ActionProvider.Actions.Select(a =>
                                                     {
                                                         int shortActionId;
                                                         return new GenericObject(a.PersistenceState.Id, a.Name + ": " + ActionFormatter.Short(a, " ", CultureInfo, out shortActionId));
                                                     });

            // Each timeframe item pairs its persistence id with its translated name and the
            // description built by Alarms_Timeframes.TimeframeDTO.
            IEnumerable<GenericObject> timeframesList = from t in TheSupervisor.Instance.Timeframes
                                                        select new GenericObject(t.PersistenceState.Id, Translation.TimeframeName(CultureInfo, t) + ": " + new Alarms_Timeframes.TimeframeDTO(t, CultureInfo).Description);

            this.gGridTimeFrames.ObjectList = timeframesList.ToList<object>();
            this.gGridActions.ObjectList = actionsList.ToList<object>();
            // Sets the hidden fields holding the all-devices and all-alarms XML before the filter
            // label is generated.
            this.InitializeAllDeviceXml();
            this.InitializeAllAlarmXml();
            this.decFilter.Label = this.GenerateFilterHtml();

            // The category grid's transformer is assigned here and again inside LoadData, so it is
            // in place whichever path renders the grid.
            GenericGrid.GetObjectToSerialize gaCategory = CategoriesToSerialize;
            gGridCategories.Transformer = gaCategory;

            // Network data for the device picker, requested at GridLevel.Three for the page's
            // culture.
            NetworkGridSiteDTO siteDto = NetworkGridProvider.GetSite(CultureInfo, false, GridLevel.Three);
            var site = TheSupervisor.Instance.CurrentSite;

            this.LoadData();
            this.LoadNetworksGrid(siteDto);
            this.LoadAlarmsGrid();

            // Maps each client-side field to a SerializableAlarmCategory field. decActions and
            // decTimeframes are lists of sub-items keyed by ActionID or TimeframeID, with Active
            // as the value.
            GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize(
                "{recid:\"wdeRecordId\", name:\"cName\",isactive:\"cEnabled\",escalate:\"cEscalate\",deviceAlarm:\"alarmEditor\",deviceFilter:\"deviceEditor\",decActions:{subid:\"ActionID\",subvalue:\"Active\"},decTimeframes:{subid:\"TimeframeID\",subvalue:\"Active\"}, appliesToAllDevices:\"appliesToAllDevices\", appliesToAllAlarms:\"appliesToAllAlarms\", preSelectedDeviceIds:\"preSelectedDeviceIds\", preSelectedAlarmIds:\"preSelectedAlarmIds\", postSelectedDeviceIds:\"postSelectedDeviceIds\", postSelectedAlarmIds:\"postSelectedAlarmIds\"}");

            // The first LoadData call happens before the posted action is handled. Calling it
            // again afterwards makes the grid show any save or delete from this request.
            if (IsPostBack)
            {
                this.ActionProcess();
                this.LoadData();
            }

            // Labels and search filters are set last, after any postback processing.
            this.SetLabels();
            this.SetFilter();
        }

        #endregion

        #region Methods (2 Others)

        /// <summary>
        /// Reads the requested operation from wdeUserAction and the record from wdeRecordId.
        /// "deleting" runs Delete and "saving" runs ReadPostedData, CheckData and Save. Any other
        /// value, such as a first load, does nothing. Failures are reported through GeneralMessage1
        /// and the client connector's properties.
        /// </summary>
        private void ActionProcess()
        {
            string action = Request.Form.Get("wdeUserAction");

            var toSave = new AlarmCategoryDTO();
            object rId = Request.Form.Get("wdeRecordId");
            // A value that does not parse as an invariant-culture integer becomes -1, which Save
            // looks up as a persistence id and, finding none, treats as a new category.
            int recordId = rId.ToString().TryParse(-1, System.Globalization.CultureInfo.InvariantCulture);
            toSave.Id = recordId;

            switch (action)
            {
                case "deleting":
                    ActionResult deleteAction = this.Delete(toSave);
                    if (deleteAction.Type != ActionResultType.Success)
                    {
                        this.GeneralMessage1.Text = deleteAction.GetMessage(CultureInfo);
                        // A failed delete is reported to the client as a saving action with
                        // ErrorOnSave. RecordId keeps the category selected.
                        this.GenericClientServerConnector1.RecordId = toSave.Id.ToString();
                        this.GenericClientServerConnector1.UserAction = "saving";
                        this.GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                    }

                    break;

                case "saving":
                    toSave = this.ReadPostedData(toSave);

                    if (CheckData(toSave))
                    {
                        ActionResult saveAction = Save(toSave, this);
                        // RecordId is set from toSave.Id after Save, so a successful save of a new
                        // category reports its stored id.
                        this.GenericClientServerConnector1.RecordId = toSave.Id.ToString();

                        if (saveAction.Type != ActionResultType.Success)
                        {
                            this.GeneralMessage1.Text = saveAction.GetMessage(CultureInfo);
                            this.GenericClientServerConnector1.UserAction = "saving";
                            this.GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                            // The posted values are serialized back so the client can show the
                            // user's unsaved input next to the error.
                            this.GenericClientServerConnector1.UserActionResultSubmittedData = CategoriesToSerialize(toSave);
                        }
                    }
                    else
                    {
                        // A validation failure uses ErrorOnValidate, not ErrorOnSave, and Save is
                        // never called.
                        this.GeneralMessage1.Text = Translate((short)1146);
                        this.GenericClientServerConnector1.RecordId = toSave.Id.ToString();
                        this.GenericClientServerConnector1.UserAction = "saving";
                        this.GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;
                        this.GenericClientServerConnector1.UserActionResultSubmittedData = CategoriesToSerialize(toSave);
                    }

                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// A category that no longer exists counts as deleted and returns success. One the
        /// collection reports as not safe to delete is refused with the same message Save uses. The
        /// trace runs after removal and reads the removed object's own values. It logs with the
        /// DeleteAlarmsCategory type but the create-and-modify message.
        /// </summary>
        private ActionResult Delete(AlarmCategoryDTO toDelete)
        {
            AlarmCategory alarmCategory = TheSupervisor.Instance.AlarmCategories.GetByPersistenceId(toDelete.Id);
            if (alarmCategory == null)
            {
                return ActionResult.Success();
            }

            if (!TheSupervisor.Instance.AlarmCategories.IsSafeToDelete(alarmCategory))
            {
                return ActionResult.Error(
                        delegate(System.Globalization.CultureInfo culture)
                        {
                            TranslationEntry txt = DictionaryConstants.CANT_REMOVE_OR_EDIT_LAST_PLANT_LEVEL_ALARM_CATEGORY;
                            return String.Format(txt[culture], alarmCategory.Name);
                        });
            }

            TheSupervisor.Instance.AlarmCategories.Remove(alarmCategory);
            UserAction.Instance.Trace(Session["WebUser"] as User, UserActivityLoggingType.DeleteAlarmsCategory, UserActivityLoggingMessages.AlarmsCategoryCreateAndModify, new AlarmsCategoryInfo(alarmCategory.ToString(), alarmCategory.IsEnabled, alarmCategory.Escalate, alarmCategory.DeviceFilter, alarmCategory.AlarmFilter));
            return ActionResult.Success();
        }

        /// <summary>
        /// Builds the initial level indicator: the two all icons and a level text of undefined. The
        /// element ids DeviceImageLevel, AlarmImageLevel and FilterLevel are in the generated
        /// markup. Translated text is passed through SanitizationHelper.Sanitize before insertion.
        /// </summary>
        private string GenerateFilterHtml()
        {
            StringBuilder html = new StringBuilder();
            html.Append("<img src=\"../media/img/Entities/Items/CatLevelDevAll.gif\" id=\"DeviceImageLevel\" height=\"16\" width=\"16\" style=\"margin-right: 5px\" />");
            html.Append("<img src=\"../media/img/Entities/Items/CatLevelAlaAll.gif\" id=\"AlarmImageLevel\" height=\"16\" width=\"16\" style=\"margin-right: 5px\" />");
            html.Append("<span>" + SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.LEVEL)) + ":</span>");
            html.Append("<span ID=\"FilterLevel\">" + SanitizationHelper.Sanitize(this.Translate(DictionaryConstants.UNDEFINED)) + "</span>");
            return html.ToString();
        }

        private void InitializeAllAlarmXml()
        {
            // This is the same literal ReadPostedData stores as AlarmFilter when all alarms apply;
            // the two must stay identical.
            this.allAlarmsXml.Attributes["value"] = "<resource/>";
        }

        private void InitializeAllDeviceXml()
        {
            // This is the same literal ReadPostedData stores as DeviceFilter when all devices
            // apply.
            this.allDevicesXml.Attributes["value"] = "<interface><device/></interface>";
        }

        /// <summary>
        /// Builds the alarm picker table from online alarm resources, de-duplicated by the comparer
        /// and ordered by Id. Each row has a checkbox chkala_&lt;id&gt;, checked by default, and a
        /// description cell. Its data-device-ids attribute lists the coordinates of every site
        /// device with a resource of that Id, joined by commas.
        /// </summary>
        private void LoadAlarmsGrid()
        {
            // load all alarms
            List<IGeneralResource> allDistinctAlarmsList = TheSupervisor.Instance.CurrentSite.Resources.Where(r => r.ResourceType == ResourceType.Alarm && r.IsOnline).Distinct(ResourceExemplarRetrieverDistinctByDescription.Instance).ToList();

            var sb = new StringBuilder();
            sb.Append("<table width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" id=\"alarmListPick\">");
            string captionText = SanitizationHelper.Sanitize(Translate((short)1209));
            sb.Append("<caption id=\"alarmsGridCaption\" style=\"display:none;\">" + captionText + "</caption>");
            sb.Append("<thead><tr><th></th><th>" + SanitizationHelper.Sanitize(Translate(DictionaryConstants.DESCRIPTION)) + "</th></tr></thead><tbody>");
            List<IGeneralDevice> allDevices = TheSupervisor.Instance.CurrentSite.Devices.ToList();
            foreach (var alarm in allDistinctAlarmsList.OrderBy(r => r.Id))
            {
                // Devices are matched on resource Id alone, so every device exposing that Id is
                // listed even when the comparer kept only one exemplar row.
                List<IGeneralDevice> alarmDevices = allDevices.Where(x => x.Resources.Any(y => y.Id == alarm.Id)).ToList();
                string[] alarmDevicesCoordinates = alarmDevices.Select(x => x.Coordinates.ToString()).ToArray();
                string coordinatesString = string.Join(",", alarmDevicesCoordinates);
                string id = alarm.Id.ToString();
                string checkbox = "<input class=\"alaSelector\" type=\"checkbox\" id=\"chkala_" + id + "\" data-device-ids=\"" + coordinatesString + "\" value=\"on\" checked=\"checked\" />";
                string name = SanitizationHelper.Sanitize(ResourceFormatter.Name(SessionHelper.CultureInfo, alarm, NamingPriority.LongAliasThenLongName));
                string truncatedName = TruncateWithEllipsis(name);
                sb.Append("<tr>");
                sb.Append("<td class=\"first-cell\">" + checkbox + "</td>");
                // A title attribute with the full name is added only when the name was shortened.
                // The name is sanitized before truncation, so the 50-character limit counts
                // sanitized characters.
                sb.Append(name == truncatedName ? "<td>" + name + "</td>" : "<td title=\"" + name + "\">" + truncatedName + "</td>");
                sb.Append("</tr>");
            }

            sb.Append("</tbody></table>");
            ltrAlarmTable.Text = sb.ToString();
        }

        /// <summary>
        /// The online alarm exemplars are passed to every DTO, so a category's preselected alarm
        /// ids only include alarms found in that list.
        /// </summary>
        private void LoadData()
        {
            GenericGrid.GetObjectToSerialize gaCategory = CategoriesToSerialize;
            this.gGridCategories.Transformer = gaCategory;

            List<IGeneralResource> allDistinctAlarmsList = TheSupervisor.Instance.CurrentSite.Exemplars(r => r.ResourceType == ResourceType.Alarm && r.IsOnline).ToList();

            this.gGridCategories.ObjectList = (from c in TheSupervisor.Instance.AlarmCategories.Sorted
                                               select new AlarmCategoryDTO(c, allDistinctAlarmsList)).Cast<object>().ToList();
        }

        /// <summary>
        /// Shows network levels one and two with their select command columns. At level two the
        /// address and resource count columns are hidden and the calculated name is shown.
        /// </summary>
        private void LoadNetworksGrid(NetworkGridSiteDTO siteDto)
        {
            this.NetworksGrid1.Networks = siteDto.Networks;
            this.NetworksGrid1.Level1Compressed = false;
            this.NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            this.NetworksGrid1.DisableDevicesInNoLink = false;

            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            this.NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = false;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            this.NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = false;
        }

        /// <summary>
        /// Fills the DTO from the form. The controls are told to read from the post, and the grid
        /// rendering structures are loaded before the decActions and decTimeframes selections are
        /// read. Both filters are then built from the selection flags and id lists.
        /// </summary>
        private AlarmCategoryDTO ReadPostedData(AlarmCategoryDTO postedAlarmCategory)
        {
            // Info Panel
            this.cName.ReadFromPost = true;
            this.cEscalate.ReadFromPost = true;
            this.decActions.ReadFromPost = true;
            this.decTimeframes.ReadFromPost = true;

            this.gGridActions.LoadRenderingStructure();
            this.gGridTimeFrames.LoadRenderingStructure();

            // Name
            postedAlarmCategory.Name = (Request.Form.Get("cName") ?? "").Trim();

            // Enabled
            string postedEnabled = Request.Form.Get("cEnabled");
            // A flag counts as set when its field is present with any value other than "0". An
            // absent field counts as false.
            postedAlarmCategory.Enabled = postedEnabled != null && postedEnabled != "0";

            // Escalate
            string postedEscalate = Request.Form.Get("cEscalate");
            postedAlarmCategory.Escalate = postedEscalate != null && postedEscalate != "0";

            // Actions
            foreach (AbstractBusinessAction action in ActionProvider.Actions)
            {
                // Keys take the form "decActions_<id>", so action 12 is selected when
                // "decActions_12" is among the selected keys. Only actions that exist now are
                // checked, so posted keys for other ids are ignored.
                actionId = action.PersistenceState.Id;
                string actionKey = string.Format("{0}_{1}", "decActions", actionId);
                if (this.decActions.SelectedKeys.Contains(actionKey))
                {
                    postedAlarmCategory.Actions.Add(actionId);
                }
            }

            // Timeframes
            foreach (AbstractTimeframe timeframe in TheSupervisor.Instance.Timeframes)
            {
                int timeframeId = timeframe.PersistenceState.Id;

                // Same scheme for timeframes, for example "decTimeframes_3" for timeframe 3.
                string timeframeKey = string.Format("{0}_{1}", "decTimeframes", timeframeId);
                if (this.decTimeframes.SelectedKeys.Contains(timeframeKey))
                {
                    postedAlarmCategory.Timeframes.Add(timeframeId);
                }
            }

            //Get device/alarms' selection
            string postedAppliesToAllDevices = Request.Form.Get("appliesToAllDevices");
            string postedAppliesToAllAlarms = Request.Form.Get("appliesToAllAlarms");

            postedAlarmCategory.AppliesToAllDevices = postedAppliesToAllDevices != null && postedAppliesToAllDevices != "0";
            postedAlarmCategory.AppliesToAllAlarms = postedAppliesToAllAlarms != null && postedAppliesToAllAlarms != "0";
            // The raw comma-separated selections are kept on the DTO, both for CheckData and for
            // sending back on error.
            postedAlarmCategory.PostSelectedDeviceIds = Request.Form.Get("postSelectedDeviceIds");
            postedAlarmCategory.PostSelectedAlarmIds = Request.Form.Get("postSelectedAlarmIds");

            // When a flag is set, its selection string is ignored and the fixed all-match XML is
            // stored. With the flag off and an empty selection the filter comes out empty, but
            // CheckData rejects that case before Save.
            postedAlarmCategory.DeviceFilter = postedAlarmCategory.AppliesToAllDevices ? "<interface><device/></interface>" : GetDeviceFilterXml(postedAlarmCategory.PostSelectedDeviceIds);
            postedAlarmCategory.AlarmFilter = postedAlarmCategory.AppliesToAllAlarms ? "<resource/>" : GetAlarmsFilterXml(postedAlarmCategory.PostSelectedAlarmIds);

            return postedAlarmCategory;
        }

        /// <summary>
        /// Renders the inline device and alarm search boxes. ColumnDescriptionPosition1Based counts
        /// columns from 1; in the alarm table from LoadAlarmsGrid, column 2 is the description cell
        /// after the checkbox cell.
        /// </summary>
        protected void SetFilter()
        {
            var devicesFilterSection = new NetworkFilterDevicesSection()
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 3,
                CultureInfo = this.CultureInfo
            };

            var alarmFilterSection = new NetworkFilterAlarmDescriptionSection()
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 2,
                CultureInfo = this.CultureInfo
            };

            this.literalDeviceSearch.Text = devicesFilterSection.RenderInline();
            this.literalAlarmSearch.Text = alarmFilterSection.RenderInline();
        }

        protected override void SetImages()
        {
        }

        /// <summary>
        /// The asterisk after the name label marks the one text field that CheckData requires to be
        /// non-blank.
        /// </summary>
        protected override void SetLabels()
        {
            this.categoryListTitle.InnerText = this.Translate(DictionaryConstants.ALARM_CATEGORIES);
            this.colName.HeaderText = this.Translate(DictionaryConstants.NAME);
            this.colLevel.HeaderText = this.Translate(DictionaryConstants.LEVEL);
            this.detailsTitle.InnerText = this.Translate(DictionaryConstants.DETAILS);
            this.cEscalate.Label = this.Translate(DictionaryConstants.ESCALATE);
            this.cEnabled.Label = this.Translate(DictionaryConstants.ENABLED);
            this.lblName.Label = this.Translate(DictionaryConstants.NAME) + "*";
            this.gGridCategories.EmptyDataMessage = this.Translate((short)1158);
            this.gGridTimeFrames.EmptyDataMessage = this.Translate((short)1158);
            this.gGridActions.EmptyDataMessage = this.Translate((short)1158);
            this.actionsAndTimeframesTitle.InnerText = this.Translate(DictionaryConstants.ACTIONS) + " " + this.Translate(DictionaryConstants.AND) + " " + this.Translate(DictionaryConstants.TIME_INTERVALS);
            this.colActions.Text = this.Translate(DictionaryConstants.ACTIONS);
            this.colTimeFrames.Text = this.Translate(DictionaryConstants.TIME_INTERVALS);
            this.filtersTitle.InnerText = this.Translate(DictionaryConstants.FILTERS);
            this.lblColSelectAllDevices.Text = this.Translate(DictionaryConstants.ALL_DEVICES);
            this.lblColSelectAllAlarms.Text = this.Translate(DictionaryConstants.ALL_ALARMS);
            this.btnDeviceSelectAll.Attributes["value"] = this.Translate(DictionaryConstants.SELECT_ALL);
            this.btnAlarmSelectAll.Attributes["value"] = this.Translate(DictionaryConstants.SELECT_ALL);
            this.btnGetDevices.InnerText = this.Translate(DictionaryConstants.SAVE);
            this.btnCloseDevices.InnerText = this.Translate(DictionaryConstants.CANCEL);
            this.btnSelectAllDeviceFromList.InnerText = this.Translate(DictionaryConstants.SELECT_ALL);
            this.btnUnselectAllDeviceFromList.InnerText = this.Translate(DictionaryConstants.UNSELECT_ALL);
            this.btnGetAlarms.InnerText = this.Translate(DictionaryConstants.SAVE);
            this.btnCloseAlarms.InnerText = this.Translate(DictionaryConstants.CANCEL);
            this.btnSelectAllAlarmFromList.InnerText = this.Translate(DictionaryConstants.SELECT_ALL);
            this.btnUnselectAllAlarmFromList.InnerText = this.Translate(DictionaryConstants.UNSELECT_ALL);
        }

        protected override void SetTitle()
        {
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.SETTINGS));
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.ALARMS));
            this.PageTitle1.AddLevel(this.Translate(DictionaryConstants.ALARM_CATEGORIES));
        }

        /// <summary>
        /// Strings of 50 characters or fewer, and null or empty strings, come back unchanged. A
        /// 60-character string becomes its first 49 characters plus "...", 52 characters in all.
        /// </summary>
        private string TruncateWithEllipsis(string stringToTruncate)
        {
            return string.IsNullOrEmpty(stringToTruncate) || stringToTruncate.Length <= 50 ? stringToTruncate : (StringHelper.Left(stringToTruncate, 49) + "...");
        }

        #endregion

        #region Properties (1 Public)

        protected override int BusinessFunctionId
        {
            get
            {
                return 0;
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Carries a category between the page and the business layer. The parameterless
        /// constructor starts with empty lists and empty selection strings, so ReadPostedData can
        /// add to them and CheckData never meets a null selection.
        /// </summary>
        public sealed class AlarmCategoryDTO
        {
            public AlarmCategoryDTO()
            {
                this.Actions = new List<int>();
                this.Timeframes = new List<int>();
                this.PreSelectedDeviceIds = new List<string>();
                this.PreSelectedAlarmIds = new List<string>();
                this.PostSelectedDeviceIds = "";
                this.PostSelectedAlarmIds = "";
            }

            /// <summary>
            /// Copies a stored category for display. Pre and post selection ids start equal; the
            /// post strings are what the client edits and sends back.
            /// </summary>
            public AlarmCategoryDTO(AlarmCategory category, List<IGeneralResource> allDistinctAlarmsList)
                : this()
            {
                this.Name = category.Name;
                this.Enabled = category.IsEnabled;
                this.Escalate = category.Escalate;
                this.Id = category.PersistenceState.Id;
                this.DeviceFilter = category.DeviceFilter;
                this.AlarmFilter = category.AlarmFilter;
                this.Level = category.LevelNumeric;
                this.AppliesToAllAlarms = category.AppliesToAllAlarms;
                this.AppliesToAllDevices = category.AppliesToAllDevices;
                foreach (AbstractTimeframe timeframe in category.Timeframes)
                {
                    this.Timeframes.Add(timeframe.PersistenceState.Id);
                }

                foreach (AbstractBusinessAction businessAction in category.Actions)
                {
                    this.Actions.Add(businessAction.PersistenceState.Id);
                }

                //Device coordinates
                Set<DeviceCoordinates> deviceCoordinates = category.DeviceCoordinates;
                // Every device coordinate becomes a string id, and the same ids are joined with
                // commas into PostSelectedDeviceIds.
                foreach (DeviceCoordinates singleDeviceCoordinates in deviceCoordinates)
                {
                    this.PreSelectedDeviceIds.Add(singleDeviceCoordinates.ToString());
                }
                this.PostSelectedDeviceIds = StringHelper.Listing(this.PreSelectedDeviceIds, ",");

                //Alarm coordinates
                Set<ResourceCoordinates> alarmCoordinates = category.AlarmCoordinates;
                // An alarm id is listed only when a resource in the passed list matches one of the
                // category's alarm coordinates by ResourceId. Coordinates with no matching
                // resource are left out of both the pre and post selections.
                foreach (IGeneralResource alarmResource in allDistinctAlarmsList)
                {
                    if (alarmCoordinates.Any(x => alarmResource.Id == x.ResourceId))
                    {
                        this.PreSelectedAlarmIds.Add(alarmResource.Id.ToString());
                    }
                }

                List<ResourceId> alarmDeviceId = category.AlarmCoordinates.Select(c => c.ResourceId).Distinct().ToList();
                this.PostSelectedAlarmIds = StringHelper.Listing(this.PreSelectedAlarmIds, ",");
            }

            public List<int> Actions { get; set; }

            public string AlarmFilter { get; set; }

            public bool AppliesToAllAlarms { get; set; }

            public bool AppliesToAllDevices { get; set; }

            public string DeviceFilter { get; set; }

            public bool Enabled { get; set; }

            public bool Escalate { get; set; }

            private readonly string _allDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevAll.gif";
            private readonly string _filterDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevFilter.gif";
            private readonly string _allAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaAll.gif";
            private readonly string _filterAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaFilter.gif";

            /// <summary>
            /// Returns a small HTML table holding the level number, then an all or filter icon for
            /// devices and one for alarms. Example: Level 2 with all devices and filtered alarms
            /// gives "2", CatLevelDevAll.gif and CatLevelAlaFilter.gif.
            /// </summary>
            public string Icon
            {
                get
                {
                    return "<table class='filterImageListContainer'><tr>" +
                           (String.Format("<td>{0}</td>", Level)) +
                           "<td><img src='" + (AppliesToAllDevices ? _allDeviceIcon : _filterDeviceIcon) + "'></img></td>" +
                           "<td><img src='" + (AppliesToAllAlarms ? _allAlarmIcon : _filterAlarmIcon) + "'></img></td>" +
                           "</tr></table>";
                }
            }

            public int Id { get; set; }

            public int Level { get; set; }

            public string Name { get; set; }

            public string PostSelectedAlarmIds { get; set; }

            public string PostSelectedDeviceIds { get; set; }

            public List<string> PreSelectedAlarmIds { get; set; }

            public List<string> PreSelectedDeviceIds { get; set; }

            public List<int> Timeframes { get; set; }
        }

        /// <summary>
        /// Treats two resources as equal when their Ids match. When both have a LongAlias, the
        /// aliases must also match. So two resources with the same Id but different aliases stay
        /// separate, while a pair where one lacks an alias merges into one.
        /// </summary>
        private sealed class ResourceExemplarRetrieverDistinctByDescription : IEqualityComparer<IGeneralResource>
        {
            public bool Equals(IGeneralResource x, IGeneralResource y)
            {
                if (x == null && y == null)
                    return true;
                if (x == null || y == null)
                    return false;
                if (!String.IsNullOrEmpty(x.LongAlias) && !String.IsNullOrEmpty(y.LongAlias))
                {
                    return x.Id.Equals(y.Id) && x.LongAlias == y.LongAlias;
                }
                return x.Id.Equals(y.Id);
            }

            /// <summary>
            /// Hashing on Id alone is consistent with Equals, since Equals never returns true for
            /// different Ids.
            /// </summary>
            public int GetHashCode(IGeneralResource obj)
            {
                return obj.Id.GetHashCode();
            }


            private static readonly object InstanceSynchronization = new object();
            private static ResourceExemplarRetrieverDistinctByDescription instance;

            /// <summary>
            /// Created on first use; every read takes the lock, so concurrent first reads share one
            /// instance.
            /// </summary>
            public static ResourceExemplarRetrieverDistinctByDescription Instance
            {
                get
                {
                    lock (InstanceSynchronization)
                    {
                        return instance ?? (instance = new ResourceExemplarRetrieverDistinctByDescription());
                    }
                }
            }
        }

        /// <summary>
        /// One sub-item of decActions in the serialized record, matched by ActionID with Active as
        /// its value.
        /// </summary>
        private class SerializableAction
        {
            public int ActionID;

            public bool Active;
        }

        /// <summary>
        /// The lowercase and prefixed field names are the ones the RecordStruct string refers to.
        /// decActions and decTimeframes are readonly, so their list references stay fixed and
        /// CategoriesToSerialize only adds items to them.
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
            /// Starts every list and selection string non-null, so a DTO with no links serializes
            /// to empty values instead of nulls.
            /// </summary>
            public SerializableAlarmCategory()
            {
                this.decActions = new List<SerializableAction>();
                this.decTimeframes = new List<SerializableTimeframe>();
                this.preSelectedDeviceIds = new List<string>();
                this.preSelectedAlarmIds = new List<string>();
                this.postSelectedDeviceIds = String.Empty;
                this.postSelectedAlarmIds = String.Empty;
            }
        }

        /// <summary>
        /// One sub-item of decTimeframes, matched by TimeframeID with Active as its value.
        /// </summary>
        private class SerializableTimeframe
        {
            public bool Active;

            public int TimeframeID;
        }      

        #endregion
    }
}
