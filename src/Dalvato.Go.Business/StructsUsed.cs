/*
 * Groups the value structs that carry the fields of one operation or settings group, from login
 * and backup through networking, alarms, scheduling and settings to algorithm changes. Nearly
 * every value stays a string, even ports, flags and periods, so nothing here parses or checks
 * them. Each constructor chains to this() and then sets every property from its arguments. A
 * default instance instead holds null in each reference or nullable property and false in each
 * bool. Copying a struct duplicates its fields, but an array or list inside the copy is the same
 * object as in the original.
 */
namespace Dalvato.Go.Business
{
    /// <summary>
    /// Keeps the selected culture code and the raw request values; the constructor's cc and rv fill
    /// them in that order.
    /// </summary>
    public struct LoginInfo
    {
        /// <summary>
        /// Chaining to this() zero-fills every backing field before the body runs, so the struct is
        /// fully assigned before any property setter on it is called; the other constructors here
        /// follow the same pattern.
        /// </summary>
        public LoginInfo(string cc, string[] rv)
            : this()
        {
            this.CultureCodeSelected = cc;
            // The array is stored as passed, so later changes the caller makes to its elements
            // show through this struct and through every copy of it.
            this.RequestValues = rv;
        }

        public string CultureCodeSelected { get; set; }

        public string[] RequestValues { get; set; }
    }

    /// <summary>
    /// A backup or restore target path paired with its settings text, both kept as strings.
    /// </summary>
    public struct BackupRestoreInfo
    {
        public BackupRestoreInfo(string path, string settings)
            : this()
        {
            this.FilePath = path;
            this.Settings = settings;
        }

        public string FilePath { get; set; }

        public string Settings { get; set; }
    }

    /// <summary>
    /// The two constructors cover separate cases: passing a time t gives PlantName "" and TimeToSet
    /// t, while passing "A" gives PlantName "A" and TimeToSet null.
    /// </summary>
    public struct ComputerInformationGeneralInfo
    {
        public ComputerInformationGeneralInfo(System.DateTime timeToSet)
            : this()
        {
            // An empty string rather than null, so reading PlantName after a time-only
            // construction yields no null; a default instance still holds null.
            this.PlantName = string.Empty;
            this.TimeToSet = timeToSet;
        }

        public ComputerInformationGeneralInfo(string plantName)
            : this()
        {
            this.PlantName = plantName;
            this.TimeToSet = null;
        }

        public string PlantName { get; set; }

        /// <summary>
        /// Nullable so that the name-only constructor and a default instance can mark that no time
        /// is given.
        /// </summary>
        public System.DateTime? TimeToSet { get; set; }
    }

    /// <summary>
    /// Proxy settings, where even the enabled and ignore-for-local flags and the port are strings
    /// rather than bools or numbers.
    /// </summary>
    public struct ComputerNetworkingInfo
    {
        /// <summary>
        /// Arguments come in the order domain resolution, ignore-for-local, enabled, protocol
        /// version, address, port, user, password, which differs from the alphabetical property
        /// order below; since all eight are strings, a swapped pair still compiles.
        /// </summary>
        public ComputerNetworkingInfo(string proxyDomainResolution, string proxyIgnore4LocalAddresses, string proxyEnabled, string proxyProtocolVersion, string proxyServerAddress, string proxyServerPort, string proxyUser, string proxyPassword)
            : this()
        {
            this.ProxyDomainResolution = proxyDomainResolution;
            this.ProxyIgnore4LocalAddresses = proxyIgnore4LocalAddresses;
            this.ProxyEnabled = proxyEnabled;
            this.ProxyProtocolVersion = proxyProtocolVersion;
            this.ProxyServerAddress = proxyServerAddress;
            this.ProxyServerPort = proxyServerPort;
            this.ProxyUser = proxyUser;
            this.ProxyPassword = proxyPassword;
        }

        public string ProxyDomainResolution { get; set; }

