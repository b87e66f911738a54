using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Filters.Adaptive
{
    #region AdaptiveParameterSelector

    /// <summary>
    /// Pour le filtre orthogonal (Snapshot, Ciblage des alertes), représente le filtre sur les parametres
    /// d'un device (id, nom, libellé).
    /// </summary>
    [XmlType(AnonymousType = true)]
    public sealed class AdaptiveParameterSelector
    {
        #region public properties

        /// <summary>
        /// If true, the label search over all datapoints (under resources, under parameters) is taking account
        /// of the case difference between the element and the pattern
        /// </summary>
        public bool CaseSensitiveLabelSearch
        {
            // Only a flag here: IsMatch does not read it.
            get;
            set;
        }

        #endregion public properties

        #region Serialized properties

        private string _filterOnId;
        /// <summary>
        /// Because of DefaultValue, XmlSerializer leaves the attribute out when it equals "*". An
        /// unset field also reads back as "*", so by default every id matches.
        /// </summary>
        [XmlAttribute("id")]
        [DefaultValue("*")]
        public string FilterOnId
        {
            get
            {
                return _filterOnId.DefaultsTo("*");
            }
            set
            {
                _filterOnId = value;
            }
        }

        private string _filterOnLabel;
        [XmlAttribute("label")]
        [DefaultValue("*")]
        public string FilterOnLabel
        {
            get
            {
                return _filterOnLabel.DefaultsTo("*");
            }
            set
            {
                _filterOnLabel = value;
            }
        }

        private string _filterOnName;
        [XmlAttribute("name")]
        [DefaultValue("*")]
        public string FilterOnName
        {
            get
            {
                return _filterOnName.DefaultsTo("*");
            }
            set
            {
                _filterOnName = value;
            }
        }

        #endregion Serialized properties

        #region public methods

        /// <summary>
        /// Rend vrai si le parametre passé correspond au filtre (nom, id et libellé)
        /// </summary>
        /// <param name="parameter">Le parametre à tester</param>
        /// <param name="culture">La culture utilisée pour le nom du parametre</param>
        /// <returns>Vrai si le parametre correspond au filtre, faux sinon</returns>
        public bool IsMatch(DeviceParameterAbstractInstance parameter, CultureInfo culture)
        {
            // All three patterns must match. The name is resolved through the presentation facade
            // in the given culture, so the same selector can match differently per culture.
            return
                Wildcards.IsMatch(Business.Presentation.Presentation.Facade.ParameterName(culture,parameter), FilterOnName) &&
                Wildcards.IsMatch(parameter.Id.ToString(), FilterOnId) &&
                Wildcards.IsMatch(parameter.Label, FilterOnLabel);
        }

        #endregion public methods
    }

    #endregion AdaptiveParameterSelector

    /// <summary>
    /// Pour le filtre orthogonal (Snapshot, Ciblage des alertes), représente l'architecture de filtre sur les
    /// networks, groups, devices, resources, etc.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public sealed class AdaptiveDeviceSelector
    {
        #region public properties

        /// <summary>
        /// Category is stored and serialized only; IsMatch, ApplyTo and ToXml ignore it.
        /// </summary>
        [XmlAttribute("category")]
        public string Category
        {
            get;
            set;
        }


        #endregion public properties

        #region Serialized properties

        private string _filterOnAddress;
        /// <summary>
        /// The default "*:*" is one pattern tested against the whole DeviceId text, not split into
        /// parts.
        /// </summary>
        [XmlAttribute("address")]
        [DefaultValue("*:*")]
        public string FilterOnAddress
        {
            get
            {
                return _filterOnAddress.DefaultsTo("*:*");
            }
            set
            {
                _filterOnAddress = value;
            }
        }

        private string _filterOnModel;
        [XmlAttribute("model")]
        [DefaultValue("*")]
        public string FilterOnModel
        {
            get
            {
                return _filterOnModel.DefaultsTo("*");
            }
            set
            {
                _filterOnModel = value;
            }
        }

        private string _filterOnName;
        [XmlAttribute("name")]
        [DefaultValue("*")]
        public string FilterOnName
        {
            get
            {
                return _filterOnName.DefaultsTo("*");
            }
            set
            {
                _filterOnName = value;
            }
        }

        /// <summary>
        /// Protocol values are compared case-sensitively in CheckProtocol, so "Modbus" falls
        /// through to the accept-all branch.
        /// </summary>
        private const string ProtocolAny = "any";
        private const string ProtocolMicronet = "micronet";
        private const string ProtocolModbus = "modbus";

        private string _protocol;
        [XmlAttribute("protocol")]
        [DefaultValue(ProtocolAny)]
        public string Protocol
        {
            get
            {
                return _protocol.DefaultsTo(ProtocolAny);
            }
            set
            {
                _protocol = value;
            }
        }

        [XmlElement("resource")]
        public List<AdaptiveResourceSelector> Resources
        {
            get;
            set;
        }

        #endregion Serialized properties

        #region public methods

        public AdaptiveDeviceSelector()
        {
            Resources = new List<AdaptiveResourceSelector>();
        }

        /// <summary>
        /// Retroune la liste des devices qui sont contenus dans l'architecture à l'aide des filtres de la classe.
        /// </summary>
        /// <param name="hierarchy">L'objet représentant l'architecture</param>
        /// <returns>Une liste de devices virtuels</returns>
        public List<IGeneralDevice> ApplyTo(IGeneralHierarchy hierarchy, CultureInfo culture)
        {
            // Every device that the hierarchy helper enumerates is tested, and all matching
            // devices are returned in one list.
            return GeneralHierarchyHelper.Devices(hierarchy).Where(d => IsMatch(d, culture)).ToList();
        }

        /// <summary>
        /// Returns a predicate that allows for "pre-filtering" all the programs according to the selector instance.
        /// </summary>
        /// <returns>The <see cref="ResourceFilter"/> associated.</returns>
        public ResourceFilter GetCorresponding(CultureInfo culture)
        {
            // The predicate tests only the resource's device, so the nested resource selectors
            // play no part in it. With all defaults, the name is "*:*|*|*|any".
            var filter = new ResourceFilter(r => IsMatch(r.Device, culture))
            {
                Name = string.Concat(FilterOnAddress, "|", FilterOnName, "|", FilterOnModel, "|", Protocol)
            };
            return filter;
        }

        /// <summary>
        /// Rend "match" si le device passé en paramètre correspond au filtre
        /// </summary>
        /// <param name="device">Le device à tester</param>
        /// <returns>Vrai si le device correspond au filtre, faux sinon</returns>
        public bool IsMatch(IGeneralDevice device, CultureInfo culture = null)
        {
            // The culture argument is not used. The device name comes from the long alias, then
            // the long name. The address pattern is tested against DeviceId.ToString().
            return
                Wildcards.IsMatch(Presentation.Presentation.Facade.DeviceName(device, Presentation.NamingPriority.LongAliasThenLongName), FilterOnName) &&
                Wildcards.IsMatch(device.Coordinates.DeviceId.ToString(), FilterOnAddress) &&
                Wildcards.IsMatch(device.ModelName, FilterOnModel) &&
                CheckProtocol(device);
        }

        public string ToXml()
        {
            // The attributes are written from the property getters, so unset values come out as
            // their defaults ("*:*", "*", "any"). The nested resource selectors are appended with
            // no separator.
            return string.Format(
                "<device address=\"{0}\" model=\"{1}\" name=\"{2}\" protocol=\"{3}\">{4}</device>",
                SecurityElement.Escape(FilterOnAddress), SecurityElement.Escape(FilterOnModel), SecurityElement.Escape(FilterOnName), SecurityElement.Escape(Protocol), Resources.Select(f => f.ToXml()).Listing(""));
        }

        #endregion public methods

        #region internal methods

        private bool CheckProtocol(IGeneralDevice device)
        {
            // Only the exact strings "modbus" and "micronet" restrict the match. "any", or any
            // other value, accepts every device.
            switch (Protocol)
            {
                case ProtocolModbus:
                    return device.HasModbusProtocol;

                case ProtocolMicronet:
                    // Every device without the Modbus protocol counts as micronet.
                    return !device.HasModbusProtocol;
            }

            return true;
        }

        #endregion internal methods
    }
}
