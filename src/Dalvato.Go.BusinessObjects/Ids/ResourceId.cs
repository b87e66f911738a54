using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.BusinessObjects.Ids
{
    /// <summary>
    /// Identifies a resource within its device. The text form is "TYPECODE[:tiebreaker][-index]",
    /// for example "INP40000", "STA00013:2" or "INP40000-1"; the type code is a dictionary key,
    /// three letters and five digits.
    /// </summary>
    public sealed class ResourceId : IEquatable<ResourceId>, IComparable<ResourceId>, IDeepCloneable<ResourceId>
    {
        public static readonly Regex ResourceIdPattern = new Regex(@"^[A-Za-z]{3}\d{5}(:\d+)?(-.+)?$");

        /// <summary>
        /// The virtual alarm raised when a device does not answer.
        /// </summary>
        public static readonly ResourceId NoLink = new ResourceId("ALM00300");

        /// <summary>
        /// The virtual alarm raised when a device answers as another model.
        /// </summary>
        public static readonly ResourceId DeviceChanged = new ResourceId("ALM00301");

        /// <summary>
        /// The system device alarm raised when EWS requests an unknown id.
        /// </summary>
        public static readonly ResourceId EwsIncorrectIdRequested = new ResourceId("ALM99992");

        /// <summary>
        /// The resource ids that are HACCP by default. No list of them is given anywhere in the
        /// product, so none is.
        /// </summary>
        public static readonly ICollection<ResourceId> TypicalHaccp = new HashSet<ResourceId>();

        private const string NetworkPerformanceTypeCode = "INP49999";

        public string TypeCode { get; set; }

        public int? Tiebreaker { get; set; }

        public TypeCodeIndex Index { get; set; }

        public ResourceId(string typeCode) : this(typeCode, null, null)
        {
        }

        public ResourceId(string typeCode, TypeCodeIndex index) : this(typeCode, null, index)
        {
        }

        public ResourceId(string typeCode, int? tiebreaker, TypeCodeIndex index)
        {
            TypeCode = typeCode;
            Tiebreaker = tiebreaker;
            Index = index;
        }

        /// <summary>
        /// The system device's performance input of one network, indexed by the network's name.
        /// </summary>
        public static ResourceId NetworkPerformance(string networkName)
        {
            return new ResourceId(NetworkPerformanceTypeCode, new TypeCodeIndex(networkName));
        }

        public bool IsAnalogInput
        {
            get { return TypeCode != null && TypeCode.StartsWith("INP", StringComparison.Ordinal); }
        }

        public bool IsStatus
        {
            get { return TypeCode != null && TypeCode.StartsWith("STA", StringComparison.Ordinal); }
        }

        /// <summary>
        /// The resource type its type code's prefix tells (alarms, analog inputs, statuses), for
        /// descriptors that carry no type tag; Unknown for any other prefix.
        /// </summary>
        public Dalvato.Go.Constants.Enums.Legacy.ResourceType GuessedResourceType
        {
            get
            {
                if (TypeCode != null && TypeCode.StartsWith("ALM", StringComparison.Ordinal))
                    return Dalvato.Go.Constants.Enums.Legacy.ResourceType.Alarm;
                if (IsAnalogInput)
                    return Dalvato.Go.Constants.Enums.Legacy.ResourceType.AnalogInput;
                if (IsStatus)
                    return Dalvato.Go.Constants.Enums.Legacy.ResourceType.Status;
                return Dalvato.Go.Constants.Enums.Legacy.ResourceType.Unknown;
            }
        }

        /// <summary>
        /// Whether the text form matches a filter pattern with '*' and '?' (the resource filters' id pattern).
        /// </summary>
        public bool Matches(string pattern)
        {
            return Dalvato.Go.Common.Wildcards.IsMatch(ToString(), pattern);
        }

        /// <summary>
        /// The key that orders and identifies the resource id: its text form.
        /// </summary>
        public string Unique
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Splits on the first '-' (everything after it is the index, which may hold further '-',
        /// '.' or ':'), then on ':' for the tiebreaker. Throws on a tiebreaker that is not a number.
        /// </summary>
        public static ResourceId Parse(string text)
        {
            TypeCodeIndex index = null;
            var dash = text.IndexOf('-');
            if (dash >= 0)
            {
                index = TypeCodeIndex.Parse(text.Substring(dash + 1));
                text = text.Substring(0, dash);
            }
            int? tiebreaker = null;
            var colon = text.IndexOf(':');
            if (colon >= 0)
            {
                tiebreaker = int.Parse(text.Substring(colon + 1), NumberStyles.None, CultureInfo.InvariantCulture);
                text = text.Substring(0, colon);
            }
            return new ResourceId(text, tiebreaker, index);
        }

        /// <summary>
        /// The same, in the form the commands and allow lists call it.
        /// </summary>
        public static bool TryParse(string text, out ResourceId result)
        {
            result = TryParse(text);
            return result != null;
        }

        /// <summary>
        /// Returns null for null text or text that does not match ResourceIdPattern.
        /// </summary>
        public static ResourceId TryParse(string text)
        {
            if (text == null || !ResourceIdPattern.IsMatch(text)) return null;
            try
            {
                return Parse(text);
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        public static bool operator ==(ResourceId a, ResourceId b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ResourceId a, ResourceId b)
        {
            return !(a == b);
        }

        public ResourceId DeepClone()
        {
            return new ResourceId(TypeCode, Tiebreaker, Index?.DeepClone());
        }

        public bool Equals(ResourceId other)
        {
            return !ReferenceEquals(other, null) && string.Equals(ToString(), other.ToString(), StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ResourceId);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public int CompareTo(ResourceId other)
        {
            return ReferenceEquals(other, null) ? 1 : string.CompareOrdinal(ToString(), other.ToString());
        }

        public override string ToString()
        {
            var text = new StringBuilder(TypeCode);
            if (Tiebreaker.HasValue) text.Append(':').Append(Tiebreaker.Value.ToString(CultureInfo.InvariantCulture));
            if (Index != null && Index.Value != null) text.Append('-').Append(Index.Value);
            return text.ToString();
        }

        public sealed class JsonConverter : CoordinatesJsonConverter<ResourceId>
        {
            public JsonConverter() : base(Parse)
            {
            }
        }
    }
}
