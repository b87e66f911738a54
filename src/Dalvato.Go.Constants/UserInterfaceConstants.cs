using System;

namespace Dalvato.Go.Constants
{
    /// <summary>
    /// User Interface relevant constants, not related to any particular user interface
    /// </summary>
    public static class UserInterfaceConstants
    {
        // ***************************  Generic UI Content  ***************************

        public const string BROWSER_TITLE_SEPARATOR = " - ";
        /// <summary>
        /// Holds the same text as BROWSER_TITLE_SEPARATOR but is a separate constant, so either can
        /// change on its own.
        /// </summary>
        public const string MESSAGE_SEPARATOR = " - ";
        public const string LABEL_SEPARATOR = "#";
        // "Feature: not programmable by the user. The CSV file is separated, by default, with semicolon (;), this property allows you to specify the separator desired."
        public const string DEFAULT_CSV_SEPARATOR = ";";

        // ***************************  Generic Punctuation Characters  ***************************

        public const string UNDERSCORE = "_";
        /// <summary>
        /// An HTML entity, meaningful only in markup; in plain text it shows as literal characters.
        /// </summary>
        public const string HTML_SPACE = "&nbsp;";
        public const string TEXT_SLASH = "/";
        public const string TEXT_COLON = ":";
        public const string TEXT_DOT = ".";
        public const string TEXT_MENU_SEPARATOR = ">>";
        public const string TEXT_EQUAL = "=";

        // ***************************  Specific UI Content  ***************************
        // User Interface generic STRING values

        // for mandatory fields
        public const String MANDATORY_FIELD = "*";

        // ***************************  Manuals  ***************************

        public const string MANUALS_WINDOWS_PATH = @"Manual\TelevisNetUserManual_"; // used on Windows
        /// <summary>
        /// Uses forward slashes for URLs, while the Windows path above uses a backslash. Both are
        /// prefixes that need the language suffix and PDF_FORMAT appended.
        /// </summary>
        public const string MANUALS_WEB_PATH = "/Manual/TelevisNetUserManual_"; // used on Web
        public const string PDF_FORMAT = ".pdf";

        // ************************************************
        // TEMPLATES & REPORTS PATHS
        // ************************************************
        public const string REPORTS_PATH = "/Reports/";
        /// <summary>
        /// Both paths have leading and trailing slashes, so a file name is appended directly.
        /// </summary>
        public const string TEMPLATES_PATH = "/Templates/";

        // ************************************************
        // DATASHEETS CONSTANTS
        // ************************************************
        public const string DATASHEET_PATH = @"DataSheet\";
        /// <summary>
        /// The relative form uses a backslash for file-system paths and the absolute form uses
        /// slashes for web paths.
        /// </summary>
        public const string DATASHEET_ABS_PATH = @"/DataSheet/";
        public const string DATASHEET_INI = @"DataSheet.ini";
        public const string DATASHEET_SECTION_NAME = @"general";
        public const string DATASHEET_SEPARATOR = @"_";

        // ***************************  Cookies & Session  ***************************

        public const Int16 COOKIES_EXPIRES_14_DAYS = 14;
        /// <summary>
        /// Values are day counts, Int16, for cookie expiry.
        /// </summary>
        public const Int16 COOKIES_EXPIRES_1_YEAR = 365;

        public const string COOKIE_CULTURE_CODE_KEY = "culture-code";

        /// <summary>
        /// HTML hex colour strings in #RRGGBB form.
        /// </summary>
        public const string BACKCOLOR = "#DDDDDD";
        public const string BACKCOLOR_CURRENT_SELECTION = "#FFFFBB";

        // ***************************  Parameters  ***************************
        public const string BACKCOLOR_RED = "#FF0000";
        public const string BACKCOLOR_YELLOW = "#FFFF80";
        public const string BACKCOLOR_GREEN = "#C0FFC0";
        public const string BACKCOLOR_VIOLET = "#FFC0FF";
        public const string BACKCOLOR_CYAN = "#C0FFFF";
        public const string BACKCOLOR_PARAMETER_TEXTBOX = "#00C0C0";
        public const string FORECOLOR_PARAMETER_TEXTBOX = "#FFFF80";

        // Resource NOT available value in Configuration
        public const string ALL_VALUE = "ALL_VALUE";

        // ***************************  Network Resources  ***************************

        public const String UNEXPECTED_VALUE = "!!!"; // [UNEXPECTED] --> was "**"
        /// <summary>
        /// NOT_COMPUTABLE_VALUE has the same text as ValueWeirdOrUnknown and ValueDeviceChanged, so
        /// the displayed text alone cannot tell these states apart.
        /// </summary>
        public const String NOT_COMPUTABLE_VALUE = "???";
        public const String ERROR_VALUE = "---";

