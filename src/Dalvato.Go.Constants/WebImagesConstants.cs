/*
 * Holds the image names that the web pages show for menu areas, for alarm, service and acquisition
 * states, for device parts and for settings actions. Two forms are mixed. Most entries are a bare
 * file name with no folder, which has to be prefixed before use as a URL. Others already start
 * with /media/img/ and are site-rooted paths as they stand. Both .png and .gif files appear, so
 * the extension is part of each name. Count8 is the only method, and it builds a rooted path from
 * a number.
 */
using System;

namespace Dalvato.Go.Constants {

    public static class WebImagesConstants {

        #region Categories

        /// <summary>
        /// Category icons for menu areas. Several share a base name with entries further down but
        /// differ in extension. For example, AlarmCategories.png here and AlarmCategories.gif for
        /// UPGRADE_ALARM_CATEGORIES are two separate files.
        /// </summary>
        public const String ACCOUNTS = "Accounts.png";
        public const String ALARM_CATEGORIES = "AlarmCategories.png";
        /// <summary>
        /// ALARM_ACTIVE_ANIMATED is a separate file for the active state, not a variant chosen
        /// inside ALARM_ACTIVE.
        /// </summary>
        public const String ALARM_ACTIVE = "AlarmActive.gif";
        public const String ALARM_ACTIVE_ANIMATED = "AlarmActiveAnimated.gif";
        public const String ALARM_CONFIRMED = "AlarmConfirmed.gif";
        public const String ALARM_ENDED = "AlarmEnded.gif";
        public const String ALARM_SLEEPING = "AlarmSleeping.gif";
        public const String ALARM_NOT_COMPUTABLE = "AlarmNotComputable.gif";
        /// <summary>
        /// ALARM_NONE holds the same file as ALARM_SLEEPING, so no alarm and a sleeping alarm look
        /// alike. Renaming AlarmSleeping.gif affects both constants.
        /// </summary>
        public const String ALARM_NONE = "AlarmSleeping.gif";
        public const String ALARM_UNEXPECTED = "AlarmUnexpected.gif";

        /// <summary>
        /// Gray twins of the alarm state icons, named by adding Gray before the extension, e.g.
        /// AlarmEnded.gif becomes AlarmEndedGray.gif.
        /// </summary>
        public const String ALARM_ACTIVE_GRAY = "AlarmActiveGray.gif";
        public const String ALARM_ACTIVE_ANIMATED_GRAY = "AlarmActiveAnimatedGray.gif";
        public const String ALARM_CONFIRMED_GRAY = "AlarmConfirmedGray.gif";
        public const String ALARM_ENDED_GRAY = "AlarmEndedGray.gif";
        public const String ALARM_SLEEPING_GRAY = "AlarmSleepingGray.gif";
        public const String ALARM_NOT_COMPUTABLE_GRAY = "AlarmNotComputableGray.gif";

        /// <summary>
        /// The three algorithm filter images are rooted paths under /media/img/Entities/Items/. The
        /// device one ends in CatLevelDevFilter.gif, the same file name that
        /// SETTINGS_CATEGORY_FILTER_DEVICE gives bare.
        /// </summary>
        public const String AlgorithmFilterDevice = "/media/img/Entities/Items/CatLevelDevFilter.gif";
        public const String AlgorithmFilterInput = "/media/img/Entities/Items/SubsiadiryFilterInput.gif";
        public const String AlgorithmFilterOutput = "/media/img/Entities/Items/SubsiadiryFilterOutput.gif";
        public const String ARCHIVE = "Archive.png";
        public const String CLOCK_SYNCHRONIZATION = "ClockSynchronization.gif";
        public const String COMPUTER = "Computer.gif";
        public const String COMMANDS = "Commands.png";
        public const String COMMUNICATION = "Communication.png";
        /// <summary>
        /// Compressor, defrost, door and fan each have three rooted images under
        /// /media/img/Networks/Devices/. Each is named part plus On, Off or NotComputable, plus
        /// .gif.
        /// </summary>
        public const String COMPRESSOR_ON = "/media/img/Networks/Devices/CompressorOn.gif";
        public const String COMPRESSOR_OFF = "/media/img/Networks/Devices/CompressorOff.gif";
        public const String COMPRESSOR_NOT_COMPUTABLE = "/media/img/Networks/Devices/CompressorNotComputable.gif";

