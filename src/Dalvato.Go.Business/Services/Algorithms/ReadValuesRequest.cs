using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Services.Algorithms
{
    /// <summary>
    /// Root of a read-values request: one variable request per record set of the reply
    /// (<see cref="ReadValuesResponse"/>). The reading itself is done by the supervisor, which
    /// sets <see cref="Read"/> at start.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot("readValuesRequest", Namespace = "", IsNullable = false)]
    public sealed class ReadValuesRequest
    {
        /// <summary>
        /// Reads the values a request asks for on the running hierarchy.
        /// </summary>
        public static Func<ReadValuesRequest, ReadValuesResponse> Read;

        /// <summary>
        /// The culture the values are written in; an empty or unknown one gives the system language.
        /// </summary>
        [XmlAttribute("resultCulture")]
        public string ResultCulture { get; set; }

        [XmlIgnore]
        public CultureInfo ResultCultureInfo => ServiceCommon.DefineCultureInfo(ResultCulture);

        [XmlElement("variable")]
        public List<ReadVariableRequest> VariableRequests { get { return _variableRequests ?? (_variableRequests = new List<ReadVariableRequest>()); } set { _variableRequests = value; } }

        private List<ReadVariableRequest> _variableRequests;
    }
}
