namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    using Data.Historical;
    using Data.Historical.Reports;
    using Network;
    using Profiles;
    using ScheduledActions.Actions;
    using BusinessObjects;
    using BusinessObjects.Settings.GenericSettings;
    using Common;
    using Common.DataTypes;
    using Scheduler;
    using Trace;

    /// <summary>
    /// Runs one scheduled data export: a flash export writes the profile's current values, a daily or
    /// weekly export writes the historical data since the last export (or over one period). The file
    /// goes to the export's folder (else the report folder) and, when recipients are given, by e-mail.
    /// </summary>
    public static class ExecuteDataExportAction
    {
        /// <summary>
        /// What the export takes from the supervisor.
        /// </summary>
        public interface IDataExportSuite
        {
            HistoricalDataProfile GetProfile(ScheduledDataExport export, TimeInterval interval);
            IHistoricalDataRequest GetRequest();
            IGeneralHierarchy PrepareAndGetCurrentSite(IResourceProfile profile);
            ActionResult SendEmail(string emailAddresses, string subject, string message, IEnumerable<string> filePaths);
            DataExportResult TrySaveCsvTo(string filePath, IHistoricalDataRequest request, HistoricalDataExportSettings settings);
        }

        public static TaskResult Execute(ScheduledDataExport export, IDataExportSuite suite)
        {
            if (!export.ExportCsv)
            {
                Tracer.Trace(TraceLevel.Notice, $"Data export '{export.ActionName}': no CSV export is asked; nothing to do.");
                return TaskResult.Invalid;
            }

            var culture = CultureInfo.CreateSpecificCulture(GenericSettings.SystemLanguage);
            var now = DateTime.Now;
            var folder = string.IsNullOrEmpty(export.FolderPath) ? Paths.ReportFolder : export.FolderPath;
            var filePath = Path.Combine(folder, $"{export.ActionName ?? export.ProfileName}_{now:yyyyMMdd_HHmmss}.csv");

            try
            {
                Directory.CreateDirectory(folder);
                if (export.ExportPeriod == ExportPeriodType.Flash)
                {
                    var profile = export.Profile;
                    if (profile == null)
                        return TaskResult.Invalid;
                    var site = suite.PrepareAndGetCurrentSite(profile);
                    DataExportCsvFile.GenerateRealTime(filePath, profile.Project(site), culture, true);
                }
                else
                {
                    var period = export.ExportPeriod == ExportPeriodType.Weekly ? TimeSpan.FromDays(7) : TimeSpan.FromDays(1);
                    var interval = new TimeInterval(export.LastExport ?? now - period, now);
                    var historicalProfile = suite.GetProfile(export, interval);
                    if (historicalProfile == null)
                        return TaskResult.Invalid;

                    var request = suite.GetRequest();
                    request.BaseProfile = historicalProfile;
                    request.Options.VariationsOnly = export.ExportVariations;
                    if (export.UndersamplingPeriod > TimeSpan.Zero)
                        request.Options.SetRefinement(export.UndersamplingPeriod);
                    request.InvalidateOptions();

                    var result = suite.TrySaveCsvTo(filePath, request, HistoricalDataExportSettings.Excel(culture));
                    if (result.IsError)
                    {
                        Tracer.Trace(TraceLevel.Error, $"Data export '{export.ActionName}' failed.", result.Exception);
                        return TaskResult.Retry;
                    }
                    export.LastExport = now;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(TraceLevel.Error, $"Data export '{export.ActionName}' failed.", e);
                return TaskResult.Retry;
            }

            if (!string.IsNullOrEmpty(export.EmailAddresses))
            {
                var sent = suite.SendEmail(export.EmailAddresses, export.ToString(), export.ToString(), new[] { filePath });
                if (!sent.IsSuccessful)
                    return TaskResult.Retry;
            }

            return TaskResult.Success;
        }
    }
}
