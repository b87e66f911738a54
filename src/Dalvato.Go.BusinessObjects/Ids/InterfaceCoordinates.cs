using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// Identifies a network interface by its id; the text form is the decimal id, for example "1".
    /// </summary>
    public sealed class InterfaceCoordinates : IEquatable<InterfaceCoordinates>, IComparable<InterfaceCoordinates>
    {
        public static readonly Regex InterfaceCoordinatesPattern = new Regex(@"^\d+$");

        /// <summary>
        /// The system interface holds the supervisor's own virtual devices.
        /// </summary>
        public static readonly InterfaceCoordinates SystemInterfaceCoordinates = new InterfaceCoordinates(0);

        /// <summary>
        /// The id of the interface of the algorithm devices; the AlgorithmsInterfaceIdentifier
        /// setting defaults to it.
        /// </summary>
        public const int AlgorithmsInterfaceId = 100;

        /// <summary>
        /// The interface of the algorithm devices.
        /// </summary>
        public static readonly InterfaceCoordinates AlgorithmsInterfaceCoordinates = new InterfaceCoordinates(AlgorithmsInterfaceId);

        public readonly int Id;

        public InterfaceCoordinates(int id)
        {
            Id = id;
        }

        public static InterfaceCoordinates FromUInt32(uint id)
        {
            return new InterfaceCoordinates((int)id);
        }

        public static InterfaceCoordinates Parse(string text)
        {
            return new InterfaceCoordinates(int.Parse(text, NumberStyles.None, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns null for text that is not a decimal interface id.
        /// </summary>
        public static InterfaceCoordinates TryParse(string text)
        {
            int id;
            if (text == null || !InterfaceCoordinatesPattern.IsMatch(text) || !int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out id)) return null;
            return new InterfaceCoordinates(id);
        }

        public static explicit operator int(InterfaceCoordinates coordinates)
        {
            return coordinates.Id;
        }

        public static explicit operator uint(InterfaceCoordinates coordinates)
        {
            return (uint)coordinates.Id;
        }

        public static DeviceCoordinates operator +(InterfaceCoordinates coordinates, DeviceId deviceId)
        {
            return new DeviceCoordinates(coordinates, deviceId);
        }

        public static bool operator ==(InterfaceCoordinates a, InterfaceCoordinates b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(InterfaceCoordinates a, InterfaceCoordinates b)
        {
            return !(a == b);
        }

        public bool Equals(InterfaceCoordinates other)
        {
            return !ReferenceEquals(other, null) && Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InterfaceCoordinates);
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public int CompareTo(InterfaceCoordinates other)
        {
            return ReferenceEquals(other, null) ? 1 : Id.CompareTo(other.Id);
        }

        public override string ToString()
        {
            return Id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes and reads the coordinates as their text form.
        /// </summary>
        public sealed class JsonConverter : CoordinatesJsonConverter<InterfaceCoordinates>
        {
            public JsonConverter() : base(Parse)
            {
            }
        }
    }
}
