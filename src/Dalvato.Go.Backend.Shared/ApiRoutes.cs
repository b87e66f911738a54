/*
 * Holds URL path text and HTTP header names and values as compile-time string constants, with no
 * logic of their own. API and API_LEAN end in a slash and API_TOKEN reads as a full path; every
 * other value is a bare segment with no slash. Constants are grouped as a controller segment
 * followed by its routes, and nesting shows only through shared name prefixes, so identical text
 * such as process, save or delete recurs under different parents. Being const, each value is
 * copied into consuming assemblies when they compile, so changing one needs those assemblies
 * rebuilt.
 */
namespace Dalvato.Go.Backend.Shared
{
    /// <summary>
    /// Static, so it cannot be instantiated; const members are implicitly static, are read as
    /// ApiRoutes.NAME, and being constants they may also appear in attribute arguments.
    /// </summary>
    public static class ApiRoutes
    {
        /// <summary>
        /// The trailing slash lets a segment follow directly: API + CONTROLLER_DATA gives
        /// "api/data", while adding another slash would give "api//data".
        /// </summary>
        public const string API = "api/";
        /// <summary>
        /// Begins with the full text of API, so a StartsWith(API) test is also true for every lean
        /// path; check this longer prefix first when the two must be told apart.
        /// </summary>
        public const string API_LEAN = "api/lean/";
        /// <summary>
        /// Unlike the two prefixes above it has no trailing slash, so a segment appended to it
        /// needs its own separator, as in api/token/ followed by the segment.
        /// </summary>
        public const string API_TOKEN = "api/token";

        // LEGACY inizio - descrizione del significato in ogni route.
        public const string CONTROLLER_TEST = "test";
        public const string ROUTE_VALUES = "values";
        // LEGACY fine

        // controller data
        public const string CONTROLLER_DATA = "data";
        /// <summary>
        /// Each route constant lacks a leading slash, so whatever joins it to CONTROLLER_DATA must
        /// supply one: data plus / plus overview gives data/overview.
        /// </summary>
        public const string ROUTE_DATA_OVERVIEW = "overview";

        // controller data - storico
        public const string ROUTE_DATA_HISTORICAL = "historical";
        /// <summary>
        /// Both export-pdf and export-flash-pdf end in -pdf, so an EndsWith test on pdf matches two
        /// routes; compare whole segments instead.
        /// </summary>
        public const string ROUTE_DATA_HISTORICAL_EXPORT_CSV = "export-csv";
        public const string ROUTE_DATA_HISTORICAL_EXPORT_PDF = "export-pdf";
        public const string ROUTE_DATA_HISTORICAL_EXPORT_FLASH_PDF = "export-flash-pdf";

        /// <summary>
        /// Parent, by name prefix, of the twelve ROUTE_DATA_HISTORICAL_INVOCATION_ constants that
        /// follow; nothing in the code links them beyond that shared prefix.
        /// </summary>
        public const string ROUTE_DATA_HISTORICAL_INVOCATION = "invocation";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_GET_CURRENT_RESOURCES = "get-current-resources";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_GET_SELECTABLE_RESOURCES = "get-selectable-resources";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_IS_CURRENT_RESOURCES_HACCP = "is-current-resources-haccp";
        /// <summary>
        /// Of the four profile segments only get-profiles is plural, so a match on the text profile
        /// hits all four while profiles hits just this one.
        /// </summary>
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_GET_PROFILES = "get-profiles";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_LOAD_PROFILE = "load-profile";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_DELETE_PROFILE = "delete-profile";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_SAVE_PROFILE = "save-profile";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_SET_RESOURCES = "set-resources";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_SET_ARCHIVE = "set-archive";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_SET_TIMESTAMP = "set-timestamp";
        /// <summary>
        /// The two move segments share their first 19 characters, time-interval-move-, and differ
        /// only in next against prev.
        /// </summary>
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_TIME_INTERVAL_MOVE_NEXT = "time-interval-move-next";
        public const string ROUTE_DATA_HISTORICAL_INVOCATION_TIME_INTERVAL_MOVE_PREV = "time-interval-move-prev";

        /// <summary>
        /// chart-invocation and chart-settings-invocation both start with chart-, so a prefix test
        /// on chart- cannot tell the chart parent from the settings parent.
        /// </summary>
        public const string ROUTE_DATA_HISTORICAL_TABLE_INVOCATION = "table-invocation";
        /// <summary>
        /// This and the two other PROCESS constants below hold the same text, process, so only the
        /// parent segment before it distinguishes table, chart and chart-settings processing in a
        /// path.
        /// </summary>
        public const string ROUTE_DATA_HISTORICAL_TABLE_INVOCATION_PROCESS = "process";

