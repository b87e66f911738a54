/*
 * Serves as the XML root "readValuesResponse", holding one "variable" element per DeviceRecordSet.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Dalvato.Go.Business.Services.Algorithms
{
    [Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType=true)]
    [System.Xml.Serialization.XmlRoot("readValuesResponse", Namespace="", IsNullable=false)]
    public sealed class ReadValuesResponse
    {
        [XmlElement("variable")]
        public List<DeviceRecordSet> Variables { get { return _variables ?? (_variables = new List<DeviceRecordSet>()); } set { _variables = value; } }

        private List<DeviceRecordSet> _variables;
    }
}
