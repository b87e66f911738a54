/*
 * Holds a command request read from XML with the root element commandRequest: a command id and a
 * culture as attributes, a list of id/value argument pairs, and a device filter. The id and
 * culture strings are kept as read and turned into typed values only when asked for. The culture
 * conversion is cached until the culture string changes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;

using Dalvato.Go.Business.Filters.Adaptive;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Services.Commands
{
    [XmlType(AnonymousType = true)]
    [XmlRoot("commandRequest", Namespace = "", IsNullable = false)]
    public sealed class CommandRequest
    {
        [XmlElement("arguments")]
        public ArgumentList Arguments
        {
            get
            {
                // Created on first read, so callers never get null here, even when the XML had no
                // arguments element or null was assigned.
                return _arguments ?? (_arguments = new ArgumentList());
            }
            set
            {
                _arguments = value;
            }
        }
        private ArgumentList _arguments;

        [XmlIgnore]
        public ResourceId CommandId
        {
            get
            {
                // Parsing runs on every read. When the string does not parse, the result is
                // whatever TryParse leaves in its out value.
                ResourceId.TryParse(this.CommandIdAsString, out ResourceId result);
                return result;
            }
        }
        [XmlAttribute("commandId")]
        public string CommandIdAsString
        {
            get;
            set;
        }

        /// <summary>
        /// Because DefaultValue is the empty string, XmlSerializer leaves this attribute out when
        /// Culture is empty.
        /// </summary>
        [XmlAttribute("culture")]
        [DefaultValue("")]
        public string Culture
        {
            get
            {
                return this._culture;
            }
            set
            {
                this._culture = value;
                // Dropping the cached CultureInfo makes the next CultureInfo read resolve the new
                // string.
                this._cultureInfo = null;
            }
        }
        private string _culture;

        [XmlIgnore]
        public CultureInfo CultureInfo
        {
            get
            {
                if (this._cultureInfo != null)
                {
                    return this._cultureInfo;
                }
                this._cultureInfo = ServiceCommon.DefineCultureInfo(Culture);
                if (this._cultureInfo != null)
                {
                    // Replaces the stored string with the resolved culture's name, so Culture then
                    // reads back in that form. A null result is not cached and is resolved again
                    // on every read.
                    this._culture = this._cultureInfo.Name;
                }
                return this._cultureInfo;
            }
        }
        private CultureInfo _cultureInfo;


        [XmlElement("deviceFilter")]
        public AdaptiveFilter DeviceFilter
        {
            get;
            set;
        }

        public class ArgumentElement
        {
            [XmlAttribute("id")]
            public string Id
            {
                get;
                set;
            }

            [XmlAttribute("value")]
            public string Value
            {
                get;
                set;
            }
        }

        [XmlType(AnonymousType = true)]
        public class ArgumentList
        {
            [XmlElement("argument")]
            public List<ArgumentElement> Argument
            {
                get
                {
                    // Created on first read, like Arguments, so the argument list read here is
                    // never null.
                    return _argument ?? (_argument = new List<ArgumentElement>());
                }
                set
                {
                    _argument = value;
                }
            }
            private List<ArgumentElement> _argument;
        }

    }
}
