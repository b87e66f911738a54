using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// A device address on a network. The text form is "family:low", two decimal digits each, for
    /// example "02:00"; the address is family * 16 + low, so each part runs from 0 to 15.
    /// </summary>
    public sealed class DeviceId : IEquatable<DeviceId>, IComparable<DeviceId>, IDeepCloneable<DeviceId>
    {
        public static readonly Regex DeviceIdPattern = new Regex(@"^([1][0-5]|[0]?[\d]):([1][0-5]|[0]?[\d])$");

        private const int MaximumAddress = 255;
        private const int ModbusMinimumAddress = 1;
        private const int ModbusMaximumAddress = 247;

        /// <summary>
        /// The address the supervisor itself holds; it is never a client address.
        /// </summary>
        public static DeviceId SupervisorId
        {
            get { return new DeviceId(2, 0); }
        }

        public static RangeSet<DeviceId> EmptyRange
        {
            get { return new RangeSet<DeviceId>(Successor); }
        }

        public static RangeSet<DeviceId> ModbusFullRange
        {
            get { return new RangeSet<DeviceId>(new DeviceId(ModbusMinimumAddress), new DeviceId(ModbusMaximumAddress), Successor); }
        }

        public int Address { get; set; }

        public int Family
        {
            get { return Address / 16; }
        }

        public int LowAddress
        {
            get { return Address % 16; }
        }

        public bool IsValidMicronetClientAddress
        {
            get { return Address >= 0 && Address <= MaximumAddress && Address != SupervisorId.Address; }
        }

        public bool IsValidModbusClientAddress
        {
            get { return Address >= ModbusMinimumAddress && Address <= ModbusMaximumAddress && Address != SupervisorId.Address; }
        }

        public DeviceId(int address)
        {
            Address = address;
        }

        public DeviceId(int family, int lowAddress) : this(family * 16 + lowAddress)
        {
        }

        public static DeviceId Successor(DeviceId deviceId)
        {
            return new DeviceId(deviceId.Address + 1);
        }

        public static DeviceId Parse(string text)
        {
            var colon = text.IndexOf(':');
            if (colon < 0) throw new FormatException($"'{text}' is not a device id.");
            return new DeviceId(int.Parse(text.Substring(0, colon), NumberStyles.None, CultureInfo.InvariantCulture), int.Parse(text.Substring(colon + 1), NumberStyles.None, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns null for text that is not "family:low" with both parts from 0 to 15.
        /// </summary>
        public static DeviceId TryParse(string text)
        {
            if (text == null || !DeviceIdPattern.IsMatch(text)) return null;
            return Parse(text);
        }

        /// <summary>
        /// The same, in the form the naming snapshot calls it.
        /// </summary>
        public static bool TryParse(string text, out DeviceId result)
        {
            result = TryParse(text);
            return result != null;
        }

        /// <summary>
        /// Whether the address may be a client on a network of the given protocol. A network with
        /// no protocol bit set only excludes addresses beyond 255 and the supervisor's own.
        /// </summary>
        public bool IsValidFor(NetworkProtocol protocol)
        {
            var micronet = (protocol & NetworkProtocol.Micronet) != 0;
            var modbus = (protocol & NetworkProtocol.Modbus) != 0;
            if (!micronet && !modbus) return IsValidMicronetClientAddress;
            return micronet && IsValidMicronetClientAddress || modbus && IsValidModbusClientAddress;
        }

        public static RangeSet<DeviceId> Void(NetworkProtocol protocol)
        {
            return EmptyRange;
        }

        public static RangeSet<DeviceId> GetRange(DeviceId from, DeviceId to, NetworkProtocol protocol)
        {
            return new RangeSet<DeviceId>(from, to, Successor);
        }

        /// <summary>
        /// The addresses a scan of a network of the given protocol covers by default.
        /// </summary>
        public static RangeSet<DeviceId> GetDefaultRange(NetworkProtocol protocol)
        {
            var range = (protocol & NetworkProtocol.Micronet) != 0 || (protocol & NetworkProtocol.Modbus) == 0
                ? new RangeSet<DeviceId>(new DeviceId(0), new DeviceId(MaximumAddress), Successor)
                : ModbusFullRange;
            PurgeInvalidAddressesFrom(range, protocol);
            return range;
        }

        /// <summary>
        /// Removes from the set the addresses that are not valid for the protocol and returns them.
        /// </summary>
        public static List<DeviceId> PurgeInvalidAddressesFrom(RangeSet<DeviceId> set, NetworkProtocol protocol)
        {
            var invalid = set.ToList().FindAll(d => !d.IsValidFor(protocol));
            set.RemoveAll(invalid);
            return invalid;
        }

        public static DeviceCoordinates operator +(int networkInterfaceId, DeviceId deviceId)
        {
            return new DeviceCoordinates(networkInterfaceId, deviceId);
        }

        public static explicit operator int(DeviceId deviceId)
        {
            return deviceId.Address;
        }

        public static explicit operator uint(DeviceId deviceId)
        {
            return (uint)deviceId.Address;
        }

        public static bool operator ==(DeviceId a, DeviceId b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(DeviceId a, DeviceId b)
        {
            return !(a == b);
        }

        public DeviceId DeepClone()
        {
            return new DeviceId(Address);
        }

        public bool Equals(DeviceId other)
        {
            return !ReferenceEquals(other, null) && Address == other.Address;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceId);
        }

        public override int GetHashCode()
        {
            return Address;
        }

        public int CompareTo(DeviceId other)
        {
            return ReferenceEquals(other, null) ? 1 : Address.CompareTo(other.Address);
        }

        public override string ToString()
        {
            return Family.ToString("00", CultureInfo.InvariantCulture) + ":" + LowAddress.ToString("00", CultureInfo.InvariantCulture);
        }
    }
}
