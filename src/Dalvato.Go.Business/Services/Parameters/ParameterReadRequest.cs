namespace Dalvato.Go.Business.Services.Parameters
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Xml.Serialization;
    using Filters.Adaptive;
    using Services;

    /// <summary>
    /// Represents the XSD schema that models the request to read parameters from devices: the
    /// devices the filter selects, all their parameters or the ones named, and optionally their
    /// descriptions and groups in one or two cultures.
    /// </summary>
    /// <remarks>
    /// This object can be serialized to/from XML.
    /// </remarks>
    [XmlType(AnonymousType = true)]
    [XmlRoot("parameterReadRequest", Namespace = "", IsNullable = false)]
    public sealed class ParameterReadRequest
    {
        private string _culture;
        private CultureInfo _cultureInfo;
        private string _culture2;
        private CultureInfo _cultureInfo2;

        /// <summary>
        /// Gets and sets the culture name.
        /// </summary>
        [XmlAttribute("culture")]
        [DefaultValue("")]
        public string Culture { get { return _culture; } set { _culture = value; _cultureInfo = null; } }

        /// <summary>
        /// Gets and sets the name of a second culture the descriptions and groups are also given in.
        /// </summary>
        [XmlAttribute("culture2")]
        public string Culture2 { get { return _culture2; } set { _culture2 = value; _cultureInfo2 = null; } }

        /// <summary>
        /// Gets and sets the filter that specifies the devices to read the parameters of.
        /// </summary>
        [XmlElement("deviceFilter")]
        public AdaptiveFilter DeviceFilter { get; set; }

        /// <summary>
        /// Gets and sets the parameters to read.
        /// </summary>
        [XmlElement("parameters")]
        public ParameterList Parameters { get; set; }

        [XmlAttribute("retrieveDescriptions")]
        [DefaultValue(false)]
        public bool RetrieveDescriptions { get; set; }

        [XmlAttribute("retrieveGroups")]
        [DefaultValue(false)]
        public bool RetrieveGroups { get; set; }

        /// <summary>
        /// Gets the culture information; an empty or unknown name gives the system language.
        /// </summary>
        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                if (_cultureInfo != null) return _cultureInfo;

                _cultureInfo = ServiceCommon.DefineCultureInfo(Culture);

                if (_cultureInfo != null) _culture = _cultureInfo.Name;

                return _cultureInfo;
            }
        }

        /// <summary>
        /// Gets the second culture information, null when no second culture is asked.
        /// </summary>
        [XmlIgnore]
        public CultureInfo CultureInfo2
        {
            get
            {
                if (_cultureInfo2 != null || string.IsNullOrEmpty(Culture2)) return _cultureInfo2;

                _cultureInfo2 = ServiceCommon.DefineCultureInfo(Culture2);
                _culture2 = _cultureInfo2.Name;

                return _cultureInfo2;
            }
        }

        /// <summary>
        /// Represents the list of parameters to read: every parameter, or the ones listed.
        /// </summary>
        [XmlType(AnonymousType = true)]
        public class ParameterList
        {
            public ParameterList()
            {
                Parameter = new List<ParameterElement>();
            }

            [XmlAttribute("readAll")]
            [DefaultValue(false)]
            public bool ReadAll { get; set; }

            [XmlElement("parameter")]
            public List<ParameterElement> Parameter { get; set; }
        }

        /// <summary>
        /// Represents a parameter to read, by its exact case-sensitive label.
        /// </summary>
        public class ParameterElement
        {
            [XmlAttribute("label")]
            public string Label { get; set; }
        }
    }
}
