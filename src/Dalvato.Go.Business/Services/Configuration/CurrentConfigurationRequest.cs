/*
 * Carries the options of a current-configuration request: a culture name and whether commands and
 * parameters are wanted. CultureInfo resolves the name lazily and caches the result until Culture
 * is set again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;


namespace Dalvato.Go.Business.Services.Configuration
{
    [Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot("currentConfigurationRequest", Namespace = "", IsNullable = false)]
    public sealed class CurrentConfigurationRequest
    {
        /// <summary>
        /// Through DefaultValue, XmlSerializer omits this attribute when the value equals the
        /// default; the two flags below behave the same with false.
        /// </summary>
        [XmlAttribute("culture")] [DefaultValue("")]
        public string Culture
        {
            get { return _culture; }
            set
            {
                _culture = value;
                // Clearing the cache makes the next CultureInfo read resolve the new name.
                _cultureInfo = null;
            }
        }

        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                if(_cultureInfo!=null)
                    return _cultureInfo;
                // When resolution gives null nothing is cached, so every later read tries again.
                _cultureInfo = ServiceCommon.DefineCultureInfo(Culture);
                if(_cultureInfo!=null)
                    _culture = _cultureInfo.Name;
                return _cultureInfo;
            }
        }

        [XmlAttribute("getCommands")]
        [DefaultValue(false)]
        public bool GetCommands { get; set; }

        [XmlAttribute("getParameters")]
        [DefaultValue(false)]
        public bool GetParameters { get; set; }

        private string _culture;
        private CultureInfo _cultureInfo;
    }
}
