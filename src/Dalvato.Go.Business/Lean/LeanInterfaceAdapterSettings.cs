/*
 * Identifies an interface adapter either by COM port number or by IP address, and derives the
 * adapter type from them. Equality compares both fields, and ordering sorts by COM number first,
 * then by the IP address text. Clones are shallow, so the clone and the original share the same
 * IPAddress object.
 */
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.Serialization;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.Serialization;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public sealed class LeanInterfaceAdapterSettings : IDeepCloneable<LeanInterfaceAdapterSettings>, IComparable<LeanInterfaceAdapterSettings>
    {
        public static bool operator !=(LeanInterfaceAdapterSettings x, LeanInterfaceAdapterSettings y)
        {
            return !(x == y);
        }

        public static bool operator ==(LeanInterfaceAdapterSettings x, LeanInterfaceAdapterSettings y)
        {
            // When x is null, the result is whether y is also null; otherwise the instance Equals
            // decides.
            return x?.Equals(y) ?? Equals(y, null);
        }

        [DataMember(Name = "com")]
        [DefaultValue(null)]
        public int? ComNumber { get; set; }
        
        [DataMember(Name = "ipAddress")]
        [JsonConverter(typeof(JsonIPAddressConverter))]
        [DefaultValue(null)]
        public IPAddress Ip { get; set; }

        public LeanInterfaceAdapterType Type => GetAdapterType();

        public object Clone()
        {
            return DeepClone();
        }

        public int CompareTo(LeanInterfaceAdapterSettings other)
        {
            return CompareThese(this, other);
        }

        public LeanInterfaceAdapterSettings DeepClone()
        {
            // Shallow copy: ComNumber is a value, and Ip refers to the same address object as the
            // original.
            return MemberwiseClone() as LeanInterfaceAdapterSettings;
        }

        public bool Equals(LeanInterfaceAdapterSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (GetType() != other.GetType())
            {
                return false;
            }
            if (ComNumber != other.ComNumber)
            {
                return false;
            }

            if (!Equals(Ip, other.Ip))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LeanInterfaceAdapterSettings);
        }

        public override int GetHashCode()
        {
            // Constant hash, so all instances share one bucket; equal objects still always hash
            // alike.
            return 0;
        }
        public override string ToString()
        {
            // E.g. "COM3" when a port is set, otherwise the IP text, or "invalid" when neither is
            // set.
            return ComNumber.HasValue ? "COM" + ComNumber : Ip?.ToString() ?? "invalid";
        }
        
        private static int CompareThese(LeanInterfaceAdapterSettings x, LeanInterfaceAdapterSettings y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            // A non-null instance sorts after null.
            if (y == null)
            {
                return 1;
            }

            if (x == null)
            {
                return -1;
            }

            // A null COM number sorts before any number.
            var comNumberComparison = Nullable.Compare(x.ComNumber, y.ComNumber);
            if (comNumberComparison != 0)
            {
                return comNumberComparison;
            }

            var ipComparison = string.CompareOrdinal(x.Ip?.ToString(), y.Ip?.ToString());
            if (ipComparison != 0)
            {
                return ipComparison;
            }

            return 0;
        }

        private LeanInterfaceAdapterType GetAdapterType()
        {
            return ComNumber >= 0
                ? LeanInterfaceAdapterType.Com
                : Ip == null || IPAddress.Any.Equals(Ip) || IPAddress.Loopback.Equals(Ip)
                    ? LeanInterfaceAdapterType.None
                    : LeanInterfaceAdapterType.LanAdapter;
        }
    }
}
