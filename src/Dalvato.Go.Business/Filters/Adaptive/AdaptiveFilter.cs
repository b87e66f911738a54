using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Services;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Filters.Adaptive
{
    /// <summary>
    /// A filter on the plant written in XML, such as
    /// &lt;filter culture="en-GB"&gt;&lt;selector&gt;&lt;interface id="1"&gt;&lt;device model="RTX*"/&gt;&lt;/interface&gt;&lt;/selector&gt;&lt;/filter&gt;.
    /// The selectors are applied in order: an "add" selector adds what it selects, a "remove"
    /// selector takes it away again. In a selector, no interface element selects every interface,
    /// an interface with no device element every device on it, a device with no resource element
    /// every resource of it, and an empty resource type list every type. The root element may
    /// have any name ("filter", "deviceFilter", ...); the culture is the one numbers and names are
    /// read in.
    /// </summary>
    [XmlRoot("filter", Namespace = "")]
    [XmlType(AnonymousType = true)]
    public class AdaptiveFilter
    {
        private static readonly Dictionary<string, XmlSerializer> SerializersByRoot = new Dictionary<string, XmlSerializer>();
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AdaptiveFilter));

        private string _culture;
        private CultureInfo _cultureInfo;

        public AdaptiveFilter()
        {
            Selectors = new List<AdaptiveSelector>();
        }

        #region Properties

        [XmlAttribute("culture")]
        [DefaultValue("")]
        public string Culture
        {
            get { return _culture; }
            set
            {
                _culture = value;
                _cultureInfo = null;
            }
        }

        /// <summary>
        /// The culture named by <see cref="Culture"/>; no name, or an unknown one, gives the
        /// system language.
        /// </summary>
        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get { return _cultureInfo ?? (_cultureInfo = ServiceCommon.DefineCultureInfo(Culture)); }
        }

        /// <summary>
        /// Whether the culture is missing or names a known culture.
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                if (string.IsNullOrEmpty(Culture))
                    return true;
                try
                {
                    CultureInfo.GetCultureInfo(Culture);
                    return true;
                }
                catch (CultureNotFoundException)
                {
                    return false;
                }
            }
        }

        [XmlElement("selector")]
        public List<AdaptiveSelector> Selectors { get; set; }

        #endregion

        #region Creation

        /// <summary>
        /// Reads a filter from its XML, whatever its root element is called; null when the text
        /// is no filter.
        /// </summary>
        public static AdaptiveFilter Create(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;

            try
            {
                var document = new XmlDocument();
                document.LoadXml(xml);
                XmlElement root = document.DocumentElement;
                using (var reader = new XmlNodeReader(root))
                {
                    return (AdaptiveFilter)SerializerFor(root.LocalName, root.NamespaceURI).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The interface selectors of a device filter as an alarm category keeps it: interface
        /// elements one after the other, with no root ("&lt;interface&gt;&lt;device/&gt;&lt;/interface&gt;").
        /// An empty or unreadable filter gives none.
        /// </summary>
        public static IEnumerable<AdaptiveInterfaceSelector> GetInterfaceSelectors(string xml)
        {
            return ReadInterfaceSelectors(xml) ?? new List<AdaptiveInterfaceSelector>();
        }

        /// <summary>
        /// The resource selectors of an alarm filter as an alarm category keeps it: resource
        /// elements one after the other, with no root ("&lt;resource id="A1"/&gt;"). An empty or
        /// unreadable filter gives none.
        /// </summary>
        public static IEnumerable<AdaptiveResourceSelector> GetResourceSelectors(string xml)
        {
            return ReadResourceSelectors(xml) ?? new List<AdaptiveResourceSelector>();
        }

        /// <summary>
        /// The filter of an alarm category: every device its device filter selects, with the
        /// resources its alarm filter selects. An empty filter selects everything; null when either
        /// filter is unreadable.
        /// </summary>
        public static AdaptiveFilter Product(string culture, string deviceFilter, string alarmFilter)
        {
            List<AdaptiveInterfaceSelector> interfaces = ReadInterfaceSelectors(deviceFilter);
            List<AdaptiveResourceSelector> resources = ReadResourceSelectors(alarmFilter);
            if (interfaces == null || resources == null)
                return null;

            if (interfaces.Count == 0)
                interfaces.Add(new AdaptiveInterfaceSelector());

            foreach (AdaptiveInterfaceSelector @interface in interfaces)
            {
                if (@interface.Devices.Count == 0)
                    @interface.Devices.Add(new AdaptiveDeviceSelector());
                foreach (AdaptiveDeviceSelector device in @interface.Devices)
                    device.Resources = new List<AdaptiveResourceSelector>(resources);
            }

            var selector = new AdaptiveSelector { Interfaces = interfaces };
            return new AdaptiveFilter { Culture = culture, Selectors = { selector } };
        }

        #endregion

        #region Evaluation

        /// <summary>
        /// What the filter selects in the hierarchy: the selected devices, their selected
        /// resources (only those with the label, when one other than None is given) and the
        /// interfaces holding them, with the categories the matching selectors give.
        /// </summary>
        public Evaluation EvaluateOn(IGeneralHierarchy hierarchy, ResourceLabel? label = null)
        {
            return new Evaluation(this, hierarchy, label);
        }

        /// <summary>
        /// The projection of the hierarchy on what the filter selects.
        /// </summary>
        public virtual SiteProjection Project(IGeneralHierarchy hierarchy)
        {
            return EvaluateOn(hierarchy);
        }

        /// <summary>
        /// The filter's evaluation on one hierarchy, as a projection of it.
        /// </summary>
        public sealed class Evaluation : SiteProjection
        {
            private readonly AdaptiveFilter _filter;
            private readonly CultureInfo _culture;
            private UserDefinedCategories _categories;

            internal Evaluation(AdaptiveFilter filter, IGeneralHierarchy hierarchy, ResourceLabel? label)
                : this(filter, hierarchy, label, filter.CultureInfo)
            {
            }

            private Evaluation(AdaptiveFilter filter, IGeneralHierarchy hierarchy, ResourceLabel? label, CultureInfo culture)
                : base(hierarchy,
                       n => hierarchy.Devices().Any(d => d.Coordinates.InterfaceCoordinates == n.Coordinates && filter.SelectsDevice(d, culture)),
                       d => filter.SelectsDevice(d, culture),
                       r => (label == null || label.Value.Equals(ResourceLabel.None) || r.Labels.Contains(label.Value)) && filter.SelectsResource(r, culture))
            {
                _filter = filter;
                _culture = culture;
            }

            /// <summary>
            /// The categories the device and resource selectors of the "add" selectors give to the
            /// selected devices and resources (the first such selector wins).
            /// </summary>
            public UserDefinedCategories Categories
            {
                get
                {
                    if (_categories != null)
                        return _categories;

                    var categories = new UserDefinedCategories();
                    foreach (IGeneralDevice device in Devices)
                    {
                        string category = _filter.DeviceSelectorsOf(device, _culture).Select(s => s.Category).FirstOrDefault(c => !string.IsNullOrEmpty(c));
                        if (category != null)
                            categories.DeviceCategories[device.Coordinates] = category;
                    }
                    foreach (IGeneralResource resource in Resources)
                    {
                        string category = _filter.DeviceSelectorsOf(resource.Device, _culture)
                                                  .SelectMany(s => s.Resources)
                                                  .Where(s => !string.IsNullOrEmpty(s.Category) && s.IsMatch(resource, _culture))
                                                  .Select(s => s.Category)
                                                  .FirstOrDefault();
                        if (category != null)
                            categories.ResourceCategories[resource.Coordinates] = category;
                    }
                    return _categories = categories;
                }
            }
        }

        private bool SelectsDevice(IGeneralDevice device, CultureInfo culture)
        {
            return Selected(s => SelectsDevice(s, device, culture), s => SelectsWholeDevice(s, device, culture));
        }

        private bool SelectsResource(IGeneralResource resource, CultureInfo culture)
        {
            return Selected(s => SelectsResource(s, resource, culture), s => SelectsResource(s, resource, culture));
        }

        /// <summary>
        /// Runs the selectors in order: "add" ones select, "remove" ones take away.
        /// </summary>
        private bool Selected(Func<AdaptiveSelector, bool> adds, Func<AdaptiveSelector, bool> removes)
        {
            bool selected = false;
            foreach (AdaptiveSelector selector in Selectors)
            {
                if (selector.Type == SelectorType.Remove)
                    selected = selected && !removes(selector);
                else
                    selected = selected || adds(selector);
            }
            return selected;
        }

        private static bool SelectsDevice(AdaptiveSelector selector, IGeneralDevice device, CultureInfo culture)
        {
            return selector.Interfaces.Count == 0 ||
                   selector.Interfaces.Any(i => i.IsMatch(device.Network, culture) &&
                                                (i.Devices.Count == 0 || i.Devices.Any(d => d.IsMatch(device, culture))));
        }

        /// <summary>
        /// Whether a selector takes in a device with all its resources, so that removing what it
        /// selects removes the device itself.
        /// </summary>
        private static bool SelectsWholeDevice(AdaptiveSelector selector, IGeneralDevice device, CultureInfo culture)
        {
            if (selector.ResourceTypes.Count != 0)
                return false;
            return selector.Interfaces.Count == 0 ||
                   selector.Interfaces.Any(i => i.IsMatch(device.Network, culture) &&
                                                (i.Devices.Count == 0 || i.Devices.Any(d => d.Resources.Count == 0 && d.IsMatch(device, culture))));
        }

        private static bool SelectsResource(AdaptiveSelector selector, IGeneralResource resource, CultureInfo culture)
        {
            if (selector.ResourceTypes.Count != 0 && !selector.ResourceTypes.Contains(resource.ResourceType))
                return false;
            IGeneralDevice device = resource.Device;
            return selector.Interfaces.Count == 0 ||
                   selector.Interfaces.Any(i => i.IsMatch(device.Network, culture) &&
                                                (i.Devices.Count == 0 ||
                                                 i.Devices.Any(d => d.IsMatch(device, culture) &&
                                                                    (d.Resources.Count == 0 || d.Resources.Any(r => r.IsMatch(resource, culture))))));
        }

        /// <summary>
        /// The device selectors of the "add" selectors that match the device.
        /// </summary>
        private IEnumerable<AdaptiveDeviceSelector> DeviceSelectorsOf(IGeneralDevice device, CultureInfo culture)
        {
            return Selectors.Where(s => s.Type == SelectorType.Add)
                            .SelectMany(s => s.Interfaces)
                            .Where(i => i.IsMatch(device.Network, culture))
                            .SelectMany(i => i.Devices)
                            .Where(d => d.IsMatch(device, culture));
        }

        #endregion

        #region Text

        /// <summary>
        /// The filter as XML, under a "filter" root, as <see cref="Create"/> reads it back.
        /// </summary>
        public override string ToString()
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                Serializer.Serialize(writer, this, namespaces);
            }
            return text.ToString();
        }

        private static List<AdaptiveInterfaceSelector> ReadInterfaceSelectors(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return new List<AdaptiveInterfaceSelector>();
            var selector = Read<AdaptiveSelector>("<selector>" + xml + "</selector>", "selector");
            return selector?.Interfaces;
        }

        private static List<AdaptiveResourceSelector> ReadResourceSelectors(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return new List<AdaptiveResourceSelector>();
            var device = Read<AdaptiveDeviceSelector>("<device>" + xml + "</device>", "device");
            return device?.Resources;
        }

        private static T Read<T>(string xml, string root) where T : class
        {
            try
            {
                return (T)SerializerFor(typeof(T), root, string.Empty).Deserialize(new StringReader(xml));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static XmlSerializer SerializerFor(string root, string @namespace)
        {
            return SerializerFor(typeof(AdaptiveFilter), root, @namespace);
        }

        /// <summary>
        /// Serializers built with a root of their own are not cached by the framework, so they
        /// are kept here, one per type and root.
        /// </summary>
        private static XmlSerializer SerializerFor(Type type, string root, string @namespace)
        {
            string key = type.Name + "|" + @namespace + "|" + root;
            lock (SerializersByRoot)
            {
                XmlSerializer serializer;
                if (!SerializersByRoot.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(type, new XmlRootAttribute(root) { Namespace = @namespace });
                    SerializersByRoot.Add(key, serializer);
                }
                return serializer;
            }
        }

        #endregion
    }
}
