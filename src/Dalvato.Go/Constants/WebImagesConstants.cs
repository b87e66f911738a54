/*
 * Holds image file names and paths as string constants grouped by screen area, plus Count8, which
 * builds a bullet image path from a number. Some values are bare file names and others are rooted
 * paths under /media/img, so callers must treat the two forms differently. Because they are const,
 * the strings are compiled into every assembly that uses them, so a changed value reaches those
 * assemblies only after they are rebuilt.
 */
namespace Dalvato.Go.Constants
{
	public static class WebImagesConstants
	{
		#region Shortcut Bar

		// Shared images
		public const string ACCOUNTS = "Accounts.png";
		/// <summary>
		/// Same base name as UPGRADE_ALARM_CATEGORIES, but a .png file rather than a .gif.
		/// </summary>
		public const string ALARM_CATEGORIES = "AlarmCategories.png";

		// Alarm
		public const string ALARM_ACTIVE = "AlarmActive.gif";
		/// <summary>
		/// Alarm state images are bare .gif names; ACTIVE, ACTIVE_ANIMATED, CONFIRMED, ENDED,
		/// SLEEPING and NOT_COMPUTABLE each have a gray counterpart below, while NONE and
		/// UNEXPECTED do not.
		/// </summary>
		public const string ALARM_ACTIVE_ANIMATED = "AlarmActiveAnimated.gif";
		public const string ALARM_CONFIRMED = "AlarmConfirmed.gif";
		public const string ALARM_ENDED = "AlarmEnded.gif";
		public const string ALARM_SLEEPING = "AlarmSleeping.gif";
		public const string ALARM_NOT_COMPUTABLE = "AlarmNotComputable.gif";
		/// <summary>
		/// Names the same file as ALARM_SLEEPING, so both constants show one image.
		/// </summary>
		public const string ALARM_NONE = "AlarmSleeping.gif";
		public const string ALARM_UNEXPECTED = "AlarmUnexpected.gif";

		// Gray Alarm
		public const string ALARM_ACTIVE_GRAY = "AlarmActiveGray.gif";
		/// <summary>
		/// Each gray name adds Gray before the extension, e.g. AlarmEnded.gif becomes
		/// AlarmEndedGray.gif.
		/// </summary>
		public const string ALARM_ACTIVE_ANIMATED_GRAY = "AlarmActiveAnimatedGray.gif";
		public const string ALARM_CONFIRMED_GRAY = "AlarmConfirmedGray.gif";
		public const string ALARM_ENDED_GRAY = "AlarmEndedGray.gif";
		public const string ALARM_SLEEPING_GRAY = "AlarmSleepingGray.gif";
		public const string ALARM_NOT_COMPUTABLE_GRAY = "AlarmNotComputableGray.gif";

		// AF
		public const string AlgorithmFilterDevice = "/media/img/Entities/Items/CatLevelDevFilter.gif";
		/// <summary>
		/// The AF constants are full paths under /media/img/Entities/Items; the Device one names
		/// the same file as SETTINGS_CATEGORY_FILTER_DEVICE, which is given as a bare name.
		/// </summary>
		public const string AlgorithmFilterInput = "/media/img/Entities/Items/SubsiadiryFilterInput.gif";
		public const string AlgorithmFilterOutput = "/media/img/Entities/Items/SubsiadiryFilterOutput.gif";

		public const string ARCHIVE = "Archive.png";

		// Clock Syncronization
		public const string CLOCK_SYNCHRONIZATION = "ClockSynchronization.gif";

		// Computer
		public const string COMPUTER = "Computer.gif";

		// Commands
		public const string COMMANDS = "Commands.png";

		// Communication
		public const string COMMUNICATION = "Communication.png";

		// Compressor
		public const string COMPRESSOR_ON = "/media/img/Networks/Devices/CompressorOn.gif";
		/// <summary>
		/// Compressor, defrost, door and fan each have On, Off and NotComputable images as full
		/// paths in /media/img/Networks/Devices.
		/// </summary>
		public const string COMPRESSOR_OFF = "/media/img/Networks/Devices/CompressorOff.gif";
		public const string COMPRESSOR_NOT_COMPUTABLE = "/media/img/Networks/Devices/CompressorNotComputable.gif";

