/*
 * Base for coordinates that locate an element on a device behind a network interface. Subclasses
 * set NetworkInterfaceId and DeviceId through the protected constructor, then fill the four cached
 * fields with their own key text. ==, CompareTo, Equals, GetHashCode and ToString read only those
 * cached fields. Each derived constructor therefore either calls Fingerprint or copies the fields
 * from an instance that did; otherwise they stay null or zero.
 */
using System;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.BusinessObjects.Ids
{
    public abstract class ElementCoordinates : IEquatable<ElementCoordinates>, IComparable<ElementCoordinates>
    {
        #region Fields

        public readonly DeviceId DeviceId;
        public readonly int NetworkInterfaceId;

        #endregion

        #region Internal Fields

        protected int _hashCode;
        protected string _reversedUnique;
        protected string _text;
        protected string _unique;

        private DeviceCoordinates _deviceCoordinates;

        #endregion

        #region Operators

        /// <summary>
        /// Two nulls are equal and a single null is unequal. Otherwise the unique keys are compared
        /// ordinally.
        /// </summary>
        public static bool operator ==(ElementCoordinates a, ElementCoordinates b)
        {
            var @null_a = ReferenceEquals(a, null);
            var @null_b = ReferenceEquals(b, null);
            return !@null_a && !@null_b ? string.CompareOrdinal(a._unique, b._unique) == 0 : @null_a && @null_b;
        }

        public static bool operator >(ElementCoordinates a, ElementCoordinates b)
        {
            return a.CompareTo(b) > 0;
        }

        public static bool operator >=(ElementCoordinates a, ElementCoordinates b)
        {
            return a.CompareTo(b) >= 0;
        }

        public static bool operator !=(ElementCoordinates a, ElementCoordinates b)
        {
            return !(a == b);
        }

        public static bool operator <(ElementCoordinates a, ElementCoordinates b)
        {
            return a.CompareTo(b) < 0;
        }

        public static bool operator <=(ElementCoordinates a, ElementCoordinates b)
        {
            return a.CompareTo(b) <= 0;
        }

        #endregion

        #region Method(s)

        /// <summary>
        /// Orders by the ordinal unique key. Because the interface id and device address are
        /// zero-padded to eight hex digits, non-negative values sort by interface, then device,
        /// then refining text and kind. A null other gives -1, so this instance sorts before it.
        /// </summary>
        public int CompareTo(ElementCoordinates other)
        {
            return !ReferenceEquals(other, null) ? string.CompareOrdinal(_unique, other._unique) : -1;
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || Equals(obj as ElementCoordinates);
        }

        public bool Equals(ElementCoordinates other)
        {
            // Compares the reversed key, which holds the same characters as _unique, so it agrees
            // with ==. GetHashCode is taken from this same reversed string, so equal instances
            // hash alike.
            return !ReferenceEquals(other, null) && string.CompareOrdinal(_reversedUnique, other._reversedUnique) == 0;
        }

        public override int GetHashCode()
        {
            return _hashCode;
        }

        public override string ToString()
        {
            return _text;
        }

        protected void Fingerprint(string refiningUnique, string display)
        {
            // Example: interface 3, device address 0x1A, refining text "Temp____" and kind '1'
            // give "00000003.0000001A-Temp____1". Interning makes equal keys share one string
            // instance.
            _unique = string.Intern($"{NetworkInterfaceId.ToString("X8")}.{DeviceId.Address.ToString("X8")}-{refiningUnique}{KindOrdinal}");
            _reversedUnique = string.Intern(StringHelper.Reverse(_unique));
            _hashCode = _reversedUnique.GetHashCode();
            // The display text uses the decimal interface id and the device's own ToString, unlike
            // the hex key above.
            _text = $"{NetworkInterfaceId}.{DeviceId}.{display}";
        }

        #endregion

        #region Properties

        protected abstract char KindOrdinal { get; }

        /// <summary>
        /// Built on the first read and cached in _deviceCoordinates; later reads return that same
        /// instance.
        /// </summary>
        public DeviceCoordinates DeviceCoordinates
        {
            get { return _deviceCoordinates ?? (_deviceCoordinates = new DeviceCoordinates(NetworkInterfaceId, DeviceId)); }
        }

        public InterfaceCoordinates InterfaceCoordinates
        {
            get { return DeviceCoordinates.InterfaceCoordinates; }
        }

	    #endregion

        #region Constructor(s)

        protected ElementCoordinates(int networkInterfaceId, DeviceId deviceId)
        {
            NetworkInterfaceId = networkInterfaceId;
            DeviceId = deviceId;
        }

        #endregion
	}
}
