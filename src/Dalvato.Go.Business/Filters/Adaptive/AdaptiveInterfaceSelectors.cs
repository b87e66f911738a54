/*
 * Matches network interfaces against wildcard patterns for id and name, both of which fall back to
 * "*", and writes itself as an XML interface element containing its device selectors.
 * GetCorresponding turns the selector into a resource filter that applies IsMatch to each
 * resource's device network, or returns ResourceFilter.One when both patterns are "*".
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Xml.Serialization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Filters.Adaptive
{
    [XmlType(AnonymousType = true)]
    public sealed class AdaptiveInterfaceSelector
    {
        /// <summary>
        /// Raw values as set by the serializer or callers; the property getters substitute "*"
        /// through DefaultsTo.
        /// </summary>
        private string _filterOnId;
        private string _filterOnName;

        public AdaptiveInterfaceSelector()
        {
            Devices = new List<AdaptiveDeviceSelector>();
        }

        public string ToXml()
        {
            // Attribute values are XML-escaped; child device selectors are
            // written in list order with no separator.
            return string.Format(
                "<interface id=\"{0}\" name=\"{1}\">{2}</interface>",
                SecurityElement.Escape(FilterOnId),
                SecurityElement.Escape(FilterOnName),
                Devices.Select(f => f.ToXml()).Listing("")
            );
        }

        #region Properties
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
        [XmlElement("device")]
        public List<AdaptiveDeviceSelector> Devices { get; set; }
        [XmlIgnore]
        private bool SelectsAll { get { return FilterOnId == "*" && FilterOnName == "*"; } }
        #endregion
        #region Methods
        public bool IsMatch(IGeneralNetwork @interface, CultureInfo culture = null)
        {
            // Both patterns must match; the id is compared as its ToString text.
            return
                Wildcards.IsMatch(@interface.Coordinates.Id.ToString(), FilterOnId) &&
                Wildcards.IsMatch(@interface.Name, FilterOnName)
            ;
        }
        internal ResourceFilter GetCorresponding(CultureInfo culture)
        {
            if (SelectsAll)
            {
                // Shortcut that skips per-resource matching when nothing is excluded.
                return ResourceFilter.One;
            }
            return new ResourceFilter(
                r => IsMatch(r.Device.Network, culture)
            )
            {
                Name = FilterOnId + "|" + FilterOnName
            };
        }
        #endregion
    }
}
