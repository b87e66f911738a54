using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.ScheduledActions.Actions
{
    [XmlType(AnonymousType = true)]
    public class ParameterMapReference 
    {
        /// <summary>
        /// Gets or sets the parameter map file name.
        /// </summary>
        [XmlAttribute("fileName")]
        public string FileName { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ParameterWrite 
    {
        /// <summary>
        /// Gets or sets the parameter label.
        /// </summary>
        [XmlAttribute("label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ParameterCollectionDescription
    {
        /// <summary>
        /// Gets or sets the parameter definitions file reference.
        /// </summary>
        [XmlElement("map")]
        public ParameterMapReference Map { get; set; }

        /// <summary>
        /// Created on first read, so Write is never null unless it was set to null.
        /// </summary>
        private List<ParameterWrite> _write;

        /// <summary>
        /// Gets or sets the list of parameters to write.
        /// </summary>
        [XmlElement("write")]
        public List<ParameterWrite> Write
        {
            // XmlSerializer adds the read "write" elements to the list this getter returns.
            get { return _write ?? (_write = new System.Collections.Generic.List<ParameterWrite>()); }
            set { _write = value; }
        }
    }
}
