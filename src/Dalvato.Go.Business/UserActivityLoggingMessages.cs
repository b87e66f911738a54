namespace Dalvato.Go.Business
{
    /// <summary>
    /// The texts the web pages log their users' activities with (UserAction.Trace's tracing message; the
    /// activity's details go with it as its arguments).
    /// </summary>
    public static class UserActivityLoggingMessages
    {
        public const string Login = "Login";

        public const string LoginAuto = "Automatic login";

        public const string AcquisitionStartStop = "Acquisition start/stop";

        public const string AlarmsActionCreateAndModify = "Alarms action create and modify";
        public const string AlarmsCategoryCreateAndModify = "Alarms category create and modify";
        public const string AlarmsIntervalsCreateAndModify = "Alarms intervals create and modify";
        public const string AlgorithmsComparing4Period = "Algorithms comparing for period";
        public const string AlgorithmsDiscovery = "Algorithms discovery";
        public const string BackupRestoreApplyFile = "Backup restore apply file";
        public const string BackupRestoreDownload = "Backup restore download";
        public const string BackupRestoreUploadExecute = "Backup restore upload execute";
        public const string CommandsExecutions = "Commands executions";
        public const string DataArchiveControlModifyAndSave = "Data archive control modify and save";
        public const string DevicesNamingModifyAndSave = "Devices naming modify and save";
        public const string DevicesOutOfConfigurationModifyAndSave = "Devices out of configuration modify and save";
        public const string GeneralSettingsAlarmsModifyAndSave = "General settings alarms modify and save";
        public const string GeneralSettingsMediaModifyAndSave = "General settings media modify and save";
        public const string GeneralSettingsSystemsModifyAndSave = "General settings systems modify and save";
        public const string GeneralSettingsTwinModifyAndSave = "General settings twin modify and save";
        public const string LicenseUpdate = "License update";
        public const string NetworkNewConfigurationSave = "Network new configuration save";
        public const string NetworkScan = "Network scan";
        public const string ParametersMultiWriting = "Parameters multi writing";
        public const string Reboot = "Reboot";
        public const string RemoveFile = "Remove file";
        public const string RvdAccess = "RVD access";
        public const string SchedulerCreateAndModify = "Scheduler create and modify";
        public const string SchedulerDelete = "Scheduler delete";
        public const string UploadFile = "Upload file";
    }
}
