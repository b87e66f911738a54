/*
 * Builds the read-only summary page of alarm categories, showing each category's level,
 * escalation, name, actions and time intervals as one HTML table row. GetAlarmCategoryForView
 * gathers the data into the nested view types. Online, it reads the live supervisor. In offline
 * network mode, it reads the offline site held in the session and matches its names against the
 * global action and time frame lists. RenderPage turns that list into markup in the _html buffer
 * and hands the finished string to Literal1. Page_Load drives the order: startup data for scripts,
 * a fresh buffer, labels, then rendering.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public class Alarms_View : WebPage
    {
        #region Fields

        /// <summary>
        /// Markup buffer for the alarm table, recreated on every page load.
        /// </summary>
        private StringBuilder _html;

        protected Content Script1;
        protected Content ContentCSS;
        protected Content Content3;
        protected LiteralPageJsonStartupData LiteralJsStartupData;
        protected HtmlGenericControl listTitle;
        protected Literal Literal1;
        protected Content Content4;
        protected SubtabMenuSettingsAlarms SubtabMenuSettingsAlarms1;
        protected Content Content5;
        protected PageTitle PageTitle1;

        /// <summary>
        /// Icon paths for the level column: the all-variant is shown when the category applies to
        /// every device or alarm, the filter variant otherwise; the escalate pair serves the
        /// escalation column.
        /// </summary>
        private readonly string _allAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaAll.gif";
        private readonly string _allDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevAll.gif";
        private readonly string _escalateIcon = "/media/img/Entities/Items/" + "Escalate.gif";
        private readonly string _filterAlarmIcon = "/media/img/Entities/Items/" + "CatLevelAlaFilter.gif";
        private readonly string _filterDeviceIcon = "/media/img/Entities/Items/" + "CatLevelDevFilter.gif";
        private readonly string _noEscalateIcon = "/media/img/Entities/Items/" + "NoEscalate.gif";

        /// <summary>
        /// Icon file names for actions whose IsEnabled is false, relative to the items folder that
        /// RenderPage prefixes; only these six action types are mapped, so any other type makes the
        /// lookup in RenderPage throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<EnumeratedActionType, string> ActionTypeDisabled = new Dictionary
            <EnumeratedActionType, string>
        {
            {EnumeratedActionType.Command, "DeviceCommandDisabled.gif"},
            {EnumeratedActionType.SmsViaModem, "RecipientRouteSmsDisabled.gif"},
            {EnumeratedActionType.Email, "RecipientRouteEmailDisabled.gif"},
            {EnumeratedActionType.Twin, "RecipientRouteTwinDisabled.gif"},
            {EnumeratedActionType.Relay, "RelaysDisabled.gif"},
            {EnumeratedActionType.PhoneCall, "RecipientRoutePhoneDisabled.gif"},
        };

        /// <summary>
        /// Icon file names for enabled actions, keyed by the same six action types as
        /// ActionTypeDisabled.
        /// </summary>
        private static readonly Dictionary<EnumeratedActionType, string> ActionTypeEnabled = new Dictionary
            <EnumeratedActionType, string>
        {
            {EnumeratedActionType.Command, "DeviceCommand.gif"},
            {EnumeratedActionType.SmsViaModem, "RecipientRouteSms.gif"},
            {EnumeratedActionType.Email, "RecipientRouteEmail.gif"},
            {EnumeratedActionType.Twin, "RecipientRouteTwin.gif"},
            {EnumeratedActionType.Relay, "Relays.gif"},
            {EnumeratedActionType.PhoneCall, "RecipientRoutePhone.gif"},
        };

        #endregion

        #region Properties
        protected override int BusinessFunctionId
        {
            get { return 0; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns one view entry per category with its actions and time frames already resolved,
        /// so RenderPage never touches business objects; the source depends on whether the session
        /// is in offline network mode.
        /// </summary>
        private List<AlarmCategoryForView> GetAlarmCategoryForView()
        {
            var alarmCategories = new List<AlarmCategoryForView>();
            if (!base.SessionHelper.IsInOfflineNetworkMode)
            {
                // Online mode: categories come in the supervisor's sorted order and carry their
                // own actions and time frames directly.
                var alarmsCategories = TheSupervisor.Instance.AlarmCategories.Sorted;

                foreach (var alarmCategory in alarmsCategories)
                {
                    // IsAlarmLevelPlant is set true when the level is anything except Plant;
                    // RenderPage shows the escalation icon only in that case.
                    var catA = new AlarmCategoryForView
                    {
                        Id = alarmCategory.PersistenceState.Id,
                        Name = alarmCategory.Name,
                        Escalate = alarmCategory.Escalate,
                        IsActive = alarmCategory.IsActive,
                        LevelNumeric = alarmCategory.LevelNumeric,
                        AppliesToAllDevices = alarmCategory.AppliesToAllDevices,
                        AppliesToAllAlarms = alarmCategory.AppliesToAllAlarms,
                        IsAlarmLevelPlant = alarmCategory.Level != Go.Business.Alarms.AlarmLevel.Plant
                    };
                    alarmCategories.Add(catA);
                    foreach (var action in alarmCategory.Actions)
                    {
                        var actionA = new AlarmActionForView
                        {
                            Name = action.Name,
                            ActionType = action.Type.ActionType,
                            IsEnabled = action.IsEnabled
                        };

                        catA.Actions.Add(actionA);
                    }

                    foreach (var timeFrame in alarmCategory.Timeframes)
                    {
                        var timeFrameA = new AlarmTimeFrameForView
                        {
                            IsEnabled = timeFrame.IsEnabled,
                            IsTimeFrameOfTypeAlways = timeFrame.Type == TimeframeType.Always,
                            TimeFrameDescription = Translation.TimeframeDescription(CultureInfo, timeFrame, true),
                            TimeFrameName = Translation.TimeframeName(CultureInfo, timeFrame)
                        };
                        catA.TimeFrames.Add(timeFrameA);
                    }
                }
            }
            else
            {
                // Offline mode: categories come from the offline site stored in the session and
                // hold only names of actions and time frames, which are resolved against the
                // global lists below.
                OfflineSite offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                var alarmsCategories = offlineSite.AlarmCategories;
                var timeFrames = TheSupervisor.Instance.Timeframes;
                var actions = ActionProvider.Actions;

                foreach (var alarmCategory in alarmsCategories)
                {
                    // Here IsAlarmLevelPlant is true when LevelNumeric is not 1, the code treating
                    // 1 as the plant level, matching the online branch.
                    var catA = new AlarmCategoryForView
                    {
                        Id = alarmCategory.OfflineAlarmCategoryId,
                        Name = alarmCategory.Name,
                        Escalate = alarmCategory.Escalate,
                        IsActive = alarmCategory.IsEnabled,
                        LevelNumeric = alarmCategory.LevelNumeric,
                        AppliesToAllDevices = alarmCategory.AppliesToAllDevices,
                        AppliesToAllAlarms = alarmCategory.AppliesToAllAlarms,
                        IsAlarmLevelPlant = alarmCategory.LevelNumeric != 1 /* 1 is plant */
                    };
                    alarmCategories.Add(catA);

                    // Looping over the global action list keeps that list's order, not the
                    // category's. An action is kept when any stored name matches it ignoring case,
                    // with null names on either side counting as empty. IsEnabled is not set here,
                    // so it stays false and RenderPage draws these actions with the disabled icon
                    // and grayed text.
                    foreach (var action in actions)
                    {
                        var dbRecordActionName = alarmCategory.OfflineActionNameList.FirstOrDefault(x => StringHelper.EqualsInvariant(x ?? "", action.Name ?? ""));
                        if (dbRecordActionName == null) continue;
                        var actionA = new AlarmActionForView
                        {
                            Name = action.Name,
                            ActionType = action.Type.ActionType
                        };

                        catA.Actions.Add(actionA);
                    }

                    // Time frames are resolved the same way against the supervisor's list, but
                    // keep their own IsEnabled state.
                    foreach (var timeFrame in timeFrames)
                    {
                        var dbRecordTimeFrameName = alarmCategory.OfflineTimeframeNameList.FirstOrDefault(x => StringHelper.EqualsInvariant(x ?? "", timeFrame.Name ?? ""));
                        if (dbRecordTimeFrameName == null) continue;
                        var timeFrameA = new AlarmTimeFrameForView
                        {
                            IsEnabled = timeFrame.IsEnabled,
                            IsTimeFrameOfTypeAlways = timeFrame.Type == TimeframeType.Always,
                            TimeFrameDescription = Translation.TimeframeDescription(CultureInfo, timeFrame, true),
                            TimeFrameName = Translation.TimeframeName(CultureInfo, timeFrame)
                        };
                        catA.TimeFrames.Add(timeFrameA);
                    }
                }
            }

            return alarmCategories;
        }

        /// <summary>
        /// Startup data is set first, and the buffer is created before RenderPage appends to it;
        /// SetLabels only fills the list title.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SetJsStartupData();
            _html = new StringBuilder();
            SetLabels();
            RenderPage();
        }

        /// <summary>
        /// Writes the table header with translated, sanitized column titles, then one row per
        /// category, each carrying the category id in a data-id attribute.
        /// </summary>
        private void RenderPage()
        {
            _html.Append(@"<table width=""100%"" class=""groupslist"">
				    <thead>
				        <tr>
                            <th style=""width:60px"" scope=""col"">" +
                         SanitizationHelper.Sanitize(Translate(DictionaryConstants.LEVEL)) + @"</th>
                            <th style=""width:40px"" scope=""col"">" +
                         SanitizationHelper.Sanitize(Translate(DictionaryConstants.ESCALATE)) + @"</th>
                            <th scope=""col"">" +
                         SanitizationHelper.Sanitize(Translate(DictionaryConstants.NAME)) + @"</th>
                            <th scope=""col"">" +
                         SanitizationHelper.Sanitize(Translate(DictionaryConstants.ACTIONS)) + @"</th>
                            <th scope=""col"">" +
                         SanitizationHelper.Sanitize(Translate(DictionaryConstants.TIME_INTERVALS)) + @"</th>
                        </tr>
					</thead>
            <tbody>");

            // Foreach group 
            var alarmsCategories = GetAlarmCategoryForView();
            foreach (var alarmCategory in alarmsCategories)
            {
                _html.Append(String.Format("<tr class='calendarTipped' data-id='{0}'><td>", alarmCategory.Id));
                // Level column: the numeric level followed by a device icon and an alarm icon,
                // each the all-variant when the category applies to everything.
                _html.Append(String.Format("{0}", alarmCategory.LevelNumeric) +
                             "<img src='" + (alarmCategory.AppliesToAllDevices ? _allDeviceIcon : _filterDeviceIcon) +
                             "' style='margin-left:5px'></img>" +
                             "<img src='" + (alarmCategory.AppliesToAllAlarms ? _allAlarmIcon : _filterAlarmIcon) +
                             "' style='margin-left:5px'></img>");
                _html.Append("</td>");

                _html.Append("<td>");
                // The escalation cell stays empty unless IsAlarmLevelPlant is true; then it shows
                // the escalate or no-escalate icon.
                if (alarmCategory.IsAlarmLevelPlant)
                    _html.Append("<img src='" + (alarmCategory.Escalate ? _escalateIcon : _noEscalateIcon) +
                                 "' style='margin-right:5px'></img>");
                _html.Append("</td>");

                // Inactive categories get the disabled class on their name.
                var disabledstr = !alarmCategory.IsActive ? " class=\"disabled\"" : string.Empty;
                _html.Append("<td><strong" + disabledstr + ">" + SanitizationHelper.Sanitize(alarmCategory.Name) +
                             "</strong></td>");


                _html.Append("<td>");
                foreach (var action in alarmCategory.Actions)
                {
                    var actionType = action.ActionType;
                    var actionIsDisabled = !action.IsEnabled;

                    // Each action becomes an icon plus name line; for example, a disabled Email
                    // action gets RecipientRouteEmailDisabled.gif and the grayed class on its
                    // name.
                    var actionTypeStr = actionIsDisabled ? ActionTypeDisabled[actionType] : ActionTypeEnabled[actionType];
                    var actionIsDisabledStr = actionIsDisabled ? " class=\"grayed\"" : string.Empty;

                    _html.Append("<img src='/media/img/Entities/Items/" + actionTypeStr + "' style='margin-right:5px'></img><span" +
                                 actionIsDisabledStr + ">" + SanitizationHelper.Sanitize(action.Name) + "</span>");
                    _html.Append("<br/>");
                }

                _html.Append("</td>");

                // time frames
                _html.Append("<td>");
                foreach (var timeFrame in alarmCategory.TimeFrames)
                {
                    var timeFrameGrayed = !timeFrame.IsEnabled ? " class=\"grayed\"" : string.Empty;
                    // Always-type time frames show only their name; others append the description
                    // in parentheses, as in Name (description). Each piece is sanitized separately
                    // because the assembled string goes into the span as is.
                    var timeRecordTimeFrameName = timeFrame.IsTimeFrameOfTypeAlways ? SanitizationHelper.Sanitize(timeFrame.TimeFrameName) : SanitizationHelper.Sanitize(timeFrame.TimeFrameName) + " (" + SanitizationHelper.Sanitize(timeFrame.TimeFrameDescription) + ")";
                    _html.Append("<span" + timeFrameGrayed + ">" + timeRecordTimeFrameName + "</span>");
                    _html.Append("<br/>");
                }
                _html.Append("</td>");
                _html.Append("</tr>");
            }

            _html.Append("</tbody></table>");

            // The finished markup is assigned as unsanitized text, so escaping must already have
            // happened on each data value above; ids and levels are integers.
            Literal1.TextUnsanitized = _html.ToString();

        }

        protected override void SetImages()
        {
            // do nothing.. no static image on the aspx page
        }

        private void SetJsStartupData()
        {
            // Passes the offline flag to the page's startup data under the name startUpData.
            var settings = new {isInOfflineMode = SessionHelper.IsInOfflineNetworkMode};
            LiteralJsStartupData.SetStartUpData(settings, "startUpData");
        }

        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(DictionaryConstants.ALARM_CATEGORIES);
        }

        protected override void SetTitle()
        {
            // Page title built from three translated levels, added in this order.
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));

        }

        #endregion


        #region Nested types

        /// <summary>
        /// Flat view model filled by either data source; RenderPage reads only these values.
        /// </summary>
        public class AlarmCategoryForView
        {
            #region Properties

            public List<AlarmActionForView> Actions { get; set; }

            public bool AppliesToAllAlarms { get; set; }

            public bool AppliesToAllDevices { get; set; }

            public bool Escalate { get; set; }

            public int Id { get; set; }

            public bool IsActive { get; set; }

            public bool IsAlarmLevelPlant { get; set; }

            public int LevelNumeric { get; set; }

            public string Name { get; set; }

            public List<AlarmTimeFrameForView> TimeFrames { get; set; }


            #endregion

            #region Constructors

            /// <summary>
            /// Lists start empty so GetAlarmCategoryForView can add to them right away and
            /// RenderPage can loop over categories with no actions or time frames.
            /// </summary>
            public AlarmCategoryForView()
            {
                Actions = new List<AlarmActionForView>();
                TimeFrames = new List<AlarmTimeFrameForView>();
            }

            #endregion
        }

        /// <summary>
        /// One action line in a category row; ActionType selects the icon and IsEnabled the enabled
        /// or disabled variant.
        /// </summary>
        public class AlarmActionForView
        {
            #region Properties

            public EnumeratedActionType ActionType { get; set; }

            public bool IsEnabled { get; set; }

            public string Name { get; set; }

            #endregion
        }

        /// <summary>
        /// One time frame line; TimeFrameDescription is shown only when IsTimeFrameOfTypeAlways is
        /// false.
        /// </summary>
        public class AlarmTimeFrameForView
        {
            #region Properties

            public bool IsEnabled { get; set; }

            public bool IsTimeFrameOfTypeAlways { get; set; }

            public string TimeFrameDescription { get; set; }

            public string TimeFrameName { get; set; }
            
            #endregion
            
        }
        #endregion

    }
}