        public string ProxyEnabled { get; set; }

        public string ProxyIgnore4LocalAddresses { get; set; }

        public string ProxyPassword { get; set; }

        public string ProxyProtocolVersion { get; set; }

        public string ProxyServerAddress { get; set; }

        public string ProxyServerPort { get; set; }

        public string ProxyUser { get; set; }
    }

    /// <summary>
    /// A license string and whether it was updated; the constructor takes the license first and the
    /// flag second, the reverse of the property order below.
    /// </summary>
    public struct LicenseUpdateInfo
    {
        public LicenseUpdateInfo(string license, bool hasBeenUpdated)
            : this()
        {
            this.License = license;
            this.HasBeenUpdated = hasBeenUpdated;
        }

        public bool HasBeenUpdated { get; set; }

        public string License { get; set; }
    }

    /// <summary>
    /// An alarm action's name, enabled flag and settings text, with the settings left as an
    /// unparsed string.
    /// </summary>
    public struct AlarmsActionInfo
    {
        public AlarmsActionInfo(string name, bool isEnabled, string settings)
            : this()
        {
            this.Name = name;
            this.IsEnabled = isEnabled;
            this.Settings = settings;
        }

        public bool IsEnabled { get; set; }

        public string Name { get; set; }

        public string Settings { get; set; }
    }

    public struct AlarmsCategoryInfo
    {
        /// <summary>
        /// The esclate parameter fills Escalate; the device and alarm filters are stored as strings
        /// and are not interpreted here.
        /// </summary>
        public AlarmsCategoryInfo(string category, bool isEnabled, bool esclate, string deviceFilter, string alarmFilter)
            : this()
        {
            this.Category = category;
            this.IsEnabled = isEnabled;
            this.Escalate = esclate;
            this.DeviceFilter = deviceFilter;
            this.AlarmFilter = alarmFilter;
        }

        public string AlarmFilter { get; set; }

        public string Category { get; set; }

        public string DeviceFilter { get; set; }

        public bool Escalate { get; set; }

        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Names a timeframe; the timeframe itself is held as an unparsed string.
    /// </summary>
    public struct AlarmsIntervalsInfo
    {
        public AlarmsIntervalsInfo(string name, string timeframe)
            : this()
        {
            this.Name = name;
            this.Timeframe = timeframe;
        }

        public string Name { get; set; }

        public string Timeframe { get; set; }
    }

    public struct NetworkScanInfo
    {
        /// <summary>
        /// Eight strings: device type, hardware type, id and adapter profile, then the family and
        /// address of the range start and of the range end; the properties below are listed
        /// alphabetically, so keep to this argument order.
        /// </summary>
        public NetworkScanInfo(string deviceType, string hardwareType, string id, string scanAdapterProfile, string addressesStartfamily, string addressesStartAddress, string addressesEndFamily, string addressesEndAddress)
            : this()
        {
            this.DeviceType = deviceType;
            this.HardwareType = hardwareType;
            this.Id = id;
            this.ScanAdapterProfile = scanAdapterProfile;

            // The start and end of the range each carry a family string next to the address
            // string; no code here relates start to end.
            this.AddressesStartFamily = addressesStartfamily;
            this.AddressesStartAddress = addressesStartAddress;
            this.AddressesEndFamily = addressesEndFamily;
            this.AddressesEndAddress = addressesEndAddress;
        }

        public string AddressesEndAddress { get; set; }

        public string AddressesEndFamily { get; set; }

        public string AddressesStartAddress { get; set; }

        public string AddressesStartFamily { get; set; }

        public string DeviceType { get; set; }

        public string HardwareType { get; set; }

        public string Id { get; set; }

        public string ScanAdapterProfile { get; set; }
    }

