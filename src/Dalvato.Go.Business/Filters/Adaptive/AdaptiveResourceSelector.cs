/*
 * Defines a resource filter that is read from XML attributes (id, name, type, isHaccp, category)
 * and turns them into a match test for a device's resources. IsMatch is the core: ApplyTo runs it
 * over a device's resources, GetCorresponding wraps it in a ResourceFilter, and ToXml writes the
 * attributes back. The type attribute stays a keyword string that ResourceTypeMap parses into a
 * set of resource types on each read of FilterOnType. The HACCP attribute is normalized to "1",
 * "0" or "*" when set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Xml.Serialization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Filters.Adaptive
{
    [XmlType(AnonymousType = true)]
    public sealed partial class AdaptiveResourceSelector
    {
        /// <summary>
        /// Keywords offered as type choices; "any" is left out, though ResourceTypeMap and the
        /// translations still accept it.
        /// </summary>
        public static readonly List<string> RESOURCE_FILTER_TYPES =
            new List<string>()
            {
                TYPES_ANALOG,
                TYPES_DIGITAL,
                TYPES_STATUS,
                TYPES_ALARM,
                TYPES_ALL,
            }
        ;

        /// <summary>
        /// "all" and "any" share one translation because ResourceTypeMap gives them the same set of
        /// types.
        /// </summary>
        public static readonly Dictionary<string, TranslationEntry> RESOURCE_TYPE_TRANSLATIONS =
            new Dictionary<string, TranslationEntry>()
            {
                { TYPES_ANALOG  , DictionaryConstants.ANALOG },
                { TYPES_DIGITAL , DictionaryConstants.DIGITAL },
                { TYPES_STATUS  , DictionaryConstants.STATE },
                { TYPES_ALARM   , DictionaryConstants.ALARM },
                { TYPES_ALL     , DictionaryConstants.ALL },
                { TYPES_ANY     , DictionaryConstants.ALL },
            }
        ;

        /// <summary>
        /// These must stay lowercase, because ResourceTypeMap lowercases its input before comparing
        /// it against them in its switch.
        /// </summary>
        public const string TYPES_ALARM   = "alarm";
        public const string TYPES_ALL     = "all";
        public const string TYPES_ANALOG  = "analog";
        public const string TYPES_ANY     = "any";
        public const string TYPES_DIGITAL = "digital";
        public const string TYPES_STATUS  = "status";

        private string _filterOnHaccp;
        private string _filterOnId;
        private string _filterOnName;
        private string _filterOnTypeAsString;

        public List<IGeneralResource> ApplyTo(IGeneralDevice device, CultureInfo culture)
        {
            // Resources are returned in Index order as a new list, whatever order the device holds
            // them in.
            return device.Resources.Where(r => IsMatch(r, culture)).OrderBy(r => r.Index).ToList();
        }
        /// <summary>
        /// The resource types that type keywords stand for: "analog", "digital", "status",
        /// "alarm", and "all" or "any" for every type; several keywords may be given, separated
        /// by spaces or commas. An unknown keyword stands for no type.
        /// </summary>
        public static Set<ResourceType> ResourceTypeMap(string keywords)
        {
            var types = new Set<ResourceType>();
            // Null is read as an empty string. Splitting on spaces and commas with empty entries
            // removed turns "Analog, alarm" into "analog" and "alarm", which gives the four analog
            // kinds plus Alarm.
            foreach (string keyword in (keywords ?? string.Empty).ToLowerInvariant().Split(new[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                switch (keyword)
                {
                    case TYPES_ANALOG:
                        types.AddRange(new[] { ResourceType.Analog, ResourceType.AnalogFloat, ResourceType.AnalogInput, ResourceType.AnalogOutput });
                        break;
                    case TYPES_DIGITAL:
                        types.AddRange(new[] { ResourceType.Digital, ResourceType.DigitalBitmask, ResourceType.DigitalInput, ResourceType.DigitalOutput });
                        break;
                    case TYPES_STATUS:
                        types.Add(ResourceType.Status);
                        break;
                    case TYPES_ALARM:
                        types.Add(ResourceType.Alarm);
                        break;
                    case TYPES_ALL:
                    case TYPES_ANY:
                        types.AddRange((ResourceType[])System.Enum.GetValues(typeof(ResourceType)));
                        break;
                }
            }
            return types;
        }
        public ResourceFilter GetCorresponding(CultureInfo culture)
        {
            // The predicate captures this instance, so later property changes alter what the
            // filter matches, while Name is fixed at creation; with defaults it begins "*|*|" and
            // ends "|haccp:*".
            return new ResourceFilter(
                r => IsMatch(r, culture)
            )
            {
                Name = FilterOnId + "|" + FilterOnName + "|" + FilterOnType.Listing(",") + "|haccp:" + FilterOnHaccp
            };
        }
        public bool IsMatch(IGeneralResource resource, CultureInfo culture)
        {
            // FilterUponOriginalNames picks the naming priority passed to the presentation facade:
            // LongName when set, LongAliasThenLongName otherwise. The resulting name is matched
            // against the FilterOnName wildcard pattern.
            bool nameMatches = FilterUponOriginalNames
                ? Wildcards.IsMatch(Presentation.Presentation.Facade.ResourceName(culture, resource, NamingPriority.LongName), FilterOnName)
                : Wildcards.IsMatch(Presentation.Presentation.Facade.ResourceName(culture, resource, NamingPriority.LongAliasThenLongName), FilterOnName);
            // "*" gives null, meaning no HACCP condition; "1" accepts only HACCP resources and "0"
            // only non-HACCP ones.
            bool? acceptedHACCP = (
                FilterOnHaccp != "*"
            ) ? (FilterOnHaccp == "1") : (bool?)null;
            bool acceptsResourceHACCP = !acceptedHACCP.HasValue || acceptedHACCP.Value == resource.IsHaccp;
            // A resource with a null Id never matches, even when FilterOnId is "*". An unknown
            // type keyword gives an empty type set, so nothing matches.
            return nameMatches &&
                ((resource.Id?.Matches(FilterOnId)) ?? false) &&
                FilterOnType.Contains(resource.ResourceType) &&
                acceptsResourceHACCP;
        }
        /// <summary>
        /// Category and FilterUponOriginalNames are not written, and the type keywords are written
        /// as given, not as parsed.
        /// </summary>
        public string ToXml()
        {
            // Writes the normalized HACCP value ("1", "0" or "*"), so "true" read in comes back
            // out as "1"; values are XML-escaped.
            return "<resource id=\"" + SecurityElement.Escape(FilterOnId) + "\" name=\"" + SecurityElement.Escape(FilterOnName) + "\" type=\"" + SecurityElement.Escape(FilterOnTypeAsString) + "\" isHaccp=\"" + SecurityElement.Escape(FilterOnHaccp) +  "\"/>";
        }


        #region Properties
        [XmlAttribute("category")]
        public string Category { get; set; }
        /// <summary>
        /// XmlSerializer omits the attribute when the value equals the DefaultValue, so "*" is not
        /// written out.
        /// </summary>
        [XmlAttribute("isHaccp"), DefaultValue("*")]
        public string FilterOnHaccp
        {
            get { return _filterOnHaccp.DefaultsTo("*"); }
            set
            {
                // The value is trimmed and lowercased first, so " TRUE " becomes "1"; anything
                // unrecognized, such as "yes", becomes "*" and turns HACCP filtering off.
                value = value.DefaultsTo("*").Trim().ToLowerInvariant();
                _filterOnHaccp = (value == "1" || value == "true") ? "1" :
                (
                    (value == "0" || value == "false") ? "0" :
                        "*"
                );
            }
        }
        [XmlAttribute("id"), DefaultValue("*")]
        public string FilterOnId
        {
            get { return _filterOnId.DefaultsTo("*"); }
            set { _filterOnId = value; }
        }
        [XmlAttribute("name"), DefaultValue("*")]
        public string FilterOnName
        {
            get { return _filterOnName.DefaultsTo("*"); }
            set { _filterOnName = value; }
        }
        [XmlIgnore]
        public Set<ResourceType> FilterOnType { get { return ResourceTypeMap(FilterOnTypeAsString); } }
        [XmlAttribute("type"), DefaultValue(TYPES_ALL)]
        public string FilterOnTypeAsString
        {
            get { return _filterOnTypeAsString.DefaultsTo(TYPES_ALL); }
            set { _filterOnTypeAsString = value; }
        }
        /// <summary>
        /// This is not serialized, so it must be set in code after reading; it defaults to false.
        /// </summary>
        [XmlIgnore]
        public bool FilterUponOriginalNames { get; set; }
        #endregion
    }
}