        /// <summary>
        /// COMPUTER_UPLOAD holds ComputerPlus.png, and COMPUTER_USER_ACTIVITY shares Logging.png
        /// with LOGGING. The value, not the constant name, decides which file is shown.
        /// </summary>
        public const String COMPUTER_EDIT = "ComputerEdit.png";
        public const String COMPUTER_UPLOAD = "ComputerPlus.png";
        public const String COMPUTER_REBOOT = "ComputerRestart.png";
        public const String COMPUTER_UPDATE_LICENSE = "UpdateLicense.png";
        public const String COMPUTER_BACKUP_RESTORE = "BackupRestore.png";
        public const String COMPUTER_USER_ACTIVITY = "Logging.png";

        /// <summary>
        /// Six data acquisition state icons. The SERVICE_STARTED_DATA_ACQUISITION entries further
        /// down repeat the same six state names for a started service.
        /// </summary>
        public const String DATA_ACQUISITION_NONE = "DataAcquisitionNone.gif";
        public const String DATA_ACQUISITION_NOT_RUNNING = "DataAcquisitionNotRunning.gif";
        public const String DATA_ACQUISITION_RUNNING = "DataAcquisitionRunning.gif";
        public const String DATA_ACQUISITION_NOT_COMPUTABLE = "DataAcquisitionNotComputable.gif";
        public const String DATA_ACQUISITION_UNEXPECTED = "DataAcquisitionUnexpected.gif";
        public const String DATA_ACQUISITION_ERRORS = "DataAcquisitionErrors.gif";

        public const String DATABASE_ERROR = "DatabaseError.png";

        /// <summary>
        /// DEFROST is a bare file name, separate from the three rooted defrost state images that
        /// follow.
        /// </summary>
        public const String DEFROST = "Defrost.gif";
        public const String DEFROST_ON = "/media/img/Networks/Devices/DefrostOn.gif";
        public const String DEFROST_OFF = "/media/img/Networks/Devices/DefrostOff.gif";
        public const String DEFROST_NOT_COMPUTABLE = "/media/img/Networks/Devices/DefrostNotComputable.gif";

        /// <summary>
        /// Device.gif is also the value of UPGRADE_DEVICE, so both constants show one image.
        /// </summary>
        public const String DEVICE = "Device.gif";
        public const String DEVICE_DISABLED = "DeviceDisabled.gif";
        public const String DEVICE_NEW = "DeviceNew.gif";
        public const String DEVICE_NOLINK = "DeviceNoLink.gif";

        public const String DOOR_ON = "/media/img/Networks/Devices/DoorOn.gif";
        public const String DOOR_OFF = "/media/img/Networks/Devices/DoorOff.gif";
        public const String DOOR_NOT_COMPUTABLE = "/media/img/Networks/Devices/DoorNotComputable.gif";

        public const String EMAIL = "Email.png";
        public const String ENERGY_TABLE = "EnergyTable.png";
        public const String ENERGY_CHART = "EnergyChart.png";
        /// <summary>
        /// EMPTY_SMALL is a rooted path under /media/img/Others/, unlike the bare names around it.
        /// </summary>
        public const String EMPTY_SMALL = "/media/img/Others/EmptySmall.gif";

        public const String FAN_ON = "/media/img/Networks/Devices/FanOn.gif";
        public const String FAN_OFF = "/media/img/Networks/Devices/FanOff.gif";
        public const String FAN_NOT_COMPUTABLE = "/media/img/Networks/Devices/FanNotComputable.gif";

        public const String FAX = "Fax.png";