    /// <summary>
    /// A scheduler entry: its name, retry duration and timeout, schedulation and start strings, a
    /// type string and an untyped schedule object.
    /// </summary>
    public struct SchedulerInfo
    {
        public SchedulerInfo(string name, string retry_actionDuration, string retry_timeout, string schedule_schedulation, string schedule_start, string scheduleType, object scheduleObj)
            : this()
        {
            this.Name = name;
            this.Retry_ActionDuration = retry_actionDuration;
            this.Retry_Timeout = retry_timeout;
            this.Schedule_Schedulation = schedule_schedulation;
            this.Schedule_Start = schedule_start;
            this.ScheduleType = scheduleType;
            this.ScheduleObj = scheduleObj;
        }

        public string Name { get; set; }

        public string Retry_ActionDuration { get; set; }

        public string Retry_Timeout { get; set; }

        /// <summary>
        /// Typed as object so any schedule representation fits; readers must cast it, and a wrong
        /// cast fails only at run time.
        /// </summary>
        public object ScheduleObj { get; set; }

        public string ScheduleType { get; set; }

        public string Schedule_Schedulation { get; set; }

        public string Schedule_Start { get; set; }
    }

    /// <summary>
    /// A command's description, network address and logical name with its outcome.
    /// </summary>
    public struct CommandsInfo
    {
        public CommandsInfo(string description, string networkAddress, string logicalName, bool commandResult)
            : this()
        {
            this.Description = description;
            this.NetworkAddress = networkAddress;
            this.LogicalName = logicalName;
            this.CommandResult = commandResult;
        }

        /// <summary>
        /// A bool here, unlike ParameterResult in ParametersInfo, which is a string.
        /// </summary>
        public bool CommandResult { get; set; }

        public string Description { get; set; }

        public string LogicalName { get; set; }

        public string NetworkAddress { get; set; }
    }

    /// <summary>
    /// A parameter change at given coordinates: old value, new value and a result, all strings; the
    /// constructor takes them in that order.
    /// </summary>
    public struct ParametersInfo
    {
        public ParametersInfo(string coordinates, string oldValue, string newValue, string parameterResult)
            : this()
        {
            this.Coordinates = coordinates;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.ParameterResult = parameterResult;
        }

        public string Coordinates { get; set; }

        public string NewValue { get; set; }

        public string OldValue { get; set; }

        public string ParameterResult { get; set; }
    }

    /// <summary>
    /// A status and a minute count, both strings; the constructor takes the status first.
    /// </summary>
    public struct StartStopInfo
    {
        public StartStopInfo(string status, string minutes)
            : this()
        {
            this.Status = status;
            this.Minutes = minutes;
        }

        public string Minutes { get; set; }

        public string Status { get; set; }
    }

    /// <summary>
    /// Title, type and path of an uploaded file, stored as given with no path handling.
    /// </summary>
    public struct UploadFileInfo
    {
        public UploadFileInfo(string title, string type, string path)
            : this()
        {
            this.Title = title;
            this.Type = type;
            this.Path = path;
        }

        public string Path { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }
    }

    public struct RvdAccessInfo
    {
        /// <summary>
        /// The duration is split into four strings, days, hours, minutes and seconds, with no
        /// carrying between them, so a value such as 90 minutes stays 90 rather than becoming 1
        /// hour 30.
        /// </summary>
        public RvdAccessInfo(string deviceCoordinates, string modelName, string days, string hours, string minutes, string seconds)
            : this()
        {
            this.DeviceCoordinates = deviceCoordinates;
            this.ModelName = modelName;

            this.Days = days;
            this.Hours = hours;
            this.Minutes = minutes;
            this.Seconds = seconds;
        }

        public string Days { get; set; }

        public string DeviceCoordinates { get; set; }

        public string Hours { get; set; }

        public string Minutes { get; set; }

        public string ModelName { get; set; }

        public string Seconds { get; set; }
    }