        public const string ROUTE_DATA_HISTORICAL_CHART_INVOCATION = "chart-invocation";
        public const string ROUTE_DATA_HISTORICAL_CHART_INVOCATION_PROCESS = "process";

        public const string ROUTE_DATA_HISTORICAL_CHART_SETTINGS_INVOCATION = "chart-settings-invocation";
        public const string ROUTE_DATA_HISTORICAL_CHART_SETTINGS_INVOCATION_PROCESS = "process";

        // controller languages
        public const string CONTROLLER_LANGUAGES = "languages";
        public const string ROUTE_LANGUAGES_DICTIONARIES = "dictaionaries";
        public const string ROUTE_LANGUAGES_DICTIONARY = "dictionary";

        // controller session
        public const string CONTROLLER_SESSION = "session";
        /// <summary>
        /// Children of CONTROLLER_SESSION by name; joined with slashes behind API they give
        /// api/session/pre-login, api/session/me and api/session/logout.
        /// </summary>
        public const string ROUTE_PRE_LOGIN = "pre-login";
        public const string ROUTE_ME = "me";
        public const string ROUTE_LOGOUT = "logout";

        // controller groups
        public const string CONTROLLER_GROUPS = "groups";
        /// <summary>
        /// Its text is view, the same as ROUTE_ALARMS_VIEW, so groups/view and alarms/view differ
        /// only in the controller segment.
        /// </summary>
        public const string ROUTE_GROUPS_OVERVIEW = "view";
        public const string ROUTE_GROUPS_ALL = "all";
        public const string ROUTE_GROUPS_SAVE = "save";
        public const string ROUTE_GROUPS_DELETE = "delete";

        // controller users
        public const string CONTROLLER_USERS = "legacy-users";
        /// <summary>
        /// The controller these belong to has the text legacy-users, so by name this yields
        /// legacy-users/all rather than users/all.
        /// </summary>
        public const string ROUTE_USERS_ALL = "all";
        public const string ROUTE_USERS_SAVE = "save";
        public const string ROUTE_USERS_DELETE = "delete";

        public const string ROUTE_USERS_ACTIONS = "actions";
        public const string ROUTE_USERS_ACTIONS_INVOCATION = "invocation";
        public const string ROUTE_USERS_ACTIONS_INVOCATION_PASSWORD_VALIDATION = "password-validation";

        // controller alarms
        public const string CONTROLLER_ALARMS = "alarms";
        /// <summary>
        /// view also appears as ROUTE_GROUPS_OVERVIEW, so the alarms and groups controllers share
        /// this child text.
        /// </summary>
        public const string ROUTE_ALARMS_VIEW = "view";
        public const string ROUTE_ALARMS_CONFIRM = "confirm";
        /// <summary>
        /// Four segments share the history- prefix; history-detail is also, by name, the parent of
        /// the note segment, giving history-detail/note when joined.
        /// </summary>
        public const string ROUTE_ALARMS_HISTORY_PROFILES = "history-profiles";
        public const string ROUTE_ALARMS_HISTORY_DATA = "history-data";
        public const string ROUTE_ALARMS_HISTORY_EXPORT = "history-export";
        public const string ROUTE_ALARMS_HISTORY_DETAIL = "history-detail";
        public const string ROUTE_ALARMS_HISTORY_DETAIL_NOTE = "note";


        // controller settings-interfaces
        public const string CONTROLLER_SETTINGS_INTERFACES = "settings-interfaces";
        /// <summary>
        /// By name, network-discovery holds interfaces, which in turn holds update, insert, test
        /// and delete, so those four sit three segments below the controller.
        /// </summary>
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_DISCOVERY = "network-discovery";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_DISCOVERY_INTERFACES = "interfaces";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_DISCOVERY_INTERFACES_UPDATE = "update";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_DISCOVERY_INTERFACES_INSERT = "insert";
        /// <summary>
        /// test is also the text of CONTROLLER_TEST and of
        /// ROUTE_SETTINGS_ALARMS_ACTIONS_INVOCATION_TEST, so its meaning comes only from its
        /// position in a path.
        /// </summary>
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_DISCOVERY_INTERFACES_TEST = "test";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_DISCOVERY_INTERFACES_DELETE = "delete";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_ENERGY = "network-energy";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_ENERGY_SAVE = "save";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_ALGORITHMS = "network-algorithms";
        public const string ROUTE_SETTINGS_INTERFACES_NETWORK_ALGORITHMS_SAVE = "save";

