using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Parameters.WriteReport;
using Dalvato.Go.Business.ScheduledActions;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Trace;
using InterfaceType = Dalvato.Go.BusinessObjects.Settings.InterfaceType;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Helper class for translated texts.
    /// </summary>
    public static class Translation
    {
        #region Fields

        public static readonly Map<FieldBusCommunicationSettings, Int32> MAP_FIELDBUS = new Map<FieldBusCommunicationSettings, Int32>(
                -1,
                FieldBusCommunicationSettings.BusAdapter, 0,
                FieldBusCommunicationSettings.LanAdapter, 1,
                FieldBusCommunicationSettings.LanAdapterWiFi, 2,
                FieldBusCommunicationSettings.LanAdapterWithRadio, 3,
                FieldBusCommunicationSettings.RadioAdapter, 4,
                FieldBusCommunicationSettings.SmartAdapter, 5,
                FieldBusCommunicationSettings.ModbusTcpAdapter, 6,
                FieldBusCommunicationSettings.EthernetAdapter, 7);

        public static readonly Map<Type, Int32> MAP_INTERFACE_TYPE = new Map<Type, Int32>(new Object[]
            {
                typeof(SMInterface), 0,
                typeof(LANAdapterInterface), 1,
                typeof(ModbusTcpIpInterface), 2
            });

        public static readonly Map<Boolean, TranslationEntry> OPENED_CLOSED_TRANSLATION_MAP = new Map<Boolean, TranslationEntry>(new Object[]
            {
                true, DictionaryConstants.CLOSED,
                false, DictionaryConstants.OPENED
            });

        internal static readonly Dictionary<AlarmsStatus, TranslationEntry> ALARM_STATUS_TRANSLATION_MAP = new Dictionary<AlarmsStatus, TranslationEntry>
            {
                { AlarmsStatus.None, DictionaryConstants.NONE },
                { AlarmsStatus.Sleeping, DictionaryConstants.NO_ALARMS },
                { AlarmsStatus.Active, DictionaryConstants.ACTIVE_ALARMS },
                { AlarmsStatus.Confirmed, DictionaryConstants.CONFIRMED_ALARMS },
                { AlarmsStatus.Ended, DictionaryConstants.NO_ALARMS }
            };

        internal static readonly Map<DataAcquisitionStatus, TranslationEntry> DATA_ACQUISITION_TRANSLATION_MAP = new Map<DataAcquisitionStatus, TranslationEntry>(new Object[]
            {
                Dalvato.Go.Constants.Enums.DataAcquisitionStatus.None, DictionaryConstants.NONE,
                Dalvato.Go.Constants.Enums.DataAcquisitionStatus.Running, DictionaryConstants.RUNNING,
                Dalvato.Go.Constants.Enums.DataAcquisitionStatus.NotRunning, DictionaryConstants.NOT_RUNNING,
                Dalvato.Go.Constants.Enums.DataAcquisitionStatus.Errors, DictionaryConstants.ERRORS,
                Dalvato.Go.Constants.Enums.DataAcquisitionStatus.NotComputable, DictionaryConstants.NOT_COMPUTABLE
            });

        private static readonly Map<ArchiveLocation, Int16> ARCHIVE_TYPE_TRANSLATION_MAP = new Map<ArchiveLocation, Int16>(new Object[]
            {
                ArchiveLocation.Internal, (Int16) 30099,
                ArchiveLocation.SdCard, (Int16) 30111
            });

        private const Char DEFAULT_SCAN_RANGE_SEPARATOR = '/';
        private static readonly Int64[] BYTE_DIMENSIONS = { 1024 * 1024 * 1024, 1024 * 1024, 1024 };
        private static readonly String[] BYTE_PREFIX = { "G", "M", "K" };

        private static readonly Map<EnumeratedActionType, TranslationEntry> ENUMERATED_ACTION_TYPE_TRANSLATION_MAP = new Map<EnumeratedActionType, TranslationEntry>(
                Dalvato.Go.Business.Actions.EnumeratedActionType.Undefined, DictionaryConstants.UNDEFINED,
                Dalvato.Go.Business.Actions.EnumeratedActionType.Command, DictionaryConstants.COMMANDS,
                Dalvato.Go.Business.Actions.EnumeratedActionType.Email, DictionaryConstants.EMAIL,
                Dalvato.Go.Business.Actions.EnumeratedActionType.PhoneCall, DictionaryConstants.ROUTER_PHONE_CALL,
                Dalvato.Go.Business.Actions.EnumeratedActionType.Relay, DictionaryConstants.RELAYS,
                Dalvato.Go.Business.Actions.EnumeratedActionType.SmsViaModem, DictionaryConstants.ROUTER_SMS_VIA_MODEM,
                Dalvato.Go.Business.Actions.EnumeratedActionType.Twin, DictionaryConstants.TELEVIS_TWIN);

        private static EnumTranslationRepository ENUM_REPOSITORY;

        private static readonly Map<ResourceExternalState, TranslationEntry> EXTERNAL_RESOURCE_STATE_TRANSLATION_MAP = new Map<ResourceExternalState, TranslationEntry>(new Object[]
            {
                ResourceExternalState.None, DictionaryConstants.NONE_EXTERNAL_STATE,
                ResourceExternalState.AcquisitionStopped, DictionaryConstants.DATA_ACQUISITION_STOPPED_EXTERNAL_STATE,
                ResourceExternalState.Running, DictionaryConstants.DATA_ACQUISITION_RUNNING_EXTERNAL_STATE,
                ResourceExternalState.Maintenance, DictionaryConstants.MAINTENANCE_EXTERNAL_STATE,
                ResourceExternalState.NoLink, DictionaryConstants.NO_LINK_EXTERNAL_STATE,
                ResourceExternalState.PlantPowerOff, DictionaryConstants.PLANT_POWER_OFF_EXTERNAL_STATE,
                ResourceExternalState.OutOfNetwork, DictionaryConstants.OUT_OF_NETWORK,
                ResourceExternalState.CorruptedHistorical, DictionaryConstants.CORRUPTED_HISTORICAL_EXTERNAL_STATE
            });

        private static readonly Map<FieldBusCommunicationSettings, String> FIELDBUS_TRANSLATION_MAP = new Map<FieldBusCommunicationSettings, String>(new Object[]
            {
                FieldBusCommunicationSettings.BusAdapter, "BusAdapter / Wired RS-485",
                FieldBusCommunicationSettings.LanAdapter, "LanAdapter",
                FieldBusCommunicationSettings.LanAdapterWiFi, "LanAdapter WiFi",
                FieldBusCommunicationSettings.LanAdapterWithRadio, "LanAdapter (RadioAdapter)",
                FieldBusCommunicationSettings.RadioAdapter, "RadioAdapter",
                FieldBusCommunicationSettings.SmartAdapter, "SmartAdapter",
                FieldBusCommunicationSettings.ModbusTcpAdapter, "ModbusTCP",
                FieldBusCommunicationSettings.EthernetAdapter, "EthernetAdapter / RS-485"
            });

        private static readonly Map<NetworkInterfaceHardwareType, TranslationEntry> HARDWARE_TYPES_TRANSLATION_MAP = new Map<NetworkInterfaceHardwareType, TranslationEntry>(
                NetworkInterfaceHardwareType.None, DictionaryConstants.ERRORS,
                NetworkInterfaceHardwareType.LanAdapter, DictionaryConstants.LAN_ADAPTER,
                NetworkInterfaceHardwareType.Native, DictionaryConstants.COM_INTERFACE,
                NetworkInterfaceHardwareType.SmInterface, DictionaryConstants.SMART_MODULE_INTERFACE,
                NetworkInterfaceHardwareType.ModbusTcpIp, DictionaryConstants.ETHERNET_ADAPTER_MODBUS_TCP_INTERFACE);

        private static readonly Map<HistoricalIntervalType, TranslationEntry> IntervalTranslationMap = new Map<HistoricalIntervalType, TranslationEntry>(
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.None, DictionaryConstants.NONE,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.LastHour, DictionaryConstants.LAST_HOUR,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.Last2Hours, DictionaryConstants.LAST_TWO_HOURS,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.Last3Hours, DictionaryConstants.LAST_THREE_HOURS,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.Last6Hours, DictionaryConstants.LAST_SIX_HOURS,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.Last12Hours, DictionaryConstants.LAST_TWELVE_HOURS,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.LastDay, DictionaryConstants.LAST_DAY,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.Last2Days, DictionaryConstants.LAST_TWO_DAYS,
                Dalvato.Go.Constants.Enums.HistoricalIntervalType.LastWeek, DictionaryConstants.LAST_WEEK);

        private static readonly Dictionary<TimeSpanElement, String> MapTimespanElementTranslationIs = new Dictionary<TimeSpanElement, String>
            {
                { TimeSpanElement.Years, "Y" },
                { TimeSpanElement.Months, "M" },
                { TimeSpanElement.Days, "D" },
                { TimeSpanElement.Hours, "H" },
                { TimeSpanElement.Minutes, "m" },
                { TimeSpanElement.Seconds, "s" }
            };

        private static readonly Map<TimeSpanElement, TranslationEntry> MapTimespanElementTranslationPlural = new Map<TimeSpanElement, TranslationEntry>(new Object[]
            {
                TimeSpanElement.Years, DictionaryConstants.YEARS,
                TimeSpanElement.Months, DictionaryConstants.MONTHS,
                TimeSpanElement.Days, DictionaryConstants.DAYS,
                TimeSpanElement.Hours, DictionaryConstants.HOURS,
                TimeSpanElement.Minutes, DictionaryConstants.MINUTES,
                TimeSpanElement.Seconds, DictionaryConstants.SECONDS
            });

        private static readonly Map<TimeSpanElement, TranslationEntry> MapTimespanElementTranslationSingular = new Map<TimeSpanElement, TranslationEntry>(new Object[]
            {
                TimeSpanElement.Years, DictionaryConstants.YEAR,
                TimeSpanElement.Months, DictionaryConstants.MONTH,
                TimeSpanElement.Days, DictionaryConstants.DAY,
                TimeSpanElement.Hours, DictionaryConstants.HOUR,
                TimeSpanElement.Minutes, DictionaryConstants.MINUTE,
                TimeSpanElement.Seconds, DictionaryConstants.SECOND
            });

        private static readonly Map<ParameterWritingResult, TranslationEntry> ParameterWritingResultMap = new Map<ParameterWritingResult, TranslationEntry>(
                Dalvato.Go.Business.Parameters.ParameterWritingResult.None, DictionaryConstants.UNDEFINED,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.Successful, DictionaryConstants.SUCCEDED,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.Error, DictionaryConstants.ERROR,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.IsReadOnly, DictionaryConstants.PARAMETER_IS_READONLY,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.OutOfLimits, DictionaryConstants.VALUE_OUT_OF_BOUNDS,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.SyntaxError, DictionaryConstants.FORMAT_ERROR,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.NotSupported, DictionaryConstants.NOT_SUPPORTED,
                Dalvato.Go.Business.Parameters.ParameterWritingResult.DuplicateLabel, DictionaryConstants.DuplicateLabel);

        private static readonly Dictionary<ParameterWriteResultParameter, TranslationEntry> ParameterWriteResultParameterMap = new Dictionary<ParameterWriteResultParameter, TranslationEntry>
            {
                { ParameterWriteResultParameter.Ok, DictionaryConstants.SUCCEDED },
                { ParameterWriteResultParameter.NotSupported, DictionaryConstants.NOT_SUPPORTED },
                { ParameterWriteResultParameter.DuplicateLabel, DictionaryConstants.DuplicateLabel },
                { ParameterWriteResultParameter.SyntaxError, DictionaryConstants.FORMAT_ERROR },
                { ParameterWriteResultParameter.NotWritten, DictionaryConstants.ERROR },
                { ParameterWriteResultParameter.ReadOnly, DictionaryConstants.PARAMETER_IS_READONLY },
                { ParameterWriteResultParameter.OutOfBounds, DictionaryConstants.VALUE_OUT_OF_BOUNDS }
            };

        private static readonly Map<Boolean, TranslationEntry> YesNoTranslationMap = new Map<Boolean, TranslationEntry>(new Object[]
            {
                true, DictionaryConstants.YES,
                false, DictionaryConstants.NO
            });

        public static Map<NetworkProtocol, Int32> MAP_PROTOCOL
        {
            get
            {
                // A new map is built on every access. An unknown integer falls back to DefaultA,
                // the enum value 0, and an unknown protocol falls back to -1.
                var map = new Map<NetworkProtocol, Int32> { DefaultA = (NetworkProtocol) 0, DefaultB = -1 };
                map.Add(Dalvato.Go.Constants.Enums.NetworkProtocol.Modbus, 2);
                map.Add(Dalvato.Go.Constants.Enums.NetworkProtocol.CANOpen, 1);
                map.Add(Dalvato.Go.Constants.Enums.NetworkProtocol.LONTalk, 3);
                map.Add(Dalvato.Go.Constants.Enums.NetworkProtocol.Bacnet, 0);
                return map;
            }
        }

        #endregion

        static Translation()
        {
            // The enum repository must be filled before any TranslateEnum call. The static
            // constructor guarantees this on first use of the class.
            InitializeEnumTranslations();
        }

        /// <summary>
        /// Returns an 'account auth required' string based on the provided <see cref="CultureInfo"/> and <see cref="Boolean"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="accountAuthRequired">The <see cref="Boolean"/> value, True if the remote proxy requires authentication, false otherwise.</param>
        /// <returns/>
        public static String AccountAuthRequired(CultureInfo culture, Boolean accountAuthRequired)
        {
            return Translate(culture, YesNoTranslationMap[accountAuthRequired]);
        }

        /// <summary>
        /// Returns an archive location type string based on the provided <see cref="CultureInfo"/> and <see cref="ArchiveLocation"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="archiveLocation">The <see cref="ArchiveLocation"/> enum.</param>
        /// <returns/>
        public static String ArchiveType(CultureInfo culture, ArchiveLocation archiveLocation)
        {
            return Translate(culture, 1, ARCHIVE_TYPE_TRANSLATION_MAP[archiveLocation]);
        }

        /// <summary>
        /// Returns a translated byte count description based on the provided <see cref="CultureInfo"/>, byte count and precision.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="bytes">The <see cref="Int64"/> that represents the number of bytes.</param>
        /// <param name="bytesPrecision">The decimal precision for the translated byte count.</param>
        /// <returns/>
        public static String Bytes(CultureInfo culture, Int64 bytes, Int32 bytesPrecision)
        {
            // Precision is clamped to 0..10 before it goes into the "N" format specifier, so a
            // negative or huge value still yields a valid format such as "N0" or "N10".
            bytesPrecision = bytesPrecision.Between(0, 10);

            Boolean found = false;

            Int32 i = 0;
            // BYTE_DIMENSIONS runs from largest to smallest, so the first unit that fits wins.
            // Because i is incremented once more after the match, the matching unit sits at i - 1.
            for (; !found && i < BYTE_DIMENSIONS.Length; i++)
            {
                if (bytes >= BYTE_DIMENSIONS[i])
                {
                    found = true;
                }
            }

            // Multiplying by Decimal.One makes the division run in Decimal instead of integer
            // arithmetic, so the fraction is kept. For example, 1536 bytes gives 1536 / 1024 =
            // 1.5.
            Decimal value = found
                ? Decimal.One * bytes / BYTE_DIMENSIONS[i - 1]
                : Decimal.One * bytes;

            // Below 1024 bytes no prefix is found and the value is shown in plain "B". For
            // example, 500 bytes with precision 1 gives "500.0 B" in an English culture.
            String suffix = (found
                                 ? BYTE_PREFIX[i - 1]
                                 : String.Empty) + "B";

            // The doubled braces survive this first Format as literal braces. With precision 2 and
            // suffix "MB" this builds "{0:N2} MB", which is then applied to the value with the
            // culture.
            String format = String.Format("{{0:N{0}}} {1}", bytesPrecision, suffix);

            return String.Format(culture, format, value);
        }

        /// <summary>
        /// Returns a string based on a provided scan range.
        /// </summary>
        /// <param name="range">The range used as a reference for the string generation.</param>
        /// <returns/>
        public static String ContinuousScanRange(RangeSet<DeviceId> range)
        {
            return String.Format("{0}{1}{2}", range.Min, DEFAULT_SCAN_RANGE_SEPARATOR, range.Max);
        }

        /// <summary>
        /// Returns a translated <see cref="DataAcquisitionStatus"/> based on the provided <see cref="CultureInfo"/> and <see cref="DataAcquisitionStatus"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="status">The <see cref="DataAcquisitionStatus"/> value.</param>
        /// <returns/>
        public static String DataAcquisitionStatus(CultureInfo culture, Dalvato.Go.Constants.Enums.DataAcquisitionStatus status)
        {
            return Translate(culture, DATA_ACQUISITION_TRANSLATION_MAP[status]);
        }

        /// <summary>
        /// Returns a translated 'date' based on the provided <see cref="CultureInfo"/> and <see cref="DateTime"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> value.</param>
        /// <returns/>
        public static String Date(CultureInfo culture, DateTime dateTime)
        {
            return dateTime.ToString("d", culture);
        }

        /// <summary>
        /// Returns a short translated 'date' based on the provided <see cref="CultureInfo"/> and <see cref="DateTime"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> value.</param>
        /// <returns/>
        public static String DateShort(CultureInfo culture, DateTime dateTime)
        {
            return dateTime.ToString("d-MMM-yy", culture);
        }

        /// <summary>
        /// Returns a short translated 'date and time' based on the provided <see cref="CultureInfo"/> and <see cref="DateTime"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> value.</param>
        /// <returns/>
        public static String DateTimeShort(CultureInfo culture, DateTime dateTime)
        {
            return DateShort(culture, dateTime) + " " + TimeToMinutes(culture, dateTime);
        }

        /// <summary>
        /// Returns a translated 'day of the week' based on the provided <see cref="CultureInfo"/>, <see cref="DayOfWeek"/> and short description flag.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dayOfWeek">The <see cref="DayOfWeek"/> value.</param>
        /// <param name="shortDescription"><c>true</c> if a short description is needed, <c>false</c> otherwise.</param>
        /// <returns/>
        public static String DayOfWeek(CultureInfo culture, System.DayOfWeek dayOfWeek, Boolean shortDescription)
        {
            DateTime dt = DateTime.MinValue;
            // DateTime.MinValue is a Monday, so adding (int)dayOfWeek + 6 days lands on the
            // requested weekday. For example, Sunday (0) gives +6, which is a Sunday, and Monday
            // (1) gives +7, the next Monday. This is only used to get the culture's day name.
            dt = dt.AddDays((Int32) dayOfWeek + 6);
            return dt.ToString(shortDescription ? "ddd" : "dddd", culture);
        }

        public static String EnumeratedActionType(CultureInfo culture, Dalvato.Go.Business.Actions.EnumeratedActionType actionType)
        {
            return ENUMERATED_ACTION_TYPE_TRANSLATION_MAP[actionType].Translate(culture);
        }

        /// <summary>
        /// Returns a translated <see cref="ResourceExternalState"/> based on the provided <see cref="CultureInfo"/> and <see cref="ResourceExternalState"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="resourceExternalState">The <see cref="ResourceExternalState"/> value.</param>
        /// <returns/>
        public static String ExternalResourceState(CultureInfo culture, ResourceExternalState resourceExternalState)
        {
            return EXTERNAL_RESOURCE_STATE_TRANSLATION_MAP[resourceExternalState].Translate(culture);
        }

        /// <summary>
        /// Returns a translation of the <see cref="FieldBusCommunicationSettings"/>.
        /// </summary>
        /// <param name="fieldbusSettings">The <see cref="FieldBusCommunicationSettings"/> value.</param>
        /// <returns/>
        public static String Fieldbus(FieldBusCommunicationSettings fieldbusSettings)
        {
            return FIELDBUS_TRANSLATION_MAP[fieldbusSettings];
        }

        /// <summary>
        /// Returns the fieldbus to index <see cref="Map{T,Int32}"/> based on the provided <see cref="InterfaceType"/>..
        /// </summary>
        /// <param name="interfaceType">The <see cref="InterfaceType"/>used as a reference for the <see cref="Map{T,Int32}"/> generation.</param>
        /// <returns/>
        public static Map<FieldBusCommunicationSettings, Int32> FieldbusMapByInterfaceType(InterfaceType interfaceType)
        {
            if (interfaceType is LANAdapterInterface)
            {
                return new Map<FieldBusCommunicationSettings, Int32>(-1,
                                                                     FieldBusCommunicationSettings.LanAdapter, 0,
                                                                     FieldBusCommunicationSettings.LanAdapterWiFi, 1,
                                                                     FieldBusCommunicationSettings.LanAdapterWithRadio, 2);
            }
            
            if (interfaceType is ModbusTcpIpInterface)
            {
                return new Map<FieldBusCommunicationSettings, Int32>(-1,
                                                                     FieldBusCommunicationSettings.ModbusTcpAdapter, 0,
                                                                     FieldBusCommunicationSettings.EthernetAdapter, 1);
            }

            return new Map<FieldBusCommunicationSettings, Int32>(-1, 
                                                                 FieldBusCommunicationSettings.BusAdapter, 0,
                                                                 FieldBusCommunicationSettings.RadioAdapter, 1,
                                                                 FieldBusCommunicationSettings.SmartAdapter, 2);
        }

        /// <summary>
        /// Returns a translated <see cref="NetworkInterfaceHardwareType"/> based on the provided <see cref="CultureInfo"/> and <see cref="NetworkInterfaceHardwareType"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="hardwareType">The <see cref="NetworkInterfaceHardwareType"/> value.</param>
        /// <returns/>
        public static String HardwareType(CultureInfo culture, NetworkInterfaceHardwareType hardwareType)
        {
            return HARDWARE_TYPES_TRANSLATION_MAP[hardwareType][culture];
        }

        public static String HistoricalContextChangeMessage(CultureInfo cultureInfo, IHistoricalCoalescence coalescence)
        {
            // Either part may be absent. With neither present the result is an empty string, and
            // the " | " separator is added only when both parts are present.
            String TranslationMessage = String.Empty;
            if (coalescence.ContextChange.External != null)
            {
                TranslationMessage = ExternalResourceState(cultureInfo, coalescence.ContextChange.External.Value);
            }
            TimeSpan? systemTimeChange = coalescence.ContextChange.SystemTimeChange;
            if (systemTimeChange != null)
            {
                // The sign is written explicitly because TimeSpan() formats the absolute value. A
                // zero change shows as "+".
                TranslationMessage += (TranslationMessage == String.Empty ? String.Empty : " | ") + DictionaryConstants.SYSTEM_TIME_CHANGE[cultureInfo] + ": " + (systemTimeChange.Value >= System.TimeSpan.Zero ? "+" : "-") + TimeSpan(cultureInfo, systemTimeChange.Value, new TimeSpanFormat(TimeSpanElement.Days, TimeSpanElement.Seconds, false, true));
            }
            return TranslationMessage;
        }

        /// <summary>
        /// Returns a translated <see cref="HistoricalIntervalType"/> based on the provided <see cref="CultureInfo"/> and <see cref="HistoricalIntervalType"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="historicalIntervalType">The <see cref="HistoricalIntervalType"/> value.</param>
        /// <returns/>
        public static String HistoricalIntervalType(CultureInfo culture, Dalvato.Go.Constants.Enums.HistoricalIntervalType historicalIntervalType)
        {
            return IntervalTranslationMap[historicalIntervalType].Translate(culture);
        }

        /// <summary>
        /// Returns a translated 'interface type string' based on the provided <see cref="CultureInfo"/> and <see cref="Type"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="interfaceType">The <see cref="Type"/> value.</param>
        /// <returns/>
        public static String InterfaceType(CultureInfo culture, Type interfaceType)
        {
            if (interfaceType == typeof (SMInterface))
            {
                return Translate(culture, DictionaryConstants.SMART_MODULE_INTERFACE);    
            }

            if (interfaceType == typeof (LANAdapterInterface))
            {
                return Translate(culture, DictionaryConstants.LAN_ADAPTER);
            }
            
            if (interfaceType == typeof(ModbusTcpIpInterface))
            {
                return Translate(culture, DictionaryConstants.ETHERNET_ADAPTER_MODBUS_TCP_INTERFACE);
            }

            throw new ArgumentOutOfRangeException("interfaceType");
        }

        /// <summary>
        /// Returns a translated 'last renewal date' based on the provided <see cref="CultureInfo"/> and <see cref="DateTime"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> value.</param>
        /// <returns/>
        public static String LastRenewalDate(CultureInfo culture, DateTime dateTime)
        {
            // MinValue and MaxValue act as sentinels, shown with dictionary keys 30106 and 30107
            // of module 1 instead of as a date.
            if (dateTime == DateTime.MinValue)
            {
                return Translate(culture, 1, 30106);
            }

            if (dateTime == DateTime.MaxValue)
            {
                return Translate(culture, 1, 30107);
            }

            return dateTime.ToString(culture.DateTimeFormat.FullDateTimePattern, culture);
        }

        /// <summary>
        /// Returns a translated <see cref="NetworkProtocol"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="protocolAsInteger">The protocol.</param>
        /// <returns>A descrption string.</returns>
        public static String NetworkProtocol(CultureInfo culture, Int32 protocolAsInteger)
        {
            // An integer with no entry in MAP_PROTOCOL resolves to the map's default protocol
            // rather than throwing.
            return NetworkProtocol(MAP_PROTOCOL[protocolAsInteger]);
        }

        /// <summary>
        /// Returns a translated <see cref="NetworkProtocol"/>.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <returns>A descrption string.</returns>
        public static String NetworkProtocol(Dalvato.Go.Constants.Enums.NetworkProtocol protocol)
        {
            return EnglishDictionaryConstants.NETWORK_PROTOCOL[protocol];
        }

        /// <summary>
        /// Returns a percentage string for a nullable int.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="value">The value.</param>
        /// <returns/>
        public static String NullablePercent(CultureInfo culture, Int32? value)
        {
            // A null value shows the translated "not available" text. Otherwise the integer is
            // printed with "%" and is not culture-formatted.
            return value == null ? DictionaryConstants.NOT_AVAILABLE.Translate(culture) : value.Value + "%";
        }

        public static string ParameterWritingDeviceResultGlyph(ParameterWriteResultDevice? result)
        {
            // Null, or any result not listed below, gives an empty glyph.
            if (result != null)
            {
                switch (result)
                {
                    case ParameterWriteResultDevice.AllOk:
                        return "✅";
                    case ParameterWriteResultDevice.NoLink:
                        return "⛔";
                    case ParameterWriteResultDevice.SomeErrors:
                        return "❌";
                }
            }

            return "";
        }

        public static String ParameterWritingResult(CultureInfo culture, ParameterWriteResultParameter result)
        {
            return Translate(culture, ParameterWriteResultParameterMap[result]);
        }

        public static String ParameterWritingResult(CultureInfo culture, Dalvato.Go.Business.Parameters.ParameterWritingResult result)
        {
            return Translate(culture, ParameterWritingResultMap[result]);
        }

        /// <summary>
        /// Returns a long parsed from a translated text based on the provided <see cref="CultureInfo"/> and string.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="text">The translated text.</param>
        /// <returns/>
        public static Int64 ParseBytes(CultureInfo culture, String text)
        {
            // Only the digits are parsed, so any fraction or group separators are handled by
            // StringHelper.DigitsOnly. Unparsable text yields 0.
            Int64 bytes = StringHelper.DigitsOnly(text, culture).TryParse(0L, culture);

            Int64 multiplierUnit = 1;

            // Every prefix is tested and the last one that matches wins, and the test is
            // case-sensitive and ordinal to the current culture's IndexOf. For example, "2 KB"
            // gives 2 * 1024 = 2048, and text with no prefix keeps a multiplier of 1.
            for (Int32 i = 0; i < BYTE_PREFIX.Length; i++)
            {
                if (text.IndexOf(BYTE_PREFIX[i]) >= 0)
                {
                    multiplierUnit = BYTE_DIMENSIONS[i];
                }
            }

            return bytes * multiplierUnit;
        }

        /// <summary>
        /// Returns a percentage decimal parsed from a translated text based on the provided <see cref="CultureInfo"/> and string.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="text">The translated text.</param>
        /// <returns/>
        public static Decimal ParsePercent(CultureInfo culture, String text)
        {
            Decimal percentage = StringHelper.DigitsOnly(text, culture).TryParse(0m, culture);

            // The value is scaled to a fraction only when the culture's percent symbol is present.
            // For example, "25%" gives 0.25, while "25" stays 25.
            if (text.IndexOf(culture.NumberFormat.PercentSymbol, StringComparison.Ordinal) >= 0)
            {
                percentage *= 0.01m;
            }

            return percentage;
        }

        /// <summary>
        /// Returns a percentage and byte count string based on the provided <see cref="CultureInfo"/>, percentage, percentage precision, byte count and byte count precision.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="percentage">The <see cref="Decimal"/> that represents a percentage value.</param>
        /// <param name="percentagePrecision">The percentage precision as an <see cref="Int32"/> value.</param>
        /// <param name="bytes">The byte count as an <see cref="Int64"/> value.</param>
        /// <param name="bytesPrecision">The byte count precision as an <see cref="Int32"/> value</param>
        /// <returns/>
        public static String PercentageAndByteSize(CultureInfo culture, Decimal percentage, Int32 percentagePrecision, Int64 bytes, Int32 bytesPrecision)
        {
            // Like Bytes, the precision is clamped to 0..10 before it is used in the "P"
            // specifier. "P" multiplies by 100, so percentage is expected as a fraction, for
            // example 0.25 -> "25.00 %".
            percentagePrecision = percentagePrecision.Between(0, 10);
            return String.Format(culture, "{0:P" + percentagePrecision + "} ({1})", percentage, Bytes(culture, bytes, bytesPrecision));
        }

        /// <summary>
        /// Returns a translated resource id text based on a provided <see cref="CultureInfo"/> and <see cref="ResourceId"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="resourceId">The <see cref="ResourceId"/> value.</param>
        /// <returns/>
        /// <remarks>
        /// Supports translation of index values using translations or recursion of embedded ResourceId entries. 
        /// </remarks>
        public static String ResourceId(CultureInfo culture, ResourceId resourceId)
        {
            // The translated type code text serves as a composite format string, and the index
            // value fills its {0} placeholder.
            String translatableName = Translate(culture, resourceId.TypeCode);

            if (resourceId.Index == null)
            {
                return translatableName;
            }

            switch (resourceId.Index.Type)
            {
                case TypeCodeIndexType.Undefined:
                    return translatableName;

                // Of course, the C# format string won't be {0}, because the result of
                // the translation is actually the format string for the index.
                case TypeCodeIndexType.Literal:
                case TypeCodeIndexType.FreeContent:
                    return String.Format(translatableName, resourceId.Index.Value);

                // Here, we go for recursion, because what we'll eventually be getting
                // as a format parameter for the translatableName's format is yet another 
                // translation.
                case TypeCodeIndexType.Id:
                case TypeCodeIndexType.IdAsPrefix:
                    // The index value is itself a serialized ResourceId, so it is parsed and
                    // translated recursively before being inserted into the outer format.
                    return String.Format(translatableName, ResourceId(culture, global::Dalvato.Go.BusinessObjects.Ids.ResourceId.Parse(resourceId.Index.Value)));
            }

            // This is reached only for an index type that none of the cases handle.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Returns a translated time based on the provided <see cref="CultureInfo"/> and <see cref="DateTime"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> value.</param>
        /// <returns/>
        public static String Time(CultureInfo culture, DateTime dateTime)
        {
            return dateTime.ToString("T", culture);
        }

        /// <summary>
        /// Returns a translated <see cref="TimeSpanFormat"/> string based on the provided <see cref="CultureInfo"/>, <see cref="TimeSpan"/> and <see cref="TimeSpanFormat"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="timeSpan">The <see cref="TimeSpan"/> value.</param>
        /// <param name="format">The <see cref="TimeSpanFormat"/> value.</param>
        /// <returns/>
        public static String TimeSpan(CultureInfo culture, TimeSpan timeSpan, TimeSpanFormat format)
        {           
            // The sign is dropped here, so callers that need a direction have to add it
            // themselves, as HistoricalContextChangeMessage does with "+" or "-".
            timeSpan = timeSpan.Abs();

            String prefix = "";
            // Values outside the format's limits are clamped to the nearest limit and marked with
            // "< " or "> ". The upper check comes second, so if LowerLimit exceeded UpperLimit,
            // the "> " marker would win.
            if (timeSpan < format.LowerLimit)
            {
                timeSpan = format.LowerLimit;
                prefix = "< ";
            }

            if (timeSpan > format.UpperLimit)
            {
                timeSpan = format.UpperLimit;
                prefix = "> ";
            }

            IEnumerable<String> enumerator =
                from pair in format.Breakdown(timeSpan)
                let number = pair.Value
                let element = pair.Key
                select number.ToString() + TimeSpanElementTranslation(culture, element, number, format);

            String separator;
            // IS units are joined with a single space, as in "1d 2h". Otherwise the translated
            // word for "and" goes between the elements.
            if (format.UseIsUnits)
            {
                separator = " ";
            }
            else
            {
                separator = " " + DictionaryConstants.AND[culture] + " ";
            }

            // The whole result is lower-cased with the culture, which also lower-cases the IS unit
            // letters. So "M" for months and "m" for minutes both end up as "m".
            return prefix + StringHelper.Listing(enumerator, " ", separator).Trim().ToLower(culture);
        }

        /// <summary>
        /// Returns a translated time to minutes based on the provided <see cref="CultureInfo"/> and <see cref="DateTime"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> value.</param>
        /// <returns/>
        public static String TimeToMinutes(CultureInfo culture, DateTime dateTime)
        {
            return dateTime.ToString("HH:mm", culture);
        }

        /// <summary>As <see cref="TimeToMinutes(CultureInfo, DateTime)"/>, for a time of day (the schedules' daily times).</summary>
        public static String TimeToMinutes(CultureInfo culture, Time time)
        {
            return TimeToMinutes(culture, DateTime.MinValue + time.AsTimeSpan);
        }

        /// <summary>
        /// Returns a translated <see cref="AbstractTimeframe"/> description based on the provided <see cref="CultureInfo"/>, <see cref="AbstractTimeframe"/> and shortDescription flag.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="timeframe">The <see cref="AbstractTimeframe"/> value.</param>
        /// <param name="shortDescription"><c>true</c> if a short description is needed, <c>false</c> otherwise.</param>
        /// <returns/>
        public static String TimeframeDescription(CultureInfo culture, AbstractTimeframe timeframe, Boolean shortDescription)
        {
            String language = culture.Name;
            if (timeframe.Type == TimeframeType.Always)
            {
                return shortDescription
                           ? "*"
                           : Translate(culture, DictionaryConstants.ALWAYS).ToLower();
            }

            // calculates the from time, using today date, in order to apply local time format
            String fromTime = (DateTime.Now.Date + (TimeSpan)timeframe.FromTime).ToString(culture.DateTimeFormat.ShortTimePattern, culture);
            // calculates the to time, using today date, in order to apply local time format
            String toTime = (DateTime.Now.Date + (TimeSpan)timeframe.ToTime).ToString(culture.DateTimeFormat.ShortTimePattern, culture);

            String viewDay = DictionaryConstants.UNDEFINED.Translate(language);
            String day = viewDay;
            Boolean isContinuous = false;
            // This stays true for any timeframe that is neither weekly nor monthly, and such
            // timeframes get the plain from/to time format without days.
            Boolean isAlways = true;

            if (timeframe is WeeklyTimeframe)
            {
                var weeklyTimeframe = (WeeklyTimeframe)timeframe;
                viewDay = DayOfWeek(culture, weeklyTimeframe.FromDay, shortDescription);
                day = DayOfWeek(culture, weeklyTimeframe.ToDay, shortDescription);
                isContinuous = weeklyTimeframe.IsContinuous;
                isAlways = false;
            }

            if (timeframe is MonthlyTimeframe)
            {
                var monthlyTimeframe = (MonthlyTimeframe)timeframe;
                // Monthly timeframes show day numbers, so viewDay and day hold numbers rather than
                // weekday names.
                viewDay = monthlyTimeframe.FromDay.ToString();
                day = monthlyTimeframe.ToDay.ToString();
                isContinuous = monthlyTimeframe.IsContinuous;
                isAlways = false;
            }

            if (isAlways)
            {
                return shortDescription
                           ? String.Format(DictionaryConstants.FROM_TO_FORMAT_SHORT.Translate(language),
                                           fromTime,
                                           toTime)
                           : String.Format(DictionaryConstants.FROM_TO_FORMAT.Translate(language),
                                           fromTime,
                                           toTime);    
            }

            if (shortDescription)
            {
                // The continuous and periodic formats take their arguments in different orders.
                // Continuous is from-day, from-time, to-day, to-time, and periodic is from-day,
                // to-day, from-time, to-time.
                return isContinuous
                           ? String.Format(DictionaryConstants.CONTINUOUS_FROM_TO_FORMAT_SHORT.Translate(language),
                                           viewDay,
                                           fromTime,
                                           day,
                                           toTime)
                           : String.Format(DictionaryConstants.PERIODIC_FROM_TO_FORMAT_SHORT.Translate(language),
                                           viewDay,
                                           day,
                                           fromTime,
                                           toTime);
            }
            return isContinuous
                           ? String.Format(DictionaryConstants.CONTINUOUS_FROM_TO_FORMAT.Translate(language),
                                           viewDay,
                                           fromTime,
                                           day,
                                           toTime)
                           : String.Format(DictionaryConstants.PERIODIC_FROM_TO_FORMAT.Translate(language),
                                           viewDay,
                                           day,
                                           fromTime,
                                           toTime);
        }

        /// <summary>
        /// Returns a translated timeframe name based on the provided <see cref="CultureInfo"/> and <see cref="AbstractTimeframe"/>.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="timeframe">The <see cref="AbstractTimeframe"/> value.</param>
        /// <returns/>
        public static String TimeframeName(CultureInfo culture, AbstractTimeframe timeframe)
        {
            if (timeframe is AlwaysTimeframe)
            {
                return DictionaryFacade.WithEntry(culture.Name, DictionaryConstants.ALWAYS);
            }
            return !String.IsNullOrEmpty(timeframe.Name)
                ? timeframe.Name
                : DictionaryConstants.NO_NAME.Translate(culture.Name);
        }

        /// <summary>
        /// Returns a translated <see cref="TranslatableDescription"/> based on the provided culture and translatable description.
        /// </summary>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="description">The <see cref="TranslatableDescription"/> used as a reference for the string generation.</param>
        /// <returns/>
        public static String TranslatableDescription(CultureInfo culture, TranslatableDescription description)
        {
            var result = Translate(culture, description.TranslationCode);

            // Any failure while formatting the accessory, for example a malformed format string or
            // an unparsable id, is traced. The raw code and accessory are then returned instead of
            // throwing.
            try
            {
                if (description.HasAccessory)
                {
                    switch (description.AccessoryType)
                    {
                        case TypeCodeIndexType.Literal:
                        case TypeCodeIndexType.FreeContent:
                            {
                                // Do not process anything, we expect a literal string here (everything goes).
                                return String.Format(result, description.UntranslatedAccessory);
                            }

                        case TypeCodeIndexType.Id:
                            {
                                // Do not process the identifier, we cannot, but Translate it, because all Ids are
                                // named in the dictionary
                                return String.Format(result, Translate(culture, description.UntranslatedAccessory));
                            }

                        case TypeCodeIndexType.IdAsPrefix:
                            {
                                // The accessory is a resource id, translated recursively.
                                ResourceId resourceId = Dalvato.Go.BusinessObjects.Ids.ResourceId.Parse(description.UntranslatedAccessory);

                                var secondLevelDescription = new TranslatableDescription(
                                    resourceId.TypeCode,
                                    resourceId.Index != null ? resourceId.Index.Value : null,
                                    resourceId.Index != null ? resourceId.Index.Type : TypeCodeIndexType.Undefined);

                                var secondLevelTranslation = TranslatableDescription(culture, secondLevelDescription);

                                // If the translation is just a "#" code and has no placeholder, "
                                // ({0})" is appended so the nested translation is still shown.
                                if (result.StartsWith("#"))
                                    result = result + " ({0})";

                                return String.Format(result, secondLevelTranslation);
                            }
                        // Undefined or unknown accessory types fall through and return the plain
                        // translation.
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            catch
            {
                Tracer.Trace(TraceLevel.Error, String.Format("Error translating {0} in culture {1}", description, culture));
                return description.TranslationCode + "-" + description.UntranslatedAccessory;
            }

            return result;
        }

        /// <summary>
        /// Returns a translated enum.
        /// </summary>
        /// <typeparam name="T">The type of enum.</typeparam>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <param name="item">The item to translate.</param>
        /// <returns/>
        public static String TranslateEnum<T>(CultureInfo culture, T item)
        {
            TranslationEntry te = ENUM_REPOSITORY.Get(item);
            return DictionaryFacade.WithEntry(culture.Name, te);
        }

        /// <summary>
        /// Returns a translated 'type of object' based on the provided <see cref="CultureInfo"/> and unknown object.
        /// </summary>
        /// <param name="o">The object.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> used as a reference for the string generation.</param>
        /// <returns/>
        public static String Unknown(object o, CultureInfo culture)
        {
            // The order of the cases matters only where types overlap. The ones listed here are
            // exact types or hierarchies, and default prints the object with the culture.
            switch (o)
            {
                case null:
                    return "@NO VALUE";
                case ResourceId resourceId:
                    return ResourceId(culture, resourceId);

                case TranslatableDescription translatableDescription:
                    return TranslatableDescription(culture, translatableDescription);

                case TimeSpan timeSpan:
                    return TimeSpan(culture, timeSpan, TimeSpanFormat.Compact);

                case ArchiveLocation archiveLocation:
                    return ArchiveType(culture, archiveLocation);

                // The runtime type is passed on, so only the three concrete interface classes are
                // accepted. Any other subclass throws ArgumentOutOfRangeException.
                case InterfaceType _:
                    return InterfaceType(culture, o.GetType());

                case FieldBusCommunicationSettings fieldBusCommunicationSettings:
                    return Fieldbus(fieldBusCommunicationSettings);

                case HistoricalIntervalType historicalIntervalType:
                    return HistoricalIntervalType(culture, historicalIntervalType);

                case AbstractTimeframe timeFrame:
                    return TimeframeDescription(culture, timeFrame, false);

                case System.DayOfWeek dayOfWeek:
                    return DayOfWeek(culture, dayOfWeek, false);

                case DataAcquisitionStatus dataAcquisitionStatus:
                    return DataAcquisitionStatus(culture, dataAcquisitionStatus);

                case NetworkProtocol networkProtocol:
                    return NetworkProtocol(networkProtocol);

                case SmsAlphabet alphabet:
                    return TranslateEnum(culture, alphabet);

                case EnumeratedActionType enumeratedActionType:
                    return EnumeratedActionType(culture, enumeratedActionType);

                case ScheduledAction scheduledAction:
                    return ScheduledAction(culture, scheduledAction);

                case ConfigurationSchedule schedule:
                    return Schedule(culture, schedule);

                case Boolean boolValue:
                    return YesNoTranslationMap[boolValue].Translate(culture);

                default:
                    return String.Format(culture, "{0}", o);
            }
        }

        private static void InitializeEnumTranslations()
        {
            ENUM_REPOSITORY = new EnumTranslationRepository();
            ENUM_REPOSITORY.Add(MediumCompatibility.None, DictionaryConstants.NONE);
            ENUM_REPOSITORY.Add(MediumCompatibility.NativeEthernet, DictionaryConstants.MEDIUM_NATIVE_ETHERNET);
            ENUM_REPOSITORY.Add(MediumCompatibility.DialUpGSM, DictionaryConstants.MEDIUM_DIAL_UP_GSM);
            ENUM_REPOSITORY.Add(MediumCompatibility.GPRS, DictionaryConstants.MEDIUM_DIAL_UP_GPRS);
            ENUM_REPOSITORY.Add(MediumCompatibility.DialUpPSTN, DictionaryConstants.MEDIUM_DIAL_UP_PSTN);
            ENUM_REPOSITORY.Add(MediumCompatibility.PhonePSTN, DictionaryConstants.MEDIUM_PHONE_CALL);
            ENUM_REPOSITORY.Add(MediumCompatibility.PhoneGSM, DictionaryConstants.MEDIUM_GSM_CALL);
            ENUM_REPOSITORY.Add(MediumCompatibility.SMS, DictionaryConstants.MEDIUM_SMS);
            ENUM_REPOSITORY.Add(ESocksType.Socks4, DictionaryConstants.SOCKS_4);
            ENUM_REPOSITORY.Add(ESocksType.Socks4a, DictionaryConstants.SOCKS_4A);
            ENUM_REPOSITORY.Add(ESocksType.Socks5, DictionaryConstants.SOCKS_5);
            ENUM_REPOSITORY.Add(ESocksType.HTTP, DictionaryConstants.HTTP_PROXY);
            ENUM_REPOSITORY.Add(DomainResolutionPolicy.ViaDNS, DictionaryConstants.DRP_VIA_DNS);
            ENUM_REPOSITORY.Add(DomainResolutionPolicy.ViaProxy, DictionaryConstants.DRP_VIA_PROXY);
            ENUM_REPOSITORY.Add(SmsAlphabet.Standard7Bit, DictionaryConstants.STANDARD_7_BIT);
            ENUM_REPOSITORY.Add(SmsAlphabet.Ucs2, DictionaryConstants.UCS2);
            ENUM_REPOSITORY.Add(SmsAlphabet.Russian7Bit, DictionaryConstants.RUSSIAN_7_BIT);
        }

        private static String TimeSpanElementTranslation(CultureInfo culture, TimeSpanElement element, Double number, TimeSpanFormat format)
        {
            // The singular form is used when the number is within 0.01 of one, so a rounded value
            // such as 1.004 still reads "1 hour".
            TranslationEntry te = TimeSpanFormat.IsOne(number, 0.01) ? MapTimespanElementTranslationSingular[element] : MapTimespanElementTranslationPlural[element];
            if (!format.UseIsUnits)
            {
                return " " + te[culture];
            }
            return MapTimespanElementTranslationIs[element];
        }

        private static String Translate(CultureInfo culture, Int32 module, Int32 key)
        {
            return DictionaryFacade.WithModuleAndKey(culture.Name, module, key);
        }

        private static String Translate(CultureInfo culture, TranslationEntry entry)
        {
            return DictionaryFacade.WithEntry(culture.Name, entry);
        }

        private static String Translate(CultureInfo culture, String key)
        {
            return DictionaryFacade.WithStringCode(culture.Name, key);
        }

        public static String Schedule(CultureInfo culture, ConfigurationSchedule schedule)
        {
            if (schedule.Schedule is OnDemandSchedule)
            {
                return DictionaryConstants.ONDEMAND[culture];
            }

            var and = " " + DictionaryConstants.AND.Translate(culture) + " ";
            // Every non-on-demand result ends with the start date and time in brackets.
            var sinceStart = " (" + String.Format(DictionaryConstants.SINCE_FORMAT.Translate(culture), DateTimeShort(culture, schedule.Start)) + ")";
            // This placeholder text remains the result only when the schedule is of none of the
            // known kinds.
            var res = String.Format("#Schedulation#{0}#", schedule.GetType());

            if (schedule.Schedule is PeriodicSchedule)
            {
                var periodic = (PeriodicSchedule)schedule.Schedule;
                res = String.Format(DictionaryConstants.EVERY_PERIOD_FORMAT.Translate(culture), TimeSpan(culture, periodic.Period, TimeSpanFormat.Compact));
            }

            if (schedule.Schedule is DailySchedule)
            {
                var daily = (DailySchedule)schedule.Schedule;                
                var times = StringHelper.Listing(daily.DailyTimes.Select(t => TimeToMinutes(culture, t)), ", ", and);

                // A period of 1 uses the singular "every day" wording, and any other value inserts
                // the period count.
                res = daily.DailyPeriod != 1
                    ? String.Format(DictionaryConstants.EVERY_DAYS_AT_FORMAT.Translate(culture), daily.DailyPeriod, times)
                    : String.Format(DictionaryConstants.EVERY_DAY_AT_FORMAT.Translate(culture), times);
            }

            if (schedule.Schedule is WeeklySchedule)
            {
                var weekly = (WeeklySchedule)schedule.Schedule;
                var times = StringHelper.Listing(weekly.DailyTimes.Select(t => TimeToMinutes(culture, t)), ", ", and);
                var allowedDays = StringHelper.Listing(weekly.AllowedDays.ToDayOfWeek().Select(d => DayOfWeek(culture, d, false)), ", ", and);
                res = weekly.WeeklyPeriod != 1
                          ? String.Format(DictionaryConstants.EVERY_WEEKS_AT_FORMAT.Translate(culture), weekly.WeeklyPeriod, allowedDays, times)
                          : String.Format(DictionaryConstants.EVERY_WEEK_AT_FORMAT.Translate(culture), allowedDays, times);
            }

            return res + sinceStart;
        }

        /// <summary>
        /// A scheduled command of an offline site, named by the command its drivers give (the command
        /// list of the online site is not the offline site's); with no such command, by its id.
        /// </summary>
        public static String OfflineScheduledActionCommand(CultureInfo culture, ScheduledCommand action, Dalvato.Go.Business.Offline.CommandModel command)
        {
            var label = command != null ? TranslatableDescription(culture, command.Description) : ResourceId(culture, action.CommandId);
            return String.Format(DictionaryConstants.SEND_COMMAND_FORMAT.Translate(culture), label);
        }

        public static String ScheduledAction(CultureInfo culture, ScheduledAction action)
        {
            if (action is ScheduledParameterWriting epw)
            {
                // A parameter map file name takes priority over individual writes.
                if (epw.Parameters.Map != null && !String.IsNullOrEmpty(epw.Parameters.Map.FileName))
                {
                    return String.Format(DictionaryConstants.WRITE_PARAMETER_MAP_FORMAT.Translate(culture), epw.Parameters.Map.FileName);
                }
                var write = epw.Parameters.Write;
                if (write != null)
                {
                    // A single parameter uses the singular format, and zero uses the plural format
                    // with a "no parameter defined" text.
                    switch (write.Count)
                    {
                        case 0:
                            return String.Format(DictionaryConstants.WRITE_PARAMETERS_FORMAT.Translate(culture), DictionaryConstants.NO_PARAMETER_DEFINED.Translate(culture));
                        case 1:
                            return String.Format(DictionaryConstants.WRITE_PARAMETER_FORMAT.Translate(culture), StringHelper.Listing(write.Select(p => p.Label + "=" + p.Value)));
                        default:
                            return String.Format(DictionaryConstants.WRITE_PARAMETERS_FORMAT.Translate(culture), StringHelper.Listing(write.Select(p => p.Label + "=" + p.Value)));
                    }
                }

                // This text is returned when there is neither a map file nor a write list.
                return "#Scheduled Parameters#Error#";
            }

            if (action is ScheduledCommand sc)
            {
                var label = CommandFormatter.GetCommandDescription(culture, sc.CommandId);
                return String.Format(DictionaryConstants.SEND_COMMAND_FORMAT.Translate(culture), label);
            }

            if (action is ScheduledDataExport ex)
            {
                String result = String.Empty;
                if (!String.IsNullOrEmpty(ex.FolderPath))
                {
                    result +=   " " + DictionaryConstants.INTO[culture] + " '" + ex.FolderPath + "'";
                }

                if (!String.IsNullOrEmpty(ex.EmailAddresses))
                {
                    // The addresses are split on ';' and listed with the culture's "and" before
                    // the last one.
                    var addresses = StringHelper.SplitWords(ex.EmailAddresses, new[] {';'});
                    var lastAddress = StringHelper.Listing(addresses, ", ", " " + DictionaryConstants.AND[culture] + " ");
                    result += " " + DictionaryConstants.AND_SEND_EMAIL_TO[culture] + " " + lastAddress;

                }

                // When there is neither a folder nor an e-mail recipient, a note saying so is
                // placed where the destination would appear.
                if (String.IsNullOrEmpty(result))
                {
                    result += " (" + DictionaryConstants.NO_PATH_AND_NO_EMAIL_RECIPIENT_SET[culture] + ")";
                }

                return String.Format(DictionaryConstants.EXPORT_DATA_X_USING_PROFILE_Y[culture], result, ex.Profile);
            }

            // Fallback text for scheduled action types that have no dedicated description.
            return String.Format("#Scheduled Action#{0}#", action.GetType());
        }
    }
}
