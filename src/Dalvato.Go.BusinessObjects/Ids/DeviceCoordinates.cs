using System;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// A device on an interface. The text form is "interface.family:low", for example "1.00:01".
    /// </summary>
    public sealed class DeviceCoordinates : IEquatable<DeviceCoordinates>, IComparable<DeviceCoordinates>, IDeepCloneable<DeviceCoordinates>
    {
        /// <summary>
        /// Accepts "interface.a:b" where a and b are 0 to 15, with an optional leading zero.
        /// </summary>
        public static readonly Regex DeviceCoordinatesPattern = new Regex(@"^\d+\.([1][0-5]|[0]?[\d]):([1][0-5]|[0]?[\d])$");

        /// <summary>
        /// The supervisor's own virtual device, on the system interface.
        /// </summary>
        public static readonly DeviceCoordinates SystemDeviceCoordinates = new DeviceCoordinates(InterfaceCoordinates.SystemInterfaceCoordinates, DeviceId.SupervisorId);

        public readonly InterfaceCoordinates InterfaceCoordinates;
        public readonly DeviceId DeviceId;

        public DeviceCoordinates(InterfaceCoordinates interfaceCoordinates, DeviceId deviceId)
        {
            InterfaceCoordinates = interfaceCoordinates;
            DeviceId = deviceId;
        }

        public DeviceCoordinates(int networkInterfaceId, DeviceId deviceId) : this(new InterfaceCoordinates(networkInterfaceId), deviceId)
        {
        }

        public int NetworkInterfaceId
        {
            get { return InterfaceCoordinates.Id; }
        }

        /// <summary>
        /// Throws on text that is not "interface.family:low".
        /// </summary>
        public static DeviceCoordinates Parse(string text)
        {
            var period = text.IndexOf('.');
            if (period < 0) throw new FormatException($"'{text}' is not a device coordinates text.");
            return new DeviceCoordinates(InterfaceCoordinates.Parse(text.Substring(0, period)), DeviceId.Parse(text.Substring(period + 1)));
        }

        /// <summary>
        /// Returns null for null text or text that does not match DeviceCoordinatesPattern.
        /// </summary>
        public static DeviceCoordinates TryParse(string text)
        {
            if (text == null || !DeviceCoordinatesPattern.IsMatch(text)) return null;
            try
            {
                return Parse(text);
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        public static ResourceCoordinates operator +(DeviceCoordinates deviceCoordinates, ResourceId resourceId)
        {
            return new ResourceCoordinates(deviceCoordinates, resourceId);
        }

        public static bool operator ==(DeviceCoordinates a, DeviceCoordinates b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(DeviceCoordinates a, DeviceCoordinates b)
        {
            return !(a == b);
        }

        public DeviceCoordinates DeepClone()
        {
            return new DeviceCoordinates(NetworkInterfaceId, DeviceId.DeepClone());
        }

        public bool Equals(DeviceCoordinates other)
        {
            return !ReferenceEquals(other, null) && InterfaceCoordinates == other.InterfaceCoordinates && DeviceId == other.DeviceId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceCoordinates);
        }

        public override int GetHashCode()
        {
            return (NetworkInterfaceId * 397) ^ DeviceId.GetHashCode();
        }

        /// <summary>
        /// Orders by interface id, then by device address.
        /// </summary>
        public int CompareTo(DeviceCoordinates other)
        {
            if (ReferenceEquals(other, null)) return 1;
            var result = InterfaceCoordinates.CompareTo(other.InterfaceCoordinates);
            return result != 0 ? result : DeviceId.CompareTo(other.DeviceId);
        }

        public override string ToString()
        {
            return InterfaceCoordinates + "." + DeviceId;
        }

        public sealed class JsonConverter : CoordinatesJsonConverter<DeviceCoordinates>
        {
            public JsonConverter() : base(Parse)
            {
            }
        }
    }
}
