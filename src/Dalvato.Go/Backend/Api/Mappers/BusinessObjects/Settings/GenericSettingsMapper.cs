using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

namespace Dalvato.Go.Backend.Api.Mappers.BusinessObjects.Settings
{
    /// <summary>
    /// The generic settings that the web clients read, as their current values.
    /// </summary>
    public class GenericSettingsMapper
    {
        public GenericSettingsDto MapToDto()
        {
            return new GenericSettingsDto
            {
                AlgorithmsInterfaceIdentifier = GenericSettings.AlgorithmsInterfaceIdentifier.Value,
                PlantName = GenericSettings.PlantName.Value,
                PlantNotes = GenericSettings.PlantNotes.Value,
                WebRealTimeTableRefreshTotalMilliseconds = (int)GenericSettings.WebRealTimeTableRefresh.Value.TotalMilliseconds,
                WebAllowNoLinkItemSelection = GenericSettings.WebAllowNoLinkItemSelection.Value,
                LiteGridNumberOfColumns = GenericSettings.LiteGridNumberOfColumns.Value,
                LiteGridNumberOfColumnsMinimum = GenericSettings.LiteGridNumberOfColumns.Minimum,
                LiteGridNumberOfColumnsMaximum = GenericSettings.LiteGridNumberOfColumns.Maximum,
                ShowAlarmResourcesInRealTimeData = GenericSettings.ShowAlarmResourcesInRealTimeData.Value,
                SystemLanguage = GenericSettings.SystemLanguage.Value,
                ShowStartStopPopup = GenericSettings.ShowStartStopPopup.Value,
                DefaultAlarmDelayMaximum = GenericSettings.DefaultAlarmDelay.Maximum,
                AlgorithmsDriversIdentifier = GenericSettings.AlgorithmsDriversIdentifier.Value,
                AcquisitionRestartAfterTimeTotalMinutes = GenericSettings.RestartAfterTime.Value.TotalMinutes,
                SchedulerRunning = GenericSettings.SchedulerRunning.Value,
                AllowStopAcquisitions = GenericSettings.AllowManualStopAcquisitions.Value,
                ShowPrintFlashReportInHistoricalPage = GenericSettings.WebShowPrintFlashReportInHistoricalPage.Value,
                HistoricalQueryWarningTimeout = GenericSettings.WebHistoricalQueryWarningTimeout.Value,
                MultiParameterWriteWarningTimeout = GenericSettings.WebMultiParameterWriteWarningTimeout.Value
            };
        }
    }
}