        // controller settings-alarms
        public const string CONTROLLER_SETTINGS_ALARMS = "settings-alarms";
        /// <summary>
        /// The parent timeframes and the invocation child timeframe differ by a single trailing s,
        /// so a match on timeframe without an end anchor finds both.
        /// </summary>
        public const string ROUTE_SETTINGS_ALARMS_TIME_FRAMES = "timeframes";
        public const string ROUTE_SETTINGS_ALARMS_TIME_FRAMES_DELETE = "delete";
        public const string ROUTE_SETTINGS_ALARMS_TIME_FRAMES_INVOCATION = "invocation";
        public const string ROUTE_SETTINGS_ALARMS_TIME_FRAMES_INVOCATION_TIMEFRAME = "timeframe";
        public const string ROUTE_SETTINGS_ALARMS_TIME_FRAMES_INVOCATION_CATEGORY = "category";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS = "actions";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_DELETE = "delete";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_INVOCATION = "invocation";
        /// <summary>
        /// Same text as ROUTE_SETTINGS_ALARMS_ACTIONS_RECIPIENTS_VALIDATION below; going by names,
        /// one sits under invocation and the other directly under actions.
        /// </summary>
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_INVOCATION_RECIPIENTS_VALIDATION = "recipients-validation";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_INVOCATION_TEST = "test";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_INVOCATION_COMMAND = "command";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_RECIPIENTS_VALIDATION = "recipients-validation";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_RECIPIENTS_VALIDATION_SEND_CODE = "send-code";
        public const string ROUTE_SETTINGS_ALARMS_ACTIONS_RECIPIENTS_VALIDATION_VERIFY_CODE = "verify-code";
        public const string ROUTE_SETTINGS_ALARMS_CATEGORIES = "categories";
        public const string ROUTE_SETTINGS_ALARMS_CATEGORIES_DELETE = "delete";
        /// <summary>
        /// These three names lack ALARMS after SETTINGS, so a search for the ROUTE_SETTINGS_ALARMS_
        /// prefix misses filter-preview and its alarm-category and scheduled-action children.
        /// </summary>
        public const string ROUTE_SETTINGS_FILTER_PREVIEW = "filter-preview";
        public const string ROUTE_SETTINGS_FILTER_PREVIEW_ALARM_CATEGORY = "alarm-category";
        public const string ROUTE_SETTINGS_FILTER_PREVIEW_SCHEDULED_ACTION = "scheduled-action";

        // controller settings-scheduler
        public const string CONTROLLER_SETTINGS_SCHEDULER = "settings-scheduler";
        /// <summary>
        /// actions and delete reuse the text of the settings-alarms actions and delete segments;
        /// only the controller text, settings-scheduler, makes the full path unique.
        /// </summary>
        public const string ROUTE_SETTINGS_SCHEDULER_ACTIONS = "actions";
        public const string ROUTE_SETTINGS_SCHEDULER_ACTIONS_DELETE = "delete";
        /// <summary>
        /// By name, invocation is a sibling of actions here and parent of the five segments that
        /// follow, ending with action-arguments.
        /// </summary>
        public const string ROUTE_SETTINGS_SCHEDULER_INVOCATION = "invocation";
        public const string ROUTE_SETTINGS_SCHEDULER_INVOCATION_DAILY_UNDERSAMPLING = "daily-undersampling";
        public const string ROUTE_SETTINGS_SCHEDULER_INVOCATION_WEEKLY_UNDERSAMPLING = "weekly-undersampling";
        public const string ROUTE_SETTINGS_SCHEDULER_INVOCATION_DEVICES = "devices";
        public const string ROUTE_SETTINGS_SCHEDULER_INVOCATION_INTERFACES = "interfaces";
        public const string ROUTE_SETTINGS_SCHEDULER_INVOCATION_ACTION_ARGUMENTS = "action-arguments";
        public const string ROUTE_SETTINGS_SCHEDULER_PRINTS = "prints";

