/*
 * Carries plant-wide settings in one flat object: plant name and notes, web and grid display
 * options, system language, alarm and acquisition limits, scheduler state, and two warning
 * timeouts.
 */
using System;

namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Settings
{
    public class GenericSettingsDto
    {
        public int AlgorithmsInterfaceIdentifier { get; set; }
        public string PlantName { get; set; }
        public string PlantNotes { get; set; }
        /// <summary>
        /// The unit is part of the name: this is total milliseconds, while
        /// AcquisitionRestartAfterTimeTotalMinutes is a double in minutes.
        /// </summary>
        public int WebRealTimeTableRefreshTotalMilliseconds { get; set; }
        public bool WebAllowNoLinkItemSelection { get; set; }
        /// <summary>
        /// The minimum and maximum column counts are separate values, and nothing here keeps the
        /// column count between them.
        /// </summary>
        public int LiteGridNumberOfColumns { get; set; }
        public int LiteGridNumberOfColumnsMinimum { get; set; }
        public int LiteGridNumberOfColumnsMaximum { get; set; }
        public bool ShowAlarmResourcesInRealTimeData { get; set; }
        public string SystemLanguage { get; set; }
        public bool ShowStartStopPopup { get; set; }
        public int DefaultAlarmDelayMaximum { get; set; }
        public string AlgorithmsDriversIdentifier { get; set; }
        public double AcquisitionRestartAfterTimeTotalMinutes { get; set; }
        public bool SchedulerRunning { get; set; }
        public bool AllowStopAcquisitions { get; set; }
        public bool ShowPrintFlashReportInHistoricalPage { get; set; }
        /// <summary>
        /// Both warning timeouts are TimeSpan values, unlike the plain millisecond and minute
        /// numbers above.
        /// </summary>
        public TimeSpan HistoricalQueryWarningTimeout { get; set; }
        public TimeSpan MultiParameterWriteWarningTimeout { get; set; }
    }
}
