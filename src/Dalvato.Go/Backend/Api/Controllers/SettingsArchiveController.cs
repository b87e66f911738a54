/*
 * Serves the archive settings pages over HTTP, with read endpoints that turn archive settings, the
 * current archive state and its projection into lists of name/value rows, and write endpoints that
 * parse localized text from the client and store the new values. Each write endpoint assigns the
 * parsed value, reads the setting back and reports an error when the stored value differs from
 * what was assigned. Most write endpoints then record a user activity entry built from the
 * settings as they stand after the write. Numbers, sizes and dates are formatted with the request
 * Culture, except where a bare ToString("P1") uses the thread's current culture.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Globalization;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.BusinessObjects.Settings.ArchiveSettings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Backend.Api.Controllers
{
    [RoutePrefix("api/settings-archive")]
    public class SettingsArchiveController : BaseApiController
    {
        //Manage Buffer & Archive

        [HttpGet]
        [Route("manage")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(108)]
        public IHttpActionResult ArchiveManage()
        {
            //Configuration settings [seconds|number]
            var current = GenericSettings.ArchiveSettings.Value;
            // The next-reboot settings are read beside the current ones so the page can show each
            // value as it is now and as it will be after a restart.
            var next = GenericSettings.ArchiveSettingsNextReboot.Value;

            var data = new SettingsArchiveManageDto
            {
                DataControl = GetDataControl(current, next),
                ArchiveTypes = GetArchiveTypes(Culture)
            };

            // The permission filter and the supervisor and settings output filters on this action
            // run around the result, not inside this method.
            return Ok(new Dto<SettingsArchiveManageDto>(data));
        }

        // Save Maximum capacity  (bytes)
        [HttpPost]
        [Route("manage/maximum-capacity")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [BusinessFunction(10, true)]
        public IHttpActionResult ArchiveManageMaximumCapacitySet(DtoReq<string> dtoReq)
        {
            // The capacity arrives as localized text and is parsed with the request culture before
            // any comparison.
            string input = dtoReq.Data;

            string errorMessage = null;

            // ParseBytes turns the text into a byte count, so the comparison below is between byte
            // values, not between strings.
            long value = Translation.ParseBytes(Culture, input);

            //If the parameter has changed
            if (ArchiveSettings.MaximumCapacityBytes != value)
            {
                // The error message is built only when the parsed size differs from the current
                // maximum capacity, and no setting is written on either path.
                long maximumFinder = ArchiveSettings.MaximumFinder();
                // The message gets three sizes, each formatted with no decimals: the fixed
                // 2147483648-byte figure, the MaximumFinder result and the requested value.
                errorMessage = string.Format(
                    Translate(DictionaryConstants.INVALID_MAXIMUM_CAPACITY),
                    Translation.Bytes(Culture, 2147483648L, 0),
                    Translation.Bytes(Culture, maximumFinder, 0),
                    Translation.Bytes(Culture, value, 0));
            }

            //Tracing
            TraceArchiveManageUserActivity();

            // An empty Dto with IsError left unset tells the client the request succeeded.
            var dtoRes = new Dto<string>();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                dtoRes.IsError = true;
                dtoRes.Message = errorMessage;
            }
            return Ok(dtoRes);
        }

        //Save Circularity percentage (%)
        [HttpPost]
        [Route("manage/circularity-percentage")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [BusinessFunction(10, true)]
        public IHttpActionResult ArchiveManageCircularityPercentageSet(DtoReq<string> dtoReq)
        {
            // Same flow as the capacity setter, but this value is written to the next-reboot
            // settings, so it takes effect only after a restart.
            string input = dtoReq.Data;
            string errorMessage = null;
            // ParsePercent yields a decimal fraction, so 12.5 % typed by the user arrives here as
            // 0.125.
            decimal value = Translation.ParsePercent(Culture, input);

            //Settings are adjusted
            GenericSettings.ArchiveSettingsNextReboot.Value.CircularityPercentage = value;

            //If the parameter has changed
            if (GenericSettings.ArchiveSettingsNextReboot.Value.CircularityPercentage != value)
            {
                // Reached only when reading the setting back does not return the assigned value,
                // so this check depends on how the settings object stores the value. The bounds in
                // the message are 0.05 and 0.30, formatted as P1, which gives "5.0 %" and "30.0 %"
                // in an English culture.
                errorMessage = string.Format(
                    Translate(DictionaryConstants.INVALID_CIRCULARITY_PERCENTAGE),
                    new decimal(0.05).ToString("P1", Culture),
                    new decimal(0.30).ToString("P1", Culture),
                    value.ToString("P1", Culture));
            }

            //Tracing
            TraceArchiveManageUserActivity();

            // The trace above runs whether or not the assignment held, so the log shows the
            // settings as they actually are.
            var dtoRes = new Dto<string>();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                dtoRes.IsError = true;
                dtoRes.Message = errorMessage;
            }
            return Ok(dtoRes);
        }

        /// <summary>
        /// Logs the archive management page change, with maximum capacity, current circularity,
        /// next-reboot circularity and latest renewal as the four values.
        /// </summary>
        private void TraceArchiveManageUserActivity()
        {
            // The second logged value comes from the current settings and the third from the
            // next-reboot settings, so a pending change shows up as a pair. Both use
            // ToString("P1") with no culture, so they follow the thread culture, not the request
            // Culture.
            var archiveInformation = GenericSettings.ArchiveSettings.Value;

            UserAction.Instance.Trace(BusinessUser,
                UserActivityLoggingType.PageModifyBackupSettings,
                "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5} {{{6}}} {7} ",
                new ArchiveManageInfo(
                    Translation.Bytes(Culture, ArchiveSettings.MaximumCapacityBytes, 0),
                    archiveInformation.CircularityPercentage.ToString("P1"),
                    GenericSettings.ArchiveSettingsNextReboot.Value.CircularityPercentage.ToString("P1"),
                    GenericSettings.ArchiveLatestRenewal.ToString()
                ));
        }

        /// <summary>
        /// Builds three rows: maximum capacity, circularity and last renewal. Only the circularity
        /// row is editable, and it shows the current value beside the next-reboot value.
        /// </summary>
        public List<SettingsArchiveParameterDto> GetDataControl(ArchiveSettings currentSettings, ArchiveSettings nextSettings)
        {
            List<SettingsArchiveParameterDto> listDto = new List<SettingsArchiveParameterDto>();

            // The capacity row reads the static ArchiveSettings.MaximumCapacityBytes for both
            // columns rather than the two parameters, so Value and NewValue are always the same
            // here.
            SettingsArchiveParameterDto dto = new SettingsArchiveParameterDto()
            {
                RecordId = 1,
                Name = Translate((short)30095),
                Value = Translation.Bytes(Culture,ArchiveSettings.MaximumCapacityBytes, 0),
                NewValue = Translation.Bytes(Culture,ArchiveSettings.MaximumCapacityBytes, 0),
                IsEditable = false
            };
            listDto.Add(dto);

            // Value comes from currentSettings and NewValue from nextSettings, so the two differ
            // while a circularity change waits for a reboot.
            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 2,
                Name = Translate((short)30096),
                Value = currentSettings.CircularityPercentage.ToString("P1", Culture),
                NewValue = nextSettings.CircularityPercentage.ToString("P1", Culture),
                IsEditable = true
            };
            listDto.Add(dto);


            // The renewal text is formatted once and used for both columns, since the row has no
            // pending value.
            string lastRenewedText = Translation.LastRenewalDate(Culture,GenericSettings.ArchiveLatestRenewal.Value);
            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 3,
                Value = lastRenewedText,
                NewValue = lastRenewedText,
                Name = Translate((short)30097),
                IsEditable = false
            };
            listDto.Add(dto);

            return listDto;

        }

        /// <summary>
        /// Offers the two archive locations; each id is the enum's integer value and each name is
        /// translated for the given culture.
        /// </summary>
        private static List<IdNameDto<int,string>> GetArchiveTypes(CultureInfo culture)
        {
            return  new List<IdNameDto<int, string>>
            {
                new IdNameDto<int, string>((int) ArchiveLocation.SdCard,Translation.ArchiveType(culture, ArchiveLocation.SdCard)),
                new IdNameDto<int, string>((int) ArchiveLocation.Internal, Translation.ArchiveType(culture, ArchiveLocation.Internal))
            };
        }


        //Backup & Restore (Tracing & Control)




        private static readonly TimeSpanFormat DurationLeftFormat = new TimeSpanFormat(TimeSpanElement.Days, TimeSpanElement.Minutes, true, true) { UpperLimit = TimeSpan.FromDays(2 * 365) };
        /// <summary>
        /// The two formats share the static lifetime of the class. DurationLeftFormat covers days
        /// down to minutes and has an UpperLimit of 2 * 365 = 730 days. RegistrationIntervalFormat
        /// covers seconds up to days.
        /// </summary>
        private static readonly TimeSpanFormat RegistrationIntervalFormat = new TimeSpanFormat(TimeSpanElement.Seconds, TimeSpanElement.Days, false, true);


       

        // Backup & Restore - GET
        [HttpGet]
        [Route("control")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(108)]
        public IHttpActionResult ArchiveControl()
        {
            // Retrieval of the requested info  

            var archive = ArchiveManager.CurrentInfo;
            // CurrentInfo and CurrentProjection are each read once, so all rows come from the same
            // pair of snapshots.
            ArchiveInfoProjection projections = ArchiveManager.CurrentProjection;

            // CurrentArchiveOldestData is also sent as a raw DateTime, apart from the formatted
            // row, so the client can work with the value without parsing text.
            var data = new SettingsArchiveControlDto()
            {
                DataControl = GenerateArchiveControlData(archive,projections),
                CurrentArchiveOldestData = archive.OldestData
            };

            return Ok(new Dto<SettingsArchiveControlDto>(data));
        }

        /// <summary>
        /// Builds five rows that pair the current archive state with the projection. Rows 1, 4 and
        /// 5 are marked editable and match the purge, registration-interval and
        /// aggregation-interval endpoints below.
        /// </summary>
        private List<SettingsArchiveParameterDto> GenerateArchiveControlData(
            ArchiveCurrentInfo archive,
            ArchiveInfoProjection projection)
        {


            List<SettingsArchiveParameterDto> listDto = new List<SettingsArchiveParameterDto>();

            // The interval uses the plain TimeSpan.ToString, so one minute shows as "00:01:00",
            // unlike the overview, which uses RegistrationIntervalFormat.
            SettingsArchiveParameterDto dto = new SettingsArchiveParameterDto()
            {
                RecordId = 1,
                Name = Translate(DictionaryConstants.RecordingInterval),
                Value = archive.RegistrationInterval.ToString(),
                NewValue = string.Empty,
                IsEditable = true
            };
            listDto.Add(dto);

            // P1 without a culture argument follows the thread culture, so 0.423 becomes "42.3 %"
            // in an English culture.
            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 2,
                Name = Translate((short)30101),
                Value = archive.FilledPercentage.ToString("P1"),
                NewValue = projection.FilledPercentage.ToString("P1"),
                IsEditable = false
            };
            listDto.Add(dto);

            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 3,
                Name = Translate((short)30102),
                Value = Translation.TimeSpan(Culture, archive.DurationLeft, DurationLeftFormat),
                NewValue = Translation.TimeSpan(Culture, projection.DurationLeft, DurationLeftFormat),
                IsEditable = false
            };
            listDto.Add(dto);

            // Uses the short date pattern because the purge endpoint takes a date without a time.
            SettingsArchiveParameterDto dtoOldestData = new SettingsArchiveParameterDto()
            {
                RecordId = 4,
                Name = Translate((short)30103),
                Value = archive.OldestData.ToString(Culture.DateTimeFormat.ShortDatePattern, Culture),
                NewValue = projection.OldestData.ToString(Culture.DateTimeFormat.ShortDatePattern, Culture),
                IsEditable = true
            };
            listDto.Add(dtoOldestData);

            // NewValue stays empty because this interval has no projected counterpart.
            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 5,
                Name = Translate(DictionaryConstants.AsynchronousDataAggregationInterval),
                Value = archive.DataVariationAggregationInterval.ToString(),
                NewValue = string.Empty,
                IsEditable = true
            };
            listDto.Add(dto);

            return listDto;
        }

        //Actions
        // Backup & Restore - PURGE DATA

        [HttpPost]
        [Route("control/purge-data")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(108)]
        public IHttpActionResult ArchiveControlPurgeTimeSet(DtoReq<DateTime> dtoReq)
        {
            // Retrieval of the requested info 
            ArchiveManager.PurgeData(dtoReq.Data.AddDays(1));

            // Tracing

            TraceArchiveControlUserActivity();

            // Always returns a response with no error; an exception from PurgeData is not caught
            // here.
            var dtoRes = new Dto<string>();
            return Ok(dtoRes);

        }

        // Backup & Restore - SAVE Data Registration Interval
        [HttpPost]
        [Route("control/registration-interval")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(108)]
        public IHttpActionResult ArchiveControlRegistrationIntervalSet(DtoReq<string> dtoReq)
        {
            // The client sends the interval as localized text, not as a TimeSpan.
            string input = dtoReq.Data;

            // Retrieval of the requested info 
            TimeSpan? value = input.TryParse<TimeSpan>(GenericSettings.MinimumSynchronousRegistrationPeriod.Value, GenericSettings.MaximumSynchronousRegistrationPeriod.Value, Culture);
            string errorMessage = null;

            if (value.HasValue)
            {

                // The setting is written before the two reloads below, because they read the
                // stored setting and would otherwise pick up the old interval.
                GenericSettings.ArchiveControl.Value.RegistrationInterval = value.Value;

                // The undersampling map and the supervisor's log period are rebuilt right away, so
                // the new interval applies without a restart.
                ScheduledDataExport.ReloadUndersamplingMap();
                TheSupervisor.Instance.Lean.UpdateLogValuesPeriod();

                //If the parameter has changed
                if (GenericSettings.ArchiveControl.Value.RegistrationInterval != value.Value)
                {
                    // The message shows the allowed minimum, the allowed maximum and the rejected
                    // value, all formatted with RegistrationIntervalFormat.
                    errorMessage = string.Format(
                        Translate(DictionaryConstants.INVALID_REGISTRATION_INTERVAL),
                        Translation.TimeSpan(Culture, (TimeSpan)GenericSettings.MinimumSynchronousRegistrationPeriod, RegistrationIntervalFormat),
                        Translation.TimeSpan(Culture, (TimeSpan)GenericSettings.MaximumSynchronousRegistrationPeriod, RegistrationIntervalFormat),
                        Translation.TimeSpan(Culture, value.Value, RegistrationIntervalFormat));
                }
            }
            else
            {
                //If no valid value has been set we return the error
                errorMessage = Translate((short)1277); //INVALID_FORMAT
            }

            //Tracing

            TraceArchiveControlUserActivity();

            // Tracing above runs on both success and failure, so the log records the interval that
            // was actually stored.
            var dtoRes = new Dto<string>();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                dtoRes.IsError = true;
                dtoRes.Message = errorMessage;
            }
            return Ok(dtoRes);
        }

        // Backup & Restore - SAVE Data Variation Aggregation Interval
        [HttpPost]
        [Route("control/variation-aggregation-interval")]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        [UserPermission(108)]
        public IHttpActionResult ArchiveControlVariationAggregationIntervalSet(DtoReq<string> dtoReq)
        {
            // Follows the registration-interval flow, but the parse takes no bounds, and limits
            // are left to the validator.
            string input = dtoReq.Data;

            // Retrieval of the requested info 
            TimeSpan? value = input.TryParse<TimeSpan>(Culture);
            string errorMessage = null;

            if (value.HasValue)
            {
                // The assignment goes through the setting's Value, and the check below reads it
                // back through the TimeSpan cast.
                GenericSettings.HistoricalVariationAggregation.Value = value.Value;

                ScheduledDataExport.ReloadUndersamplingMap();
                TheSupervisor.Instance.Lean.UpdateLogValuesPeriod();

                //If the parameter has changed
                if ((TimeSpan)GenericSettings.HistoricalVariationAggregation != value.Value)
                {
                    // Validators supplies the localized message and gets CultureCode, not the
                    // CultureInfo used elsewhere.
                    errorMessage = Validators.HistoricalVariationAggregationValidator(value.Value, CultureCode);
                }
            }
            else
            {
                //If no valid value has been set we return the error
                errorMessage = Translate((short)1277); //INVALID_FORMAT
            }

            // This endpoint, unlike the others that write settings, records no user activity.
            var dtoRes = new Dto<string>();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                dtoRes.IsError = true;
                dtoRes.Message = errorMessage;
            }
            return Ok(dtoRes);
        }

        /// <summary>
        /// Logs the interval now stored, the filled percentage, the time left and the oldest data
        /// date. The date uses InvariantCulture, so log entries read the same whatever the request
        /// culture.
        /// </summary>
        public void TraceArchiveControlUserActivity()
        {
            //Reports the data
            ArchiveCurrentInfo currentArchive = ArchiveManager.CurrentInfo;

            UserAction.Instance.Trace(BusinessUser, UserActivityLoggingType.PageModifyHistoricalValuesHistorySettings, "{{{0}}} {1} {{{2}}} {3} {{{4}}} {5} {{{6}}} {7}",
                new ArchiveControlInfo(
                    GenericSettings.ArchiveControl.Value.RegistrationInterval.ToString(),
                    currentArchive.FilledPercentage.ToString("P1"),
                    Translation.TimeSpan(Culture, currentArchive.DurationLeft, DurationLeftFormat),
                    currentArchive.OldestData.ToString(CultureInfo.InvariantCulture)
                    ));
        }

        /// <summary>
        /// Predicts how much space a purge up to the given day would free, as bytes and as a
        /// fraction of the bytes now filled.
        /// </summary>
        [HttpGet]
        [Route("control/estimated-reduction")]
        [UserPermission(108)]
        [SupervisorStatusOutputFilter]
        [GenericSettingsOutputFilter]
        public IHttpActionResult EstimatedReduction([FromUri] EstimatedReductionRequestDto reqDto)
        {
            // The date comes from three separate query parts, and an impossible combination such
            // as month 13 makes the DateTime constructor throw ArgumentOutOfRangeException.
            int year = reqDto.Year;
            int month = reqDto.Month;
            int day = reqDto.Day;

            // The estimate receives the date itself, while the purge endpoint adds one day before
            // calling PurgeData.
            var bytes = ArchiveManager.EstimatedReductionArchive(new DateTime(year, month, day));
            var bytesText = Translation.Bytes(Culture, bytes, 0);
            var filledBytes = ArchiveManager.CurrentInfo.FilledBytes;
            // Multiplying by 1m forces decimal division, since integer division would round most
            // ratios down to 0. Zero filled bytes yields 1 instead of dividing by zero. For
            // example, 50 MB out of 200 MB filled gives 0.25, shown as "25.0 %". The result is
            // passed through Between(0m, 1m).
            var percent = ((filledBytes == 0 ? 1m : 1m * bytes / filledBytes).Between(0m, 1m));
            var percentText = percent.ToString("P1", Culture);

            var responseDto = new EstimatedReductionResponseDto()
            {
                Bytes = bytes,
                BytesText = bytesText,
                FilledBytes = filledBytes,
                Percent = percent,
                PercentText = percentText
            };

            // Both raw numbers and their formatted text are returned, so the client can compute
            // with the values or display them as they are.
            return Ok(new Dto<EstimatedReductionResponseDto>(responseDto));
        }

        // Backup & Restore - GET (overview)
        [HttpGet]
        [Route("")]
        public IHttpActionResult ArchiveOverview()
        {
            // Retrieval of the requested info  

            var archive = ArchiveManager.CurrentInfo;
            // One snapshot of CurrentInfo and CurrentProjection feeds both the settings section
            // and the historical control section.
            ArchiveInfoProjection projection = ArchiveManager.CurrentProjection;

            var data = new SettingsArchiveDto()
            {
                DataManage = GenerateSettingsInformation(archive, projection),
                HistoricalDataControl = GenerateHistoricalDataControlInformation(archive, projection),
                HistoricalDataQuickControl = GenerateHistoricalDataQuickControlInformation(),
            };

            // When the current and next-reboot settings compare unequal, the supervisor is marked
            // as needing a restart and the client is told to refresh its supervisor status. This
            // happens on every overview request while the settings differ.
            if (GenericSettings.ArchiveSettings.Value != GenericSettings.ArchiveSettingsNextReboot.Value)
            {
                TheSupervisor.RestartNeeded = true;
                data.RefreshSupervisorStatus = true;
                return Ok(new Dto<SettingsArchiveDto>(data));
            }

            return Ok(new Dto<SettingsArchiveDto>(data));
        }

        /// <summary>
        /// Holds the same first four rows as GenerateArchiveControlData, but the interval goes
        /// through RegistrationIntervalFormat and the dates use the full date-time pattern with the
        /// request culture.
        /// </summary>
        private List<SettingsArchiveParameterDto> GenerateHistoricalDataControlInformation(
            ArchiveCurrentInfo current,
            ArchiveInfoProjection projection)
        {
            List<SettingsArchiveParameterDto> dtoList = new List<SettingsArchiveParameterDto>();

            SettingsArchiveParameterDto dto = new SettingsArchiveParameterDto()
            {
                RecordId = 1,
                Name = Translate(DictionaryConstants.RecordingInterval),
                Value = Translation.TimeSpan(Culture, current.RegistrationInterval, RegistrationIntervalFormat),
                NewValue = string.Empty,
                IsEditable = true
            };
            dtoList.Add(dto);

            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 2,
                Name = Translate((short)30101),
                Value = current.FilledPercentage.ToString("P1", Culture),
                NewValue = projection.FilledPercentage.ToString("P1", Culture),
                IsEditable = false
            };
            dtoList.Add(dto);

            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 3,
                Name = Translate((short)30102),
                Value = Translation.TimeSpan(Culture, current.DurationLeft, DurationLeftFormat),
                NewValue = Translation.TimeSpan(Culture, projection.DurationLeft, DurationLeftFormat),
                IsEditable = false
            };
            dtoList.Add(dto);

            SettingsArchiveParameterDto dtoOldestData = new SettingsArchiveParameterDto()
            {
                RecordId = 4,
                Name = Translate((short)30103),
                Value = current.OldestData.ToString(Culture.DateTimeFormat.FullDateTimePattern, Culture),
                NewValue = projection.OldestData.ToString(Culture.DateTimeFormat.FullDateTimePattern, Culture),
                IsEditable = true
            };
            dtoList.Add(dtoOldestData);

            return dtoList;
        }

        /// <summary>
        /// Reads the quick data directly from the settings and the persistence layer rather than
        /// from the archive snapshot, so it needs no parameters.
        /// </summary>
        private List<SettingsArchiveParameterDto> GenerateHistoricalDataQuickControlInformation()
        {
            List<SettingsArchiveParameterDto> dtoList = new List<SettingsArchiveParameterDto>();

            // RecordId values in this list are 3, 2 and 4, in that order, so clients must match
            // rows by RecordId and not by position.
            SettingsArchiveParameterDto dto = new SettingsArchiveParameterDto()
            {
                RecordId = 3,
                Name = Translate(DictionaryConstants.AsynchronousDataAggregationInterval),
                Value = Translation.TimeSpan(Culture, GenericSettings.HistoricalVariationAggregation.Value, RegistrationIntervalFormat),
                NewValue = string.Empty,
                IsEditable = false
            };
            dtoList.Add(dto);

            // "#,###" inserts the culture's group separator, giving "40,000,000" in an English
            // culture and "40.000.000" in a German one.
            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 2,
                Name = Translate(DictionaryConstants.MaximumNumberOfRecords),
                Value = string.Format(Culture, "{0:#,###}", 40000000),
                NewValue = string.Empty,
                IsEditable = false
            };
            dtoList.Add(dto);

            // GetOldestDatumForLabel returns a nullable date, and when no quick data exists the
            // row shows an empty string.
            DateTime? oldestDatum = ((IPersistenceManager)PersistenceManager.Instance).GetOldestDatumForLabel(ResourceLabel.Quick);
            dto = new SettingsArchiveParameterDto()
            {
                RecordId = 4,
                Name = Translate((short)30103),
                Value = oldestDatum.HasValue ? oldestDatum.Value.ToString(Culture.DateTimeFormat.FullDateTimePattern, Culture) : "",
                NewValue = string.Empty,
                IsEditable = false
            };
            dtoList.Add(dto);

            return dtoList;
        }

        /// <summary>
        /// Compares current with projected capacity, circularity and renewal. These rows set no
        /// RecordId, so each one keeps the property's default.
        /// </summary>
        private List<SettingsArchiveParameterDto> GenerateSettingsInformation(
            ArchiveCurrentInfo current,
            ArchiveInfoProjection projection)
        {
            List<SettingsArchiveParameterDto> dtoList = new List<SettingsArchiveParameterDto>();

            SettingsArchiveParameterDto dto = new SettingsArchiveParameterDto()
            {
                Name = Translate((short)30095),
                Value = Translation.Bytes(Culture, current.MaximumCapacityBytes, 0),
                NewValue = Translation.Bytes(Culture, projection.MaximumCapacityBytes, 0),
                IsEditable = true
            };
            dtoList.Add(dto);

            // Each cell combines the percentage, with one decimal, and the matching byte size,
            // with none, as formatted by PercentageAndByteSize.
            dto = new SettingsArchiveParameterDto()
            {
                Name = Translate((short)30096),
                Value = Translation.PercentageAndByteSize(Culture, current.CircularityPercentage, 1, current.CircularityBytes, 0),
                NewValue = Translation.PercentageAndByteSize(Culture, projection.CircularityPercentage, 1, projection.CircularityBytes, 0),
                IsEditable = true
            };
            dtoList.Add(dto);

            // Renewal dates come from the snapshot and projection here, while GetDataControl reads
            // GenericSettings.ArchiveLatestRenewal instead.
            dto = new SettingsArchiveParameterDto()
            {
                Name = Translate((short)30097),
                Value = Translation.LastRenewalDate(Culture, current.LatestRenewal),
                NewValue = Translation.LastRenewalDate(Culture, projection.LatestRenewal),
                IsEditable = false
            };
            dtoList.Add(dto);

            return dtoList;
        }
    }
}
