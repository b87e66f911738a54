/*
 * Holds one process-wide presentation facade that other code reads through Facade. The facade
 * passed to SetFacade is returned while it is non-null; otherwise a lazily created built-in
 * fallback answers. The fallback ignores culture, naming priority, sorting and format options. It
 * formats values with plain ToString and uses "<NULL>" placeholders for missing objects. It
 * translates unit codes through a fixed English table, and both of its parsers always report
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Business.Data.ParameterValues;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Presentation
{
    public static class Presentation
    {
        /// <summary>
        /// Stays null until SetFacade is called, and calling SetFacade(null) reverts readers to the
        /// fallback.
        /// </summary>
        static IPresentationFacade facade;
        public static IPresentationFacade Facade { get { return facade ?? DummyPresentation.Instance; } }

        public static void SetFacade(IPresentationFacade value)
        {
            facade = value;
        }

        /// <summary>
        /// Stateless fallback facade, so any caller gets the same text no matter which instance
        /// answers.
        /// </summary>
        sealed class DummyPresentation : IPresentationFacade
        {
            private static DummyPresentation instance;

            public static DummyPresentation Instance
            {
                // Lazy creation without a lock, so two threads can each build an instance; because
                // the class holds no instance state, the results are the same.
                get { return instance ?? (instance = new DummyPresentation()); }
            }

            public string AggregatedMeasurementUnit(CultureInfo culture, IEnumerable<string> measurementUnitCodes)
            {
                return String.Join("/", measurementUnitCodes.Select(EnglishUnit).Where(translation => !string.IsNullOrEmpty(translation)));
            }

            public string CommandName(CultureInfo culture, DeviceCommandDescriptor command)
            {
                // Returns "<NULL>" when either the command or its Description is null.
                return command?.Description?.ToString() ?? "<NULL>";
            }

            /// <summary>
            /// Never parses: the value is always null and the result false, so callers must handle
            /// failure.
            /// </summary>
            public bool DataValueParser(string text, DataValueType type, CultureInfo culture, out object value)
            {
                value = null;
                return false;
            }

            public string DeviceName(IGeneralDevice device, NamingPriority priority)
            {
                return device?.ModelName ?? "<NULL>";
            }

            public string ExternalResourceState(CultureInfo culture, ResourceExternalState resourceExternalState)
            {
                return resourceExternalState.ToString();
            }

            public string MeasurementUnit(CultureInfo culture, string verbatimUnit, string selectedUnitId)
            {
                // A non-empty selectedUnitId wins over the verbatim text. ("x", "VMU00001") gives
                // "°F", while ("x", "") gives "x".
                return String.IsNullOrEmpty(selectedUnitId) ? verbatimUnit : EnglishUnit(selectedUnitId);
            }

            public string ParameterName(CultureInfo culture, DeviceParameterAbstractInstance parameter)
            {
                return parameter?.Label ?? "<NULL>";
            }

            public string ResourceMeasurementUnit(CultureInfo culture, IGeneralResource resource)
            {
                // The order is the verbatim MeasurementUnit first, then the translated
                // MeasurementUnitCode, then null. Unlike the methods above, resource itself must
                // not be null.
                return resource.MeasurementUnit ?? (resource.MeasurementUnitCode != null ? EnglishUnit(resource.MeasurementUnitCode) : null);
            }

            public string ResourceName(CultureInfo culture, IGeneralResource resource, NamingPriority priority)
            {
                // Returns null when the resource has no Id.
                return resource.Id?.ToString();
            }

            public IEnumerable<IGeneralResource> SortedResources(IEnumerable<IGeneralResource> resources, ResourceSorting sorting)
            {
                // Returns the input sequence in its given order; the sorting argument is not used.
                return resources;
            }

            public string TimeSpan(CultureInfo culture, TimeSpan timeSpan, BusinessObjects.TimeSpanFormat format)
            {
                // The format argument is ignored and TimeSpan's default text is used, so 1 h 30
                // min gives "01:30:00".
                return timeSpan.ToString();
            }

            /// <summary>
            /// Like DataValueParser, this always fails and outputs null.
            /// </summary>
            public bool TryParse(CultureInfo culture, DeviceParameterAbstractInstance parameter, string textValue, out object value)
            {
                value = null;
                return false;
            }

            public string Value(IGeneralValue value, ValuePresentationOptions options)
            {
                // Returns the boxed value's ToString, or "<NULL>" when the value or its AsObject
                // is null.
                return value?.AsObject?.ToString() ?? "<NULL>";
            }

            public string Value(AbstractDataValue value, IGeneralDevice device, ValuePresentationOptions options)
            {
                return value?.AsObject?.ToString() ?? "<NULL>";
            }

            public string Value(HistoricalResourceValue value, HistoricalDeviceValue deviceValue, IGeneralResource resource, ValuePresentationOptions options)
            {
                // Uses the historical value's own ToString; deviceValue, resource and options do
                // not affect the result.
                return value?.ToString() ?? "<NULL>";
            }

            /// <summary>
            /// Lookup from unit label ids to English text. Several ids share one label (VMU00011
            /// and VMU00019 both give "h"), so a label does not identify its id.
            /// </summary>
            static readonly Dictionary<string, string> EnglishMeasurementUnits = new Dictionary<string, string>
            {
                { "VMU00000", "°C" },
                { "VMU00001", "°F" },
                { "VMU00002", "bar" },
                { "VMU00003", "%RH" },
                { "VMU00004", "°R" },
                { "VMU00005", "Pa" },
                { "VMU00006", "\u200B" },
                { "VMU00007", "Psi" },
                { "VMU00008", "V" },
                { "VMU00009", "A" },
                { "VMU00010", "Hz" },
                { "VMU00011", "h" },
                { "VMU00012", "kW" },
                { "VMU00013", "kVAr" },
                { "VMU00014", "cos ø" },
                { "VMU00015", "kWh" },
                { "VMU00016", "kVArh" },
                { "VMU00017", "s" },
                { "VMU00018", "min" },
                { "VMU00019", "h" },
                { "VMU00020", "\u200B" },
                { "VMU00021", "\u200B" },
                { "VMU00022", "J" },
                { "VMU00023", "kW" },
                { "VMU00024", "m³" },
                { "VMU00025", "m³/s" },
                { "VMU00026", "%" },
                { "VMU00027", "Day" },
                { "VMU00028", "Month" },
                { "VMU00029", "Year" },
                { "VMU00030", "day of the week" },
                { "VMU00031", "s*10" },
                { "VMU00032", "\u200B" },
                { "VMU00033", "°C/bar" },
                { "VMU00034", "deg" },
                { "VMU00035", "s/10" },
                { "VMU00036", "steps" },
                { "VMU00037", "steps/s" },
                { "VMU00038", "mA" },
                { "VMU00039", "mV" },
                { "VMU00040", "ohm" },
                { "VMU00041", "mohm" },
                { "VMU00042", "K" },
                { "VMU00043", "ms*10/step" },
                { "VMU00044", "mV*10" },
                { "VMU00045", "min*10" },
                { "VMU00046", "s/100" },
                { "VMU00047", "W" },
                { "VMU00048", "W" },
                { "VMU00049", "VAr" },
                { "VMU00050", "Wh" },
                { "VMU00051", "VAh" },
                { "VMU00052", "MW" },
                { "VMU00053", "MW" },
                { "VMU00054", "MVAr" },
                { "VMU00055", "MWh" },
                { "VMU00056", "MVArh" },
                { "VMU00057", "Temperature" },
                { "VMU00058", "Pressure" },
                { "VMU00059", "h*10" },
                { "VMU00060", "ppm" },
                { "VMU00061", "ms*4" },
                { "VMU00062", "Master filter" },
                { "VMU00063", "Input Subsidiary Filter" },
                { "VMU00064", "Output Subsidiary Filter" },
                { "VMU00065", "VA" },
                { "VMU00066", "VAr" },
                { "VMU00067", "kVA" },
                { "VMU00068", "kVAr" },
                { "VMU00069", "MVA" },
                { "VMU00070", "MVAr" },
                { "VMU00071", "Wh" },
                { "VMU00072", "VAh" },
                { "VMU00073", "VArh" },
                { "VMU00074", "kWh" },
                { "VMU00075", "kVAh" },
                { "VMU00076", "kVArh" },
                { "VMU00077", "MWh" },
                { "VMU00078", "MVAh" },
                { "VMU00079", "MVArh" },
                { "VMU00080", "s/1000" },
                { "VMU00081", "steps/10" },
                { "VMU00082", "us*69" },
                { "VMU00083", "°C/s" },
                { "VMU00084", "%/s" },
                { "VMU00085", "dBm" },
                { "VMU00086", "GB" },
                { "VMU00087", "PPB" },
                { "VMU00088", "VOL" },
                { "VMU00089", "LEL" },
                { "VMU00090", "RPM" },
                { "VMU00091", "MPa" },
                { "VMU00092", "RPS" },
                { "VMU00093", "h*100" },
                { "VMU00094", "h*1000" },
            };

            static string EnglishUnit(string labelId)
            {
                // An id missing from the table comes back as given, so "ABC" returns "ABC". A null
                // labelId throws from ContainsKey, so callers must pass a non-null id.
                return EnglishMeasurementUnits.ContainsKey(labelId) ? EnglishMeasurementUnits[labelId] : labelId;
            }
        }
    }
}