        /// <summary>
        /// Historical table, chart and alarms form a trio whose suffixes the real-time entries
        /// repeat.
        /// </summary>
        public const String HISTORICAL_TABLE = "HistoricalTable.png";
        public const String HISTORICAL_CHART = "HistoricalChart.png";
        public const String HISTORICAL_ALARMS = "HistoricalAlarms.png";

        public const String HOME = "Home.png";
        public const String HOME_SWEET_HOME = "HomeSweetHome.png";
        public const String KEYBOARD_LOCK = "KeyboardLock.gif";
        public const String KEYBOARD_UNLOCK = "KeyboardUnlock.gif";

        public const String INFORMATION = "Information.png";
        public const String INFO_SMALL = "InfoSmall.gif";

        public const String INTERFACE_SERIAL = "InterfaceSerial.gif";
        public const String INTERFACE_ETHERNET = "InterfaceEthernet.gif";

        /// <summary>
        /// The light on and off images are bare names, unlike the rooted device part images above.
        /// </summary>
        public const String LIGHT_ON = "LightOn.gif";
        public const String LIGHT_OFF = "LightOff.gif";

        public const String LOGGING = "Logging.png";
        public const String LOGOUT = "Logout.gif";

        public const String LAYOUT = "Layout.png";
        public const String LAYOUT_DESIGNER = "LayoutDesigner.png";
        public const String NONE = "None.gif";
        public const String NONE_DISABLED = "NoneDisabled.gif";

        /// <summary>
        /// NETWORK_NEW has the same value as NETWORK and UPGRADE_NETWORK, so a new network is drawn
        /// with the plain network image. The disabled file is named NetworkDisable.gif.
        /// </summary>
        public const String NETWORKS = "Networks.png";
        public const String NETWORK = "Network.gif";
        public const String NETWORK_DISABLED = "NetworkDisable.gif";
        public const String NETWORK_NEW = "Network.gif";
        public const String NETWORK_NOLINK = "NetworkNoLink.gif";

        public const String OVERVIEW = "Overview.png";
        public const String OFFLINE_NETWORK_STATUS_BAR = "OfflineNetwork.png";

        public const String PRODUCT_LOGO = "ProductLogo.gif";

        public const String POWER_ON = "PowerOn.gif";
        public const String POWER_OFF = "PowerOff.gif";

        public const String PARAMETERS = "Parameters.png";
        public const String PRINTER = "Printer.png";

        /// <summary>
        /// The real-time table, chart and alarms mirror the historical trio with the same suffixes.
        /// </summary>
        public const String REAL_TIME_TABLE = "RealTimeTable.png";
        public const String REAL_TIME_CHART = "RealTimeChart.png";
        public const String REAL_TIME_ALARMS = "RealTimeAlarms.png";
        public const String REMOTE_VIRTUAL_DEVICE = "RVD.png";
        public const String RESTART_NEEDED = "RestartNeeded.gif";
        public const String WARNING_MESSAGE = "WarningMessage.gif";
        public const String RECIPIENTS = "Recipients.png";

        /// <summary>
        /// Resource kind icons are rooted under /media/img/Networks/Resources/. Their disabled
        /// versions that follow are bare names, so the two sets need different path handling.
        /// </summary>
        public const String ANALOG = "/media/img/Networks/Resources/Analog.gif";
        public const String DIGITAL = "/media/img/Networks/Resources/Digital.gif";
        public const String STATE = "/media/img/Networks/Resources/State.gif";
        public const String ALARM = "/media/img/Networks/Resources/Alarm.gif";

        public const String ANALOG_DISABLED = "AnalogDisabled.gif";
        public const String DIGITAL_DISABLED = "DigitalDisabled.gif";
        public const String STATE_DISABLED = "StateDisabled.gif";
        public const String ALARM_DISABLED = "AlarmDisabled.gif";

        public const String SCHEDULER = "Scheduler.png";
        public const String SMS = "SMS.png";
        public const String START_STOP = "StartStop.png";

