/*
 * Holds one XML-mapped selector: its add/remove type, a list of interface selectors and a
 * space-separated resource-type string. Setting that string also rebuilds the ResourceTypes set,
 * joining what AdaptiveResourceSelector.ResourceTypeMap returns for each word.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums.Legacy;
namespace Dalvato.Go.Business.Filters.Adaptive
{
    [XmlType(AnonymousType = true)]
    public sealed class AdaptiveSelector
    {
        private string _resourceTypesAsString;

        [XmlAttribute("type")]
        [DefaultValue(SelectorType.Add)]
        public SelectorType Type { get; set; }

        [XmlElement("interface")]
        public List<AdaptiveInterfaceSelector> Interfaces { get; set; }

        [XmlIgnore]
        public Set<ResourceType> ResourceTypes { get; private set; }

        [XmlElement("resourceTypes", IsNullable = true)]
        [DefaultValue("")]
        public string ResourceTypesAsString
        {
            get { return _resourceTypesAsString ?? string.Empty; }
            set
            {
                _resourceTypesAsString = value;

                // Splitting on single spaces leaves empty pieces for doubled, leading or trailing
                // spaces, e.g. " a  b" gives "", "a", "", "b"; the check below skips them.
                string[] resourceTypesAsStrings = (value ?? string.Empty).Split(' ');
                // A fresh set on each assignment, so earlier types never carry over.
                ResourceTypes = new Set<ResourceType>();
                foreach (string resourceTypeAsString in resourceTypesAsStrings)
                {
                    if (!string.IsNullOrEmpty(resourceTypeAsString))
                        ResourceTypes.Unite(AdaptiveResourceSelector.ResourceTypeMap(resourceTypeAsString));
                }
            }
        }

        public AdaptiveSelector()
        {
            Interfaces = new List<AdaptiveInterfaceSelector>();
            Type = SelectorType.Add;
            // Going through the setter makes ResourceTypes an empty set, never null, after
            // construction.
            ResourceTypesAsString = "";
        }
    }
}