		// Computer actions
		public const string COMPUTER_EDIT = "ComputerEdit.png";
		public const string COMPUTER_UPLOAD = "ComputerPlus.png";
		public const string COMPUTER_REBOOT = "ComputerRestart.png";
		public const string COMPUTER_UPDATE_LICENSE = "UpdateLicense.png";
		public const string COMPUTER_BACKUP_RESTORE = "BackupRestore.png";
		/// <summary>
		/// COMPUTER_USER_ACTIVITY and LOGGING both name Logging.png.
		/// </summary>
		public const string COMPUTER_USER_ACTIVITY = "Logging.png";

		// Data Acquisition
		public const string DATA_ACQUISITION_NONE = "DataAcquisitionNone.gif";
		/// <summary>
		/// The six data acquisition states match, by suffix, the six
		/// SERVICE_STARTED_DATA_ACQUISITION_ constants, and each of those also has a _LARGE form.
		/// </summary>
		public const string DATA_ACQUISITION_NOT_RUNNING = "DataAcquisitionNotRunning.gif";
		public const string DATA_ACQUISITION_RUNNING = "DataAcquisitionRunning.gif";
		public const string DATA_ACQUISITION_NOT_COMPUTABLE = "DataAcquisitionNotComputable.gif";
		public const string DATA_ACQUISITION_UNEXPECTED = "DataAcquisitionUnexpected.gif";
		public const string DATA_ACQUISITION_ERRORS = "DataAcquisitionErrors.gif";

		public const string DATABASE_ERROR = "DatabaseError.png";

		public const string DEFROST = "Defrost.gif";
		/// <summary>
		/// DEFROST is a bare name, while its On, Off and NotComputable variants are full paths.
		/// </summary>
		public const string DEFROST_ON = "/media/img/Networks/Devices/DefrostOn.gif";
		public const string DEFROST_OFF = "/media/img/Networks/Devices/DefrostOff.gif";
		public const string DEFROST_NOT_COMPUTABLE = "/media/img/Networks/Devices/DefrostNotComputable.gif";

		// Device
		public const string DEVICE = "Device.gif";
		/// <summary>
		/// Device images for the disabled, new and no-link cases; unlike NETWORK_NEW, DEVICE_NEW
		/// has its own file.
		/// </summary>
		public const string DEVICE_DISABLED = "DeviceDisabled.gif";
		public const string DEVICE_NEW = "DeviceNew.gif";
		public const string DEVICE_NOLINK = "DeviceNoLink.gif";

		// Door
		public const string DOOR_ON = "/media/img/Networks/Devices/DoorOn.gif";
		public const string DOOR_OFF = "/media/img/Networks/Devices/DoorOff.gif";
		public const string DOOR_NOT_COMPUTABLE = "/media/img/Networks/Devices/DoorNotComputable.gif";

		public const string EMAIL = "Email.png";

		// Energy
		public const string ENERGY_TABLE = "EnergyTable.png";
		public const string ENERGY_CHART = "EnergyChart.png";

		public const string EMPTY_SMALL = "/media/img/Others/EmptySmall.gif";

		// Fan
		public const string FAN_ON = "/media/img/Networks/Devices/FanOn.gif";
		public const string FAN_OFF = "/media/img/Networks/Devices/FanOff.gif";
		public const string FAN_NOT_COMPUTABLE = "/media/img/Networks/Devices/FanNotComputable.gif";

		public const string FAX = "Fax.png";

		// Historical
		public const string HISTORICAL_TABLE = "HistoricalTable.png";
		/// <summary>
		/// The historical and real-time groups each have table, chart and alarms images as bare
		/// .png names.
		/// </summary>
		public const string HISTORICAL_CHART = "HistoricalChart.png";
		public const string HISTORICAL_ALARMS = "HistoricalAlarms.png";

		public const string HOME = "Home.png";
		public const string HOME_SWEET_HOME = "HomeSweetHome.png";

		// Keyboard
		public const string KEYBOARD_LOCK = "KeyboardLock.gif";
		public const string KEYBOARD_UNLOCK = "KeyboardUnlock.gif";