        public const String SAVE_DISK_SMALL = "SaveDiskSmall.gif";
        /// <summary>
        /// Service state icons come in pairs. Each small entry has a _LARGE twin whose file adds
        /// Large before the extension, e.g. ServiceStopped.gif and ServiceStoppedLarge.gif.
        /// </summary>
        public const String SERVICE_NONE = "ServiceNone.gif";
        public const String SERVICE_STOPPED = "ServiceStopped.gif";
        public const String SERVICE_STARTED_BUSY = "ServiceStartedBusy.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_NONE = "ServiceStartedDataAcquisitionNone.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_NOT_RUNNING = "ServiceStartedDataAcquisitionNotRunning.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_RUNNING = "ServiceStartedDataAcquisitionRunning.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_ERRORS = "ServiceStartedDataAcquisitionErrors.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_NOT_COMPUTABLE = "ServiceStartedDataAcquisitionNotComputable.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_UNEXPECTED = "ServiceStartedDataAcquisitionUnexpected.gif";
        public const String SERVICE_STARTED_WITH_ERRORS = "ServiceStartedWithErrors.gif";
        public const String SERVICE_UNEXPECTED = "ServiceUnexpected.gif";
        public const String SERVICE_NONE_LARGE = "ServiceNoneLarge.gif";
        public const String SERVICE_STOPPED_LARGE = "ServiceStoppedLarge.gif";
        public const String SERVICE_STARTED_BUSY_LARGE = "ServiceStartedBusyLarge.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_NONE_LARGE = "ServiceStartedDataAcquisitionNoneLarge.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_NOT_RUNNING_LARGE = "ServiceStartedDataAcquisitionNotRunningLarge.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_RUNNING_LARGE = "ServiceStartedDataAcquisitionRunningLarge.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_ERRORS_LARGE = "ServiceStartedDataAcquisitionErrorsLarge.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_NOT_COMPUTABLE_LARGE = "ServiceStartedDataAcquisitionNotComputableLarge.gif";
        public const String SERVICE_STARTED_DATA_ACQUISITION_UNEXPECTED_LARGE = "ServiceStartedDataAcquisitionUnexpectedLarge.gif";
        public const String SERVICE_STARTED_WITH_ERRORS_LARGE = "ServiceStartedWithErrorsLarge.gif";
        public const String SERVICE_UNEXPECTED_LARGE = "ServiceUnexpectedLarge.gif";

        public const String SET_HOME = "SetHome.png";
        /// <summary>
        /// Settings action icons come in enabled and disabled pairs, and each disabled file adds
        /// Disabled before the extension. COMMAND uses DeviceCommand.gif and RELAY uses Relays.gif
        /// rather than a RecipientRoute name.
        /// </summary>
        public const String SETTINGS_ACTION_EMAIL = "RecipientRouteEmail.gif";
        public const String SETTINGS_ACTION_EMAIL_DISABLED = "RecipientRouteEmailDisabled.gif";
        public const String SETTINGS_ACTION_SMS = "RecipientRouteSms.gif";
        public const String SETTINGS_ACTION_SMS_DISABLED = "RecipientRouteSmsDisabled.gif";
        public const String SETTINGS_ACTION_TWIN = "RecipientRouteTwin.gif";
        public const String SETTINGS_ACTION_TWIN_DISABLED = "RecipientRouteTwinDisabled.gif";
        public const String SETTINGS_ACTION_PHONE = "RecipientRoutePhone.gif";
        public const String SETTINGS_ACTION_PHONE_DISABLED = "RecipientRoutePhoneDisabled.gif";
        public const String SETTINGS_ACTION_COMMAND = "DeviceCommand.gif";
        public const String SETTINGS_ACTION_COMMAND_DISABLED = "DeviceCommandDisabled.gif";
        public const String SETTINGS_ACTION_RELAY = "Relays.gif";
        public const String SETTINGS_ACTION_RELAY_DISABLED = "RelaysDisabled.gif";
        /// <summary>
        /// The category level icons pair an all form with a filter form, for devices and for
        /// alarms.
        /// </summary>
        public const String SETTINGS_CATEGORY_ALL_DEVICE = "CatLevelDevAll.gif";
        public const String SETTINGS_CATEGORY_FILTER_DEVICE = "CatLevelDevFilter.gif";
        public const String SETTINGS_CATEGORY_ALL_ALARM = "CatLevelAlaAll.gif";
        public const String SETTINGS_CATEGORY_FILTER_ALARM = "CatLevelAlaFilter.gif";
        public const String SETTINGS_CATEGORY_ESCALATE = "Escalate.gif";
        public const String SETTINGS_CATEGORY_NOESCALATE = "NoEscalate.gif";
        public const String SETTINGS_NEEDRESTART = "NeedRestart.png";
        /// <summary>
        /// The scheduler action icons use lower-case names with underscores and mixed extensions.
        /// These must match the files' case exactly wherever names are compared case-sensitively.
        /// </summary>
        public const String SETTINGS_SCHEDULER_WRITEPARAMETERS = "act_param_write.gif";
        public const String SETTINGS_SCHEDULER_DATAEXPORT = "act_data_export.png";
        public const String SETTINGS_SCHEDULER_COMMAND = "act_command.gif";
        public const String SETTINGS_SCHEDULER_VALIDATION_WARNING = "validation_warning.gif";
        public const String GENERIC_SETTINGS = "GenericSettings.png";
        public const String UNEXPECTED = "Unexpected.gif";
        public const String UNEXPECTED_DISABLED = "UnexpectedDisabled.gif";

