/*
 * Provides the tags an alarm message template can use. Each tag is tied to a composer that turns
 * alarm data, the tag's format argument and a culture into text. The composers are static and
 * shared. The item list is built per library instance on first access, and its order is the
 * enumeration order. Lookup by tag ignores case and surrounding whitespace, and it returns
 * DeepClone of the match rather than the stored item, while enumeration yields the stored items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Templates;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Common
{
    public sealed class AlarmTemplateItemLibrary : IAlarmTemplateItemLibrary
    {
        /// <summary>
        /// Returns "not available" when the transition has no alarm instance, and an empty string
        /// when the duration is zero or negative. Otherwise it returns the rounded elapsed text,
        /// such as "5 minutes".
        /// </summary>
        private static readonly AlarmMessageComposer AlarmDuration = (data, _, culture) =>
        {
            var alarmInstance = data.Snapshot.Transition.AlarmInstance;

            if (alarmInstance != null)
                return alarmInstance.Duration <= TimeSpan.Zero ? string.Empty : AlarmFormatter.TranslateAlarmElapsedTime(culture, alarmInstance.Duration);

            return DictionaryConstants.NOT_AVAILABLE.Translate(culture);
        };

        /// <summary>
        /// Follows the same rules as AlarmDuration, applied to the suppression time instead of the
        /// duration.
        /// </summary>
        private static readonly AlarmMessageComposer AlarmSuppressionTime = (data, _, culture) =>
        {
            var alarmInstance = data.Snapshot.Transition.AlarmInstance;

            if (alarmInstance != null)
                return alarmInstance.SuppressionTime <= TimeSpan.Zero ? string.Empty : AlarmFormatter.TranslateAlarmElapsedTime(culture, alarmInstance.SuppressionTime);

            return DictionaryConstants.NOT_AVAILABLE.Translate(culture);
        };

        /// <summary>
        /// Gives "0" when the state after the transition is Operational or DeviceOn, and "1" for
        /// any other external state.
        /// </summary>
        private static readonly AlarmMessageComposer DataAcquisitionStatus01 = (data, _, _) =>
        {
            var condition = data.Snapshot.Transition.After.External == ResourceExternalState.Operational || data.Snapshot.Transition.After.External == ResourceExternalState.DeviceOn;
            return condition ? "0" : "1";
        };

        private static readonly AlarmMessageComposer DeviceAddress = (data, _, _) => data.Resource.Coordinates.DeviceId.ToString();

        /// <summary>
        /// Lists the online resources of the alarm's device as "name: value" lines, sorted by
        /// device, then type, then index, and joined with CRLF. Offline resources are filtered out,
        /// so the list capacity can exceed the lines produced.
        /// </summary>
        private static readonly AlarmMessageComposer DeviceContext = (data, _, culture) =>
        {
            var device = data.Resource.Device;
            var list = new List<string>(device.Resources.Count());
            var resources = ResourceFormatter.Sorted(device.Resources, ResourceSorting.ByDeviceThenTypeThenIndex)
                                             .Where(resource => resource.IsOnline)
                                             .Select(resource => ResourceNameAndValue(culture, resource));

            list.AddRange(resources);
            return list.Listing("\r\n");
        };

        /// <summary>
        /// A format of "short", trimmed and in any case, selects short naming; any other text
        /// selects long naming. Unlike Timestamp, this composer dereferences format without a null
        /// check.
        /// </summary>
        private static readonly AlarmMessageComposer DeviceName = (data, format, _) => DeviceFormatter.Name(data.Resource.Device, format.Trim().ToLower() == "short" ? NamingPriority.ShortAliasThenShortName : NamingPriority.LongAliasThenLongName, false);

        /// <summary>
        /// Gives "1" for a rising transition and "0" otherwise.
        /// </summary>
        private static readonly AlarmMessageComposer Front01 = (data, _, _) => data.Snapshot.Transition.IsRising ? "1" : "0";

        /// <summary>
        /// By default returns the translated begin or end word, lowercased. A format of exactly two
        /// phrases split by '|' overrides both: "on|off" gives "on" when rising and "off" when
        /// falling. Formats such as "a|b|c" or "x" fall back to the defaults, and custom phrases
        /// are not lowercased.
        /// </summary>
        private static readonly AlarmMessageComposer FrontName = (data, format, culture) =>
        {
            var beginCaption = DictionaryConstants.BEGIN.Translate(culture).ToLower();
            var endCaption = DictionaryConstants.END.Translate(culture).ToLower();

            if (string.IsNullOrEmpty(format))
                return data.Snapshot.Transition.IsRising ? beginCaption : endCaption;

            var phrases = format.Split('|');
            if (phrases.Length != 2)
                return data.Snapshot.Transition.IsRising ? beginCaption : endCaption;

            beginCaption = phrases[0];
            endCaption = phrases[1];

            return data.Snapshot.Transition.IsRising ? beginCaption : endCaption;
        };

        private static readonly AlarmMessageComposer InterfaceId = (data, _, _) =>
        {
            var interfaceId = data.Resource.Coordinates.NetworkInterfaceId;
            return interfaceId.ToString(CultureInfo.InvariantCulture);
        };

        /// <summary>
        /// Ignores the alarm data and reports the default SMS modem's field strength as a nullable
        /// percent.
        /// </summary>
        private static readonly AlarmMessageComposer ModemFieldStrength = (_, _, culture) => Translation.NullablePercent(culture, ConnectionFactory.DefaultSmsModemFieldStrength);

        private static readonly AlarmMessageComposer None = (_, _, _) => string.Empty;

        /// <summary>
        /// Echoes the tag's format argument unchanged, so literal text can be placed in a template.
        /// </summary>
        private static readonly AlarmMessageComposer PlainText = (_, format, _) => format;

        private static readonly AlarmMessageComposer PlantName = (_, _, _) => GenericSettings.PlantName.Value;

        private static readonly AlarmMessageComposer ResourceId = (data, _, _) => data.Resource.Id.ToString();

        private static readonly AlarmMessageComposer ResourceName = (data, format, culture) => ResourceFormatter.Name(culture, data.Resource, format.Trim().ToLower() == "short" ? NamingPriority.ShortAliasThenShortName : NamingPriority.LongAliasThenLongName);

        /// <summary>
        /// The format "twin" switches to the alarm management timestamp in a fixed pattern. Any
        /// other format is applied to the snapshot timestamp. A format the culture rejects is
        /// caught, and the culture's default rendering is used instead.
        /// </summary>
        private static readonly AlarmMessageComposer Timestamp = (data, format, culture) =>
        {
            if (format?.Trim().ToLowerInvariant() == "twin")
            {
                var lesserTimestamp = data.Snapshot.AlarmManagementTimestamp;
                return lesserTimestamp.ToString("yyyy/MM/dd HH:mm:ss");
            }

            var timestamp = data.Snapshot.Timestamp;
            try
            {
                return timestamp.ToString(format, culture);
            }
            catch
            {
                return timestamp.ToString(culture);
            }
        };

        private List<AlarmTemplateItem> _items;

        /// <summary>
        /// The "template" item composes to an empty string. Find returns the first match, so tags
        /// must stay unique within this list.
        /// </summary>
        private List<AlarmTemplateItem> Items
        {
            get
            {
                return _items ?? (_items = new List<AlarmTemplateItem>
                {
                    new AlarmTemplateItem("template", None) { IsGlobal = true, HiddenCharactersAfter = 2 },
                    new AlarmTemplateItem("plainText", PlainText),
                    new AlarmTemplateItem("plantName", PlantName),
                    new AlarmTemplateItem("interfaceId", InterfaceId),
                    new AlarmTemplateItem("deviceAddress", DeviceAddress),
                    new AlarmTemplateItem("deviceName", DeviceName),
                    new AlarmTemplateItem("alarmName", ResourceName),
                    new AlarmTemplateItem("alarmCode", ResourceId),
                    new AlarmTemplateItem("timestamp", Timestamp),
                    new AlarmTemplateItem("deviceContext", DeviceContext),
                    new AlarmTemplateItem("front01", Front01),
                    new AlarmTemplateItem("frontName", FrontName),
                    new AlarmTemplateItem("modemFieldStrength", ModemFieldStrength),
                    new AlarmTemplateItem("dataAcquisitionStatus01", DataAcquisitionStatus01),
                    new AlarmTemplateItem("alarmDuration", AlarmDuration),
                    new AlarmTemplateItem("alarmSuppressionTime", AlarmSuppressionTime)
                });
            }
        }

        public IEnumerator<AlarmTemplateItem> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Trims both the stored tag and the requested tag and compares them ignoring case under
        /// the current culture, so " TimeStamp " finds "timestamp".
        /// </summary>
        public AlarmTemplateItem this[string tag] { get { return Items.Find(t => string.Equals(t.Tag.Trim(), tag.Trim(), StringComparison.CurrentCultureIgnoreCase)).DeepClone(); } }

        /// <summary>
        /// Builds one DeviceContext line. The value keeps glyphs and the measurement unit, uses the
        /// "{0} {1}" pattern, and is not forced to a plain number.
        /// </summary>
        private static string ResourceNameAndValue(CultureInfo culture, IGeneralResource resource)
        {
            var options = new ValuePresentationOptions
            {
                Culture = culture,
                Fallback = false,
                UseGlyphs = true,
                IncludeMeasurementUnit = true,
                UseMetadataGlyphs = true,
                AsNumber = false,
                Pattern = "{0} {1}"
            };

            var resourceName = ResourceFormatter.Name(culture, resource, NamingPriority.LongAliasThenLongName);
            var resourceValue = ResourceFormatter.Value(resource.CurrentValue, options);

            return resourceName + ": " + resourceValue;
        }
    }
}