        // controller settings-archive
        public const string CONTROLLER_SETTINGS_ARCHIVE = "settings-archive";
        /// <summary>
        /// By name, control is the parent of the four segments that follow and manage of the two
        /// after those.
        /// </summary>
        public const string ROUTE_SETTINGS_ARCHIVE_CONTROL = "control";
        public const string ROUTE_SETTINGS_ARCHIVE_CONTROL_ESTIMATED_REDUCTION = "estimated-reduction";
        public const string ROUTE_SETTINGS_ARCHIVE_CONTROL_REGISTRATION_INTERVAL = "registration-interval";
        public const string ROUTE_SETTINGS_ARCHIVE_CONTROL_VARIATION_AGGREGATION_INTERVAL = "variation-aggregation-interval";
        public const string ROUTE_SETTINGS_ARCHIVE_CONTROL_PURGE_TIME = "purge-data";
        public const string ROUTE_SETTINGS_ARCHIVE_MANAGE = "manage";
        public const string ROUTE_SETTINGS_ARCHIVE_MANAGE_CIRCULARITY_PERCENTAGE = "circularity-percentage";
        public const string ROUTE_SETTINGS_ARCHIVE_MANAGE_MAXIMUM_CAPACITY = "maximum-capacity";

        // controller settings-generic
        public const string CONTROLLER_SETTINGS_GENERIC = "settings-generic";
        /// <summary>
        /// Seven segments sit under settings-generic by name; only media and litegrid have a child,
        /// rescan and columns-count respectively.
        /// </summary>
        public const string ROUTE_SETTINGS_GENERIC_SYSTEM = "system";
        public const string ROUTE_SETTINGS_GENERIC_SERVICES = "services";
        /// <summary>
        /// Text equal to CONTROLLER_ALARMS, so alarms as a first segment and alarms under
        /// settings-generic are told apart only by position.
        /// </summary>
        public const string ROUTE_SETTINGS_GENERIC_ALARMS = "alarms";
        public const string ROUTE_SETTINGS_GENERIC_MEDIA = "media";
        public const string ROUTE_SETTINGS_GENERIC_MEDIA_RESCAN = "rescan";
        public const string ROUTE_SETTINGS_GENERIC_OTHER = "other";
        public const string ROUTE_SETTINGS_GENERIC_LITEGRID = "litegrid";
        public const string ROUTE_SETTINGS_GENERIC_LITEGRID_COLUMNS_COUNT = "columns-count";

        // controller tools
        public const string CONTROLLER_TOOLS = "tools";
        public const string ROUTE_TOOLS_START_STOP = "start-stop";
        public const string ROUTE_TOOLS_START_STOP_DATA_ACQUISITION = "data-acquisition";
        public const string ROUTE_TOOLS_START_STOP_SCHEDULER = "scheduler";

        // controller tools-commands
        public const string CONTROLLER_TOOLS_COMMANDS = "tools-commands";

        // controller tools-parameters
        public const string CONTROLLER_TOOLS_PARAMETERS = "tools-parameters";
        /// <summary>
        /// devices and device differ by a trailing s; by name device is the parent of six segments:
        /// command, read, write, export-dat, load-dat and multi.
        /// </summary>
        public const string ROUTE_TOOLS_PARAMETERS_DEVICES = "devices";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE = "device";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_COMMAND = "command";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_READ = "read";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_WRITE = "write";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_EXPORT_DAT = "export-dat";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_LOAD_DAT = "load-dat";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_MULTI = "multi";
        /// <summary>
        /// write appears three times in this controller, under device, under multi and under
        /// invocation, and the three constants hold identical text.
        /// </summary>
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_MULTI_WRITE = "write";
        public const string ROUTE_TOOLS_PARAMETERS_DEVICE_MULTI_LAST_WRITE_REPORT = "last-write-report";
        public const string ROUTE_TOOLS_PARAMETERS_INVOCATION = "invocation";
        public const string ROUTE_TOOLS_PARAMETERS_INVOCATION_PARAMETER_READ = "read";
        public const string ROUTE_TOOLS_PARAMETERS_INVOCATION_PARAMETER_WRITE = "write";

        // controller tools-rvd
        public const string CONTROLLER_TOOLS_RVD = "tools-rvd";
        public const string ROUTE_TOOLS_RVD_DEVICES = "devices";
        public const string ROUTE_TOOLS_RVD_DEVICE = "device";
        public const string ROUTE_TOOLS_RVD_DEVICE_STOP = "stop";
        public const string ROUTE_TOOLS_RVD_DEVICE_LOAD = "load";
        public const string ROUTE_TOOLS_RVD_DEVICE_POLL = "poll";
        public const string ROUTE_TOOLS_RVD_DEVICE_FUNC = "func";

