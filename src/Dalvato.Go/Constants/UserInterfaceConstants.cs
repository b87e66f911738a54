/*
 * Shared strings and numbers for the user interface: separators, resource paths, colours,
 * placeholder texts for values that cannot be shown, units and refresh times. All are const
 * fields, so each caller gets its own copy of the value at build time, and a change here takes a
 * rebuild of every caller. Several placeholders share one text, so a value shown on screen cannot
 * by itself tell which case produced it.
 */
namespace Dalvato.Go.Constants
{
    public static class UserInterfaceConstants
    {
        public const string BROWSER_TITLE_SEPARATOR = " - ";
        public const string MESSAGE_SEPARATOR = " - ";
        public const string LABEL_SEPARATOR = "#";
        public const string DEFAULT_CSV_SEPARATOR = ";";
        public const string UNDERSCORE = "_";
        /// <summary>
        /// An HTML entity, so it shows as a space only when written into markup without escaping.
        /// </summary>
        public const string HTML_SPACE = "&nbsp;";
        public const string TEXT_SLASH = "/";
        public const string TEXT_COLON = ":";
        public const string TEXT_DOT = ".";
        public const string TEXT_MENU_SEPARATOR = ">>";
        public const string TEXT_EQUAL = "=";
        public const string MANDATORY_FIELD = "*";
        /// <summary>
        /// Backslash-separated for file-system use, unlike the slash-separated MANUALS_WEB_PATH.
        /// </summary>
        public const string MANUALS_WINDOWS_PATH = "Manual\\TelevisNetUserManual_";
        public const string MANUALS_WEB_PATH = "/Manual/TelevisNetUserManual_";
        public const string PDF_FORMAT = ".pdf";
        public const string REPORTS_PATH = "/Reports/";
        public const string TEMPLATES_PATH = "/Templates/";
        public const string DATASHEET_PATH = "DataSheet\\";
        public const string DATASHEET_ABS_PATH = "/DataSheet/";
        public const string DATASHEET_INI = "DataSheet.ini";
        public const string DATASHEET_SECTION_NAME = "general";
        public const string DATASHEET_SEPARATOR = "_";
        /// <summary>
        /// Counts of days held as short numbers, not as TimeSpan values.
        /// </summary>
        public const short COOKIES_EXPIRES_14_DAYS = 14;
        public const short COOKIES_EXPIRES_1_YEAR = 365;
        public const string COOKIE_CULTURE_CODE_KEY = "culture-code";
        public const string BACKCOLOR = "#DDDDDD";
        public const string BACKCOLOR_CURRENT_SELECTION = "#FFFFBB";
        public const string BACKCOLOR_RED = "#FF0000";
        public const string BACKCOLOR_YELLOW = "#FFFF80";
        public const string BACKCOLOR_GREEN = "#C0FFC0";
        public const string BACKCOLOR_VIOLET = "#FFC0FF";
        public const string BACKCOLOR_CYAN = "#C0FFFF";
        public const string BACKCOLOR_PARAMETER_TEXTBOX = "#00C0C0";
        public const string FORECOLOR_PARAMETER_TEXTBOX = "#FFFF80";
        public const string ALL_VALUE = "ALL_VALUE";
        public const string UNEXPECTED_VALUE = "!!!";
        public const string NOT_COMPUTABLE_VALUE = "???";
        public const string ERROR_VALUE = "---";
        public const string ValueUnableToEvaluateIfErroneous = "(*)";
        public const string ValueNotAvailable = "N/A";
        public const string ValueNotInitialized = "...";
        /// <summary>
        /// ERROR_VALUE, ValueNoLink and ValueOffline all read ---, so these states look the same on
        /// screen.
        /// </summary>
        public const string ValueNoLink = "---";
        public const string ValueOffline = "---";
        public const string ValueError = "* *";
        /// <summary>
        /// NOT_COMPUTABLE_VALUE, ValueWeirdOrUnknown and ValueDeviceChanged all read ???, so they
        /// cannot be told apart once shown.
        /// </summary>
        public const string ValueWeirdOrUnknown = "???";
        public const string ValueDeviceChanged = "???";
        public const string ValueMaintenance = "///";
        /// <summary>
        /// These external markers use Unicode superscript letters, so the output encoding must
        /// carry them, as UTF-8 does.
        /// </summary>
        public const string ValueExternalNotAvailable = "ᴺᴬ";
        public const string ValueExternalNotInitialized = "ᴺᴵ";
        public const string ValueExternalOk = "ᴼᴷ";
        public const string ValueExternalNoLink = "ᴺᴸ";
        public const string ValueExternalMaintenance = "ᴹᴺ";
        public const string UM_X10 = "x10";
        public const string UM_CELSIUS = "°C";
        public const string UM_FAHRENHEIT = "°F";
        public const string UM_REAMUR = "°R";
        public const string UM_BAR = "Bar";
        public const string UM_PASCAL = "Pa";
        public const string UM_VOLT = "V";
        public const string UM_AMPERE = "A";
        public const string UM_HERTZ = "Hz";
        public const string UM_PERCENTAGE = "%";
        /// <summary>
        /// Empty, so a generic number is shown with no unit text.
        /// </summary>
        public const string UM_GENERIC_NUMBER = "";
        public const string UM_SECONDS = "s";
        public const string UM_MINUTES = "m";
        public const string UM_HOURS = "h";
        public const string UM_NOT_AVAILABLE = "NA";
        public const string UM_RH = "Rh";
        public const string UM_PSI = "Psi";
        public const string UM_STRING = "string";
        /// <summary>
        /// Refresh and timeout times are held as strings, so a caller needing a number must parse
        /// them; their unit is not stated here.
        /// </summary>
        public const string STATUS_BAR_REFRESH_TIME = "60";
        public const string REAL_TIME_TABLE_REFRESH_TIME = "120";
        public const string REAL_TIME_CHART_REFRESH_TIME = "120";
        public const string GLOBAL_COMMANDS_TIMEOUT_TIME = "180";
        public const string NETWORKS_DISCOVER_REFRESH_TIME = "10";
        public const string REAL_TIME_ALLARMS_REFRESH_TIME = "120";
        public const int POLI_FACTOR = 1024;
        public const string UNKNOWN_DEVICE_MARKER = "**********";
        public const int LAYOUT_ID_OFFSET = 10000;
        public const string RVD_STANDARD_FOLDER = "RESOURCES";
        public const string RVD_STANDARD_INI = "99999999.ini";
    }
}
