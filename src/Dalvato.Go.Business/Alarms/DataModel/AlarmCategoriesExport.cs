/*
 * Converts alarm categories, with their timeframes and actions, into an XML-serializable export
 * and back again. Create gives each exported timeframe and action a fresh GUID string and keeps
 * maps from persistence id to that string. Categories are then written as lists of those strings,
 * so they refer to their members without database ids. On import, GetFramework rebuilds timeframes
 * first and actions second, storing both in an AlarmCategoriesFramework under the same strings.
 * Only then does it rebuild the categories, which look up their members there by string. Each
 * entity kind has its own list on the class, and that list is its XML form.
 */
namespace Dalvato.Go.Business.Alarms.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Recipients;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Business.Actions;
    using Dalvato.Go.Business.Alarms.Timeframes;
    using Dalvato.Go.Business.Alarms.Timeframes.DataModel;
    using Dalvato.Go.Business.Filters.Adaptive;
    using Dalvato.Go.Trace;

    /// <summary>
    /// Root element alarmCategoriesExport with no namespace. Timeframes and actions are stored
    /// flat, one list per kind, and categories point into those lists by id.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot("alarmCategoriesExport", Namespace = "", IsNullable = false)]
    public class AlarmCategoriesExport
    {
        /// <summary>
        /// Builds an export from live objects. A category may only refer to timeframes and actions
        /// passed in here, because the dictionary indexers further down throw KeyNotFoundException
        /// for anything missing. Two inputs with the same persistence id make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public static AlarmCategoriesExport Create(IEnumerable<AbstractTimeframe> timeframes, IEnumerable<AbstractBusinessAction> businessActions, IEnumerable<AlarmCategory> alarmCategories)
        {
            var categoriesExport = new AlarmCategoriesExport();
            // Maps a timeframe's persistence id to its new export id. Every timeframe gets an
            // entry, even one whose type produces no element in the switch below.
            var timeframesDictionary = new Dictionary<int, string>();

            foreach (var timeframe in timeframes)
            {
                // A new GUID is made on each call, so two exports of the same data carry different
                // ids. Only consistency within one document is needed for references to resolve.
                var guid = Guid.NewGuid();
                var id = guid.ToString();
                timeframesDictionary.Add(timeframe.PersistenceState.Id, id);
                
                // Always and Undefined timeframes match no case and produce no element. A category
                // records Always through its ExecuteAlways flag instead.
                switch (timeframe.Type)
                {
                    case TimeframeType.Daily:
                        // Times are stored as their ToString text and read back through
                        // FromTimeAsTime and ToTimeAsTime in AddTimeframes.
                        var daily = new TimeFrameDaily
                        {
                            Id = id,
                            Name = timeframe.Name,
                            FromTime = timeframe.FromTime.ToString(),
                            ToTime = timeframe.ToTime.ToString(),
                            IsEnabled = timeframe.IsEnabled,
                            Type = TimeframeType.Daily,
                        };

                        categoriesExport.TimeFramesDaily.Add(daily);
                        break;

                    case TimeframeType.Weekly:
                        // Day and continuity fields exist only on WeeklyTimeframe, so a timeframe
                        // tagged Weekly but of another runtime type yields no element, though its
                        // id stays in the map.
                        if (timeframe is WeeklyTimeframe weekly)
                        {
                            var timeFrameWeekly = new TimeFrameWeekly
                            {
                                Id = id,
                                Name = weekly.Name,
                                FromTime = weekly.FromTime.ToString(),
                                ToTime = weekly.ToTime.ToString(),
                                IsEnabled = weekly.IsEnabled,
                                Type = TimeframeType.Weekly,
                                FromDay = weekly.FromDay,
                                ToDay = weekly.ToDay,
                                IsContinuous = weekly.IsContinuous,
                            };

                            categoriesExport.TimeFramesWeekly.Add(timeFrameWeekly);
                        }

                        break;

                    case TimeframeType.Monthly:
                        // Same pattern as the weekly case, using the MonthlyTimeframe day fields.
                        if (timeframe is MonthlyTimeframe monthly)
                        {
                            var timeFrameMonthly = new TimeFrameMonthly
                            {
                                Id = id,
                                Name = monthly.Name,
                                FromTime = monthly.FromTime.ToString(),
                                ToTime = monthly.ToTime.ToString(),
                                IsEnabled = monthly.IsEnabled,
                                Type = TimeframeType.Monthly,
                                FromDay = monthly.FromDay,
                                ToDay = monthly.ToDay,
                                IsContinuous = monthly.IsContinuous,
                            };

                            categoriesExport.TimeFramesMonthly.Add(timeFrameMonthly);
                        }

                        break;
                }
            }

            // Maps an action's persistence id to its export id. A null value marks an action whose
            // references must be dropped from categories.
            var actionsDictionary = new Dictionary<int, string>();
            foreach (var businessAction in businessActions)
            {
                var guid = Guid.NewGuid();
                var id = guid.ToString();
                // The id is recorded before the type check, so actions skipped below (other than
                // command actions, whose id is cleared) can still be referenced by a category, and
                // that reference points at nothing on import.
                actionsDictionary.Add(businessAction.PersistenceState.Id, id);

                // Null for actions that are not SendingAction. Each sending case checks for null,
                // so a mismatched action is skipped instead of throwing.
                var sendingAction = businessAction as SendingAction;
                switch (businessAction.Type.ActionType)
                {
                    case EnumeratedActionType.SmsViaModem:
                        if (sendingAction != null)
                        {
                            // The sending action's serialized settings string is stored unchanged
                            // in PhoneNumber. AddActions wraps it back into SendingSettings with
                            // the ModemPhone route.
                            var smsViaModem = new ActionSmsViaModem
                            {
                                Id = id,
                                Name = sendingAction.Name,
                                IsEnabled = sendingAction.IsEnabled,
                                PhoneNumber = sendingAction.SerializeSettings(),
                            };
                            categoriesExport.ActionsSmsViaModem.Add(smsViaModem); 
                        }
                        break;

                    case EnumeratedActionType.Email:
                        if (sendingAction != null)
                        {
                            // The email address field holds the whole serialized settings string,
                            // which AddActions pairs with the Email route on import.
                            var email = new ActionEmail
                            {
                                Id = id,
                                Name = sendingAction.Name,
                                IsEnabled = sendingAction.IsEnabled,
                                EmailAddress = sendingAction.SerializeSettings(),
                            };
                            categoriesExport.ActionsEmail.Add(email);
                        }

                        break;

                    case EnumeratedActionType.Twin:
                        if (sendingAction != null)
                        {
                            // Twin settings are split into three address/port pairs plus Sms so
                            // each becomes a separate XML field. AddActions rebuilds a TwinAddress
                            // from them and serializes it again.
                            var address = TwinAddress.Deserialize(sendingAction.SerializeSettings());
                            var twin = new ActionTwin
                            {
                                Id = id,
                                Name = sendingAction.Name,
                                IsEnabled = sendingAction.IsEnabled,
                                Address1 = address.Address1,
                                Address2 = address.Address2,
                                Address3 = address.Address3,
                                Port1 = address.Port1,
                                Port2 = address.Port2,
                                Port3 = address.Port3,
                                Sms = address.Sms,
                            };

                            categoriesExport.ActionsTwin.Add(twin);
                        }

                        break;

                    case EnumeratedActionType.Command:
                        var alarmCommandCoupleAction = businessAction as AlarmCommandCoupleAction;
                        // Settings must be valid because Coordinates and the command ids are read
                        // from Settings below.
                        if ((alarmCommandCoupleAction != null) && alarmCommandCoupleAction.HasValidSettings())
                        {
                            // A null command id is written as an empty string, and AddActions
                            // later passes that string to ResourceId.Parse.
                            var commandCouple = new ActionCommandCouple
                            {
                                Id = id,
                                Name = alarmCommandCoupleAction.Name,
                                IsEnabled = alarmCommandCoupleAction.IsEnabled,
                                Coordinates = alarmCommandCoupleAction.Settings.Coordinates.ToString(),
                                CommandIdOnActive = alarmCommandCoupleAction.Settings.CommandIdOnActive == null ? string.Empty : alarmCommandCoupleAction.Settings.CommandIdOnActive.ToString(),
                                CommandOnActiveArguments = alarmCommandCoupleAction.Settings.CommandOnActiveArguments,
                                CommandIdOnInactive = alarmCommandCoupleAction.Settings.CommandIdOnInactive == null ? string.Empty : alarmCommandCoupleAction.Settings.CommandIdOnInactive.ToString(),
                                CommandOnInactiveArguments = alarmCommandCoupleAction.Settings.CommandOnInactiveArguments,
                            };

                            categoriesExport.ActionsCommand.Add(commandCouple);
                        }
                        else
                        {
                            Tracer.Trace(TraceLevel.Error, $"Command action '{businessAction}' has no valid settings and has not been exported.");
                            // Overwriting the mapped id with null makes the category loop drop
                            // references to this action.
                            actionsDictionary[businessAction.PersistenceState.Id] = null;
                        }
                       
                        break;

                    case EnumeratedActionType.PhoneCall:
                        if (sendingAction != null)
                        {
                            var phoneCall = new ActionPhoneCall
                            {
                                Id = id,
                                Name = sendingAction.Name,
                                IsEnabled = sendingAction.IsEnabled,
                                PhoneNumber = sendingAction.SerializeSettings(),
                            };
                            categoriesExport.ActionsPhoneCall.Add(phoneCall);
                        }

                        break;
                }
            }

            // Runs after both maps are filled, because each category's Actions and TimeFrames
            // lists are built only from export ids looked up in them.
            foreach (var alarmCategory in alarmCategories)
            {
                // ExecuteAlways is true when any of the category's timeframes has type Always.
                // Both filters are split into selector objects so they serialize as nested
                // elements.
                var alarmCategoryDataModel = new AlarmCategoryDataModel()
                {
                    Name = alarmCategory.Name,
                    IsEnabled = alarmCategory.IsEnabled,
                    Escalate = alarmCategory.Escalate,
                    ExecuteAlways = alarmCategory.Timeframes.Any(t => t.Type == TimeframeType.Always),
                    DeviceFilters = AdaptiveFilter.GetInterfaceSelectors(alarmCategory.DeviceFilter).ToList(),
                    AlarmFilters = AdaptiveFilter.GetResourceSelectors(alarmCategory.AlarmFilter).ToList(),
                };

                foreach (var timeframeAction in alarmCategory.Actions)
                {
                    // A null entry means a command action that was not exported, and it is
                    // skipped. An action not present in businessActions makes this indexer throw.
                    var exportedId = actionsDictionary[timeframeAction.PersistenceState.Id];
                    if (exportedId != null)
                    {
                        alarmCategoryDataModel.Actions.Add(exportedId);
                    }
                }

                foreach (var timeframe in alarmCategory.Timeframes)
                {
                    // Always is already covered by ExecuteAlways and Undefined has no element, so
                    // neither is referenced by id.
                    if (timeframe.Type != TimeframeType.Always && timeframe.Type != TimeframeType.Undefined)
                    {
                        // Throws KeyNotFoundException if the timeframe was not in the timeframes
                        // argument.
                        var exportedTimeframeId = timeframesDictionary[timeframe.PersistenceState.Id];
                        alarmCategoryDataModel.TimeFrames.Add(exportedTimeframeId);
                    }
                }

                categoriesExport.AlarmCategoryList.Add(alarmCategoryDataModel);
            }

            return categoriesExport;
        }

        /// <summary>
        /// Every list starts empty so Create can append directly. XmlSerializer, which needs this
        /// public parameterless constructor, leaves a list untouched and non-null when its element
        /// is absent from the input.
        /// </summary>
        public AlarmCategoriesExport()
        {
            this.AlarmCategoryList = new List<AlarmCategoryDataModel>();
            this.TimeFramesDaily = new List<TimeFrameDaily>();
            this.TimeFramesWeekly = new List<TimeFrameWeekly>();
            this.TimeFramesMonthly = new List<TimeFrameMonthly>();
            this.ActionsSmsViaModem = new List<ActionSmsViaModem>();
            this.ActionsEmail = new List<ActionEmail>();
            this.ActionsTwin = new List<ActionTwin>();
            this.ActionsRelay = new List<ActionSwitchRelays>();
            this.ActionsCommand = new List<ActionCommandCouple>();
            this.ActionsPhoneCall = new List<ActionPhoneCall>();
        }

        /// <summary>
        /// Call order matters. AddCategories resolves ids through framework.Action and
        /// framework.Timeframe, which return null for ids not yet added, so timeframes and actions
        /// must be registered first.
        /// </summary>
        public AlarmCategoriesFramework GetFramework()
        {
            var framework = new AlarmCategoriesFramework();

            this.AddTimeframes(framework);
            this.AddActions(framework);
            this.AddCategories(framework);

            return framework;
        }

        [XmlArray("actionsCommand")]
        [XmlArrayItem("actionCommandCouple")]
        public List<ActionCommandCouple> ActionsCommand { get; set; }

        [XmlArray("actionsEmail")]
        [XmlArrayItem("actionEmail")]
        public List<ActionEmail> ActionsEmail { get; set; }

        [XmlArray("actionsPhoneCall")]
        [XmlArrayItem("actionPhoneCall")]
        public List<ActionPhoneCall> ActionsPhoneCall { get; set; }

        [XmlArray("actionsRelay")]
        [XmlArrayItem("actionSwitchRelays")]
        public List<ActionSwitchRelays> ActionsRelay { get; set; }

        [XmlArray("actionsSmsViaModem")]
        [XmlArrayItem("actionSmsViaModem")]
        public List<ActionSmsViaModem> ActionsSmsViaModem { get; set; }

        [XmlArray("actionsTwin")]
        [XmlArrayItem("actionTwin")]
        public List<ActionTwin> ActionsTwin { get; set; }

        /// <summary>
        /// Categories refer to entries in the other lists by their Id strings rather than nesting
        /// them.
        /// </summary>
        [XmlArray("alarmCategories")]
        [XmlArrayItem("alarmCategory")]
        public List<AlarmCategoryDataModel> AlarmCategoryList { get; set; }

        [XmlArray("timeFramesDaily")]
        [XmlArrayItem("timeFrameDaily")]
        public List<TimeFrameDaily> TimeFramesDaily { get; set; }

        [XmlArray("timeFramesMonthly")]
        [XmlArrayItem("timeFrameMonthly")]
        public List<TimeFrameMonthly> TimeFramesMonthly { get; set; }

        [XmlArray("timeFramesWeekly")]
        [XmlArrayItem("timeFrameWeekly")]
        public List<TimeFrameWeekly> TimeFramesWeekly { get; set; }

        /// <summary>
        /// Rebuilds one business action per exported entry and registers it under its export id.
        /// Command actions get settings built from parsed coordinates and command ids. The four
        /// sending kinds wrap the stored string in SendingSettings with the matching route type and
        /// pass its Recipients as the settings text. Type ids come from
        /// BusinessActionTypes.Instance.
        /// </summary>
        private void AddActions(AlarmCategoriesFramework framework)
        {
            foreach (var actionCommandCouple in this.ActionsCommand)
            {
                // Reverses the ToString conversions done in Create, parsing the coordinates text
                // and both command id strings.
                var alarmCommandCoupleSettings = new AlarmCommandCoupleSettings
                {
                    Coordinates = DeviceCoordinates.Parse(actionCommandCouple.Coordinates),
                    CommandIdOnActive = ResourceId.Parse(actionCommandCouple.CommandIdOnActive),
                    CommandIdOnInactive = ResourceId.Parse(actionCommandCouple.CommandIdOnInactive),
                    CommandOnActiveArguments = actionCommandCouple.CommandOnActiveArguments,
                    CommandOnInactiveArguments = actionCommandCouple.CommandOnInactiveArguments,
                };

                var businessAction = AbstractBusinessAction.Create(
                    BusinessActionTypes.Instance.Get<AlarmCommandCoupleActionType>().Id,
                    actionCommandCouple.Name,
                    string.Empty,
                    AlarmCommandCoupleSettings.Serialize(alarmCommandCoupleSettings),
                    actionCommandCouple.IsEnabled,
                    isCondemned: false);
                // Keyed by the export id so category references resolve in AddCategories.
                framework.Add(actionCommandCouple.Id, businessAction);
            }

            foreach (var actionEmail in this.ActionsEmail)
            {
                // The route type passed here must match the one used for the action type id below,
                // Email in this case.
                var sendingSettings = new SendingSettings(actionEmail.EmailAddress, EnumeratedRouteType.Email);

                var businessAction = AbstractBusinessAction.Create(
                    BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email).Id,
                    actionEmail.Name,
                    string.Empty,
                    sendingSettings.Recipients,
                    actionEmail.IsEnabled,
                    isCondemned: false);
                framework.Add(actionEmail.Id, businessAction);
            }

            foreach (var actionPhoneCall in this.ActionsPhoneCall)
            {
                var sendingSettings = new SendingSettings(actionPhoneCall.PhoneNumber, EnumeratedRouteType.PhoneCall);

                var businessAction = AbstractBusinessAction.Create(
                    BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.PhoneCall).Id,
                    actionPhoneCall.Name,
                    string.Empty,
                    sendingSettings.Recipients,
                    actionPhoneCall.IsEnabled,
                    isCondemned: false);

                framework.Add(actionPhoneCall.Id, businessAction);
            }

            foreach (var actionSmsViaModem in this.ActionsSmsViaModem)
            {
                var sendingSettings = new SendingSettings(actionSmsViaModem.PhoneNumber, EnumeratedRouteType.ModemPhone);

                var businessAction = AbstractBusinessAction.Create(
                    BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.ModemPhone).Id,
                    actionSmsViaModem.Name,
                    string.Empty,
                    sendingSettings.Recipients,
                    actionSmsViaModem.IsEnabled,
                    isCondemned: false);
                framework.Add(actionSmsViaModem.Id, businessAction);
            }

            foreach (var actionTwin in this.ActionsTwin)
            {
                var twinAddress = new TwinAddress(
                    actionTwin.Address1,
                    actionTwin.Port1,
                    actionTwin.Address2,
                    actionTwin.Port2,
                    actionTwin.Address3,
                    actionTwin.Port3,
                    actionTwin.Sms);

                // Serializing again gives the twin action settings text in the same format that
                // Create read with TwinAddress.Deserialize.
                var sendingSettings = new SendingSettings(TwinAddress.Serialize(twinAddress), EnumeratedRouteType.Twin);

                var businessAction = AbstractBusinessAction.Create(
                    BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Twin).Id,
                    actionTwin.Name,
                    string.Empty,
                    sendingSettings.Recipients,
                    actionTwin.IsEnabled,
                    isCondemned: false);
                framework.Add(actionTwin.Id, businessAction);
            }
        }

        /// <summary>
        /// Runs after AddTimeframes and AddActions. Each category receives its members in this
        /// order: actions, then listed timeframes, then Always if the flag is set.
        /// </summary>
        private void AddCategories(AlarmCategoriesFramework framework)
        {
            foreach (var alarmCategoryDataModel in this.AlarmCategoryList)
            {
                // Each filter is turned back into a single string from each selector's ToXml text
                // via StringHelper.Listing, mirroring the split done in Create.
                var category = new AlarmCategory
                {
                    Name = alarmCategoryDataModel.Name,
                    IsEnabled = alarmCategoryDataModel.IsEnabled,
                    Escalate = alarmCategoryDataModel.Escalate,
                    AlarmFilter = StringHelper.Listing(alarmCategoryDataModel.AlarmFilters.Select(f => f.ToXml()), string.Empty),
                    DeviceFilter = StringHelper.Listing(alarmCategoryDataModel.DeviceFilters.Select(f => f.ToXml()), string.Empty),
                };

                foreach (var actionId in alarmCategoryDataModel.Actions)
                {
                    // framework.Action returns null for an id with no exported action, and that
                    // null is passed to category.Add unchanged.
                    category.Add(framework.Action(actionId));
                }

                foreach (var timeFrameId in alarmCategoryDataModel.TimeFrames)
                {
                    // As with actions, an id that matches no exported timeframe resolves to null
                    // here.
                    category.Add(framework.Timeframe(timeFrameId));
                }

                // The Always timeframe has no export id, so it is restored from this flag using
                // AbstractTimeframe.Always.
                if (alarmCategoryDataModel.ExecuteAlways)
                {
                    category.Add(AbstractTimeframe.Always);
                }

                framework.Add(category);
            }
        }

        /// <summary>
        /// Rebuilds daily, weekly and monthly timeframes and registers each one under its export
        /// id. FromTimeAsTime and ToTimeAsTime supply the time values from the text written by
        /// Create.
        /// </summary>
        private void AddTimeframes(AlarmCategoriesFramework framework)
        {
            foreach (var timeFrameDaily in this.TimeFramesDaily)
            {
                var daily = new DailyTimeframe(
                    timeFrameDaily.Name, 
                    timeFrameDaily.FromTimeAsTime, 
                    timeFrameDaily.ToTimeAsTime, 
                    timeFrameDaily.IsEnabled);

                framework.Add(timeFrameDaily.Id, daily);
            }

            foreach (var timeFrameWeekly in this.TimeFramesWeekly)
            {
                // The constructor's argument order differs from the XML fields: days come before
                // times, and IsContinuous comes before IsEnabled.
                var weekly = new WeeklyTimeframe(
                    timeFrameWeekly.Name,
                    timeFrameWeekly.FromDay,
                    timeFrameWeekly.ToDay,
                    timeFrameWeekly.FromTimeAsTime,
                    timeFrameWeekly.ToTimeAsTime,
                    timeFrameWeekly.IsContinuous,
                    timeFrameWeekly.IsEnabled);

                framework.Add(timeFrameWeekly.Id, weekly);
            }

            foreach (var timeFrameMonthly in this.TimeFramesMonthly)
            {
                var monthly = new MonthlyTimeframe(
                    timeFrameMonthly.Name,
                    timeFrameMonthly.FromDay,
                    timeFrameMonthly.ToDay,
                    timeFrameMonthly.FromTimeAsTime,
                    timeFrameMonthly.ToTimeAsTime,
                    timeFrameMonthly.IsContinuous,
                    timeFrameMonthly.IsEnabled);

                framework.Add(timeFrameMonthly.Id, monthly);
            }
        }
    }
}