        // controller tools-layout
        public const string CONTROLLER_TOOLS_LAYOUT = "tools-layout";
        /// <summary>
        /// By name, layouts holds rebuild, while single-layout holds render and invocation, and
        /// invocation holds five children from device-update to parameter-read.
        /// </summary>
        public const string ROUTE_TOOLS_LAYOUT_LAYOUTS = "layouts";
        public const string ROUTE_TOOLS_LAYOUT_LAYOUTS_REBUILD = "rebuild";
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT = "single-layout";
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_RENDER = "render";
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_INVOCATION = "invocation";
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_INVOCATION_DEVICE_UPDATE = "device-update";
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_INVOCATION_CHEVRON = "chevron";
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_INVOCATION_COMMAND = "command";
        /// <summary>
        /// parameter-write and parameter-read carry a parameter- prefix, so they do not equal the
        /// plain read and write texts used under tools-parameters.
        /// </summary>
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_INVOCATION_PARAMETER_WRITE = "parameter-write"; // SINOTTICI-505
        public const string ROUTE_TOOLS_LAYOUT_SINGLE_LAYOUT_INVOCATION_PARAMETER_READ = "parameter-read"; // SINOTTICI-505
        public const string ROUTE_TOOLS_LAYOUT_IMAGE = "image";

        // controller computer // SINOTTICI-782
        public const string CONTROLLER_COMPUTER = "computer";
        /// <summary>
        /// information-general and information-network share the information- prefix;
        /// user-activity, by name, has a single download child.
        /// </summary>
        public const string ROUTE_COMPUTER_INFORMATION_GENERAL = "information-general";
        public const string ROUTE_COMPUTER_INFORMATION_NETWORK = "information-network";
        public const string ROUTE_COMPUTER_USER_ACTIVITY = "user-activity";
        public const string ROUTE_COMPUTER_USER_ACTIVITY_DOWNLOAD = "download";
        // Upgrade language, application and upgrader:
        public const string ROUTE_COMPUTER_UPGRADE = "upgrade";
        /// <summary>
        /// Under upgrade by name, upload has five children and delete three; the delete children
        /// are language, application and upgrader, so alarm-categories and tools have no delete
        /// constant here.
        /// </summary>
        public const string ROUTE_COMPUTER_UPGRADE_UPLOAD = "upload";
        public const string ROUTE_COMPUTER_UPGRADE_UPLOAD_LANGUAGE = "language";
        public const string ROUTE_COMPUTER_UPGRADE_UPLOAD_APPLICATION = "application";
        public const string ROUTE_COMPUTER_UPGRADE_UPLOAD_UPGRADER = "upgrader";
        public const string ROUTE_COMPUTER_UPGRADE_UPLOAD_ALARM_CATEGORIES = "alarm-categories";
        public const string ROUTE_COMPUTER_UPGRADE_UPLOAD_TOOLS = "tools";
        public const string ROUTE_COMPUTER_UPGRADE_DELETE = "delete";
        public const string ROUTE_COMPUTER_UPGRADE_DELETE_LANGUAGE = "language";
        public const string ROUTE_COMPUTER_UPGRADE_DELETE_APPLICATION = "application";
        public const string ROUTE_COMPUTER_UPGRADE_DELETE_UPGRADER = "upgrader";
        // Upgrade plant (site):
        public const string ROUTE_COMPUTER_UPGRADE_PLANT = "upgrade-plant";
        /// <summary>
        /// By name, upgrade-plant repeats the upload and delete pattern of upgrade, with five
        /// upload children and three delete children.
        /// </summary>
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_UPLOAD = "upload";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_UPLOAD_GENERIC_SETTINGS = "generic-settings";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_UPLOAD_ALARM_CATEGORIES = "alarm-categories";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_UPLOAD_PARAMETERS_PARTIAL_MAP = "parameters-partial-map";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_UPLOAD_SCHEDULED_ACTIONS = "scheduled-actions";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_UPLOAD_LAYOUT = "layout";
        /// <summary>
        /// The three delete children, layout, scheduled-actions and parameters-partial-map, are a
        /// subset of the upload children; generic-settings and alarm-categories have no delete
        /// constant here.
        /// </summary>
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_DELETE = "delete";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_DELETE_LAYOUT = "layout";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_DELETE_SCHEDULED_ACTIONS = "scheduled-actions";
        public const string ROUTE_COMPUTER_UPGRADE_PLANT_DELETE_PARAMETERS_PARTIAL_MAP = "parameters-partial-map";
        // Upgrade drivers:
        public const string ROUTE_COMPUTER_UPGRADE_DRIVERS = "upgrade-drivers";
        public const string ROUTE_COMPUTER_UPGRADE_DRIVERS_UPLOAD = "upload";
        public const string ROUTE_COMPUTER_UPGRADE_DRIVERS_DELETE = "delete";
        public const string ROUTE_COMPUTER_UPGRADE_DRIVERS_TAKE_ONLINE = "take-online";
        public const string ROUTE_COMPUTER_UPGRADE_DRIVERS_TAKE_OFFLINE = "take-offline";
        // Upgrade algorithms:
        public const string ROUTE_COMPUTER_UPGRADE_ALGORITHMS = "upgrade-algorithms";
        public const string ROUTE_COMPUTER_UPGRADE_ALGORITHMS_UPLOAD = "upload";
        /// <summary>
        /// Its text upgrade equals ROUTE_COMPUTER_UPGRADE, one level lower by name, under
        /// upgrade-algorithms.
        /// </summary>
        public const string ROUTE_COMPUTER_UPGRADE_ALGORITHMS_UPGRADE = "upgrade";
        public const string ROUTE_COMPUTER_UPGRADE_ALGORITHMS_DELETE = "delete";
        public const string ROUTE_COMPUTER_UPGRADE_ALGORITHMS_DISCLAIMER = "disclaimer";
        public const string ROUTE_COMPUTER_UPGRADE_ALGORITHMS_ACCEPT = "accept";
        // Upgrade license:
        public const string ROUTE_COMPUTER_UPGRADE_LICENSE = "upgrade-license";
        public const string ROUTE_COMPUTER_UPGRADE_LICENSE_UPDATE = "update";
        // Backup and restore:
        public const string ROUTE_COMPUTER_BACKUP_RESTORE = "backup-restore";
        /// <summary>
        /// By name, backup-restore holds four children; upload, download and delete reuse text
        /// found under other computer routes.
        /// </summary>
        public const string ROUTE_COMPUTER_BACKUP_RESTORE_APPLY = "apply";
        public const string ROUTE_COMPUTER_BACKUP_RESTORE_UPLOAD = "upload";
        public const string ROUTE_COMPUTER_BACKUP_RESTORE_DOWNLOAD = "download";
        public const string ROUTE_COMPUTER_BACKUP_RESTORE_DELETE = "delete";
        // Reboot routes
        public const string ROUTE_COMPUTER_REBOOT = "reboot";
        /// <summary>
        /// reboot has, by name, a single child, restart-service, and is the last route group before
        /// the header keys.
        /// </summary>
        public const string ROUTE_COMPUTER_REBOOT_RESTART_SERVICE = "restart-service";

