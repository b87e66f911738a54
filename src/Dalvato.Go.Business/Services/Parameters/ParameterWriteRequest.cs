namespace Dalvato.Go.Business.Services.Parameters
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Xml.Serialization;
    using Filters;
    using Filters.Adaptive;
    using Services;

    /// <summary>
    /// Represents the XSD schema that models the request to write parameters to devices.
    /// </summary>
    /// <remarks>
    /// This object can be serialized to/from XML.
    /// </remarks>
    [XmlType(AnonymousType = true)]
    [XmlRoot("parameterWriteRequest", Namespace = "", IsNullable = false)]
    public sealed class ParameterWriteRequest
    {
        /// <summary>
        /// Same caching rule as the culture in SystemInfoRequest: setting Culture clears the
        /// resolved CultureInfo.
        /// </summary>
        private string _culture;
        private CultureInfo _cultureInfo;

        /// <summary>
        /// Gets and sets the culture name.
        /// </summary>
        /// <value>A string representing the culture name.</value>
        [XmlAttribute("culture")]
        [DefaultValue("")]
        public string Culture { get { return _culture; } set { _culture = value; _cultureInfo = null; } }

        /// <summary>
        /// Gets and sets the filter that specifies the resources scope of the parameter writing request.
        /// </summary>
        [XmlElement("deviceFilter")]
        public AdaptiveFilter DeviceFilter { get; set; }

        /// <summary>
        /// Gets and sets the list of parameters to write on the resources specified by <see cref="DeviceFilter"/>.
        /// </summary>
        [XmlElement("parameters")]
        public ParameterList Parameters { get; set; }

        /// <summary>
        /// Gets the culture information.
        /// </summary>
        /// <value>
        /// The culture information.
        /// If <c>Culture</c> is null or empty, the culture information for the current culture is used.
        /// If <c>Culture</c> is an invalid culture name, the culture information for the invariant culture is used.
        /// </value>
        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                if (_cultureInfo != null) return _cultureInfo;

                _cultureInfo = ServiceCommon.DefineCultureInfo(Culture);

                // Culture is normalised to the resolved name on the first read.
                if (_cultureInfo != null) _culture = _cultureInfo.Name;

                return _cultureInfo;
            }
        }

        /// <summary>
        /// Represents the descriptor of a list of parameters to write to the platform.
        /// </summary>
        [XmlType(AnonymousType = true)]
        public class ParameterList
        {
            /// <summary>
            /// Gets or sets the parameters that form the collection.
            /// </summary>
            /// <value>A list of <see cref="ParameterElement"/> objects.</value>
            [XmlElement("parameter")]
            public List<ParameterElement> Parameter { get; set; }
        }

        /// <summary>
        /// Represents the descriptor of a parameter to write to the platform.
        /// </summary>
        /// <seealso cref="ParameterWriteRequest"/>
        public class ParameterElement
        {
            /// <summary>
            /// Gets or sets the exact case-sensitive Label of the parameter.
            /// </summary>
            /// <value>A string containing the parameter Label.</value>
            [XmlAttribute("label")]
            public string Label { get; set; }

            /// <summary>
            /// Gets or sets the value of the parameter.
            /// </summary>
            /// <value>A string containing the value of the parameter. The value will be interpreted according to the current culture.</value>
            [XmlAttribute("value")]
            public string Value { get; set; }
        }
    }
}