    public struct SettingsSystemInfo
    {
        /// <summary>
        /// The lifeTestEmaildest parameter fills LifeTestEmailDest; the ports and the life-test
        /// start and interval stay strings.
        /// </summary>
        public SettingsSystemInfo(string systemLanguage, string webServerPort, string dataTransferPort, string lifeTestEmailStart, string lifeTestEmailInterval, string lifeTestEmaildest)
            : this()
        {
            this.SystemLanguage = systemLanguage;
            this.WebServerPort = webServerPort;
            this.DataTransferPort = dataTransferPort;
            this.LifeTestEmailStart = lifeTestEmailStart;
            this.LifeTestEmailInterval = lifeTestEmailInterval;
            this.LifeTestEmailDest = lifeTestEmaildest;
        }

        public string DataTransferPort { get; set; }

        public string LifeTestEmailDest { get; set; }

        public string LifeTestEmailInterval { get; set; }

        public string LifeTestEmailStart { get; set; }

        public string SystemLanguage { get; set; }

        public string WebServerPort { get; set; }
    }

    public struct SettingsTwinInfo
    {
        /// <summary>
        /// Arguments come as send period, delay, retry interval, retry duration, a different order
        /// from the properties below, and all four are strings.
        /// </summary>
        public SettingsTwinInfo(string sendPeriod, string delaySending, string retryInterval, string retryDuration)
            : this()
        {
            this.SendPeriod = sendPeriod;
            this.DelaySending = delaySending;
            this.RetryInterval = retryInterval;
            this.RetryDuration = retryDuration;
        }

        public string DelaySending { get; set; }

        public string RetryDuration { get; set; }

        public string RetryInterval { get; set; }

        public string SendPeriod { get; set; }
    }

    public struct SettingsAlarmsInfo
    {
        /// <summary>
        /// Eleven strings in three groups: general alarm retry interval, retry duration and
        /// emergency destination; SMS alphabet and modem threshold; e-mail server address, port,
        /// sender, authentication, name and password. Each argument maps to the property with the
        /// matching prefix.
        /// </summary>
        public SettingsAlarmsInfo(string generalAlarmsRetryInterval, string generalAlarmsRetryDuration, string generalAlarmsEmergencyDest, string smsAlphabet, string smsModemThreshold, string emailServerAddress, string emailServerPort, string emailServerSenderAddress, string emailServerAuthentication, string emailServerName, string emailServerPassword)
            : this()
        {
            this.General_AlarmsRetryInterval = generalAlarmsRetryInterval;
            this.General_AlarmsRetryDuration = generalAlarmsRetryDuration;
            this.General_AlarmsEmergencyDest = generalAlarmsEmergencyDest;
            this.Sms_Alphabet = smsAlphabet;
            this.Sms_ModemThreshold = smsModemThreshold;
            this.EmailServer_Address = emailServerAddress;
            this.EmailServer_Port = emailServerPort;
            this.EmailServer_SenderAddress = emailServerSenderAddress;
            this.EmailServer_Authentication = emailServerAuthentication;
            this.EmailServer_Name = emailServerName;
            this.EmailServer_Password = emailServerPassword;
        }

        public string EmailServer_Address { get; set; }

        public string EmailServer_Authentication { get; set; }

        public string EmailServer_Name { get; set; }

        public string EmailServer_Password { get; set; }

        public string EmailServer_Port { get; set; }

        public string EmailServer_SenderAddress { get; set; }

        public string General_AlarmsEmergencyDest { get; set; }

        public string General_AlarmsRetryDuration { get; set; }

        public string General_AlarmsRetryInterval { get; set; }

        public string Sms_Alphabet { get; set; }

        public string Sms_ModemThreshold { get; set; }
    }

