namespace Dalvato.Go.Presentation.Web.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web.Script.Serialization;
    using Business;
    using Business.Commands;
    using Business.Filters.Adaptive;
    using Business.Network;
    using Business.Offline;
    using Business.Profiles;
    using Business.ScheduledActions;
    using Business.ScheduledActions.Actions;
    using Business.ScheduledActions.Schedules;
    using Business.UserActivityLogging;
    using Business.Users;
    using BusinessObjects;
    using BusinessObjects.Ids;
    using BusinessObjects.Settings.GenericSettings;
    using Common;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using NetworkFilter;
    using NetworkGrid;
    using Presentation.Common;
    using Supervisor;
    using UC;
    using Dalvato.Go.Business.UserActivityLogging;
    using WebHelpers = Helpers;

    /// <summary>
    /// Generation of each action.
    /// </summary>
    public partial class Scheduler_Actions : WebPage
    {
        /// <summary>
        /// Maximum number of allowed command arguments.
        /// </summary>
        private const short MaximumCommandArguments = 10;

        /// <summary>
        /// The available resource profiles, mapped to something which
        /// can annotate the schedule validity.
        /// </summary>
        private static Dictionary<string, IResourceProfile> _profiles;

        /// <summary>
        /// Les Business Functionalities.
        /// </summary>
        protected override int BusinessFunctionId
        {
            // This page reports no business functionality id.
            get { return 0; }
        }

        /// <summary>
        /// Create a dictionary entry. Always use <see cref="isLastEntry"/> = <see langword = "true" />
        /// for the last key in a dictionary, no matter what manual conventions you might want to follow.
        /// </summary>
        /// <param name="key">The key, not including the quotes.</param>
        /// <param name="value">The value, not including the quotes.</param>
        /// <param name="isLastEntry">
        /// <see langword = "true" /> if <see cref="key" /> is that last key in the dictionary, otherwise it's <see langword = "false" />.
        /// </param>
        /// <returns>
        /// The cleaned json structure.
        /// </returns>
        private static string BuildDictionaryEntry(string key, string value, bool isLastEntry) =>
            isLastEntry == false
                ? "\"" + key + "\":\"" + value + "\","
                : "\"" + key + "\":\"" + value + "\"";

        /// <summary>
        /// This overload is the only one that swaps each double quote for two single quotes, so a
        /// translation cannot close the JS string early. Calls that pass isLastEntry go straight to
        /// the three-argument form, so they swap the quotes themselves.
        /// </summary>
        private static string BuildDictionaryEntry(string key, string value) =>
            BuildDictionaryEntry(key, value.Replace("\"", "''"),
                isLastEntry: false);

        /// <summary>
        /// A little helper to find the profile key that belongs to a profile.
        /// </summary>
        /// <param name="profile">
        /// The profile.
        /// </param>
        /// <returns>
        /// The key, if it can be found, otherwise <see langword="null" />.
        /// </returns>
        private static string GetProfileKey(IResourceProfile profile) =>
            _profiles?.Where(pair => pair.Value == profile).Select(pair => pair.Key).FirstOrDefault();

        /// <summary>
        /// A little helper to find that <see cref="ProfileType"/> prefix which will be in the profile key.
        /// </summary>
        /// <param name="type">
        /// The profile type.
        /// </param>
        /// <returns>
        /// The prefix.
        /// </returns>
        private static string GetProfileTypePrefix(ProfileType type)
        {
            // The returned letter is the first character of every key in _profiles, and Save reads
            // the profile type back from it.
            switch (type)
            {
                case ProfileType.Historical:
                    return "h";
                case ProfileType.Filtering:
                    return "f";
                default:
                    // Only the two prefixes that PopulateDdlProfiles and Save understand are
                    // defined; any other profile type is rejected.
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// Initializes the Dictionnaries <c>actionScheduler_uiDictionary</c>, <c>global_nodesDictionary2</c>,
        /// <c>global_monthsDictionary</c> and <c>global_daysOfWeekDictionary</c>.
        /// </summary>
        /// <param name="builder">
        /// The <see cref="StringBuilder"/> to append the Dictionaries' initialization to.
        /// </param>
        /// <param name="c">
        /// The culture used for the translations.
        /// </param>
        private static void InitializeJsDictionaryArrays(StringBuilder builder, CultureInfo c)
        {
            // Dictionary 1.
            builder.AppendLine();
            builder.Append("actionScheduler_uiDictionary = {");
            // The backslashes are doubled because the value lands inside a JS string literal,
            // where C:\\Dalvato is read back as C:\Dalvato.
            builder.Append(BuildDictionaryEntry(
                key: "defaultDataExportPath",
                value: @"C:\\Dalvato\\TelevisDB\\Exports"));
            builder.Append(BuildDictionaryEntry(
                key: "ParametersWarning",
                value: DictionaryConstants.WARNING_ABOUT_TOO_FREQUENT_EEPROM_WRITINGS[c]));
            builder.Append(BuildDictionaryEntry(
                key: "ts_SetMessage",
                value: DictionaryConstants.SET_TIMESPAN[c]));
            // Builds the hint for the timespan format, e.g. "days.hours:minutes:seconds" with
            // localized words, which mirrors the d.hh:mm:ss shape that TimeSpan.TryParse accepts.
            var time = new[]
                       {
                           DictionaryConstants.DAYS[c],
                           ".",
                           DictionaryConstants.HOURS[c],
                           ":",
                           DictionaryConstants.MINUTES[c],
                           ":",
                           (DictionaryConstants.SECONDS[c] ?? "").ToLowerInvariant()
                       };
            builder.Append(BuildDictionaryEntry("ts_FormatMessage", string.Concat(time)));
            builder.Append(BuildDictionaryEntry("ts_confirmText", DictionaryConstants.OK[c]));
            builder.Append(BuildDictionaryEntry("date_selectTimeMessage", DictionaryConstants.SET_DATE_AND_TIME[c]));
            builder.Append(BuildDictionaryEntry("date_ok", DictionaryConstants.OK[c]));
            builder.Append(BuildDictionaryEntry("Label", DictionaryConstants.LABEL[c]));
            builder.Append(BuildDictionaryEntry("Value", DictionaryConstants.VALUE[c]));
            // The last key of each object must be written with isLastEntry so no trailing comma
            // precedes the closing brace.
            builder.Append(BuildDictionaryEntry("Time", DictionaryConstants.TIME_AS_HOUR[c].Replace("\"", "''"), isLastEntry: true));
            builder.Append("};");

            // Dictionary 2.
            builder.AppendLine();
            builder.Append("global_nodesDictionary2 = {");
            builder.Append(BuildDictionaryEntry("interface", DictionaryConstants.INTERFACE[c]));
            builder.Append(BuildDictionaryEntry("selector", DictionaryConstants.SELECTOR[c]));
            builder.Append(BuildDictionaryEntry("device", DictionaryConstants.DEVICE[c]));
            builder.Append(BuildDictionaryEntry("resource", DictionaryConstants.RESOURCE[c]));
            builder.Append(BuildDictionaryEntry("id", DictionaryConstants.ID[c]));
            builder.Append(BuildDictionaryEntry("name", DictionaryConstants.NAME[c]));
            builder.Append(BuildDictionaryEntry("type", DictionaryConstants.TYPE[c]));
            builder.Append(BuildDictionaryEntry("model", DictionaryConstants.MODEL[c]));
            builder.Append(BuildDictionaryEntry("resourceTypes", DictionaryConstants.RESOURCE_TYPES[c]));
            // Closes the second object; as with the first, this entry is the one marked last.
            builder.Append(BuildDictionaryEntry("address", DictionaryConstants.ADDRESS[c].Replace("\"", "''"), isLastEntry: true));
            builder.Append("};");

            // Array 1.
            builder.AppendLine();
            builder.Append("global_monthsDictionary = [");
            for (int i = 1; i <= 12; i++)
            {
                // Only the month matters here; the year and day are fixed so that index 0 is
                // January, index 11 is December.
                var s = new DateTime(2000, i, 1).ToString("MMMM", c);
                // Every name, the last included, is followed by a comma inside the array literal.
                builder.AppendFormat("'{0}',", s);
            }

            builder.Append("];");

            // Array 2.
            builder.AppendLine();
            builder.Append("global_daysOfWeekDictionary = [");
            for (int i = 1; i <= 7; i++)
            {
                // 2 January 2000 was a Sunday, so i = 1..7 yields Sunday through Saturday. Index 0
                // is then Sunday, matching DayOfWeek values 0..6 and the keys of GenerateDayList.
                var s = new DateTime(2000, 1, i + 1).ToString("dddd", c);
                builder.AppendFormat("'{0}',", s);
            }

            builder.Append("];");
        }

        /// <summary>
        /// Converts the <see cref="ScheduledActionDto"/> object to a <see cref="SerializableScheduledAction"/> object and
        /// also transforms some other values to serializable strings.
        /// </summary>
        /// <param name="o">
        /// The <see cref="ScheduledActionDto"/>.
        /// </param>
        /// <returns>
        /// The <see cref="SerializableScheduledAction"/>.
        /// </returns>
        private static object ScheduledActionsToSerialize(object o)
        {
            // The grid passes each ScheduledActionDto as an object, so this cast fails for any
            // other item.
            var dto = (ScheduledActionDto)o;
            var serializable = new SerializableScheduledAction
                               {
                                   wdeRecordId = dto.Id,
                                   cName = dto.Name ?? string.Empty,
                                   cIsEnabled = dto.Enabled,
                                   cRetryDuration = dto.RetryDuration,
                                   cRetryTimeout = dto.RetryTimeout,
                                   cStartDate = dto.StartDateString,
                                   cEndDate = dto.EndDateString,
                                   cScheduleType = dto.ScheduleType,
                                   cPeriodInt = dto.PeriodInt,
                                   cPeriodTime = dto.PeriodTime,
                                   cTimes = dto.SerializedTimes,
                                   cActionType = dto.Type,
                                   decCommand = dto.CommandId,
                                   cParamType = dto.ParamType,
                                   cParam = dto.SerializedParameters,
                                   cParamFileName = dto.ParamFileName,
                                   cHasExportFolder = dto.HasExportFolder,
                                   cExportFolder = dto.ExportFolder,
                                   cHasExportEmailRecipients = dto.HasExportEmailRecipients,
                                   cExportEmailRecipients = dto.ExportEmailRecipients,
                                   cExportVariations = dto.ExportVariations,
                                   cExportPeriod = dto.ExportPeriod,
                                   cExportUndersampling = dto.ExportUndersamplingIndex,
                                   cExportCsv = dto.HasExportCsv,
                                   cExportPdf = dto.HasExportPdf,
                                   cExportPrint = dto.HasExportPrint,
                                   cProfiles = dto.ProfileKey,
                                   cFilters = dto.Filters,
                                   cCulture = dto.Culture,
                                   cPreSelectedDeviceIds = dto.PreSelectedDeviceIds
                               };
            // Only selected days are sent, each marked Active; unselected days are absent from the
            // list.
            foreach (var day in dto.Days)
                serializable.decDays.Add(new SerializableDay { DayID = (short)day, Active = true });

            return serializable;
        }

        /// <summary>La procédure de saisie.</summary>
        private void ActionProcess()
        {
            var userAction = Request.Form.Get("wdeUserAction");
            var scheduledAction = new ScheduledActionDto();
            var data = Request.Form.Get("wdeRecordId");
            // A missing or unparsable record id falls back to 0, which is what a new action posts.
            scheduledAction.Id = TryParseExtension.TryParse(data.ToString(), 0, CultureInfo);
            // The id is formatted invariantly so the client can match it against the div ids it
            // rendered.
            var divIdResult = scheduledAction.Id.ToString(CultureInfo.InvariantCulture);

            switch (userAction)
            {
                case "saving":
                    scheduledAction = ReadPostedData(scheduledAction);

                    // The checks short-circuit. A date error hides the retry and filter checks
                    // until it is corrected.
                    if (!CheckStartDateEndDateAreConsistent(scheduledAction)
                        || !CheckRetryDuration_RetryTimeout_Periods(scheduledAction)
                        || !CheckForMandatoryData(scheduledAction))
                    {
                        // On validation failure nothing is saved; the posted values are sent back
                        // so the form can be redisplayed with the user's input.
                        GeneralMessage1.Text = this.Translate(30055);

                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.RecordId = divIdResult;
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnValidate;

                        // The device filter is re-evaluated so that the devices it matches show as
                        // selected again when the form is redisplayed.
                        FillScheduledActionDtoWithPreSelectedDeviceIds(scheduledAction);
                        GenericClientServerConnector1.UserActionResultSubmittedData =
                            ScheduledActionsToSerialize(scheduledAction);
                    }
                    else
                    {
                        // Save writes the final Id back into scheduledAction, which is why
                        // RecordId is taken after the call.
                        var actionResult = this.Save(scheduledAction);
                        GenericClientServerConnector1.RecordId = scheduledAction.Id.ToString();
                        if (actionResult.Type != BusinessObjects.ActionResultType.Success)
                        {
                            GeneralMessage1.Text = actionResult.GetMessage(CultureInfo);
                            GenericClientServerConnector1.UserAction = "saving";
                            GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;

                            FillScheduledActionDtoWithPreSelectedDeviceIds(scheduledAction);
                            GenericClientServerConnector1.UserActionResultSubmittedData =
                                ScheduledActionsToSerialize(scheduledAction);
                        }
                    }

                    break;

                case "deleting":
                    var deleteResult = this.Delete(scheduledAction);
                    if (deleteResult.Type != BusinessObjects.ActionResultType.Success)
                    {
                        GeneralMessage1.Text = deleteResult.GetMessage(CultureInfo);
                        GenericClientServerConnector1.RecordId = divIdResult;
                        // A failed delete is reported to the client with the same "saving" action
                        // and ErrorOnSave type as a failed save.
                        GenericClientServerConnector1.UserAction = "saving";
                        GenericClientServerConnector1.UserActionResultType = UserActionResultType.ErrorOnSave;
                    }

                    break;
            }
        }

        /// <summary>Controlle si les données obligatoires ont bien été entrées.</summary>
        /// <param name="postedScheduledAction">L'action programmée.</param>
        /// <returns>Les données obligatoires ont été entrées.</returns>
        private bool CheckForMandatoryData(ScheduledActionDto postedScheduledAction)
        {
            // Type 2 is a data export, which carries no device filter.
            if(postedScheduledAction.Type == 2)
                return true;  //no Filter on DataExport action

            // Commands and parameter writes must have a non-empty filter.
            if (string.IsNullOrEmpty(postedScheduledAction.Filters))
                return false;

            return true;
        }

        /// <summary>Vérifie si la période est valide.</summary>
        /// <param name="postedScheduledAction">L'action programmée.</param>
        /// <returns>La période est valide.</returns>
        private bool CheckRetryDuration_RetryTimeout_Periods(ScheduledActionDto postedScheduledAction)
        {
            TimeSpan t;
            
            // Both retry strings must parse as TimeSpan. Save later calls TimeSpan.Parse on them,
            // which would throw on the same input.
            if (!System.TimeSpan.TryParse(postedScheduledAction.RetryDuration, out t)) return false;
            if (!System.TimeSpan.TryParse(postedScheduledAction.RetryTimeout, out t)) return false;

            // Only a periodic schedule (type 1) uses PeriodTime; it is parsed here for the same
            // reason.
            if (postedScheduledAction.ScheduleType == 1)
                if (!System.TimeSpan.TryParse(postedScheduledAction.PeriodTime, out t)) return false;

            // A daily schedule's period is 1..366 days and a weekly one's is 1..53 weeks.
            // PeriodInt is read through its getter, which never returns less than 1.
            if (postedScheduledAction.ScheduleType == 2)
                if ((postedScheduledAction.PeriodInt < 1) || (postedScheduledAction.PeriodInt > 366)) return false;

            if (postedScheduledAction.ScheduleType == 3)
                if ((postedScheduledAction.PeriodInt < 1) || (postedScheduledAction.PeriodInt > 53)) return false;

            return true;
        }

        /// <summary>Vérifie si les dates sont cohérentes.</summary>
        /// <param name="postedScheduledAction">L'action programmée.</param>
        /// <returns>Les dates sont cohérentes.</returns>
        private bool CheckStartDateEndDateAreConsistent(ScheduledActionDto postedScheduledAction)
        {
            var dateStart = postedScheduledAction.StartDate;
            var dateEnd = postedScheduledAction.EndDate;
            // With no end date the lifted comparison is false, so an open-ended action always
            // passes.
            return !(dateEnd < dateStart);
        }

        /// <summary>Supprime l'action programmée.</summary>
        /// <param name="toDelete">Le DTO de l'action programmée à supprimer.</param>
        /// <returns>The action result.</returns>
        private ActionResult Delete(ScheduledActionDto toDelete)
        {
            ScheduledAction scheduledAction;
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                // Let's remove the whole action...
                var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
                // The offline path removes the action and returns without logging user activity.
                OfflineNetworksManager.Instance.DeleteScheduledAction(offlineSite.OfflineSiteIndex, toDelete.Id);
                return ActionResult.Success();
            }

            // The stored action is read before removal so its details can still be logged
            // afterwards.
            scheduledAction = ScheduledActions.Configuration[toDelete.Id];

            if (!ScheduledActions.Remove(toDelete.Id).IsSuccessful)
            {
                // Le serveur n'a pas trouvé l'action programmée, on retéléharge la configuration depuis le disque dur.
                ScheduledActions.ReloadConfiguration();
                return ActionResult.Error(DictionaryConstants.THE_OPERATION_HAS_FAILED);
            }

            // Log the user activity
            var user = Session["WebUser"] as User;
            UserAction.Instance.Trace(
                user,
                UserActivityLoggingType.SchedulerDelete,
                UserActivityLoggingMessages.SchedulerDelete,
                new SchedulerInfo(
                    scheduledAction.ActionName,
                    scheduledAction.Retry.ActionDurationAsString,
                    scheduledAction.Retry.TimeoutAsString,
                    scheduledAction.Schedule.Schedule.ToString(),
                    scheduledAction.Schedule.Start.ToString(CultureInfo.InvariantCulture),
                    string.Empty,
                    scheduledAction));

            return ActionResult.Success();
        }

        /// <summary>
        /// Resolves <see cref="ScheduledActionDto"/>'s <see cref="ScheduledActionDto.Filters"/>, if any,
        /// into its <see cref="ScheduledActionDto.PreSelectedDeviceIds">pre-selected devices</see>.
        /// </summary>
        /// <param name="postedScheduledAction">
        /// The <see cref="ScheduledActionDto"/> that has just been posted and whose
        /// <see cref="ScheduledActionDto.Filters">Filters</see> should be used to resolve
        /// its <see cref="ScheduledActionDto.PreSelectedDeviceIds">pre-selected devices</see>.
        /// </param>
        private void FillScheduledActionDtoWithPreSelectedDeviceIds(ScheduledActionDto postedScheduledAction)
        {
            // With no filter, or for a data export, the pre-selected list is left as it was.
            if (string.IsNullOrEmpty(postedScheduledAction.Filters) == true ||
                postedScheduledAction.Type == 2)
                return;

            var filter = AdaptiveFilter.Create(postedScheduledAction.Filters);
            var list = new List<string>();
            if (!SessionHelper.IsInOfflineNetworkMode)
            {
                // ONLINE
                AdaptiveFilter.Evaluation evaluation = filter.EvaluateOn(TheSupervisor.Instance.CurrentSite);
                // An evaluation can be null, in which case no devices are pre-selected.
                if (evaluation != null)
                {
                    foreach (DeviceCoordinates currentCoordinate in evaluation.DeviceCoordinates)
                    {
                        list.Add(currentCoordinate.ToString());
                    }
                }
            }
            else
            {
                // OFFLINE
                var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
                var scheduleAction = new ScheduledActionWithFilter { Filter = filter };
                // Offline, the matching is done against the offline site, and the filter is
                // wrapped in a throw-away action only to carry it.
                list = Scheduler_View.GetDeviceIdListProjectingToOfflineSite(offlineSite, scheduleAction);
            }

            postedScheduledAction.PreSelectedDeviceIds = list;
        }

        /// <summary>
        /// Generate the day list.
        /// </summary>
        /// <returns>A list of days.</returns>
        private List<object> GenerateDayList()
        {
            // Keys 0..6 are the DayOfWeek values, Sunday = 0, in the same order as
            // global_daysOfWeekDictionary.
            var result = new List<GenericObject>();
            result.Add(new GenericObject(0, Translate(12, 0)));
            result.Add(new GenericObject(1, Translate(13, 0)));
            result.Add(new GenericObject(2, Translate(14, 0)));
            result.Add(new GenericObject(3, Translate(15, 0)));
            result.Add(new GenericObject(4, Translate(16, 0)));
            result.Add(new GenericObject(5, Translate(17, 0)));
            result.Add(new GenericObject(6, Translate(18, 0)));
            return result.Cast<object>().ToList();
        }

        /// <summary>
        /// Renders the dictionary arrays' initialization through
        /// <see cref="InitializeJsDictionaryArrays" />.
        /// </summary>
        private void InitializeJsArrays()
        {
            var builder = new StringBuilder();
            // The script body is wrapped in a CDATA section commented out for JS, so XHTML parsers
            // do not read the contents as markup.
            builder.AppendLine("<script language='JavaScript' type='text/JavaScript'>\n//<![CDATA[\"\n");

            InitializeJsDictionaryArrays(builder, CultureInfo);

            builder.AppendLine("//]]></script>");

            // TextUnsanitized emits the script as-is; the only escaping is what
            // BuildDictionaryEntry applies.
            this.javascriptArrays.TextUnsanitized = builder.ToString();
        }

        /// <summary>Charge les données depuis le contrôleur.</summary>
        private void LoadData()
        {
            // transformer
            GenericGrid.GetObjectToSerialize gridObjTransformer = ScheduledActionsToSerialize;
            // The grid needs the transformer before ObjectList is set so each DTO is serialized as
            // SerializableScheduledAction.
            this.gGridScheduledActions.Transformer = gridObjTransformer;

            if (SessionHelper.IsInOfflineNetworkMode)
            {
                // OFFLINE
                var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                // Offline actions are listed sorted by name; online ones keep the configuration's
                // order.
                IEnumerable<ScheduledActionDto> scheduledActionDtoCollection =
                    offlineSite.ScheduledActions
                        .Select(x => x.ScheduledAction)
                        .OrderBy(x => x.ActionName)
                        .Select(c => new ScheduledActionDto(c, null, offlineSite, this));

                this.gGridScheduledActions.ObjectList = scheduledActionDtoCollection.Cast<object>().ToList();
            }
            else
            {
                var compactSite = TheSupervisor.Instance.CurrentSite;
                IEnumerable<ScheduledActionDto> scheduledActionDtoCollection =
                    ScheduledActions.Configuration.Actions.Select(
                        c => new ScheduledActionDto(c, compactSite, null, this));
                this.gGridScheduledActions.ObjectList = scheduledActionDtoCollection.Cast<object>().ToList();
            }

            this.genericDirectOutputEmailValidator.Label
                = RecipientsValidationPopup.GenerateMailValidationHtmlButton_ForCallerPage(this);
        }

        /// <summary>Load the data in the DataGrid.</summary>
        /// <param name="siteDto">The CompactSite DTO.</param>
        private void LoadNetworksGrid(NetworkGridSiteDTO siteDto)
        {
            NetworksGrid1.Networks = siteDto.Networks;

            NetworksGrid1.Level1Compressed = false;
            NetworksGrid1.ShowLevel = VisibleLevel.OneTwo;
            NetworksGrid1.DisableDevicesInNoLink = false;

            // Columns
            // NODES Level 1
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Interface.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1Port.ToString()].Visible = true;
            NetworksGrid1.Level1.ColumnsDictionary[ColumnType.Level1DevicesCount.ToString()].Visible = true;

            // NODES Level 2
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Icon.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.CommandSelect.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2Address.ToString()].Visible = false;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2CalculatedName.ToString()].Visible = true;
            NetworksGrid1.Level2.ColumnsDictionary[ColumnType.Level2ResourcesCount.ToString()].Visible = false;
        }

        /// <summary>Lance une action au démarrage.</summary>
        /// <param name="sender">L'envoyeur.</param>
        /// <param name="e">Les data d'événement.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.SetJsStartupData();

            // transformer
            GenericGrid.GetObjectToSerialize gridObjTransformer = ScheduledActionsToSerialize;
            this.gGridScheduledActions.Transformer = gridObjTransformer;

            // renderers
            this.gGridDays.ObjectList = this.GenerateDayList();

            // DropDownList
            this.PopulateDdlScheduleType();
            this.PopulateDdlActionType();
            this.PopulateDdlProfiles();
            this.PopulateDdlParametersType();
            this.PopulateDdlCommands();
            this.PopulateDdlExportPeriod();
            this.PopulateDdlExportUndersamplings();

            // LoadNetworksGrid
            NetworkGridSiteDTO siteDto;
            if (SessionHelper.IsInOfflineNetworkMode)
            {
                // OFFLINE
                var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
                siteDto = NetworkGridProvider.TransformAndTranslateForOffline(offlineSite, CultureInfo,
                    GridLevel.Three);
            }
            else
            {
                // ONLINE
                siteDto = NetworkGridProvider.GetSite(CultureInfo,
                    false, GridLevel.Three);
            }

            this.LoadNetworksGrid(siteDto);

            // LoadData
            this.LoadData();

            // Each pair maps a client record key to a field name of SerializableScheduledAction.
            // Renaming a field there, or a form control, needs the matching change here.
            this.GenericClientServerConnector1.RecordStruct = SanitizationHelper.Sanitize(
                "{recid:\"wdeRecordId\"," +
                "atype:\"cActionType\"," +
                "periodInt:\"cPeriodInt\"," +
                "periodTime:\"cPeriodTime\"," +
                "filters:\"cFilters\"," +
                "preSelectedDeviceIds:\"cPreSelectedDeviceIds\"," +
                "culture:\"cCulture\"," +
                "name:\"cName\"," +
                "isEnabled:\"cIsEnabled\"," +
                "paramType:\"cParamType\"," +
                "param:\"cParam\"," +
                "paramFileName:\"cParamFileName\"," +
                "profiles:\"cProfiles\"," +
                "exportVariations:\"cExportVariations\"," +
                "exportPeriod:\"cExportPeriod\"," +
                "exportUndersampling:\"cExportUndersampling\"," +
                "hasExportFolder:\"cHasExportFolder\"," +
                "exportFolder:\"cExportFolder\"," +
                "exportCsv:\"cExportCsv\"," +
                "exportPdf:\"cExportPdf\"," +
                "exportPrint:\"cExportPrint\"," +
                "hasExportEmailRecipients:\"cHasExportEmailRecipients\"," +
                "exportEmailRecipients:\"cExportEmailRecipients\"," +
                "stype:\"cScheduleType\"," +
                "retryDuration:\"cRetryDuration\"," +
                "retryTimeout:\"cRetryTimeout\"," +
                "commandID:\"decCommand\"," +
                "times:\"cTimes\"," +
                "startDateString:\"cStartDate\"," +
                "endDateString:\"cEndDate\"," +
                "decDays:{subid:\"DayID\",subvalue:\"Active\"}}");

            // On postback the list is loaded a second time, after save or delete, so the grid
            // shows the result of the action.
            if (this.IsPostBack)
            {
                this.ActionProcess();

                // To refresh the displayed data.
                this.LoadData();
            }

            // Labels, filter and JS arrays are set after the action so that they reflect the
            // current offline or online mode on either path.
            this.SetLabels();

            this.SetFilter();

            this.InitializeJsArrays();
        }

        /// <summary>Load the across a source into ddl action type.</summary>
        private void PopulateDdlActionType()
        {
            var items = new List<GenericObject>();

            items.Add(new GenericObject("0", DictionaryConstants.COMMAND[CultureCode]));
            items.Add(new GenericObject("1", DictionaryConstants.PARAMETER_WRITING[CultureCode]));
            items.Add(new GenericObject("2", DictionaryConstants.DATA_EXPORT[CultureCode]));

            this.cActionType.AvailableList = items.Cast<object>().ToList();
        }

        /// <summary>Permet de charger les commandes.</summary>
        private void PopulateDdlCommands()
        {
            if (SessionHelper.IsInOfflineNetworkMode == false)
            {
                var list = ScheduledActions.GetCommands();
                var items = list.Select(d =>
                    new GenericObject(d.Id, Translation.TranslatableDescription(CultureInfo, d.Description)))
                    .Cast<object>().ToList();
                this.decCommand.AvailableList = items;
            }
            else
            {
                var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                var offlineDevices = offlineSite.Interfaces.SelectMany(x => x.Devices).ToList();
                var commands = OfflineNetworkDriverHelpers.GetCommandFromDrivers(offlineDevices);

                var items = commands
                    .Select(d => new GenericObject(d.Id, Translation.TranslatableDescription(CultureInfo, d.Description)))
                    .Cast<object>().ToList();
                this.decCommand.AvailableList = items;
            }
        }

        /// <summary>Permet de charger la liste des respectivement.</summary>
        private void PopulateDdlExportPeriod()
        {
            var items = new List<GenericObject>();

            items.Add(new GenericObject("0", DictionaryConstants.FLASH[CultureCode]));
            items.Add(new GenericObject("1", DictionaryConstants.DAILY[CultureCode]));
            items.Add(new GenericObject("2", DictionaryConstants.WEEKLY[CultureCode]));

            this.cExportPeriod.AvailableList = items.Cast<object>().ToList();
        }

        /// <summary>Load the across a source into ddl export undersamplings.</summary>
        private void PopulateDdlExportUndersamplings()
        {
            var undersamplings = ScheduledDataExport.UndersamplingMap.Select(
                mapItem =>
                    new GenericObject(mapItem.APart.ToString(CultureInfo.InvariantCulture),
                        Translation.TimeSpan(
                            CultureInfo, mapItem.BPart, TimeSpanFormat.Compact)));

            var items = new List<GenericObject>();
            items.Add(new GenericObject("0", DictionaryConstants.NONE[CultureCode]));
            items.AddRange(undersamplings);
            this.cExportUndersampling.AvailableList = items.Cast<object>().ToList();
        }

        /// <summary>Permet de charger le type de paramètres.</summary>
        private void PopulateDdlParametersType()
        {
            var items = new List<GenericObject>();

            items.Add(new GenericObject("0", DictionaryConstants.PARAMETER_MAP[CultureCode]));
            items.Add(new GenericObject("1", DictionaryConstants.PARAMETERS[CultureCode]));

            this.cParamType.AvailableList = items.Cast<object>().ToList();
        }

        /// <summary>Permet de charger les data profiles.</summary>
        private void PopulateDdlProfiles()
        {
            // _profiles is static and is rebuilt on each Page_Load. Save and GetProfileKey
            // therefore see the dictionary from the latest load, which may come from another
            // request.
            _profiles = new Dictionary<string, IResourceProfile>();
            var index = 0;
            var items = new List<GenericObject>();
            // Offline mode = no profiles except default graph not editable
            if (SessionHelper.IsInOfflineNetworkMode == false)
            {
                foreach (var profile in TheSupervisor.Instance.FilteringProfiles)
                {
                    // Keys are the prefix plus the position in the list, e.g. the third filtering
                    // profile gets "f2". They hold only for the profile lists as they were at this
                    // load.
                    var key = GetProfileTypePrefix(ProfileType.Filtering) + index;
                    _profiles.Add(key, profile);
                    items.Add(new GenericObject(key, profile.Name));
                    ++index;
                }

                // The counter restarts for historical profiles; the "h" prefix keeps "h0" apart
                // from "f0".
                index = 0;
                foreach (var profile in TheSupervisor.Instance.HistoricalProfiles)
                {
                    var key = GetProfileTypePrefix(ProfileType.Historical) + index;
                    _profiles.Add(key, profile);
                    items.Add(new GenericObject(key, profile.Name));
                    ++index;
                }
            }
            this.cProfiles.AvailableList = items.Cast<object>().ToList();
        }

        /// <summary>Permet de charger le type de la liste des respectivement.</summary>
        private void PopulateDdlScheduleType()
        {
            var items = new List<GenericObject>();

            items.Add(new GenericObject("1", DictionaryConstants.PERIODIC[CultureCode]));
            items.Add(new GenericObject("2", DictionaryConstants.DAILY[CultureCode]));
            items.Add(new GenericObject("3", DictionaryConstants.WEEKLY[CultureCode]));
            items.Add(new GenericObject("4", DictionaryConstants.ONDEMAND[CultureCode]));

            this.cScheduleType.AvailableList = items.Cast<object>().ToList();
        }

        /// <summary>Récupère la donnée postée.</summary>
        /// <param name="postedScheduledAction">L'action programmée.</param>
        /// <returns>La donnée postée récupérée.</returns>
        private ScheduledActionDto ReadPostedData(ScheduledActionDto postedScheduledAction)
        {
            this.cName.ReadFromPost = true;
            this.cIsEnabled.ReadFromPost = true;
            this.decDays.ReadFromPost = true;
            this.cScheduleType.ReadFromPost = true;
            this.cActionType.ReadFromPost = true;
            this.cParamType.ReadFromPost = true;
            this.cCulture.ReadFromPost = true;

            this.decCommand.ReadFromPost = true;

            this.cProfiles.ReadFromPost = true;

            this.decDays.ReadFromPost = true;
            this.gGridDays.LoadRenderingStructure();

            // Load the data from the post
            postedScheduledAction.Name = (this.Request.Form.Get("cName") ?? "").Trim();

            // A checkbox posts a value only when ticked, so any non-empty value counts as true.
            postedScheduledAction.Enabled = string.IsNullOrEmpty(this.Request.Form.Get("cIsEnabled")) == false;

            // Date.
            postedScheduledAction.StartDate = WebHelpers.JsDateTimePickerHelper.GetDateTime(this.Request, "cStartDate", DateTime.Now);
            // An empty end date means the action runs without end; StartDate falls back to now if
            // not posted.
            var endDateString = this.Request.Form.Get("cEndDate") ?? "";
            if (string.IsNullOrEmpty(endDateString) == false)
                postedScheduledAction.EndDate = WebHelpers.JsDateTimePickerHelper.GetDateTime(this.Request, "cEndDate", DateTime.Now);
            else postedScheduledAction.EndDate = null;

            // Convert.ToInt16 of a missing field gives 0, which matches no schedule type. Save
            // then leaves the schedule without a ScheduleAsObject.
            postedScheduledAction.ScheduleType = Convert.ToInt16(this.Request.Form.Get("cScheduleType"));

            postedScheduledAction.Type = Convert.ToInt16(this.Request.Form.Get("cActionType"));
            postedScheduledAction.ParamType = Convert.ToInt16(this.Request.Form.Get("cParamType"));
            postedScheduledAction.RetryDuration = (this.Request.Form.Get("cRetryDuration"));
            postedScheduledAction.RetryTimeout = (this.Request.Form.Get("cRetryTimeout"));

            // PeriodInt is kept unchanged when the field is empty; its getter then reports at
            // least 1.
            int periodInt;
            if (string.IsNullOrEmpty(this.Request.Form.Get("cPeriodInt")) == false)
                postedScheduledAction.PeriodInt = int.TryParse(this.Request.Form.Get("cPeriodInt"), out periodInt) ? periodInt : int.MaxValue;

            postedScheduledAction.PeriodTime = (this.Request.Form.Get("cPeriodTime"));

            postedScheduledAction.SerializedTimes = (this.Request.Form.Get("cTimes"));

            postedScheduledAction.CommandId = (this.Request.Form.Get("decCommand"));

            // Fetch the posted arguments, up to the maximum number of command arguments.
            var commandArguments = new List<string>();
            // Arguments decArg0..decArg9 are read in order. Missing ones are skipped, so posted
            // decArg0 and decArg2 become "a|c", shifting the second to position 1.
            for (var i = 0; i < MaximumCommandArguments; i++)
            {
                var arg = this.Request.Form.Get("decArg" + i);
                if (arg != null) commandArguments.Add(arg);
            }

            postedScheduledAction.CommandArguments = commandArguments.Listing("|");
            postedScheduledAction.SerializedParameters = this.Request.Form.Get("cParam");
            postedScheduledAction.ParamFileName = this.Request.Form.Get("cParamFileName");

            var profile = this.Request.Form.Get("cProfiles") ?? "";
            postedScheduledAction.ProfileKey = profile;
            postedScheduledAction.ExportPeriod = Convert.ToInt32(this.Request.Form.Get("cExportPeriod"));
            postedScheduledAction.ExportVariations = string.IsNullOrEmpty(this.Request.Form.Get("cExportVariations")) == false;
            postedScheduledAction.ExportUndersamplingIndex = Convert.ToInt32(this.Request.Form.Get("cExportUndersampling"));
            postedScheduledAction.HasExportFolder = string.IsNullOrEmpty(this.Request.Form.Get("cHasExportFolder")) == false;
            postedScheduledAction.ExportFolder = (this.Request.Form.Get("cExportFolder"));
            postedScheduledAction.HasExportEmailRecipients = string.IsNullOrEmpty(this.Request.Form.Get("cHasExportEmailRecipients")) == false;
            postedScheduledAction.ExportEmailRecipients = (this.Request.Form.Get("cExportEmailRecipients"));
            postedScheduledAction.HasExportCsv = string.IsNullOrEmpty(this.Request.Form.Get("cExportCsv")) == false;
            postedScheduledAction.HasExportPdf = string.IsNullOrEmpty(this.Request.Form.Get("cExportPdf")) == false;
            postedScheduledAction.HasExportPrint = string.IsNullOrEmpty(this.Request.Form.Get("cExportPrint")) == false;

            postedScheduledAction.Filters = this.Request.Form.Get("cFilters");

            // days
            foreach (var key in this.decDays.SelectedKeys)
                postedScheduledAction.Days.Add((DayOfWeek)Convert.ToInt16(key.Split('_')[1] /* { rowIndex , dayOfWeek (0..6) } */));

            // return.
            return postedScheduledAction;
        }

        /// <summary>Enregistre l'action programmée.</summary>
        /// <param name="toSave">Le DTO à enregistrer.</param>
        /// <returns>The action result.</returns>
        private ActionResult Save(ScheduledActionDto toSave)
        {
            // A blank name (already trimmed in ReadPostedData) is rejected before anything is
            // built.
            if (string.IsNullOrEmpty(toSave.Name))
                return ActionResult.Error(culture => Translate(1146));

            // An empty filter string becomes a default AdaptiveFilter rather than being parsed.
            var filter = string.IsNullOrEmpty(toSave.Filters)
                             ? new AdaptiveFilter()
                             : AdaptiveFilter.Create(toSave.Filters);

            ScheduledAction scheduledAction;
            switch (toSave.Type)
            {
                case 0:
                    scheduledAction = new ScheduledCommand
                    {
                        IdAsString = toSave.CommandId,
                        ArgumentsAsString = toSave.CommandArguments,
                        Filter = filter
                    };
                    break;

                case 1:
                    var parameterWrite = new ScheduledParameterWriting
                    {
                        Parameters = new ParameterCollectionDescription(),
                        Filter = filter
                    };
                    // ParamType 0 refers to a parameter map file; otherwise the parameters come as
                    // a JSON list of ParameterWrite objects.
                    if (toSave.ParamType == 0)
                    {
                        parameterWrite.Parameters.Map = new ParameterMapReference { FileName = toSave.ParamFileName };
                    }
                    else
                    {
                        var serializer = new JavaScriptSerializer();
                        var writes = serializer.Deserialize<List<ParameterWrite>>(toSave.SerializedParameters);
                        parameterWrite.Parameters.Write = writes;
                    }

                    scheduledAction = parameterWrite;
                    break;

                case 2:
                    string profileName = null;
                    var profileType = ProfileType.Historical;

                    //for future "genericized" OfflineSite usage please remember NOT to run on a real server if you want to use this piece of code,
                    //that is not real server polymorphism but just a small and missing fix
                    if (SessionHelper.IsInOfflineNetworkMode)
                    {
                        // Offline sites have no supervisor profiles, so the data export always
                        // refers to this fixed name.
                        profileName = "DefaultGraph";
                    }
                    else if (_profiles.ContainsKey(toSave.ProfileKey))
                    {
                        // The key prefix decides the profile type. If the posted key is not in
                        // _profiles, the profile name stays null and the type stays Historical.
                        if (toSave.ProfileKey.StartsWith("f")) profileType = ProfileType.Filtering;
                        if (toSave.ProfileKey.StartsWith("h")) profileType = ProfileType.Historical;
                        profileName = _profiles[toSave.ProfileKey].Name;
                    }

                    var dataExport = new ScheduledDataExport
                    {
                        ProfileName = profileName,
                        ProfileType = profileType
                    };

                    // check if exists existing step in order to get and maintain LastExport
                    var dataExportToSave = ScheduledActions.Configuration.DataExports.FirstOrDefault(p => p.Id == toSave.Id);
                    if (dataExportToSave!=null && dataExportToSave.LastExport.HasValue)
                        dataExport.LastExport = dataExportToSave.LastExport;

                    dataExport.Folder = toSave.HasExportFolder == false ? null : new DataExportFolder { Path = toSave.ExportFolder };
                    dataExport.EmailRecipients = toSave.HasExportEmailRecipients == false
                                                     ? null : new DataExportEmailRecipients
                                                              {
                                                                  Addresses = toSave.ExportEmailRecipients
                                                              };
                    dataExport.ExportPeriod = (ExportPeriodType)toSave.ExportPeriod;
                    dataExport.ExportVariations = toSave.ExportVariations;
                    dataExport.UndersamplingPeriodIndex = toSave.ExportUndersamplingIndex;
                    dataExport.ExportCsv = toSave.HasExportCsv;
                    dataExport.ExportPdf = toSave.HasExportPdf;
                    dataExport.ExportPrint = toSave.HasExportPrint;
                    // An export needs at least one output. When none is ticked, CSV is switched
                    // on.
                    if (dataExport.ExportCsv == false && dataExport.ExportPdf == false && dataExport.ExportPrint == false)
                        dataExport.ExportCsv = true;

                    scheduledAction = dataExport;
                    break;

                // An unknown action type is rejected before any name, retry or schedule is
                // applied.
                default:
                    return ActionResult.Error();
            }

            scheduledAction.ActionName = toSave.Name;
            scheduledAction.ActionDisabled = toSave.Enabled == false;
            scheduledAction.Id = toSave.Id;

            // These parses can only run after CheckRetryDuration_RetryTimeout_Periods accepted the
            // same strings in ActionProcess.
            scheduledAction.Retry.ActionDuration = TimeSpan.Parse(toSave.RetryDuration);
            scheduledAction.Retry.Timeout = TimeSpan.Parse(toSave.RetryTimeout);

            // Start and end are trimmed to the minute, so seconds picked in the form are dropped
            // before saving.
            scheduledAction.Schedule = new ConfigurationSchedule
                                       {
                                           Start = toSave.StartDate.TrimToMinute(),
                                           End = (toSave.EndDate?.TrimToMinute())
                                       };

            switch (toSave.ScheduleType)
            {
                case 1:
                    // Periodic
                    var timespan = TimeSpan.Parse(toSave.PeriodTime);
                    scheduledAction.Schedule.ScheduleAsObject = new SchedulePeriodic { Period = timespan };
                    break;
                case 2:
                    // Daily
                    scheduledAction.Schedule.ScheduleAsObject = new ScheduleDaily
                                                                {
                                                                    Period = toSave.PeriodInt,
                                                                    TimeAsString = toSave.SerializedTimes
                                                                };
                    break;
                case 3:
                    // Weekly
                    scheduledAction.Schedule.ScheduleAsObject = new ScheduleWeekly
                                                                {
                                                                    Period = toSave.PeriodInt,
                                                                    TimeAsString = toSave.SerializedTimes,
                                                                    ListOfDays = toSave.Days
                                                                };
                    break;
                case 4:
                    // On Demand
                    scheduledAction.Schedule.ScheduleAsObject = new ScheduleOnDemand();
                    break;
            }

            if (SessionHelper.IsInOfflineNetworkMode)
            {
                // OFFLINE
                var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                // Offline, names must be unique ignoring case, excluding the action being edited.
                var alreadyExist =
                    offlineSite.ScheduledActions.FirstOrDefault(
                        x =>
                            scheduledAction.Id != x.Id && String.Equals(scheduledAction.ActionName,
                                x.ScheduledAction.ActionName, StringComparison.InvariantCultureIgnoreCase));

                if (alreadyExist != null)
                    return ActionResult.Error(culture => Translate(1211));

                OfflineNetworksManager.Instance.AddOrReplaceScheduledAction(offlineSite.OfflineSiteIndex, scheduledAction);
            }
            else
            {
                // ONLINE
                var alreadyExist =
                    ScheduledActions.Configuration.Actions.FirstOrDefault(
                        x => scheduledAction.Id != x.Id && ((scheduledAction.ActionName ?? "").Trim() == (x.ActionName ?? "").Trim()));
                if (alreadyExist != null)
                    return ActionResult.Error(culture => Translate(1211));

                if (ScheduledActions.Save(scheduledAction).IsSuccessful == false)
                {
                    // Le serveur n'a pas trouvé l'action programmée, on retéléharge la configuration depuis le disque dur.
                    ScheduledActions.ReloadConfiguration();
                    return ActionResult.Error(DictionaryConstants.THE_OPERATION_HAS_FAILED);
                }
            }

            // Log the user activity
            UserAction.Instance.Trace(
                this.User,
                UserActivityLoggingType.SchedulerCreateAndModify,
                UserActivityLoggingMessages.SchedulerCreateAndModify,
                new SchedulerInfo(
                    scheduledAction.ActionName,
                    scheduledAction.Retry.ActionDurationAsString,
                    scheduledAction.Retry.TimeoutAsString,
                    scheduledAction.Schedule.Schedule.ToString(),
                    scheduledAction.Schedule.Start.ToString(CultureInfo.InvariantCulture),
                    toSave.ScheduleType.ToString(CultureInfo.InvariantCulture),
                    scheduledAction));

            // The Id after saving is copied back, so ActionProcess can return it to the client.
            toSave.Id = scheduledAction.Id;
            return ActionResult.Success();
        }

        /// <summary>Met à jour le filtre.</summary>
        private void SetFilter()
        {
            // Fill in the network arborescence filter data
            var netWorkFilter = new NetworkFilterDevicesSection
            {
                Visible = true,
                ColumnDescriptionPosition1Based = 3,
                CultureInfo = this.CultureInfo
            };
            this.literalDeviceSearch.TextUnsanitized = netWorkFilter.RenderInline();
        }

        /// <summary>Configure the images.</summary>
        protected override void SetImages()
        {
        }

        /// <summary>Set the Json Startup data.</summary>
        private void SetJsStartupData()
        {
            var supervisorMode = new
            {
                isOffline = SessionHelper.IsInOfflineNetworkMode
            };
            // The client reads the offline flag from the "startUpData" object.
            this.LiteralJsStartupData.SetStartUpData(supervisorMode, "startUpData");
        }

        /// <summary>Met à jour les Labels.</summary>
        protected override void SetLabels()
        {
            this.scheduledActionListTitle.InnerText = Translate(DictionaryConstants.ACTIONS);
            this.colName.HeaderText = Translate(DictionaryConstants.NAME);
            this.colType.HeaderText = Translate(DictionaryConstants.TYPE);

            this.scheduleTitle.InnerText = Translate(DictionaryConstants.EXECUTION_SCHEDULE);
            this.actionTitle.InnerText = Translate(DictionaryConstants.ACTION);
            this.filtersTitle.InnerText = Translate(DictionaryConstants.DEVICES);

            this.dayOfTheWeekTitle.InnerText = DictionaryConstants.DAYS_OF_THE_WEEK[CultureCode];
            this.excecutionTimesTitle.InnerText = DictionaryConstants.EXECUTION_TIMES[CultureCode];
            this.parametersTitle.InnerText = DictionaryConstants.PARAMETERS[CultureCode];

            this.lblCommand.Label = Translate(DictionaryConstants.COMMAND);
            this.cHasExportFolder.Label = DictionaryConstants.FOLDER[CultureCode] + ":";
            this.cHasExportEmailRecipients.Label = DictionaryConstants.EMAIL_RECIPIENTS[CultureCode] + ":";
            this.lblScheduleType.Label = Translate(DictionaryConstants.TYPE);
            this.lblActionType.Label = Translate(DictionaryConstants.TYPE);
            this.lblParamType.Label = Translate(DictionaryConstants.TYPE);
            this.lblParFileName.Label = DictionaryConstants.FILE_NAME[CultureCode];
            if (SessionHelper.IsInOfflineNetworkMode)
                this.lblProfile.Label = Translate(DictionaryConstants.DEVICE_TEMPLATE_WILL_BE_CHOSEN_IN_THE_PHYSICAL_NETWORK);
            else this.lblProfile.Label = DictionaryConstants.PROFILE[CultureCode];
            this.lblFilterLanguage.Label = DictionaryConstants.LANGUAGE[CultureCode];
            this.lblName.Label = Translate(DictionaryConstants.NAME);
            this.lblPeriodInt.Label = DictionaryConstants.PERIOD[CultureInfo];
            this.lblPeriodTime.Label = DictionaryConstants.PERIOD[CultureInfo];
            this.lblStartDate.Label = DictionaryConstants.START_DATE[CultureInfo];
            this.lblEndDate.Label = DictionaryConstants.END_DATE[CultureInfo];
            this.lblRetryDuration.Label = DictionaryConstants.RETRY_DURATION[CultureInfo];
            this.lblRetryTimeout.Label = DictionaryConstants.RETRY_INTERVAL[CultureCode];

            this.time_emptyMessage.InnerText = DictionaryConstants.NO_TIME_DEFINED[CultureInfo];
            this.param_emptyMessage.InnerText = DictionaryConstants.NO_PARAMETER_DEFINED[CultureInfo];

            this.param_new_label.InnerText = DictionaryConstants.LABEL[CultureInfo];
            this.param_new_value.InnerText = DictionaryConstants.VALUE[CultureInfo];
            this.param_case_sensitive.InnerText
                = "(" + DictionaryConstants.CASE_SENSITIVE[CultureInfo] + ")";

            this.btnManageFilters.Attributes["value"] = DictionaryConstants.EDIT[CultureInfo];

            this.lblExportPeriod.Label = DictionaryConstants.PERIOD[CultureInfo];
            this.lblExportUndersampling.Label = DictionaryConstants.UNDERSAMPLING[CultureInfo];
            this.cExportVariations.Label = DictionaryConstants.EXPORT_VARIATIONS[CultureInfo];
            this.cExportCsv.Label = DictionaryConstants.EXPORT_CSV[CultureInfo];
            this.cExportPdf.Label = DictionaryConstants.EXPORT_PDF[CultureInfo];
            this.cExportPrint.Label = DictionaryConstants.PRINT[CultureInfo];

            this.cIsEnabled.Label = DictionaryConstants.ENABLED[CultureInfo];
            this.lblColSelectAllDevices.Text = Translate(DictionaryConstants.ALL_DEVICES);
            this.ToolBar1.FilterPreviewVisible = !SessionHelper.IsInOfflineNetworkMode;
        }

        /// <summary>Mise à jour du titre.</summary>
        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.SCHEDULER));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ACTIONS));
        }

        /// <summary>
        /// The representation of a scheduled action.
        /// </summary>
        public sealed class ScheduledActionDto
        {
            /// <summary>
            /// The link to the <see cref="DeviceCommandDescriptor"/>s.
            /// </summary>
            private static readonly string CommandIcon =
                string.Concat("/media/img/Others/ActionSheduler/", "act_command.gif");

            /// <summary>
            /// Tye link to the data export icon.
            /// </summary>
            private static readonly string DataExportIcon =
                string.Concat("/media/img/Others/ActionSheduler/", "act_data_export.png");

            /// <summary>
            /// The link to the parameter writing icon.
            /// </summary>
            private static readonly string ParWriteIcon =
                string.Concat("/media/img/Others/ActionSheduler/", "act_param_write.gif");

            /// <summary>
            /// The link to the validation warning image.
            /// </summary>
            private static readonly string ValidationWarningIcon =
                string.Concat("/media/img/Others/ActionSheduler/", "validation_warning.gif");

            /// <summary>
            /// Stores the <see cref="ParamFileName"/>.
            /// </summary>
            private string _paramFileName;

            /// <summary>
            /// Stores the <see cref="PeriodInt"/>.
            /// </summary>
            private int _periodInt;

            /// <summary>
            /// Stores the <see cref="PeriodTime"/>.
            /// </summary>
            private string _periodTime;

            /// <summary>
            /// Stores the <see cref="SerializedTimes"/>.
            /// </summary>
            private string _serializedTimes;

            /// <summary>
            /// Initializes a new instance of the <see cref="ScheduledActionDto"/> class
            /// with empty <see cref="PreSelectedDeviceIds"/> and <see cref="Days"/>.
            /// </summary>
            public ScheduledActionDto()
            {
                // Both lists start empty so callers can Add without null checks.
                this.PreSelectedDeviceIds = new List<string>();
                this.Days = new List<DayOfWeek>();
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ScheduledActionDto"/> class.
            /// </summary>
            /// <param name="scheduledAction">
            /// The required scheduled action.
            /// </param>
            /// <param name="compactSite">
            /// The currently visible site.
            /// </param>
            /// <param name="offlineSite">
            /// The currently visible offline site.
            /// </param>
            /// <param name="page">
            /// The web page on which <see cref="compactSite"/> is displayed.
            /// </param>
            public ScheduledActionDto(
                ScheduledAction scheduledAction,
                IGeneralHierarchy compactSite,
                OfflineSite offlineSite,
                WebPage page)
                : this()
            {
                var culture = page.CultureInfo;

                this.Id = scheduledAction.Id;
                this.Name = scheduledAction.ActionName;
                this.Enabled = scheduledAction.ActionDisabled == false;
                this.StartDate = scheduledAction.Schedule.Start;
                this.EndDate = scheduledAction.Schedule.End;
                this.RetryDuration = scheduledAction.Retry.ActionDuration.ToString();
                this.RetryTimeout = scheduledAction.Retry.Timeout.ToString();
                this.WarningMessageList = new List<string>();

                // Warnings are collected only to be shown in the grid's warning icon tooltip; they
                // do not change the stored action.
                if (scheduledAction.Schedule.PeriodicityOverflowsGenericSettingsThresholds)
                {
                    var periodicSchedulesMinimumPeriod =
                        Translation.TimeSpan(
                            culture, GenericSettings.SchedulerPeriodicSchedulesMinimumPeriod.Value, TimeSpanFormat.Compact);
                    var maxAllowedTimesOfDay
                        = GenericSettings.SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay;
                    WarningMessageList.Add(
                        string.Format(
                            DictionaryConstants.ScheduledActionDisabledByMaxFrequencyLimit[culture],
                            periodicSchedulesMinimumPeriod, maxAllowedTimesOfDay));
                }

                if (scheduledAction.TaskOfThisActionDisabledBecauseTooManyActive)
                {
                    WarningMessageList.Add(
                        string.Format(
                            DictionaryConstants.ScheduledTaskIfThisActionDisabledByMaxActiveTasksLimitX
                            [culture],
                            GenericSettings.SchedulerMaxNumberOfTasks.Value));
                }

                var filterScheduledAction = scheduledAction as ScheduledActionWithFilter;
                if (filterScheduledAction != null)
                {
                    this.Filters = filterScheduledAction.Filter.ToString();
                    this.Culture = filterScheduledAction.Filter.CultureInfo.NativeName;
                }
                else
                {
                    // Actions without a filter still get a serialized empty filter in the system
                    // language, so the client always has one to edit.
                    this.Filters = new AdaptiveFilter { Culture = ((GenericSetting<string>)GenericSettings.SystemLanguage).Value }.ToString();
                    this.Culture = GenericSettings.SystemLanguage.Culture.NativeName;
                }

                // A null compact site means the page is in offline mode; LoadData passes exactly
                // one of the two sites.
                if (compactSite != null)
                {
                    var projection = scheduledAction.Project(compactSite);
                    if (projection != null)
                    {
                        foreach (var currentMatchingCoordinate in projection.DeviceCoordinates)
                        {
                            this.PreSelectedDeviceIds.Add(currentMatchingCoordinate.ToString());
                        }
                    }
                }
                else
                {
                    //OFFLINE
                    this.PreSelectedDeviceIds = Scheduler_View.GetDeviceIdListProjectingToOfflineSite(offlineSite, scheduledAction);
                }

                // Type values 0, 1 and 2 here must match the action type list and the switch in
                // Save.
                if (scheduledAction is ScheduledCommand)
                {
                    var command = scheduledAction as ScheduledCommand;
                    this.CommandId = command.IdAsString;
                    this.Type = 0;
                }
                else if (scheduledAction is ScheduledParameterWriting)
                {
                    var parameterWriting = scheduledAction as ScheduledParameterWriting;
                    // A parameter writing uses either a map file or an explicit list; a non-null
                    // map takes precedence.
                    if (parameterWriting.Parameters.Map != null)
                    {
                        this.ParamType = 0;
                        this.ParamFileName = parameterWriting.Parameters.Map.FileName;
                    }
                    else
                    {
                        this.ParamType = 1;
                        this.SerializedParameters = SerializeParameters(parameterWriting.Parameters.Write);
                    }

                    this.Type = 1;
                }
                else if (scheduledAction is ScheduledDataExport)
                {
                    var dataExport = scheduledAction as ScheduledDataExport;
                    // The key is found by reference equality against _profiles. If the profile is
                    // not among those loaded, the key is null and no list entry is selected.
                    this.ProfileKey = GetProfileKey(dataExport.Profile);
                    this.HasExportFolder = (dataExport.Folder != null);
                    this.ExportFolder = dataExport.Folder != null ? dataExport.Folder.Path : string.Empty;
                    var hasEmailRecipients = (dataExport.EmailRecipients != null)
                                             && string.IsNullOrEmpty(dataExport.EmailRecipients.Addresses) == false;
                    this.HasExportEmailRecipients = hasEmailRecipients;
                    this.ExportEmailRecipients = hasEmailRecipients ? dataExport.EmailRecipients.Addresses : string.Empty;
                    this.HasExportCsv = dataExport.ExportCsv;
                    this.HasExportPdf = dataExport.ExportPdf;
                    this.HasExportPrint = dataExport.ExportPrint;
                    this.ExportPeriod = (int)dataExport.ExportPeriod;
                    this.ExportVariations = dataExport.ExportVariations;
                    this.ExportUndersamplingIndex = dataExport.UndersamplingPeriodIndex;
                    this.Type = 2;
                }

                // Each schedule kind sets its own ScheduleType (1..4), matching the schedule type
                // list. An unknown kind leaves 0.
                var schedule = scheduledAction.Schedule.ScheduleAsObject;
                var periodic = schedule as SchedulePeriodic;
                if (periodic != null)
                {
                    this.ScheduleType = 1;
                    this.PeriodTime = periodic.Period.ToString();
                }

                var daily = schedule as ScheduleDaily;
                if (daily != null)
                {
                    this.ScheduleType = 2;
                    this.PeriodInt = daily.Period;
                    this.SerializedTimes = SerializeTimes(daily.TimesOfDay);
                }

                var weekly = schedule as ScheduleWeekly;
                if (weekly != null)
                {
                    this.ScheduleType = 3;
                    this.PeriodInt = weekly.Period;
                    this.SerializedTimes = SerializeTimes(weekly.TimesOfDay);

                    // Only weekly schedules carry days; other types keep the empty list from the
                    // constructor.
                    this.Days = weekly.ListOfDays;
                }

                if (schedule is ScheduleOnDemand)
                {
                    this.ScheduleType = 4;
                }
            }

            /// <summary>
            /// Gets or sets the schedule type.
            /// </summary>
            /// <remarks>
            /// Do not change these types.
            /// </remarks>
            public short ScheduleType { get; set; }

            /// <summary>Gets or sets the end date.</summary>
            /// <value>La end date.</value>
            public DateTime? EndDate { get; set; }

            /// <summary>Gets the end date string.</summary>
            /// <value>La end date string.</value>
            public string EndDateString
            {
                get
                {
                    if (!EndDate.HasValue)
                        return "";
                    // DateTime.MinValue is treated like a missing end date and shown as empty.
                    return EndDate.Value == DateTime.MinValue ? "" : WebHelpers.JsDateTimePickerHelper.ConversionForth(EndDate.Value);
                }
            }

            /// <summary>Gets the through which a source path object of the icon is accessed.</summary>
            /// <value>Le topmost image.</value>
            public string Icon
            {
                get
                {
                    // Any type other than 0 or 1 is shown with the data export icon.
                    var icon = this.Type == 0 ? CommandIcon : (this.Type == 1) ? ParWriteIcon : DataExportIcon;
                    return "<img src='" + icon + "'></img>";
                }
            }

            /// <summary>Gets the HTML of the warning icon listing the warnings.</summary>
            /// <value>The HTML of the warning icon, or <see langword="null" /> if there are no warnings.</value>
            public string IconWarning
            {
                get
                {
                    // Null is returned rather than an empty string when there is nothing to warn
                    // about.
                    if (this.WarningMessageList == null || this.WarningMessageList.Count <= 0)
                        return null;

                    // Warnings are joined with &#xA;, the newline entity, so each one shows on its
                    // own line in the tooltip.
                    return "<img src='" + ValidationWarningIcon + "' title='"
                           + StringHelper.Listing(this.WarningMessageList, "&#xA;") + "'></img>";
                }
            }

            /// <summary>Gets or sets the command arguments.</summary>
            /// <value>The command arguments.</value>
            public string CommandArguments { get; set; }

            /// <summary>Gets or sets identifier for the command.</summary>
            /// <value>L'en of command.</value>
            public string CommandId { get; set; }

            /// <summary>Gets or sets a value indicating whether enabled.</summary>
            /// <value>True if enabled, false if not.</value>
            public bool Enabled { get; set; }

            /// <summary>Gets or sets the export email recipients.</summary>
            /// <value>Export email recipients.</value>
            public string ExportEmailRecipients { get; set; }

            /// <summary>Gets or sets the export folder.</summary>
            /// <value>Export folder.</value>
            public string ExportFolder { get; set; }

            /// <summary>Gets or sets the export period.</summary>
            /// <value>L'en of export period.</value>
            public int ExportPeriod { get; set; }


            /// <summary>Gets or sets the export undersampling index.</summary>
            /// <value>L'en of export undersampling index.</value>
            public int ExportUndersamplingIndex { get; set; }

            /// <summary>Gets or sets the export variations.</summary>
            /// <value>The export variations.</value>
            public bool ExportVariations { get; set; }

            /// <summary>Gets or sets a value indicating whether it has export csv.</summary>
            /// <value>True if this object has export csv, false if not.</value>
            public bool HasExportCsv { get; set; }

            /// <summary>Gets or sets a value indicating whether it has export email recipients.</summary>
            /// <value>True if this object has export email recipients, false if not.</value>
            public bool HasExportEmailRecipients { get; set; }

            /// <summary>Gets or sets a value indicating whether it has export folder.</summary>
            /// <value>True if this object has export folder, false if not.</value>
            public bool HasExportFolder { get; set; }

            /// <summary>Gets or sets a value indicating whether it has export pdf.</summary>
            /// <value>True if this object has export pdf, false if not.</value>
            public bool HasExportPdf { get; set; }

            /// <summary>Gets or sets a value indicating whether it has export print.</summary>
            /// <value>True if this object has export print, false if not.</value>
            public bool HasExportPrint { get; set; }

            /// <summary>Gets or sets the id.</summary>
            /// <value>L'id.</value>
            public int Id { get; set; }

            /// <summary>Gets or sets the name.</summary>
            /// <value>Le nom.</value>
            public string Name { get; set; }

            /// <summary>Gets or sets the parameter map file name.</summary>
            /// <value>The parameter map file name, never <see langword="null" />.</value>
            public string ParamFileName
            {
                get { return _paramFileName ?? string.Empty; }
                set { _paramFileName = value; }
            }

            /// <summary>Gets or sets the type of the param.</summary>
            /// <value>The type of the param.</value>
            public short ParamType { get; set; }

            /// <summary>Gets or sets the period int.</summary>
            /// <value>La period int minimale.</value>
            public int PeriodInt
            {
                // Values below 1 read as 1, e.g. 0 or -5 gives 1, so the lower bound of the period
                // checks is always met.
                get { return _periodInt < 1 ? 1 : _periodInt; }
                set { _periodInt = value; }
            }

            /// <summary>Gets or sets the period time.</summary>
            /// <value>Le period temporel.</value>
            public string PeriodTime
            {
                // An empty period reads as 30 seconds.
                get { return string.IsNullOrEmpty(_periodTime) ? "00:00:30" : _periodTime; }
                set { _periodTime = value; }
            }

            /// <summary>Gets or sets the profile key.</summary>
            /// <value>Profile key.</value>
            public string ProfileKey { get; set; }

            /// <summary>Gets or sets the retry duration.</summary>
            /// <value>La retry duration.</value>
            public string RetryDuration { get; set; }

            /// <summary>Gets or sets the retry timeout.</summary>
            /// <value>La retry timeout.</value>
            public string RetryTimeout { get; set; }

            /// <summary>Gets or sets the serialized serialized parameters.</summary>
            /// <value>Les serialized serialized parameters.</value>
            public string SerializedParameters { get; set; }

            /// <summary>Gets or sets the serialized serialized times.</summary>
            /// <value>Les serialized serialized times.</value>
            public string SerializedTimes
            {
                // Without times, one run at 01:00 is reported.
                get { return _serializedTimes ?? "01:00"; }
                set { _serializedTimes = value; }
            }

            /// <summary>Gets or sets the date du début.</summary>
            /// <value>La start date.</value>
            public DateTime StartDate { get; set; }

            /// <summary>Gets the start date string.</summary>
            /// <value>La start date string.</value>
            public string StartDateString
            {
                get { return WebHelpers.JsDateTimePickerHelper.ConversionForth(this.StartDate); }
            }

            /// <summary>Gets or sets the warning message list.</summary>
            /// <value>La warning message list.</value>
            public List<string> WarningMessageList { get; set; }

            /// <summary>Gets or sets the culture.</summary>
            /// <value>The culture.</value>
            public string Culture { get; set; }

            /// <summary>
            /// Gets or sets the action type:
            /// <list type="bullet">
            ///         <item>
            ///             <description>0 = Command action</description>
            ///         </item>
            ///         <item>
            ///             <description>1 = Parameter writing</description>
            ///         </item>
            ///         <item>
            ///             <description>2 = Data export</description>
            ///         </item>
            ///     </list>
            /// </summary>
            public short Type { get; set; }

            /// <summary>Gets or sets the days.</summary>
            /// <value>La days.</value>
            public List<DayOfWeek> Days { get; set; }

            /// <summary>Gets or sets the serialized filters.</summary>
            /// <value>La serialized filters minimales.</value>
            public string Filters { get; set; }

            /// <summary>
            /// Gets or sets the pre-selected device ids, which match with filters if the latter resolved
            /// during action's DTO creation.
            /// </summary>
            public List<string> PreSelectedDeviceIds { get; set; }

            /// <summary>
            /// Cleverly projects the <paramref name="time"/> onto a <see cref="string" />.
            /// </summary>
            /// <param name="time">
            /// The time.
            /// </param>
            /// <returns>
            /// The projected string.
            /// </returns>
            private static string Padded(Time time) => time.Hour.ToString("00") + ":" + time.Minute.ToString("00");

            /// <summary>Parameters serializer.</summary>
            /// <param name="parameters">parameters.</param>
            /// <returns>String, containing the JSon serialized parameters object.</returns>
            private static string SerializeParameters(IEnumerable<ParameterWrite> parameters)
            {
                var serializer = new JavaScriptSerializer();
                return serializer.Serialize(parameters);
            }

            /// <summary>Serializes the time.</summary>
            /// <param name="times">Times of days</param>
            /// <returns>The serializer time.</returns>
            private static string SerializeTimes(List<Time> times)
            {
                // Several times are space-separated, e.g. "08:00 12:30". A null or empty list
                // yields the schedule's default daily time.
                return times?.Count > 0 ? times.Select(Padded).Listing(" ") : Padded(ConfigurationSchedule.DefaultDailyTime);
            }
        }

        /// <summary>
        /// A representation for <see cref="DayOfWeek"/> structure.
        /// </summary>
        private sealed class SerializableDay
        {
            /// <summary>
            /// True if the day is selected.
            /// </summary>
            public bool Active;

            /// <summary>
            /// The <see cref="DayOfWeek"/>.
            /// </summary>
            public short DayID;
        }

        /// <summary>
        /// A representation for <see cref="ScheduledActionDto"/> structure.
        /// </summary>
        private sealed class SerializableScheduledAction
        {
            /// <summary>
            /// See <see cref="ScheduledActionDto.Type"/>.
            /// </summary>
            public short cActionType;

            /// <summary>
            /// See <see cref="ScheduledActionDto.Culture"/>.
            /// </summary>
            public string cCulture;

            /// <summary>
            /// See <see cref="ScheduledActionDto.EndDateString"/>.
            /// </summary>
            public string cEndDate;

            /// <summary>
            /// See <see cref="ScheduledActionDto.HasExportCsv"/>.
            /// </summary>
            public bool cExportCsv;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ExportEmailRecipients"/>.
            /// </summary>
            public string cExportEmailRecipients;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ExportFolder"/>.
            /// </summary>
            public string cExportFolder;

            /// <summary>
            /// See <see cref="ScheduledActionDto.HasExportPdf"/>.
            /// </summary>
            public bool cExportPdf;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ExportPeriod"/>.
            /// </summary>
            public int cExportPeriod;

            /// <summary>
            /// See <see cref="ScheduledActionDto.HasExportPrint"/>.
            /// </summary>
            public bool cExportPrint;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ExportUndersamplingIndex"/>.
            /// </summary>
            public int cExportUndersampling;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ExportVariations"/>.
            /// </summary>
            public bool cExportVariations;

            /// <summary>
            /// See <see cref="ScheduledActionDto.Filters"/>.
            /// </summary>
            public string cFilters;

            /// <summary>
            /// See <see cref="ScheduledActionDto.HasExportEmailRecipients"/>.
            /// </summary>
            public bool cHasExportEmailRecipients;

            /// <summary>
            /// See <see cref="ScheduledActionDto.HasExportFolder"/>.
            /// </summary>
            public bool cHasExportFolder;

            /// <summary>
            /// See <see cref="ScheduledActionDto.Enabled"/>.
            /// </summary>
            public bool cIsEnabled;

            /// <summary>
            /// See <see cref="ScheduledActionDto.Name"/>.
            /// </summary>
            public string cName;

            /// <summary>
            /// See <see cref="ScheduledActionDto.SerializedParameters"/>.
            /// </summary>
            public string cParam;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ParamFileName"/>.
            /// </summary>
            public string cParamFileName;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ParamType"/>.
            /// </summary>
            public short cParamType;

            /// <summary>
            /// See <see cref="ScheduledActionDto.PeriodInt"/>.
            /// </summary>
            public int cPeriodInt;

            /// <summary>
            /// See <see cref="ScheduledActionDto.PeriodTime"/>.
            /// </summary>
            public string cPeriodTime;

            /// <summary>
            /// See <see cref="ScheduledActionDto.PreSelectedDeviceIds"/>.
            /// </summary>
            public List<string> cPreSelectedDeviceIds;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ProfileKey"/>.
            /// </summary>
            public string cProfiles;

            /// <summary>
            /// See <see cref="ScheduledActionDto.RetryDuration"/>.
            /// </summary>
            public string cRetryDuration;

            /// <summary>
            /// See <see cref="ScheduledActionDto.RetryTimeout"/>.
            /// </summary>
            public string cRetryTimeout;

            /// <summary>
            /// See <see cref="ScheduledActionDto.ScheduleType"/>.
            /// </summary>
            public short cScheduleType;

            /// <summary>
            /// See <see cref="ScheduledActionDto.StartDateString"/>.
            /// </summary>
            public string cStartDate;

            /// <summary>
            /// See <see cref="ScheduledActionDto.SerializedTimes"/>.
            /// </summary>
            public string cTimes;

            /// <summary>
            /// See <see cref="ScheduledActionDto.CommandId"/>.
            /// </summary>
            public string decCommand;

            /// <summary>
            /// The selected days, see <see cref="ScheduledActionDto.Days"/>.
            /// </summary>
            public readonly IList<SerializableDay> decDays;

            /// <summary>
            /// See <see cref="ScheduledActionDto.Id"/>.
            /// </summary>
            public int wdeRecordId;

            /// <summary>
            /// Initializes a new instance of the <see cref="SerializableScheduledAction"/> class.
            /// </summary>
            public SerializableScheduledAction()
            {
                // decDays is readonly, so it is created here and only filled afterwards by
                // ScheduledActionsToSerialize.
                this.decDays = new List<SerializableDay>();
                this.cPreSelectedDeviceIds = new List<string>();
            }
        }
    }
}