		public const string INFORMATION = "Information.png";
		public const string INFO_SMALL = "InfoSmall.gif";

		public const string INTERFACE_SERIAL = "InterfaceSerial.gif";
		public const string INTERFACE_ETHERNET = "InterfaceEthernet.gif";

		// Light
		public const string LIGHT_ON = "LightOn.gif";
		/// <summary>
		/// Light has only On and Off, as bare names, with no NotComputable image and no /media/img
		/// path like the device triples.
		/// </summary>
		public const string LIGHT_OFF = "LightOff.gif";

		public const string LOGGING = "Logging.png";
		public const string LOGOUT = "Logout.gif";

		public const string LAYOUT = "Layout.png";
		public const string LAYOUT_DESIGNER = "LayoutDesigner.png";
		public const string NONE = "None.gif";
		public const string NONE_DISABLED = "NoneDisabled.gif";

		// Network
		public const string NETWORKS = "Networks.png";
		/// <summary>
		/// NETWORK_NEW and UPGRADE_NETWORK name the same Network.gif file as NETWORK.
		/// </summary>
		public const string NETWORK = "Network.gif";
		public const string NETWORK_DISABLED = "NetworkDisable.gif";
		public const string NETWORK_NEW = "Network.gif";
		public const string NETWORK_NOLINK = "NetworkNoLink.gif";

		public const string OVERVIEW = "Overview.png";

		// Status bar indicators
		public const string OFFLINE_NETWORK_STATUS_BAR = "OfflineNetwork.png";

		public const string PRODUCT_LOGO = "ProductLogo.gif";
		public const string POWER_ON = "PowerOn.gif";
		public const string POWER_OFF = "PowerOff.gif";
		public const string PARAMETERS = "Parameters.png";
		public const string PRINTER = "Printer.png";

		// Real Time
		public const string REAL_TIME_TABLE = "RealTimeTable.png";
		public const string REAL_TIME_CHART = "RealTimeChart.png";
		public const string REAL_TIME_ALARMS = "RealTimeAlarms.png";

		public const string REMOTE_VIRTUAL_DEVICE = "RVD.png";
		public const string RESTART_NEEDED = "RestartNeeded.gif";
		public const string WARNING_MESSAGE = "WarningMessage.gif";
		public const string RECIPIENTS = "Recipients.png";

		// Resource
		public const string ANALOG = "/media/img/Networks/Resources/Analog.gif";
		/// <summary>
		/// Enabled resource images are full paths under /media/img/Networks/Resources, while their
		/// disabled forms below are bare names, so the two need different handling when a path is
		/// built.
		/// </summary>
		public const string DIGITAL = "/media/img/Networks/Resources/Digital.gif";
		public const string STATE = "/media/img/Networks/Resources/State.gif";
		public const string ALARM = "/media/img/Networks/Resources/Alarm.gif";

		// Resource Disabled
		public const string ANALOG_DISABLED = "AnalogDisabled.gif";
		/// <summary>
		/// Each disabled name adds Disabled to the enabled file's base name, e.g. Analog.gif
		/// becomes AnalogDisabled.gif.
		/// </summary>
		public const string DIGITAL_DISABLED = "DigitalDisabled.gif";
		public const string STATE_DISABLED = "StateDisabled.gif";
		public const string ALARM_DISABLED = "AlarmDisabled.gif";

		public const string SCHEDULER = "Scheduler.png";
		public const string SMS = "SMS.png";

		// Service and Data Acquisition
		public const string START_STOP = "StartStop.png";
		/// <summary>
		/// START_STOP and SAVE_DISK_SMALL sit among the service images; each SERVICE_ constant here
		/// has a _LARGE counterpart whose file adds Large before the extension.
		/// </summary>
		public const string SAVE_DISK_SMALL = "SaveDiskSmall.gif";
		public const string SERVICE_NONE = "ServiceNone.gif";
		public const string SERVICE_STOPPED = "ServiceStopped.gif";
		public const string SERVICE_STARTED_BUSY = "ServiceStartedBusy.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_NONE = "ServiceStartedDataAcquisitionNone.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_NOT_RUNNING = "ServiceStartedDataAcquisitionNotRunning.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_RUNNING = "ServiceStartedDataAcquisitionRunning.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_ERRORS = "ServiceStartedDataAcquisitionErrors.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_NOT_COMPUTABLE = "ServiceStartedDataAcquisitionNotComputable.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_UNEXPECTED = "ServiceStartedDataAcquisitionUnexpected.gif";
		public const string SERVICE_STARTED_WITH_ERRORS = "ServiceStartedWithErrors.gif";
		public const string SERVICE_UNEXPECTED = "ServiceUnexpected.gif";

