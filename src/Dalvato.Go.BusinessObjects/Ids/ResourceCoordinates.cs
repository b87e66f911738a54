using System;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// A resource of a device. The text form is "interface.family:low.resourceId", for example
    /// "1.00:01.INP40000-1".
    /// </summary>
    public sealed class ResourceCoordinates : ElementCoordinates, IDeepCloneable<ResourceCoordinates>, IEquatable<ResourceCoordinates>, IComparable<ResourceCoordinates>
    {
        public static readonly Regex ResourceCoordinatesPattern = new Regex(@"^\d+\.([1][0-5]|[0]?[\d]):([1][0-5]|[0]?[\d])\.[A-Za-z]{3}\d{5}(:\d+)?(-.+)?$");

        public readonly ResourceId ResourceId;

        public ResourceCoordinates(int networkInterfaceId, DeviceId deviceId, ResourceId resourceId) : base(networkInterfaceId, deviceId)
        {
            ResourceId = resourceId;
            Fingerprint(ResourceId.Unique, ResourceId.ToString());
        }

        public ResourceCoordinates(DeviceCoordinates deviceCoordinates, ResourceId resourceId) : this(deviceCoordinates.NetworkInterfaceId, deviceCoordinates.DeviceId, resourceId)
        {
        }

        /// <summary>
        /// Splits on the first two periods; the rest is the resource id. Throws on malformed text.
        /// </summary>
        public static ResourceCoordinates Parse(string text)
        {
            var first_period_index = text.IndexOf('.');
            var second_period_index = text.IndexOf('.', first_period_index + 1);
            if (first_period_index < 0 || second_period_index < 0) throw new FormatException($"'{text}' is not a resource coordinates text.");
            var network_interface_id = int.Parse(text.Substring(0, first_period_index));
            var device_id = DeviceId.Parse(text.Substring(first_period_index + 1, second_period_index - first_period_index - 1));
            var resource_id = ResourceId.Parse(text.Substring(second_period_index + 1));
            return new ResourceCoordinates(network_interface_id, device_id, resource_id);
        }

        /// <summary>
        /// Returns null for null text or text that does not match ResourceCoordinatesPattern.
        /// </summary>
        public static ResourceCoordinates TryParse(string text)
        {
            if (text == null || !ResourceCoordinatesPattern.IsMatch(text)) return null;
            try
            {
                return Parse(text);
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        public int CompareTo(ResourceCoordinates other)
        {
            return base.CompareTo(other);
        }

        public ResourceCoordinates DeepClone()
        {
            return new ResourceCoordinates(NetworkInterfaceId, DeviceId.DeepClone(), ResourceId.DeepClone());
        }

        public bool Equals(ResourceCoordinates other)
        {
            return base.Equals(other);
        }

        protected override char KindOrdinal
        {
            get { return '0'; }
        }

        public sealed class JsonConverter : CoordinatesJsonConverter<ResourceCoordinates>
        {
            public JsonConverter() : base(Parse)
            {
            }
        }
    }
}
