/*
 * Builds and parses the slash-separated ids of device subfolders and items. The To… builders join
 * device coordinates with a subfolder id or an item prefix. The regexes and the TryParse methods
 * split such strings back into device coordinates plus a resource id or a parameter label.
 * Builders and parsers share the prefix constants, so changing a prefix changes both the ids
 * produced and the ids accepted.
 */
using System;
using System.Text.RegularExpressions;
using Dalvato.Go.Backend.Shared.Dto.Business.Ews;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Ews.Models
{
    public static class CoordinateSetModel
    {
        /// <summary>
        /// Each item prefix is a subfolder id plus '-'. Builders use the prefix for a single item
        /// and the bare id for the folder that lists those items.
        /// </summary>
        public const string AlarmsItemIdPrefix = "alm-";

        public const string AlarmsSubfolderId = "alm";

        public const string ParamsSubfolderId = "par";

        public const string ParameterItemIdPrefix = "par-";

        public const string RootNodeId = "";

        public const string RootNodeIdWithAutomationServerMagicNumber = "00/";

        public const string TrendItemIdPrefix = "hst-";

        public const string TrendsSubfolderId = "hst";

        public const string ValuesSubfolderId = "val";

        /// <summary>
        /// Strips an optional leading number and slash and an optional trailing word segment. For
        /// example, "00/12.3:7/alm" yields coordinates "12.3:7" and folder "alm".
        /// </summary>
        public static readonly Regex ContainerId = new Regex(@"^(?:\d+\/)?(?<coordinates>.+?)(?:\/(?<folder>\w+))?$");

        /// <summary>
        /// The full group is the id after any leading number and container. A leading word followed
        /// by '-' becomes the prefix, so "alm-ABC12345" gives prefix "alm" and coordinates
        /// "ABC12345".
        /// </summary>
        public static readonly Regex CoordinatesRegex = new Regex(@"^(?<magicNumber>\d+\/)?(?<container>(televis-go\/)|(\d{1,3}\.\d{1,2}:\d{1,2}\/(\w+\/)?))?(?<full>(?:(?<prefix>\w+)-)?(?<coordinates>.+?))$");

        /// <summary>
        /// The device is digits, then '.', then two numbers from 0 to 15 split by ':', each
        /// allowing a leading zero, as in "12.3:7". The label is whatever follows "par" with an
        /// optional '-', so "12.3:7/par-Temp" gives "Temp".
        /// </summary>
        public static readonly Regex DeviceAndParameterLabelRegex = new Regex(@"^.*?(?<device>\d+\.([1][0-5]|[0]?[\d]):([1][0-5]|[0]?[\d])).*?par-?(?<label>.+)$");

        /// <summary>
        /// The resource must end the string. It is three uppercase letters and five digits, with an
        /// optional ":n" and an optional "-suffix", as in "12.3:7/ABC12345".
        /// </summary>
        public static readonly Regex DeviceAndResourceIdRegex = new Regex(@"^.*?(?<device>\d+\.([1][0-5]|[0]?[\d]):([1][0-5]|[0]?[\d])).*?(?<resource>[A-Z]{3}\d{5}(:\d+)?(-.+)?)$");

        /// <summary>
        /// ToAlarmId("12.3:7", "ABC12345") gives "12.3:7/alm-ABC12345", which
        /// DeviceAndResourceIdRegex parses back into the same two parts.
        /// </summary>
        public static string ToAlarmId(string deviceCoordinates, string resourceId)
        {
            return $"{deviceCoordinates}/{AlarmsItemIdPrefix}{resourceId}";
        }

        public static string ToAlarmsSubfolderId(string deviceCoordinates)
        {
            return $"{deviceCoordinates}/{AlarmsSubfolderId}";
        }

        public static string ToParameterId(string deviceCoordinates, string parameterLabel)
        {
            return $"{deviceCoordinates}/{ParameterItemIdPrefix}{parameterLabel}";
        }

        public static string ToParametersSubfolderId(string deviceCoordinates)
        {
            return $"{deviceCoordinates}/{ParamsSubfolderId}";
        }

        /// <summary>
        /// Returns null when the event id does not parse. Parameter ids get the "par-" prefix,
        /// while resource ids are appended bare.
        /// </summary>
        public static string ToSubscriptionPointId(EwsValueChangedEventTypeDto valueChanged)
        {
            if (valueChanged.IsParameter)
            {
                var coordinates = ParameterCoordinates.TryParse(valueChanged.Id);
                if (coordinates == null)
                {
                    return null;
                }

                return $"01/{coordinates.DeviceCoordinates}/{ParameterItemIdPrefix}{coordinates.ParameterLabel}";
            }
            else
            {
                var coordinates = ResourceCoordinates.TryParse(valueChanged.Id);
                if (coordinates == null)
                {
                    return null;
                }

                return $"01/{coordinates.DeviceCoordinates}/{coordinates.ResourceId}";
            }
        }

        public static string ToTrendId(string deviceCoordinates, string resourceId)
        {
            return $"{deviceCoordinates}/{TrendItemIdPrefix}{resourceId}";
        }

        public static string ToTrendsSubfolderId(string deviceCoordinates)
        {
            return $"{deviceCoordinates}/{TrendsSubfolderId}";
        }

        public static string ToValueId(string deviceCoordinates, string resourceId)
        {
            return $"{deviceCoordinates}/{resourceId}";
        }

        public static string ToValuesSubfolderId(string deviceCoordinates)
        {
            return $"{deviceCoordinates}/{ValuesSubfolderId}";
        }

        /// <summary>
        /// Both regexes run, but the resource match is tested first, so a path that fits both is
        /// read as a resource. A path that fits neither throws ArgumentException instead of
        /// returning null.
        /// </summary>
        public static ElementCoordinates TryParseAsElementId(string roughIdPath)
        {
            var deviceParametersIdPathRm = DeviceAndParameterLabelRegex.Match(roughIdPath);
            var deviceAndResourceIdRm = DeviceAndResourceIdRegex.Match(roughIdPath);
            if (deviceAndResourceIdRm.Success)
            {
                var deviceCoordinates = deviceAndResourceIdRm.Groups["device"].Value;
                var resource = deviceAndResourceIdRm.Groups["resource"].Value;
                var device = DeviceCoordinates.TryParse(deviceCoordinates);
                var resourceId = ResourceId.TryParse(resource);
                return device + resourceId;
            }
            else if (deviceParametersIdPathRm.Success)
            {
                var deviceCoordinates = deviceParametersIdPathRm.Groups["device"].Value;
                var parametersLabel = deviceParametersIdPathRm.Groups["label"].Value;
                var device = DeviceCoordinates.TryParse(deviceCoordinates);
                return new ParameterCoordinates(device, parametersLabel);
            }
            else
            {
                throw new ArgumentException($"'{roughIdPath}' is not a valid resource coordinates nor parameter label coordinates.", nameof(roughIdPath));
            }
        }

        /// <summary>
        /// The two captured parts are rejoined with '.', so "12.3:7/ABC12345" is passed on as
        /// "12.3:7.ABC12345".
        /// </summary>
        public static ResourceCoordinates TryParseAsResourceId(string roughIdPath)
        {
            var m = DeviceAndResourceIdRegex.Match(roughIdPath);
            if (!m.Success)
            {
                throw new ArgumentException($"'{roughIdPath}' is not a valid coordinates.", nameof(roughIdPath));
            }
            var deviceCoordinates = m.Groups["device"].Value;
            var resourceId = m.Groups["resource"].Value;
            return ResourceCoordinates.TryParse(deviceCoordinates + "." + resourceId);
        }
    }
}