        // New values for *ALL* resources, RVM messages connected but changed device variable names
        public const string ValueUnableToEvaluateIfErroneous = "(*)";
        public const string ValueNotAvailable = "N/A";
        public const string ValueNotInitialized = "...";
        /// <summary>
        /// ValueNoLink, ValueOffline and ERROR_VALUE all show "---", so these states look the same
        /// on screen.
        /// </summary>
        public const string ValueNoLink = "---";
        public const string ValueOffline = "---";
        public const string ValueError = "* *";
        public const string ValueWeirdOrUnknown = "???"; // message erroneous but connected, and var not recognized
        public const string ValueDeviceChanged = "???";
        public const string ValueMaintenance = "///";

        // New protocol 01.00.04
        public const String ValueExternalNotAvailable = "ᴺᴬ";
        /// <summary>
        /// Made of superscript Unicode letters, so fonts and encodings must support them.
        /// </summary>
        public const String ValueExternalNotInitialized = "ᴺᴵ";
        public const String ValueExternalOk = "ᴼᴷ";
        public const String ValueExternalNoLink = "ᴺᴸ";
        public const String ValueExternalMaintenance = "ᴹᴺ";

        // Segnaposto per fuzzy history e risorse analogiche
        public const String UM_X10 = "x10";

        // Resources display mode (units of measure)
        public const string UM_CELSIUS = "°C";
        public const string UM_FAHRENHEIT = "°F";
        public const string UM_REAMUR = "°R";
        public const string UM_BAR = "Bar";
        public const string UM_PASCAL = "Pa";
        public const string UM_VOLT = "V"; // V Volt: unita di misura in sistema internazionale della tensione elettrica
        public const string UM_AMPERE = "A"; // A Ampere: unita di misura in sistema internazionale della corrente elettrica
        public const string UM_HERTZ = "Hz"; // Hertz
        public const string UM_PERCENTAGE = "%"; // percento
        /// <summary>
        /// The empty string means no unit label is shown for generic resources.
        /// </summary>
        public const string UM_GENERIC_NUMBER = ""; // Resource generica, ovvero tutto quello che non è una sonda
        public const string UM_SECONDS = "s";
        /// <summary>
        /// "m" means minutes here, not metres.
        /// </summary>
        public const string UM_MINUTES = "m";
        public const string UM_HOURS = "h";
        public const string UM_NOT_AVAILABLE = "NA"; // Resources don't show any analog value 
        public const string UM_RH = "Rh";
        public const string UM_PSI = "Psi";
        public const string UM_STRING = "string";

        // ***************************  Timers   ***************************

        /// <summary>
        /// Period in seconds within online data acquisition on status bar pull data
        /// </summary>
        public const String STATUS_BAR_REFRESH_TIME = "60";

        /// <summary>
        /// Period in seconds within online data acquisition on real time table pull data
        /// </summary>
        public const String REAL_TIME_TABLE_REFRESH_TIME = "120";

        /// <summary>
        /// Period in seconds within online data acquisition on real time chart pull data
        /// </summary>
        public const String REAL_TIME_CHART_REFRESH_TIME = "120";

        /// <summary>
        /// General purpose timeout for acknowleding command, resource, ecc
        /// </summary>
        public const String GLOBAL_COMMANDS_TIMEOUT_TIME = "180";

        /// <summary>
        /// Period in seconds within network is checked for new "connected" devices
        /// </summary>
        public const String NETWORKS_DISCOVER_REFRESH_TIME = "10";

        /// <summary>
        /// Period in seconds within online data acquisition on real time alarms pull data
        /// </summary>
        public const String REAL_TIME_ALLARMS_REFRESH_TIME = "120";

        /// <summary>
        /// Same value as SizeOf.Kilobyte.
        /// </summary>
        public const int POLI_FACTOR = 1024;

        // DB Configuration
        public const String UNKNOWN_DEVICE_MARKER = "**********";

        // ID Offset of layout home page. Need to be changed server side and ever added to service config. file
        public const int LAYOUT_ID_OFFSET = 10000;

        // Constant for standard RVD project
        public const String RVD_STANDARD_FOLDER = @"RESOURCES";
        /// <summary>
        /// Held as strings, so callers must parse these second counts before using them as numbers.
        /// </summary>
        public const String RVD_STANDARD_INI = @"99999999.ini";
    }
}
