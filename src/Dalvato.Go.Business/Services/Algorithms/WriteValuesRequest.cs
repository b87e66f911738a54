using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Services.Algorithms
{
    /// <summary>
    /// Root of a write-values request: the writings to run, in order, with the request's culture.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot("writeValuesRequest", Namespace = "", IsNullable = false)]
    public sealed class WriteValuesRequest
    {
        private string _culture;
        private CultureInfo _cultureInfo;
        private List<ValueWriting> _writings;

        [XmlAttribute("culture")]
        [DefaultValue("")]
        public string Culture { get { return _culture; } set { _culture = value; _cultureInfo = null; } }

        [XmlElement("writing")]
        public List<ValueWriting> Writings { get { return _writings ?? (_writings = new List<ValueWriting>()); } set { _writings = value; } }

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
    }
}