        public const String USER = "User.gif";
        /// <summary>
        /// USER_COUNT_FORMAT is a composite format string, not a file name.
        /// String.Format(USER_COUNT_FORMAT, 3) gives UserCount3.png.
        /// </summary>
        public const string USER_COUNT_FORMAT = "UserCount{0}.png";

        /// <summary>
        /// The upgrade item icons are .gif files. Several share a base name with a .png menu icon,
        /// for example Layout.gif here against Layout.png for LAYOUT, so they are separate images.
        /// </summary>
        public const String UPGRADE_APPLICATION = "Application.gif";
        public const String UPGRADE_TOOLS = "Tools.gif";
        public const String UPGRADE_DEVICE = "Device.gif";
        public const String UPGRADE_LANGUAGES = "Languages.gif";
        public const String UPGRADE_NETWORK = "Network.gif";
        public const String UPGRADE_OS = "OS.gif";
        public const String UPGRADE_UPGRADER = "Upgrader.gif";
        public const String UPGRADE_SETTINGS = "Settings.gif";
        public const String UPGRADE_PARAMETER_MAP = "ParametersMap.gif";
        public const String UPGRADE_SCHEDULED_ACTIONS = "ScheduledActions.gif";
        public const String UPGRADE_ALARM_CATEGORIES = "AlarmCategories.gif";
        public const String UPGRADE_NETWORK_NAMING_RULES = "NetworkNamingRules.gif";
        public const String UPGRADE_DEVICE_TEMPLATES = "DeviceTemplates.gif";
        public const String UPGRADE_LAYOUT_PAGES = "Layout.gif";

        /// <summary>
        /// The backup and restore images are rooted under /media/img/Entities/.
        /// COMPUTER_BACKUP_RESTORE above names a different, bare file, BackupRestore.png.
        /// </summary>
        public const String UPLOAD_RESTORE_PATH = "/media/img/Entities/UploadRestore.png";
        public const String DOWNLOAD_BACKUP_PATH = "/media/img/Entities/DownloadBackup.png";

        #endregion Categories

        /// <summary>
        /// Builds a rooted bullet image path and wraps n into eight images with n % 8. For example,
        /// n = 10 gives /media/img/Common/Bullets/Count2.png and n = 8 gives Count0.png. The C# %
        /// operator keeps the sign of n, so n = -3 gives Count-3.png.
        /// </summary>
        public static string Count8( int n ) {
            return string.Format("{0}Count{1}.png", "/media/img/Common/Bullets/", n % 8);
        }
    }

}