		// Service and Data Acquisition (large size)
		public const string SERVICE_NONE_LARGE = "ServiceNoneLarge.gif";
		/// <summary>
		/// E.g. ServiceStopped.gif becomes ServiceStoppedLarge.gif; the eleven large names mirror
		/// the eleven small ones in the same order.
		/// </summary>
		public const string SERVICE_STOPPED_LARGE = "ServiceStoppedLarge.gif";
		public const string SERVICE_STARTED_BUSY_LARGE = "ServiceStartedBusyLarge.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_NONE_LARGE = "ServiceStartedDataAcquisitionNoneLarge.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_NOT_RUNNING_LARGE = "ServiceStartedDataAcquisitionNotRunningLarge.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_RUNNING_LARGE = "ServiceStartedDataAcquisitionRunningLarge.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_ERRORS_LARGE = "ServiceStartedDataAcquisitionErrorsLarge.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_NOT_COMPUTABLE_LARGE = "ServiceStartedDataAcquisitionNotComputableLarge.gif";
		public const string SERVICE_STARTED_DATA_ACQUISITION_UNEXPECTED_LARGE = "ServiceStartedDataAcquisitionUnexpectedLarge.gif";
		public const string SERVICE_STARTED_WITH_ERRORS_LARGE = "ServiceStartedWithErrorsLarge.gif";
		public const string SERVICE_UNEXPECTED_LARGE = "ServiceUnexpectedLarge.gif";

		public const string SET_HOME = "SetHome.png";

		/// <summary>
		/// Paths formatted as /media/img/Common/Bullets/CountX.png
		/// </summary>
		public static string Count8(int n)
		{
			// n % 8 keeps non-negative input in 0 to 7, so 3 gives Count3.png and 10 gives
			// Count2.png; a negative n keeps its sign, so -3 gives Count-3.png.
			return "/media/img/Common/Bullets/" + string.Format("Count{0}.png", n % 8);
		}

		/// <summary>
		/// Format string for string.Format with the number as {0}; unlike Count8 it applies no wrap
		/// and no folder, so 12 gives UserCount12.png.
		/// </summary>
		public const string USER_COUNT_FORMAT = "UserCount{0}.png";

		#endregion

		#region Networks

		// Settings
		public const string SETTINGS_ACTION_EMAIL = "RecipientRouteEmail.gif";
		/// <summary>
		/// Every route action has a Disabled twin whose file adds Disabled to the base name; email,
		/// SMS, twin, phone and command are covered here, and relay below.
		/// </summary>
		public const string SETTINGS_ACTION_EMAIL_DISABLED = "RecipientRouteEmailDisabled.gif";
		public const string SETTINGS_ACTION_SMS = "RecipientRouteSms.gif";
		public const string SETTINGS_ACTION_SMS_DISABLED = "RecipientRouteSmsDisabled.gif";
		public const string SETTINGS_ACTION_TWIN = "RecipientRouteTwin.gif";
		public const string SETTINGS_ACTION_TWIN_DISABLED = "RecipientRouteTwinDisabled.gif";
		public const string SETTINGS_ACTION_PHONE = "RecipientRoutePhone.gif";
		public const string SETTINGS_ACTION_PHONE_DISABLED = "RecipientRoutePhoneDisabled.gif";
		public const string SETTINGS_ACTION_COMMAND = "DeviceCommand.gif";
		public const string SETTINGS_ACTION_COMMAND_DISABLED = "DeviceCommandDisabled.gif";

