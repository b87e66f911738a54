namespace Dalvato.Go.Business.Services.SystemInfo
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Xml.Serialization;
    using Services;

    /// <summary>
    /// Represents the XSD schema that models the request of the application info.
    /// </summary>
    /// <remarks>
    /// This object can be serialized to/from XML.
    /// </remarks>
    [XmlType(AnonymousType = true)]
    [XmlRoot("systemInfoRequest", Namespace = "", IsNullable = false)]
    public sealed class SystemInfoRequest
    {
        /// <summary>
        /// The culture name and its resolved CultureInfo are cached together; setting Culture
        /// clears the cache so the next read resolves again.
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
                // Resolution runs once per Culture value; later reads return the cached instance.
                if (_cultureInfo != null) return _cultureInfo;

                _cultureInfo = ServiceCommon.DefineCultureInfo(Culture);

                // Culture is rewritten to the resolved name, so after the first read it reports
                // the culture actually in use rather than the text that was received.
                if (_cultureInfo != null) _culture = _cultureInfo.Name;

                return _cultureInfo;
            }
        }
    }
}
