/*
 * Groups string constants into nested classes, one per set of stored settings. Each nested class
 * pairs a static Name for the whole set with const keys for its entries. Nothing here runs logic,
 * so editing a value changes the key itself, not just a label.
 */
namespace Dalvato.Go.Presentation.Web.Constants
{
    public class CookieConstants
    {
        /// <summary>
        /// Matches the text bool.ToString() gives for true, so a flag stored as text can be
        /// compared against it.
        /// </summary>
        public const string TRUE = "True";

        public class AlarmHistroySettings
        {
            public const string CUSTOM_INTERVAL = "customInterval";
            public const string FIRST_INTERVAL = "lstInterval";
            public const string QUICK_SELECTION = "quickSelection";

            public static string Name { get { return "AHSettings"; } }        
        }

        public class AlarmStatus
        {
            public const string SHOW_ACTIVE_ALARMS = "FltActAlarm";
            public const string SHOW_CONFIRMED_ALARMS = "FltAckAlarm";
            public const string SHOW_ENDING_ALARMS = "FltEndAlarm";
            /// <summary>
            /// Has the same value as RealTimeDataSettings.FILTER_SHOW_RESOURCES; the two keys
            /// differ only through the Name of the class that holds them.
            /// </summary>
            public const string SHOW_RESOURCES = "FltShowRes";
            public const string TIMESPAN_MINUTES = "iFltTimeSpan";
            public static string Name { get { return "AlarmStatus"; } }        
        }

        public class RealTimeDataSettings
        {
            public const string FILTER_ANALOG_INPUTS = "FltAnalog";
            public const string FILTER_DIGITAL_INPUTS = "FltDigital";
            public const string FILTER_SELECTION = "FltSelection";
            public const string FILTER_SHOW_RESOURCES = "FltShowRes";
            public const string FILTER_STATES = "FltStates";
            public const string NUMBER_OF_GRIDS = "lstNumGrid";
            public static string Name { get { return "HDTSettings"; } }
        }

        public class WebAccess
        {
            public const string CULTURE = "Culture";
            public const string LANGUAGE_ID = "LangId";
            public const string USER_NAME = "UserName";

            public static string Name { get { return "WebAccess"; } }
        }
    }
}