		// Relay
		public const string SETTINGS_ACTION_RELAY = "Relays.gif";
		/// <summary>
		/// The relay pair follows the same Disabled naming as the route actions.
		/// </summary>
		public const string SETTINGS_ACTION_RELAY_DISABLED = "RelaysDisabled.gif";

		/// <summary>
		/// Categories come as All and Filter pairs for devices and alarms, plus an escalate and
		/// no-escalate pair.
		/// </summary>
		public const string SETTINGS_CATEGORY_ALL_DEVICE = "CatLevelDevAll.gif";
		public const string SETTINGS_CATEGORY_FILTER_DEVICE = "CatLevelDevFilter.gif";
		public const string SETTINGS_CATEGORY_ALL_ALARM = "CatLevelAlaAll.gif";
		public const string SETTINGS_CATEGORY_FILTER_ALARM = "CatLevelAlaFilter.gif";
		public const string SETTINGS_CATEGORY_ESCALATE = "Escalate.gif";
		public const string SETTINGS_CATEGORY_NOESCALATE = "NoEscalate.gif";
		/// <summary>
		/// A separate file from RESTART_NEEDED, which is RestartNeeded.gif in the shortcut bar
		/// group.
		/// </summary>
		public const string SETTINGS_NEEDRESTART = "NeedRestart.png";

		/// <summary>
		/// Scheduler names are lower case with underscores and mix .gif and .png, so they must be
		/// copied exactly where file names are case-sensitive.
		/// </summary>
		public const string SETTINGS_SCHEDULER_WRITEPARAMETERS = "act_param_write.gif";
		public const string SETTINGS_SCHEDULER_DATAEXPORT = "act_data_export.png";
		public const string SETTINGS_SCHEDULER_COMMAND = "act_command.gif";
		public const string SETTINGS_SCHEDULER_VALIDATION_WARNING = "validation_warning.gif";

		public const string GENERIC_SETTINGS = "GenericSettings.png";

		// Unexpected
		public const string UNEXPECTED = "Unexpected.gif";
		/// <summary>
		/// The unexpected state as an enabled and a disabled pair of bare names.
		/// </summary>
		public const string UNEXPECTED_DISABLED = "UnexpectedDisabled.gif";

		// User
		public const string USER = "User.gif";
		
		#endregion

		#region Upload & Restore

		// common
		public const string UPLOAD_RESTORE_PATH = "/media/img/Entities/UploadRestore.png";
		/// <summary>
		/// The upload and download images are full paths under /media/img/Entities.
		/// </summary>
		public const string DOWNLOAD_BACKUP_PATH = "/media/img/Entities/DownloadBackup.png";

		#endregion

		/// <summary>
		/// Upgrade images are bare .gif names kept outside any region.
		/// </summary>
		public const string UPGRADE_APPLICATION = "Application.gif";
		public const string UPGRADE_TOOLS = "Tools.gif";
		/// <summary>
		/// Same file name as DEVICE; which image shows depends on the folder a caller combines it
		/// with.
		/// </summary>
		public const string UPGRADE_DEVICE = "Device.gif";
		public const string UPGRADE_LANGUAGES = "Languages.gif";
		public const string UPGRADE_NETWORK = "Network.gif";
		public const string UPGRADE_OS = "OS.gif";
		public const string UPGRADE_UPGRADER = "Upgrader.gif";
		public const string UPGRADE_SETTINGS = "Settings.gif";
		public const string UPGRADE_PARAMETER_MAP = "ParametersMap.gif";
		public const string UPGRADE_SCHEDULED_ACTIONS = "ScheduledActions.gif";
		/// <summary>
		/// AlarmCategories.gif here, against AlarmCategories.png for ALARM_CATEGORIES.
		/// </summary>
		public const string UPGRADE_ALARM_CATEGORIES = "AlarmCategories.gif";
		public const string UPGRADE_NETWORK_NAMING_RULES = "NetworkNamingRules.gif";
		public const string UPGRADE_DEVICE_TEMPLATES = "DeviceTemplates.gif";
		/// <summary>
		/// Layout.gif, where LAYOUT in the shortcut bar group is Layout.png.
		/// </summary>
		public const string UPGRADE_LAYOUT_PAGES = "Layout.gif";
	}
}