    /// <summary>
    /// The media settings as Generic_Media logs them, in its order: e-mail and phone media, then
    /// the PSTN, GSM and GPRS dial-up settings.
    /// </summary>
    public struct SettingsMediaInfo
    {
        /// <summary>
        /// Fourteen strings; the PSTN and GSM groups each take enabled, number, user and password,
        /// while GPRS takes only enabled and an APN. The enabled flags arrive as strings, not
        /// bools.
        /// </summary>
        public SettingsMediaInfo(string emailPrimaryMedium, string emailSecondaryMedium, string phonePrimaryMedium, string phoneSecondaryMedium,
            string pstnDialUpEnabled, string pstnDialUpNumber, string pstnDialUpUser, string pstnDialUpPassword,
            string gsmDialUpEnabled, string gsmDialUpNumber, string gsmDialUpUser, string gsmDialUpPassword,
            string gprsDialUpEnabled, string gprsDialUpApn)
            : this()
        {
            this.EmailPrimaryMedium = emailPrimaryMedium;
            this.EmailSecondaryMedium = emailSecondaryMedium;
            this.PhonePrimaryMedium = phonePrimaryMedium;
            this.PhoneSecondaryMedium = phoneSecondaryMedium;
            this.PstnDialUpEnabled = pstnDialUpEnabled;
            this.PstnDialUpNumber = pstnDialUpNumber;
            this.PstnDialUpUser = pstnDialUpUser;
            this.PstnDialUpPassword = pstnDialUpPassword;
            this.GsmDialUpEnabled = gsmDialUpEnabled;
            this.GsmDialUpNumber = gsmDialUpNumber;
            this.GsmDialUpUser = gsmDialUpUser;
            this.GsmDialUpPassword = gsmDialUpPassword;
            this.GprsDialUpEnabled = gprsDialUpEnabled;
            this.GprsDialUpApn = gprsDialUpApn;
        }

        public string EmailPrimaryMedium { get; set; }
        public string EmailSecondaryMedium { get; set; }
        public string PhonePrimaryMedium { get; set; }
        public string PhoneSecondaryMedium { get; set; }
        public string PstnDialUpEnabled { get; set; }
        public string PstnDialUpNumber { get; set; }
        public string PstnDialUpUser { get; set; }
        public string PstnDialUpPassword { get; set; }
        public string GsmDialUpEnabled { get; set; }
        public string GsmDialUpNumber { get; set; }
        public string GsmDialUpUser { get; set; }
        public string GsmDialUpPassword { get; set; }
        public string GprsDialUpEnabled { get; set; }
        public string GprsDialUpApn { get; set; }
    }

    /// <summary>
    /// A changed period of an algorithm instance: its poli, address and port, and the old and new period in seconds.
    /// </summary>
    public struct AlgorithmComparing4PeriodInfo
    {
        /// <summary>
        /// Arguments come as poli, deviceId, port, old period, new period; with every argument a
        /// string, swapping old and new still compiles.
        /// </summary>
        public AlgorithmComparing4PeriodInfo(string poli, string deviceId, string port, string oldPeriod, string newPeriod)
            : this()
        {
            this.Poli = poli;
            this.DeviceId = deviceId;
            this.Port = port;
            this.OldPeriod = oldPeriod;
            this.NewPeriod = newPeriod;
        }

        public string DeviceId { get; set; }

        public string NewPeriod { get; set; }

        public string OldPeriod { get; set; }

        public string Poli { get; set; }

        public string Port { get; set; }
    }

    /// <summary>
    /// The algorithm instances made active: their coordinates.
    /// </summary>
    public struct AlgorithmNetworkCoordinates
    {
        /// <summary>
        /// The list is stored by reference, so a caller that keeps adding to it after construction
        /// changes what this struct and its copies report; a null list is accepted as well.
        /// </summary>
        public AlgorithmNetworkCoordinates(System.Collections.Generic.List<BusinessObjects.Ids.DeviceCoordinates> coordinates)
            : this()
        {
            this.Coordinates = coordinates;
        }

        public System.Collections.Generic.List<BusinessObjects.Ids.DeviceCoordinates> Coordinates { get; set; }
    }
}
