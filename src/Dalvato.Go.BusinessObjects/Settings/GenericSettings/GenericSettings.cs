using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Settings.ArchiveSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Attributes;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Hardware;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// This is the registry of every configuration option. Each public static field is one setting,
    /// with its key, default, parser, and optional limits, validators and flags. Fields are found
    /// by reflection, keyed by their lowercased keys, and filled from the persister, then from the
    /// one-shot override file.
    /// </summary>
    public static class GenericSettings
    {
        #region Default Generic Settings

        /// <summary>
        ///     Gets the default alarm delay.
        /// </summary>
        /// <value>The default alarm delay.</value>
        public static readonly GenericSetting<int> DefaultAlarmDelay = new GenericSetting<int>("DefaultAlarmDelay", 0, FromString.Int32) { Minimum = 0, Maximum = 1440 };
        /// <summary>
        ///     Gets the default user password
        /// </summary>
        /// <value>The default user password.</value>
        public static readonly GenericSetting<string> DefaultUserPassword = new GenericSetting<string>("DefaultUserPassword", "0", FromString.String);
        /// <summary>
        ///     Gets a value indicating whether automatic user login is enabled.
        /// </summary>
        /// <value>GenericSetting<bool> EnableUserAutoLogin</value>
        public static readonly GenericSetting<bool> EnableUserAutoLogin = new GenericSetting<bool>("EnableUserAutoLogin", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether user activity logging is on or off.
        /// </summary>
        /// <value>GenericSetting<bool> EnableUserActivityLogging</value>
        public static readonly GenericSetting<bool> EnableUserActivityLogging = new GenericSetting<bool>("EnableUserActivityLogging", true, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether acquisitions logging is on or off.
        /// </summary>
        /// <value>GenericSetting<bool> EnableAcquisitionsActivityLogging</value>
        public static readonly GenericSetting<bool> EnableAcquisitionsActivityLogging = new GenericSetting<bool>("EnableAcquisitionsActivityLogging", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Language for the system.
        /// </summary>
        /// <value>LanguageGenericSetting SystemLanguage</value>
        public static readonly LanguageGenericSetting SystemLanguage = new LanguageGenericSetting("SystemLanguage", "en-GB") { ToBackup = true, IsPublic = true, TranslationEntry = new TranslationEntry(1, 1074, null), NeedsReboot = false };
        /// <summary>
        ///     Gets the task scheduler granularity.
        /// </summary>
        /// <value>The task scheduler granularity.</value>
        public static readonly GenericSetting<TimeSpan> TaskSchedulerGranularity = new GenericSetting<TimeSpan>("TaskSchedulerGranularity", TimeSpan.FromSeconds(1), FromString.TimeSpan) { Minimum = TimeSpan.FromMilliseconds(100), Maximum = TimeSpan.FromMinutes(1) };
        /// <summary>
        ///     Gets the time span used for testing the task scheduler unexpected shut down.
        /// </summary>
        /// <value>The task scheduler time span check for unexpected shut down .</value>
        public static readonly GenericSetting<TimeSpan> TaskSchedulerContinuityProtection = new GenericSetting<TimeSpan>("TaskSchedulerContinuityProtection", TimeSpan.FromSeconds(30), FromString.TimeSpan) { Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets the scheduler data export files max age.
        /// </summary>
        /// <value>The scheduler data export files max age.</value>
        public static readonly GenericSetting<TimeSpan> SchedulerDataExportFilesMaxAge = new GenericSetting<TimeSpan>("SchedulerDataExportFilesMaxAge", TimeSpan.FromDays(365), FromString.TimeSpan) { Minimum = TimeSpan.FromHours(2), ToBackup = true };
        /// <summary>
        ///   Gets a value indicating whether the scheduler data export zip files.
        /// </summary>
        /// <value><c>true</c> if the scheduler data export zip files; otherwise, <c>false</c>.</value>
        public static readonly GenericSetting<bool> SchedulerDataExportZipFiles = new GenericSetting<bool>("SchedulerDataExportZipFiles", true, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets the starting time of the scheduler data export files.
        /// </summary>
        /// <value>The starting time of the scheduler data export files.</value>
        public static readonly GenericSetting<TimeSpan> SchedulerDataExportStartTime = new GenericSetting<TimeSpan>("SchedulerDataExportStartTime", TimeSpan.Zero, FromString.TimeSpan) { IsPublic = true, ToBackup = true, Minimum = TimeSpan.Zero, Maximum = Time.LastMillisecond.AsTimeSpan, Tags = { "Others" }, TranslationEntry = DictionaryConstants.SCHEDULER_DATA_EXPORT_START_TIME };
        /// <summary>
        ///     Gets the starting day of the scheduler data export.
        /// </summary>
        /// <value>The starting day of the scheduler data export.</value>
        public static readonly GenericSetting<DayOfWeek> SchedulerDataExportStartDay = new GenericSetting<DayOfWeek>("SchedulerDataExportStartDay", DayOfWeek.Monday, FromString.Enumeration<DayOfWeek>()) { ToBackup = true };
        /// <summary>
        ///     Gets the maximum number of tasks that can be scheduled at the same time.
        /// </summary>
        /// <value>The maximum number of tasks.</value>
        public static readonly GenericSetting<int> SchedulerMaxNumberOfTasks = new GenericSetting<int>("SchedulerMaxNumberOfTasks", 10, FromString.Int32) { Minimum = 0, ToBackup = true };
        /// <summary>
        ///     Gets the minimum allowed period between two executions of a periodic scheduled task.
        /// </summary>
        /// <value>The minimum allowed period between two executions of a periodic scheduled task.</value>
        public static readonly GenericSetting<TimeSpan> SchedulerPeriodicSchedulesMinimumPeriod = new GenericSetting<TimeSpan>("SchedulerPeriodicSchedulesMinimumPeriod", TimeSpan.FromMinutes(10), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(1), ToBackup = true };
        /// <summary>
        ///     Maximum number of allowed times of day for a periodic scheduler of type daily or weekly.
        /// </summary>
        public static readonly GenericSetting<int> SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay = new GenericSetting<int>("SchedulerDailyWeeklySchedulesMaxAllowedTimesOfDay", 5, FromString.Int32) { Minimum = 1, ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether the acquisitions shall be running or not.
        /// </summary>
        /// <value><c>true</c> if the acquisitions are running; otherwise, <c>false</c>.</value>
        public static readonly GenericSetting<bool> AcquisitionsRunning = new GenericSetting<bool>("AcquisitionsRunning", true, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether the scheduler shall be running or not.
        /// </summary>
        /// <value><c>true</c> if the scheduler is running; otherwise, <c>false</c>.</value>
        public static readonly GenericSetting<bool> SchedulerRunning = new GenericSetting<bool>("SchedulerRunning", true, FromString.Boolean);
        /// <summary>
        ///     Time span of a restart after a stop for this plant.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> RestartAfterTime = new GenericSetting<TimeSpan>("RestartAfterTime", TimeSpan.FromHours(5), FromString.TimeSpan) { IsPublic = true, ToBackup = true, NeedsReboot = false, Minimum = TimeSpan.FromMinutes(1), Maximum = TimeSpan.FromDays(1), Tags = { "Others" }, TranslationEntry = DictionaryConstants.START_ACQUISITION };

        /// <summary>
        ///     Gets the network configuration setting.
        /// </summary>
        /// <value>The network configuration setting.</value>
        [Obsolete]
        public static readonly GenericSetting<IPConfiguration> IpConfiguration = new GenericSetting<IPConfiguration>("IpConfiguration", IPConfiguration.Deserialize("False|192.168.50.50|255.255.0.0|0.0.0.0|True|0.0.0.0|0.0.0.0"), input => IPConfiguration.Deserialize(input)) { Serializer = IPConfiguration.Serialize, NeedsReboot = false };

        /// <summary>
        ///     Gets the name of the plant.
        /// </summary>
        /// <value>The name of the plant.</value>
        public static readonly GenericSetting<string> PlantName = new GenericSetting<string>("PlantName", "Televis Go", FromString.String) { NeedsReboot = false, ToBackup = true };
        /// <summary>
        ///     Gets the notes of the plant.
        /// </summary>
        /// <value>The notes of the plant.</value>
        public static readonly GenericSetting<string> PlantNotes = new GenericSetting<string>("PlantNotes", "Dalvato Controls", FromString.String) { NeedsReboot = false, ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether to append " -- Unable to evaluate" when a resource is erroneous.
        /// </summary>
        public static readonly GenericSetting<bool> AppendUnableToEvaluateIfErroneous = new GenericSetting<bool>("AppendUnableToEvaluateIfErroneous", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to show verbose &lt; PV00 (value) (sta.) représentation
        /// </summary>
        public static readonly GenericSetting<bool> VerboseResourceValueRepresentation = new GenericSetting<bool>("VerboseResourceValueRepresentation", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to add parameter values to .csv snapshot files name
        /// </summary>
        public static readonly GenericSetting<bool> NamingSnapshotExportParameters = new GenericSetting<bool>("NamingSnapshotExportParameters", true, FromString.Boolean) { IsPublic = true, ToBackup = true, Tags = { "Others" }, TranslationEntry = DictionaryConstants.NAMING_SNAPSHOT_EXPORT_PARAMETERS };
        /// <summary>
        ///     Gets a value indicating whether to allow a system time change from public interfaces.
        /// </summary>
        public static readonly GenericSetting<bool> AllowSystemTimeChange = new GenericSetting<bool>("AllowSystemTimeChange", false, FromString.Boolean);
        /// <summary>
        ///     Gets the user session timeout.
        /// </summary>
        /// <value>The user session timeout.</value>
        public static readonly GenericSetting<TimeSpan> UserSessionTimeout = new GenericSetting<TimeSpan>("UserSessionTimeout", TimeSpan.FromMinutes(20), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(5), Maximum = TimeSpan.FromHours(24) };
        /// <summary>
        ///     Gets the user login suspension timeout.
        /// </summary>
        /// <value>The user login suspension timeout.</value>
        public static readonly GenericSetting<TimeSpan> UserLoginSuspensionTimeout = new GenericSetting<TimeSpan>("UserLoginSuspensionTimeout", TimeSpan.FromMinutes(10), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(1), Maximum = TimeSpan.FromHours(60) };
        /// <summary>
        ///     Gets the default timeout (used when no timeout value is specified during the invocation of a business function)
        /// </summary>
        public static readonly GenericSetting<TimeSpan> BusinessFunctionDefaultTimeout = new GenericSetting<TimeSpan>("BusinessFunctionDefaultTimeout", TimeSpan.FromMinutes(10), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1), Maximum = TimeSpan.FromDays(1) };
        /// <summary>
        ///     Gets the maximum timeout (no other any value will be upper than it)
        /// </summary>
        public static readonly GenericSetting<TimeSpan> BusinessFunctionMaximumTimeout = new GenericSetting<TimeSpan>("BusinessFunctionMaximumTimeout", TimeSpan.FromHours(1), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1), Maximum = TimeSpan.FromDays(1) };
        /// <summary>
        ///     Gets the minimum timeout (no any value will be lower than it)
        /// </summary>
        public static readonly GenericSetting<TimeSpan> BusinessFunctionMinimumTimeout = new GenericSetting<TimeSpan>("BusinessFunctionMinimumTimeout", TimeSpan.FromSeconds(1), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1), Maximum = TimeSpan.FromDays(1) };
        /// <summary>
        ///     Gets the algorithms instance kick sleep time.
        /// </summary>
        /// <value>The algorithms instance kick sleep time.</value>
        public static readonly GenericSetting<int> AlgorithmsInstanceKickSleepTime = new GenericSetting<int>("AlgorithmsInstanceKickSleepTime", 200, FromString.Int32) { Minimum = 0 };
        /// <summary>
        ///     Gets a value indicating whether to reload algorithms drivers or not.
        /// </summary>
        /// <value>The algorithms drivers reloading setting value (defaults to false).</value>
        public static readonly GenericSetting<bool> AlgorithmsDriversReloading = new GenericSetting<bool>("AlgorithmsDriversReloading", false, FromString.Boolean) { ToBackup = true, IsPublic = true, NeedsReboot = false };
        /// <summary>
        ///     Gets the driver recognition code
        /// </summary>
        public static readonly GenericSetting<string> AlgorithmsDriversIdentifier = new GenericSetting<string>("AlgorithmsDriversIdentifier", "TGA30K", FromString.String) { NeedsReboot = false };
        /// <summary>
        ///     Gets a value indicating whether to dump or not pending alarms on file.
        /// </summary>
        /// <value>The dump pending alarms on file setting value (defaults to false).</value>
        public static readonly GenericSetting<bool> DumpPendingAlarmsOnFile = new GenericSetting<bool>("DumpPendingAlarmsOnFile", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to remove or not pending alarms from file.
        /// </summary>
        /// <value>The remove pending alarms setting value (defaults to false).</value>
        public static readonly GenericSetting<bool> RemovePendingAlarms = new GenericSetting<bool>("RemovePendingAlarms", false, FromString.Boolean);
        /// <summary>
        ///     Gets the length of the chunk used during AlarmComputer's pending alarms enqueuing operation.
        /// </summary>
        /// <value>The length of the chunk used during AlarmComputer's pending alarms enqueuing operation.</value>
        public static readonly GenericSetting<int> PendingAlarmsHugeChunkSize = new GenericSetting<int>("PendingAlarmsHugeChunkSize", 60, FromString.Int32);
        /// <summary>
        ///     Gets a value indicating whether retry to start again pending alarms or not.
        /// </summary>
        /// <value>The start retry again pending alarms setting value (defaults to false).</value>
        public static readonly GenericSetting<bool> PendingAlarmsStartRetryAgain = new GenericSetting<bool>("PendingAlarmsStartRetryAgain", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether we want advanced alarmComputer logging or not.
        /// </summary>
        public static readonly GenericSetting<bool> AdvancedAlarmComputerLogging = new GenericSetting<bool>("AdvancedAlarmComputerLogging", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to check if acquisition alarms have universal category or not.
        /// </summary>
        public static readonly GenericSetting<bool> UniversalAlarmCategory = new GenericSetting<bool>("UniversalAlarmCategory", false, FromString.Boolean);
        /// <summary>
        ///     Gets the alarm command couples refresh period.
        /// </summary>
        /// <value>The alarm command couples refresh period.</value>
        public static readonly GenericSetting<TimeSpan> AlarmCommandCouplesRefreshPeriod = new GenericSetting<TimeSpan>("AlarmCommandCouplesRefreshPeriod", TimeSpan.FromHours(1), FromString.TimeSpan) { IsPublic = true, NeedsReboot = true };
        /// <summary>
        ///     Maximum time after which a parameter action times out
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DeviceParameterActionMaximumTimeout = new GenericSetting<TimeSpan>("DeviceParameterActionMaximumTimeout", TimeSpan.FromMinutes(2), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(10), Maximum = TimeSpan.FromMinutes(5) };
        /// <summary>
        ///     Gets a value indicating whether the device addresses shall be writable or not.
        /// </summary>
        public static readonly GenericSetting<bool> DeviceParametersAllowAddressWriting = new GenericSetting<bool>("DeviceParametersAllowAddressWriting", false, FromString.Boolean);
        /// <summary>
        ///     Specifies if parameters that are affected by transcoding rules that have inconsistency issues shall be effectively
        ///     hidden from exported data.
        /// </summary>
        public static readonly GenericSetting<bool> DeviceParametersHideInconsistentTranscoding = new GenericSetting<bool>("DeviceParametersHideInconsistentTranscoding", true, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether pre-reads are allowed or not when performing writing tasks on the hardware
        ///     behind a device product.
        /// </summary>
        public static readonly GenericSetting<bool> DeviceParametersAllowPreReadOnAutomaticWritings = new GenericSetting<bool>("DeviceParametersAllowPreReadOnAutomaticWritings", true, FromString.Boolean);
        /// <summary>
        ///     Gets the command execution timeout.
        /// </summary>
        /// <value>The command execution timeout.</value>
        public static readonly GenericSetting<TimeSpan> CommandExecutionTimeout = new GenericSetting<TimeSpan>("CommandExecutionTimeout", TimeSpan.FromMinutes(1), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(30) };
        /// <summary>
        ///     Gets the historical amchart data timestamp format.
        /// </summary>
        /// <value>The historical amchart data timestamp format.</value>
        public static readonly GenericSetting<string> HistoricalAmChartDataTimestampFormat = new GenericSetting<string>("HistoricalAmChartDataTimestampFormat", "DD-MM-YYYY hh:mm:ss", FromString.String);

        /// <summary>
        ///     Gets the amchart data max rendered samples allowed.
        /// </summary>
        /// <value>The max rendered samples allowed by AmChart graphs.</value>
        public static readonly GenericSetting<int> HistoricalAmChartMaxRenderedSamples = new GenericSetting<int>("HistoricalAmChartMaxRenderedSamples", 1500, FromString.Int32) { Minimum = 0 };
        /// <summary>
        ///     Gets history request life span gain.
        /// </summary>
        /// <value>The history request life span gain.</value>
        public static readonly GenericSetting<TimeSpan> HistoricalRequestLifeSpanGain = new GenericSetting<TimeSpan>("HistoricalRequestLifeSpanGain", TimeSpan.FromMinutes(10), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(0) };

        /// <summary>
        ///     Gets history request life test period.
        /// </summary>
        /// <value>The history request life test period.</value>
        public static readonly GenericSetting<TimeSpan> HistoricalRequestLifeTestPeriod = new GenericSetting<TimeSpan>("HistoricalRequestLifeTestPeriod", TimeSpan.FromMinutes(2), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1) };
        /// <summary>
        ///     Gets history request maximum life span.
        /// </summary>
        /// <value>The history request maximum life span.</value>
        public static readonly GenericSetting<TimeSpan> HistoricalRequestMaximumLifeSpan = new GenericSetting<TimeSpan>("HistoricalRequestMaximumLifeSpan", TimeSpan.FromDays(10), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(1) };
        /// <summary>
        ///     Gets the historical table default rows limit.
        /// </summary>
        /// <value>The historical table default rows limit.</value>
        public static readonly GenericSetting<int> HistoricalTableInitialPaging = new GenericSetting<int>("HistoricalTableInitialPaging", 50, FromString.Int32) { Minimum = 0 };
        /// <summary>
        ///     Gets the historical table proposed paging numbers.
        /// </summary>
        /// <value>The historical table proposed paging numbers.</value>
        public static readonly GenericSetting<int[]> HistoricalTableProposedPagingNumbers = new GenericSetting<int[]>("HistoricalTableProposedPagingNumbers", new[] { 10, 50, 100, 200 }, FromString.Int32Array) { Serializer = Dalvato.Go.Common.Helpers.ToString.Int32Array };
        /// <summary>
        ///     Gets the historical csv export field separator.
        /// </summary>
        /// <value>The historical csv export field separator.</value>
        public static readonly GenericSetting<string> HistoricalCsvExportFieldSeparator = new GenericSetting<string>("HistoricalCsvExportFieldSeparator", ",", FromString.String) { ToBackup = true };
        /// <summary>
        ///     Gets the maximum synchronous registration period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> MaximumSynchronousRegistrationPeriod = new GenericSetting<TimeSpan>("MaximumSynchronousRegistrationPeriod", TimeSpan.FromHours(2), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1), Maximum = TimeSpan.FromDays(1) };
        /// <summary>
        ///     Gets the minimum synchronous registration period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> MinimumSynchronousRegistrationPeriod = new GenericSetting<TimeSpan>("MinimumSynchronousRegistrationPeriod", TimeSpan.FromMinutes(1), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1), Maximum = TimeSpan.FromDays(1) };
        /// <summary>
        ///     Gets a value indicating whether to show alarm resources in historical data.
        /// </summary>
        public static readonly GenericSetting<bool> ShowAlarmResourcesInHistoricalData = new GenericSetting<bool>("ShowAlarmResourcesInHistoricalData", false, FromString.Boolean) { IsPublic = true, ToBackup = true, Tags = { "Others" }, TranslationEntry = DictionaryConstants.SHOW_ALARM_RESOURCES_IN_HISTORICAL_DATA };

        /// <summary>
        ///     Gets a value indicating whether to show alarm resources in real time data.
        /// </summary>
        public static readonly GenericSetting<bool> ShowAlarmResourcesInRealTimeData = new GenericSetting<bool>("ShowAlarmResourcesInRealTimeData", false, FromString.Boolean) { IsPublic = true, ToBackup = true, Tags = { "Others" }, TranslationEntry = DictionaryConstants.SHOW_ALARM_RESOURCES_IN_REALTIME_DATA };
        /// <summary>
        ///     Determines whether to always translate the stored value instead of real time one when
        ///     NoLink states occur. Useful in order to guarantee a fixed graph view throughout NoLink events during historical
        ///     queries.
        /// </summary>
        public static readonly GenericSetting<bool> HistoricalAlwaysShowStoredValue = new GenericSetting<bool>("HistoricalAlwaysShowStoredValue", false, FromString.Boolean);
        /// <summary>
        ///     Gets the saving period of the statistics related to the plant energy consumption.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalEnergySavingPeriod = new GenericSetting<TimeSpan>("HistoricalEnergySavingPeriod", TimeSpan.FromHours(1), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.FromMinutes(1) };
        /// <summary>
        ///     Specifies if, when an acquisition error has occurred (sensor error flag is set in acquired sample),
        ///     the device current state shall be not queued.
        /// </summary>
        public static readonly GenericSetting<bool> HistoricalStopOnError = new GenericSetting<bool>("HistoricalStopOnError", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets the as much as possible tolerated latency between the acquisition of sequential data and the end of defrost.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalHaccpDefrostLatency = new GenericSetting<TimeSpan>("HistoricalHaccpDefrostLatency", TimeSpan.FromMinutes(30), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromHours(12) };
        /// <summary>
        ///     Also history data shall be saved into the sequential table
        /// </summary>
        public static readonly GenericSetting<bool> HistoricalAlsoSaveDataInSequentialTable = new GenericSetting<bool>("HistoricalAlsoSaveDataInSequentialTable", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value indicating that, when sequential data is torn up in order to be saved, clean up routines shall adopt
        ///     it as valid only if no variations do already exist for the specific event.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalSequentialTableCleanUpOffset = new GenericSetting<TimeSpan>("HistoricalSequentialTableCleanUpOffset", TimeSpan.FromMinutes(30), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero, Maximum = Time.LastMillisecond.AsTimeSpan };

        /// <summary>
        ///     Gets the clean up period for sequential tables.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalSequentialTableCleanUpPeriod = new GenericSetting<TimeSpan>("HistoricalSequentialTableCleanUpPeriod", TimeSpan.FromHours(1), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.FromMinutes(15) };
        /// <summary>
        ///     Gets the gap past an asynchronous values aggregation's timestamp beyond which a new record starts a new aggregation.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> AsynchronousValuesAggregationThreshold = new GenericSetting<TimeSpan>("AsynchronousValuesAggregationThreshold", TimeSpan.FromSeconds(5), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets how long the quick (frequent sampling) historical data are kept.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalDataQuickKeepPeriod = new GenericSetting<TimeSpan>("HistoricalDataQuickKeepPeriod", TimeSpan.FromDays(7), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets a value indicating whether loading a naming file also applies its network configuration changes.
        /// </summary>
        public static readonly GenericSetting<bool> NetworkNamingApplyConfigurationChanges = new GenericSetting<bool>("NetworkNamingApplyConfigurationChanges", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets the storing of variations aggregation period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalVariationAggregation = new GenericSetting<TimeSpan>("HistoricalVariationAggregation", TimeSpan.FromSeconds(15), FromString.TimeSpan) { ToBackup = true, Validators = new List<GenericSettingValidator<TimeSpan>>(1) { Validators.HistoricalVariationAggregationValidator } };
        /// <summary>
        ///     Gets the historical variations queue process period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> HistoricalVariationsQueueProcessPeriod = new GenericSetting<TimeSpan>("HistoricalVariationsQueueProcessPeriod", TimeSpan.FromSeconds(30), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.FromSeconds(5), Maximum = TimeSpan.FromMinutes(5) };
        /// <summary>
        ///     Gets the historical variations queue number per processed per period.
        /// </summary>
        public static readonly GenericSetting<int> HistoricalVariationsQueueProcessedPerPeriod = new GenericSetting<int>("HistoricalVariationsQueueProcessedPerPeriod", 2000, FromString.Int32) { ToBackup = true, Minimum = 1000 };
        /// <summary>
        ///     Gets the historical variations queue limit.
        /// </summary>
        public static readonly GenericSetting<int> HistoricalVariationsQueueLimit = new GenericSetting<int>("HistoricalVariationsQueueLimit", 10000, FromString.Int32) { ToBackup = true, Minimum = 1000 };
        /// <summary>
        ///     Gets the data transfer initiative (push or pull).
        /// </summary>
        public static readonly GenericSetting<DataTransferInitiative> DataTransferInitiative = new GenericSetting<DataTransferInitiative>("DataTransferInitiative", Dalvato.Go.Constants.Enums.DataTransferInitiative.Pull, FromString.Enumeration<DataTransferInitiative>()) { ToBackup = true };

        /// <summary>
        ///     Gets number of attempts to be made when a push connection fails.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferPushNumberOfAttempts = new GenericSetting<int>("DataTransferPushNumberOfAttempts", 3, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 3 };
        /// <summary>
        ///     Gets maximum delay between attempts.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DataTransferPushAttemptsDelay = new GenericSetting<TimeSpan>("DataTransferPushAttemptsDelay", TimeSpan.FromSeconds(30), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(5) };
        /// <summary>
        ///     Gets maximum time a push connection can take.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DataTransferPushConnectionTimeout = new GenericSetting<TimeSpan>("DataTransferPushConnectionTimeout", TimeSpan.FromMinutes(15), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.FromMinutes(15), Maximum = TimeSpan.FromMinutes(60) };
        /// <summary>
        ///     Gets time after which, after a failed push, a new one shall be performed (unless request is changed).
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DataTransferPushRetryPeriod = new GenericSetting<TimeSpan>("DataTransferPushRetryPeriod", TimeSpan.FromMinutes(15), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.FromMinutes(15), Maximum = TimeSpan.FromMinutes(60) };
        /// <summary>
        ///     Gets the address of the server to push data to.
        /// </summary>
        public static readonly GenericSetting<string> DataTransferPushServer = new GenericSetting<string>("DataTransferPushServer", String.Empty, FromString.String) { ToBackup = true };
        /// <summary>
        ///     Gets the port of the server to push data to.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferPushServerPort = new GenericSetting<int>("DataTransferPushServerPort", 8080, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 65535 };
        /// <summary>
        ///     Gets the address of the backup server to push data to.
        /// </summary>
        public static readonly GenericSetting<string> DataTransferPushBackupServer = new GenericSetting<string>("DataTransferPushBackupServer", String.Empty, FromString.String) { ToBackup = true };
        /// <summary>
        ///     Gets the port of the backup server to push data to.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferPushBackupServerPort = new GenericSetting<int>("DataTransferPushBackupServerPort", 8080, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 65535 };
        /// <summary>
        ///     Gets the server port to be used in pull mode business workflow.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferPullModeServerPort = new GenericSetting<int>("DataTransferPullModeServerPort", 8080, FromString.Int32) { ToBackup = true, IsPublic = true, Minimum = 81, Maximum = 65535, Validators = new List<GenericSettingValidator<int>>(3) { Validators.WebServerHttpClashValidator, Validators.WebServerHttpsClashValidator, Validators.EwsHttpsPortClashValidator }, TranslationEntry = DictionaryConstants.DATA_TRANSFER_PORT, NeedsReboot = true };
        /// <summary>
        ///     Gets a value indicating whether to allow non secure connections (i.e. non https).
        /// </summary>
        public static readonly GenericSetting<bool> DataTransferAllowNonSecureConnections = new GenericSetting<bool>("DataTransferAllowNonSecureConnections", false, FromString.Boolean) { NeedsReboot = true, IsPublic = true };
        /// <summary>
        ///     Gets the maximum number of records that shall be processed before to evaluate chunk size.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferRecordsPerChunk = new GenericSetting<int>("DataTransferRecordsPerChunk", 100, FromString.Int32) { Minimum = 1 };
        /// <summary>
        ///     Gets the maximum size of the transmitted packet.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferMaximumChunkSize = new GenericSetting<int>("DataTransferMaximumChunkSize", 1024, FromString.Int32) { Minimum = 100, Maximum = 5120 };
        /// <summary>
        ///     Gets the DataTransfer Resolver sleep time before to timeout a read from Stream during reading mode.
        /// </summary>
        public static readonly GenericSetting<int> DataTransferServerSleepTimeout = new GenericSetting<int>("DataTransferServerSleepTimeout", 100, FromString.Int32) { Minimum = 1, Maximum = 1000 };
        /// <summary>
        ///     Gets a value to allow a unauthenticated user to request real time data
        /// </summary>
        public static readonly GenericSetting<bool> AllowUnAuthenticatedRealTime = new GenericSetting<bool>("AllowUnAuthenticatedRealTime", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value at least to ensure that a remote data transfer request shall not take place in shorter periods of this
        /// </summary>
        public static readonly GenericSetting<int> MinimumIntervalBetweenRemoteRealTimeRequests = new GenericSetting<int>("RealTimeSamplingCap", 1, FromString.Int32) { Minimum = 1 };
        /// <summary>
        ///     Gets a value at least to ensure that a remote data transfer request shall not take place in shorter periods of this
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DataTransferHistoricalRequestsMinimumInterval = new GenericSetting<TimeSpan>("DataTransferHistoricalRequestsMinimumInterval", TimeSpan.FromMinutes(1), FromString.TimeSpan) { Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets or sets the archive control.
        /// </summary>
        public static readonly GenericSetting<ArchiveControl> ArchiveControl = new ChangelingGenericSetting<ArchiveControl>("ArchiveControl", BusinessObjects.Settings.ArchiveSettings.ArchiveControl.Default, input => BusinessObjects.Settings.ArchiveSettings.ArchiveControl.Deserialize(input)) { ToBackup = true, Serializer = BusinessObjects.Settings.ArchiveSettings.ArchiveControl.Serialize };
        /// <summary>
        ///     Gets or sets the archive latest renewal.
        /// </summary>
        public static readonly GenericSetting<DateTime> ArchiveLatestRenewal = new GenericSetting<DateTime>("ArchiveLatestRenewal", DateTime.MinValue, FromString.DateTime);
        /// <summary>
        ///     Gets the alarm instance weight for archive projection count estimation.
        /// </summary>
        public static readonly GenericSetting<decimal> ArchiveProjectionAlarmInstanceWeight = new GenericSetting<decimal>("ArchiveProjectionAlarmInstanceWeight", 0.1M, FromString.Decimal) { Minimum = 0.0M };

        /// <summary>
        ///     Gets the sampling count threshold for archive projection count estimation.
        /// </summary>
        public static readonly GenericSetting<int> ArchiveProjectionSamplingCountThreshold = new GenericSetting<int>("ArchiveProjectionSamplingCountThreshold", 500, FromString.Int32) { Minimum = 0 };

        /// <summary>
        ///     Gets the sampling time span for archive projection count estimation.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> ArchiveProjectionSamplingTimeSpanThreshold = new GenericSetting<TimeSpan>("ArchiveProjectionSamplingTimeSpanThreshold", TimeSpan.FromDays(2), FromString.TimeSpan) { Minimum = TimeSpan.Zero };

        /// <summary>
        ///     The archive settings which will be effectively applied.
        /// </summary>
        public static readonly GenericSetting<BusinessObjects.Settings.ArchiveSettings.ArchiveSettings> ArchiveSettings = new ChangelingGenericSetting<BusinessObjects.Settings.ArchiveSettings.ArchiveSettings>("ArchiveSettings", BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Default, input => BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Deserialize(input)) { Serializer = BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Serialize };

        /// <summary>
        ///     The archive settings which will be taken into account during next reboot.
        /// </summary>
        public static readonly GenericSetting<BusinessObjects.Settings.ArchiveSettings.ArchiveSettings> ArchiveSettingsNextReboot = new ChangelingGenericSetting<BusinessObjects.Settings.ArchiveSettings.ArchiveSettings>("ArchiveSettingsNextReboot", BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Default, input => BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Deserialize(input)) { ToBackup = true, Serializer = BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Serialize };
        /// <summary>
        ///     Gets the parameters sampler monitor period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> SynchronousSamplingMonitorPeriod = new GenericSetting<TimeSpan>("SynchronousSamplingMonitorPeriod", TimeSpan.FromMinutes(15), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(5) };
        /// <summary>
        ///     Gets the parameters sampler monitor buffer.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> SynchronousSamplingMonitorBuffer = new GenericSetting<TimeSpan>("SynchronousSamplingMonitorBuffer", TimeSpan.FromMinutes(30), FromString.TimeSpan) { Minimum = TimeSpan.Zero };

        /// <summary>
        /// This is the number of consecutive exceptions the synchronous sampling tolerates. It must
        /// be at least 1, and it is included in backups.
        /// </summary>
        public static readonly GenericSetting<int> SynchronousSamplingMaximumConsecutiveExceptions = new GenericSetting<int>("SynchronousSamplingMaximumConsecutiveExceptions", 3, FromString.Int32) { Minimum = 1, ToBackup = true };
        /// <summary>
        ///     Gets the parameters sampler monitor restart policy.
        /// </summary>
        public static readonly GenericSetting<RestartPolicy> SynchronousSamplingMonitorRestartPolicy = new GenericSetting<RestartPolicy>("SynchronousSamplingMonitorRestartPolicy", RestartPolicy.RestartAllowedOutsideAcquisitions, FromString.Enumeration<RestartPolicy>());
        /// <summary>
        ///     Gets the period the SqlServerMonitor waits for before to make the system reboot when needed
        /// </summary>
        public static readonly GenericSetting<TimeSpan> SqlServerMonitorWaitBeforeReboot = new GenericSetting<TimeSpan>("SqlServerMonitorWaitBeforeReboot", TimeSpan.FromMinutes(15), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(5) };
        /// <summary>
        ///     Gets an override value for the database running folder.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseRunningFolderOverride = new GenericSetting<string>("DatabaseRunningFolderOverride", String.Empty, FromString.String);
        /// <summary>
        ///     Gets the database additional connection options.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseAdditionalConnectionOptions = new GenericSetting<string>("DatabaseAdditionalConnectionOptions", "Connection Timeout=30;", FromString.String) { ToBackup = true };
        /// <summary>
        ///     Gets the long operations command timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DatabaseLongCommandTimeout = new GenericSetting<TimeSpan>("DatabaseLongCommandTimeout", TimeSpan.FromMinutes(5), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(30) };
        /// <summary>
        ///     Gets the database DBCC CHECKDB options.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseCheckDbOptions = new GenericSetting<string>("DatabaseCheckDbOptions", ", PHYSICAL_ONLY", FromString.String);
        /// <summary>
        ///     Gets the database server name.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseServerName = new GenericSetting<string>("DatabaseServerName", ".", FromString.String);
        /// <summary>
        ///     Gets the database instance name.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseInstanceName = new GenericSetting<string>("DatabaseInstanceName", String.Empty, FromString.String);
        /// <summary>
        ///     Gets the database name.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseName = new GenericSetting<string>("DatabaseName", "Televis", FromString.String);
        /// <summary>
        ///     Gets the database Windows service name.
        /// </summary>
        public static readonly GenericSetting<string> DatabaseServiceName = new GenericSetting<string>("DatabaseServiceName", "Sql Server (MSSQLSERVER)", FromString.String);
        /// <summary>
        ///     Gets a value indicating whether if the database declared instance shall be always used, or if an instance shall be
        ///     sought first.
        /// </summary>
        public static readonly GenericSetting<bool> DatabaseAlwaysUseDeclaredInstance = new GenericSetting<bool>("DatabaseAlwaysUseDeclaredInstance", true, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether resources hash codes stored in database at the database initial setup shall be
        ///     reconciled (to be set to true after an update or other DB considerable extension performed by means
        ///     of the EtiQube Go file)
        /// </summary>
        public static readonly GenericSetting<bool> DatabaseReconcileResourcesHashCodesAtStartup = new GenericSetting<bool>("DatabaseReconcileResourcesHashCodesAtStartup", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to use integrated security for database access or not.
        /// </summary>
        public static readonly GenericSetting<bool> DatabaseIntegratedSecurity = new GenericSetting<bool>("DatabaseIntegratedSecurity", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to use old synchronous daily maintenance script or not.
        /// </summary>
        public static readonly GenericSetting<bool> DatabaseSynchronousDailyMaintenanceScript = new GenericSetting<bool>("DatabaseSynchronousDailyMaintenanceScript", true, FromString.Boolean);
        /// <summary>
        ///     Gets the connection closing period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> ConnectionClosingPeriod = new GenericSetting<TimeSpan>("ConnectionClosingPeriod", TimeSpan.FromHours(1), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(2) };
        /// <summary>
        ///     Gets a value indicating whether to keep open or not the connection with database server.
        /// </summary>
        public static readonly GenericSetting<bool> ConnectionKeepOpen = new GenericSetting<bool>("ConnectionKeepOpen", true, FromString.Boolean);
        /// <summary>
        ///     Gets or sets the persistence size level indicator.
        /// </summary>
        public static readonly GenericSetting<PersistenceSizeLevel> CurrentPersistenceSizeLevel = new GenericSetting<PersistenceSizeLevel>("CurrentPersistenceSizeLevel", PersistenceSizeLevel.NormalSize, FromString.Enumeration<PersistenceSizeLevel>());
        /// <summary>
        ///     Gets the threshold over which we are in EMERGENCY status due to the Data Database size.
        /// </summary>
        public static readonly GenericSetting<int> DataDatabaseMaximumGbSize = new GenericSetting<int>("DataDatabaseMaximumGbSize", 8, FromString.Int32) { ToBackup = true };
        /// <summary>
        ///     Gets the database maintenance maximum consecutive shrinks.
        /// </summary>
        public static readonly GenericSetting<int> DatabaseMaintenanceMaximumConsecutiveShrinks = new GenericSetting<int>("DatabaseMaintenanceMaximumConsecutiveShrinks", 5, FromString.Int32) { Minimum = 1 };
        /// <summary>
        ///     Gets the recycle period for excess free space.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DatabaseMaintenanceRecyclePeriod = new GenericSetting<TimeSpan>("DatabaseMaintenanceRecyclePeriod", TimeSpan.FromDays(7), FromString.TimeSpan);

        /// <summary>
        ///     Gets the database maintenance time.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DatabaseMaintenanceTime = new GenericSetting<TimeSpan>("DatabaseMaintenanceTime", TimeSpan.FromMinutes(2), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero, Maximum = Time.LastMillisecond.AsTimeSpan };

        /// <summary>
        ///     Gets a value indicating whether to perform database maintenance at application start up or not.
        /// </summary>
        public static readonly GenericSetting<bool> DatabaseMaintenanceAtStartup = new GenericSetting<bool>("DatabaseMaintenanceAtStartup", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets the version of the Televis databse.
        /// </summary>
        public static readonly GenericSetting<Version> DatabaseVersion = new GenericSetting<Version>("DatabaseVersion", PersistenceConstants.STARTING_DATABASE_VERSION, FromString.Version) { Minimum = PersistenceConstants.STARTING_DATABASE_VERSION };
        /// <summary>
        ///     Gets a value indicating whether to use database transaction support or not.
        /// </summary>
        public static readonly GenericSetting<bool> UseTransactions = new GenericSetting<bool>("UseTransactions", true, FromString.Boolean);
        /// <summary>
        ///     Gets the flash report time of look back window.
        /// </summary>
        /// <value>The flash report fall back window.</value>
        public static readonly GenericSetting<TimeSpan> FlashReportFallBackWindow = new GenericSetting<TimeSpan>("FlashReportFallbackWindow", TimeSpan.Zero, FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromHours(24) };
        /// <summary>
        ///     Gets the printing program path.
        /// </summary>
        public static readonly GenericSetting<string> PrintingProgramPath = new GenericSetting<string>("PrintingProgramPath", @"C:\Program Files\SumatraPDF\SumatraPDF.exe", FromString.String);
        /// <summary>
        ///     Gets the printing program arguments.
        /// </summary>
        public static readonly GenericSetting<string> PrintingProgramArguments = new GenericSetting<string>("PrintingProgramArguments", "-print-to-default {0}", FromString.String);
        /// <summary>
        ///     Gets the default report font family.
        /// </summary>
        public static readonly GenericSetting<string> ReportDefaultFontFamily = new GenericSetting<string>("ReportDefaultFontFamily", "Arial", FromString.String);
        /// <summary>
        ///     Gets the SmiSecondary communication port baud rate.
        /// </summary>
        public static readonly GenericSetting<int> SmiSecondaryPortBaudRate = new GenericSetting<int>("SmiSecondaryPortBaudRate", 9600, FromString.Int32) { Minimum = 9600, Maximum = 19200 };
        /// <summary>
        ///     Gets the SmiSecondary communication port parity.
        /// </summary>
        public static readonly GenericSetting<int> SmiSecondaryPortParity = new GenericSetting<int>("SmiSecondaryPortParity", 2, FromString.Int32);
        /// <summary>
        ///     Gets the SmiSecondary communication port data bits.
        /// </summary>
        public static readonly GenericSetting<int> SmiSecondaryPortDataBits = new GenericSetting<int>("SmiSecondaryPortDataBits", 8, FromString.Int32);
        /// <summary>
        ///     Gets the SmiSecondary communication port stop bits.
        /// </summary>
        public static readonly GenericSetting<int> SmiSecondaryPortStopBits = new GenericSetting<int>("SmiSecondaryPortStopBits", 1, FromString.Int32);
        /// <summary>
        ///     Gets the SmiSecondary communication port timeout.
        /// </summary>
        public static readonly GenericSetting<int> SmiSecondaryPortTimeout = new GenericSetting<int>("SmiSecondaryPortTimeout", 300, FromString.Int32) { Minimum = 50, Maximum = 12800 };
        /// <summary>
        ///     Gets the synchronization wait one timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> SynchronizationWaitOneTimeSpan = new GenericSetting<TimeSpan>("SynchronizationWaitOneTimeSpan", TimeSpan.FromHours(1), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(1), Maximum = TimeSpan.FromHours(3) };
        /// <summary>
        ///     Gets the reboot frequency's maximum number of reboots.
        /// </summary>
        public static readonly GenericSetting<int> RebootFrequencyMonitorMaxReboot = new GenericSetting<int>("RebootFrequencyMonitorMaxReboot", 3, FromString.Int32) { Minimum = 1, Maximum = 60 };
        /// <summary>
        ///     Gets reboot frequency's time span.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> RebootFrequencyMonitorTimeSpan = new GenericSetting<TimeSpan>("RebootFrequencyMonitorTimeSpan", TimeSpan.FromMinutes(30), FromString.TimeSpan) { Minimum = TimeSpan.FromMinutes(1), Maximum = TimeSpan.FromHours(3) };
        /// <summary>
        ///     Gets the printer to remove at system startup.
        /// </summary>
        public static readonly GenericSetting<string> PrinterToRemove = new GenericSetting<string>("PrinterToRemove", "", FromString.String);
        /// <summary>
        ///     Gets the device parameter read write sleep time.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DeviceParameterWriteReadSleepTime = new GenericSetting<TimeSpan>("DeviceParameterWriteReadSleepTime", TimeSpan.FromMilliseconds(500), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(10) };
        /// <summary>
        ///     Gets the number of columns for the litegrid when 'Mini supervisor mode' is active
        /// </summary>
        public static readonly GenericSetting<int> LiteGridNumberOfColumns = new GenericSetting<int>("LiteGridNumberOfColumns", 2, FromString.Int32) { Minimum = 1, Maximum = 5, TranslationEntry = DictionaryConstants.NUMBER_OF_COLUMNS_FOR_LITEGRID, NeedsReboot = false };
        /// <summary>
        ///     Gets the web server tables refresh period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> WebRealTimeTableRefresh = new GenericSetting<TimeSpan>("WebRealTimeTableRefresh", TimeSpan.FromMinutes(2), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(15) };
        /// <summary>
        ///     Gets a value indicating whether to display a tooltip onto each of web toolbar items indicating what shall happen
        ///     when clicking on them.
        /// </summary>
        public static readonly GenericSetting<bool> WebToolbarEnableTooltipDisableText = new GenericSetting<bool>("WebToolbarEnableTooltipDisableText", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether to allow or not no-link item selection (item selection shall be always disabled if
        ///     item has got no associated links)
        /// </summary>
        public static readonly GenericSetting<bool> WebAllowNoLinkItemSelection = new GenericSetting<bool>("WebAllowNoLinkItemSelection", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether to show the print flash report command in the historical page.
        /// </summary>
        public static readonly GenericSetting<bool> WebShowPrintFlashReportInHistoricalPage = new GenericSetting<bool>("WebShowPrintFlashReportInHistoricalPage", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets the Web server Http port.
        /// </summary>
        public static readonly GenericSetting<int> WebServerPort = new GenericSetting<int>("WebServerPort", 80, FromString.Int32) { Minimum = 80, Maximum = 80, Validators = new List<GenericSettingValidator<int>>(3) { Validators.WebServerHttpsClashValidator, Validators.EwsHttpsPortClashValidator, Validators.DataTransferPullModeClashValidator }, TranslationEntry = DictionaryConstants.WEB_SERVER_PORT, NeedsReboot = true };
        /// <summary>
        ///     Gets the Web server Https port.
        /// </summary>
        public static readonly GenericSetting<int> WebServerHttpsPort = new GenericSetting<int>("WebServerHttpsPort", 443, FromString.Int32) { ToBackup = true, IsPublic = true, Minimum = 81, Maximum = 65535, Validators = new List<GenericSettingValidator<int>>(3) { Validators.WebServerHttpClashValidator, Validators.EwsHttpsPortClashValidator, Validators.DataTransferPullModeClashValidator }, TranslationEntry = DictionaryConstants.WEB_SERVER_PORT, NeedsReboot = true };
        /// <summary>
        ///     Gets a value indicating whether the web server writes each response before the request ends.
        /// </summary>
        public static readonly GenericSetting<bool> WebServerSynchronousResponse = new GenericSetting<bool>("WebServerSynchronousResponse", false, FromString.Boolean);
        /// <summary>
        ///     Gets the size in bytes of the chunks the web server writes a response in.
        /// </summary>
        public static readonly GenericSetting<int> WebServerResponseChunkSize = new GenericSetting<int>("WebServerResponseChunkSize", 10 * 1024 * 1024, FromString.Int32) { Minimum = 1024 };
        /// <summary>
        ///     Gets the milliseconds an upload waits for more data at the end of the stream.
        /// </summary>
        public static readonly GenericSetting<int> WebServerFileUploadSleepTimeout = new GenericSetting<int>("WebServerFileUploadSleepTimeout", 1000, FromString.Int32) { Minimum = 0 };
        /// <summary>
        ///     Gets the milliseconds the web server's listener sleeps between polls.
        /// </summary>
        public static readonly GenericSetting<int> WebServerSleepTimeout = new GenericSetting<int>("WebServerSleepTimeout", 50, FromString.Int32) { Minimum = 0 };
        /// <summary>
        ///     Gets a value indicating whether plain HTTP connections are allowed besides HTTPS.
        /// </summary>
        public static readonly GenericSetting<bool> WebServerAllowNonsecureConnections = new GenericSetting<bool>("WebServerAllowNonsecureConnections", false, FromString.Boolean);
        /// <summary>
        ///     Gets the id of the interface of the algorithm devices.
        /// </summary>
        public static readonly GenericSetting<int> AlgorithmsInterfaceIdentifier = new GenericSetting<int>("AlgorithmsInterfaceIdentifier", Ids.InterfaceCoordinates.AlgorithmsInterfaceId, FromString.Int32);
        /// <summary>
        ///     Gets a value indicating whether to show or not to show the start/stop popup window.
        /// </summary>
        public static readonly GenericSetting<bool> ShowStartStopPopup = new GenericSetting<bool>("ShowStartStopPopup", true, FromString.Boolean) { IsPublic = true, ToBackup = true, NeedsReboot = false, Tags = { "Others" }, TranslationEntry = DictionaryConstants.SHOW_START_STOP_POPUP };
        /// <summary>
        ///     Gets the Web historical timeout interval.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> WebHistoricalQueryWarningTimeout = new GenericSetting<TimeSpan>("WebHistoricalQueryWarningTimeout", TimeSpan.FromMinutes(1), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets the Web multi parameters write timeout
        /// </summary>
        public static readonly GenericSetting<TimeSpan> WebMultiParameterWriteWarningTimeout = new GenericSetting<TimeSpan>("WebMultiParameterWriteWarningTimeout", TimeSpan.FromMinutes(1), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets a value indicating whether to use queues or to directly dispatch routing requests in connection factory.
        /// </summary>
        public static readonly GenericSetting<bool> UseQueueInConnectionFactory = new GenericSetting<bool>("UseQueueInConnectionFactory", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets the Emergency alarm recipient.
        /// </summary>
        public static readonly GenericSetting<string> EmergencyAlarmRecipient = new GenericSetting<string>("EmergencyAlarmRecipient", "sms: +390000000", FromString.String) { ToBackup = true, IsPublic = true, Validators = new List<GenericSettingValidator<string>>(1) { (s, c) => SimplifiedRoutingList.Validate(s, c) }, TranslationEntry = DictionaryConstants.EMERGENCY_ALARM_RECIPIENT, NeedsReboot = false };
        /// <summary>
        ///     Gets the default email address.
        /// </summary>
        public static readonly GenericSetting<string> DefaultEmailAddress = new GenericSetting<string>("DefaultEmailAddress", "change@email.address", FromString.String);
        /// <summary>
        ///     Gets the default phone number.
        /// </summary>
        public static readonly GenericSetting<string> DefaultPhoneNumber = new GenericSetting<string>("DefaultPhoneNumber", "+390000000", FromString.String);
        /// <summary>
        ///     Gets the router estimated timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> RouterEstimatedTimeout = new GenericSetting<TimeSpan>("RouterEstimatedTimeout", TimeSpan.FromSeconds(15), FromString.TimeSpan) { Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets the router natural send timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> RouterGeneralSendTimeout = new GenericSetting<TimeSpan>("RouterGeneralSendTimeout", TimeSpan.FromSeconds(60), FromString.TimeSpan) { ToBackup = true, Minimum = TimeSpan.FromSeconds(15) };
        /// <summary>
        ///     Gets the period to wait between the command reception and the execution of relay switch.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> SwitchRelayActionTestDuration = new GenericSetting<TimeSpan>("SwitchRelayActionTestDuration", TimeSpan.FromSeconds(2), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(0), Maximum = TimeSpan.FromSeconds(60) };
        /// <summary>
        ///     Gets the merge timeout for sms
        /// </summary>
        public static readonly GenericSetting<TimeSpan> QueueMergeTimeoutSms = new GenericSetting<TimeSpan>("QueueMergeTimeoutSms", TimeSpan.FromMinutes(1), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(60) };
        /// <summary>
        ///     Gets the merge timeout for default
        /// </summary>
        public static readonly GenericSetting<TimeSpan> QueueMergeTimeoutDefault = new GenericSetting<TimeSpan>("QueueMergeTimeoutDefault", TimeSpan.Zero, FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(60) };
        /// <summary>
        ///     Gets the merge timeout for email
        /// </summary>
        public static readonly GenericSetting<TimeSpan> QueueMergeTimeoutEmail = new GenericSetting<TimeSpan>("QueueMergeTimeoutEmail", TimeSpan.FromMinutes(1), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(60) };
        /// <summary>
        ///     Gets the merge timeout for Twin
        /// </summary>
        public static readonly GenericSetting<TimeSpan> QueueMergeTimeoutTwin = new GenericSetting<TimeSpan>("QueueMergeTimeoutTwin", TimeSpan.Zero, FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(60) };
        /// <summary>
        ///     Gets or sets the alarm retry duration.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TwinAlarmActionDuration = new GenericSetting<TimeSpan>("TwinAlarmActionDuration", TimeSpan.FromHours(1), FromString.TimeSpan) { ToBackup = true, IsPublic = true, Tags = { "Twin" }, Minimum = TimeSpan.FromSeconds(0), Maximum = TimeSpan.FromDays(30), TranslationEntry = DictionaryConstants.TWIN_ALARM_RETRY_DURATION, NeedsReboot = true };
        /// <summary>
        ///     Gets or sets the alarm retry timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TwinAlarmRetryTimeout = new GenericSetting<TimeSpan>("TwinAlarmRetryTimeout", TimeSpan.FromMinutes(1), FromString.TimeSpan) { ToBackup = true, IsPublic = true, Tags = { "Twin" }, Minimum = TimeSpan.FromSeconds(0), Maximum = TimeSpan.FromDays(30), TranslationEntry = DictionaryConstants.TWIN_ALARM_RETRY_TIMEOUT, NeedsReboot = true };
        /// <summary>
        ///     Gets or sets the life test action duration.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TwinLifeTestActionDuration = new GenericSetting<TimeSpan>("TwinLifeTestActionDuration", TimeSpan.FromHours(1), FromString.TimeSpan) { ToBackup = true, IsPublic = true, Tags = { "Twin" }, Minimum = TimeSpan.FromSeconds(0), Maximum = TimeSpan.FromDays(30), TranslationEntry = DictionaryConstants.TWIN_LIFE_TEST_ACTION_DURATION, NeedsReboot = true };
        /// <summary>
        ///     Gets or sets the life test delay.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TwinLifeTestDelay = new GenericSetting<TimeSpan>("TwinLifeTestDelay", TimeSpan.FromMinutes(15), FromString.TimeSpan) { ToBackup = true, IsPublic = true, Tags = { "Twin" }, Minimum = TimeSpan.FromSeconds(0), TranslationEntry = DictionaryConstants.TWIN_LIFE_TEST_DELAY, NeedsReboot = true };
        /// <summary>
        ///     Gets or sets the life test interval.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TwinLifeTestInterval = new GenericSetting<TimeSpan>("TwinLifeTestInterval", TimeSpan.FromHours(1), FromString.TimeSpan) { ToBackup = true, IsPublic = true, Tags = { "Twin" }, Minimum = TimeSpan.FromMinutes(1), Maximum = TimeSpan.FromDays(30), TranslationEntry = DictionaryConstants.TWIN_LIFE_TEST_PERIOD, NeedsReboot = true };
        /// <summary>
        ///     Gets or sets the life test retry timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TwinLifeTestRetryTimeout = new GenericSetting<TimeSpan>("TwinLifeTestRetryTimeout", TimeSpan.FromMinutes(1), FromString.TimeSpan) { ToBackup = true, IsPublic = true, Tags = { "Twin" }, Minimum = TimeSpan.FromSeconds(0), Maximum = TimeSpan.FromDays(30), TranslationEntry = DictionaryConstants.TWIN_LIFE_TEST_RETRY_TIMEOUT, NeedsReboot = true };
        /// <summary>
        ///     Gets the number of times a Ethernet only acquisition shall be tried.
        /// </summary>
        public static readonly GenericSetting<int> TwinNumberOfIpAddressOnlyAttempts = new GenericSetting<int>("TwinNumberOfEthernetOnlyAttempts", 0, FromString.Int32) { Minimum = 0 };
        /// <summary>
        ///     Determines whether to use or not the system SmtpWrapper.
        /// </summary>
        public static readonly GenericSetting<bool> UseSystemMailWrapper = new RouterGenericSetting<bool>("UseSystemMailWrapper", true, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Determines whether to use or not the MailKit library.
        /// </summary>
        public static readonly GenericSetting<bool> UseMailKit = new RouterGenericSetting<bool>("UseMailKit", false, FromString.Boolean) { ToBackup = true };
        /// <summary>
        ///     Gets a value indicating whether to enable or not SSL with system mail.
        /// </summary>
        public static readonly GenericSetting<bool> EnableSslWithSystemMail = new RouterGenericSetting<bool>("EnableSslWithSystemMail", true, FromString.Boolean) { ToBackup = true, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.EMAIL_SERVER_ENABLE_SSL_WITH_SYSTEM_MAIL };
        /// <summary>
        ///     Gets a value indicating whether to accept invalid certificates when SSL is used with system mail.
        /// </summary>
        public static readonly GenericSetting<bool> AcceptInvalidCertificateWhenSslWithSystemMail = new RouterGenericSetting<bool>("AcceptInvalidCertificateWhenSslWithSystemMail", false, FromString.Boolean) { ToBackup = true, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.EMAIL_SERVER_ACCEPT_INVALID_CERTIFICATE_WHEN_SSL_WITH_SYSTEM_MAIL };
        /// <summary>
        ///     Gets a value indicating whether to use or ignore SMTP server SMTP authentication capability.
        /// </summary>
        public static readonly GenericSetting<bool> AccountAuthenticationIsRequired = new RouterGenericSetting<bool>("AccountAuthenticationRequired", true, FromString.Boolean) { ToBackup = true, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.IS_EMAIL_ACCOUNT_AUTHENTICATION_REQUIRED, RouterFieldText = required => (!required).ToString() };
        /// <summary>
        ///     Gets a value indicating whether to allow or not STARTTLS.
        /// </summary>
        public static readonly GenericSetting<bool> AllowStartTls = new RouterGenericSetting<bool>("AllowStartTls", false, FromString.Boolean) { IsPublic = false, TranslationEntry = DictionaryConstants.ALLOW_STARTTLS };
        /// <summary>
        ///     Gets the email account name.
        /// </summary>
        public static readonly GenericSetting<string> EmailAccountName = new RouterGenericSetting<string>("EmailAccountName", String.Empty, FromString.String) { ToBackup = true, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.EMAIL_ACCOUNT_NAME };
        /// <summary>
        ///     Gets the email account password
        /// </summary>
        public static readonly GenericSetting<string> EmailAccountPassword = new RouterGenericSetting<string>("EmailAccountPassword", String.Empty, PasswordSerializer.Deserialize) { ToBackup = true, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.EMAIL_ACCOUNT_PASSWORD, Serializer = PasswordSerializer.Serialize };
        /// <summary>
        ///     Gets the email server address.
        /// </summary>
        public static readonly GenericSetting<string> EmailServerAddress = new RouterGenericSetting<string>("EmailServerAddress", String.Empty, FromString.String) { ToBackup = true, IsPublic = true, Tags = { "Email" }, Validators = new List<GenericSettingValidator<string>>(1) { Validators.ServerAddressValidator }, TranslationEntry = DictionaryConstants.EMAIL_SERVER_ADDRESS };
        /// <summary>
        ///     Gets the email server port.
        /// </summary>
        public static readonly GenericSetting<int> EmailServerPort = new RouterGenericSetting<int>("EmailServerPort", 25, FromString.Int32) { ToBackup = true, IsPublic = true, Tags = { "Email" }, Minimum = 1, Maximum = 65535, TranslationEntry = DictionaryConstants.EMAIL_SERVER_PORT };
        /// <summary>
        ///     Gets the email server timeout setting.
        /// </summary>
        public static readonly GenericSetting<int> EmailServerTimeout = new RouterGenericSetting<int>("EmailServerTimeout", 10000, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 180000, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.EMAIL_SERVER_TIMEOUT };
        /// <summary>
        ///     Gets the email sender address.
        /// </summary>
        public static readonly GenericSetting<string> EmailSenderName = new RouterGenericSetting<string>("EmailSenderName", "change@email.address", FromString.String) { ToBackup = true, IsPublic = true, Tags = { "Email" }, TranslationEntry = DictionaryConstants.EMAIL_SENDER_ADDRESS };
        /// <summary>
        ///     Gets or sets the email client id.
        /// </summary>
        /// <value>The email client id.</value>
        public static readonly GenericSetting<string> EmailClientId = new RouterGenericSetting<string>("EmailClientId", "localhost.localdomain", FromString.String) { ToBackup = true, IsPublic = true, Tags = { "Email" }, Validators = new List<GenericSettingValidator<string>>(1) { Validators.ServerAddressValidator }, TranslationEntry = DictionaryConstants.EMAIL_CLIENT_ID };
        /// <summary>
        ///     Gets the email primary medium of data transfer.
        /// </summary>
        public static readonly GenericSetting<MediumCompatibility> EMailPrimaryMedium = new RouterGenericSetting<MediumCompatibility>("EMailPrimaryMedium", MediumCompatibility.NativeEthernet, FromString.Enumeration<MediumCompatibility>()) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.EMAIL_PRIMARY_MEDIUM, AllowedValues = { MediumCompatibility.NativeEthernet, MediumCompatibility.DialUpGSM, MediumCompatibility.DialUpPSTN, MediumCompatibility.GPRS } };
        /// <summary>
        ///     Gets the email secondary medium of data transfer.
        /// </summary>
        public static readonly GenericSetting<MediumCompatibility> EMailSecondaryMedium = new RouterGenericSetting<MediumCompatibility>("EMailSecondaryMedium", MediumCompatibility.DialUpGSM, FromString.Enumeration<MediumCompatibility>()) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.EMAIL_SECONDARY_MEDIUM, AllowedValues = { MediumCompatibility.None, MediumCompatibility.NativeEthernet, MediumCompatibility.DialUpGSM, MediumCompatibility.DialUpPSTN, MediumCompatibility.GPRS } };
        /// <summary>
        ///     Gets the phone primary medium of data transfer.
        /// </summary>
        public static readonly GenericSetting<MediumCompatibility> PhonePrimaryMedium = new RouterGenericSetting<MediumCompatibility>("PhonePrimaryMedium", MediumCompatibility.PhoneGSM, FromString.Enumeration<MediumCompatibility>()) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.PHONE_PRIMARY_MEDIUM, AllowedValues = { MediumCompatibility.PhoneGSM, MediumCompatibility.PhonePSTN } };
        /// <summary>
        ///     Gets the phone secondary medium of data transfer.
        /// </summary>
        public static readonly GenericSetting<MediumCompatibility> PhoneSecondaryMedium = new RouterGenericSetting<MediumCompatibility>("PhoneSecondaryMedium", MediumCompatibility.PhonePSTN, FromString.Enumeration<MediumCompatibility>()) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.PHONE_SECONDARY_MEDIUM, AllowedValues = { MediumCompatibility.None, MediumCompatibility.PhoneGSM, MediumCompatibility.PhonePSTN } };
        /// <summary>
        ///     Gets the field strength low alarm threshold.
        /// </summary>
        public static readonly GenericSetting<int> FieldStrengthLowerThreshold = new GenericSetting<int>("FieldStrengthLowThreshold", 40, FromString.Int32) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.MODEM_SIGNAL_STRENGTH_LOWER_ALARM_THRESHOLD, Minimum = 1, Maximum = 100, NeedsReboot = false };
        /// <summary>
        ///     Gets the disk out of space threshold.
        /// </summary>
        public static readonly GenericSetting<ulong> DiskOutOfSpaceThreshold = new GenericSetting<ulong>("DiskOutOfSpaceThreshold", 16106127360, ByteAmountSerializer.Deserialize) { Serializer = ByteAmountSerializer.Serialize, ToBackup = true, IsPublic = true, Minimum = 0, Maximum = 1024L * 1024L * 1024L * 1024L, NeedsReboot = false };
        /// <summary>
        ///     Gets the field strength update period.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> FieldStrengthUpdatePeriod = new GenericSetting<TimeSpan>("FieldStrengthUpdatePeriod", TimeSpan.FromMinutes(5), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromHours(1) };
        /// <summary>
        ///     Gets the SMS alphabet in use.
        /// </summary>
        public static readonly GenericSetting<SmsAlphabet> SmsAlphabetInUse = new RouterGenericSetting<SmsAlphabet>("SmsAlphabetInUse", SmsAlphabet.Standard7Bit, FromString.Enumeration<SmsAlphabet>()) { ToBackup = true, IsPublic = true, Tags = { "SMS" }, TranslationEntry = new TranslationEntry(1, 942, null), NeedsReboot = false, AllowedValues = { SmsAlphabet.Standard7Bit, SmsAlphabet.UCS2, SmsAlphabet.Russian7Bit } };
        /// <summary>
        ///     Gets a value indicating whether SOCKS authentication is enabled.
        /// </summary>
        public static readonly GenericSetting<bool> EnableSocksAuthentication = new GenericSetting<bool>("EnableSocksAuthentication", false, FromString.Boolean) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.IS_SOCKS_AUTHENTICATION_ENABLED, NeedsReboot = true };
        /// <summary>
        ///     Gets the proxy version.
        /// </summary>
        public static readonly GenericSetting<ESocksType> SocksVersion = new GenericSetting<ESocksType>("SocksVersion", ESocksType.Socks5, FromString.Enumeration<ESocksType>()) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.SOCKS_PROTOCOL_VERSION, NeedsReboot = true, AllowedValues = { ESocksType.Socks4, ESocksType.Socks4a, ESocksType.Socks5, ESocksType.HTTP } };
        /// <summary>
        ///     Gets a value indicating if the Proxy shall be used or not for local addresses.
        /// </summary>
        public static readonly GenericSetting<bool> IgnoreProxyForLocalAddresses = new GenericSetting<bool>("IgnoreProxyForLocalAddresses", true, FromString.Boolean) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.IGNORE_PROXY_FOR_LOCAL_ADDRESSES, NeedsReboot = true };
        /// <summary>
        ///     Gets a value indicating if the Domain resolution shall be done via dns or via proxy.
        /// </summary>
        public static readonly GenericSetting<DomainResolutionPolicy> DomainResolutionPolicySetting = new GenericSetting<DomainResolutionPolicy>("DomainResolutionPolicy", DomainResolutionPolicy.ViaDNS, FromString.Enumeration<DomainResolutionPolicy>()) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.DOMAIN_RESOLUTION_POLICY, NeedsReboot = true, AllowedValues = { DomainResolutionPolicy.ViaDNS, DomainResolutionPolicy.ViaProxy } };
        /// <summary>
        ///     Gets the Socks server address.
        /// </summary>
        public static readonly GenericSetting<string> SocksServerAddress = new GenericSetting<string>("SocksServerAddress", String.Empty, FromString.String) { ToBackup = true, IsPublic = true, Validators = new List<GenericSettingValidator<string>>(1) { Validators.ServerAddressValidator }, TranslationEntry = DictionaryConstants.SOCKS_SERVER_ADDRESS, NeedsReboot = true };
        /// <summary>
        ///     Gets the socks server port.
        /// </summary>
        public static readonly GenericSetting<int> SocksServerPort = new GenericSetting<int>("SocksServerPort", 1080, FromString.Int32) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.SOCKS_SERVER_PORT, NeedsReboot = true };
        /// <summary>
        ///     Gets the socks server user.
        /// </summary>
        public static readonly GenericSetting<string> SocksServerUser = new GenericSetting<string>("SocksServerUser", String.Empty, FromString.String) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.SOCKS_SERVER_USER, NeedsReboot = true };
        /// <summary>
        ///     Gets the socks server password.
        /// </summary>
        public static readonly GenericSetting<string> SocksServerPassword = new GenericSetting<string>("SocksServerPassword", String.Empty, PasswordSerializer.Deserialize) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.SOCKS_SERVER_PASSWORD, NeedsReboot = true, Serializer = PasswordSerializer.Serialize };
        /// <summary>
        ///     Gets the http proxy expected reply.
        /// </summary>
        public static readonly GenericSetting<string> HttpProxyConnectExpectedReply = new GenericSetting<string>("HttpProxyExpectedReply", "\"HTTP/1.0 200 Connection established\"", FromString.String);
        /// <summary>
        ///     Gets the http proxy end of reply.
        /// </summary>
        public static readonly GenericSetting<string> HttpProxyConnectEndOfReply = new GenericSetting<string>("HttpProxyConnectEndOfReply", "\"\\r\\n\\r\\n\"", FromString.String);
        /// <summary>
        ///     Gets the email template.
        /// </summary>
        public static readonly GenericSetting<string> EmailTemplate = new GenericSetting<string>("EmailTemplate", "Email.frm", FromString.String);
        /// <summary>
        ///     Gets the email life test ttemplate.
        /// </summary>
        public static readonly GenericSetting<string> EmailLifeTestTemplate = new GenericSetting<string>("EmailLifeTestTemplate", "EmailLifeTest.frm", FromString.String);
        /// <summary>
        ///     Gets a value indicating whether to make email life test visible or not.
        /// </summary>
        public static readonly GenericSetting<bool> EmailLifeTestVisible = new GenericSetting<bool>("EmailLifeTestVisible", true, FromString.Boolean);
        /// <summary>
        ///     Gets email life test recipient.
        /// </summary>
        public static readonly GenericSetting<string> EmailLifeTestRecipient = new GenericSetting<string>("EmailLifeTestRecipient", String.Empty, FromString.String) { IsPublic = true, TranslationEntry = DictionaryConstants.EMAIL_LIFE_TEST_RECIPIENT, NeedsReboot = false };
        /// <summary>
        ///     Gets email life test interval.
        /// </summary>
        public static readonly GenericSetting<int> EmailLifeTestInterval = new GenericSetting<int>("EmailLifeTestInterval", 6, FromString.Int32) { Minimum = 1, Maximum = 24, IsPublic = true, TranslationEntry = DictionaryConstants.EMAIL_LIFE_TEST_INTERVAL, NeedsReboot = true };
        /// <summary>
        ///     Gets email life test starting hour.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> EmailLifeTestStartingHour = new GenericSetting<TimeSpan>("EmailLifeTestStartingHour", TimeSpan.FromHours(5), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromDays(1), IsPublic = true, TranslationEntry = DictionaryConstants.EMAIL_LIFE_TEST_STARTING_HOUR, NeedsReboot = true };
        /// <summary>
        ///     Gets flag to determine if a PSTN modem is installed.
        /// </summary>
        public static readonly GenericSetting<bool> PstnDialUpEnabled = new ConnectionGenericSetting<bool>("PstnDialUpEnabled", false, FromString.Boolean, MediumCompatibility.DialUpPSTN) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.PSTN_DIAL_UP_ENABLED, NeedsReboot = false };

        /// <summary>
        ///     Gets the phone number to use when in dial up mode.
        /// </summary>
        public static readonly GenericSetting<string> PstnDialUpPhoneNumber = new ConnectionGenericSetting<string>("PstnDialUpPhoneNumber", String.Empty, FromString.String, MediumCompatibility.DialUpPSTN) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.PSTN_DIAL_UP_PHONE_NUMBER, NeedsReboot = true };

        /// <summary>
        ///     Gets the login.
        /// </summary>
        public static readonly GenericSetting<string> PstnDialUpUser = new ConnectionGenericSetting<string>("PstnDialUpUser", String.Empty, FromString.String, MediumCompatibility.DialUpPSTN) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.PSTN_DIAL_UP_USER, NeedsReboot = true };

        /// <summary>
        ///     Gets the password.
        /// </summary>
        public static readonly GenericSetting<string> PstnDialUpPassword = new ConnectionGenericSetting<string>("PstnDialUpPassword", String.Empty, PasswordSerializer.Deserialize, MediumCompatibility.DialUpPSTN) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.PSTN_DIAL_UP_PASSWORD, NeedsReboot = true, Serializer = PasswordSerializer.Serialize };

        /// <summary>
        ///     Gets a value indicating whether to enable GSM Dial Up or not.
        /// </summary>
        public static readonly GenericSetting<bool> EnableGsmDialUp = new ConnectionGenericSetting<bool>("EnableGsmDialUp", false, FromString.Boolean, MediumCompatibility.DialUpGSM) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.GSM_DIAL_UP_ENABLE, NeedsReboot = false };

        /// <summary>
        ///     Gets the dial-up phone number.
        /// </summary>
        public static readonly GenericSetting<string> GsmDialUpPhoneNumber = new ConnectionGenericSetting<string>("GsmDialUpPhoneNumber", String.Empty, FromString.String, MediumCompatibility.DialUpGSM) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.GSM_DIAL_UP_PHONE_NUMBER, NeedsReboot = true };

        /// <summary>
        ///     Gets the login.
        /// </summary>
        public static readonly GenericSetting<string> GsmDialUpUser = new ConnectionGenericSetting<string>("GsmDialUpUser", String.Empty, FromString.String, MediumCompatibility.DialUpGSM) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.GSM_DIAL_UP_USER, NeedsReboot = true };

        /// <summary>
        ///     Gets the password.
        /// </summary>
        public static readonly GenericSetting<string> GsmDialUpPassword = new ConnectionGenericSetting<string>("GsmDialUpPassword", String.Empty, PasswordSerializer.Deserialize, MediumCompatibility.DialUpGSM) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.GSM_DIAL_UP_PASSWORD, NeedsReboot = true, Serializer = PasswordSerializer.Serialize };

        /// <summary>
        ///     Gets a value indicating whether to enable GPRS dial up or not.
        /// </summary>
        public static readonly GenericSetting<bool> EnableGprsDialUp = new ConnectionGenericSetting<bool>("EnableGprsDialUp", false, FromString.Boolean, MediumCompatibility.GPRS) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.ENABLE_GPRS_DIAL_UP, NeedsReboot = false };

        /// <summary>
        ///     Gets the GPRS APN – string number of the access point (determines the type of service).
        /// </summary>
        public static readonly GenericSetting<string> GprsApn = new ConnectionGenericSetting<string>("GprsApn", String.Empty, FromString.String, MediumCompatibility.GPRS) { ToBackup = true, IsPublic = true, Tags = { "Media" }, TranslationEntry = DictionaryConstants.GPRSAPN, NeedsReboot = true };
        /// <summary>
        ///     Gets the connection factory timeout setting.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> ConnectionFactoryTimeout = new GenericSetting<TimeSpan>("ConnectionFactoryTimeout", TimeSpan.FromSeconds(15), FromString.TimeSpan) { Minimum = TimeSpan.FromSeconds(1), Maximum = TimeSpan.FromMinutes(5) };
        /// <summary>
        ///     Gets the Bus Adapter policy settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> BusAdapter = new ChangelingGenericSetting<FieldbusPolicy>("BusAdapter", new FieldbusPolicy(300, 0, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the radio adapter policy settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> RadioAdapter = new ChangelingGenericSetting<FieldbusPolicy>("RadioAdapter", new FieldbusPolicy(800, 0, 5, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the smart adapter settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> SmartAdapter = new ChangelingGenericSetting<FieldbusPolicy>("SmartAdapter", new FieldbusPolicy(600, 0, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the LAN adapter settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> LanAdapter = new ChangelingGenericSetting<FieldbusPolicy>("LanAdapter", new FieldbusPolicy(2000, 500, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the LAN adapter over WiFi settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> LanAdapterWiFi = new ChangelingGenericSetting<FieldbusPolicy>("LanAdapterWiFi", new FieldbusPolicy(2000, 500, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the LAN adapter with Radio settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> LanAdapterWithRadio = new ChangelingGenericSetting<FieldbusPolicy>("LanAdapterWithRadio", new FieldbusPolicy(3000, 800, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the ethernet adapter settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> EthernetAdapter = new ChangelingGenericSetting<FieldbusPolicy>("EthernetAdapter", new FieldbusPolicy(1500, 100, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets the ModBus TCP adapter settings.
        /// </summary>
        public static readonly GenericSetting<FieldbusPolicy> ModbusTcpAdapter = new ChangelingGenericSetting<FieldbusPolicy>("ModbusTcpAdapter", new FieldbusPolicy(1500, 100, 2, 2), FieldbusPolicy.Deserialize) { Serializer = FieldbusPolicy.Serialize };
        /// <summary>
        ///     Gets maximum number of interfaces allowed on network adapters like Ethernet or ModbusTCP
        /// </summary>
        public static readonly GenericSetting<int> ModbusTcpMaxInterfaces = new GenericSetting<int>("ModbusTcpMaxInterfaces", 16, FromString.Int32) { Minimum = 0, Maximum = 50 };
        /// <summary>
        ///     Gets the Comm/TCP interface connected underlying hardware object deserialization wait time.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DataAcquisitionInterfaceDeserializationWaitTime = new GenericSetting<TimeSpan>("DataAcquisitionInterfaceDeserializationWaitTime", TimeSpan.Zero, FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromMinutes(1) };
        /// <summary>
        ///     Gets the acquisition dead time.
        /// </summary>
        public static readonly GenericSetting<int> AcquisitionDeadTime = new GenericSetting<int>("AcquisitionDeadTime", 15, FromString.Int32) { Minimum = 0, Maximum = 600 };
        /// <summary>
        ///     Gets a value indicating whether to pre-load device drivers or not.
        /// </summary>
        public static readonly GenericSetting<bool> PreLoadDeviceDrivers = new GenericSetting<bool>("PreLoadDeviceDrivers", true, FromString.Boolean);
        /// <summary>
        ///     Gets Televis port to be used in Televis protocol legacy networks (e.g. for connecting to Comm/TCP)
        /// </summary>
        public static readonly GenericSetting<int> LanAdapterTelevisPort = new GenericSetting<int>("LanAdapterTelevisPort", 56789, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 65535 };
        /// <summary>
        ///     Gets Dalvato Standard port to be used in Dalvato Standard protocol legacy networks (e.g. for connecting to Dalvato
        ///     Devices Adapter LAN 3)
        /// </summary>
        public static readonly GenericSetting<int> LanAdapterTransparentPort = new GenericSetting<int>("LanAdapterTransparentPort", 45678, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 65535 };
        /// <summary>
        ///     Gets the port towards which to connect when talking to the ModBus TCP interface of Dalvato controllers
        /// </summary>
        public static readonly GenericSetting<int> ModbusTcpPortForAlgorithms = new GenericSetting<int>("ModbusTcpPort", 802, FromString.Int32) { ToBackup = true, Minimum = 1, Maximum = 65535 };
        /// <summary>
        ///     Gets the service port on which to activate the ModBus TCP service.
        /// </summary>
        public static readonly GenericSetting<int> ModbusSlaveServiceTcpPort = new GenericSetting<int>("ModbusSlaveServiceTcpPort", 502, FromString.Int32) { ToBackup = true, Minimum = -1, Maximum = 65535 };
        /// <summary>
        ///     Gets a value indicating whether, in Modbus TCP, address normalization with J-Bus register addressing shall be
        ///     performed or not.
        /// </summary>
        public static readonly GenericSetting<bool> ModbusTcpJBusRegisterAddressing = new GenericSetting<bool>("ModbusTcpJBusRegisterAddressing", true, FromString.Boolean);

        /// <summary>
        ///     Gets the threshold after which an auto acquisition due to a hardware resource change with timeout resources shall
        ///     timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> AutoAcquisitionTimeoutThreshold = new GenericSetting<TimeSpan>("AutoAcquisitionTimeoutThreshold", TimeSpan.FromMinutes(30), FromString.TimeSpan) { Minimum = TimeSpan.Zero, ToBackup = true };

        /// <summary>
        ///     Gets the device buffer (per device hardware serializer) upper bound.
        /// </summary>
        public static readonly GenericSetting<int> DeviceBufferUpperBound = new GenericSetting<int>("DeviceBufferUpperBound", -1, FromString.Int32) { ToBackup = true, Minimum = -1 };
        /// <summary>
        ///     Gets the data acquisition interface check time out.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> DataAcquisitionInterfaceCheckTimeout = new GenericSetting<TimeSpan>("DataAcquisitionInterfaceCheckTimeout", TimeSpan.FromSeconds(5), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromSeconds(30) };
        /// <summary>
        ///     Gets the interval between the time a resource has been enqueued and the time it can be dequeued.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> ResourceValueChangedTimeout = new GenericSetting<TimeSpan>("ResourceValueChangedTimeout", TimeSpan.Zero, FromString.TimeSpan) { Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets a value indicating whether the serial port shall be closed and opened during a data acquisition retry.
        /// </summary>
        public static readonly GenericSetting<bool> DataAcquisitionCloseAndOpenSerialPortOnError = new GenericSetting<bool>("DataAcquisitionCloseAndOpenSerialPortOnError", true, FromString.Boolean);
        /// <summary>
        ///     Gets the number of attempts that shall be made in each protocol before to give up with a device's acquisition.
        /// </summary>
        public static readonly GenericSetting<int> AutoDiscoveryAttemptsPerProtocol = new GenericSetting<int>("AutoDiscoveryAttemptsPerProtocol", 1, FromString.Int32) { Minimum = -1, Maximum = 1000000 };
        /// <summary>
        ///     Gets the timeout which an attempt can last. Zero equals to infinite timeout.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> AutoDiscoveryTimeout = new GenericSetting<TimeSpan>("AutoDiscoveryTimeout", TimeSpan.FromHours(1), FromString.TimeSpan) { Minimum = TimeSpan.Zero, Maximum = TimeSpan.FromSeconds(30) };
        /// <summary>
        ///     Gets a value indicating whether if a global no link is detected then network tasks shall be restarted.
        /// </summary>
        public static readonly GenericSetting<bool> AutoResetNetworkOnGlobalNoLink = new GenericSetting<bool>("AutoResetNetworkOnGlobalNoLink", true, FromString.Boolean);
        /// <summary>
        ///     Numeric resources required visualization precision (-1 = no rounding, 0..10 = number of digits after decimal point)
        /// </summary>
        public static readonly GenericSetting<int> AlgorithmNumericResourcesVisualizationPrecision = new GenericSetting<int>("AlgorithmNumericResourcesVisualizationPrecision", 2, FromString.Int32) { Minimum = -1, Maximum = 10 };
        /// <summary>
        ///     Gets the ews language.
        /// </summary>
        /// <value>The ews language.</value>
        public static readonly LanguageGenericSetting EwsLanguage = new LanguageGenericSetting("EwsLanguage", "en-GB") { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.LANGUAGE, NeedsReboot = false };
        /// <summary>
        ///     Gets a value indicating whether Ethernet Web Service is enabled or disabled.
        /// </summary>
        public static readonly GenericSetting<bool> EwsEnabled = new GenericSetting<bool>("EwsEnabled", false, FromString.Boolean) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.ENABLED, NeedsReboot = true };
        /// <summary>
        ///     Gets the port number for https communications.
        /// </summary>
        public static readonly GenericSetting<int> EwsHttpsPort = new GenericSetting<int>("EwsHttpsPort", 4433, FromString.Int32) { ToBackup = true, IsPublic = true, TranslationEntry = DictionaryConstants.PORT, Minimum = 81, Maximum = 65535, Validators = new List<GenericSettingValidator<int>>(3) { Validators.WebServerHttpClashValidator, Validators.WebServerHttpsClashValidator, Validators.DataTransferPullModeClashValidator }, NeedsReboot = true };
        /// <summary>
        ///     Gets the EWS invalid coordinates this alarm period.
        /// </summary>
        /// <value>The EWS invalid id request alarm period.</value>
        public static readonly GenericSetting<TimeSpan> EwsInvalidIdRequestAlarmPeriod = new GenericSetting<TimeSpan>("EwsInvalidIdRequestAlarmPeriod", TimeSpan.FromMinutes(15), FromString.TimeSpan) { Minimum = TimeSpan.Zero };
        /// <summary>
        ///     Gets the network cards slot which shall be explicitly used to connect to LAN, if any, in comma separated format (the
        ///     allowed values being 0..n, first one being 0).
        /// </summary>
        public static readonly GenericSetting<string> LanConnectionsOnlyThrough = new GenericSetting<string>("LanConnectionsOnlyThrough", "", FromString.String);
        /// <summary>
        ///     Gets a value indicating whether to make debug persistent or not.
        /// </summary>
        public static readonly GenericSetting<bool> TraceDebug = new GenericSetting<bool>("TraceDebug", false, FromString.Boolean);
        /// <summary>
        ///     Gets the interval after which a memory debug string with memory information shall be dumped.
        /// </summary>
        public static readonly GenericSetting<TimeSpan> TraceMemoryInfoInterval = new GenericSetting<TimeSpan>("TraceMemoryInfoInterval", TimeSpan.FromHours(1), FromString.TimeSpan);
        /// <summary>
        ///     Gets a value indicating whether traces to be printed on console too or not.
        /// </summary>
        public static readonly GenericSetting<bool> TraceOnConsoleToo = new GenericSetting<bool>("TraceOnConsoleToo", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to use or not debug tools and settings.
        /// </summary>
        public static readonly GenericSetting<bool> UseDebugToolsAndSettings = new GenericSetting<bool>("UseDebugToolsAndSettings", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether sync queues shall be used or not in alarm handling.
        /// </summary>
        public static readonly GenericSetting<bool> UseSyncQueuesOnAlarms = new GenericSetting<bool>("UseSyncQueuesOnAlarms", false, FromString.Boolean) { Minimum = false, Maximum = false };
        /// <summary>
        ///     Gets the universal device address.
        /// </summary>
        public static readonly GenericSetting<int> UniversalDeviceAddress = new GenericSetting<int>("UniversalDeviceAddress", -1, FromString.Int32) { Minimum = -1, Maximum = 255 };
        /// <summary>
        ///     Gets the software version.
        /// </summary>
        public static readonly GenericSetting<string> Version = new GenericSetting<string>("Version", String.Empty, FromString.String);
        /// <summary>
        ///     Gets a value indicating whether to allow manual stop acquisitions or not.
        /// </summary>
        public static readonly GenericSetting<bool> AllowManualStopAcquisitions = new GenericSetting<bool>("AllowManualStopAcquisitions", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether settings shall be saved again when reloaded.
        /// </summary>
        public static readonly GenericSetting<bool> SettingsRewriteOnReload = new GenericSetting<bool>("SettingsRewriteOnReload", true, FromString.Boolean);

        /// <summary>
        ///     Gets a value indicating whether to cache resource coordinates or not.
        /// </summary>
        public static readonly GenericSetting<bool> CachedResourceCoordinates = new GenericSetting<bool>("CachedResourceCoordinates", false, FromString.Boolean);
        /// <summary>
        ///     Gets a value indicating whether to clear template cache on logout or not.
        /// </summary>
        public static readonly GenericSetting<bool> LeanClearTemplateCacheOnLogout = new GenericSetting<bool>("LeanClearTemplateCacheOnLogout", false, FromString.Boolean);

        /// <summary>
        ///     Gets a value indicating whether to cache React application languages or not.
        /// </summary>
        public static readonly GenericSetting<bool> ReactAlwaysRegenerateClientAppLocales = new GenericSetting<bool>("ReactAlwaysRegenerateClientAppLocales", false, FromString.Boolean);

        /// <summary>
        ///     Gets a value indicating whether to always regenerate Dalvato templates from Drivers or not.
        /// </summary>
        public static readonly GenericSetting<bool> AlwaysRegenerateDalvatoTemplatesFromDrivers = new GenericSetting<bool>("AlwaysRegenerateDalvatoTemplatesFromDrivers", false, FromString.Boolean);
        #endregion Default Generic Settings

        /// <summary>
        /// This is a label text used in trace messages about the parser method that
        /// InvokeFromStringMethods looks for.
        /// </summary>
        internal const string FromStringMethodLabel = "FromString";
        /// <summary>
        /// This is a label text used in trace messages about the key property that FindKeyFields
        /// looks for.
        /// </summary>
        internal const string KeyPropertyLabel = "Key";
        /// <summary>
        /// Includes non-public instance members, so the attributed key property and parser method
        /// are found even when they are not public.
        /// </summary>
        private const BindingFlags SearchingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Matches override file lines that start with "*", which are treated as comments.
        /// </summary>
        private static readonly Regex CommentRegex = new Regex(@"^\*.*$");
        /// <summary>
        /// Matches any line containing at least one colon. Lines without a colon are skipped.
        /// </summary>
        private static readonly Regex LineRegex = new Regex(@"^.*:.*$");
        /// <summary>
        /// Guards reads and writes of persister.
        /// </summary>
        private static readonly object PersisterSynchronization = new object();
        /// <summary>
        /// Stays null until Initialize supplies a persister, or until the first read falls back to
        /// DummyRetriever.
        /// </summary>
        private static IGenericSettingsPersister persister;
        /// <summary>
        /// Despite its name, this lists every registered setting. The Public and ToBackup
        /// properties filter it.
        /// </summary>
        private static List<AbstractGenericSetting> publicSettings;

        /// <summary>
        ///     Gets Generic Settings defined as public
        /// </summary>
        public static IEnumerable<AbstractGenericSetting> Public
        {
            // Evaluated lazily, so the result reflects the IsPublic flags and the registered
            // settings at the time it is enumerated.
            get
            {
                return from s in Internal where s.IsPublic select s;
            }
        }

        /// <summary>
        ///     Gets Generic Settings defined to be included in backup
        /// </summary>
        public static IEnumerable<AbstractGenericSetting> ToBackup
        {
            // Evaluated lazily over the registered settings, so it is empty until FindKeyFields
            // has run.
            get
            {
                return from s in Internal where s.ToBackup select s;
            }
        }

        /// <summary>
        ///     Initializes the GenericSettings utility class.
        /// </summary>
        public static void Initialize(IGenericSettingsPersister settingPersister)
        {
            // The persister must be set before Initialize runs, because loading reads from
            // Persister. Without it, the first read would fall back to DummyRetriever and every
            // setting would keep its default.
            Persister = settingPersister;
            Initialize();
        }

        /// <summary>
        ///     Reloads settings from the persister.
        /// </summary>
        public static void Reload()
        {
            // The persister refreshes its own store first, so the values read below are current.
            Persister.Reload();
            // Reload follows the same sequence as Initialize, then optionally writes everything
            // back.
            var keyFields = FindKeyFields(typeof(GenericSettings).GetFields());
            // Writes are paused while stored values are applied, so that applying them does not
            // trigger writes back to the store.
            Persister.PauseWritings();
            var settings = Persister.GetAllGenericSettings();
            InvokeFromStringMethods(keyFields, settings);
            Persister.ResumeWritings();
            // The override file is applied after the stored values so it takes precedence. It is
            // renamed afterwards, so a later reload does not reapply it.
            AddForcedSettingsFromFile(keyFields);
            // When enabled, everything is saved after the reload, so the store also holds any
            // values introduced by the override file. SettingsRewriteOnReload is itself a setting,
            // so the override file can turn it off.
            if (SettingsRewriteOnReload)
            {
                Persister.SaveAll();
            }
        }

        /// <summary>
        /// A persister is always returned. Before Initialize, or when a null persister was
        /// supplied, a DummyRetriever is created on first read and kept.
        /// </summary>
        internal static IGenericSettingsPersister Persister
        {
            get
            {
                if (PersisterSynchronization == null)
                {
                    return persister ?? (persister = new DummyRetriever());
                }
                // The lazy creation takes the lock, so concurrent first reads share one
                // DummyRetriever.
                lock (PersisterSynchronization)
                {
                    return persister ?? (persister = new DummyRetriever());
                }
            }
            // The setter is private, so only Initialize replaces the persister.
            private set
            {
                lock (PersisterSynchronization)
                {
                    persister = value;
                }
            }
        }

        /// <summary>
        /// Created lazily on first use. Entries are added by FindKeyFields.
        /// </summary>
        private static List<AbstractGenericSetting> Internal
        {
            get
            {
                return publicSettings ?? (publicSettings = new List<AbstractGenericSetting>());
            }
        }

        /// <summary>
        /// Applies the one-shot override file on top of the values already loaded from the
        /// persister, then moves the file aside so it is applied on one load only. Each line has
        /// the form "key: value". Lines that start with "*" and lines without a colon are ignored.
        /// Any exception while reading or applying the file is swallowed, so a malformed override
        /// file never stops initialization.
        /// </summary>
        private static void AddForcedSettingsFromFile(IDictionary<string, FieldInfo> keyFields)
        {
            try
            {
                // With no override file there is nothing to apply, and nothing to move aside
                // either, since the second block also checks for the file.
                if (!File.Exists(Paths.ForcedSettingsFilePath))
                {
                    return;
                }
                using (var streamReader = new StreamReader(Paths.ForcedSettingsFilePath))
                {
                    // Holds the parsed pairs, with keys lowercased to match the lowercased keys
                    // built by FindKeyFields.
                    IDictionary<string, string> forcedSettings = new Dictionary<string, string>();
                    while (!streamReader.EndOfStream)
                    {
                        string line = streamReader.ReadLine();
                        // CommentRegex matches lines starting with "*". LineRegex requires at
                        // least one colon somewhere on the line.
                        if (line == null || CommentRegex.IsMatch(line) || !LineRegex.IsMatch(line))
                        {
                            continue;
                        }
                        // Only the first colon splits key from value, so a value may itself
                        // contain colons. For example, "TaskSchedulerGranularity: 00:00:02" gives
                        // the key "taskschedulergranularity" and the value "00:00:02".
                        int indexOfColon = line.IndexOf(':');
                        string key = line.Left(indexOfColon).Trim().ToLowerInvariant();
                        // The value is everything after the first colon, trimmed. A line such as
                        // "PlantName:" yields an empty string as its value.
                        string value = line.Right(line.Length - indexOfColon - 1).Trim();
                        // When a key appears more than once, the first occurrence wins and later
                        // ones are ignored. Keys differing only in case count as the same key.
                        if (!forcedSettings.ContainsKey(key))
                        {
                            forcedSettings.Add(key, value);
                        }
                    }
                    // The override values go through the same FromString path as persisted values,
                    // so each setting's own parsing applies to them.
                    InvokeFromStringMethods(keyFields, forcedSettings);
                }
            }
            catch (Exception)
            {
                /* nop */
            }
            // Runs whether or not applying the overrides succeeded. The file is renamed to the
            // backup path, replacing any earlier backup, so the same overrides are not applied
            // again on the next load. The delete comes first because File.Move fails when the
            // destination already exists.
            try
            {
                if (File.Exists(Paths.ForcedSettingsBackupFilePath))
                {
                    File.Delete(Paths.ForcedSettingsBackupFilePath);
                }
                if (File.Exists(Paths.ForcedSettingsFilePath))
                {
                    File.Move(Paths.ForcedSettingsFilePath, Paths.ForcedSettingsBackupFilePath);
                }
            }
            catch (Exception)
            {
                /* nop */
            }
        }

        /// <summary>
        /// Builds a map from each setting's lowercased key to the public static field that holds
        /// it, and registers each setting object in Internal. Keys are case-insensitive from this
        /// point on.
        /// </summary>
        private static Dictionary<string, FieldInfo> FindKeyFields(ICollection<FieldInfo> fields)
        {
            // The capacity is the count of all fields passed in, which is an upper bound on the
            // number of setting fields.
            var keyFields = new Dictionary<string, FieldInfo>(fields.Count);
            foreach (var fieldInfo in fields)
            {
                // Only public static fields whose declared type derives from
                // AbstractGenericSetting are settings. This covers the GenericSetting<T> fields
                // and LanguageGenericSetting, and skips constants and private fields such as the
                // regexes.
                if (!(fieldInfo.IsStatic && fieldInfo.IsPublic && fieldInfo.FieldType.IsSubclassOf(typeof(AbstractGenericSetting))))
                {
                    continue;
                }
                // Static fields are read with a null target.
                var fieldObject = fieldInfo.GetValue(null);
                // The key is read through reflection: the first string property, public or
                // non-public, that carries a MemberLabelAttribute. This avoids depending on a
                // specific property name on each setting type.
                var keyPropertyInfo = fieldInfo.FieldType.GetProperties(SearchingFlags).FirstOrDefault(propertyInfo => propertyInfo.PropertyType == typeof(string) && propertyInfo.GetAttribute<MemberLabelAttribute>() != null);
                if (keyPropertyInfo == null)
                {
                    Tracer.Trace(TraceLevel.Warning, typeof(GenericSettings), "FindKeyFields(ICollection<FieldInfo> fields)", null, $"{fieldInfo.Name} lacks a MemberLabelAttribute({KeyPropertyLabel}) decorated String property");
                    break;
                }
                // This is the setting's key as passed to its constructor, for example
                // "DefaultAlarmDelay".
                string key = (string)keyPropertyInfo.GetValue(fieldObject, null);
                // Keys are compared in lowercase everywhere: here, in the override file parser,
                // and in InvokeFromStringMethods.
                key = key.ToLowerInvariant();
                FieldInfo relativeFieldInfo;
                // Two fields whose keys differ only in case collide. The first field keeps the
                // key, and the later one is only traced, is not registered, and never receives a
                // stored value.
                if (keyFields.TryGetValue(key, out relativeFieldInfo))
                {
                    Tracer.Trace(TraceLevel.Warning, typeof(GenericSettings), "FindKeyFields(ICollection<FieldInfo> fields)", null, $"{fieldInfo.Name}'s retrieved key matches in lowercase with {relativeFieldInfo.Name}'s one ({key})");
                }
                else
                {
                    keyFields.Add(key, fieldInfo);
                    // Adding to Internal here is what makes a setting visible through Public and
                    // ToBackup. A setting that lost a key collision is left out of both.
                    if (!Internal.Contains(fieldObject as AbstractGenericSetting))
                    {
                        Internal.Add(fieldObject as AbstractGenericSetting);
                    }
                }
            }
            return keyFields;
        }

        /// <summary>
        /// The load order is: map the fields, read all persisted values with writes paused, apply
        /// them, resume writes, then apply the override file. Because the overrides come last, they
        /// win over persisted values.
        /// </summary>
        private static void Initialize()
        {
            // Field discovery must come before loading, since values are routed to settings by the
            // key map.
            var keyFields = FindKeyFields(typeof(GenericSettings).GetFields());
            // Writes are paused while the stored values are pushed into the settings, so that
            // setting each value does not trigger a write back to the store being read.
            Persister.PauseWritings();
            var settings = Persister.GetAllGenericSettings();
            InvokeFromStringMethods(keyFields, settings);
            // Writes resume before the overrides are applied, so override values can be persisted
            // as they are set.
            Persister.ResumeWritings();
            AddForcedSettingsFromFile(keyFields);
        }

        /// <summary>
        /// Pushes each key/value string into the matching setting by calling that setting's
        /// FromString method through reflection. Keys with no matching field are ignored, so stale
        /// or unknown stored keys do no harm.
        /// </summary>
        private static void InvokeFromStringMethods(IDictionary<string, FieldInfo> keyFields, IEnumerable<KeyValuePair<string, string>> keyValues)
        {
            foreach (var keyValue in keyValues)
            {
                // Incoming keys are lowercased to match the lowercased map keys, so stored key
                // casing does not matter.
                var key = keyValue.Key.ToLowerInvariant();
                FieldInfo keyField;
                if (keyFields.TryGetValue(key, out keyField))
                {
                    var genericSetting = keyField.GetValue(null) as AbstractGenericSetting;
                    if (genericSetting == null)
                    {
                        continue;
                    }
                    // The parser is the first method, public or non-public, that takes exactly one
                    // string parameter and carries a MemberLabelAttribute. This lets every
                    // GenericSetting<T> be driven from text without knowing T.
                    var fromStringMethodInfo = keyField.FieldType.GetMethods(SearchingFlags).FirstOrDefault(methodInfo => methodInfo.GetParameters().Length == 1 && methodInfo.GetParameters()[0].ParameterType == typeof(string) && methodInfo.GetAttribute<MemberLabelAttribute>() != null);
                    if (fromStringMethodInfo == null)
                    {
                        // A setting type without such a method is traced as an error and keeps its
                        // current value.
                        Tracer.Trace(TraceLevel.Error, typeof(GenericSettings), "InvokeFromStringMethods", null, $"{keyField.Name} lacks a MemberLabelAttribute({FromStringMethodLabel}) decorated GenericSettings<T> MethodName(String textValue) method");
                        continue;
                    }
                    // A failure while parsing or validating one value is traced and does not stop
                    // the loop. The remaining settings still load, and the failing one keeps its
                    // previous value.
                    try
                    {
                        // The reflected call wraps any exception thrown by the parser, so the
                        // trace shows the wrapper with the inner exception.
                        fromStringMethodInfo.Invoke(genericSetting, new object[] { keyValue.Value });
                    }
                    catch (Exception exception)
                    {
                        Tracer.Trace(TraceLevel.Error, typeof(GenericSettings), "InvokeFromStringMethods", null, $"{keyValue.Value} threw an {exception} while invoking the {fromStringMethodInfo.Name} method.");
                    }
                }
            }
        }

        /// <summary>
        /// This is the fallback persister used when none was supplied. It stores nothing and
        /// returns nothing, so every setting keeps its default and saves are dropped.
        /// </summary>
        private sealed class DummyRetriever : IGenericSettingsPersister
        {
            /// <summary>
            /// The setter is ignored, so this persister always reports itself as read-only.
            /// </summary>
            public bool IsReadOnly
            {
                get
                {
                    return true;
                }
                set
                {
                }
            }

            public void PauseWritings()
            {
            }

            public void ResumeWritings()
            {
            }

            /// <summary>
            /// Returns an empty set, so loading through this persister changes no setting.
            /// </summary>
            public IDictionary<string, string> GetAllGenericSettings()
            {
                return new Dictionary<string, string>();
            }

            /// <summary>
            /// Returns null for every key.
            /// </summary>
            public string GetGenericSetting(string key)
            {
                return null;
            }

            /// <summary>
            /// Saving is a no-op, so changes do not survive a restart.
            /// </summary>
            public void SaveAll()
            {
            }

            public void SaveGenericSetting(string key, object value)
            {
            }

            void IGenericSettingsPersister.Reload()
            {
            }
        }
    }
}
