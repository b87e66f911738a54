/*
 * Turns a virtual resource's computed expression into the LogicalValueProducer that later yields
 * its values. Fixed keywords pick library producers or build lambdas. Any other expression is
 * tried in turn against the high-alarm, low-alarm and oscillating patterns. Device and resource
 * producers capture coordinates and call Finder on every evaluation, so they read the hierarchy
 * current at that moment.
 */
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants;
using System;
using System.Globalization;
using System.Linq;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    public class LogicalProducerProvider : ILogicalProducerProvider
    {
        public LogicalProducerProvider(LeanSupervisor supervisor)
        {
            Supervisor = supervisor;
        }

        private LeanSupervisor Supervisor { get; }

        /// <summary>
        /// Returns null when there is no supervisor, the resource is not virtual, it has no
        /// expression, or a pattern expression cannot be turned into a producer.
        /// </summary>
        public LogicalValueProducer? GetLogicalValueProducer(DeviceCoordinates deviceCoordinates, LeanResourceDescriptor resource)
        {
            if (Supervisor is null)
            {
                return null;
            }

            if (!resource.IsVirtual || resource?.Computed?.Expression is null)
            {
                return null;
            }

            var definitionData = resource.Computed;

            switch (definitionData.Expression)
            {
                // No arguments are needed here: the producer is chosen from the resource's own id,
                // as done for the fixed system-device resources.
                case "byId":
                    return LogicalProducersLibrary.GetProducerById(resource.Id);

                case "network performance":
                    // A missing or unparsable first argument yields the error value producer
                    // rather than null.
                    if (definitionData.Arguments.Count > 0 && uint.TryParse(definitionData.Arguments[0], out var interfaceCoordinates))
                    {
                        return LogicalProducersLibrary.GetInterfacePerformance(InterfaceCoordinates.FromUInt32(interfaceCoordinates));
                    }
                    else
                    {
                        return LogicalProducersLibrary.ErrorAnalogValue;
                    }

                case "random":
                    // Bounds are passed on as strings. No arguments gives -20 and 20, and one
                    // argument N gives 0 and N, so ["5"] gives 0 and 5. Two or more arguments use
                    // the first two.
                    var (minimum, maximum) = definitionData.Arguments.Count switch
                    {
                        0 => ("-20", "20"),
                        1 => ("0", definitionData.Arguments[0]),
                        _ => (definitionData.Arguments[0], definitionData.Arguments[1])
                    };
                    return LogicalProducersLibrary.RandomAnalogValueBounded(minimum, maximum);

                case "seconds":
                    return LogicalProducersLibrary.SecondsAnalogValue;

                case "constant":
                    // The parse result is ignored, so a missing or unparsable argument leaves
                    // constant at 0. Invariant culture makes the dot the decimal separator on any
                    // host locale.
                    decimal.TryParse(definitionData.Arguments?.FirstOrDefault(), NumberStyles.Number, CultureInfo.InvariantCulture, out var constant);
                    return LogicalProducersLibrary.ConstantAnalogValue(constant);

                case "no-link":
                    // True while the device is offline. It is uninitialized, not false, when the
                    // hierarchy holds no device at these coordinates.
                    return new LogicalValueProducer(null, () =>
                    {
                        var foundDevice = Finder(deviceCoordinates);
                        if (foundDevice is not null)
                        {
                            return ValueAndMetadata.Initialized(foundDevice.Status == DeviceStatus.Offline);
                        }
                        else
                        {
                            return ValueAndMetadata.Uninitialized;
                        }
                    });
                case "device changed":
                    return new LogicalValueProducer(null, () =>
                    {
                        var foundDevice = Finder(deviceCoordinates);
                        if (foundDevice is not null)
                        {
                            return ValueAndMetadata.Initialized(foundDevice.Status == DeviceStatus.NotAligned || foundDevice.IsDriverMissing);
                        }
                        else
                        {
                            return ValueAndMetadata.Uninitialized;
                        }
                    });

                default:
                    var match = VirtualResourceExpressionKeywords.HighAlarmRegex.Match(definitionData.Expression);
                    if (match.Success)
                    {
                        // A resourceId group that is literally "{0}" is a placeholder filled from
                        // the first argument. An id that fails to parse makes the method return
                        // null.
                        var resourceId = ResourceId.TryParse(match.Groups["resourceId"].ToString() == "{0}" ? definitionData.Arguments?.FirstOrDefault() : match.Groups["resourceId"].ToString());
                        return resourceId is null
                            ? null
                            : new LogicalThresholdHighProducer(null, () => Finder(deviceCoordinates, resourceId));
                    }

                    match = VirtualResourceExpressionKeywords.LowAlarmRegex.Match(definitionData.Expression);
                    if (match.Success)
                    {
                        var resourceId = ResourceId.TryParse(match.Groups["resourceId"].ToString() == "{0}" ? definitionData.Arguments?.FirstOrDefault() : match.Groups["resourceId"].ToString());
                        return resourceId is null
                            ? null
                            : new LogicalThresholdLowProducer(null, () => Finder(deviceCoordinates, resourceId));
                    }

                    match = VirtualResourceExpressionKeywords.Oscillating01.Match(definitionData.Expression);
                    if (match.Success)
                    {
                        var periodString = match.Groups["period"].ToString();
                        var startCheckFromString = match.Groups["start"]?.ToString();
                        // A start group that did not match gives an empty string, so the default
                        // is "1". Any text other than "0" starts from true.
                        if (string.IsNullOrEmpty(startCheckFromString))
                        {
                            startCheckFromString = "1";
                        }
                        var startCheckFromTrue = startCheckFromString != "0";

                        // An unparsable period falls through to the final null.
                        if (TimeSpan.TryParse(periodString, out var period))
                        {
                            return LogicalProducersLibrary.Oscillating01(period, startCheckFromTrue);
                        }
                    }

                    return null;
            }
        }

        /// <summary>
        /// Fetches the current hierarchy on each call. The cast yields null when the entry is not a
        /// device.
        /// </summary>
        private Business.Network.Lean.LeanHierarchyDevice? Finder(DeviceCoordinates deviceCoordinates)
        {
            var allDevices = Supervisor.Runtime.GetCurrentHierarchy();
            return allDevices[deviceCoordinates] as Business.Network.Lean.LeanHierarchyDevice;
        }

        private Business.Network.Lean.LeanHierarchyResource? Finder(DeviceCoordinates deviceCoordinates, ResourceId targetResourceId)
        {
            var allDevices = Supervisor.Runtime.GetCurrentHierarchy();
            // The key is the device coordinates plus the resource id, the same form used by the
            // system-device descriptor table.
            return allDevices[deviceCoordinates + targetResourceId] as Business.Network.Lean.LeanHierarchyResource;
        }
    }
}
