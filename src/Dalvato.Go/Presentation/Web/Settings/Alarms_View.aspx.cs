/*
 * Builds a read-only HTML summary table of alarm categories for the settings area. Page_Load
 * fetches the category DTOs from the "settings-alarms" endpoint, publishes an offline-mode flag
 * for client script, sets the list heading, and then renders the table. Rendering first maps each
 * DTO into the nested view classes below, and then turns each category into one table row. Static
 * helpers build the level, escalate, action and time-frame cells from those view objects. The
 * finished markup goes into Literal1 as a single string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Backend.Shared.Dto.Business.Actions;
using Dalvato.Go.Backend.Shared.Dto.Business.Alarms;
using Dalvato.Go.Backend.Shared.Dto;
using Newtonsoft.Json;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using static System.SanitizationHelper;

namespace Dalvato.Go.Presentation.Web.Settings
{
    public partial class Alarms_View : WebPage
    {
        /// <summary>
        /// Flattened copy of one AlarmCategoryDto. Actions and TimeFrames are get-only lists that
        /// start empty and are filled by GetAlarmCategoryForView through Add, so a category with no
        /// actions or time frames renders empty cells.
        /// </summary>
        public class AlarmCategoryForView
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int LevelNumeric { get; set; }
            public bool IsActive { get; set; }
            public bool AppliesToAllDevices { get; set; }
            public bool AppliesToAllAlarms { get; set; }
            public bool Escalate { get; set; }
            public bool IsAlarmLevelPlant { get; set; }
            public List<AlarmActionForView> Actions { get; } = new List<AlarmActionForView>();
            public List<AlarmTimeFrameForView> TimeFrames { get; } = new List<AlarmTimeFrameForView>();
        }

        /// <summary>
        /// ActionType is the key used to look up this action's icon in ActionTypeEnabled or
        /// ActionTypeDisabled.
        /// </summary>
        public class AlarmActionForView
        {
            public EnumeratedActionType ActionType { get; set; }
            public bool IsEnabled { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// IsTimeFrameOfTypeAlways decides whether GetTimeFrames appends the description in
        /// parentheses after the name.
        /// </summary>
        public class AlarmTimeFrameForView
        {
            public string TimeFrameName { get; set; }
            public string TimeFrameDescription { get; set; }
            public bool IsEnabled { get; set; }
            public bool IsTimeFrameOfTypeAlways { get; set; }
        }

        #region Constants
        /// <summary>
        /// Absolute icon paths used by GetLevelIcons and GetEscalateIcon, emitted into img src
        /// attributes unchanged.
        /// </summary>
        private const string AllAlarmIcon = "/media/img/Entities/Items/CatLevelAlaAll.gif";
        private const string AllDeviceIcon = "/media/img/Entities/Items/CatLevelDevAll.gif";
        private const string EscalateIcon = "/media/img/Entities/Items/Escalate.gif";
        private const string FilterAlarmIcon = "/media/img/Entities/Items/CatLevelAlaFilter.gif";
        private const string FilterDeviceIcon = "/media/img/Entities/Items/CatLevelDevFilter.gif";
        private const string NoEscalateIcon = "/media/img/Entities/Items/NoEscalate.gif";
        /// <summary>
        /// Icon file names for disabled actions, appended by GetActions to the
        /// "/media/img/Entities/Items/" folder. It has the same six keys as ActionTypeEnabled, and
        /// an action type missing from both makes the indexer throw KeyNotFoundException, which
        /// aborts rendering of the whole page.
        /// </summary>
        private static readonly Dictionary<EnumeratedActionType, string> ActionTypeDisabled = new Dictionary<EnumeratedActionType, string>()
        {
            {EnumeratedActionType.Command, "DeviceCommandDisabled.gif"},
            {EnumeratedActionType.SmsViaModem, "RecipientRouteSmsDisabled.gif"},
            {EnumeratedActionType.Email, "RecipientRouteEmailDisabled.gif"},
            {EnumeratedActionType.Twin, "RecipientRouteTwinDisabled.gif"},
            {EnumeratedActionType.Relay, "RelaysDisabled.gif"},
            {EnumeratedActionType.PhoneCall, "RecipientRoutePhoneDisabled.gif"}
        };
        /// <summary>
        /// Enabled counterpart of ActionTypeDisabled, chosen when the action's IsEnabled is true.
        /// </summary>
        private static readonly Dictionary<EnumeratedActionType, string> ActionTypeEnabled = new Dictionary<EnumeratedActionType, string>()
        {
            {EnumeratedActionType.Command, "DeviceCommand.gif"},
            {EnumeratedActionType.SmsViaModem, "RecipientRouteSms.gif"},
            {EnumeratedActionType.Email, "RecipientRouteEmail.gif"},
            {EnumeratedActionType.Twin, "RecipientRouteTwin.gif"},
            {EnumeratedActionType.Relay, "Relays.gif"},
            {EnumeratedActionType.PhoneCall, "RecipientRoutePhone.gif"}
        };
        #endregion

        public override string RouteId
        {
            get
            {
                return "alarms-settings";
            }
        }

        protected override int BusinessFunctionId
        {
            get
            {
                return 0;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // The call returns a wrapper whose Data holds the Dto, and Result is the category
            // list. If Result is null, the foreach in GetAlarmCategoryForView throws
            // NullReferenceException.
            Dto<List<AlarmCategoryDto>> response = Get<Dto<List<AlarmCategoryDto>>>("settings-alarms").Data;
            List<AlarmCategoryDto> alarmCategoryList = response.Result;

            SetJsStartupData();
            SetLabels();
            RenderPage(alarmCategoryList);
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
            listTitle.InnerText = Translate(DictionaryConstants.ALARM_CATEGORIES);
        }

        protected override void SetTitle()
        {
            PageTitle1.AddLevel(Translate(DictionaryConstants.SETTINGS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.ALARMS));
            PageTitle1.AddLevel(Translate(DictionaryConstants.VIEW_SUMMARY));
        }

        /// <summary>
        /// Concatenates, for each action, an icon, its sanitized name in a span and a line break,
        /// and returns an empty string for a category with no actions. For example, an enabled
        /// Email action named Ops yields RecipientRouteEmail.gif and a plain span. When the action
        /// is disabled it yields RecipientRouteEmailDisabled.gif and a span with class grayed.
        /// </summary>
        private static string GetActions(AlarmCategoryForView category)
        {
            string actionHtmlImages = "";
            foreach (AlarmActionForView action in category.Actions)
            {
                bool isDisabled = !action.IsEnabled;

                var actionTypeByIsEnabled = isDisabled ? ActionTypeDisabled : ActionTypeEnabled;
                EnumeratedActionType actionTypeEnum = action.ActionType;
                // The icon path comes only from the constant dictionaries, so only the action name
                // is passed through Sanitize.
                string iconUrl = "/media/img/Entities/Items/" + actionTypeByIsEnabled[actionTypeEnum];

                string spanClass = isDisabled ? "class=\"grayed\"" : "";
                actionHtmlImages += $"<img src='{iconUrl}' style='margin-right:5px'></img>\r\n<span {spanClass}>{Sanitize(action.Name)}</span>\r\n<br/>";
            }
            return actionHtmlImages;
        }

        private static string GetEscalateIcon(AlarmCategoryForView category)
        {
            //the plant case has no icon
            if (category.IsAlarmLevelPlant)
            {
                return "";
            }
            // A non-plant category always gets exactly one of the two escalate icons.
            string escalateIcon = category.Escalate ? EscalateIcon : NoEscalateIcon;
            return "<img src='" + escalateIcon + "' style='margin-right:5px'></img>";
        }
        /// <summary>
        /// Produces the level number followed by a device-scope icon and an alarm-scope icon. For
        /// example, LevelNumeric 3 applied to all devices but to filtered alarms gives "3", then
        /// CatLevelDevAll.gif, then CatLevelAlaFilter.gif.
        /// </summary>
        private static string GetLevelIcons(AlarmCategoryForView category)
        {
            string deviceIcon = category.AppliesToAllDevices ? AllDeviceIcon : FilterDeviceIcon;

            string alarmIcon = category.AppliesToAllAlarms ? AllAlarmIcon : FilterAlarmIcon;

            return $"{category.LevelNumeric}<img src='{deviceIcon}' style='margin-left:5px'></img><img src='{alarmIcon}' style='margin-left:5px'></img>";
        }

        /// <summary>
        /// One span per time frame, each followed by a line break. For example, a disabled
        /// non-always frame named Nights with description Mon-Fri renders as a grayed span reading
        /// "Nights (Mon-Fri)". An always-type frame shows only its name. Both the name and the
        /// description are sanitized.
        /// </summary>
        private static string GetTimeFrames(AlarmCategoryForView category)
        {
            string timeFrameHtmlSpans = "";
            foreach (AlarmTimeFrameForView timeFrame in category.TimeFrames)
            {
                string spanClass = !timeFrame.IsEnabled ? "class=\"grayed\"" : "";
                string description = !timeFrame.IsTimeFrameOfTypeAlways ? $" ({Sanitize(timeFrame.TimeFrameDescription)})" : "";

                timeFrameHtmlSpans += $"<span {spanClass}>{Sanitize(timeFrame.TimeFrameName)}{description}</span>\r\n<br/>";
            }
            return timeFrameHtmlSpans;
        }

        /// <summary>
        /// Copies each DTO and its child actions and time frames into view objects, keeping the
        /// input order. The numeric ActionType is cast to EnumeratedActionType without checking, so
        /// a value with no named member only fails later at the icon lookup in GetActions.
        /// </summary>
        private List<AlarmCategoryForView> GetAlarmCategoryForView(List<AlarmCategoryDto> categoryList)
        {
            List<AlarmCategoryForView> alarmCategoryList = new List<AlarmCategoryForView>();
            foreach (AlarmCategoryDto category in categoryList)
            {
                AlarmCategoryForView alarmCategoryForView = new AlarmCategoryForView()
                {
                    Id = category.Id,
                    Name = category.Name,
                    Escalate = category.Escalate,
                    IsActive = category.IsActive,
                    LevelNumeric = category.LevelNumeric,
                    AppliesToAllDevices = category.AppliesToAllDevices,
                    AppliesToAllAlarms = category.AppliesToAllAlarms,
                    IsAlarmLevelPlant = category.IsAlarmLevelPlant
                };
                // Adding the category before its children are filled is fine, because the list
                // holds a reference to the same object that the loops below populate.
                alarmCategoryList.Add(alarmCategoryForView);

                foreach (SendingActionDto action in category.Actions)
                {
                    AlarmActionForView alarmActionForView = new Alarms_View.AlarmActionForView()
                    {
                        Name = action.Name,
                        ActionType = (EnumeratedActionType)action.ActionType,
                        IsEnabled = action.IsEnabled
                    };
                    alarmCategoryForView.Actions.Add(alarmActionForView);
                }
                foreach (AlarmTimeFrameDto timeFrame in category.TimeFrames)
                {
                    AlarmTimeFrameForView alarmTimeFrameForView = new AlarmTimeFrameForView()
                    {
                        IsEnabled = timeFrame.IsEnabled,
                        IsTimeFrameOfTypeAlways = timeFrame.IsTimeFrameOfTypeAlways,
                        TimeFrameDescription = timeFrame.OverviewShortDescription,
                        TimeFrameName = timeFrame.Name
                    };
                    alarmCategoryForView.TimeFrames.Add(alarmTimeFrameForView);
                }
            }

            return alarmCategoryList;
        }

        /// <summary>
        /// Writes the table header with translated column titles, then one row per category
        /// carrying its Id in data-id, and then the closing tags.
        /// </summary>
        private void RenderPage(List<AlarmCategoryDto> alarmCategoryList)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($@"<table width=""100%"" class=""groupslist"">
   <thead>
  	    <tr>
  	        <th style=""width:60px"" scope=""col"">{Translate(DictionaryConstants.LEVEL)}</th>
           <th style=""width:40px"" scope=""col"">{Translate(DictionaryConstants.ESCALATE)}</th>
           <th scope=""col"">{Translate(DictionaryConstants.NAME)}</th>
           <th scope=""col"">{Translate(DictionaryConstants.ACTIONS)}</th>
           <th scope=""col"">{Translate(DictionaryConstants.TIME_INTERVALS)}</th>
       </tr>
   </thead>
   <tbody>");

            List<AlarmCategoryForView> alarmCategoryForViewList = GetAlarmCategoryForView(alarmCategoryList);
            foreach (AlarmCategoryForView category in alarmCategoryForViewList)
            {
                // An inactive category is shown by putting class "disabled" on its bold name only.
                // The rest of the row is rendered the same as for an active category.
                string htmlClassArgument = !category.IsActive ? " class=\"disabled\"" : string.Empty;
                sb.Append($@"<tr class='calendarTipped' data-id='{category.Id}'>
  <td>{GetLevelIcons(category)}</td>
  <td>{GetEscalateIcon(category)}</td>
  <td><strong {htmlClassArgument}>{Sanitize(category.Name)}</strong></td>
  <td>{GetActions(category)}</td>
  <td>{GetTimeFrames(category)}</td>
</tr>");
            }
            sb.Append(@"    </tbody>
</table>");

            // The entire table is assigned as one string, so anything appended to sb after this
            // line would not appear.
            Literal1.Text = sb.ToString();
        }

        /// <summary>
        /// Passes an anonymous object with a single Offline flag, taken from the session, to
        /// LiteralJsStartupData under the name "startUpData" for client-side script.
        /// </summary>
        private void SetJsStartupData()
        {
            var startupData = new
            {
                Offline = SessionHelper.IsInOfflineNetworkMode
            };

            LiteralJsStartupData.SetStartUpData(startupData, "startUpData");
        }
    }
}