        /// <summary> Definizione della chiave culture all'interno degli header della richiesta. </summary>
        public const string HEADER_KEY_CULTURE = "culture";

        /// <summary> Definizione della chiave ID rete modalità offline all'interno degli header della richiesta </summary>
        public const string HEADER_KEY_OFFLINE_NETWORK_ID = "offlineNetworkId";
        
        /// <summary> Chiave da impostare nell'header delle risposte per segnalare lo stato di un task che ha iniziato a generare la risposta </summary>
        public const string HEADER_KEY_BUSINESS_FUNCTION_STATUS = "business-function-status";
        
        /// <summary> Chiave nell'header delle risposte dove vengono riempiti eventuale messaggio secondario </summary>
        public const string HEADER_KEY_BUSINESS_FUNCTION_MESSAGE = "business-function-message";
        
        /// <summary> Chiave da impostare nell'header delle risposte per segnalare quale è l'id della produzione della risposta </summary>
        public const string HEADER_KEY_BUSINESS_FUNCTION_ID = "business-function-id";
        
        /// <summary> Valore della chiave BusinessFunctionStatus per segnalare che la funzione non è stata completata </summary>
        public const string HEADER_VALUE_BUSINESS_FUNCTION_DENIED = "denied";

        /// <summary> Valore della chiave BusinessFunctionStatus per segnalare che la funzione è andata a buon fine </summary>
        public const string HEADER_VALUE_BUSINESS_FUNCTION_GRANTED = "granted";
    }
}
